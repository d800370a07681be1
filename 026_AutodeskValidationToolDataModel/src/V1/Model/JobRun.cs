namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using System;
    using System.Collections.Generic;
    using Autodesk.BIT.Common.DataModel.V1.Model;
    using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
    using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

    /// <summary>
    ///     Defines a <see cref="JobRun"/> entity.
    /// </summary>
    public class JobRun : JobRunBase
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="JobRun"/> class.
        /// </summary>
        /// <param name="id">The job run id.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="customerId">The customer id.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="startTime">The start time of the job run.</param>
        /// <param name="report">The list of reports associated with this job run.</param>
        /// <param name="status">The job run status.</param>
        /// <param name="jobRunItems">Gets the job files that were processed by this job run.</param>
        /// <param name="tokenUsage">The token usage data associated with this job run.</param>
        public JobRun(
            string id,
            string jobId,
            string customerId,
            string userId,
            DateTime startTime,
            ReportSummary report,
            JobRunStatusType status,
            IReadOnlyList<JobRunItem> jobRunItems,
            JobRunTokenUsage tokenUsage) 
        : base(id, jobId, customerId, userId, startTime, status, jobRunItems)
        {
            // Report and TokenUsage are stored as given and may be null.
            this.Report = report;
            this.TokenUsage = tokenUsage;
            // A null item list becomes an empty list, so readers of this property never see null.
            // The base class still receives the original argument, null included, and this
            // property hides the base one, so code reading through a JobRunBase reference can see
            // a different value.
            this.JobRunItems = jobRunItems ?? new List<JobRunItem>();
        }

        /// <summary>
        ///     Gets the list of reports associated with this job run.
        /// </summary>
        public ReportSummary Report { get; }
        
        /// <summary>
        /// Gets the job files that were processed by this job run.
        /// </summary>
        public new IReadOnlyList<JobRunItem> JobRunItems { get; }
        
        /// <summary>
        /// Gets the token usage data associated with this job run.
        /// </summary>
        public JobRunTokenUsage TokenUsage { get; }
    }
}
