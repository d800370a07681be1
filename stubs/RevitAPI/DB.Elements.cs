// Stand-in for the Revit API (the host can't be had): Autodesk.Revit.DB.Element and the element classes the code tests for, held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal List<Parameter> ParameterList = new();
        internal Dictionary<Guid, Entity> Entities = new();
        private string _name = string.Empty;

        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        public Document Document { get; internal set; }
        public string UniqueId { get; set; }
        public virtual string Name { get => _name; set => _name = value ?? string.Empty; }
        /// <summary>
        /// This is settable here, but read-only in Revit.
        /// </summary>
        public Category Category { get; set; }
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId CreatedPhaseId { get; set; } = ElementId.InvalidElementId;
        public ElementId DemolishedPhaseId { get; set; } = ElementId.InvalidElementId;
        public WorksetId WorksetId { get; set; } = WorksetId.InvalidWorksetId;
        public DesignOption DesignOption { get; set; }
        public Location Location { get; set; }
        public bool ViewSpecific => OwnerViewId != ElementId.InvalidElementId;
        public bool Pinned { get; set; }
        public bool IsValidObject => Document == null || Document.Elements.Contains(this);
        /// <summary>Stand-in: the box get_BoundingBox returns.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }

        public ElementId GetTypeId() => TypeId;

        public ParameterSet Parameters => new ParameterSet(AllParameters());

        internal IEnumerable<Parameter> AllParameters()
        {
            Document?.ParameterBindings.AddBoundParameters(this);
            return ParameterList;
        }

        /// <summary>Stand-in: gives the element a parameter.</summary>
        public Parameter AddParameter(Parameter parameter)
        {
            parameter.Element = this;
            ParameterList.Add(parameter);
            return parameter;
        }

        /// <summary>Stand-in: gives the element a built-in parameter holding a value (string, int, bool, double or ElementId).</summary>
        public Parameter AddParameter(BuiltInParameter parameter, object value, string name = null, ForgeTypeId dataType = null) =>
            AddParameter(new Parameter(new InternalDefinition(name ?? parameter.ToString(), dataType ?? Parameter.SpecOf(value), parameter), value));

        /// <summary>Stand-in: gives the element a named (project or family) parameter holding a value.</summary>
        public Parameter AddParameter(string name, object value, ForgeTypeId dataType = null) =>
            AddParameter(new Parameter(new InternalDefinition(name, dataType ?? Parameter.SpecOf(value)), value));

        public Parameter LookupParameter(string name) => AllParameters().FirstOrDefault(x => x.Definition.Name == name);
        public IList<Parameter> GetParameters(string name) => AllParameters().Where(x => x.Definition.Name == name).ToList();
        public Parameter get_Parameter(BuiltInParameter parameterId) =>
            parameterId == BuiltInParameter.INVALID ? null : AllParameters().FirstOrDefault(x => (x.Definition as InternalDefinition)?.BuiltInParameter == parameterId);
        public Parameter get_Parameter(Guid guid) => AllParameters().FirstOrDefault(x => x.SharedGuid == guid);
        public Parameter get_Parameter(Definition definition) => AllParameters().FirstOrDefault(x => BindingMap.SameDefinition(x.Definition, definition));

        /// <summary>
        /// This stub ignores the view and gives the same box for every view, null included, whereas
        /// Revit gives the box of the element as seen in the given view.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) => BoundingBox;
        public bool IsHidden(View view) => view != null && (view.HiddenElementIds.Contains(Id) || (Category != null && view.HiddenCategoryIds.Contains(Category.Id)));
        public bool CanBeHidden(View view) => !(this is ElementType) && !(this is View);

        /// <summary>
        /// This stub compares ids only, so any phase other than the created or demolished one gives
        /// Existing, even a phase before creation. Revit orders the phases and gives Future, Past
        /// or Temporary where they apply.
        /// </summary>
        public ElementOnPhaseStatus GetPhaseStatus(ElementId phaseId) =>
            phaseId == DemolishedPhaseId ? ElementOnPhaseStatus.Demolished : phaseId == CreatedPhaseId ? ElementOnPhaseStatus.New : ElementOnPhaseStatus.Existing;

        public Entity GetEntity(Schema schema) => Entities.TryGetValue(schema.GUID, out var e) ? e.Copy() : new Entity();
        public void SetEntity(Entity entity)
        {
            if (entity == null || !entity.IsValid()) throw new Exceptions.ArgumentException("The entity is not valid.");
            Entities[entity.SchemaGUID] = entity.Copy();
        }

        public override string ToString() => $"{GetType().Name} {Id} {Name}";
    }

    public partial class ElementType : Element
    {
        public string FamilyName { get; set; } = string.Empty;

        /// <summary>
        /// This stub neither checks the name nor needs a transaction, whereas Revit's Duplicate
        /// throws when the name is already in use.
        /// </summary>
        public virtual ElementType Duplicate(string name)
        {
            var copy = (ElementType)MemberwiseClone();
            copy.UniqueId = null;
            copy.ResetCopy();
            copy.Name = name;
            return Document.Add(copy);
        }
    }

    public partial class Element
    {
        // A duplicate gets its own parameters and entities.
        internal void ResetCopy()
        {
            var parameters = ParameterList.Select(x => x.Clone()).ToList();
            Entities = Entities.ToDictionary(x => x.Key, x => x.Value.Copy());
            ParameterList = new List<Parameter>();
            foreach (var p in parameters) AddParameter(p);
        }
    }

    public partial class Family : Element
    {
        public ElementId FamilyCategoryId { get; set; } = ElementId.InvalidElementId;
        public Category FamilyCategory { get => Document?.Settings.Categories.get_Item(FamilyCategoryId); set => FamilyCategoryId = value?.Id ?? ElementId.InvalidElementId; }
        public bool IsEditable { get; set; } = true;
        public bool IsInPlace { get; set; }
    }

    public partial class FamilySymbol : ElementType
    {
        public Family Family { get; set; }
        public bool IsActive { get; set; } = true;
        public override string Name { get => base.Name; set => base.Name = value; }
    }

    public partial class FamilyInstance : Element
    {
        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
        public Architecture.Room Room { get; set; }
        public Architecture.Room FromRoom { get; set; }
        public Architecture.Room ToRoom { get; set; }
        public Mechanical.Space Space { get; set; }
        /// <summary>Stand-in: the rooms/spaces the instance is in by phase; the properties above answer for the last phase.</summary>
        public IDictionary<ElementId, Architecture.Room> RoomByPhase { get; } = new Dictionary<ElementId, Architecture.Room>();
        public IDictionary<ElementId, Mechanical.Space> SpaceByPhase { get; } = new Dictionary<ElementId, Mechanical.Space>();
        public Architecture.Room get_Room(Phase phase) => phase != null && RoomByPhase.TryGetValue(phase.Id, out var r) ? r : Room;
        /// <summary>
        /// In this stub get_FromRoom and get_ToRoom ignore the phase, whereas in Revit the rooms on
        /// either side are found for the given phase.
        /// </summary>
        public Architecture.Room get_FromRoom(Phase phase) => FromRoom;
        public Architecture.Room get_ToRoom(Phase phase) => ToRoom;
        public Mechanical.Space get_Space(Phase phase) => phase != null && SpaceByPhase.TryGetValue(phase.Id, out var s) ? s : Space;
        public bool HasSpatialElementCalculationPoint => SpatialElementCalculationPoint != null;
        public XYZ SpatialElementCalculationPoint { get; set; }
        public XYZ GetSpatialElementCalculationPoint() => SpatialElementCalculationPoint;
        public bool Mirrored { get; set; }
        public bool HandFlipped { get; set; }
        public bool FacingFlipped { get; set; }
        public bool IsWorkPlaneFlipped { get; set; }
        public bool CanFlipHand { get; set; }
        public bool CanFlipFacing { get; set; }
        public bool CanFlipWorkPlane { get; set; }
    }

    public partial class SpatialElement : Element
    {
        private string _number = string.Empty;
        /// <summary>Like the host, the name read back ends with the number.</summary>
        public override string Name { get => string.IsNullOrEmpty(_number) ? base.Name : base.Name + " " + _number; set => base.Name = value; }
        public string Number { get => _number; set => _number = value ?? string.Empty; }
        /// <summary>
        /// This is settable here, but read-only in Revit, which computes the area from the
        /// boundaries.
        /// </summary>
        public double Area { get; set; }
        public Level Level => Document?.GetElement(LevelId) as Level;
        /// <summary>Stand-in: the boundary loops GetBoundarySegments returns.</summary>
        public IList<IList<BoundarySegment>> Boundary { get; set; } = new List<IList<BoundarySegment>>();
        /// <summary>
        /// This stub ignores the options, so finish, centre and core boundary locations all give
        /// the same loops, whereas in Revit the options move the segments.
        /// </summary>
        public IList<IList<BoundarySegment>> GetBoundarySegments(SpatialElementBoundaryOptions options) => Boundary;
        /// <summary>Stand-in: the box the spatial element fills; ClosedShell and the point tests use it.</summary>
        public BoundingBoxXYZ Extent { get; set; }
        /// <summary>
        /// The shell here is only the Extent box, whereas Revit gives the element's own closed
        /// geometry.
        /// </summary>
        public GeometryElement ClosedShell => Extent == null ? null : new GeometryElement(Extent);
        internal bool Contains(XYZ p) => Extent != null && p.X >= Extent.Min.X && p.X <= Extent.Max.X && p.Y >= Extent.Min.Y && p.Y <= Extent.Max.Y && p.Z >= Extent.Min.Z && p.Z <= Extent.Max.Z;
    }

    public partial class Area : SpatialElement
    {
        public AreaScheme AreaScheme { get; set; }
    }

    public partial class AreaScheme : Element { public bool IsGrossBuildingArea { get; set; } }

    public partial class Level : Element
    {
        public double Elevation { get; set; }
    }

    public partial class ProjectInfo : Element
    {
        public string BuildingName { get; set; } = string.Empty;
        public string Number { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
    }

    public partial class View : Element
    {
        internal readonly HashSet<ElementId> HiddenElementIds = new();
        internal readonly HashSet<ElementId> HiddenCategoryIds = new();
        public ViewType ViewType { get; set; }
        public bool IsTemplate { get; set; }
        public ElementId ViewTemplateId { get; set; } = ElementId.InvalidElementId;
        public DisplayStyle DisplayStyle { get; set; }
        public ViewDetailLevel DetailLevel { get; set; }
        public string Title => Name;
        public void HideElements(ICollection<ElementId> elementIds) { foreach (var id in elementIds) HiddenElementIds.Add(id); }
        public void UnhideElements(ICollection<ElementId> elementIds) { foreach (var id in elementIds) HiddenElementIds.Remove(id); }
        public void SetCategoryHidden(ElementId categoryId, bool hide) { if (hide) HiddenCategoryIds.Add(categoryId); else HiddenCategoryIds.Remove(categoryId); }
        /// <summary>
        /// These three methods do nothing in this stub, whereas Revit applies the overrides and the
        /// background to the view.
        /// </summary>
        public void SetCategoryOverrides(ElementId categoryId, OverrideGraphicSettings overrideGraphicSettings) { }
        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings) { }
        public void SetBackground(ViewDisplayBackground background) { }
    }

    public partial class View3D : View
    {
        public View3D() { ViewType = ViewType.ThreeD; }
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId) =>
            document.Add(new View3D { Name = "{3D}", TypeId = viewFamilyTypeId });
        public bool IsLocked { get; set; }
        public void Unlock() => IsLocked = false;
    }

    public partial class ViewPlan : View { public ViewPlan() { ViewType = ViewType.FloorPlan; } }
    public partial class ViewSection : View { public ViewSection() { ViewType = ViewType.Section; } }
    public partial class ViewSchedule : View { public ViewSchedule() { ViewType = ViewType.Schedule; } }
    public partial class ViewSheet : View
    {
        public ViewSheet() { ViewType = ViewType.DrawingSheet; }
    }

    public partial class ViewFamilyType : ElementType { public ViewFamily ViewFamily { get; set; } }

    public partial class Material : Element
    {
        /// <summary>
        /// This stub accepts any name, whereas Revit throws when a material of that name already
        /// exists.
        /// </summary>
        public static ElementId Create(Document document, string name) => document.Add(new Material { Name = name }).Id;
        public Color Color { get; set; }
        public int Transparency { get; set; }
    }

    public partial class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        /// <summary>
        /// This is always true here, whereas Revit gives false for a colour that holds no valid
        /// value.
        /// </summary>
        public bool IsValid => true;
    }

    public partial class HostObjAttributes : ElementType
    {
        /// <summary>Stand-in: the layers GetCompoundStructure hands out.</summary>
        public CompoundStructure CompoundStructure { get; set; }
        public CompoundStructure GetCompoundStructure() => CompoundStructure?.Copy();
        public void SetCompoundStructure(CompoundStructure structure) => CompoundStructure = structure?.Copy();
    }

    public partial class FloorType : HostObjAttributes { }
    public partial class WallType : HostObjAttributes { }
    public partial class RoofType : HostObjAttributes { }
    public partial class PanelType : ElementType { }

    public partial class CompoundStructure
    {
        private List<CompoundStructureLayer> _layers = new();
        public void SetLayers(IList<CompoundStructureLayer> layers) => _layers = layers.Select(x => new CompoundStructureLayer(x.Width, x.Function, x.MaterialId)).ToList();
        public double GetLayerWidth(int layerIdx) => _layers[layerIdx].Width;
        public void SetLayerWidth(int layerIdx, double width) => _layers[layerIdx].Width = width;
        internal CompoundStructure Copy() { var c = new CompoundStructure(); c.SetLayers(_layers); return c; }
    }

    public partial class CompoundStructureLayer
    {
        public CompoundStructureLayer() { }
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId) { Width = width; Function = function; MaterialId = materialId; }
        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; } = ElementId.InvalidElementId;
    }

    public partial class Floor : Element
    {
        public static Floor Create(Document document, IList<CurveLoop> profile, ElementId floorTypeId, ElementId levelId)
        {
            var floor = document.Add(new Floor { TypeId = floorTypeId, LevelId = levelId, Profile = profile.ToList() }, BuiltInCategory.OST_Floors);
            floor.Name = document.GetElement(floorTypeId)?.Name ?? string.Empty;
            var pts = profile.SelectMany(x => x).SelectMany(x => new[] { x.GetEndPoint(0), x.GetEndPoint(1) }).ToList();
            if (pts.Count > 0)
            {
                var z = (document.GetElement(levelId) as Level)?.Elevation ?? 0;
                // The box lies flat at the level elevation with zero height, leaving out the
                // floor's thickness, whereas a Revit floor's box spans its thickness.
                floor.BoundingBox = new BoundingBoxXYZ { Min = new XYZ(pts.Min(p => p.X), pts.Min(p => p.Y), z), Max = new XYZ(pts.Max(p => p.X), pts.Max(p => p.Y), z) };
            }
            return floor;
        }
        public IList<CurveLoop> Profile { get; private set; } = new List<CurveLoop>();
        public FloorType FloorType => Document?.GetElement(TypeId) as FloorType;
    }

    public partial class Wall : Element { public WallType WallType => Document?.GetElement(TypeId) as WallType; }

    public partial class Group : Element
    {
        public IList<ElementId> MemberIds { get; set; } = new List<ElementId>();
        public ICollection<ElementId> UngroupMembers()
        {
            var ids = MemberIds.ToList();
            foreach (var id in ids) { var e = Document.GetElement(id); if (e != null) e.GroupId = ElementId.InvalidElementId; }
            Document.Delete(Id);
            return ids;
        }
    }

    public partial class GroupType : ElementType { }

    public partial class MEPSystem : Element
    {
        /// <summary>Stand-in: the members of the system.</summary>
        public IList<Element> Members { get; } = new List<Element>();
        public ElementSet Elements => new ElementSet(Members);
    }

    public partial class MEPSystemType : ElementType { }

    public partial class GeometryElement
    {
        private readonly BoundingBoxXYZ _box;
        internal GeometryElement(BoundingBoxXYZ box) { _box = box; }
        public BoundingBoxXYZ GetBoundingBox() => _box;
    }

    public partial class RevitLinkInstance : Element
    {
        /// <summary>Stand-in: the linked model.</summary>
        public Document LinkDocument { get; set; }
        public Document GetLinkDocument() => LinkDocument;
    }

    public partial class RevitLinkType : ElementType
    {
        public AttachmentType AttachmentType { get; set; }
        /// <summary>Stand-in: the file the link points at.</summary>
        public string LinkPath { get; set; } = string.Empty;
        public ExternalResourceReference GetExternalResourceReference(ExternalResourceType resourceType) =>
            resourceType == ExternalResourceTypes.BuiltInExternalResourceTypes.RevitLink ? new ExternalResourceReference(LinkPath) : null;
    }

    public partial class ImportInstance : Element { public bool IsLinked { get; set; } }
    public partial class CADLinkType : ElementType { }
    public partial class DesignOption : Element { public bool IsPrimary { get; set; } }
    public partial class Phase : Element { }
    public partial class BasePoint : Element { public bool IsShared { get; set; } public XYZ Position { get; set; } }
    public partial class GraphicsStyle : Element { public Category GraphicsStyleCategory { get; set; } }
    public partial class BrowserOrganization : Element { }
    public partial class CurveElement : Element { }
    public partial class ModelCurve : CurveElement { }
    public partial class ModelLine : ModelCurve { }
    public partial class ModelArc : ModelCurve { }
    public partial class ModelNurbSpline : ModelCurve { }
    public partial class ModelEllipse : ModelCurve { }

    public partial class SharedParameterElement : Element
    {
        internal InternalDefinition Definition { get; set; }
        public Guid GuidValue => Definition.SharedGuid ?? Guid.Empty;
        public InternalDefinition GetDefinition() => Definition;
        public static SharedParameterElement Lookup(Document document, Guid guid) =>
            document.Elements.OfType<SharedParameterElement>().FirstOrDefault(x => x.GuidValue == guid);
    }

    public partial class ExternalResourceType
    {
        public ExternalResourceType(Guid guid) { Guid = guid; }
        internal Guid Guid { get; }
        public override bool Equals(object obj) => obj is ExternalResourceType t && t.Guid == Guid;
        public override int GetHashCode() => Guid.GetHashCode();
        public static bool operator ==(ExternalResourceType a, ExternalResourceType b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ExternalResourceType a, ExternalResourceType b) => !(a == b);
    }

    public static class ExternalResourceTypes
    {
        public static class BuiltInExternalResourceTypes
        {
            public static ExternalResourceType RevitLink { get; } = new(new Guid("4f5f4a56-0a3c-4bd7-8d2b-0e9e5ea1b4f1"));
        }
    }

    public partial class ExternalResourceReference
    {
        public ExternalResourceReference(string path) { InSessionPath = path ?? string.Empty; }
        public string InSessionPath { get; }
        public string GetResourceShortDisplayName() => System.IO.Path.GetFileName(InSessionPath);
    }

    public static class ExternalResourceUtils
    {
        public static ISet<ElementId> GetAllExternalResourceReferences(Document document, ExternalResourceType resourceType) =>
            new HashSet<ElementId>(document.Elements.OfType<RevitLinkType>().Where(x => x.GetExternalResourceReference(resourceType) != null).Select(x => x.Id));
    }
}
