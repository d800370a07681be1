/*
 * Converts a run state to and from an XML string with an MCRunState root holding one StructureItem
 * element per structure item, each with ID, IsChecked and IsExpanded attributes and one Filter
 * child per filter carrying ID and Value. GetStorageValue writes this shape and
 * GetRunStateFromStorage reads it back, so element and attribute names must stay matched between
 * the two methods. Reading is lenient: items or filters without a parsable GUID ID are skipped,
 * and missing or unparsable flags become false.
 */
using System;
using System.Linq;
using System.Xml;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation
{
    public class RunStateTranslatorXml : IRunStateTranslator
    {
        public DataModel.RunState GetRunStateFromStorage(string storageValue)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(storageValue);
            var runState = new DataModel.RunState();

            // GetElementsByTagName finds matching elements at any depth, so the root element's
            // name is never checked when reading.
            foreach (XmlNode node in document.GetElementsByTagName("StructureItem"))
            {
                var strID = node.Attributes?["ID"]?.Value;
                if (!string.IsNullOrWhiteSpace(strID) && Guid.TryParse(strID, out Guid structItemID))
                {

                    // bool.TryParse accepts "True" or "False" in any letter case, as written by
                    // GetStorageValue; any other text, such as "yes", leaves the flag false.
                    var structItem = new DataModel.RunStateStructureItem(structItemID)
                    {
                        IsChecked = bool.TryParse(node.Attributes?["IsChecked"]?.Value, out bool isChecked) && isChecked,
                        IsExpanded = bool.TryParse(node.Attributes?["IsExpanded"]?.Value, out bool isExpanded) && isExpanded,
                    };
                    runState.StructureItems.Add(structItem);

                    // Children are read whatever their element name; nodes without attributes,
                    // such as whitespace text, have null Attributes and are skipped by the ID
                    // check.
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        var strFilterID = child.Attributes?["ID"]?.Value;
                        if (!string.IsNullOrWhiteSpace(strFilterID) && Guid.TryParse(strFilterID, out Guid filterID))
                        {
                            // A missing Value attribute yields an empty string rather than null.
                            var filterStateItem = new DataModel.RunStateFilter(filterID, child.Attributes?["Value"]?.Value ?? string.Empty);
                            structItem.Filters.Add(filterStateItem);
                        }
                    }
                }
            }

            return runState;
        }

        public string GetStorageValue(DataModel.RunState runState)
        {
            XmlDocument document = new XmlDocument();
            var declaration = document.CreateXmlDeclaration("1.0", "UTF-8", "yes");
            document.AppendChild(declaration);
            XmlNode node = document.CreateElement("MCRunState");

            foreach (var stateItem in runState.StructureItems)
            {
                var structItemNode = document.CreateElement("StructureItem");
                
                var idAttr = document.CreateAttribute("ID");
                // Guid.ToString gives the hyphenated form, which Guid.TryParse reads back on load.
                idAttr.Value = stateItem.ID.ToString();
                structItemNode.Attributes.Append(idAttr);

                var isCheckedAttr = document.CreateAttribute("IsChecked");
                isCheckedAttr.Value = stateItem.IsChecked.ToString();
                structItemNode.Attributes.Append(isCheckedAttr);

                var isExpandedAttr = document.CreateAttribute("IsExpanded");
                isExpandedAttr.Value = stateItem.IsExpanded.ToString();
                structItemNode.Attributes.Append(isExpandedAttr);

                foreach (var filter in stateItem.Filters)
                {
                    var filterNode = document.CreateElement("Filter");
                    if (filterNode.Attributes == null)
                    {
                        throw new InvalidOperationException("Filter node did not have an attribute set");
                    }

                    var filterIDAttr = document.CreateAttribute("ID");
                    filterIDAttr.Value = filter.ID.ToString();
                    filterNode.Attributes.Append(filterIDAttr);

                    var filterValAttr = document.CreateAttribute("Value");
                    filterValAttr.Value = filter.Value;
                    filterNode.Attributes.Append(filterValAttr);

                    structItemNode.AppendChild(filterNode);
                }

                node.AppendChild(structItemNode);
            }

            // The root is attached after the declaration, keeping the declaration first in the
            // output.
            document.AppendChild(node);
            return document.OuterXml;
        }
    }
}
