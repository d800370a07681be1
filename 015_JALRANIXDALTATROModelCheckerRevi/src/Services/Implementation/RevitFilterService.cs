using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using Conditions = JALRANIX.DALTATRO.ModelChecker.API.Enums.Conditions;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    /// <summary>
    /// Builds the collector filter for a check filter. A filter is turned round by a negative
    /// condition (NotEquals, IsNotDefined) and, for yes/no filters, also by the value "False".
    /// Named objects (levels, phases, views, worksets, design options) are found by the filter's
    /// Value, or its Property for phase status; a name not in the model gives a filter no element
    /// passes.
    /// </summary>
    public class RevitFilterService : IRevitFilterService
    {
        private readonly Document _doc;

        public RevitFilterService(Document doc)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        /// <summary>
        /// Property names the category (built-in name or display name).
        /// </summary>
        public ElementFilter GetCategoryFilter(Filter flt)
        {
            var bic = UtilityRevit.GetBic(flt.Property, _doc);
            return bic == BuiltInCategory.INVALID ? Nothing() : new ElementCategoryFilter(bic, IsInvertedYesNo(flt));
        }

        /// <summary>
        /// "Is Defined" keeps elements in any design option; otherwise Value names the option.
        /// </summary>
        public ElementFilter GetDesignOptionFilter(Filter flt)
        {
            if (flt.Property == "Is Defined")
                return new ElementDesignOptionFilter(ElementId.InvalidElementId, !IsInvertedYesNo(flt));
            var option = FindByName<DesignOption>(flt.Value);
            return option == null ? Nothing() : new ElementDesignOptionFilter(option.Id, IsInverted(flt));
        }

        /// <summary>
        /// A category in Property keeps that category's elements; any other property keeps the
        /// families, family types and family instances (name and in-place tests follow later).
        /// </summary>
        public ElementFilter GetFamilyFilter(Filter flt)
        {
            var bic = string.IsNullOrEmpty(flt.Property) ? BuiltInCategory.INVALID : UtilityRevit.GetBic(flt.Property, _doc);
            if (bic != BuiltInCategory.INVALID)
                return new ElementCategoryFilter(bic, IsInvertedYesNo(flt));
            return new ElementMulticlassFilter(new List<Type> { typeof(Family), typeof(FamilySymbol), typeof(FamilyInstance) });
        }

        /// <summary>
        /// "True" (is an element type) keeps types, "False" keeps instances.
        /// </summary>
        public ElementFilter GetTypeOrInstanceFilter(Filter flt) => new ElementIsElementTypeFilter(IsInvertedYesNo(flt));

        /// <summary>
        /// "Elevation" compares each level's elevation (decimal feet) with Value; otherwise Value
        /// names the level.
        /// </summary>
        public ElementFilter GetLevelFilter(Filter flt)
        {
            if (flt.Property == "Elevation")
            {
                if (!double.TryParse(flt.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var height)) return Nothing();
                var levels = new FilteredElementCollector(_doc).OfClass(typeof(Level)).Cast<Level>().Where(x => Compare(x.Elevation, height, flt.Condition)).ToList();
                return levels.Count == 0 ? Nothing() : new LogicalOrFilter(levels.Select(x => (ElementFilter)new ElementLevelFilter(x.Id)).ToList());
            }

            var level = FindByName<Level>(flt.Value);
            return level == null ? Nothing() : new ElementLevelFilter(level.Id, IsInverted(flt));
        }

        /// <summary>
        /// Elements created (new) in the phase Value names.
        /// </summary>
        public ElementFilter GetPhaseFilter(Filter flt)
        {
            var phase = FindByName<Phase>(flt.Value);
            return phase == null ? Nothing() : new ElementPhaseStatusFilter(phase.Id, ElementOnPhaseStatus.New, IsInverted(flt));
        }

        /// <summary>
        /// Elements whose status in the phase Property names is the status Value names.
        /// </summary>
        public ElementFilter GetPhaseStatusFilter(Filter flt)
        {
            var phase = FindByName<Phase>(flt.Property);
            if (phase == null || !Enum.TryParse(flt.Value, true, out ElementOnPhaseStatus status)) return Nothing();
            return new ElementPhaseStatusFilter(phase.Id, status, IsInverted(flt));
        }

        /// <summary>
        /// Family instances of the structural type Value names; a yes/no value asks for any
        /// structural type (not NonStructural).
        /// </summary>
        public ElementFilter GetStructuralTypeFilter(Filter flt)
        {
            if (Enum.TryParse(flt.Value, true, out StructuralType type))
                return new ElementStructuralTypeFilter(type, IsInverted(flt));
            return new ElementStructuralTypeFilter(StructuralType.NonStructural, !IsInvertedYesNo(flt));
        }

        /// <summary>
        /// Value names the Revit API class, e.g. "Wall" or "Autodesk.Revit.DB.Wall".
        /// </summary>
        public ElementFilter GetApiTypeFilter(Filter flt)
        {
            var name = flt.Value ?? string.Empty;
            var type = typeof(Element).Assembly.GetTypes().FirstOrDefault(x => typeof(Element).IsAssignableFrom(x) && (x.FullName == name || x.Name == name));
            return type == null ? Nothing() : new ElementClassFilter(type, IsInverted(flt));
        }

        /// <summary>
        /// "Is Defined" keeps view-specific elements; otherwise Value names the owner view.
        /// </summary>
        public ElementFilter GetViewFilter(Filter flt)
        {
            if (flt.Property == "Is Defined")
                return new ElementOwnerViewFilter(ElementId.InvalidElementId, !IsInvertedYesNo(flt));
            var view = FindByName<View>(flt.Value);
            return view == null ? Nothing() : new ElementOwnerViewFilter(view.Id, IsInverted(flt));
        }

        /// <summary>
        /// Value names the workset.
        /// </summary>
        public ElementFilter GetWorksetFilter(Filter flt)
        {
            var workset = new FilteredWorksetCollector(_doc).FirstOrDefault(x => x.Name == flt.Value);
            return workset == null ? Nothing() : new ElementWorksetFilter(workset.Id, IsInverted(flt));
        }

        private static bool IsInverted(Filter flt) => flt.Condition is Conditions.NotEquals or Conditions.IsNotDefined;

        private static bool IsInvertedYesNo(Filter flt) => IsInverted(flt) != string.Equals(flt.Value, "False", StringComparison.OrdinalIgnoreCase);

        private static bool Compare(double value, double target, Conditions condition)
        {
            switch (condition)
            {
                case Conditions.GreaterThan: return value > target;
                case Conditions.GreaterThanOrEqual: return value >= target;
                case Conditions.LessThan: return value < target;
                case Conditions.LessThanOrEqual: return value <= target;
                case Conditions.NotEquals: return Math.Abs(value - target) >= 1e-05;
                default: return Math.Abs(value - target) < 1e-05;
            }
        }

        private T FindByName<T>(string name) where T : Element
            => new FilteredElementCollector(_doc).OfClass(typeof(T)).Cast<T>().FirstOrDefault(x => x.Name == name);

        /// <summary>
        /// A filter no element passes.
        /// </summary>
        private static ElementFilter Nothing() => new ElementClassFilter(typeof(Element), true);
    }
}
