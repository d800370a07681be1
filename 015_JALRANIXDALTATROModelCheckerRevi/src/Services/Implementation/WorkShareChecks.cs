/*
 * Runs two workshare-related checks against one Revit document and writes their findings into the
 * Check passed in. Both mark the result as informational. When the document is not workshared,
 * both only set a not-workshared message. Otherwise they add one ElementDataRevit row per reported
 * item. Worksets lists every user workset, optionally with element counts. WorksetPlacement
 * reports non-level, non-grid elements on the first user workset named for both levels and grids.
 * Any exception inside a check is logged and stored as the check's error message rather than
 * rethrown.
 */
using System;
using System.Linq;
using DALTATRO.Common.RevitAPI;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class WorkShareChecks : IWorkShareChecks
    {
        private readonly Document _doc;

        public WorkShareChecks(Document doc)
        {
            // The document is fixed at construction, and a null one fails here instead of inside a
            // later check.
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        public void Worksets(Check ck)
        {
            try
            {
                // The pattern match both validates and binds the options. Null or another options
                // type throws, and the catch below turns that into the error message naming the
                // actual type or "null".
                if (!(ck.PrebuiltOptions is OptionsWorksets options))
                    throw new InvalidOperationException($"Could not run {nameof(Worksets)}, options was not " +
                        $"properly set. ({(ck.PrebuiltOptions == null ? "null" : ck.PrebuiltOptions.GetType().ToString())})");
                ck.ResultCondition = ResultConditions.Info;
                if (_doc.IsWorkshared)
                {
                    FilteredWorksetCollector fwsCol = new FilteredWorksetCollector(_doc).OfKind(WorksetKind.UserWorkset);
                    foreach (Workset item in fwsCol.ToList())
                    {
                        ElementDataRevit ed = new ElementDataRevit
                        {
                            Name = item.Name,
                            ID = item.Id.IntegerValue
                        };
                        ed.AllowShow = false;
                        // Counting runs a full document collector per workset that excludes
                        // element types, so its cost grows with the number of worksets times the
                        // model size.
                        if (options.ShowCounts)
                            ed.ItemsCount = (new FilteredElementCollector(_doc).WhereElementIsNotElementType()
                                .WherePasses(new ElementWorksetFilter(item.Id))).Count();
                        ck.CheckResult.ListItems.Add(ed);
                    }
                    if (options.ShowCounts) ck.CheckResult.ShowCountColumn = true;
                }
                else ck.CheckResult.ResultCustomValue = MCResources.DefaultText_NotWorkshared;
            }
            catch (Exception exc)
            {
                SharedData.Log.AddLine($"Exception in worksets: {exc}", callerMember: nameof(Worksets));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_CheckWorksetsFailed, exc);
            }
        }

        public void WorksetPlacement(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.Info;
                if (_doc.IsWorkshared)
                {
                    // Matching is case-insensitive because both sides are lowercased. For example,
                    // with labels "Level" and "Grid", a workset named "Shared Levels and Grids"
                    // matches, and only the first match is used.
                    Workset gridLevelWorkset = new FilteredWorksetCollector(_doc).OfKind(WorksetKind.UserWorkset)
                        .FirstOrDefault(x => x.Name.ToLower().Contains(Common.API.Localization.CommonResources.Label_Level.ToLower()) &&
                        x.Name.ToLower().Contains(MCResources.Label_Grid.ToLower()));
                    if (gridLevelWorkset != null)
                    {
                        var col = (new FilteredElementCollector(_doc)
                            .WherePasses(new ElementWorksetFilter(gridLevelWorkset.Id)));

                        // Only elements with a category and a valid created phase are kept. Levels
                        // and grids are excluded because they are what this workset is expected to
                        // hold.
                        foreach (var item in col.Where(x => x.Category != null
                            && x.CreatedPhaseId.GetIdNumericValue() != ElementId.InvalidElementId.GetIdNumericValue() &&
                            !UtilityRevit.CompareCategory(x.Category, BuiltInCategory.OST_Levels) &&
                            !UtilityRevit.CompareCategory(x.Category, BuiltInCategory.OST_Grids)).
                            ToList())
                        {
                            // Categories whose name contains the analytical tag are skipped too.
                            // Only the category name is lowercased here, so the tag text is
                            // matched exactly as stored.
                            if (!item.Category.Name.ToLower().Contains(MCResources.Label_AnalyticalCategoryTag))
                            {
                                ElementDataRevit ed = new ElementDataRevit
                                {
                                    Name = UtilityRevit.GetElementDisplayName(item),
                                    ID = item.Id.GetIdNumericValue()
                                };
                                ed.AllowShow = true;
                                ck.CheckResult.ListItems.Add(ed);
                            }
                        }
                    }
                    else
                        ck.CheckResult.ErrorMessage = MCResources.Warning_LevelAndGridWorksetNotFound;
                }
                else ck.CheckResult.ResultCustomValue = MCResources.DefaultText_NotWorkshared;
            }
            catch (Exception exc)
            {
                SharedData.Log.AddLine($"Exception in workset placement: {exc}", callerMember: nameof(WorksetPlacement));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_WorksetPlacementFailed, exc);
            }
        }
    }
}
