/*
 * Records the outcome for one file in a job run, linking it to the run, job, customer and user.
 * The constructor stores every argument unchecked, so any of them may be null. The start time is
 * kept as both a string and a number, and the class does not derive one from the other.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    public class JobRunItemBase
    {
        public JobRunItemBase(string id,
                              string jobRunId,
                              string jobId,
                              string customerId,
                              string userId,
                              JobFile file,
                              JobRunItemStatusType status,
                              string runStartTime,
                              long runStartTimeNum,
                              JobRunItemErrorType errorType)
        {
            Id = id;
            JobRunId = jobRunId;
            JobId = jobId;
            CustomerId = customerId;
            UserId = userId;
            File = file;
            Status = status;
            RunStartTime = runStartTime;
            RunStartTimeNum = runStartTimeNum;
            ErrorType = errorType;
        }

        public string Id { get; }

        public string JobRunId { get; }

        public string JobId { get; }

        public string CustomerId { get; }

        public string UserId { get; }

        public JobFile File { get; }

        public JobRunItemStatusType Status { get; }

        public string RunStartTime { get; }

        public long RunStartTimeNum { get; }

        public JobRunItemErrorType ErrorType { get; }
    }
}
