using System;
using System.Collections.Generic;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// One check of a section with its result; it counts as one check in exactly one of pass, fail,
    /// count (report), skipped (not run) or error.
    /// </summary>
    public class ReportCheck : ReportStructureItem
    {
        public ReportCheck(ReportSection reportSection, Guid id, string description, string errorMessage,
            bool checkWasRun, string resultCustomValue, bool showTotalCount, bool showValues,
            ReportListMode nonCountedItemsListMode, List<ReportElementData> listItems)
        {
            ReportSection = reportSection ?? throw new ArgumentNullException(nameof(reportSection));
            Id = id;
            Description = description;
            CheckResult = new ReportCheckResult(this, errorMessage, checkWasRun, resultCustomValue, showTotalCount,
                showValues, nonCountedItemsListMode, listItems);
        }

        public ReportSection ReportSection { get; }

        public string Name { get; set; }
        public ReportCheckType CheckType { get; set; }
        public ReportCheckResultCondition ResultCondition { get; set; }
        public string FailureMessage { get; set; }
        public bool IsRequired { get; set; }

        /// <summary>
        /// Checks whose listed elements decide pass or fail are not reporting; all others only report.
        /// </summary>
        public bool IsReporting => ResultCondition is not (ReportCheckResultCondition.FailNoElements
            or ReportCheckResultCondition.FailMatchingElements or ReportCheckResultCondition.PassMatchingElements);

        public ReportCheckResult CheckResult { get; }

        public override string Description { get; }
        public override string HeaderValue { get; }

        public override int TotalChecks => 1;
        public override int PassChecks => CheckResult.Result == ReportCheckResultType.Pass ? 1 : 0;
        public override int FailChecks => CheckResult.Result == ReportCheckResultType.Fail ? 1 : 0;
        public override int CountChecks => CheckResult.Result == ReportCheckResultType.Report ? 1 : 0;
        public override int SkippedChecks => CheckResult.Result == ReportCheckResultType.NotRun ? 1 : 0;
        public override int ErrorChecks => CheckResult.Result == ReportCheckResultType.Error ? 1 : 0;

        /// <summary>
        /// Copies this check, with its result and listed elements, into another section.
        /// </summary>
        public ReportCheck ForSection(ReportSection section)
        {
            return new ReportCheck(section, Id, Description, CheckResult.ErrorMessage, CheckResult.CheckWasRun,
                CheckResult.ResultCustomValue, CheckResult.ShowTotalCount, CheckResult.ShowValues,
                CheckResult.NonCountedItemsListMode, new List<ReportElementData>(CheckResult.ListItems))
            {
                Name = Name,
                CheckType = CheckType,
                ResultCondition = ResultCondition,
                FailureMessage = FailureMessage,
                IsRequired = IsRequired
            };
        }
    }
}
