/*
 * Holds the result of a report export: one optional entry per export target (Excel, HTML,
 * offline), the report summary, and a status id whose presence means the export is still pending.
 */
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public record AvtV1ExportResultDto
{
    public AvtV1ExportResultFormatDto? ExcelExport { get; set; }
    public AvtV1ExportResultFormatDto? HtmlExport { get; set; }
    public AvtV1ExportResultFormatDto? OfflineExport { get; set; }
    public AvtV1ReportSummaryDto? Report { get; set; }
    public string? StatusId { get; set; }
    /// <summary>
    /// Ready means no status id is left, so null, empty or whitespace StatusId gives true; a
    /// pending export must carry a non-blank id or it reads as finished.
    /// </summary>
    public bool IsReady => string.IsNullOrWhiteSpace(StatusId);
}

public record AvtV1ExportResultFormatDto
{
    public AvtV1ExportResultFormatDto()
    {
    }

    /// <summary>
    /// Copies each argument straight to its property; none is validated, so any of the string
    /// values may be null.
    /// </summary>
    public AvtV1ExportResultFormatDto(AvtExportFormat format, string? failureMessage, string? fileName,
        string? exportUri, string? bim360ProjectId, string? bim360ItemId)
    {
        Format = format;
        FailureMessage = failureMessage;
        FileName = fileName;
        ExportUri = exportUri;
        Bim360ProjectId = bim360ProjectId;
        Bim360ItemId = bim360ItemId;
    }

    public AvtExportFormat Format { get; set; }
    public string? FailureMessage { get; set; }
    public string? FileName { get; set; }
    public string? ExportUri { get; set; }
    public string? Bim360ProjectId { get; set; }
    public string? Bim360ItemId { get; set; }
}
