/*
 * An immutable pair of a report id and a download URL. The constructor throws ArgumentException
 * naming the offending parameter when either value is null or empty; a whitespace-only string is
 * accepted.
 */
using System;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports;

public class ReportDownloadDto
{
    public ReportDownloadDto(string reportId, string downloadUrl)
    {
        if (string.IsNullOrEmpty(reportId))
        {
            throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
        }

        if (string.IsNullOrEmpty(downloadUrl))
        {
            throw new ArgumentException($"'{nameof(downloadUrl)}' cannot be null or empty.", nameof(downloadUrl));
        }

        ReportId = reportId;
        DownloadUrl = downloadUrl;
    }

    public string ReportId { get; }
    public string DownloadUrl { get; }
}
