/*
 * Fills Check objects with rows that list views of a Revit document: views not placed on sheets,
 * views in which elements are hidden, and legend views. Each method sets the check's
 * ResultCondition to CountNone, adds one ElementDataRevit row per matching view, and catches any
 * exception, logging it and writing it into ErrorMessage instead of throwing. The first two checks
 * start from ObjectRetrieval.GetAllViews and leave out templates and schedules. Legends are found
 * through a separate collector.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    using System;
    using System.Linq;
    using Autodesk.Revit.DB;
    using global::DALTATRO.Common.RevitAPI;
    using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
    using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
    using JALRANIX.DALTATRO.ModelChecker.API.Localization;
    using JALRANIX.DALTATRO.ModelChecker.API.Services;
    using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;

    public class ViewsChecks : IViewsChecks
    {
        private readonly Document _doc;

        public ViewsChecks(Document doc)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        }

        public void ViewsNotOnSheets(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountNone;
                // A view counts as off-sheet when its sheet number parameter is null or empty.
                // Templates and schedules are removed first, so they are never reported.
                var views = ObjectRetrieval.GetAllViews(_doc, true)
                    .Where(x => !x.IsTemplate)
                    .Where(x => !(x is ViewSchedule))
                    .Where(x => string.IsNullOrEmpty(x.get_Parameter(BuiltInParameter.VIEWPORT_SHEET_NUMBER).AsString())).ToList();
                       
                foreach (View view in views)
                {
                    var item = new ElementDataRevit
                    {
                        Name = UtilityRevit.GetViewName(view),
                        ID = view.Id.GetIdNumericValue(),
                        AllowShow = false
                    };
                    ck.CheckResult.ListItems.Add(item);
                }
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in views on sheets: {e}", callerMember: nameof(ViewsNotOnSheets));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_ViewsOnSheetsFailed, e);
            }
        }

        public void ViewsHiddenElements(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountNone;
                var views = ObjectRetrieval.GetAllViews(_doc, true)
                    .Where(x => !x.IsTemplate)
                    .Where(x => !(x is ViewSchedule))
                    .ToList();

                //Get all hidden elements by category
                var elementsWithPosibleCategory = ObjectRetrieval.GetAllPlacedInstances(_doc,ObjectRetrieval.CurveOption.Any,true,true,true,true)
                    .Where(x => x.Category != null)
                    .Where(x => x.Category.Id.GetIdNumericValue() != ((BuiltInCategory)(-2000278)).GetBicNumericValue())
                    .Where(x => x.Category.Id.GetIdNumericValue() != ((BuiltInCategory)(-2000500)).GetBicNumericValue()).ToList();
                foreach (var view in views)
                {
                    // A view gets a row when any remaining element reports IsHidden for it, so the
                    // work grows with views times elements.
                    if (elementsWithPosibleCategory.Count(x => x.IsHidden(view)) > 0)
                    {
                        var item = new ElementDataRevit
                        {
                            Name = UtilityRevit.GetViewName(view),
                            ID = view.Id.GetIdNumericValue(),
                            AllowShow = false
                        };
                        ck.CheckResult.ListItems.Add(item);
                    }
                }

                // This column flag is set only after every view has been checked.
                ck.CheckResult.ShowCountColumn = true;
            }
            catch (Exception e)
            {
                Log.AddLine($"Exception in views hidden elements: {e}", callerMember: nameof(ViewsHiddenElements));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_ViewsHiddenElementsFailed, e);
            }
        }

        public void Legends(Check ck)
        {
            try
            {
                ck.ResultCondition = ResultConditions.CountNone;
                // Legends are found by ViewType.Legend and listed in collector order. Unlike the
                // other view checks, their rows allow showing the view.
                var views = new FilteredElementCollector(_doc).OfClass(typeof(View)).Cast<View>()
                    .Where(x => x.ViewType == ViewType.Legend);
                foreach (View v in views)
                {
                    var item = new ElementDataRevit
                    {
                        Name = v.Name,
                        ID = v.Id.GetIdNumericValue(),
                        AllowShow = true
                    };
                    ck.CheckResult.ListItems.Add(item);
                }
            }
            catch (Exception e)
            {
                // The error is logged with this method's name and written into the check's
                // ErrorMessage, so the caller sees a failed result rather than an exception.
                Log.AddLine($"Exception in legends: {e}", callerMember: nameof(Legends));
                ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_LegendsFailed, e);
            }
        }
    }
}
