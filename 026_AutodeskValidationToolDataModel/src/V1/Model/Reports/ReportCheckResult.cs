using System;
using System.Collections.Generic;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// The outcome of running a check: the listed elements, any error, and the display options.
    /// </summary>
    public class ReportCheckResult
    {
        private readonly ReportCheck _check;

        public ReportCheckResult(ReportCheck check, string errorMessage, bool checkWasRun, string resultCustomValue,
            bool showTotalCount, bool showValues, ReportListMode nonCountedItemsListMode,
            List<ReportElementData> listItems)
        {
            _check = check ?? throw new ArgumentNullException(nameof(check));
            ErrorMessage = errorMessage;
            CheckWasRun = checkWasRun;
            ResultCustomValue = resultCustomValue;
            ShowTotalCount = showTotalCount;
            ShowValues = showValues;
            NonCountedItemsListMode = nonCountedItemsListMode;
            ListItems = listItems ?? new List<ReportElementData>();
        }

        public string ErrorMessage { get; }
        public bool CheckWasRun { get; }
        public string ResultCustomValue { get; }
        public bool ShowTotalCount { get; }
        public bool ShowValues { get; }
        public ReportListMode NonCountedItemsListMode { get; }
        public List<ReportElementData> ListItems { get; }

        /// <summary>
        /// A check that did not run is NotRun, an error outranks the rest, a pass/fail check fails
        /// exactly when it lists elements, and any other check reports.
        /// </summary>
        public ReportCheckResultType Result
        {
            get
            {
                if (!CheckWasRun)
                {
                    return ReportCheckResultType.NotRun;
                }

                if (!string.IsNullOrWhiteSpace(ErrorMessage))
                {
                    return ReportCheckResultType.Error;
                }

                if (!_check.IsReporting)
                {
                    return ListItems.Count == 0 ? ReportCheckResultType.Pass : ReportCheckResultType.Fail;
                }

                return ReportCheckResultType.Report;
            }
        }
    }
}
