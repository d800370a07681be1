using System.Collections.Generic;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Lists the public configurations of a tool. The program names no public location, so the list is empty.
    /// </summary>
    public class ConfigurationService : IConfigurationService
    {
        public Task<RetrievalResult> GetConfigs(string softwareCode)
        {
            return Task.FromResult(new RetrievalResult { ResultContent = new List<ConfigurationBase>() });
        }
    }
}
