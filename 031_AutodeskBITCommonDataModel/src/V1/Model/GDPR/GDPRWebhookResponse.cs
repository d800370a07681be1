/*
 * Builds the reply to a GDPR webhook task from a task id, a status object and a description.
 * Static factories cover the fixed outcomes and fill the status with set code, type, user type and
 * reason strings. The constant classes hold the same strings, but the factories use literals, so
 * changing a constant does not change what the factories produce.
 */
namespace Autodesk.BIT.Common.DataModel.V1.Model.GDPR
{
    public class GDPRWebhookResponse
    {
        public GDPRWebhookResponse(string taskId, GDPRWebhookResponseStatus status, string description)
        {
            TaskId = taskId;
            Status = status;
            Description = description;
        }

        public string TaskId { get; }
        
        public GDPRWebhookResponseStatus Status { get; }
        
        public string Description { get; }

        /// <summary>
        /// An error reply puts the message both in the status reason and in Description.
        /// </summary>
        public static GDPRWebhookResponse Error(string taskId, string error) => new GDPRWebhookResponse(taskId, new GDPRWebhookResponseStatus("error", null, null, error), error);

        public static GDPRWebhookResponse Success(string taskId) => new GDPRWebhookResponse(taskId, new GDPRWebhookResponseStatus("success", null, null, null), null);
        
        /// <summary>
        /// Both lock variants use code "info" and differ only in UserType, which is "corporate"
        /// here and "individual" in the next line; Type and Reason stay null.
        /// </summary>
        public static GDPRWebhookResponse SuccessLockCorporate(string taskId) => new GDPRWebhookResponse(taskId, new GDPRWebhookResponseStatus("info", null, "corporate", null), null);
        public static GDPRWebhookResponse SuccessLockIndividual(string taskId) => new GDPRWebhookResponse(taskId, new GDPRWebhookResponseStatus("info", null, "individual", null), null);
        
        /// <summary>
        /// A reply for a missing user still has code "success", with type "no_data" and "User not
        /// found" in both the reason and Description.
        /// </summary>
        public static GDPRWebhookResponse SuccessNoUser(string taskId) => new GDPRWebhookResponse(taskId, new GDPRWebhookResponseStatus("success", "no_data", null, "User not found"), "User not found");

        /// <summary>
        /// Holds the code, type, user type and reason of a reply; any of them may be null, as the
        /// factories show.
        /// </summary>
        public class GDPRWebhookResponseStatus
        {
            public GDPRWebhookResponseStatus(string code, string type, string userType, string reason)
            {
                Code = code;
                Type = type;
                UserType = userType;
                Reason = reason;
            }

            public string Code { get; }

            public string Type { get; }

            public string UserType { get; }

            public string Reason { get; }
        }

        public static class Descriptions
        {
            public const string UserNotFound = "User not found";
        }

        public static class Codes
        {
            public const string SuccessCode = "success";

            public const string Info = "info";

            public const string ErrorCode = "error";
        }

        public static class Types
        {
            public const string NoData = "no_data";

            public const string UserCorporate = "corporate";

            public const string UserIndividual = "individual";
        }
    }
}
