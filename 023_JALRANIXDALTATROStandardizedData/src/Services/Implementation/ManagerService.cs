/*
 * Builds and caches the single ManagerVM that the manager window shows, and decides which of its
 * main tabs is selected. GetManager fills the DBs list with one ClassificationDatabaseVM per
 * built-in database from the repository. It then appends one pick-list database, restored from the
 * saved settings path when that path qualifies, or the default pick list otherwise.
 * UpdateTabSelection delegates to GetTabToSelect. That method prefers the current selection, a
 * built-in database or the Custom pick list depending on the flag, then falls back to the first
 * database and finally the first tab view item.
 */
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using System;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation
{
    public class ManagerService : IManagerService
    {
        private readonly ILocalCacheService _localCacheService;

        private readonly ISystemExtractor _systemExtractor;

        private readonly IExcelFileService _excelFileService;

        private readonly IDbRepository _repository;

        private readonly ISystemGrouper _grouper;

        private readonly INotifyService _notifyService;

        private readonly ISettingsService _settingsService;

        private readonly IClassificationDatabaseService _dbService;

        private readonly IConfigurationService _configurationService;

        private readonly IRecentFileService _recentFileService;

        private readonly IDownloadService _downloadService;

        public ManagerService(ILocalCacheService localCacheService, ISystemExtractor systemGroupExtractor,
                              IExcelFileService excelFileService, IDbRepository repository, ISystemGrouper grouper,
                              INotifyService notifyService, ISettingsService settingsService,
                              IClassificationDatabaseService dbService,
                              IRecentFileService recentFileService, IConfigurationService configurationService, IDownloadService downloadService)
        {
            // Every dependency is required, so a null argument fails here at construction instead
            // of later when a database view model first uses it.
            _localCacheService = localCacheService ?? throw new ArgumentNullException(nameof(localCacheService));
            _systemExtractor = systemGroupExtractor ?? throw new ArgumentNullException(nameof(systemGroupExtractor));
            _excelFileService = excelFileService ?? throw new ArgumentNullException(nameof(excelFileService));
            _repository = repository ?? throw new ArgumentNullException(nameof(repository));
            _grouper = grouper ?? throw new ArgumentNullException(nameof(grouper));
            _notifyService = notifyService ?? throw new ArgumentNullException(nameof(notifyService));
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
            _dbService = dbService ?? throw new ArgumentNullException(nameof(dbService));
            _recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
            _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
            _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));
        }

        /// <summary>
        /// Cached after the first GetManager call. Later calls return the same instance, so the
        /// databases are created only once per service.
        /// </summary>
        private ManagerVM _manager;
        public ManagerVM GetManager()
        {
            if (_manager != null)
                return _manager;

            _manager = new ManagerVM(_settingsService)
            {
                ShowCOBieOptions = true
            };

            // Built-in databases
            _repository.GetBuiltInDatabases().ForEach(d =>
            {
                // Built-in databases get no SetupVM. The pick list below is the one built with
                // setupVm.
                var db = new ClassificationDatabaseVM(d, _systemExtractor, _grouper, _localCacheService,
                                                      _excelFileService, _notifyService, _downloadService);
                _manager.DBs.Add(db);
            });


            // Create some setup pages
            var settings = _settingsService.GetSettings();
            // The saved pick-list path decides whether the pick list is restored or the default is
            // used. The same settings also seed SetupVM.
            var currentPicklistPath = settings.StandardizedData.CurrentPickListPath;
            var setupVm = new SetupVM(settings.StandardizedData.CurrentPickListPath, _notifyService,
                                      _dbService, settings.StandardizedData, _recentFileService,
                                      _configurationService, _downloadService);


            // Create Pick List DB from saved database
            ClassificationDatabaseVM pick_list_db = null;

            // We have an existing pick list, restore it from file.
            if (!string.IsNullOrWhiteSpace(currentPicklistPath) &&
                (currentPicklistPath.StartsWith("http", StringComparison.CurrentCultureIgnoreCase) 
                 || System.IO.File.Exists(currentPicklistPath))) // is it a local file or web url to csv picklist?
            {
                // Reached only for a non-blank path that either begins with "http" (compared
                // case-insensitively under the current culture) or names an existing local file. A
                // local path whose file has been deleted fails both tests and falls through to the
                // default pick list.
                var db = _dbService.GetDb(currentPicklistPath);
                pick_list_db =
                    new ClassificationDatabaseVM(db, _systemExtractor, _grouper, _localCacheService,
                                                 _excelFileService, _notifyService, _downloadService, setupVm);
            }

            // No existing pick list. Use default
            pick_list_db ??= ClassificationDatabaseVM.GetDefaultPickList(_systemExtractor, _grouper, _localCacheService,
                                                                           _excelFileService,
                                                                           _notifyService, _downloadService, setupVm);
            // The pick list is added after all built-in databases, so it is the last entry in DBs.
            // Tab selection finds it by its Custom type, not by its position.
            _manager.DBs.Add(pick_list_db);
            return _manager;
        }


        public void UpdateTabSelection(ManagerVM mgr, bool? isPickList)
        {
            // The assigned tab can be null when the manager has neither databases nor tab view
            // items.
            mgr.SelectedMainTab = GetTabToSelect(mgr, isPickList);
        }

        private MainTab GetTabToSelect(ManagerVM mgr, bool? isPickLists)
        {
            // With no preference, the current selection is kept. Otherwise the first database is
            // chosen, then the first MainTab in the tabs view.
            if (isPickLists == null)
            {
                return mgr.SelectedMainTab ??
                        mgr.DBs.FirstOrDefault() ??
                       mgr.MainTabsView.OfType<MainTab>().FirstOrDefault();
            }


            MainTab selector;
            // False asks for a built-in database, and true asks for the Custom pick list.
            if (isPickLists.Value == false)
            {
                // want a builtin database selection, if possible
                if (mgr.SelectedMainTab is ClassificationDatabaseVM db && db.DB.BuiltInType != JALRANIX.DALTATRO.Common.API.Enums.BuiltInDatabases.Custom)
                {
                    selector = db;
                }
                else
                {
                    selector = mgr.DBs.FirstOrDefault(x => x.DB.BuiltInType != JALRANIX.DALTATRO.Common.API.Enums.BuiltInDatabases.Custom);
                }
            }
            else
            {
                // want a pick list selection, if possible
                selector = mgr.DBs.FirstOrDefault(x => x.DB.BuiltInType == JALRANIX.DALTATRO.Common.API.Enums.BuiltInDatabases.Custom);
            }

            // Not found, default to first DB available.
            selector ??= mgr.DBs.FirstOrDefault() ??
                mgr.MainTabsView.Cast<MainTab>().FirstOrDefault();

            // Example: with DBs [Uniclass2015, Custom] and isPickLists true, the Custom entry is
            // returned. With false while the Custom tab is selected, Uniclass2015 is returned. If
            // nothing matches, the first database or first tab view item is used, and the result
            // is null only when both are empty.
            return selector;
        }

    }
}
