using System.Collections.Generic;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Visual;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using DALTATRO.Common.RevitAPI;
using RevitElement = Autodesk.Revit.DB.Element;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API
{
    /// <summary>
    /// Shared helpers used by the apply services for parameter type checks and for naming elements
    /// in messages.
    /// </summary>
    public static class SharedRevit
    {
        static SharedRevit()
        {
            // Only these data types are treated as writable; the setters below convert text to
            // integer, number, or yes/no accordingly.
            SupportedParameterTypes = new List<ForgeTypeId>
            {
                SpecTypeId.String.Text,
                SpecTypeId.Int.Integer,
                SpecTypeId.Number,
                SpecTypeId.String.Url,
                SpecTypeId.Boolean.YesNo
            };
        }

        /// <summary>
        ///     Gets the supported parameter types.
        /// </summary>
        public static List<ForgeTypeId> SupportedParameterTypes { get; }

        /// <summary>
        /// Gets the display name of an element nicely formatted Category : Family : Name. For certain elements an emulated name is used.
        /// example: Mechanical Equipment : Motor 1 : Motor 1_2
        /// </summary>
        /// <param name="e">The element.</param>
        /// <returns>display name of the element.</returns>
        public static string GetElementDisplayName(RevitElement e)
        {
            // Built up piecewise so that elements without a category still get a name, just
            // without the leading category part.
            var name = string.Empty;

            if (e.Category != null)
                name += e.Category.Name + " : ";

            switch (e)
            {
                // Types and instances also show their family name, giving for example "Doors :
                // Single : 900x2100" instead of the type name alone.
                case FamilySymbol familySymbol:
                    name += familySymbol.Family.Name + " : " + e.Name;
                    break;
                case FamilyInstance familyInstance:
                    name += familyInstance.Symbol.Family.Name + " : " + e.Name;
                    break;
                default:
                    name += e.Name;
                    break;
            }

            return name;
        }
    }
}
