namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using Autodesk.BIT.Common.DataModel.V1.Dto;
    using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

    /// <summary>
    /// Defines a <see cref="JobRunItem"/> entity.
    /// </summary>
    public class JobRunItem : JobRunItemBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="JobRunItem"/> class.
        /// </summary>
        /// <param name="id">The job run item id.</param>
        /// <param name="workItemId">The work item id associated with this job run item.</param>
        /// <param name="workItem">The work item instance DTO.</param>
        /// <param name="jobRunId">The job run id.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="customerId">The customer id.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="file">The <see cref="JobFile"/> instance.</param>
        /// <param name="progress">Job progress.</param>
        /// <param name="stats">Job stats.</param>
        /// <param name="status">Job status type.</param>
        /// <param name="runStartTime">Start time of the Run in the time zone of the Customer.</param>
        /// <param name="runStartTimeNum">Text representation of the Run start time in UTC time zone.</param>
        /// <param name="errorType">Job error type.</param>
        public JobRunItem(
            string id,
            string workItemId,
            WorkItemDto workItem,
            string jobRunId,
            string jobId,
            string customerId,
            string userId,
            JobFile file,
            string progress,
            JobStats stats,
            JobRunItemStatusType status,
            string runStartTime,
            long runStartTimeNum,
            JobRunItemErrorType errorType) 
        : base(id, jobRunId, jobId, customerId, userId, file, status, runStartTime, runStartTimeNum, errorType)
        {
            // These four values are stored without validation; Progress is free text and is not
            // parsed as a number here.
            this.WorkItemId = workItemId;
            this.WorkItem = workItem;
            this.Progress = progress;
            this.Stats = stats;
        }

        /// <summary>
        /// Gets the work item id associated with this job run item.
        /// </summary>
        public string WorkItemId { get; }
        
        /// <summary>
        /// Gets the work item instance DTO.
        /// </summary>
        public WorkItemDto WorkItem { get; }

        /// <summary>
        /// Gets the job progress is a percent complete.
        /// </summary>
        public string Progress { get; }
        
        /// <summary>
        /// Gets the job run stats.
        /// </summary>
        public JobStats Stats { get; }
    }
}
