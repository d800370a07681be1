/*
 * Check counters and header fields shared by the report, file, heading, section and check DTOs,
 * which all derive from this class. It implements IReportStructureItem, so sections and checks can
 * sit together in a single list. No value here is computed: PassPercent is stored as given, not
 * derived from the counts.
 */
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using System;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class AvtReportDtoBase : IReportStructureItem
    {
        public int TotalChecks { get; set; }
        public Guid Id { get; set; }
        public int PassChecks { get; set; }
        public int FailChecks { get; set; }
        public string HeaderValue { get; set; }
        public int CountChecks { get; set; }
        public string Description { get; set; }
        public int SkippedChecks { get; set; }
        public int ErrorChecks { get; set; }
        public double PassPercent { get; set; }
    }
}
