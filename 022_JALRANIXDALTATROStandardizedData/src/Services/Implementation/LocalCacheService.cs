/*
 * Resolves a classification database to a readable local file. Local paths pass through unchanged.
 * Sources starting with "http" are downloaded into the temp folder under a name stamped with the
 * day, and that path is remembered per database in an in-memory map. If a download fails for a
 * built-in database, a workbook bundled next to the assembly is used instead. RemoveLocalCache
 * drops the mapping and deletes the matching temp copies, while HasCache only consults the map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="ILocalCacheService" />
    public class LocalCacheService : ILocalCacheService
    {
        /// <summary>
        /// The file downloader
        /// </summary>
        private readonly IFileDownloader _fileDownloader;

        /// <summary>
        /// The cache locations
        /// </summary>
        private readonly Dictionary<ClassificationDatabase, string> _cacheLocations;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalCacheService"/> class.
        /// </summary>
        /// <param name="fileDownloader">The file downloader instance.</param>
        /// <exception cref="T:System.ArgumentNullException">fileDownloader - Argument cannot be null.</exception>
        public LocalCacheService(IFileDownloader fileDownloader)
        {
            _fileDownloader = fileDownloader ?? throw new ArgumentNullException("fileDownloader");
            // Keyed by the database object itself, so lookups depend on ClassificationDatabase
            // equality; entries last only as long as this service instance.
            _cacheLocations = new Dictionary<ClassificationDatabase, string>();
        }
        
        /// <inheritdoc cref="ILocalCacheService" />
        public async Task<string> GetLocalPathLocationAsync(ClassificationDatabase db)
        {
            // Not an online resource, so return local path
            if (!db.FilePath.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                // The case-insensitive prefix check covers both http and https, and no map entry
                // is recorded for local paths.
                return db.FilePath;
            }
            
            // it's cached so return the location
            if (_cacheLocations.ContainsKey(db) && File.Exists(_cacheLocations[db]))
            {
                // The existence check means a mapped temp file deleted outside this class leads to
                // a fresh resolve rather than a dead path.
                return _cacheLocations[db];
            }
            
            // Does the file already exist in the cache? 
            string tempFile = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(db.FilePath) +
                                                          DateTime.Now.ToString("yyyyMMdd") + Path.GetExtension(db.FilePath));
            // For example, "Uniclass2015.xlsx" becomes "Uniclass2015" plus today's yyyyMMdd plus
            // ".xlsx". A copy left by an earlier run the same day is reused without downloading,
            // and a new day gets a new name.
            if (!File.Exists(tempFile))
            {
                try
                {
                    await _fileDownloader.DownloadFile(db.FilePath, tempFile).ConfigureAwait(false);
                }
                catch
                {
                    // If file is user-defined, we can't do anything
                    if (db.BuiltInType == BuiltInDatabases.Undefined)
                    {
                        // A user-defined database has no bundled fallback, so the original
                        // download error propagates.
                        throw;
                    }
                    // The fallback is stored in the map below like a download, so later calls
                    // reuse the bundled file.
                    tempFile = GetBuiltInPath(db.BuiltInType);
                }
            }
            _cacheLocations[db] = tempFile;
            return tempFile;

        }

        /// <inheritdoc cref="ILocalCacheService" />
        public void RemoveLocalCache(ClassificationDatabase db)
        {
            // Local sources never get map entries or temp copies, so there is nothing to remove.
            if (!db.FilePath.StartsWith("http", StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            if (_cacheLocations.ContainsKey(db))
            {
                _cacheLocations.Remove(db);
            }
            // Matching by base-name prefix and extension removes copies stamped with any day, not
            // only today's.
            var filesToDelete =
                Directory.GetFiles(Path.GetTempPath(), "*" + Path.GetExtension(db.FilePath))
                    .Where(x => Path.GetFileNameWithoutExtension(x).StartsWith(Path.GetFileNameWithoutExtension(db.FilePath)));
            foreach(var fileName in filesToDelete)
                File.Delete(fileName);
        }

        /// <inheritdoc cref="ILocalCacheService" />
        public bool HasCache(ClassificationDatabase db)
        {
            // Stays true after the mapped file is deleted from disk, because only the map is
            // checked.
            return _cacheLocations.ContainsKey(db);
        }
        
        /// <summary>
        /// Gets the built in path.
        /// </summary>
        /// <param name="dbType">Type of the database.</param>
        /// <returns>string.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">dbType - Unknown database type</exception>
        [Localizable(false)]
        private string GetBuiltInPath(BuiltInDatabases dbType)
        {
            string filename;
            // Undefined reaches the default branch and throws here, and from the catch block in
            // GetLocalPathLocationAsync that replaces the download error.
            switch (dbType)
            {
                case BuiltInDatabases.Uniclass2015:
                    filename = "Uniclass2015.xlsx";
                    break;
                case BuiltInDatabases.OmniClass:
                    filename = "OmniClass.xlsx";
                    break;
                case BuiltInDatabases.UniFormatMasterFormat:
                    filename = "UniFormat_MasterFormat.xlsx";
                    break;
                case BuiltInDatabases.IFC:
                    filename = "IFC.xlsx";
                    break;
                case BuiltInDatabases.UniFormat:
                    filename = "ASTM_E1557_UniFormat_II.xlsx";
                    break;
                case BuiltInDatabases.FICM:
                    filename = "FICM.xlsx";
                    break;
                default: 
                    throw new ArgumentOutOfRangeException("dbType", dbType, null);
            }
            // The path is built from the loaded assembly's folder with a backslash separator, and
            // its existence is not checked.
            return Path.GetDirectoryName(typeof(LocalCacheService).Assembly.Location) + "\\Resources\\" + filename;
        }
    }
}
