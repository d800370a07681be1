/*
 * Provides extension helpers for XmlNode attributes. The readers return null for a missing node or
 * attribute, and the defaulted reader calls its parse delegate only for non-blank text.
 */
using System;
using System.Xml;

namespace JALRANIX.DALTATRO.Common.API
{
    public static class XmlUtility
    {
        public static void AddXmlAttribute(this XmlNode node, string name, string value)
        {
            // The node must belong to a document. A null value is stored as an empty string.
            var attribute = node.OwnerDocument.CreateAttribute(name);
            attribute.Value = value ?? string.Empty;
            node.Attributes.Append(attribute);
        }

        /// <summary>
        /// The attribute's value, or null when the node has no such attribute.
        /// </summary>
        public static string GetAttributeValue(this XmlNode node, string name)
        {
            return node?.Attributes?[name]?.Value;
        }

        public static T GetAttributeValueWithDefault<T>(this XmlNode node, string name, Func<string, T> parse, Func<T> defaultValue)
        {
            var value = GetAttributeValue(node, name);
            // Blank or whitespace-only text uses defaultValue(). Exceptions thrown by parse reach
            // the caller.
            return string.IsNullOrWhiteSpace(value) ? defaultValue() : parse(value);
        }
    }
}
