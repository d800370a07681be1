/*
 * A top-level grouping within a file result; ReportFileId links it to its file, and Sections
 * starts empty.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ReportHeadingDto : AvtReportDtoBase
    {
        public string ReportFileId { get; set; }
        public List<ReportSectionDto> Sections { get; set; } = new List<ReportSectionDto>();
    }
}
