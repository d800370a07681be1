using System.Collections.Generic;
using System.Net.Http;
using System.Web;
using Newtonsoft.Json;

// This file has been auto-generated. Do not modify it, as changes will be overwritten
// when the file is regenerated.

namespace JALRANIX.DALTATRO.ModelChecker.API.Avt
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class WorkItemSignaturesDto 
    {
        [JsonProperty("activityId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ActivityId { get; set; }

        [JsonProperty("baseUrls", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SignedUrlDto> BaseUrls { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, new Newtonsoft.Json.JsonSerializerSettings());
        }
        
        public static WorkItemSignaturesDto FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<WorkItemSignaturesDto>(data, new Newtonsoft.Json.JsonSerializerSettings());
        }
    
    }

}
