/*
 * Pairs a required report id and its options, typed as any subclass of ExportReportOptions, with
 * an optional job run id.
 */
using System;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    public class ExportReportRequestBase<TOptions> where TOptions : ExportReportOptions
    {
        public ExportReportRequestBase(string reportId, TOptions options, string jobRunId = default)
        {
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
            }

            ReportId = reportId;
            Options = options ?? throw new ArgumentNullException(nameof(options));
            // jobRunId is optional and defaults to null.
            JobRunId = jobRunId;
        }

        public string ReportId { get; }

        public TOptions Options { get; }

        public string JobRunId { get; } //empty when generating a new run
    }
}
