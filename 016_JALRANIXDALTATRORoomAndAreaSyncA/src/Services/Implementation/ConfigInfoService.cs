using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation
{
    /// <summary>
    /// Implementation of IConfigInfoService for RoomAndAreaSync application.
    /// </summary>
    public class ConfigInfoService : IConfigInfoService
    {
        #region Private Fields

        private readonly IConfigurationRepository _repository;

        #endregion

        #region Constructor

        /// <summary>
        /// Instantiate a new instance of ConfigInfoService 
        /// </summary>
        /// <param name="repository">The repository function to retrieve the config from a file.</param>
        public ConfigInfoService(IConfigurationRepository repository)
        {
            // The repository is required because every lookup goes through it.
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
        }

        #endregion

        #region Implemnetation of IConfigInfoService

        /// <summary>
        /// Gets basic config information about a configuration file without loading it into DALTATRO.
        /// </summary>
        /// <param name="filePath">The path to a configuration file.</param>
        /// <returns>Config info.</returns>
        public ConfigurationBase GetConfigurationFromFile(string filePath)
        {
            // Only null is rejected here; an empty or malformed path is passed on to the
            // repository unchecked.
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            var config = _repository.GetConfig(filePath);

            // A null result from the repository is reported as invalid data, so callers never
            // receive a summary built from nothing.
            if (config == null)
            {
                throw new InvalidDataException(CommonResources.Error_ConfigNotFound);
            }

            // Title falls back to the file name without extension, so "C:\cfg\Rooms.xml" gives
            // "Rooms". The date comes from the file system rather than the config, and is
            // DateTime.MinValue when the file no longer exists.
            return new ConfigurationBase()
            {
                ApplicationCode = "SD",
                FilePath = filePath,
                Author = string.IsNullOrEmpty(config.Author) ? CommonResources.DefaultText_Unknown : config.Author,
                Date = (File.Exists(filePath) ? new FileInfo(filePath).LastWriteTime : DateTime.MinValue),
                Description = (string.IsNullOrEmpty(config.Description) ?
                                    string.Format(CommonResources.DefaultText_Description, filePath) : config.Description),
                Title = (string.IsNullOrEmpty(config.Title) ? Path.GetFileNameWithoutExtension(filePath) : config.Title)
            };
        }
        #endregion
    }
}
