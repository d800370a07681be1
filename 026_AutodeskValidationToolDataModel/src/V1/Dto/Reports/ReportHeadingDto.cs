/*
 * Top grouping within a file report, holding the sections that AvtV1ReportFileDto.GetAllChecks
 * walks; Sections starts empty.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record ReportHeadingDto : AvtV1ReportDtoBase
{
    public string? ReportFileId { get; set; }
    public List<AvtV1ReportSectionDto> Sections { get; set; } = new();
}
