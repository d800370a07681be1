/*
 * Holds the user details carried in a GDPR webhook payload. Both serializers map UserType to the
 * snake_case name user_type and the other properties to their lower-case names.
 */
using Newtonsoft.Json;
using System.Text.Json.Serialization;

namespace Autodesk.BIT.Common.DataModel.V1.Model.GDPR
{
    public class GDPRWebhookUserInfo
    {
        public GDPRWebhookUserInfo(string id, string email, string name, string userType)
        {
            Id = id;
            Email = email;
            Name = name;
            UserType = userType;
        }

        [JsonProperty("id"), JsonPropertyName("id")]
        public string Id { get; }
        
        [JsonProperty("email"), JsonPropertyName("email")]
        public string Email { get; }
        
        [JsonProperty("name"), JsonPropertyName("name")]
        public string Name { get; }
        
        [JsonProperty("user_type"), JsonPropertyName("user_type")]
        public string UserType { get; }
    }
}
