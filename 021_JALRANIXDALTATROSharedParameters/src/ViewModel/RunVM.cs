/*
 * Drives the dialog that picks the configuration to run with. A nested selector, built from the
 * public and local configuration services, reports each new choice, which is copied into the
 * selected configuration and announced for binding. Update records that configuration as recent
 * and closes with true, while close just closes with false.
 */
using System;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

public class RunVM : DialogCloser
{
    private ConfigurationBase _selectedConfig;

    public RunVM(IConfigurationService configurationServicePublic, IConfigurationService configurationServiceLocal, IRecentFileService recentFileService, DALTATROToolSettingsBase settings, IConfigInfoService infoService, string storedPath = null)
    {
        ConfigSelect = new ConfigSelectVM(SoftwareTitles.SharedParameterToolRevit, infoService, configurationServicePublic, configurationServiceLocal, recentFileService, settings, storedPath);
        
        CmdClose = new RelayCommand(parameter =>
        {
            SendDialogClose(false);
        });
        // The configuration is recorded as recent before the dialog closes with true; the null
        // throw covers an execution that bypasses the can-execute check.
        CmdUpdate = new RelayCommand(parameter =>
        {
            // Update should only be possible if a valid configuration (or default) are selected
            recentFileService.AddRecent(SelectedConfig ?? throw new InvalidOperationException("Configuration was null"));
            SendDialogClose(true);
        }, parameter => SelectedConfig != null);
        
        ConfigSelect.SelectionChange += config => SelectedConfig = config;
    }

    public ConfigSelectVM ConfigSelect { get; }

    public ConfigurationBase SelectedConfig
    {
        get => _selectedConfig;
        private set
        {
            // Equal values are ignored, so a repeated choice raises no change notification.
            if (Equals(value, _selectedConfig)) return;
            _selectedConfig = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Fills the shared title format with the short tool name.
    /// </summary>
    public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_SPTR_Short);

    public ICommand CmdUpdate { get; }

    public ICommand CmdClose { get; }
}
