/*
 * Turns one configuration file into the summary record shown in configuration lists. The
 * repository loads the typed configuration, and GetConfigurationFromFile copies its author,
 * description and title into a new ConfigurationBase, with defaults for empty fields. The
 * application code given to the constructor is stamped on every summary this instance returns,
 * which lets one generic class serve each configuration type T.
 */
using System;
using System.IO;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Reads a configuration file through its repository and returns the summary shown in the config lists.
    /// </summary>
    public class ConfigInfoService<T> : IConfigInfoService where T : ConfigurationBase
    {
        private readonly IConfigurationRepository<T> _repository;
        private readonly string _applicationCode;

        public ConfigInfoService(IConfigurationRepository<T> repository, string applicationCode)
        {
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            // Not checked for null; a null code is copied as is into each summary.
            _applicationCode = applicationCode;
        }

        public ConfigurationBase GetConfigurationFromFile(string filePath)
        {
            if (filePath == null)
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            // A null result becomes InvalidDataException, and exceptions from GetConfig itself
            // reach the caller unchanged; ConfigurationServiceLocal catches both per file. When
            // the file no longer exists, Date is DateTime.MinValue.
            var config = _repository.GetConfig(filePath);
            if (config == null)
            {
                throw new InvalidDataException(CommonResources.Error_ConfigNotFound);
            }

            // Title falls back to the file name without extension; the date comes from the file system.
            return new ConfigurationBase
            {
                ApplicationCode = _applicationCode,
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
