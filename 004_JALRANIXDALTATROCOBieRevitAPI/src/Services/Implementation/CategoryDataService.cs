using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Services;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    /// <summary>
    /// Builds export category entries from the Revit document, pairing each category with its three
    /// room-assignment options. Lookups by name, by number and for the invalid category all end in
    /// the same factory method, so they share its name fallback.
    /// </summary>
    public class CategoryDataService : ICategoryDataService
    {
        private readonly Document _doc;

        /// <summary>
        /// All category names are resolved against this document, so a null one fails here rather
        /// than at the first lookup.
        /// </summary>
        public CategoryDataService(Document doc)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        /// <summary>
        /// Every call builds a new collection and repeats the document lookup for each listed
        /// category, so callers can change the result without affecting later calls.
        /// </summary>
        public IEnumerable<CategoryData> GetCategories()
        {
            // Each entry passes its room options in the order default, all building-services,
            // services run, matching the CategoryData constructor. Entries that cast a raw number
            // go through the same lookup as named members, and if the document cannot resolve them
            // they keep the number as their name. The result keeps the order written here.
            var supportedCategoryList = new ObservableCollection<CategoryData>
            {
                GetCategoryData(_doc, BuiltInCategory.OST_DuctTerminal, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Assemblies, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_CableTrayFitting, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_CableTray, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Casework, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Ceilings, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Columns, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_CommunicationDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_ConduitFitting, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Conduit, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_CurtainWallPanels, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_CurtainWallMullions, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DataDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Doors, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctAccessory, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctFitting, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctInsulations, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctLinings, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PlaceHolderDucts, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctCurves, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_ElectricalEquipment, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_ElectricalFixtures, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Entourage, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationContainment, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationDuctwork, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationHangers, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationPipework, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2008195), RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FireAlarmDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FlexDuctCurves, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FlexPipeCurves, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Floors, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Furniture, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FurnitureSystems, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_GenericModel, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_LightingDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_LightingFixtures, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Mass, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassExteriorWall, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassFloor, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassGlazing, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassInteriorWall, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassRoof, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MassShade, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_MechanicalEquipment, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_NurseCallDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Parking, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeAccessory, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeFitting, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeCurves, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Planting, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PlumbingFixtures, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingHandRail, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingSupport, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingTermination, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingTopRail, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2000175), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Ramps, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Roads, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001390), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001391), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001393), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Roofs, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_SecurityDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Site, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001263), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_SpecialityEquipment, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Sprinklers, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsLandings, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsRuns, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsSupports, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Stairs, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_AreaRein, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralColumns, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructConnections, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricAreas, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricReinforcement, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralFoundation, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralFraming, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_PathRein, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralStiffener, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralTruss, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_TelephoneDevices, RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2000181), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Walls, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Windows, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, BuiltInCategory.OST_Wire, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.AssignToRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001055), RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001049), RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001043), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001046), RoomOptionTypes.NoRooms, RoomOptionTypes.AssignToRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001058), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2001052), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2008232), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms),
                GetCategoryData(_doc, (BuiltInCategory)(-2008234), RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms, RoomOptionTypes.NoRooms)
            };

            // The collection is handed back directly; nothing here keeps a reference to it.
            return supportedCategoryList;
        }

        /// <summary>
        /// Lets callers build a placeholder entry for categories they cannot map, using the same
        /// room options they would give a real one.
        /// </summary>
        public CategoryData GetInvalidCategoryData(RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // The entry's name comes from the document if it resolves INVALID, otherwise from the
            // fallback, which yields "INVALID".
            return GetCategoryData(_doc, BuiltInCategory.INVALID, defaultOption, allMepOption, mepRun);
        }

        /// <summary>
        /// Only exact enum member names pass, matched case-sensitively, so "OST_Walls" resolves
        /// while "walls" or a numeric string goes to the invalid entry. A null name makes
        /// Enum.IsDefined throw ArgumentNullException instead of falling back.
        /// </summary>
        public CategoryData GetCategoryDataByName(string bicName, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // Check whether the category name are valid or not
            if (!Enum.IsDefined(typeof(BuiltInCategory), bicName))
            {
                // Unknown names do not throw; the caller gets an entry built on
                // BuiltInCategory.INVALID that still carries the three room options it passed in.
                return GetInvalidCategoryData(defaultOption, allMepOption, mepRun);
            }

            // Reached only after IsDefined accepted the exact name, so Parse cannot fail on an
            // unknown name here.
            return GetCategoryData(_doc, (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), bicName), defaultOption, allMepOption, mepRun);
        }

        public CategoryData GetCategoryDataById(long bicId, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // Unlike the name lookup, there is no validity check here; whatever
            // GetBuiltInCategoryObject returns for bicId is used as is. If the document does not
            // resolve it, the entry still gets a name through the fallback in GetCategoryData.
            return GetCategoryData(_doc, bicId.GetBuiltInCategoryObject(), defaultOption, allMepOption, mepRun);
        }

        /// <summary>
        /// Never throws for an unresolved category: the entry is always created, taking the
        /// document's name when available and the enum's text otherwise. Within this class doc is
        /// always _doc.
        /// </summary>
        private CategoryData GetCategoryData(Document doc, BuiltInCategory bic, RoomOptionTypes defaultOption, RoomOptionTypes allMep, RoomOptionTypes mepRun)
        {
            // Must start as null because the catch leaves it unassigned when get_Item throws.
            Category c = null;
            // Any exception from the lookup is swallowed so that one unresolvable category cannot
            // abort the whole list; c then stays null and the name fallback below takes over.
            try
            {
                // The name is resolved against this document's category settings, so the same enum
                // value can get its document name in one model and the fallback name in another.
                c = doc.Settings.Categories.get_Item(bic);
            } catch { }

            // The display name falls back to the enum name without its prefix, so OST_Walls
            // becomes "Walls" and INVALID stays "INVALID". For a value cast from a raw number that
            // the enum does not name, ToString gives the number itself and Replace leaves it
            // unchanged, so such an entry has a readable name only when the document resolves the
            // category.
            return new CategoryData(c?.Name ?? bic.ToString().Replace("OST_", string.Empty), bic.GetBicNumericValue(), bic.ToString(),
                defaultOption, allMep, mepRun);
        }
    }
}
