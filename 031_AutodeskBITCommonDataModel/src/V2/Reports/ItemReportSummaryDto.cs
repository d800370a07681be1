using System;

using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    //job-report end webhook subscriber reads this from S3 and calls our api to send emails.
    public class ItemReportSummaryDto
    {
        /// <summary>
        /// summary is required because Prune calls into it; file may be null.
        /// </summary>
        public ItemReportSummaryDto(string jobRunItemId, JobRunItemStatusType status, ReportSummaryDto summary, FileDto file)
        {
            if (string.IsNullOrEmpty(jobRunItemId))
            {
                throw new ArgumentException($"'{nameof(jobRunItemId)}' cannot be null or empty.", nameof(jobRunItemId));
            }

            JobRunItemId = jobRunItemId;
            Status = status;
            Summary = summary ?? throw new ArgumentNullException(nameof(summary));
            File = file;
        }

        public string JobRunItemId { get; }

        public JobRunItemStatusType Status { get; }

        public FileDto File { get; set; } // for the actual file. We could have folders, etc so that alone might leak information.

        public virtual ReportSummaryDto Summary { get; }

        /// <summary>
        /// Delete information which could lead to information leaks
        /// </summary>
        public virtual void Prune()
        {
            // File has a setter so Prune can drop it; Summary has none, so its contents are
            // cleared in place instead.
            File = null;
            Summary.Prune();
        }
    }
}
