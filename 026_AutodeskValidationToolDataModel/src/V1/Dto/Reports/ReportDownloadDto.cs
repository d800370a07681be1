/*
 * Immutable handle on a report download: the constructor checks the report id, and the download
 * counts as ready once a non-blank URL is present.
 */
using System;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public record ReportDownloadDto
{
    public ReportDownloadDto(string reportId, string? filename, string downloadId, string? downloadUrl)
    {
        // Only reportId is validated: null or empty throws ArgumentException, but whitespace
        // passes, and downloadId is not checked at all.
        if (string.IsNullOrEmpty(reportId))
        {
            throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
        }

        ReportId = reportId;
        Filename = filename;
        DownloadId = downloadId;
        DownloadUrl = downloadUrl;
    }

    public string ReportId { get; }
    public string? Filename { get; }
    public string DownloadId { get; }
    public string? DownloadUrl { get; }

    /// <summary>
    /// True when DownloadUrl is not null, empty or whitespace.
    /// </summary>
    public bool IsReady => !string.IsNullOrWhiteSpace(DownloadUrl);
}
