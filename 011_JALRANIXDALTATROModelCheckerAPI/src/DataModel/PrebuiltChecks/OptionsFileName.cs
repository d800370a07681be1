/*
 * Keeps the FileName check's pattern, which starts as .* , and round-trips it through an XML
 * element attribute named after the property.
 */
using System.Xml;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

/// <summary>
/// Options of the FileName prebuilt check: the file name must match (a regular expression).
/// </summary>
public class OptionsFileName : NotifyBase, IPrebuiltOptions
{
    private string _value = ".*";

    public string FileNamePattern
    {
        get => _value;
        set { _value = value; OnPropertyChanged(); }
    }

    public IPrebuiltOptions Clone() => new OptionsFileName { FileNamePattern = FileNamePattern };

    public XmlElement SerializeToXml(XmlDocument xDoc, string nodeName)
    {
        var node = xDoc.CreateElement(nodeName);
        // A null pattern is written as an empty attribute.
        node.SetAttribute(nameof(FileNamePattern), FileNamePattern ?? string.Empty);
        return node;
    }

    public void DeserializeFromXml(XmlElement optionsNode)
    {
        // A missing attribute gives an empty string, not the .* default, so a null pattern comes
        // back as empty text.
        FileNamePattern = optionsNode.GetAttribute(nameof(FileNamePattern));
    }
}
