/*
 * Keeps the Warnings check's list flag and saves it as an attribute of an XML element named by the
 * caller.
 */
using System.Xml;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

/// <summary>
/// Options of the Warnings prebuilt check: whether the warnings are listed or only counted.
/// </summary>
public class OptionsWarnings : NotifyBase, IPrebuiltOptions
{
    private bool _value;

    public bool ShowList
    {
        get => _value;
        set { _value = value; OnPropertyChanged(); }
    }

    /// <summary>
    /// The copy is a new object, so editing it leaves the source options as they were.
    /// </summary>
    public IPrebuiltOptions Clone() => new OptionsWarnings { ShowList = ShowList };

    public XmlElement SerializeToXml(XmlDocument xDoc, string nodeName)
    {
        var node = xDoc.CreateElement(nodeName);
        node.SetAttribute(nameof(ShowList), ShowList.ToString());
        return node;
    }

    public void DeserializeFromXml(XmlElement optionsNode)
    {
        // Absent or unreadable attribute text gives false, the same value a new instance starts
        // with.
        ShowList = bool.TryParse(optionsNode.GetAttribute(nameof(ShowList)), out var value) && value;
    }
}
