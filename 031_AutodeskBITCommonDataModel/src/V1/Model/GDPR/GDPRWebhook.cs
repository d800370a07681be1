/*
 * Wraps a GDPR webhook message into a version, a hook and a payload. The same JSON names are
 * declared for both serializers, and values are set only through the constructor.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.GDPR
{
    public class GDPRWebhook
    {
        public GDPRWebhook(int? version, GDPRHook hook, GDPRWebhookPayload payload)
        {
            Version = version;
            Hook = hook;
            Payload = payload;
        }

        [JsonProperty("version"), JsonPropertyName("version")] 
        public int? Version { get; }
        
        [JsonProperty("hook"), JsonPropertyName("hook")] 
        public GDPRHook Hook { get; }
        
        [JsonProperty("payload"), JsonPropertyName("payload")] 
        public GDPRWebhookPayload Payload { get; }
    }
}
