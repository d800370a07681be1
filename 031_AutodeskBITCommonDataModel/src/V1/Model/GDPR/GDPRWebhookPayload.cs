/*
 * Holds the payload of a GDPR webhook: a task id, the user it concerns, a callback URL, a
 * respondBy value and a status. Each property has matching Newtonsoft and System.Text.Json names,
 * so both serializers agree on the field names.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.GDPR
{
    public class GDPRWebhookPayload
    {
        public GDPRWebhookPayload(int? version, string taskId, GDPRWebhookUserInfo userInfo, string callbackUrl, int? respondBy, string status)
        {
            Version = version;
            TaskId = taskId;
            UserInfo = userInfo;
            CallbackUrl = callbackUrl;
            RespondBy = respondBy;
            Status = status;
        }

        [JsonProperty("version"), JsonPropertyName("version")] 
        public int? Version { get; }
        
        [JsonProperty("taskId"), JsonPropertyName("taskId")] 
        public string TaskId { get; }
        
        /// <summary>
        /// The field name user_info differs from the property name UserInfo, so the attribute is
        /// what maps it for both serializers.
        /// </summary>
        [JsonProperty("user_info"), JsonPropertyName("user_info")] 
        public GDPRWebhookUserInfo UserInfo { get; }
        
        [JsonProperty("callbackUrl"), JsonPropertyName("callbackUrl")] 
        public string CallbackUrl { get; }
        
        /// <summary>
        /// respondBy is a nullable int, so it stays null when the message has no value for it.
        /// </summary>
        [JsonProperty("respondBy"), JsonPropertyName("respondBy")] 
        public int? RespondBy { get; }
        
        [JsonProperty("status"), JsonPropertyName("status")] 
        public string Status { get; }
    }
}
