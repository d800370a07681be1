/*
 * Pairs a report id with the URL to download it from.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class ReportDownloadDto
    {
        public ReportDownloadDto(string reportId, string downloadUrl)
        {
            // Both values must be non-empty, but whitespace-only values pass.
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException("message", nameof(reportId));
            }

            if (string.IsNullOrEmpty(downloadUrl))
            {
                throw new ArgumentException("message", nameof(downloadUrl));
            }

            ReportId = reportId;
            DownloadUrl = downloadUrl;
        }

        public string ReportId { get; }

        public string DownloadUrl { get; }
    }
}
