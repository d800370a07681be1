/*
 * Item-level report summary that carries the validation tool's own summary type. The base class's
 * Summary is overridden to return AvtSummary, so both views always point at the same object.
 */
using System;
using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using Autodesk.BIT.Common.DataModel.V2.Reports;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    public class AvtItemReportSummaryDto : ItemReportSummaryDto
    {
        public AvtItemReportSummaryDto(string jobRunItemId, JobRunItemStatusType status, AvtReportSummaryDto summary, FileDto file) : base(jobRunItemId, status, summary, file)
        {

            // The base constructor has already received summary by the time this check runs.
            AvtSummary = summary ?? throw new ArgumentNullException(nameof(summary));
        }

        public AvtReportSummaryDto AvtSummary { get; }

        /// <summary>
        /// Reads through the overridden Summary, which is AvtSummary.
        /// </summary>
        public string JobRunId => Summary.JobRunId;

        public override ReportSummaryDto Summary => AvtSummary;


    }
}
