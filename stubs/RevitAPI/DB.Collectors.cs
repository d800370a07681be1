// Stand-in for the Revit API (the host can't be had): FilteredElementCollector and the element filters of Autodesk.Revit.DB, filtering the in-memory model.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private readonly Document _document;
        private readonly List<Func<Element, bool>> _filters = new();

        public FilteredElementCollector(Document document) { _document = document ?? throw new Exceptions.ArgumentNullException(nameof(document)); }

        /// <summary>Elements visible in the view: those it owns and the model elements not hidden in it.</summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            var view = document.GetElement(viewId) as View ?? throw new Exceptions.ArgumentException("viewId is not a view.");
            // Visibility here comes only from the owner view and Element.IsHidden; Revit judges it
            // from the view's full graphic settings, such as its filters and category visibility.
            _filters.Add(e => !(e is ElementType) && e.Id != viewId && (e.OwnerViewId == viewId || (e.OwnerViewId == ElementId.InvalidElementId && !(e is View) && !e.IsHidden(view))));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            // An empty id collection gives an empty collector here; Revit throws an
            // ArgumentException for it.
            var ids = new HashSet<ElementId>(elementIds);
            _filters.Add(e => ids.Contains(e.Id));
        }

        private FilteredElementCollector Where(Func<Element, bool> filter) { _filters.Add(filter); return this; }

        /// <summary>
        /// Any type is accepted and matched by an instance test; Revit throws an ArgumentException
        /// for element subclasses it cannot filter by natively, such as Room.
        /// </summary>
        public FilteredElementCollector OfClass(Type type) => Where(type.IsInstanceOfType);
        public FilteredElementCollector OfCategory(BuiltInCategory category) => Where(e => e.Category != null && e.Category.Id.Value == (long)category);
        public FilteredElementCollector OfCategoryId(ElementId categoryId) => Where(e => e.Category != null && e.Category.Id == categoryId);
        public FilteredElementCollector WhereElementIsElementType() => Where(e => e is ElementType);
        public FilteredElementCollector WhereElementIsNotElementType() => Where(e => !(e is ElementType));
        public FilteredElementCollector WhereElementIsViewIndependent() => Where(e => e.OwnerViewId == ElementId.InvalidElementId);
        public FilteredElementCollector WhereElementIsCurveDriven() => Where(e => e.Location is LocationCurve);
        public FilteredElementCollector WherePasses(ElementFilter filter) => Where(filter.PassesFilter);
        public FilteredElementCollector UnionWith(FilteredElementCollector other)
        {
            var ids = new HashSet<ElementId>(ToElementIds().Concat(other.ToElementIds()));
            _filters.Clear();
            return Where(e => ids.Contains(e.Id));
        }

        /// <summary>
        /// Filters run each time the results are read, and a collector with no filter yields every
        /// element of the document; Revit throws an InvalidOperationException when a collector with
        /// no filter is iterated.
        /// </summary>
        private IEnumerable<Element> Matches() => _document.Elements.Where(e => _filters.All(f => f(e))).ToList();

        public IList<Element> ToElements() => Matches().ToList();
        public ICollection<ElementId> ToElementIds() => Matches().Select(x => x.Id).ToList();
        public IEnumerator<Element> GetEnumerator() => Matches().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        /// <summary>
        /// This does nothing here; in Revit, disposing frees the collector's native resources.
        /// </summary>
        public void Dispose() { }
    }

    public abstract partial class ElementFilter : IDisposable
    {
        protected ElementFilter(bool inverted = false) { Inverted = inverted; }
        public bool Inverted { get; }
        internal abstract bool Test(Element element);
        public bool PassesFilter(Element element) => Test(element) != Inverted;
        public bool PassesFilter(Document document, ElementId elementId) => PassesFilter(document.GetElement(elementId));
        public void Dispose() { }
    }

    public abstract partial class ElementQuickFilter : ElementFilter { protected ElementQuickFilter(bool inverted) : base(inverted) { } }
    public abstract partial class ElementSlowFilter : ElementFilter { protected ElementSlowFilter(bool inverted) : base(inverted) { } }
    public abstract partial class ElementLogicalFilter : ElementFilter
    {
        protected ElementLogicalFilter(IList<ElementFilter> filters) { Filters = filters.ToList(); }
        internal IList<ElementFilter> Filters { get; }
    }

    public partial class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId _categoryId;
        public ElementCategoryFilter(BuiltInCategory category) : this(category, false) { }
        public ElementCategoryFilter(BuiltInCategory category, bool inverted) : this(new ElementId(category), inverted) { }
        public ElementCategoryFilter(ElementId categoryId) : this(categoryId, false) { }
        public ElementCategoryFilter(ElementId categoryId, bool inverted) : base(inverted) { _categoryId = categoryId; }
        internal override bool Test(Element e) => e.Category != null && e.Category.Id == _categoryId;
    }

    public partial class ElementMulticategoryFilter : ElementQuickFilter
    {
        private readonly HashSet<long> _ids;
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories) : this(categories, false) { }
        public ElementMulticategoryFilter(ICollection<BuiltInCategory> categories, bool inverted) : base(inverted) { _ids = new HashSet<long>(categories.Select(x => (long)x)); }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds) : this(categoryIds, false) { }
        public ElementMulticategoryFilter(ICollection<ElementId> categoryIds, bool inverted) : base(inverted) { _ids = new HashSet<long>(categoryIds.Select(x => x.Value)); }
        internal override bool Test(Element e) => e.Category != null && _ids.Contains(e.Category.Id.Value);
    }

    public partial class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type _type;
        public ElementClassFilter(Type type) : this(type, false) { }
        public ElementClassFilter(Type type, bool inverted) : base(inverted) { _type = type; }
        internal override bool Test(Element e) => _type.IsInstanceOfType(e);
    }

    public partial class ElementMulticlassFilter : ElementQuickFilter
    {
        private readonly IList<Type> _types;
        public ElementMulticlassFilter(IList<Type> typeList) : this(typeList, false) { }
        public ElementMulticlassFilter(IList<Type> typeList, bool inverted) : base(inverted) { _types = typeList.ToList(); }
        internal override bool Test(Element e) => _types.Any(t => t.IsInstanceOfType(e));
    }

    public partial class ElementLevelFilter : ElementQuickFilter
    {
        private readonly ElementId _levelId;
        public ElementLevelFilter(ElementId levelId) : this(levelId, false) { }
        public ElementLevelFilter(ElementId levelId, bool inverted) : base(inverted) { _levelId = levelId; }
        internal override bool Test(Element e) => e.LevelId == _levelId;
    }

    public partial class ElementWorksetFilter : ElementQuickFilter
    {
        private readonly WorksetId _worksetId;
        public ElementWorksetFilter(WorksetId worksetId) : this(worksetId, false) { }
        public ElementWorksetFilter(WorksetId worksetId, bool inverted) : base(inverted) { _worksetId = worksetId; }
        internal override bool Test(Element e) => e.WorksetId == _worksetId;
    }

    public partial class ElementPhaseStatusFilter : ElementSlowFilter
    {
        private readonly ElementId _phaseId;
        private readonly ISet<ElementOnPhaseStatus> _statuses;
        public ElementPhaseStatusFilter(ElementId phaseId, ElementOnPhaseStatus phaseStatus) : this(phaseId, phaseStatus, false) { }
        public ElementPhaseStatusFilter(ElementId phaseId, ElementOnPhaseStatus phaseStatus, bool inverted) : this(phaseId, new List<ElementOnPhaseStatus> { phaseStatus }, inverted) { }
        public ElementPhaseStatusFilter(ElementId phaseId, ICollection<ElementOnPhaseStatus> phaseStatuses, bool inverted = false) : base(inverted) { _phaseId = phaseId; _statuses = new HashSet<ElementOnPhaseStatus>(phaseStatuses); }
        internal override bool Test(Element e) => _statuses.Contains(e.GetPhaseStatus(_phaseId));
    }

    public partial class ElementDesignOptionFilter : ElementQuickFilter
    {
        private readonly ElementId _designOptionId;
        public ElementDesignOptionFilter(ElementId designOptionId) : this(designOptionId, false) { }
        public ElementDesignOptionFilter(ElementId designOptionId, bool inverted) : base(inverted) { _designOptionId = designOptionId; }
        internal override bool Test(Element e) => (e.DesignOption?.Id ?? ElementId.InvalidElementId) == _designOptionId;
    }

    public partial class ElementIsCurveDrivenFilter : ElementQuickFilter
    {
        public ElementIsCurveDrivenFilter() : this(false) { }
        public ElementIsCurveDrivenFilter(bool inverted) : base(inverted) { }
        internal override bool Test(Element e) => e.Location is LocationCurve;
    }

    public partial class ElementIsElementTypeFilter : ElementQuickFilter
    {
        public ElementIsElementTypeFilter() : this(false) { }
        public ElementIsElementTypeFilter(bool inverted) : base(inverted) { }
        internal override bool Test(Element e) => e is ElementType;
    }

    public partial class FamilySymbolFilter : ElementQuickFilter
    {
        private readonly ElementId _familyId;
        public FamilySymbolFilter(ElementId familyId) : base(false) { _familyId = familyId; }
        internal override bool Test(Element e) => e is FamilySymbol s && s.Family?.Id == _familyId;
    }

    public partial class LogicalAndFilter : ElementLogicalFilter
    {
        public LogicalAndFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalAndFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }
        internal override bool Test(Element e) => Filters.All(f => f.PassesFilter(e));
    }

    public partial class LogicalOrFilter : ElementLogicalFilter
    {
        public LogicalOrFilter(IList<ElementFilter> filters) : base(filters) { }
        public LogicalOrFilter(ElementFilter filter1, ElementFilter filter2) : base(new List<ElementFilter> { filter1, filter2 }) { }
        internal override bool Test(Element e) => Filters.Any(f => f.PassesFilter(e));
    }

    public partial class WorksetId : IEquatable<WorksetId>
    {
        public static readonly WorksetId InvalidWorksetId = new WorksetId(-1);
        public WorksetId(int id) { IntegerValue = id; }
        public int IntegerValue { get; }
        public bool Equals(WorksetId other) => other is not null && other.IntegerValue == IntegerValue;
        public override bool Equals(object obj) => Equals(obj as WorksetId);
        public override int GetHashCode() => IntegerValue;
        public override string ToString() => IntegerValue.ToString();
        public static bool operator ==(WorksetId a, WorksetId b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(WorksetId a, WorksetId b) => !(a == b);
    }

    public partial class Workset
    {
        /// <summary>Stand-in: a workset; add it to Document.Worksets.</summary>
        public Workset(int id, string name, WorksetKind kind = WorksetKind.UserWorkset) { Id = new WorksetId(id); Name = name; Kind = kind; }
        public WorksetId Id { get; }
        public string Name { get; set; }
        public WorksetKind Kind { get; }
        /// <summary>
        /// These are settable here, with open and editable defaults; in Revit, Workset.IsOpen and
        /// IsEditable are read-only states of the workshared document.
        /// </summary>
        public bool IsOpen { get; set; } = true;
        public bool IsEditable { get; set; } = true;
        public Guid UniqueId { get; } = Guid.NewGuid();
    }

    public partial class FilteredWorksetCollector : IEnumerable<Workset>
    {
        private readonly Document _document;
        private WorksetKind? _kind;
        public FilteredWorksetCollector(Document document) { _document = document; }
        public FilteredWorksetCollector OfKind(WorksetKind worksetKind) { _kind = worksetKind; return this; }
        public IEnumerator<Workset> GetEnumerator() => _document.WorksetList.Where(x => _kind == null || x.Kind == _kind).ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    // Filters the Model Checker's RevitFilterService builds.
    public partial class ElementStructuralTypeFilter : ElementQuickFilter
    {
        private readonly Structure.StructuralType _structuralType;
        public ElementStructuralTypeFilter(Structure.StructuralType structuralType) : this(structuralType, false) { }
        public ElementStructuralTypeFilter(Structure.StructuralType structuralType, bool inverted) : base(inverted) { _structuralType = structuralType; }
        /// <summary>
        /// Revit's FamilyInstance.StructuralType is read-only and fixed when the instance is
        /// placed; the stub property declared below, which this test reads, can be assigned.
        /// </summary>
        internal override bool Test(Element e) => e is FamilyInstance fi && fi.StructuralType == _structuralType;
    }

    public partial class FamilyInstance { public Structure.StructuralType StructuralType { get; set; } }

    public partial class ElementOwnerViewFilter : ElementQuickFilter
    {
        private readonly ElementId _viewId;
        public ElementOwnerViewFilter(ElementId viewId) : this(viewId, false) { }
        public ElementOwnerViewFilter(ElementId viewId, bool inverted) : base(inverted) { _viewId = viewId; }
        internal override bool Test(Element e) => e.OwnerViewId == _viewId;
    }
}
