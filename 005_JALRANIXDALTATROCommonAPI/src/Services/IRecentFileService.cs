using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services
{
    /// <summary>
    /// A Service returning the list of recently used Configuration files.
    /// </summary>
    public interface IRecentFileService
    {
        /// <summary>
        /// Get the 'Software Code' of the application for which the configurations are retrieved.
        /// </summary>
        string SoftwareCode { get; }
        /// <summary>
        /// Add a configuration to the list of recent files.
        /// </summary>
        /// <param name="config">The configuration.</param>
        void AddRecent(ConfigurationBase config);
        /// <summary>
        /// Retrieve the list of recently used configurations.
        /// </summary>
        /// <returns>Configurations.</returns>
        List<ConfigurationBase> GetRecentFiles();
    }
}
