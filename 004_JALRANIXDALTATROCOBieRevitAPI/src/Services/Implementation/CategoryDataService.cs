/*
 * Builds CategoryData records that pair a Revit built-in category with a display name, a numeric
 * value, its enum name and three RoomOptionTypes settings. Every public entry point (the fixed
 * supported list, lookup by enum name, lookup by numeric id and the invalid placeholder) funnels
 * into one private helper that asks the document given at construction for the category. When the
 * document cannot supply the category, the helper still returns a record, naming it from the enum
 * text with "OST_" removed, so a failed lookup does not surface as an exception. Nothing is
 * cached, so each call queries the document again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Services;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation
{
    /// <summary>
    /// Holds no state besides the document, so its methods can be called any number of times and in
    /// any order. Each call builds a fresh CategoryData.
    /// </summary>
    public class CategoryDataService : ICategoryDataService
    {
        /// <summary>
        /// The document every lookup runs against. It is set once in the constructor and never
        /// reassigned.
        /// </summary>
        private readonly Document _doc;

        public CategoryDataService(Document doc)
        {
            // Rejecting null here means the helper can reach doc.Settings without checking for
            // null on every call.
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        /// <summary>
        /// Returns the fixed set of categories this service supports, in the order written below.
        /// Each entry triggers its own document lookup, so calling this re-reads every category
        /// name from the current document.
        /// </summary>
        public IEnumerable<CategoryData> GetCategories()
        {
            // Each entry passes a category followed by its three options in the order
            // defaultOption, allMep and mepRun. For example, OST_DuctTerminal gets Room, Room,
            // Space, and OST_Walls gets Space for all three. Some entries cast a raw negative
            // integer to BuiltInCategory instead of naming a member. These go through the same
            // lookup, and if one of them has no named enum member, its fallback name is the
            // number's digits, because ToString has no name to print. A new collection is built on
            // every call, so a caller that edits the returned collection does not affect later
            // calls.
            var supportedCategoryList = new ObservableCollection<CategoryData>
            {
                GetCategoryData(_doc, BuiltInCategory.OST_DuctTerminal, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Assemblies, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_CableTrayFitting, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_CableTray, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_Casework, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Ceilings, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Columns, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_CommunicationDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_ConduitFitting, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_Conduit, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_CurtainWallPanels, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_CurtainWallMullions, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_DataDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Doors, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctAccessory, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctFitting, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctInsulations, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctLinings, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_PlaceHolderDucts, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_DuctCurves, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_ElectricalEquipment, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_ElectricalFixtures, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Entourage, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationContainment, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationDuctwork, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationHangers, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricationPipework, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2008195), RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FireAlarmDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FlexDuctCurves, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_FlexPipeCurves, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_Floors, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Furniture, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FurnitureSystems, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_GenericModel, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_LightingDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_LightingFixtures, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Mass, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassExteriorWall, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassFloor, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassGlazing, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassInteriorWall, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassRoof, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MassShade, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_MechanicalEquipment, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_NurseCallDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Parking, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeAccessory, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeFitting, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_PipeCurves, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, BuiltInCategory.OST_Planting, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_PlumbingFixtures, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingHandRail, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingSupport, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingTermination, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_RailingTopRail, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2000175), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Ramps, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Roads, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001390), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001391), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001393), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Roofs, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_SecurityDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Site, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001263), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_SpecialityEquipment, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Sprinklers, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsLandings, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsRuns, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StairsSupports, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Stairs, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_AreaRein, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralColumns, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructConnections, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricAreas, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_FabricReinforcement, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralFoundation, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralFraming, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_PathRein, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralStiffener, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_StructuralTruss, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_TelephoneDevices, RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2000181), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Walls, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Windows, RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, BuiltInCategory.OST_Wire, RoomOptionTypes.Room, RoomOptionTypes.Room, RoomOptionTypes.Room),
                GetCategoryData(_doc, (BuiltInCategory)(-2001055), RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001049), RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001043), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001046), RoomOptionTypes.Space, RoomOptionTypes.Room, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001058), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2001052), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2008232), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space),
                GetCategoryData(_doc, (BuiltInCategory)(-2008234), RoomOptionTypes.Space, RoomOptionTypes.Space, RoomOptionTypes.Space)
            };

            // Returned as IEnumerable even though the object is an ObservableCollection. A caller
            // that needs change notifications must cast it back.
            return supportedCategoryList;
        }

        /// <summary>
        /// Builds the placeholder record for a category that could not be resolved, using
        /// BuiltInCategory.INVALID with the caller's options. If the document yields no category
        /// for INVALID, the name falls back to the text "INVALID", since there is no "OST_" to
        /// strip.
        /// </summary>
        public CategoryData GetInvalidCategoryData(RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // Delegates to the shared helper like the other lookups, so the placeholder has the
            // same shape as a real category record.
            return GetCategoryData(_doc, BuiltInCategory.INVALID, defaultOption, allMepOption, mepRun);
        }

        /// <summary>
        /// Resolves a category from its enum member name. The match is exact and case-sensitive:
        /// "OST_Walls" resolves, but "ost_walls" or "Walls" fall through to the invalid record.
        /// Passing a null name makes Enum.IsDefined throw ArgumentNullException rather than return
        /// the invalid record.
        /// </summary>
        public CategoryData GetCategoryDataByName(string bicName, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // Check whether the category name are valid or not
            if (!Enum.IsDefined(typeof(BuiltInCategory), bicName))
            {
                // Unknown names get the INVALID record with the caller's options rather than an
                // exception, so callers can keep processing a batch of names.
                return GetInvalidCategoryData(defaultOption, allMepOption, mepRun);
            }

            // Enum.Parse cannot fail here because IsDefined has already confirmed the name is a
            // declared member. A numeric string such as "-2000011" never reaches this line,
            // because IsDefined checks a string against member names only.
            return GetCategoryData(_doc, (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), bicName), defaultOption, allMepOption, mepRun);
        }

        /// <summary>
        /// Resolves a category from its numeric id. There is no validity check here, unlike the
        /// name-based overload, so whatever BuiltInCategory the conversion produces goes straight
        /// to the helper.
        /// </summary>
        public CategoryData GetCategoryDataById(long bicId, RoomOptionTypes defaultOption, RoomOptionTypes allMepOption, RoomOptionTypes mepRun)
        {
            // The GetBuiltInCategoryObject extension turns the long id into a BuiltInCategory. If
            // the document does not know that category, the helper's fallback naming applies.
            return GetCategoryData(_doc, bicId.GetBuiltInCategoryObject(), defaultOption, allMepOption, mepRun);
        }

        /// <summary>
        /// Shared builder behind every public method. It takes the document as a parameter, but all
        /// callers here pass _doc.
        /// </summary>
        private CategoryData GetCategoryData(Document doc, BuiltInCategory bic, RoomOptionTypes defaultOption, RoomOptionTypes allMep, RoomOptionTypes mepRun)
        {
            // Starts as null so that a failed or throwing lookup leaves a known value for the
            // fallback below.
            Category c = null;
            // The lookup is wrapped because get_Item can throw for a category the document does
            // not support. An empty catch swallows any exception type, so c simply stays null.
            try
            {
                // Asks the document's category table for the localized Category object, which
                // supplies the display name used below.
                c = doc.Settings.Categories.get_Item(bic);
            } catch { }

            // The name comes from the document when the lookup succeeded; otherwise it comes from
            // the enum name with every "OST_" removed. For example, a failed lookup of OST_Walls
            // yields "Walls", while the third argument still carries the full "OST_Walls". The
            // numeric value comes from the GetBicNumericValue extension on the enum, so it is
            // filled even when no Category was found. The three options are passed through
            // unchanged in their received order.
            return new CategoryData(c?.Name ?? bic.ToString().Replace("OST_", string.Empty), bic.GetBicNumericValue(), bic.ToString(),
                defaultOption, allMep, mepRun);
        }
    }
}
