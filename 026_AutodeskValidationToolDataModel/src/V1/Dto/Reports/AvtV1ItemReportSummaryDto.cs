/*
 * Pairs a report summary with the job run and job run item ids it belongs to.
 */
namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public record AvtV1ItemReportSummaryDto
{
    public string? JobRunItemId { get; set; }
    public string? JobRunId { get; set; }
    public AvtV1ReportSummaryDto? Summary { get; set; }
}
