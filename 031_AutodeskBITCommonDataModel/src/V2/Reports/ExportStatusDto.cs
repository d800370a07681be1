/*
 * Reports whether a report's export is ready, along with a status id that may be null.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class ExportStatusDto
    {
        public ExportStatusDto(string reportId, string statusId, bool isReady)
        {
            // The report id is required, and empty is rejected as well as null.
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
            }

            ReportId = reportId;
            StatusId = statusId;
            IsReady = isReady;
        }

        public string ReportId { get; }

        public string StatusId { get; }

        public bool IsReady { get; }
    }
}
