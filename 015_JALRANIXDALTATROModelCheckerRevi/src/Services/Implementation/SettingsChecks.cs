/*
 * Fills Check objects with rows that describe project-level settings of a Revit document: project
 * information, design options, object and line styles, area settings, browser organizations and
 * base point coordinates. Each public method sets the check's ResultCondition, then adds
 * ElementDataRevit rows to CheckResult.ListItems, and some also turn on ShowValues or
 * ShowCountColumn so those columns appear. Design options, browser organization and project
 * coordinates catch any exception, log it and put it into ErrorMessage instead of throwing; rows
 * added before the failure stay in the list. Line styles are filtered through the private helpers
 * GetTopCategory and ExcludeLineStyle. The only shared state is the document passed to the
 * constructor.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using global::DALTATRO.Common.RevitAPI;
    using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
    using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
    using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
    using JALRANIX.DALTATRO.ModelChecker.API.Localization;
    using JALRANIX.DALTATRO.ModelChecker.API.Services;
    using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;

    public class SettingsChecks : ISettingsChecks
    {
        private readonly Document _doc;

        public SettingsChecks(Document doc)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        public void ProjectInformation(Check ck)
        {
            // The condition is set before the null branch, so the placeholder row below is judged
            // the same way as real parameter rows.
            ck.ResultCondition = ResultConditions.CountNone;
            // Without project information, one placeholder row with an invalid element id and "no
            // parameters" text is added, and ShowValues is switched on so that text is shown.
            if (_doc.ProjectInformation == null)
            {
                //No project information
                var item = new ElementDataRevit
                {
                    Name = MCResources.DefaultText_NoProjectInfo,
                    ID = ElementId.InvalidElementId.GetIdNumericValue(),
                    ItemsCount = 0,
                    AllowShow = false,
                    Value = MCResources.DefaultText_NoParameters
                };
                ck.CheckResult.ListItems.Add(item);
                ck.CheckResult.ShowValues = true;
                return;
            }

            foreach (Parameter param in _doc.ProjectInformation.Parameters)
            {
                // Parameters with StorageType.None hold no value and are skipped.
                var isValid = param.StorageType != StorageType.None;
                // Shared parameters whose names start with the extension tag are also skipped, so
                // only the model's own parameters are listed.
                if (param.IsShared && param.Definition.Name.StartsWith(MCResources.Label_ExtensionParametersStartTag))
                    isValid = false; //Do not add Model Checker extension parameters
                if (!isValid) 
                    continue;
                var item = new ElementDataRevit
                {
                    Name = param.Definition.Name,
                    ID = param.Id.GetIdNumericValue(),
                    AllowShow = false,
                    Value = UtilityRevit.GetParamValue(param, true, true, _doc)
                };
                ck.CheckResult.ListItems.Add(item);
            }
            ck.CheckResult.ShowValues = true;
        }
        public void DesignOptions(Check ck)
        {
            try
            {
                OptionsDesignOptions options = ck.PrebuiltOptions as OptionsDesignOptions;
                // A null or wrongly typed options object throws here; the catch below turns it
                // into an error message that names the actual type or "null".
                if (options == null)
                    throw new InvalidOperationException($"Could not run {nameof(DesignOption)}, options was not properly set. ({(ck.PrebuiltOptions == null ? "null" : ck.PrebuiltOptions.GetType().ToString())})");
                ck.ResultCondition = ResultConditions.CountNone;
                // Options are sorted by name before the cast, so rows appear in alphabetical
                // order.
                var elements = new FilteredElementCollector(_doc).OfClass(typeof(DesignOption)).OrderBy(x => x.Name).Cast<DesignOption>();
                foreach (var ele in elements)
                {
                    var item = new ElementDataRevit
                    {
                        Name = ele.Name,
                        ID = ele.Id.GetIdNumericValue(),
                        AllowShow = false
                    };
                    // Each count runs a separate collector over non-type elements that pass an
                    // ElementDesignOptionFilter for this option, so this extra query per option
                    // only happens when ShowCounts is set.
                    if (options.ShowCounts)
                        item.ItemsCount = new FilteredElementCollector(_doc).WhereElementIsNotElementType().WherePasses(new ElementDesignOptionFilter(ele.Id)).Count();
                    ck.CheckResult.ListItems.Add(item);
                }
                // The count column is shown only when counts were computed; otherwise ItemsCount
                // stays unset.
                if (options.ShowCounts)
                    ck.CheckResult.ShowCountColumn = true;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in design options: {e}", callerMember: nameof(DesignOptions));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_DesignOptionsFailed, e);
            }
         
        }

        public void ObjectStyles(Check ck)
        {
            ck.ResultCondition = ResultConditions.CountNone;
            // Keeps categories with positive ids plus the one built-in category whose numeric id
            // is compared here, and drops every other negative-id category. The result is ordered
            // by name.
            var cats = _doc.Settings.Categories.Cast<Category>().Where(x => x.Id.GetIdNumericValue() > 0 || x.Id.GetIdNumericValue() == ((BuiltInCategory)(-2000196)).GetBicNumericValue()).OrderBy(x => x.Name);
            foreach (var cat in cats)
            {
                var item = new ElementDataRevit
                {
                    Name = cat.Name,
                    ID = cat.Id.GetIdNumericValue(),
                    AllowShow = false,
                };
                ck.CheckResult.ListItems.Add(item);
                // Subcategories are added right after their parent with a two-space prefix, so the
                // flat list reads as a tree. They keep the order in which the API enumerates them.
                foreach (Category subCat in cat.SubCategories)
                {
                    var subItem = new ElementDataRevit
                    {
                        Name = "  " + subCat.Name,
                        ID = subCat.Id.GetIdNumericValue(),
                        AllowShow = false,
                    };
                    ck.CheckResult.ListItems.Add(subItem);
                }
            }
        }

        public void LineStyles(Check ck)
        {
            ck.ResultCondition = ResultConditions.CountNone;
            //Get all graphic styles with the top level category of lines
            var styles = new FilteredElementCollector(_doc).OfClass(typeof(GraphicsStyle)).Cast<GraphicsStyle>()
                .Where(x => GetTopCategory(x) == BuiltInCategory.OST_Lines).Where(x => !ExcludeLineStyle(x.Name)) //Exclude Rail Line uncommon line styles.
                .OrderBy(x => x.Name).Distinct().ToList();
            // Removes duplicate names: styles are already in name order, so only the first style
            // with a given name is added. For example, two styles both named "Thin Lines" give one
            // row, with the first style's id.
            var names = new List<string>();
            foreach (var style  in styles)
            {
                if (names.Contains(style.Name))
                    continue; //Do not add dups
                var item = new ElementDataRevit
                {
                    Name = style.Name,
                    ID = style.Id.GetIdNumericValue(),
                    AllowShow = false
                };
                ck.CheckResult.ListItems.Add(item);
                names.Add(style.Name);
            }
        }

        public void AreaComputation(Check ck)
        {
            // This check gives no count result, only a label chosen from the document's
            // ComputeVolumes setting.
            ck.ResultCondition = ResultConditions.NA;
            ck.CheckResult.ResultCustomValue = AreaVolumeSettings.GetAreaVolumeSettings(_doc).ComputeVolumes
                ? MCResources.Label_AreasAndVolumes
                : MCResources.Label_AreasOnly;
        }

        public void AreaSchemes(Check ck)
        {
            ck.ResultCondition = ResultConditions.CountNone;
            // Every area scheme is listed, in collector order.
            var areaSchemes = new FilteredElementCollector(_doc).OfClass(typeof(AreaScheme)).ToElements();
            foreach (var elem in areaSchemes)
            {
                var item = new ElementDataRevit
                {
                    Name = elem.Name,
                    ID = elem.Id.GetIdNumericValue(),
                    AllowShow = false
                };
                ck.CheckResult.ListItems.Add(item);
            }
        }

        public void BrowserOrganization(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountNone;
                // Organizations are grouped by name, so several with the same name give one row
                // that carries the id of the first one.
                var organizationGroups = new FilteredElementCollector(_doc).OfClass(typeof(BrowserOrganization)).Cast<BrowserOrganization>().GroupBy(x => x.Name);

                foreach (var organization in organizationGroups)
                {
                    var item = new ElementDataRevit
                    {
                        Name = organization.Key,
                        ID = organization.First().Id.GetIdNumericValue(),
                        AllowShow = false
                    };
                    ck.CheckResult.ListItems.Add(item);
                }

            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in browser organization: {e}", callerMember: nameof(BrowserOrganization));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_BrowserOrganizationFailed, e);
            }
          
        }

        public void ProjectCoordinates(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountNone;
                var basePoints = new FilteredElementCollector(_doc).OfClass(typeof(BasePoint)).Cast<BasePoint>();
                foreach (var point in basePoints)
                {
                    // IsShared tells the survey point from the project base point and chooses the
                    // label used in every row for this point.
                    var location = point.IsShared ? MCResources.Label_SurveyPoint : MCResources.Label_ProjectBasePoint;
                    // North/south and east/west are read as value strings, formatted in the
                    // document's units, and combined by the coordinate format resource.
                    string xyValues = string.Format(MCResources.Label_CoordinateFormat,point.get_Parameter(BuiltInParameter.BASEPOINT_NORTHSOUTH_PARAM).AsValueString(), point.get_Parameter(BuiltInParameter.BASEPOINT_EASTWEST_PARAM).AsValueString());
                    string elevationValue = point.get_Parameter(BuiltInParameter.BASEPOINT_ELEVATION_PARAM).AsValueString();
                    // Each point gives an XY row and an elevation row with the same element id;
                    // unlike the other checks here, these rows allow showing the element.
                    var itemXY = new ElementDataRevit
                    {
                        Name = string.Format(MCResources.Label_CoordinateName,location),
                        ID = point.Id.GetIdNumericValue(),
                        AllowShow = true,
                        Value = xyValues
                    };
                    ck.CheckResult.ListItems.Add(itemXY);
                    var itemElevation = new ElementDataRevit
                    {
                        Name = string.Format(MCResources.Label_ElevationName,location),
                        ID = point.Id.GetIdNumericValue(),
                        AllowShow = true,
                        Value = elevationValue
                    };
                    ck.CheckResult.ListItems.Add(itemElevation);
                  
                    if (!point.IsShared)
                    {
                        //Rotation parameter only applies to project base point
                        var rotation = point.get_Parameter(BuiltInParameter.BASEPOINT_ANGLETON_PARAM)?.AsValueString();
                        var itemRotation = new ElementDataRevit
                        {
                            Name = string.Format(MCResources.Label_RotationName,location),
                            ID = point.Id.GetIdNumericValue(),
                            AllowShow = true,
                            Value = rotation
                        };
                        ck.CheckResult.ListItems.Add(itemRotation);
                    }

                }
                // ShowValues is set only after the loop finishes; an exception inside the loop
                // skips it.
                ck.CheckResult.ShowValues = true;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in project coordinates: {e}", callerMember: nameof(ProjectCoordinates));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_ProjectCoordinatesFailed, e);
            }
        }
        /// <summary>
        /// Gets the top line category of graphic style. If not found, the result will be -1, to check for failure.
        /// </summary>
        private BuiltInCategory GetTopCategory(GraphicsStyle gs)
        {
            // A style with no category returns INVALID, which LineStyles then excludes.
            var cat = gs.GraphicsStyleCategory;
            if (cat == null)
                return BuiltInCategory.INVALID;
            // Walks up Parent links to the root category and converts its numeric id to a
            // BuiltInCategory. For example, a subcategory under Lines has Lines as its parent,
            // Lines has no parent, so the result is OST_Lines.
            while (true)
            {
                try
                {
                    if (cat.Parent == null)
                        return ElementIdExtensions.GetBuiltInCategoryObject(cat.Id.GetIdNumericValue());
                    cat = cat.Parent;
                }
                catch (Exception e)
                {
                    // Any failure while walking is logged and treated as INVALID, so only that one
                    // style is dropped and the whole check keeps running.
                    Log.AddLine($"Exception getting top category: {e}", callerMember: nameof(GetTopCategory));
                    return BuiltInCategory.INVALID;
                }
            }
        }

        /// <summary>
        /// Returns true for the two rail path style names, and for names that end with "&gt;" but
        /// do not start with "&lt;". For example, "Hidden&gt;" is excluded, while "&lt;Hidden&gt;"
        /// and "Thin Lines" are kept.
        /// </summary>
        private bool ExcludeLineStyle(string styleName)
        {
            var namesToExclude = new List<string> {MCResources.Label_LineStyle_RailPathExtension, MCResources.Label_LineStyle_RailPathLines};
            if (namesToExclude.Contains(styleName))
                return true;
            return styleName.EndsWith(">") && !styleName.StartsWith("<");
        }
    }
}
