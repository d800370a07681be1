/*
 * Keeps the DesignOptions check's one flag and round-trips it through an XML element, as an
 * attribute named after the property.
 */
using System.Xml;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

/// <summary>
/// Options of the DesignOptions prebuilt check: whether each option's element count is shown.
/// </summary>
public class OptionsDesignOptions : NotifyBase, IPrebuiltOptions
{
    private bool _value;

    public bool ShowCounts
    {
        get => _value;
        set { _value = value; OnPropertyChanged(); }
    }

    public IPrebuiltOptions Clone() => new OptionsDesignOptions { ShowCounts = ShowCounts };

    public XmlElement SerializeToXml(XmlDocument xDoc, string nodeName)
    {
        var node = xDoc.CreateElement(nodeName);
        // bool.ToString writes True or False, which bool.TryParse reads back.
        node.SetAttribute(nameof(ShowCounts), ShowCounts.ToString());
        return node;
    }

    public void DeserializeFromXml(XmlElement optionsNode)
    {
        // A missing attribute reads as an empty string, which fails TryParse and gives false.
        ShowCounts = bool.TryParse(optionsNode.GetAttribute(nameof(ShowCounts)), out var value) && value;
    }
}
