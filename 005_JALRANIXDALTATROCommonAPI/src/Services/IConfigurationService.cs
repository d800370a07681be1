using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// An interface for retrieving Configuration content for specific DALTATRO Client applications.
    /// </summary>
    public interface IConfigurationService
    {
        /// <summary>
        /// The software code selects which tool's configurations are returned; errors come back in
        /// the result rather than being thrown.
        /// </summary>
        Task<RetrievalResult> GetConfigs(string softwareCode);
    }
}
