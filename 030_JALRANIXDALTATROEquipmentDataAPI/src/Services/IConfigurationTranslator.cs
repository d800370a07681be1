using JALRANIX.DALTATRO.EquipmentData.API.DataModel;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services {
    /// <summary>
    /// Translates strings stored in the external data store of places into database objects.
    /// </summary>
    public interface IConfigurationTranslator {
        /// <summary>
        /// Translates the given configuration into its string form for storage.
        /// </summary>
        /// <param name="config">
        /// The configuration to be stored.
        /// </param>
        /// <param name="relativePathRoot">
        /// The path root from which any relative paths should be calculated.
        /// </param>
        /// <returns>
        /// The translated configuration string.
        /// </returns>
        string TranslateConfiguration(EquipmentDataConfig config, string relativePathRoot);

        /// <summary>
        /// Creates a database object from the given configuration string.
        /// </summary>
        /// <param name="configText">
        /// The stored configuration to translate.
        /// </param>
        /// <param name="relativePathRoot">
        /// The path root from which any relative paths should be calculated.
        /// </param>
        /// <returns>
        /// The parsed configuration.
        /// </returns>
        EquipmentDataConfig ParseConfiguration(string configText, string relativePathRoot);
    }
} 
