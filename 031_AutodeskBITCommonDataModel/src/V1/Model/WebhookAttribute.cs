/*
 * Tagged value for a webhook attribute: each constructor stores one kind of value under a key and
 * sets the matching AttributeType, and ToObject returns the value that the tag selects.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model;

public class WebhookAttribute
{
    /// <summary>
    /// The list properties start empty, so reading an unused list gives an empty list rather than
    /// null; a list constructor replaces its one list with the argument as given.
    /// </summary>
    public List<string> StringListValue { get; } = new();
    public List<int> IntegerListValue { get; } = new();
    public List<double> DoubleListValue { get; } = new();

    /// <summary>
    /// Every constructor takes the key unchecked; this one sets tag None, for which ToObject
    /// returns null.
    /// </summary>
    public WebhookAttribute(string key)
    {
        this.Key = key;
        this.AttributeType = WebhookAttributeType.None;
    }

    public WebhookAttribute(string key, string stringValue)
    {
        this.Key = key;
        this.StringValue = stringValue;
        this.AttributeType = WebhookAttributeType.String;
    }

    /// <summary>
    /// The passed list is stored by reference, so later changes made by the caller show through
    /// ToObject.
    /// </summary>
    public WebhookAttribute(string key, List<string> stringListValue)
    {
        this.Key = key;
        this.StringListValue = stringListValue;
        this.AttributeType = WebhookAttributeType.StringList;
    }

    public WebhookAttribute(string key, int intValue)
    {
        this.Key = key;
        this.IntegerValue = intValue;
        this.AttributeType = WebhookAttributeType.Integer;
    }

    public WebhookAttribute(string key, List<int> intListValue)
    {
        this.Key = key;
        this.IntegerListValue = intListValue;
        this.AttributeType = WebhookAttributeType.IntegerList;
    }

    public WebhookAttribute(string key, double doubleValue)
    {
        this.Key = key;
        this.DoubleValue = doubleValue;
        this.AttributeType = WebhookAttributeType.Double;
    }

    public WebhookAttribute(string key, List<double> doubleListValue)
    {
        this.Key = key;
        this.DoubleListValue = doubleListValue;
        this.AttributeType = WebhookAttributeType.DoubleList;
    }

    public WebhookAttribute(string key, bool boolValue)
    {
        this.Key = key;
        this.BooleanValue = boolValue;
        this.AttributeType = WebhookAttributeType.Boolean;
    }

    /// <summary>
    /// Nested attributes form a tree; the dictionary is stored as passed, possibly null.
    /// </summary>
    public WebhookAttribute(string key, Dictionary<string, WebhookAttribute> dictionary)
    {
        this.Key = key;
        this.NestedValues = dictionary;
        this.AttributeType = WebhookAttributeType.Nested;
    }

    public string Key { get; }
    public WebhookAttributeType AttributeType { get; }
    public string StringValue { get; }
    public int? IntegerValue { get; }
    public double? DoubleValue { get; }
    public bool? BooleanValue { get; }
    public Dictionary<string, WebhookAttribute> NestedValues { get; }

    public object? ToObject()
    {
        // Scalar values come back boxed, e.g. an attribute built with ("k", 5) returns a boxed 5,
        // while lists and the nested dictionary come back as the same instances. Every tag a
        // constructor can set is handled, so the last arm is reached only for other enum values.
        return this.AttributeType switch
        {
            WebhookAttributeType.None => null,
            WebhookAttributeType.String => this.StringValue,
            WebhookAttributeType.StringList => this.StringListValue,
            WebhookAttributeType.Integer => this.IntegerValue,
            WebhookAttributeType.IntegerList => this.IntegerListValue,
            WebhookAttributeType.Double => this.DoubleValue,
            WebhookAttributeType.DoubleList => this.DoubleListValue,
            WebhookAttributeType.Boolean => this.BooleanValue,
            WebhookAttributeType.Nested => this.NestedValues,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
}
