namespace Autodesk.ValidationTool.DataModel.V1.Model.Usage
{
    using System;
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using Autodesk.BIT.Common.DataModel.V1.Model.Usage;

    /// <summary>
    /// The job data entry from usage request.
    /// </summary>
    public class AvtJobDataEntry : JobDataEntry, IJobDataEntry<AvtJobRunDataEntry>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AvtJobDataEntry"/> class.
        /// </summary>
        /// <param name="jobRunDataEntry"><see cref="AvtJobRunDataEntry"/> instance.</param>
        public AvtJobDataEntry(AvtJobRunDataEntry jobRunDataEntry) : base(jobRunDataEntry)
        {
            // Kept with its derived type as well as passed to the base, so CheckSetNameAndTotal
            // can read CheckSetName without a cast. A null entry makes that property throw.
            this.JobRunDataEntry = jobRunDataEntry;
        }

        /// <summary>
        /// Gets or sets the report uri.
        /// </summary>
        public string ReportUri { get; set; } = string.Empty;
        
        /// <summary>
        /// Gets or sets the report id.
        /// </summary>
        public string ReportId { get; set; } = string.Empty;
        
        /// <summary>
        /// Gets or sets the work item id.
        /// </summary>
        public string WorkItemId { get; set; } = string.Empty;
        
        /// <summary>
        /// Gets or sets the log uri.
        /// </summary>
        public string LogUri { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the activity id.
        /// </summary>
        public string ActivityId { get; set; } = string.Empty;
        
        /// <summary>
        /// Gets the related <see cref="JobRunDataEntry"/> instance.
        /// </summary>
        public AvtJobRunDataEntry JobRunDataEntry { get; }

        /// <summary>
        /// Whether or not the report is in json format.
        /// </summary>
        public bool IsJsonReport { get; set; }
        
        /// <summary>
        /// Whether or not the report has been deleted from S3.
        /// </summary>
        public bool IsReportedDeleted { get; set; }
        
        /// <summary>
        /// Gets or sets the total count of checks passed.
        /// </summary>
        public int? TotalChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the number of checks passed.
        /// </summary>
        public int? PassChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the percentage of checks passed.
        /// </summary>
        public double? PassPercent { get; set; }
        
        /// <summary>
        /// Gets or sets the number of checks failed.
        /// </summary>
        public int? FailChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the count of checks.
        /// </summary>
        public int? CountChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the count of checks skipped.
        /// </summary>
        public int? SkippedChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the count of checks errored.
        /// </summary>
        public int? ErrorChecks { get; set; }
        
        /// <summary>
        /// Gets or sets the report header.
        /// </summary>
        public string HeaderValue { get; set; }

        /// <summary>
        /// Gets or sets the report run date.
        /// </summary>
        public DateTime? ReportRunDate { get; set; }
        
        /// <summary>
        /// Gets or sets the report start time.
        /// </summary>
        public DateTime? ReportStartTime { get; set; }
        
        /// <summary>
        /// Gets or sets the report end time.
        /// </summary>
        public DateTime? ReportEndTime { get; set; }
        
        /// <summary>
        /// Get the check set name and total count of checks.
        /// </summary>
        public string CheckSetNameAndTotal => $"{this.JobRunDataEntry.CheckSetName} ({this.TotalChecks})";

        /// <summary>
        /// Gets the seconds spent per check.
        /// </summary>
        public double? SecondsPerCheck
        {
            // Null when the check total is unknown, zero when it is zero or negative, which avoids
            // a division by zero.
            get
            {
                if (TotalChecks is null)
                {
                    return null;
                }

                // "is not > 0" is also true for null, but null has already returned, so only zero
                // and negative totals reach here.
                if (TotalChecks is not > 0)
                {
                    return 0;
                }
                
                // This can still be null when TimeDownloadStarted is missing, and the division
                // then gives null. Example: 120 seconds over 40 checks gives 3.
                var creditSeconds = CreditTimeSeconds;
                
                double? totalChecks = TotalChecks;
 
                // Explicit "if" return check, as all-or-none could be Null
                return creditSeconds / totalChecks;
            }
        }
        
        /// <summary>
        /// Gets or sets the job progress.
        /// </summary>
        public string Progress { get; set; }
        
        /// <summary>
        /// Gets or sets the time download started.
        /// </summary>
        public DateTime? TimeDownloadStarted { get; set; }

        /// <summary>
        /// Gets or sets the time instructions ended.
        /// </summary>
        public DateTime? TimeInstructionsEnded { get; set; }

        /// <summary>
        /// Gets or sets the time instructions started.
        /// </summary>
        public DateTime? TimeInstructionsStarted { get; set; }

        /// <summary>
        /// Gets or sets the time queued.
        /// </summary>
        public DateTime? TimeQueued { get; set; }

        /// <summary>
        /// Gets or sets the time upload ended.
        /// </summary>
        public DateTime? TimeUploadEnded { get; set; }

        /// <summary>
        /// Gets the time finished.
        /// </summary>
        public DateTime? TimeFinished { get; set; }
        
        /// <summary>
        /// Gets or sets the bytes downloaded.
        /// </summary>
        public long? BytesDownloaded { get; set; }

        /// <summary>
        /// Gets or sets the bytes uploaded.
        /// </summary>
        public long? BytesUploaded { get; set; }
        
        /// <summary>
        /// Gets the seconds spent instructions processing.
        /// </summary>
        public double? CreditTimeSeconds
        {
            // The span is measured from the start of the download to the latest timestamp that is
            // set.
            get
            {
                if (TimeDownloadStarted is null)
                {
                    return null;
                }
                
                // Fallback order is finish, upload end, instructions end, instructions start. If
                // only the download start is set, the span is zero rather than null.
                var endTime = TimeFinished ?? TimeUploadEnded ?? TimeInstructionsEnded ?? TimeInstructionsStarted ?? TimeDownloadStarted;

                TimeSpan? timeSpan = endTime - TimeDownloadStarted;

                // A negative span is returned as is, for example when a later timestamp is earlier
                // than the download start.
                return timeSpan.GetValueOrDefault().TotalSeconds;
            }
        }

        /// <summary>
        /// Gets the seconds per MB processed.
        /// </summary>
        public double? SecondsPerMB
        {
            get
            {
                // Null when the byte count is missing, zero or negative, so the division below
                // never divides by zero.
                if (BytesDownloaded is not > 0)
                {
                    return null;
                }

                // Decimal megabytes, 1,000,000 bytes, not 1,048,576.
                const double bytesToMb = 1E6;

                // Scaling the seconds before dividing gives seconds per MB. Example: 30 seconds
                // over 15,000,000 bytes gives 30e6 / 15e6 = 2. A null CreditTimeSeconds makes the
                // result null.
                var creditSeconds = bytesToMb * CreditTimeSeconds;

                long? bytesDownloaded = BytesDownloaded;
                
                // Explicit "if" return check, as all-or-none could be Null
                return creditSeconds / bytesDownloaded;
            }
        }

        /// <summary>
        /// Gets or sets the Revit version of the model for the job.
        /// </summary>
        public RevitVersion ModelRevitVersion { get; set; }
    }
}
