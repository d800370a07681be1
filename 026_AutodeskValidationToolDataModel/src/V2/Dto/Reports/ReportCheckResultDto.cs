/*
 * The outcome of one check, together with flags that decide which parts get shown: values, failure
 * message, total count, element list and count column. The flags and text fields are stored
 * independently, and nothing here keeps them consistent with Result.
 */
using System.Collections.Generic;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ReportCheckResultDto
    {
        public string ReportCheckId { get; set; }
        public ReportCheckResultType Result { get; set; }
        public string TotalDisplay { get; set; }
        public bool ShowValues { get; set; }
        public string ReportResultTooltip { get; set; }
        public string ResultCustomValue { get; set; }
        public string ErrorMessage { get; set; }
        public bool ShowFailureMessage { get; set; }
        public bool ShowTotalCount { get; set; }
        public bool CheckWasRun { get; set; }
        public bool HasError { get; set; }
        public bool HasCustomValue { get; set; }
        /// <summary>
        /// Starts as an empty list, so element rows can be added without a null check.
        /// </summary>
        public List<ReportElementDataDto> ListItems { get; set; } = new List<ReportElementDataDto>();
        public bool ShowList { get; set; }
        public bool ShowCountColumn { get; set; }
    }
}
