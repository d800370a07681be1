/*
 * Full report: the summary fields plus the per-file results and an optional check set, which
 * starts as null.
 */
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record AvtV1ReportDto : AvtV1ReportSummaryDto
{
    public List<AvtV1ReportFileDto> FileResults { get; set; } = new();
    public CheckSetDto? CheckSet { get; set; } = null;
}
