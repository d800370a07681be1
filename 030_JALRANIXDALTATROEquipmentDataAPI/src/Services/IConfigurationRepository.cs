using JALRANIX.DALTATRO.EquipmentData.API.DataModel;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services
{
    /// <summary>
    /// The configuration repository interface.
    /// </summary>
    public interface IConfigurationRepository
    {
        /// <summary>
        /// Gets the configuration.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>
        /// Equipment data configuration.
        /// </returns>
        EquipmentDataConfig GetConfig(string filePath);

        /// <summary>
        /// Saves the configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <param name="filePath">The file path.</param>
        void SaveConfig(EquipmentDataConfig config, string filePath);
    }
}
