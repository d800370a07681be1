/*
 * Reads and writes Revit parameter values as strings and sorts parameter definitions into the
 * program's ParameterTypes. Each reader and writer switches on the storage type, formatting or
 * parsing values for integer, double, string and element id storage. A parameter with no storage
 * type, or with an unknown one, throws. SetParameter works on element parameters and maps true and
 * false words to 1 and 0, while SetFamilyParameter writes through the document's FamilyManager.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Enums;
using Enum = System.Enum;

namespace DALTATRO.Common.RevitAPI;

public static class ParameterUtilities
{
    [SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "Parameter value")]
    public static string GetParameterValue(this Parameter parameter)
    {
        if (parameter == null)
            throw new ArgumentNullException(nameof(parameter));

        // Integers are written in the current culture, doubles in the invariant culture and in
        // internal units, and element ids as their number text.
        return parameter.StorageType switch
        {
            StorageType.None => throw new InvalidOperationException(
                "Parameters with no storage type are not supported"),
            StorageType.Integer => parameter.AsInteger().ToString(),
            StorageType.Double => parameter.AsDouble().ToString(CultureInfo.InvariantCulture),
            StorageType.String => parameter.AsString(),
            StorageType.ElementId => parameter.AsElementId().GetIdStringValue(),
            _ => throw new ArgumentOutOfRangeException(),
        };
    }

    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "Parameter value")]
    [SuppressMessage("Globalization", "CA1311:Specify a culture or use an invariant version", Justification = "Parameter value")]
    [SuppressMessage("Globalization", "CA1309:Use ordinal string comparison", Justification = "Parameter value")]
    public static void SetParameter(this Parameter parameter, string value)
    {
        if (parameter == null)
            throw new ArgumentNullException(nameof(parameter));

        switch (parameter.StorageType)
        {
            case StorageType.None:
                throw new InvalidOperationException("Parameters with no storage type are not supported");
            case StorageType.Integer:
                var val = value;
                // The value is lowercased before it is looked up in Constants.FalseOptions and
                // Constants.TrueOptions, and the true check runs second, so a word found in both
                // lists becomes 1.
                if (Constants.FalseOptions.Contains(value?.ToLower()))
                    val = "0";
                if (Constants.TrueOptions.Contains(value?.ToLower()))
                    val = "1";
                // Text that is in neither list must parse as an int; otherwise
                // InvalidDataException is thrown before the parameter is touched.
                if (!int.TryParse(val, out var valInt))
                    throw new InvalidDataException(value + " could not be converted to an integer");
                parameter.Set(valInt);
                break;
            case StorageType.Double:
                // Parsed with the invariant culture. The number is taken in internal units, so a
                // length of 2.5 means 2.5 feet.
                if (!double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var valDouble))
                    throw new InvalidDataException(value + " could not be converted to a double");
                parameter.Set(valDouble);
                break;
            case StorageType.String:
                parameter.Set(value);
                break;
            case StorageType.ElementId:
                // The element id is given as its number, such as the text GetParameterValue
                // returns for an element id parameter.
                if (!long.TryParse(value, out var elementId))
                    throw new InvalidDataException(value + " could not be converted to an element id");
                parameter.Set(elementId.CreateElementId());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Works like SetParameter but for a parameter of a family document, setting the value through
    /// FamilyManager; integers get no true and false word mapping.
    /// </summary>
    [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "Parameter value")]
    [SuppressMessage("Globalization", "CA1311:Specify a culture or use an invariant version", Justification = "Parameter value")]
    public static void SetFamilyParameter(Document doc, FamilyParameter parameter, string value)
    {
        if (doc == null)
            throw new ArgumentNullException(nameof(doc));
        if (parameter == null)
            throw new ArgumentNullException(nameof(parameter));

        switch (parameter.StorageType)
        {
            case StorageType.None:
                throw new InvalidOperationException("Parameters with no storage type are not supported");
            case StorageType.Integer:
                if (!int.TryParse(value, out var valInt))
                    throw new InvalidDataException(value + " could not be converted to an integer");
                doc.FamilyManager.Set(parameter, valInt);
                break;
            case StorageType.Double:
                // Unlike SetParameter, this parses the double with the current culture and default
                // styles, so the same text can read differently on machines with another decimal
                // separator.
                if (!double.TryParse(value, out var valDouble))
                    throw new InvalidDataException(value + " could not be converted to a double");
                doc.FamilyManager.Set(parameter, valDouble);
                break;
            case StorageType.String:
                doc.FamilyManager.Set(parameter, value);
                break;
            case StorageType.ElementId:
                if (!long.TryParse(value, out var elementId))
                    throw new InvalidDataException(value + " could not be converted to an element id");
                doc.FamilyManager.Set(parameter, elementId.CreateElementId());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Matches the TypeId of the definition's spec against fixed lists, and reference, image and
    /// custom specs count as Element.
    /// </summary>
    public static ParameterTypes GetParameterType(Definition d)
    {
        if (d == null)
            throw new ArgumentNullException(nameof(d));

        var typeId = d.GetDataType().TypeId;

        if (typeId == SpecTypeId.Reference.Material.TypeId ||
            typeId == SpecTypeId.Reference.LoadClassification.TypeId || typeId == SpecTypeId.Reference.Image.TypeId ||
            typeId == SpecTypeId.Custom.TypeId)
            return ParameterTypes.Element;

        // Text
        if (typeId == SpecTypeId.String.Text.TypeId || typeId == SpecTypeId.String.MultilineText.TypeId ||
            typeId == SpecTypeId.String.Url.TypeId)
            return ParameterTypes.Text;

        // Numbers
        if (typeId == SpecTypeId.Int.Integer.TypeId || typeId == SpecTypeId.Int.NumberOfPoles.TypeId)
            return ParameterTypes.Integer;

        // Measured values such as lengths, areas, angles and forces count as Number, while integer
        // counts stay apart as Integer.
        if (typeId == SpecTypeId.Length.TypeId || typeId == SpecTypeId.Area.TypeId ||
            typeId == SpecTypeId.Volume.TypeId || typeId == SpecTypeId.Angle.TypeId ||
            typeId == SpecTypeId.Number.TypeId || typeId == SpecTypeId.Force.TypeId ||
            typeId == SpecTypeId.LinearForce.TypeId || typeId == SpecTypeId.AreaForce.TypeId ||
            typeId == SpecTypeId.Moment.TypeId)
            return ParameterTypes.Number;

        // true false
        if (typeId == SpecTypeId.Boolean.YesNo.TypeId)
            return ParameterTypes.TrueFalse;

        // Any spec not listed above, such as a currency or electrical spec, falls back to Number.
        return ParameterTypes.Number;
    }
}
