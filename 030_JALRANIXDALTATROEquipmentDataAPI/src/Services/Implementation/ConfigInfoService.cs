using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.EquipmentData.API.Services;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation
{
    /// <summary>
    /// Reads config file and returns a file info.
    /// </summary>
    public class ConfigInfoService : IConfigInfoService
    {
        /// <summary>
        /// The repository.
        /// </summary>
        private readonly IConfigurationRepository _repository;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigInfoService" /> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public ConfigInfoService(IConfigurationRepository repository)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        /// <summary>
        /// Gets the configuration from a specified config file path.
        /// </summary>
        /// <param name="filePath">The file path to config.</param>
        /// <returns>
        /// Configuration file information.
        /// </returns>
        /// <exception cref="System.ArgumentNullException">filePath</exception>
        /// <exception cref="System.IO.InvalidDataException"></exception>
        public Configuration GetConfigurationFromFile(string filePath)
        {
            // Only null is rejected here; an empty path reaches the repository unchecked.
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            var config = _repository.GetConfig(filePath);
            if (config == null)
            {
                // A null config from the repository is reported as invalid data, so callers can
                // tell it apart from a null path.
                throw new InvalidDataException(CommonResources.Error_ConfigNotFound);
            }

            return new Configuration
            {
                ApplicationCode = "ED",
                FilePath = filePath,
                Author = string.IsNullOrEmpty(config.Author) ? CommonResources.DefaultText_Unknown : config.Author,
                Date = File.Exists(filePath) ? new FileInfo(filePath).LastWriteTime : DateTime.MinValue,
                Description = string.IsNullOrEmpty(config.Description)
                    ? string.Format(CommonResources.DefaultText_Description, filePath)
                    : config.Description,
                Title = string.IsNullOrEmpty(config.Title)
                    ? Path.GetFileNameWithoutExtension(filePath)
                    : config.Title
            };
        }
    }
}
