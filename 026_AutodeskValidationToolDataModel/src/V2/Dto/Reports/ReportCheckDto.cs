/*
 * One check inside a section: its definition, a required flag, and the outcome in CheckResult, on
 * top of the inherited counters. ReportSectionId refers back to the owning section. CheckResult is
 * not initialised, so it may be null.
 */
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class ReportCheckDto : AvtReportDtoBase
    {
        public string ReportSectionId { get; set; }
        public bool IsRequired { get; set; }
        public string Name { get; set; }
        public ReportCheckType CheckType { get; set; }
        public ReportCheckResultCondition ResultCondition { get; set; }
        public string FailureMessage { get; set; }
        public ReportCheckResultDto CheckResult { get; set; }
        public bool IsReporting { get; set; }
    }
}
