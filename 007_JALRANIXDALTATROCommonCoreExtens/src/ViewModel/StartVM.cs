/*
 * Combines a start-from-scratch toggle with an embedded configuration picker and exposes the
 * picker's choice as SelectedConfig. The picker is created in the constructor, and its
 * SelectionChange event keeps the two in step.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Services;

namespace JALRANIX.DALTATRO.Common.Core.ViewModel
{
    /// <summary>
    /// First wizard page: start a new configuration or pick an existing one.
    /// </summary>
    public class StartVM : NotifyBase
    {
        private bool _startFromScratch;

        public string Title { get; }
        public ConfigSelectVM ConfigSelect { get; }
        /// <summary>
        /// False when only existing configurations may be used.
        /// </summary>
        public bool CanStartFromScratch { get; }

        public bool StartFromScratch
        {
            get => _startFromScratch;
            set
            {
                // The guard avoids raising PropertyChanged when the value has not changed.
                if (_startFromScratch == value) { return; }
                _startFromScratch = value;
                OnPropertyChanged();
            }
        }

        public ConfigurationBase SelectedConfig => ConfigSelect.Selected;

        public StartVM(SoftwareTitles software, IConfigurationService configurationServicePublic, IConfigurationService configurationServiceLocal,
            IRecentFileService recentFileService, DALTATROToolSettingsBase settings, IConfigInfoService infoService, string title,
            string storedPath = null, bool existingConfigOnly = false)
        {
            Title = title;
            CanStartFromScratch = !existingConfigOnly;
            ConfigSelect = new ConfigSelectVM(software, infoService, configurationServicePublic, configurationServiceLocal, recentFileService, settings, storedPath);
            // Picking a non-null configuration switches scratch mode off, while a null pick leaves
            // it alone; SelectedConfig is re-notified either way. A preselection from storedPath
            // happens before this subscription, so it never runs this handler.
            ConfigSelect.SelectionChange += config =>
            {
                if (config != null) { StartFromScratch = false; }
                OnPropertyChanged(nameof(SelectedConfig));
            };
        }
    }
}
