/*
 * Keeps a short most-recent-first list of ConfigurationBase entries for one software code, saved
 * as JSON in a per-user file. GetRecentFiles loads the file once and caches the list in
 * _recentFiles. AddRecent reuses that cache, then reorders or inserts the entry, trims to five and
 * rewrites the file. Both methods create the target folder when it is missing.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    public class RecentFileService : IRecentFileService
    {
        /// <summary>
        /// Null until first load; GetRecentFiles returns this same list instance, so callers share
        /// it with the cache.
        /// </summary>
        private List<ConfigurationBase> _recentFiles;
        private readonly string _recentFilePath;

        public string SoftwareCode { get; }

        public RecentFileService([Localizable(false)] string softwareCode, string filePathOverride = null)
        {
            if (string.IsNullOrWhiteSpace(softwareCode)) { throw new ArgumentNullException(nameof(softwareCode)); }

            SoftwareCode = softwareCode;
            // With softwareCode "XYZ" and no override, the file is RecentFiles_XYZ.json in the
            // roaming AppData Autodesk\DALTATRO folder.
            _recentFilePath = string.IsNullOrWhiteSpace(filePathOverride) ?
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "DALTATRO", $"RecentFiles_{softwareCode}.json") :
                filePathOverride;
        }

        public void AddRecent(ConfigurationBase config)
        {
            if (config == null) { throw new ArgumentNullException(nameof(config)); }
            if (_recentFiles == null) { _recentFiles = GetRecentFiles(); }

            var currentEntry = _recentFiles.FirstOrDefault(x => x.FilePath == config.FilePath);
            if (currentEntry != null)
            {
                // An existing match is moved to the front, and the method returns before the
                // trimming and save steps below.
                var index = _recentFiles.IndexOf(currentEntry);
                if (index == 0) { return; } // already recent
                _recentFiles.Remove(currentEntry);
                _recentFiles.Insert(0, currentEntry);
                return;
            }

            _recentFiles.Insert(0, config);
            // Example: a sixth entry inserted at index 0 pushes the oldest to index 5, which
            // Take(5) drops.
            if (_recentFiles.Count > 5) { _recentFiles = _recentFiles.Take(5).ToList(); }

            var directoryPath = Path.GetDirectoryName(_recentFilePath);
            // A bare override such as "recent.json" has an empty directory part and fails here.
            if (string.IsNullOrEmpty(directoryPath)) { throw new Exception(CommonResources.Warning_RecentFilePathFailed); }
            if (!Directory.Exists(directoryPath)) { Directory.CreateDirectory(directoryPath); }
            File.WriteAllText(_recentFilePath, JsonConvert.SerializeObject(_recentFiles));
        }

        public List<ConfigurationBase> GetRecentFiles()
        {
            if (_recentFiles != null) { return _recentFiles; }
            var directoryPath = Path.GetDirectoryName(_recentFilePath);
            if (string.IsNullOrEmpty(directoryPath)) { throw new Exception(CommonResources.Warning_RecentFilePathFailed); }
            if (!Directory.Exists(directoryPath)) { Directory.CreateDirectory(directoryPath); }
            _recentFiles = File.Exists(_recentFilePath) ? JsonConvert.DeserializeObject<List<ConfigurationBase>>(File.ReadAllText(_recentFilePath)) : new List<ConfigurationBase>();
            return _recentFiles;
        }
    }
}
