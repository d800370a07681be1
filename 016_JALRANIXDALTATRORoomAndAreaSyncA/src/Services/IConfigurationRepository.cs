using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services
{
    /// <summary>
    /// Interface for RoomAndAreaSync configuration repository operations.
    /// </summary>
    public interface IConfigurationRepository
    {
        /// <summary>
        /// Read configuration information from the given file path.
        /// </summary>
        /// <param name="filePath">The source configuration file path.</param>
        /// <returns>Configuration object.</returns>
        RoomAndAreaSyncConfig GetConfig(string filePath);

        /// <summary>
        /// Save configuration object to the file path specified.
        /// </summary>
        /// <param name="config">The configuration object to be saved.</param>
        /// <param name="filePath">The full file path where the configuration should be saved.</param>
        void SaveConfig(RoomAndAreaSyncConfig config, string filePath);
    }
}
