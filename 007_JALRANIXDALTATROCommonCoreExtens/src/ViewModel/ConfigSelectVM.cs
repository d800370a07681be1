/*
 * Gathers configurations from three sources into bindable lists and tracks one current choice
 * among them. Recent files are copied in synchronously in the constructor, while the public and
 * local lists arrive later through an async load that raises HasPublic and HasLocal once each is
 * filled. Each of the four per-list selection setters stores its own value and then funnels into
 * Select, which overwrites the shared Selected value, re-notifies every selection property and
 * fires SelectionChange. A stored or browsed file is read through the info service and becomes the
 * browse selection.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.Common.Core.ViewModel
{
    /// <summary>
    /// Lists the recent, public and local configurations of a tool and lets the user pick one or
    /// browse for a file; the last pick is the selection.
    /// </summary>
    public class ConfigSelectVM : NotifyBase
    {
        private readonly IConfigInfoService _infoService;
        private readonly IConfigurationService _publicService;
        private readonly IConfigurationService _localService;
        private readonly DALTATROToolSettingsBase _settings;
        private ConfigurationBase _selected;
        private ConfigurationBase _selectedRecent;
        private ConfigurationBase _selectedPublic;
        private ConfigurationBase _selectedLocal;
        private ConfigurationBase _selectedBrowse;

        public event Action<ConfigurationBase> SelectionChange;

        public ObservableCollection<ConfigurationBase> RecentConfigs { get; } = new ObservableCollection<ConfigurationBase>();
        public ObservableCollection<ConfigurationBase> PublicConfigs { get; } = new ObservableCollection<ConfigurationBase>();
        public ObservableCollection<ConfigurationBase> LocalConfigs { get; } = new ObservableCollection<ConfigurationBase>();
        /// <summary>
        /// These are evaluated only when read. HasRecent needs no change notification because
        /// RecentConfigs is filled before the constructor returns.
        /// </summary>
        public bool HasRecent => RecentConfigs.Any();
        public bool HasPublic => PublicConfigs.Any();
        public bool HasLocal => LocalConfigs.Any();
        public ICommand CmdBrowse { get; }

        public ConfigurationBase Selected => _selected;
        public ConfigurationBase SelectedRecent { get => _selectedRecent; set { _selectedRecent = value; Select(value); } }
        public ConfigurationBase SelectedPublic { get => _selectedPublic; set { _selectedPublic = value; Select(value); } }
        public ConfigurationBase SelectedLocal { get => _selectedLocal; set { _selectedLocal = value; Select(value); } }
        public ConfigurationBase SelectedBrowse { get => _selectedBrowse; set { _selectedBrowse = value; Select(value); } }

        public ConfigSelectVM(SoftwareTitles software, IConfigInfoService infoService, IConfigurationService configurationServicePublic,
            IConfigurationService configurationServiceLocal, IRecentFileService recentFileService, DALTATROToolSettingsBase settings, string storedPath = null)
        {
            _infoService = infoService ?? throw new ArgumentNullException(nameof(infoService));
            _publicService = configurationServicePublic;
            _localService = configurationServiceLocal;
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            CmdBrowse = new RelayCommand(_ => Browse());

            // A null recent-file service yields an empty list rather than an exception.
            foreach (var config in recentFileService?.GetRecentFiles() ?? Enumerable.Empty<ConfigurationBase>()) { RecentConfigs.Add(config); }
            // This call is not awaited, so the constructor continues at the first await inside it.
            // The public and local lists may therefore still be empty when binding starts.
            LoadConfigs();

            if (!string.IsNullOrWhiteSpace(storedPath))
            {
                try
                {
                    // Going through the setter makes this file Selected as well. SelectionChange
                    // has no subscribers yet at this point, so no handler runs.
                    SelectedBrowse = _infoService.GetConfigurationFromFile(storedPath);
                }
                catch (Exception)
                {
                    // a stored file that is gone just leaves nothing selected
                }
            }
        }

        private async void LoadConfigs()
        {
            // Public configurations load only when the settings allow them and a service was
            // given. The local load starts only after this one has finished.
            if (_settings.ShowPublicDbs && _publicService != null)
            {
                var result = await _publicService.GetConfigs(_settings.ApplicationCode);
                // A null ResultContent adds nothing.
                foreach (var config in result.ResultContent ?? Enumerable.Empty<ConfigurationBase>()) { PublicConfigs.Add(config); }
                OnPropertyChanged(nameof(HasPublic));
            }
            if (_localService != null)
            {
                var result = await _localService.GetConfigs(_settings.ApplicationCode);
                foreach (var config in result.ResultContent ?? Enumerable.Empty<ConfigurationBase>()) { LocalConfigs.Add(config); }
                OnPropertyChanged(nameof(HasLocal));
            }
        }

        private void Browse()
        {
            var dialog = new Microsoft.Win32.OpenFileDialog { Filter = "XML (*.xml)|*.xml", CheckFileExists = true };
            // ShowDialog returns a nullable bool, and cancel or null leaves the current selection
            // untouched.
            if (dialog.ShowDialog() != true) { return; }
            try
            {
                SelectedBrowse = _infoService.GetConfigurationFromFile(dialog.FileName);
            }
            catch (Exception ex)
            {
                // On a read failure the user sees the exception text and the previous selection
                // stays in place.
                AutodeskMessagebox.Show(CommonResources.Warning_InvalidFileTitle, string.Format(CommonResources.Error_ConfigLoadFailed, ex.Message), null, AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }

        private void Select(ConfigurationBase config)
        {
            // The other per-list fields keep their old values. For example, after picking a recent
            // item and then a public one, SelectedRecent still holds the recent item while
            // Selected is the public one.
            _selected = config;
            OnPropertyChanged(nameof(Selected));
            OnPropertyChanged(nameof(SelectedRecent));
            OnPropertyChanged(nameof(SelectedPublic));
            OnPropertyChanged(nameof(SelectedLocal));
            OnPropertyChanged(nameof(SelectedBrowse));
            SelectionChange?.Invoke(config);
        }
    }
}
