/*
 * Holds the hook part of a GDPR webhook message as read-only strings. Each property carries both a
 * Newtonsoft JsonProperty and a System.Text.Json JsonPropertyName with the same camelCase name, so
 * either serializer uses identical field names. Because there are no setters, a serializer has to
 * fill the values through the constructor.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.GDPR
{
    public class GDPRHook
    {
        public GDPRHook(string eventType, string hookId, string clientID, string webhookEndPoint, string createdDate)
        {
            EventType = eventType;
            HookId = hookId;
            ClientID = clientID;
            WebhookEndPoint = webhookEndPoint;
            CreatedDate = createdDate;
        }


        [JsonProperty("eventType"), JsonPropertyName("eventType")]
        public string EventType { get; }
        
        [JsonProperty("hookId"), JsonPropertyName("hookId")]
        public string HookId { get; }
        
        [JsonProperty("clientID"), JsonPropertyName("clientID")]
        public string ClientID { get; }
        
        [JsonProperty("webhookEndPoint"), JsonPropertyName("webhookEndPoint")]
        public string WebhookEndPoint { get; }
        
        /// <summary>
        /// createdDate is kept as a string, with no date parsing here.
        /// </summary>
        [JsonProperty("createdDate"), JsonPropertyName("createdDate")]
        public string CreatedDate { get; }
    }
}
