namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System;
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
    using Autodesk.BIT.Common.DataModel.V2.Reports;

    /// <summary>
    ///     Defines the job entity.
    /// </summary>
    public class Job : JobBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="Job"/> class.
        /// </summary>
        /// <param name="id">The job id.</param>
        /// <param name="name">The job name.</param>
        /// <param name="userId">The id of the user.</param>
        /// <param name="customerId">The id of the customer.</param>
        /// <param name="hubId">The id of the hub.</param>
        /// <param name="projectId">The id of the project.</param>
        /// <param name="checkSet">The check set information.</param>
        /// <param name="models">The list of Revit model for this job.</param>
        /// <param name="directories">The list of folder paths associated with this job.</param>
        /// <param name="scheduleType">The type of schedule for this job.</param>
        /// <param name="schedule">The schedule for this job.</param>
        /// <param name="lastRun">The last run associated with this job.</param>
        /// <param name="nextRun">The next run associated with this job.</param>
        /// <param name="status">The job status.</param>
        /// <param name="exportOptions">Indicates various options for export destination for a job.</param>
        /// <param name="emailPreferences">The preferences for sending emails for this job.</param>
        /// <param name="revitVersion">The Revit version to use for this job.</param>
        /// <param name="jobType">The type of job.</param>
        public Job(
            string id,
            string name,
            string userId,
            string customerId,
            string hubId,
            string projectId,
            CheckSet checkSet,
            IReadOnlyList<JobFile> models,
            IReadOnlyList<JobDirectory> directories,
            JobScheduleType scheduleType,
            Schedule schedule,
            JobRunBase lastRun,
            JobRunBase nextRun,
            JobStatusType status,
            AvtV1ExportReportOptions exportOptions,
            EmailPreferences emailPreferences,
            RevitVersion revitVersion,
            JobType jobType) 
        : base(
            id, 
            name, 
            userId, 
            customerId, 
            hubId, 
            projectId, 
            models, 
            directories, 
            scheduleType, 
            schedule, 
            lastRun, 
            nextRun, 
            status,
            jobType)
        {
            // CheckSet is the only argument checked here; a null one throws at construction, so
            // every Job instance carries a check set.
            this.CheckSet = checkSet ?? throw new ArgumentNullException(nameof(checkSet));
            // Export options, email preferences and Revit version may all be null; readers must
            // check before use, for example before calling GetExportFormats.
            this.ExportOptions = exportOptions;
            this.EmailPreferences = emailPreferences;
            this.RevitVersion = revitVersion;
        }

        /// <summary>
        ///     Gets the check set information.
        /// </summary>
        public CheckSet CheckSet { get; }

        /// <summary>
        ///     Gets the destination folder information.
        /// </summary>
        public AvtV1ExportReportOptions ExportOptions { get; }

        /// <summary>
        ///     Gets the preferences for sending emails for this job.
        /// </summary>
        public EmailPreferences EmailPreferences { get; }
        
        /// <summary>
        /// Gets the Revit version.
        /// </summary>
        public RevitVersion RevitVersion { get; }
    }
}
