/*
 * Reads the Room and Space elements of a Revit document into SpaceData, groups them by level and
 * builds ZoneData from the XML zone file supplied by the data repository. It also drives a 3D
 * preview of those spaces. GetModelPreview has to run first for the preview features to work: it
 * creates an isometric view, adjusts its graphics, builds a temporary floor type and creates one
 * temporary floor per space with a usable outline. Each floor is recorded in _roomRoofMap against
 * the space's UniqueId. HighlightChange and IsolateChange then look up the selected spaces in that
 * map to select, hide or unhide their floors, and each document change runs in its own
 * Transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API.Services;
using JALRANIX.DALTATRO.COBie.Core.Zone_Manager;
using JALRANIX.DALTATRO.COBie.Revit.API;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;

using ffColor = Autodesk.Revit.DB.Color;
using ffCategory = Autodesk.Revit.DB.Category;
using ffFloor = Autodesk.Revit.DB.Floor;
using ffFloorType = Autodesk.Revit.DB.FloorType;
using ffHostObjAttributes = Autodesk.Revit.DB.HostObjAttributes;
using ffSpatialElement = Autodesk.Revit.DB.SpatialElement;
using ffView = Autodesk.Revit.DB.View;
using ffView3D = Autodesk.Revit.DB.View3D;
using System.Windows;

namespace JALRANIX.DALTATRO.COBie.Revit.Zone_Manager
{
    internal class ZoneConnector : IZoneConnectorService
    {
        private Document _doc;
        /// <summary>
        /// Maps a space's UniqueId to the ElementId of the temporary floor drawn for it. Only
        /// GenerateTemporaryFloors fills it, so until a preview has been built, highlighting
        /// selects nothing and isolating changes nothing.
        /// </summary>
        private Dictionary<string, ElementId> _roomRoofMap;
        private IDataRepository _dataRepository;

        /// <summary>
        /// Set by the constructor or replaced by GetModelPreview; IsolateChange does nothing while
        /// it is null.
        /// </summary>
        public View3D PreviewView { get; set; }

        public ZoneConnector(Document doc, IDataRepository dataRepository, View3D preview = null)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _dataRepository = dataRepository ?? throw new ArgumentNullException(nameof(dataRepository));
            PreviewView = preview;
            _roomRoofMap = new Dictionary<string, ElementId>();
        }

        /// <summary>
        /// Retrieves all of the Space data from the document
        /// </summary>
        /// <returns>Enumerable list of SpaceData objects</returns>
        public IEnumerable<SpaceData> GetSpaces()
        {
            List<SpaceData> retVal = new List<SpaceData>();

            // The class filter also matches other spatial element kinds, so the Where keeps only
            // Rooms and Spaces.
            foreach (ffSpatialElement space in new FilteredElementCollector(_doc)
                .OfClass(typeof(ffSpatialElement))
                .Where(x => x is Room || x is Space)
                .Cast<ffSpatialElement>())
            {
                // the number must be trimmed out of the name
                string name = string.Empty;
                // An empty or null name stays empty; otherwise every occurrence of the number is
                // removed. For example, Name "Office 101" with Number "101" becomes "Office".
                if (!string.IsNullOrEmpty(space.Name))
                {
                    name = string.IsNullOrEmpty(space.Number)
                        ? space.Name
                        : space.Name.Replace(space.Number, string.Empty).Trim();
                }

                // create the new object
                SpaceData sd = new SpaceData(name, space.Number)
                {
                    ID = space.UniqueId,
                    IsRoom = space is Room,
                    LevelID = space.LevelId.GetIdNumericValue(),
                    HasValidOutline = space.Area > 0 ? true : false,
                };
                retVal.Add(sd);
            }

            return retVal;
        }

        /// <summary>
        /// Returns grouped spaces into levels
        /// </summary>
        /// <param name="spaces">Spaces to group</param>
        /// <returns>Spaces grouped by level</returns>
        public IEnumerable<LevelGrouping> GetLevelGroupings(IEnumerable<SpaceData> spaces, ObservableCollection<ZoneData> zones)
        {
            List<LevelGrouping> retVal = new List<LevelGrouping>();
            // Groups come out in the order their level first appears in the spaces sequence.
            foreach (IGrouping<long, SpaceData> group in spaces.GroupBy(x => x.LevelID))
            {
                // Spaces whose level id equals the invalid id are labelled with the localized
                // "unplaced" text. Any other key is turned back into an ElementId so the level
                // element's name can be read. The same zones collection is handed to every
                // grouping.
                LevelGrouping lg = new LevelGrouping(
                    group.Key,
                    group.Key == ElementId.InvalidElementId.GetIdNumericValue()
                        ? CobieResources.DefaultText_Unplaced
                        : _doc.GetElement(group.Key.CreateElementId()).Name,
                    zones);
                foreach (SpaceData sd in group)
                {
                    lg.Spaces.Add(sd);
                }
                retVal.Add(lg);
            }
            return retVal;
        }

        /// <summary>
        /// Retrieves all of the Zone data from the configuration file or user determined inputs.
        /// </summary>
        /// <param name="spaces">Spaces from Revit document</param>
        public IEnumerable<ZoneData> GetZones(IEnumerable<SpaceData> spaces)
        {
            #region Retrieve XmlDocument of zone data

            XmlDocument zoneFile = _dataRepository.GetZoneData();
            // A null zone file yields an empty list rather than null, so callers can always
            // enumerate the result.
            if (zoneFile == null)
            {
                // no zones defined in the configuration, abort!
                return new List<ZoneData>();
            }

            #endregion

            List<ZoneData> retVal = new List<ZoneData>();

            #region Prepare data

            // Materialized once because the spaces are searched again for every child node of
            // every zone.
            SpaceData[] localSpaces = spaces as SpaceData[] ?? spaces.ToArray();

            // Contact emails are read once here and then copied into the ContactOptions of every
            // zone.
            List<string> contactOptions = UtilityRevit.GetDocumentRepository(_doc).Contacts.Contacts.Select(x => x.Email.Value).ToList();

            #endregion

            #region Parse XML response into ZoneData objects

            // GetElementsByTagName finds Zone elements at any depth in the document, not only
            // top-level ones.
            foreach (XmlNode ndZone in zoneFile.GetElementsByTagName("Zone"))
            {
                // A missing Name attribute gives a null name, while a missing ID gives an empty
                // string.
                ZoneData zd = new ZoneData(
                    ndZone.Attributes?["Name"]?.Value,
                    ndZone.Attributes?["ID"] == null ? string.Empty : ndZone.Attributes["ID"].Value);
                if (ndZone.Attributes?["ExternalID"] != null)
                {
                    zd.ExternalID = ndZone.Attributes["ExternalID"].Value;
                }
                zd.Category = ndZone.Attributes?["Category"]?.Value;
                zd.Description = ndZone.Attributes?["Description"]?.Value;
                zd.CreatedBy = ndZone.Attributes?["CreatedBy"]?.Value;
                zd.CreatedOn = ndZone.Attributes?["CreatedOn"]?.Value;

                contactOptions.ForEach(x => { zd.ContactOptions.Add(x); });

                // Each child node is matched by its ID attribute against SpaceData.ID (the element
                // UniqueId). Children with no match, or with no attributes, are dropped silently,
                // so spaces that were deleted from the model no longer appear in the zone.
                foreach (XmlNode ndSpace in ndZone.ChildNodes)
                {
                    SpaceData sd = localSpaces
                        .FirstOrDefault(x => x.ID == ndSpace.Attributes?["ID"]?.Value);
                    if (sd != null)
                    {
                        zd.Spaces.Add(sd);
                    }
                }
                retVal.Add(zd);
            }
            #endregion

            return retVal;
        }

        /// <summary>
        /// Highlights/selects all items corresponding to the passed-in data
        /// </summary>
        /// <param name="highlight">Determines if items should be highlit or cleared</param>
        /// <param name="selectedZones">Chosen Zone elements</param>
        /// <param name="selectedSpaces">Chosen Space elements</param>
        /// <param name="selectedLevels">Chosen Level elements</param>
        public void HighlightChange(bool highlight, IEnumerable<ZoneData> selectedZones, IEnumerable<SpaceData> selectedSpaces, IEnumerable<LevelGrouping> selectedLevels)
        {
            // Selection changes are made inside a transaction on the document.
            using (Transaction t = new Transaction(_doc, "Highlight Change"))
            {
                t.Start();
                UIDocument uidoc = new UIDocument(_doc);
                // The selection is cleared first, so un-highlighting, or highlighting with nothing
                // chosen, leaves nothing selected.
                uidoc.Selection.SetElementIds(new List<ElementId>());

                //merge lists
                var spaceIds = selectedZones.SelectMany(x => x.Spaces)
                    .Concat(selectedSpaces)
                    .Concat(selectedLevels.SelectMany(x => x.Spaces)).ToList();
                if (highlight && spaceIds.Any())
                {
                    List<ElementId> selection = new List<ElementId>();
                    foreach (SpaceData sd in spaceIds)
                    {
                        // The lookup uses the UniqueId string stored in SpaceData.ID.
                        Element element = _doc.GetElement(sd.ID);
                        // The temporary floor is selected, not the room or space itself. Spaces
                        // without a floor in the map are skipped.
                        if (element != null && _roomRoofMap.ContainsKey(element.UniqueId))
                        {
                            Element foundFloor = _doc.GetElement(_roomRoofMap[element.UniqueId]);
                            if (foundFloor != null)
                            {
                                selection.Add(foundFloor.Id);
                            }
                        }
                    }
                    uidoc.Selection.SetElementIds(selection);
                }

                t.Commit();
            }

        }

        /// <summary>
        /// Isolates or shows all spaces based on selected items
        /// </summary>
        /// <param name="isolate">Determines if items should be isolated or shown</param>
        /// <param name="selectedZones">Chosen Zone elements</param>
        /// <param name="selectedSpaces">Chosen Space elements</param>
        /// <param name="selectedLevels">Chosen Level elements</param>
        public void IsolateChange(bool isolate, IEnumerable<ZoneData> selectedZones, IEnumerable<SpaceData> selectedSpaces, IEnumerable<LevelGrouping> selectedLevels)
        {
            if (PreviewView == null)
                return;

            // Collects the UniqueIds of every space reached through the selected zones, the
            // selected spaces and the selected levels.
            List<string> select = selectedZones.SelectMany(x => x.Spaces)
                .Concat(selectedSpaces)
                .Concat(selectedLevels.SelectMany(x => x.Spaces))
                .Select(x => x.ID)
                .ToList();

            // Isolating with an empty selection matches neither branch, so the view is left
            // unchanged.
            if (isolate && select.Any())
            {
                #region Isolate Selected Items

                //retrieve the roof/floor ids for the selected rooms/spaces
                List<ElementId> floorIdsToShow = _roomRoofMap.Keys.Where(x => select.Contains(x)).Select(x => _roomRoofMap[x]).Distinct().ToList();
                List<ElementId> floorIdsToHide = _roomRoofMap.Keys.Where(x => !select.Contains(x)).Select(x => _roomRoofMap[x]).Distinct().ToList();

                // remove all floors NOT related to the selected rooms/spaces
                using (Transaction t = new Transaction(_doc, "Isolate Change"))
                {
                    t.Start();


                    #region Hide Unrelated Floors

                    // find floors currently visible
                    List<Element> hide = floorIdsToHide
                        .Select(x => _doc.GetElement(x))
                        .Where(x => x != null && !x.IsHidden(PreviewView) && x.CanBeHidden(PreviewView))
                        .ToList();

                    // hide visible floors
                    if (hide.Any())
                    {
                        PreviewView.HideElements(hide.Select(x => x.Id).ToList());
                    }

                    #endregion


                    #region Show Related Floors

                    // find floors currently hidden
                    List<Element> show = floorIdsToShow
                        .Select(x => _doc.GetElement(x))
                        .Where(x => x != null && x.IsHidden(PreviewView))
                        .ToList();
                    // show hidden floors
                    if (show.Any())
                    {
                        PreviewView.UnhideElements(show.Select(x => x.Id).ToList());
                    }

                    #endregion


                    t.Commit();
                }

                #endregion
            }
            else if (!isolate)
            {
                #region Show All Floors

                // Clearing isolation unhides every temporary floor recorded in the map.
                List<ElementId> floorIds = _roomRoofMap.Keys.Select(x => _roomRoofMap[x]).Distinct().ToList();
                if (floorIds.Count <= 0)
                    return;
                List<Element> show = floorIds
                    .Select(x => _doc.GetElement(x))
                    .Where(x => x != null && x.IsHidden(PreviewView))
                    .ToList();
                if (show.Any())
                {
                    // A transaction is opened only when at least one floor actually needs
                    // unhiding.
                    using (Transaction t = new Transaction(_doc, "Isolate Change"))
                    {
                        t.Start();
                        PreviewView?.UnhideElements(show.Select(x => x.Id).ToList());
                        t.Commit();
                    }
                }

                #endregion
            }

        }

        public FrameworkElement GetModelPreview(IEnumerable<SpaceData> spaces)
        {
            ffFloorType floorType;

            // create the preview view
            using (Transaction t = new Transaction(_doc, "Temp Mods"))
            {
                t.Start();
                // Uses the first three-dimensional ViewFamilyType; First throws if the document
                // has none.
                ffView3D view = ffView3D.CreateIsometric(_doc, new FilteredElementCollector(_doc)
                    .OfClass(typeof(ViewFamilyType))
                    .Cast<ViewFamilyType>()
                    .First(x => x.ViewFamily == ViewFamily.ThreeDimensional).Id);

                if (view.IsLocked)
                {
                    view.Unlock();
                }
                // The view template is removed so the per-view category and element overrides in
                // SetDisplayGraphics apply to this view.
                if (view.ViewTemplateId != ElementId.InvalidElementId)
                {
                    view.ViewTemplateId = ElementId.InvalidElementId;
                }

                // set proper display settings
                SetDisplayGraphics(view);
                // Stored before the floors are created, because the preview control further down
                // is built from this view's id.
                PreviewView = view;

                // get a valid floor type to use as a template
                floorType = GetBaseFloorType();
                // Returning here leaves the transaction uncommitted, so disposing it rolls back
                // the new view and the other changes made in it.
                if (floorType == null)
                {
                    SharedData.Log.AddLine("No valid floor type was found", true);
                    return null;
                }

                t.Commit();
            }

            // create the temporary floors from the Spaces/Rooms
            using (Transaction t = new Transaction(_doc, "Create Temporary Floors"))
            {
                t.Start();

                // ignore warnings
                FailureHandlingOptions opt = t.GetFailureHandlingOptions();
                // Failures raised while the floors are created are passed to this preprocessor
                // when the transaction commits.
                FloorsFailureProcessor flProcessor = new FloorsFailureProcessor();

                opt.SetFailuresPreprocessor(flProcessor);
                t.SetFailureHandlingOptions(opt);

                // The floors are created in this second transaction, after the view's graphics
                // were set.
                GenerateTemporaryFloors(spaces, floorType);

                // The returned control displays PreviewView and accepts manipulation input.
                PreviewControl currentPreviewControl = new PreviewControl(_doc, PreviewView.Id);
                currentPreviewControl.IsManipulationEnabled = true;

                t.Commit();

                return currentPreviewControl;
            }
        }

        private void SetDisplayGraphics(View3D vw)
        {

            // These categories stay visible but faded; every other category except floors is
            // hidden.
            List<BuiltInCategory> siteCategories = new List<BuiltInCategory>
            {
                BuiltInCategory.OST_Walls,
                BuiltInCategory.OST_Roofs,
                BuiltInCategory.OST_Doors,
                BuiltInCategory.OST_Windows,
            };

            //create overriderefence for faded site elements
            OverrideGraphicSettings ogs = new OverrideGraphicSettings();
            ogs.SetHalftone(true);
            ogs.SetDetailLevel(ViewDetailLevel.Coarse);
            // Halftone, coarse detail and 70 percent surface transparency together give the faded
            // look.
            ogs.SetSurfaceTransparency(70);

            vw.SetBackground(ViewDisplayBackground.CreateGradient(new ffColor(0xBD, 0xD1, 0xD0), new ffColor(0xF2, 0xF2, 0xF2), new ffColor(0xA5, 0xA5, 0xA5)));

            //compare unique Ids
            CategoryComparerId cmpr = new CategoryComparerId();

            //retrieve document categories that can be configured
            List<ffCategory> allDocCat = new FilteredElementCollector(_doc, vw.Id)
                .WhereElementIsNotElementType()
                .Select(x => x.Category)
                .Where(x => x != null && x.AllowsBoundParameters)
                .Distinct(cmpr)
                .ToList();

            //configure categories
            foreach (ffCategory cat in allDocCat)
            {
                // A category that rejects a setting is logged, and the loop continues with the
                // next category.
                try
                {
                    // Floors are the one category kept visible.
                    if (cat.Id.GetIdNumericValue() != BuiltInCategory.OST_Floors.GetBicNumericValue())
                    {

                        if (siteCategories.Contains(cat.Id.GetIdNumericValue().GetBuiltInCategoryObject()))
                        {
                            vw.SetCategoryOverrides(cat.Id, ogs);
                        }
                        else
                        {
                            vw.SetCategoryHidden(cat.Id, true);
                        }
                    }
                    else
                    {
                        // Existing floors receive the faded override element by element. The
                        // temporary floors are created after this method runs, so they are not in
                        // this collector and keep their normal display.
                        vw.SetCategoryHidden(cat.Id, false);
                        foreach (Element el in new FilteredElementCollector(_doc, vw.Id)
                            .OfCategoryId(cat.Id)
                            .WhereElementIsNotElementType())
                        {
                            vw.SetElementOverrides(el.Id, ogs);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($"Exception setting category settings for category {cat.Name}: {ex}", true);
                }
            }

            vw.DisplayStyle = DisplayStyle.ShadingWithEdges;
        }

        private ffFloorType GetBaseFloorType()
        {

            // Takes the first floor type whose compound structure can be read and duplicates it
            // under a fixed name. A type that throws is skipped through FloorHasCompoundStructure.
            ffFloorType baseType = new FilteredElementCollector(_doc)
                .OfClass(typeof(ffFloorType))
                .Cast<ffFloorType>().FirstOrDefault(FloorHasCompoundStructure)?
                .Duplicate("##COBie Temp Display Floor##") as ffFloorType;


            // Null tells GetModelPreview to log the problem and give up.
            if (baseType == null)
            {
                return null;
            }

            string tempMaterialName = "##COBie Temp Display Material##";

            // A material with this name is reused if one exists; otherwise it is created.
            Material m = new FilteredElementCollector(_doc)
                .OfClass(typeof(Material))
                .Where(x => x.Name == tempMaterialName)
                .Cast<Material>().FirstOrDefault();
            if (m == null)
            {
                ElementId matId = Material.Create(_doc, tempMaterialName);
                m = _doc.GetElement(matId) as Material;
            }
            // The material is made semi-transparent green, so the temporary floors stand out
            // against the faded model.
            m.Transparency = 60;
            m.Color = new ffColor(0, 255, 0);

            CompoundStructure cs = baseType.GetCompoundStructure();


            // A single structural layer of width 1 replaces every layer of the duplicated type.
            // That width becomes the first key of the height cache in GenerateTemporaryFloors.
            CompoundStructureLayer layer = new CompoundStructureLayer(
                1,
                MaterialFunctionAssignment.Structure,
                m.Id);
            cs.SetLayers(new List<CompoundStructureLayer> { layer });
            baseType.SetCompoundStructure(cs);
            return baseType;
        }

        private void GenerateTemporaryFloors(IEnumerable<SpaceData> spaces, ffFloorType templateFloorType)
        {
            // store modified FloorTypes for reuse
            Dictionary<double, ffFloorType> tempTypes = new Dictionary<double, ffFloorType>
            {
                { templateFloorType.GetCompoundStructure().GetLayerWidth(0), templateFloorType }
            };

            foreach (SpaceData sd in spaces.Where(x => x.HasValidOutline))
            {
                // Re-checks the element, because a SpaceData may refer to a space that is gone or
                // no longer has any area.
                if (!(_doc.GetElement(sd.ID) is ffSpatialElement space) || !(space.Area > 0))
                    continue;
                try
                {
                    // Only the first boundary loop is used, so inner loops such as holes are not
                    // cut out of the floor.
                    List<BoundarySegment> boundaries = space.GetBoundarySegments(new SpatialElementBoundaryOptions())[0].ToList();
                    CurveArray curves = new CurveArray();
                    // The boundary segments are appended in order, and CurveLoop.Create needs them
                    // to join end to end; a failure is caught and logged below.
                    boundaries.ForEach(x => { curves.Append(x.GetCurve()); });

                    // The room height is rounded to one decimal so that close heights share a
                    // type. For example, 9.84 and 9.76 both map to 9.8; a space with height 9.84
                    // gets a duplicate named "height 9.8" whose layer width is 9.8.
                    var height = Math.Round(space.get_Parameter(BuiltInParameter.ROOM_HEIGHT).AsDouble(), 1);
                    // pull the correct height
                    ffFloorType floorType;
                    if (!tempTypes.TryGetValue(height, out floorType))
                    {
                        floorType = templateFloorType.Duplicate($"height {height}") as ffFloorType;
                        var cs = floorType.GetCompoundStructure();
                        cs.SetLayerWidth(0, height);
                        floorType.SetCompoundStructure(cs);
                        tempTypes.Add(height, floorType);
                    }


                    CurveLoop loop = CurveLoop.Create(curves.Cast<Curve>().ToList());
                    // The floor is created on the space's own level.
                    ffFloor newFloor = ffFloor.Create(_doc,
                        new List<CurveLoop> { loop },
                        floorType.Id,
                        space.LevelId);
                    // The map entry is added only after the floor exists, so spaces whose floor
                    // failed have no entry and are ignored by highlighting and isolation.
                    _roomRoofMap.Add(space.UniqueId, newFloor.Id);
                    // The offset above the level is set to the slab thickness. Because a floor
                    // extends downward from its top, the slab fills from the level up to the
                    // rounded room height.
                    newFloor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Set(floorType.GetCompoundStructure().GetLayerWidth(0));
                }
                catch (Exception ex)
                {
                    // One failing space is logged and skipped, and the remaining spaces are still
                    // processed.
                    SharedData.Log.AddLine($"Exception creating temporary floor for space '{sd.Number} : {sd.Name}': {ex}", true);
                }
            }
        }

        [SuppressMessage("ReSharper", "EmptyGeneralCatchClause")]
        private bool FloorHasCompoundStructure(ffFloorType ft)
        {
            // Any exception from GetCompoundStructure counts as "no compound structure", which
            // rules the type out as a template.
            try
            {
                ft.GetCompoundStructure();
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
