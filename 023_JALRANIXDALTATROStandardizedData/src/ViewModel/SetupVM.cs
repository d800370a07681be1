/*
 * Builds the list of candidate databases from the recent files and, when searching is allowed and
 * enabled in the settings, adds the published configurations in the background. A database can be
 * chosen through the file dialog, through the list, or by setting SelectedBrowse directly, and
 * each route ends in SelectedDb, which adds databases that have a file path to the recent files.
 * List items that are not yet loaded databases are opened through the database service by their
 * path.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel
{
    /// <summary>
    /// Picks a classification database: browsed from disk, or chosen from the recent and (with
    /// canSearch) the published databases. SelectedDb follows SelectedBrowse.
    /// </summary>
    public class SetupVM : NotifyBase
    {
        private readonly INotifyService _notifyService;
        private readonly IClassificationDatabaseService _dbService;
        private readonly IRecentFileService _recentFileService;

        public ObservableCollection<ConfigurationBase> Databases { get; }

        private ClassificationDatabase _selectedBrowse;
        public ClassificationDatabase SelectedBrowse
        {
            get => _selectedBrowse;
            set
            {
                if (_selectedBrowse == value) return;
                _selectedBrowse = value;
                OnPropertyChanged(nameof(SelectedBrowse));
                // Every route to a new selection ends here, because SelectedDb has a private
                // setter.
                SelectedDb = value;
            }
        }

        private ClassificationDatabase _selectedDb;
        public ClassificationDatabase SelectedDb
        {
            get => _selectedDb;
            private set
            {
                if (_selectedDb == value) return;
                _selectedDb = value;
                // Only databases with a file path are added to the recent files. Setting null
                // clears the selection and leaves the recent files as they are.
                if (value != null && !string.IsNullOrEmpty(value.FilePath))
                    _recentFileService.AddRecent(value);
                OnPropertyChanged(nameof(SelectedDb));
            }
        }

        private ConfigurationBase _selectedListItem;
        /// <summary>
        /// A recent or published database chosen from the list.
        /// </summary>
        public ConfigurationBase SelectedListItem
        {
            get => _selectedListItem;
            set
            {
                if (_selectedListItem == value) return;
                _selectedListItem = value;
                OnPropertyChanged(nameof(SelectedListItem));
                // Items that already are databases are used as they are, and other configurations
                // are loaded from their FilePath. Setting null leaves SelectedBrowse and
                // SelectedDb unchanged.
                if (value != null)
                    SelectedBrowse = value as ClassificationDatabase ?? _dbService.GetDb(value.FilePath);
            }
        }

        public ICommand CmdBrowse { get; }

        public SetupVM(string pickListPath, INotifyService notifyService, IClassificationDatabaseService dbService, DALTATROToolSettingsBase settings,
            IRecentFileService recentFileService, IConfigurationService configurationService, IDownloadService downloadService, bool canSearch = false, bool canImport = false)
        {
            _notifyService = notifyService ?? throw new ArgumentNullException(nameof(notifyService));
            _dbService = dbService ?? throw new ArgumentNullException(nameof(dbService));
            _recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
            if (downloadService == null) throw new ArgumentNullException(nameof(downloadService));
            if (settings == null) throw new ArgumentNullException(nameof(settings));
            if (configurationService == null) throw new ArgumentNullException(nameof(configurationService));

            // The recent files come first, and published entries are only appended after them.
            Databases = new ObservableCollection<ConfigurationBase>(_recentFileService.GetRecentFiles());

            CmdBrowse = new RelayCommand(_ => Browse());

            // Both flags must hold: canSearch from the caller and ShowPublicDbs from the settings.
            if (canSearch && settings.ShowPublicDbs)
                LoadPublic(configurationService);
        }

        /// <summary>
        /// This is called without await from the constructor, so the constructor returns before the
        /// published list arrives and the items appear later.
        /// </summary>
        private async void LoadPublic(IConfigurationService configurationService)
        {
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so Databases, which the
                // view binds to, is changed on the thread that made the call.
                var result = await configurationService.GetConfigs("CM").ConfigureAwait(true);
                if (result == null || result.HasError || result.ResultContent == null) return;
                // Where is evaluated lazily while items are added, so each test also sees earlier
                // additions. With recent {A} and published {A, B, B}, only one B is added.
                foreach (var db in result.ResultContent.Where(x => Databases.All(y => y.FilePath != x.FilePath)))
                    Databases.Add(db);
            }
            catch (Exception)
            {
                // The published list is optional; the recent and browsed databases still work.
            }
        }

        private void Browse()
        {
            var dialog = new OpenFileDialog
            {
                CheckFileExists = true,
                DefaultExt = ".xlsx",
                Filter = "Excel Files (*.xlsx)|*.xlsx"
            };
            // ShowDialog returns a nullable bool, and only an explicit true loads the chosen file.
            // Cancelling leaves the selection as it was.
            if (dialog.ShowDialog() == true)
                SelectedBrowse = _dbService.GetDb(dialog.FileName);
        }
    }
}
