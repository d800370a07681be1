using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using Newtonsoft.Json;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Lists the public configurations of a tool: the JSON list "&lt;softwareCode&gt;.json" (ConfigurationBase entries)
    /// at the public location, a web address or a folder. Without a public location the list is empty.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        private readonly string _publicLocation;

        public ConfigurationService(string publicLocation = null)
        {
            _publicLocation = publicLocation;
        }

        public async Task<RetrievalResult> GetConfigs(string softwareCode)
        {
            var result = new RetrievalResult { ResultContent = new List<ConfigurationBase>() };
            if (string.IsNullOrWhiteSpace(_publicLocation)) { return result; }
            try
            {
                string json;
                if (_publicLocation.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    json = await ServiceContainer.HttpClient.GetStringAsync(_publicLocation.TrimEnd('/') + "/" + softwareCode + ".json");
                }
                else
                {
                    json = File.ReadAllText(Path.Combine(_publicLocation, softwareCode + ".json"));
                }
                result.ResultContent = JsonConvert.DeserializeObject<List<ConfigurationBase>>(json) ?? new List<ConfigurationBase>();
            }
            catch (Exception ex)
            {
                result.HasError = true;
                result.ErrorMessage = string.Format(CommonResources.Error_ConfigLoadFailed, ex.Message);
            }
            return result;
        }
    }
}
