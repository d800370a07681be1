// Stand-in for the Revit API (the host can't be had): ElementId, ForgeTypeId, the spec/unit/group ids, units and labels of Autodesk.Revit.DB.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementId : IEquatable<ElementId>, IComparable<ElementId>
    {
        public static readonly ElementId InvalidElementId = new ElementId(-1L);
        public ElementId(long id) { Value = id; }
        public ElementId(BuiltInCategory category) : this((long)category) { }
        public ElementId(BuiltInParameter parameter) : this((long)parameter) { }
        public long Value { get; }
        public bool Equals(ElementId other) => other is not null && other.Value == Value;
        public override bool Equals(object obj) => Equals(obj as ElementId);
        public override int GetHashCode() => Value.GetHashCode();
        public int CompareTo(ElementId other) => Value.CompareTo(other?.Value ?? long.MinValue);
        public override string ToString() => Value.ToString();
        public static bool operator ==(ElementId a, ElementId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ElementId a, ElementId b) => !(a == b);
    }

    public partial class ForgeTypeId : IEquatable<ForgeTypeId>
    {
        public ForgeTypeId() : this(string.Empty) { }
        public ForgeTypeId(string typeId) { TypeId = typeId ?? string.Empty; }
        public string TypeId { get; }
        public bool Empty() => TypeId.Length == 0;
        public bool Equals(ForgeTypeId other) => other is not null && other.TypeId == TypeId;
        public override bool Equals(object obj) => Equals(obj as ForgeTypeId);
        public override int GetHashCode() => TypeId.GetHashCode();
        public override string ToString() => TypeId;
        public static bool operator ==(ForgeTypeId a, ForgeTypeId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ForgeTypeId a, ForgeTypeId b) => !(a == b);
    }

    public static partial class SpecTypeId
    {
        public static ForgeTypeId Angle { get; } = new("autodesk.spec.aec:angle-2.0.0");
        public static ForgeTypeId Area { get; } = new("autodesk.spec.aec:area-2.0.0");
        public static ForgeTypeId AreaForce { get; } = new("autodesk.spec.aec.structural:areaForce-2.0.0");
        public static ForgeTypeId Currency { get; } = new("autodesk.spec.aec:currency-2.0.0");
        public static ForgeTypeId Custom { get; } = new("autodesk.spec:custom-1.0.0");
        public static ForgeTypeId Force { get; } = new("autodesk.spec.aec.structural:force-2.0.0");
        public static ForgeTypeId Length { get; } = new("autodesk.spec.aec:length-2.0.0");
        public static ForgeTypeId LinearForce { get; } = new("autodesk.spec.aec.structural:linearForce-2.0.0");
        public static ForgeTypeId Moment { get; } = new("autodesk.spec.aec.structural:moment-2.0.0");
        public static ForgeTypeId Number { get; } = new("autodesk.spec:spec.double-2.0.0");
        public static ForgeTypeId Slope { get; } = new("autodesk.spec.aec:slope-2.0.0");
        public static ForgeTypeId Volume { get; } = new("autodesk.spec.aec:volume-2.0.0");

        public static class Boolean { public static ForgeTypeId YesNo { get; } = new("autodesk.spec:spec.bool-1.0.0"); }
        public static class Int
        {
            public static ForgeTypeId Integer { get; } = new("autodesk.spec:spec.int64-2.0.0");
            public static ForgeTypeId NumberOfPoles { get; } = new("autodesk.spec.aec.electrical:numberOfPoles-2.0.0");
        }
        public static class String
        {
            public static ForgeTypeId Text { get; } = new("autodesk.spec:spec.string-2.0.0");
            public static ForgeTypeId MultilineText { get; } = new("autodesk.spec.string:multilineText-2.0.0");
            public static ForgeTypeId Url { get; } = new("autodesk.spec.string:url-2.0.0");
        }
        public static class Reference
        {
            public static ForgeTypeId Material { get; } = new("autodesk.spec.reference:material-1.0.0");
            public static ForgeTypeId LoadClassification { get; } = new("autodesk.spec.reference:loadClassification-1.0.0");
            public static ForgeTypeId Image { get; } = new("autodesk.spec.reference:image-1.0.0");
        }

        // Stand-in helpers: the storage a value of this spec takes, and the legacy name the shared-parameter file writes.
        internal static StorageType StorageOf(ForgeTypeId spec)
        {
            if (spec == null || spec.Empty() || spec == String.Text || spec == String.MultilineText || spec == String.Url) return StorageType.String;
            if (spec == Int.Integer || spec == Int.NumberOfPoles || spec == Boolean.YesNo) return StorageType.Integer;
            if (spec == Reference.Material || spec == Reference.LoadClassification || spec == Reference.Image) return StorageType.ElementId;
            return StorageType.Double;
        }

        internal static readonly (string Name, ForgeTypeId Spec)[] FileNames =
        {
            ("TEXT", String.Text), ("MULTILINETEXT", String.MultilineText), ("URL", String.Url), ("INTEGER", Int.Integer),
            ("NUMBER_OF_POLES", Int.NumberOfPoles), ("YESNO", Boolean.YesNo), ("MATERIAL", Reference.Material),
            ("LOAD_CLASSIFICATION", Reference.LoadClassification), ("IMAGE", Reference.Image), ("ANGLE", Angle), ("AREA", Area),
            ("AREA_FORCE", AreaForce), ("CURRENCY", Currency), ("FORCE", Force), ("LENGTH", Length), ("LINEAR_FORCE", LinearForce),
            ("MOMENT", Moment), ("NUMBER", Number), ("SLOPE", Slope), ("VOLUME", Volume),
        };

        internal static readonly (ForgeTypeId Spec, string Label)[] Labels =
        {
            (Angle, "Angle"), (Area, "Area"), (AreaForce, "Area Force"), (Currency, "Currency"), (Custom, "Custom"), (Force, "Force"),
            (Length, "Length"), (LinearForce, "Linear Force"), (Moment, "Moment"), (Number, "Number"), (Slope, "Slope"), (Volume, "Volume"),
            (Boolean.YesNo, "Yes/No"), (Int.Integer, "Integer"), (Int.NumberOfPoles, "Number of Poles"), (String.Text, "Text"),
            (String.MultilineText, "Multiline Text"), (String.Url, "URL"), (Reference.Material, "Material"),
            (Reference.LoadClassification, "Load Classification"), (Reference.Image, "Image"),
        };
    }

    public static class UnitTypeId
    {
        public static ForgeTypeId CubicFeet { get; } = new("autodesk.unit.unit:cubicFeet-1.0.1");
        public static ForgeTypeId CubicMeters { get; } = new("autodesk.unit.unit:cubicMeters-1.0.1");
        public static ForgeTypeId Feet { get; } = new("autodesk.unit.unit:feet-1.0.1");
        public static ForgeTypeId FeetFractionalInches { get; } = new("autodesk.unit.unit:feetFractionalInches-1.0.0");
        public static ForgeTypeId Inches { get; } = new("autodesk.unit.unit:inches-1.0.1");
        public static ForgeTypeId Meters { get; } = new("autodesk.unit.unit:meters-1.0.1");
        public static ForgeTypeId Millimeters { get; } = new("autodesk.unit.unit:millimeters-1.0.1");
        public static ForgeTypeId SquareFeet { get; } = new("autodesk.unit.unit:squareFeet-1.0.1");
        public static ForgeTypeId SquareMeters { get; } = new("autodesk.unit.unit:squareMeters-1.0.1");
        public static ForgeTypeId Degrees { get; } = new("autodesk.unit.unit:degrees-1.0.1");
        public static ForgeTypeId General { get; } = new("autodesk.unit.unit:general-1.0.1");

        // Internal units are feet-based; the factor turns one internal unit into one of this unit, with the unit's spec and label.
        internal static readonly (ForgeTypeId Unit, ForgeTypeId Spec, double Factor, string Label, string Symbol)[] All =
        {
            (Feet, SpecTypeId.Length, 1.0, "Feet", "'"), (FeetFractionalInches, SpecTypeId.Length, 1.0, "Feet and fractional inches", ""),
            (Inches, SpecTypeId.Length, 12.0, "Inches", "\""), (Meters, SpecTypeId.Length, 0.3048, "Meters", "m"),
            (Millimeters, SpecTypeId.Length, 304.8, "Millimeters", "mm"), (SquareFeet, SpecTypeId.Area, 1.0, "Square feet", "SF"),
            (SquareMeters, SpecTypeId.Area, 0.09290304, "Square meters", "m²"), (CubicFeet, SpecTypeId.Volume, 1.0, "Cubic feet", "CF"),
            (CubicMeters, SpecTypeId.Volume, 0.028316846592, "Cubic meters", "m³"), (Degrees, SpecTypeId.Angle, 180.0 / Math.PI, "Degrees", "°"),
            (General, SpecTypeId.Number, 1.0, "General", ""),
        };
    }

    public static class GroupTypeId
    {
        public static ForgeTypeId Constraints { get; } = new("autodesk.parameter.group:constraints-1.0.0");
        public static ForgeTypeId Data { get; } = new("autodesk.parameter.group:data-1.0.0");
        public static ForgeTypeId Geometry { get; } = new("autodesk.parameter.group:geometry-1.0.0");
        public static ForgeTypeId Geometry_Dimensions { get; } = new("autodesk.parameter.group:dimensions-1.0.0");
        public static ForgeTypeId Electrical { get; } = new("autodesk.parameter.group:electrical-1.0.0");
        public static ForgeTypeId General { get; } = new("autodesk.parameter.group:general-1.0.0");
        public static ForgeTypeId Graphics { get; } = new("autodesk.parameter.group:graphics-1.0.0");
        public static ForgeTypeId GreenBuilding { get; } = new("autodesk.parameter.group:greenBuilding-1.0.0");
        public static ForgeTypeId Ifc { get; } = new("autodesk.parameter.group:ifcParameters-1.0.0");
        public static ForgeTypeId IdentityData { get; } = new("autodesk.parameter.group:identityData-1.0.0");
        public static ForgeTypeId Materials { get; } = new("autodesk.parameter.group:materials-1.0.0");
        public static ForgeTypeId Mechanical { get; } = new("autodesk.parameter.group:mechanical-1.0.0");
        public static ForgeTypeId Phasing { get; } = new("autodesk.parameter.group:phasing-1.0.0");
        public static ForgeTypeId Plumbing { get; } = new("autodesk.parameter.group:plumbing-1.0.0");
        public static ForgeTypeId Text { get; } = new("autodesk.parameter.group:text-1.0.0");

        internal static readonly (ForgeTypeId Group, string Label)[] All =
        {
            (Constraints, "Constraints"), (Geometry, "Construction"), (Data, "Data"), (Geometry_Dimensions, "Dimensions"), (Electrical, "Electrical"),
            (General, "General"), (Graphics, "Graphics"), (GreenBuilding, "Green Building Properties"), (Ifc, "IFC Parameters"),
            (IdentityData, "Identity Data"), (Materials, "Materials and Finishes"), (Mechanical, "Mechanical"), (Phasing, "Phasing"),
            (Plumbing, "Plumbing"), (Text, "Text"),
        };
    }

    public static class UnitUtils
    {
        /// <summary>
        /// Only the units listed in UnitTypeId.All convert here, and any other unit throws, while
        /// Revit converts every valid unit of a measurable spec.
        /// </summary>
        private static double Factor(ForgeTypeId unit) =>
            UnitTypeId.All.FirstOrDefault(x => x.Unit == unit).Factor is var f && f != 0 ? f : throw new ArgumentException("Unknown unit: " + unit?.TypeId);

        public static double ConvertFromInternalUnits(double value, ForgeTypeId unitTypeId) => value * Factor(unitTypeId);
        public static double ConvertToInternalUnits(double value, ForgeTypeId unitTypeId) => value / Factor(unitTypeId);
        public static IList<ForgeTypeId> GetValidUnits(ForgeTypeId specTypeId) => UnitTypeId.All.Where(x => x.Spec == specTypeId).Select(x => x.Unit).ToList();
        /// <summary>
        /// This is true only for specs with a unit in the table, so Slope, Force or Currency give
        /// false here, unlike Revit, where they are measurable.
        /// </summary>
        public static bool IsMeasurableSpec(ForgeTypeId specTypeId) => UnitTypeId.All.Any(x => x.Spec == specTypeId);
    }

    public partial class Units
    {
        private readonly Dictionary<ForgeTypeId, FormatOptions> _options = new();
        public Units(UnitSystem unitSystem) { UnitSystem = unitSystem; }
        public UnitSystem UnitSystem { get; }
        public FormatOptions GetFormatOptions(ForgeTypeId specTypeId)
        {
            if (_options.TryGetValue(specTypeId, out var o)) return o;
            var metric = UnitSystem == UnitSystem.Metric;
            // A spec that is not Length, Area, Volume or Angle falls back to General here, where
            // Revit throws for a spec that is not measurable.
            ForgeTypeId unit =
                specTypeId == SpecTypeId.Length ? (metric ? UnitTypeId.Millimeters : UnitTypeId.FeetFractionalInches) :
                specTypeId == SpecTypeId.Area ? (metric ? UnitTypeId.SquareMeters : UnitTypeId.SquareFeet) :
                specTypeId == SpecTypeId.Volume ? (metric ? UnitTypeId.CubicMeters : UnitTypeId.CubicFeet) :
                specTypeId == SpecTypeId.Angle ? UnitTypeId.Degrees : UnitTypeId.General;
            return _options[specTypeId] = new FormatOptions(unit);
        }
    }

    public partial class FormatOptions
    {
        private readonly ForgeTypeId _unit;
        public FormatOptions(ForgeTypeId unitTypeId) { _unit = unitTypeId; }
        public ForgeTypeId GetUnitTypeId() => _unit;
        public bool CanHaveSymbol() => !string.IsNullOrEmpty(UnitTypeId.All.FirstOrDefault(x => x.Unit == _unit).Symbol);
        public ForgeTypeId GetSymbolTypeId() => CanHaveSymbol() ? new ForgeTypeId("autodesk.unit.symbol:" + _unit.TypeId.Split(':').Last()) : new ForgeTypeId();
    }

    public static class LabelUtils
    {
        public static string GetLabelForGroup(ForgeTypeId groupTypeId) =>
            GroupTypeId.All.FirstOrDefault(x => x.Group == groupTypeId).Label ?? (groupTypeId.Empty() ? "Other" : groupTypeId.TypeId);
        public static string GetLabelForSpec(ForgeTypeId specTypeId) =>
            SpecTypeId.Labels.FirstOrDefault(x => x.Spec == specTypeId).Label ?? specTypeId.TypeId;
        public static string GetLabelForUnit(ForgeTypeId unitTypeId) =>
            UnitTypeId.All.FirstOrDefault(x => x.Unit == unitTypeId).Label ?? unitTypeId.TypeId;
        public static string GetLabelForSymbol(ForgeTypeId symbolTypeId) =>
            UnitTypeId.All.FirstOrDefault(x => "autodesk.unit.symbol:" + x.Unit.TypeId.Split(':').Last() == symbolTypeId.TypeId).Symbol ?? string.Empty;
    }

    public static class ParameterUtils
    {
        public static IList<ForgeTypeId> GetAllBuiltInGroups() => GroupTypeId.All.Select(x => x.Group).ToList();
    }

    public static class SpecUtils
    {
        public static IList<ForgeTypeId> GetAllSpecs() => SpecTypeId.Labels.Select(x => x.Spec).ToList();
    }
}
