/*
 * Runs a four-page wizard for setting up families against an equipment data configuration.
 * CurrentPage picks which child view model CurrentPageVM exposes. Next does each page's work
 * before advancing: on leaving Start it loads and validates the configuration, on leaving Families
 * it reads the family types, and on leaving ParameterValue it builds per-type parameter settings.
 * Back only steps back a page. CurrentConfig is the shared state, set during validation and read
 * by the later pages. Finish either closes the dialog with a true result or, when starting from
 * scratch, raises StartConfigure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;
public class FamilySetupVM : DialogCloser
{
    #region Service Fields
    private readonly IFamilyTypesService _familyTypesService;
    private readonly IConfigurationRepository<EquipmentDataConfig> _configurationRepository;
    private readonly ILocalCacheService _localCacheService;
    private readonly IExcelFileService _excelFileService;
    private readonly ISystemExtractor _systemGroupExtractor;
    private readonly IRecentFileService _recentFileService;
    private readonly IDownloadService _downloadService;
    #endregion
    #region ViewModel Fields
    private readonly StartVM _startVM;
    private readonly FamilySelectVM _familiesVM;
    private readonly ValueSelectVM _valueVM;
    private readonly OtherParameterSetupVM _otherParameterVM;
    #endregion
    #region Page navigation
    private Pages _currentPage;
    /// <summary>
    /// The setter raises a change for CurrentPageVM, not for itself, because the view binds to the
    /// page view model that this value selects.
    /// </summary>
    private Pages CurrentPage
    {
        get => _currentPage;
        set
        {
            _currentPage = value;
            OnPropertyChanged(nameof(CurrentPageVM));
        }
    }
    /// <summary>
    /// Each Pages member maps to one child view model; any value not listed throws.
    /// </summary>
    public NotifyBase CurrentPageVM => CurrentPage switch
    {
        Pages.Start => _startVM,
        Pages.Families => _familiesVM,
        Pages.ParameterValue => _valueVM,
        Pages.OtherParameters => _otherParameterVM,
        _ => throw new ArgumentOutOfRangeException()
    };
    private enum Pages
    {
        Start, Families, ParameterValue, OtherParameters
    }
    #endregion
    #region Properties
    public FamilySelectVM FamilySelection => _familiesVM;
    public ValueSelectVM ValueSelection => _valueVM;
    public OtherParameterSetupVM OtherParametersSettings => _otherParameterVM;
    public EquipmentDataConfig? CurrentConfig { get; private set; }
    #endregion
    #region Commands
    public ICommand CmdClose { get; }
    public ICommand CmdConfigure { get; }
    public ICommand CmdNext { get; }
    public ICommand CmdBack { get; }
    public ICommand CmdFinish { get; }
    #endregion
    #region Constructor
    /// <summary>
    /// infoService is only handed to StartVM, so it is checked here rather than stored. The two
    /// configuration services, settings, managerService and storedPath are passed to the child view
    /// models without a check here.
    /// </summary>
    public FamilySetupVM(IFamilyTypesService familyTypesService, IConfigurationService configurationServicePublic, IConfigurationService configurationServiceLocal, IRecentFileService recentFileService,
        SettingsEquipmentData settings, IConfigurationRepository<EquipmentDataConfig> configurationRepository, ILocalCacheService localCacheService, IExcelFileService excelFileService, ISystemExtractor systemGroupExtractor,
        IConfigInfoService infoService, IDownloadService downloadService, IManagerService managerService, string? storedPath = null)
    {
        if (infoService is null)
        {
            throw new ArgumentNullException(nameof(infoService));
        }

        _familyTypesService = familyTypesService ?? throw new ArgumentNullException(nameof(familyTypesService));
        _recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
        _configurationRepository = configurationRepository ?? throw new ArgumentNullException(nameof(configurationRepository));
        _localCacheService = localCacheService ?? throw new ArgumentNullException(nameof(localCacheService));
        _excelFileService = excelFileService ?? throw new ArgumentNullException(nameof(excelFileService));
        _systemGroupExtractor = systemGroupExtractor ?? throw new ArgumentNullException(nameof(systemGroupExtractor));

        _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));

        CmdClose = new RelayCommand(parameter => Close());
        CmdConfigure = new RelayCommand(parameter => Configure());
        // Next, Back and Finish are gated by CanProceed, CanGoBack and CanFinish, which read
        // CurrentPage and the child view models.
        CmdNext = new RelayCommand(parameter => Next(), parameter => CanProceed());
        CmdBack = new RelayCommand(parameter => Back(), parameter => CanGoBack());
        CmdFinish = new RelayCommand(parameter => Finish(), parameter => CanFinish());

        _startVM = new StartVM(SoftwareTitles.EquipmentData, configurationServicePublic, configurationServiceLocal, _recentFileService, settings, infoService, EquipmentDataResources.Title_FamilySetup, storedPath, true);
        _familiesVM = new FamilySelectVM();
        _valueVM = new ValueSelectVM();
        _otherParameterVM = new OtherParameterSetupVM(managerService);

        CurrentPage = Pages.Start;
    }

    #endregion
    #region Events
    public delegate void StartConfigureDelegate();
    /// <summary>
    /// Raised through Configure, both from CmdConfigure and from Finish when the user chose to
    /// start from scratch on the Start page.
    /// </summary>
    public event StartConfigureDelegate? StartConfigure;
    #endregion
    #region Actions
    private void Close()
    {
        // A false result tells the dialog's owner the wizard was cancelled.
        SendDialogClose(false);
    }
    private void Configure()
    {
        StartConfigure?.Invoke();
    }
    /// <summary>
    /// As an async void handler, any exception thrown here is caught by the outer catch and shown,
    /// rather than reaching the caller.
    /// </summary>
    private async void Next()
    {
        try
        {
            switch (CurrentPage)
            {
                case Pages.Start:
                {
                    // CanProceed already blocks Next on Start without a selection, so this throw
                    // only covers a direct call.
                    if (_startVM.SelectedConfig is null)
                    {
                        throw new InvalidOperationException("Can not move next when no config has been selected.");
                    }

                    // The config is loaded and validated again only when the selection has
                    // changed or its last validation failed. Going back and forward with the same
                    // file reuses CurrentConfig.
                    if (CurrentConfig is null || CurrentConfig.FilePath != _startVM.SelectedConfig.FilePath)
                    {
                        try
                        {
                            await ValidateConfiguration(_startVM.SelectedConfig.FilePath).ConfigureAwait(true);
                            // The file is added to recent files only after validation succeeds.
                            _recentFileService.AddRecent(_startVM.SelectedConfig);
                        }
                        catch (Exception e)
                        {
                            _ = AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Error_ReadConfigurationFailed_Title,
                                string.Format(EquipmentDataResources.Error_ReadConfigurationFailed_Description, e.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
                            // An early return leaves the wizard on Start. The config the failed
                            // validation set is dropped, so the next Next validates it again.
                            CurrentConfig = null;
                            return;
                        }
                    }

                    CurrentPage = Pages.Families;
                    break;
                }
                case Pages.Families:
                {
                    // More than 10 families triggers a timing warning with the count. For example,
                    // 11 families shows the prompt and answering No stays on this page, while 10
                    // goes straight on.
                    if (_familiesVM.Families.Count > 10)
                    {
                        if (AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Warning_GetTypesTiming_Title,
                                string.Format(EquipmentDataResources.Warning_GetTypesTiming_Description, _familiesVM.Families.Count),
                                AutodeskMessagebox.AutodeskMessageboxImages.Warning,
                                [AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No]) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                        {
                            return;
                        }
                    }

                    Dlg_Progress progressDialog = new(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_ED_Short));

                    void GetTypesProgressChanged(double percent, string description)
                    {
                        progressDialog.UpdateProgress(percent, description);
                    }

                    // The local handler forwards the service's progress to this page's progress
                    // dialog.
                    _familyTypesService.ProgressChanged += GetTypesProgressChanged;

                    progressDialog.Show();

                    // Type reading is not awaited. It runs between Show and Close, and its
                    // failures come back in the exceptions list.
                    _familyTypesService.PopulateTypes(_familiesVM.Families, out List<Exception> exceptions);

                    progressDialog.Close();

                    if (exceptions.Any())
                    {
                        _ = AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Error_GetTypesFailed_Title,
                            string.Format(EquipmentDataResources.Error_GetTypesFailed_Description, string.Join("\\n", exceptions.Select(x => x.Message))), AutodeskMessagebox.AutodeskMessageboxImages.Error);
                        return;
                    }

                    // A fresh ClassificationSystemVM is built on each pass, so a value picked on
                    // an earlier visit is replaced. A missing config or selected system throws
                    // into the outer catch.
                    _valueVM.System = new ClassificationSystemVM(CurrentConfig?.SelectedSystem ??
                                                                 throw new InvalidOperationException("Configuration did not have a selected system"));

                    CurrentPage = Pages.ParameterValue;
                    break;
                }
                case Pages.ParameterValue:
                {
                    if (CurrentConfig is null)
                    {
                        throw new InvalidOperationException("Could not get parameter values when configuration is null");
                    }

                    // The list is rebuilt each time, so leaving ParameterValue again discards
                    // values edited on the last page.
                    _otherParameterVM.ParameterSettings.Clear();
                    foreach (var family in _familiesVM.Families)
                    {
                        // For every type of every family, one setting is made per OtherParameters
                        // entry whose GroupingKey matches the selected value's key. Two families
                        // with three types each and two matching entries give 12 settings.
                        foreach (var parameterSetting in family.Types.SelectMany(familyType => CurrentConfig.OtherParameters.Where(x => x.GroupingKey == _valueVM.System?.SelectedValue?.Key).Select(parameterSetting =>
                                     FamilyParameterSetting.GetFamilyParameterSetting(family.Name, familyType.Name, parameterSetting))))
                        {
                            // Each new setting starts from its default value.
                            parameterSetting.ParameterSetting.Value = parameterSetting.ParameterSetting.DefaultValue;
                            _otherParameterVM.ParameterSettings.Add(parameterSetting);
                        }
                    }

                    CurrentPage = Pages.OtherParameters;
                    break;
                }
                case Pages.OtherParameters:
                {
                    // OtherParameters is the last page, and CanProceed returns false there, so
                    // reaching this throw needs a direct call.
                    throw new ArgumentException(string.Format(CommonResources.Error_MoveToNextPageFailed, nameof(Pages.OtherParameters)));
                }
                default:
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }
        catch (Exception e)
        {
            // Any error from the page steps, including the missing-config and missing-system
            // checks, ends here as one message box, and the page stays where it was.
            _ = AutodeskMessagebox.Show(CommonResources.Label_Error, CommonResources.Error_MoveToNextPageFailed_Title, e.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    private void Back()
    {
        switch (CurrentPage)
        {
            //No other config to step back to
            case Pages.Start:
            {
                // CanGoBack is false on Start, so this throw is only reached by a direct call.
                throw new ArgumentException(string.Format(CommonResources.Error_MoveToPreviousPageFailed, nameof(Pages.Families)));
            }
            case Pages.Families:
            {
                CurrentPage = Pages.Start;
                break;
            }
            case Pages.ParameterValue:
            {
                CurrentPage = Pages.Families;
                break;
            }
            case Pages.OtherParameters:
            {
                CurrentPage = Pages.ParameterValue;
                break;
            }
            default:
            {
                throw new ArgumentOutOfRangeException();
            }
        }
    }

    private void Finish()
    {
        // Starting from scratch hands over to configuration through StartConfigure instead of
        // closing the dialog.
        if (CurrentPage == Pages.Start && _startVM.StartFromScratch)
        {
            Configure();
            return;
        }

        // A true result signals a completed setup to the dialog's owner.
        SendDialogClose(true);
    }
    #endregion
    #region Bool states
    public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_ED_Short);
    /// <summary>
    /// Back is allowed on every page except Start.
    /// </summary>
    private bool CanGoBack()
    {
        return CurrentPage != Pages.Start;
    }
    private bool CanProceed()
    {
        return CurrentPage switch
        {
            Pages.Start => _startVM.SelectedConfig is not null,
            Pages.Families => _familiesVM.Families.Any(),
            Pages.ParameterValue => _valueVM.System?.SelectedValue != null,
            Pages.OtherParameters => false,
            _ => throw new ArgumentOutOfRangeException()
        };
    }
    private bool CanFinish()
    {
        if (CurrentPage == Pages.Start && _startVM.StartFromScratch)
        {
            return true;
        }

        // Finish needs a selected config, at least one family and a selected classification value.
        // The OtherParameters page does not have to be visited.
        return _startVM.SelectedConfig is not null && _familiesVM.Families.Any() && (_valueVM.System?.SelectedValue != null);
    }
    /// <summary>
    /// Loads the configuration at filePath into CurrentConfig, resolves its classification database
    /// to a local path, and loads that database's system groups while a progress dialog is shown.
    /// Any failure is thrown back to Next, which reports it. The awaits resume on the captured
    /// context, so the dialog and CurrentConfig are touched from the calling thread.
    /// </summary>
    private async Task ValidateConfiguration(string filePath)
    {
        Dlg_Progress progressDialog = new(string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_ED_Short));
        progressDialog.Show();

        progressDialog.UpdateProgress(0, EquipmentDataResources.Progress_LoadingConfig);
        string localDB;
        try
        {
            // CurrentConfig is assigned before the later checks, so a failure after this point still
            // leaves the new config set, until Next drops it.
            CurrentConfig = _configurationRepository.GetConfig(filePath) ??
                            throw new InvalidOperationException(CommonResources.Error_ConfigNotFound);

            // A config without a classification database cannot supply system groups, so it is
            // rejected before the path lookup.
            if (CurrentConfig.ClassificationDatabase is null)
            {
                throw new InvalidDataException("Classification Database was null");
            }

            //Get the system groups of the classification database
            localDB = await _localCacheService.GetLocalPathLocationAsync(CurrentConfig.ClassificationDatabase).ConfigureAwait(true);
        }
        catch
        {
            // The dialog is closed before the error goes on to the caller, so it is not left open.
            progressDialog.Close();
            throw;
        }
        // The database record is built around the local file, named after its file name without
        // extension.
        var csvDatabase = new ClassificationDatabase(Path.GetFileNameWithoutExtension(localDB), string.Empty, DateTime.Now, localDB, "");
        var csvDatabaseVM = new ClassificationDatabaseVM(csvDatabase, _systemGroupExtractor, new SystemGrouper(), _localCacheService, _excelFileService,
            new NotifyService(), _downloadService);

        // The event gives step then progress, while UpdateProgress takes progress then step, so
        // the arguments are swapped here.
        void SystemProgressChanged(string step, double progress)
        {
            progressDialog.UpdateProgress(progress, step);
        }

        csvDatabaseVM.LoadProgressChanged += SystemProgressChanged;
        var exceptions = await csvDatabaseVM.LoadSystemGroups().ConfigureAwait(true);
        // Any error while loading groups fails the whole validation with one generic message. The
        // dialog is closed first.
        if (exceptions.Any())
        {
            progressDialog.Close();
            throw new InvalidDataException(EquipmentDataResources.Error_GetSystemGroupsFailed);
        }

        // Progress is set to 100 before the dialog is closed.
        progressDialog.UpdateProgress(100, CommonResources.ProgressSteps_Complete);
        progressDialog.Close();
    }
    #endregion
}
