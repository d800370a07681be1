/*
 * Summarizes a job run's report for the email step: file counts, start and end times, the job and
 * run, who ran it and which customer they belong to, and optionally the files. Prune strips the
 * file list while keeping the counts. ItemReportSummaryDto.Prune calls it, so pruning an item also
 * empties its summary's files.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

using Autodesk.BIT.Common.DataModel.V1.Dto.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.BIT.Common.DataModel.V2.Reports
{
    //job-report end webhook subscriber reads this from S3 and calls our api to send emails.
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ReportSummaryDto
    {
        /// <summary>
        /// Files is optional, and the other arguments are required in order.
        /// </summary>
        public ReportSummaryDto(
            string reportId,
            int totalFiles,
            int successFiles,
            int failedFiles,
            int pendingFiles,
            DateTime startTime,
            DateTime endTime,
            string jobName,
            string jobId,
            string jobRunId,
            JobRunStatusType status,
            string userId,
            string email,
            string customerId,
            IList<FileDto> files = null)
        {
            // Seven strings must be non-empty. The counts and times are not checked, so nothing
            // enforces that success, failed and pending add up to the total, or that the end comes
            // after the start.
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
            }

            if (string.IsNullOrEmpty(jobName))
            {
                throw new ArgumentException($"'{nameof(jobName)}' cannot be null or empty.", nameof(jobName));
            }

            if (string.IsNullOrEmpty(jobId))
            {
                throw new ArgumentException($"'{nameof(jobId)}' cannot be null or empty.", nameof(jobId));
            }

            if (string.IsNullOrEmpty(jobRunId))
            {
                throw new ArgumentException($"'{nameof(jobRunId)}' cannot be null or empty.", nameof(jobRunId));
            }

            if (string.IsNullOrEmpty(userId))
            {
                throw new ArgumentException($"'{nameof(userId)}' cannot be null or empty.", nameof(userId));
            }

            if (string.IsNullOrEmpty(email))
            {
                throw new ArgumentException($"'{nameof(email)}' cannot be null or empty.", nameof(email));
            }

            if (string.IsNullOrEmpty(customerId))
            {
                throw new ArgumentException($"'{nameof(customerId)}' cannot be null or empty.", nameof(customerId));
            }

            ReportId = reportId;
            TotalFiles = totalFiles;
            SuccessFiles = successFiles;
            FailedFiles = failedFiles;
            PendingFiles = pendingFiles;
            StartTime = startTime;
            EndTime = endTime;
            JobName = jobName;
            JobId = jobId;
            JobRunId = jobRunId;
            Status = status;
            UserId = userId;
            Email = email;
            CustomerId = customerId;
            // A list the caller passes is kept as given, not copied, and a null list becomes a new
            // empty list.
            Files = files ?? new List<FileDto>();
        }

        public string ReportId { get; }

        public int TotalFiles { get; }

        public int SuccessFiles { get; }

        // or failed,canceled
        public int FailedFiles { get; }

        public int PendingFiles { get; }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public string JobName { get; }

        public string JobId { get; }

        public string JobRunId { get; }

        public JobRunStatusType Status { get; }

        public string UserId { get; }

        public string Email { get; }
        /// <summary>
        /// Customer that originally ran the job run.
        /// </summary>
        public string CustomerId { get; }

        /// <summary>
        /// Virtual, so a subclass can supply its own list.
        /// </summary>
        public virtual IList<FileDto> Files { get; }

        /// <summary>
        /// Delete information which could lead to information leaks
        /// </summary>
        public virtual void Prune()
        {
            // Clears the list in place, so a list the caller passed in is emptied too. A
            // fixed-size list such as an array throws NotSupportedException.
            Files.Clear();
        }
    }
}
