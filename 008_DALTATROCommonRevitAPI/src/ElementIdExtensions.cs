/*
 * Small extension helpers that read and build element ids as long numbers and convert built-in
 * category and parameter enums to and from those numbers.
 */
using System;
using Autodesk.Revit.DB;

namespace DALTATRO.Common.RevitAPI;

public static class ElementIdExtensions
{
    public static string GetIdStringValue(this ElementId id)
    {
        // The number is written with long.ToString, which uses the current culture.
        return GetIdNumericValue(id).ToString();
    }

    public static long GetIdNumericValue(this ElementId id)
    {
        return id.Value;
    }

    public static ElementId CreateElementId(this long value)
    {
        return new ElementId(value);
    }

    public static long GetBicNumericValue(this BuiltInCategory source)
    {
        return (long)source;
    }

    public static BuiltInCategory GetBuiltInCategoryObject(this long id)
    {
        return (BuiltInCategory)id;
    }

    /// <summary>
    /// Enum.ToObject turns the number into an enum value, and IsDefined is true only when that
    /// value has a named member.
    /// </summary>
    public static bool IsBuiltInCategoryDefined(this long id)
    {
        return Enum.IsDefined(typeof(BuiltInCategory), Enum.ToObject(typeof(BuiltInCategory), id));
    }

    public static long GetBipNumericValue(this BuiltInParameter source)
    {
        return (long)source;
    }

    public static BuiltInParameter GetBuiltInParameterObject(this long id)
    {
        return (BuiltInParameter)id;
    }

    public static bool IsBuiltInParameterDefined(this long id)
    {
        return Enum.IsDefined(typeof(BuiltInParameter), Enum.ToObject(typeof(BuiltInParameter), id));
    }
}
