/*
 * Contract for option objects that can copy themselves and round-trip through XML under a
 * caller-chosen element name.
 */
using System.ComponentModel;
using System.Xml;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

public interface IPrebuiltOptions
{
    IPrebuiltOptions Clone();

    XmlElement SerializeToXml(XmlDocument xDoc, [Localizable(false)] string nodeName);

    void DeserializeFromXml(XmlElement optionsNode);
}
