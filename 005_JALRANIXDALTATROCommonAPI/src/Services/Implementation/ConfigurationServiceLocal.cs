/*
 * Gathers configuration summaries from the *.xml files in a list of local folders and returns them
 * in an already completed task. Each file is handed to the IConfigInfoService, so what counts as a
 * valid file is decided there. Failures are collected per file and joined into one error message
 * on the same result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Lists the configuration files (*.xml) in the user's local folders.
    /// </summary>
    public class ConfigurationServiceLocal : IConfigurationService
    {
        private readonly List<string> _localDbFolders;
        private readonly IConfigInfoService _configInfoService;

        public ConfigurationServiceLocal(List<string> localDbFolders, IConfigInfoService configInfoService)
        {
            // A null folder list is treated as empty, so GetConfigs then returns an empty list
            // with HasError false.
            _localDbFolders = localDbFolders ?? new List<string>();
            _configInfoService = configInfoService ?? throw new ArgumentNullException(nameof(configInfoService));
        }

        /// <summary>
        /// Missing folders are skipped; a file that fails to load is reported in the result and the others are still listed.
        /// </summary>
        public Task<RetrievalResult> GetConfigs(string softwareCode)
        {
            var result = new RetrievalResult { ResultContent = new List<ConfigurationBase>() };
            var errors = new List<string>();
            foreach (var folder in _localDbFolders)
            {
                if (!Directory.Exists(folder)) { continue; }
                // Only the folder's top level is searched, not subfolders. Results follow folder
                // order, then the order GetFiles returns.
                foreach (var file in Directory.GetFiles(folder, "*.xml"))
                {
                    try
                    {
                        result.ResultContent.Add(_configInfoService.GetConfigurationFromFile(file));
                    }
                    catch (Exception ex)
                    {
                        // Every exception type is caught so that the remaining files still load.
                        // The file path and exception message are formatted into the localized
                        // error text.
                        errors.Add(string.Format(CommonResources.Error_ConfigLoadFailed, $"{file}: {ex.Message}"));
                    }
                }
            }
            // Example: three files where one fails gives two entries, HasError true, and a
            // one-line ErrorMessage.
            if (errors.Count > 0)
            {
                result.HasError = true;
                result.ErrorMessage = string.Join(Environment.NewLine, errors);
            }
            // All the work runs synchronously before this line; the task is only a wrapper.
            return Task.FromResult(result);
        }
    }
}
