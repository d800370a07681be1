/*
 * Pairs an integer error code with a message for a job run item failure.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.Jobs
{
    public class JobRunItemErrorType
    {
        public JobRunItemErrorType(int errorCode, string message)
        {
            ErrorCode = errorCode;
            Message = message;
        }

        public int ErrorCode { get; }

        public string Message { get; }

        /// <summary>
        /// A single shared instance with code -1000 for access denied; callers that compare by
        /// reference get the same object each time.
        /// </summary>
        public static readonly JobRunItemErrorType AccessDenied = new JobRunItemErrorType(-1000, "Access Denied");
    }
}
