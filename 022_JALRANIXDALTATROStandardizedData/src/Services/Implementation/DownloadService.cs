using System;
using System.IO;
using System.Threading.Tasks;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation
{
    /// <inheritdoc cref="IDownloadService" />
    public class DownloadService : IDownloadService
    {
        /// <summary>
        /// The local cache service
        /// </summary>
        private readonly ILocalCacheService _localCacheService;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadService"/> class.
        /// </summary>
        /// <param name="localCacheService">The local cache service.</param>
        /// <exception cref="T:System.ArgumentNullException">localCacheService - Argument cannot be null.</exception>
        public DownloadService(
            ILocalCacheService localCacheService)
        {
            _localCacheService = localCacheService ?? throw new ArgumentNullException("localCacheService");
        }
        
        /// <inheritdoc cref="IDownloadService" />
        public async Task<string> NewLocalDb(ClassificationDatabase db)
        {
            // Check that the classification is not null
            if (db == null)
            {
                throw new ArgumentNullException("db");
            }

            // oldPath may be the cached temp copy, a bundled resource, or the user's own local
            // file when FilePath is not an http address.
            string oldPath;
            try
            {
                // Get a local copy of the database
                oldPath = await _localCacheService.GetLocalPathLocationAsync(db);
            } catch (Exception e)
            {
                throw new Exception(string.Format(CMResources.Warning_SetupFailedText, e.Message));
            }
            
            // Ask user where to save the new file
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".xlsx",
                DereferenceLinks = true,
                Filter = "Excel Files (*.xlsx)|*.xlsx",
                OverwritePrompt = true,
                Title = CMResources.Naming_SaveDialogTitle
            };
            // A null result (dialog closed) counts as cancel; the cache entry and matching temp
            // files are dropped so the next call downloads afresh.
            if (!saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                _localCacheService.RemoveLocalCache(db);
                return null;
            }

            // Save the file locally
            try
            {
                // Check that the folder exists
                var folder = Path.GetDirectoryName(saveFileDialog.FileName);
                if (String.IsNullOrEmpty(folder))
                {
                    throw new InvalidOperationException(
                        string.Format(CommonResources.Error_GetDirectoryFailed, saveFileDialog.FileName));
                }
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // ..or check if the file already exists
                if (File.Exists(saveFileDialog.FileName))
                {
                    // The dialog already asked about overwriting, so an existing target is removed
                    // to let File.Copy succeed without overwrite.
                    File.Delete(saveFileDialog.FileName);
                }
                // Move the file and save the new location in the model
                File.Copy(oldPath, saveFileDialog.FileName);
                // Copy then delete acts as a move for the downloaded temp copy; a bundled resource
                // or the user's own file is left in place.
                if (oldPath != db.FilePath && oldPath.StartsWith(Path.GetTempPath(), StringComparison.OrdinalIgnoreCase))
                    File.Delete(oldPath);
                
                // FilePath is only updated after the copy and delete succeed, so a failure leaves
                // the model pointing at its old location.
                db.FilePath = saveFileDialog.FileName;
            }
            catch (Exception e)
            {
                // Any IO failure here is wrapped, and the inner exception keeps the original
                // cause.
                throw new Exception(CMResources.Warning_TemplateCopyFailed, e);
            }

            return db.FilePath;
        }
    }
}
