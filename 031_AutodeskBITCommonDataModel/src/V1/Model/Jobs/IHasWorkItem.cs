using Autodesk.BIT.Common.DataModel.V1.Dto;

namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    /// <summary>
    /// Represents a job run that contains a work item.
    /// This interface currently applies to both a design automation
    /// job run item and to the models used for rendering.
    /// </summary>
    public interface IHasWorkItem
    {
        /// <summary>
        /// Id is this record's own key, separate from WorkItemId.
        /// </summary>
        string Id { get; }

        string WorkItemId { get; }

        string LogUri { get; }

        /// <summary>
        /// KV (Key/Value) object returned from AWS
        /// </summary>
        string Progress { get; }

        /// <summary>
        /// JobRunItemStatusType carries a StringEnumConverter, so this serializes as its lowercase
        /// EnumMember string, for example "inprogress", not a number.
        /// </summary>
        JobRunItemStatusType Status { get; }
        
        /// <summary>
        /// Stats about the job. For example, stats to estimate the cost of the job.
        /// </summary>
        JobStats Stats { get; }

        /// <summary>
        /// Common method to update the model from the work item status.
        /// </summary>
        /// <param name="workItemStatus"></param>
        void UpdateFromWorkItemStatus(WorkItemStatusDto workItemStatus);
    }
}
