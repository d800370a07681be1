/*
 * Drives a seven-step wizard dialog that builds or edits an equipment data configuration. The
 * steps are start, shared parameter file, subcategory parameter, classification database,
 * worksheet, other parameters and finish. One view model per page lives for the whole dialog, and
 * CurrentPageVM exposes the one matching CurrentPage. Next first saves the shown page's input into
 * CurrentConfig and into the view models of later pages, then advances; Back only moves the page.
 * Picking an existing configuration on the start page reloads it through the repository and pushes
 * its values into every page, while starting from scratch resets them. Finish saves the shown page
 * and closes the dialog with true, Close with false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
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
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure
{
    /// <summary>
    /// Dialog closing comes from DialogCloser: Close passes false and Finish passes true to
    /// SendDialogClose.
    /// </summary>
    public class ConfigureVM : DialogCloser
    {
        #region Constructor and private members

        /// <summary>
        /// Services kept after construction, used for loading worksheets, configurations, recent
        /// files and display units; the other constructor services are only handed to page view
        /// models.
        /// </summary>
        private readonly ILocalCacheService _localCacheService;
        private readonly IExcelFileService _excelFileService;
        private readonly ISystemExtractor _systemGroupExtractor;
        private readonly IConfigurationRepository<EquipmentDataConfig> _configurationRepository;
        private readonly IRecentFileService _recentFileService;
        private readonly IDisplayUnitService _displayUnitService;
        private readonly IDownloadService _downloadService;
        
        #region Page VMs

        /// <summary>
        /// Page view models are created once in the constructor, so values entered on a page
        /// survive Back and Next until UpdateConfig overwrites them.
        /// </summary>
        private readonly StartVM _startVM;
        private readonly SelectSharedParameterFileVM _sharedParametersVM;
        private readonly SubcategoryParameterSelectionVM _subcategoryVM;
        private readonly ClassificationDatabaseSelectionVM _classificationVM;
        private readonly WorksheetSelectionVM _worksheetVM;
        private readonly OtherParametersVM _otherParametersVM;
        private readonly FinishVM _finishVM;
        
        #endregion

        /// <summary>
        /// Throws ArgumentNullException when a required service is null, including services that
        /// are only passed to page view models and not stored. storedPath defaults to null and is
        /// forwarded to StartVM.
        /// </summary>
        public ConfigureVM(IConfigurationService configurationServicePublic,
            IConfigurationService configurationServiceLocal,
            IRecentFileService recentFileService,
            SettingsEquipmentData settings,
            ISharedParameterService sharedParameterService,
            ClassificationDatabaseSelectionVM classificationDatabaseVM,
            ILocalCacheService localCacheService,
            IExcelFileService excelFileService,
            ISystemExtractor systemGroupExtractor,
            IConfigurationRepository<EquipmentDataConfig> configurationRepository,
            IRevitParameterGroupService revitParameterGroupService,
            IConfigInfoService infoService,
            IDisplayUnitService displayUnitService,
            IDownloadService downloadService,
            IManagerService managerService,
            string storedPath = null)
        {
            if (configurationServiceLocal == null)
                throw new ArgumentNullException(nameof(configurationServiceLocal));
            if (settings == null)
                throw new ArgumentNullException(nameof(settings));
            if (sharedParameterService == null)
                throw new ArgumentNullException(nameof(sharedParameterService));
            if (revitParameterGroupService == null)
                throw new ArgumentNullException(nameof(revitParameterGroupService));
            
            _recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
            _localCacheService = localCacheService ?? throw new ArgumentNullException(nameof(localCacheService));
            _excelFileService = excelFileService ?? throw new ArgumentNullException(nameof(excelFileService));
            _systemGroupExtractor = systemGroupExtractor ?? throw new ArgumentNullException(nameof(systemGroupExtractor));
            _configurationRepository = configurationRepository ?? throw new ArgumentNullException(nameof(configurationRepository));
            if (infoService == null)
                throw new ArgumentNullException(nameof(infoService));
            if (managerService == null)
                throw new ArgumentNullException(nameof(managerService));
            _displayUnitService = displayUnitService ?? throw new ArgumentNullException(nameof(displayUnitService));
            _downloadService = downloadService ?? throw new ArgumentNullException(nameof(downloadService));
            
            // Starts with an empty configuration so CurrentConfig is not null before anything is
            // chosen; UpdateConfig later replaces it with a new or loaded instance, never null.
            CurrentConfig = new EquipmentDataConfig();

            CmdClose = new RelayCommand(_ => Close());
            // Can-execute checks read CurrentPage and the page view models, so button state
            // follows ValidatePageComplete.
            CmdNext = new RelayCommand(_ => Next(), _ => CanProceed());
            CmdBack = new RelayCommand(_ => Back(), _ => CanGoBack());
            CmdFinish = new RelayCommand(_ => Finish(), _ => CanFinish());

            _startVM = new StartVM(SoftwareTitles.EquipmentData, configurationServicePublic, configurationServiceLocal, _recentFileService, settings, infoService, EquipmentDataResources.Label_CreateConfiguration, storedPath);
            _sharedParametersVM = new SelectSharedParameterFileVM(sharedParameterService, EquipmentDataResources.Label_CreateConfiguration);
            _subcategoryVM = new SubcategoryParameterSelectionVM(revitParameterGroupService);
            _classificationVM = classificationDatabaseVM ?? throw new ArgumentNullException(nameof(classificationDatabaseVM));
            _worksheetVM = new WorksheetSelectionVM();
            _otherParametersVM = new OtherParametersVM(revitParameterGroupService, _displayUnitService, managerService);
            _finishVM = new FinishVM(_sharedParametersVM, _subcategoryVM, _otherParametersVM);

            // Reacts only to StartFromScratch and SelectedConfig changes. Starting from scratch
            // resets every page; choosing a configuration loads it unless its file path equals the
            // current one. Load failures are shown in a message box so they do not escape the
            // async handler.
            _startVM.PropertyChanged += async (sender, e) =>
            {
                if (e.PropertyName != nameof(StartVM.StartFromScratch) && e.PropertyName != nameof(StartVM.SelectedConfig))
                    return;

                if (_startVM.StartFromScratch)
                {
                    await UpdateConfig(null).ConfigureAwait(false);
                }
                else
                {
                    if (_startVM.SelectedConfig == null)
                        return;

                    // Example: reselecting the configuration already loaded gives equal paths, so
                    // pages keep any edits made since loading.
                    if (CurrentConfig.FilePath == _startVM.SelectedConfig.FilePath)
                        return;

                    try
                    {
                        await UpdateConfig(_startVM.SelectedConfig).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, string.Format(CommonResources.Error_ConfigLoadFailed, ex.Message));
                    }
                }
            };

            CurrentPage = Pages.Start;
        }

        /// <summary>
        /// With null, a fresh configuration replaces CurrentConfig and each page gets its defaults:
        /// KeyAndDescription with ":" as separator and no file, parameter, group, database, systems
        /// or other parameters. Otherwise the passed config only supplies its file path, and the
        /// values come from the repository's copy.
        /// </summary>
        private async Task UpdateConfig(ConfigurationBase config)
        {
            if (config == null)
            {
                CurrentConfig = new EquipmentDataConfig();
                _sharedParametersVM.SharedParameterFile = null;
                _subcategoryVM.SelectedParameter = null;
                _subcategoryVM.ApplyAsInstance = null;
                _subcategoryVM.UseType = ClassificationValueUseTypes.KeyAndDescription;
                _subcategoryVM.ConcatenationValue = ":";
                _subcategoryVM.RevitParameterGroup = null;
                _classificationVM.SetupVM.SelectedBrowse = null;
                _worksheetVM.AllSystems.Clear();
                _worksheetVM.SelectedSystem = null;
                _otherParametersVM.Parameters.Clear();
                return;
            }
            
            // InvalidOperationException is thrown when the file path is null or the repository
            // returns null; the start page handler turns it into a message box.
            CurrentConfig = _configurationRepository.GetConfig(config.FilePath ?? throw new InvalidOperationException(CommonResources.Error_ConfigNotFound)) ?? throw new InvalidOperationException(CommonResources.Error_ConfigNotFound);
            
            _sharedParametersVM.SharedParameterFile = CurrentConfig.SharedParameterFile;
            _subcategoryVM.SharedParameterFile = CurrentConfig.SharedParameterFile;
            // The saved subcategory parameter is matched by Id across all groups of the shared
            // parameter file, so the selection is the file's own parameter object; with no match
            // or no file nothing is selected.
            _subcategoryVM.SelectedParameter = CurrentConfig.SharedParameterFile?.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Id == CurrentConfig.SubcategoryParameter?.Id);
            _subcategoryVM.UseType = CurrentConfig.SubcategoryUseType;
            _subcategoryVM.ConcatenationValue = CurrentConfig.ConcatenationString;
            _subcategoryVM.RevitParameterGroup = CurrentConfig.SubcategoryGroup;
            _subcategoryVM.ApplyAsInstance = CurrentConfig.SubCategoryParameterIsInstance;
            _classificationVM.SetupVM.SelectedBrowse = CurrentConfig.ClassificationDatabase;
            
            // Worksheets have to be loaded before the saved system is selected, because
            // SetCurrentWorksheet searches AllSystems by title.
            // A database that fails to read was reported there; the rest of the configuration
            // still loads.
            if (CurrentConfig.ClassificationDatabase != null)
            {
                // Only InvalidOperationException is caught; other exceptions from the cache
                // service or the loader propagate to the caller.
                try { await PopulateWorksheets(CurrentConfig.ClassificationDatabase).ConfigureAwait(true); }
                catch (InvalidOperationException) { }
            }
            
            // A saved title missing from the loaded worksheets leaves the selection unchanged.
            if (CurrentConfig.SelectedSystem != null)
                SetCurrentWorksheet(CurrentConfig.SelectedSystem.Title);
            
            // Update DisplayUnit for parameters
            foreach (ParameterSetting parameterSetting in CurrentConfig.OtherParameters)
            {
                // Only Number_Double parameters get unit options. The saved display unit is
                // swapped for the option with the same EnumValue, so it refers to an entry of
                // UnitOptions; with no match the first option is used, or null when the service
                // returns none.
                if (parameterSetting.Parameter.ParameterType == ParameterTypes.Number_Double)
                {
                    // AddRange appends to any options the setting already holds.
                    parameterSetting.UnitOptions.AddRange(_displayUnitService.GetValidDisplayUnits(parameterSetting.Parameter.UnitTypeEnumValue));
                    parameterSetting.DisplayUnit = parameterSetting.UnitOptions.FirstOrDefault(x => x.EnumValue == parameterSetting.DisplayUnit?.EnumValue) ?? parameterSetting.UnitOptions.FirstOrDefault();
                }
                // Every saved setting is added to the page, whatever its parameter type.
                _otherParametersVM.Parameters.Add(parameterSetting);
            }
        }
        
        #endregion

        #region Public properties

        public ICommand CmdClose { get; }
        public ICommand CmdNext { get; }
        public ICommand CmdBack { get; }
        public ICommand CmdFinish { get; }

        /// <summary>
        /// Built from the shared title format and the short application title.
        /// </summary>
        public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat,
            CommonResources.Application_Title_ED_Short);
        
        #endregion

        #region Private methods
        /// <summary>
        /// Ends the dialog with false; CurrentConfig keeps whatever pages had saved so far.
        /// </summary>
        private void Close()
        {
            SendDialogClose(false);
        }

        /// <summary>
        /// async void because it runs as a command; any exception, including save failures, is
        /// caught here and shown. The page only changes after SaveCurrentPageData succeeds, so a
        /// failed save keeps the user on the same page.
        /// </summary>
        private async void Next()
        {
            try
            {
                await SaveCurrentPageData().ConfigureAwait(true);
                
                switch (CurrentPage)
                {
                    case Pages.Start:
                        CurrentPage = Pages.SharedParameters;
                        break;

                    case Pages.SharedParameters:
                        CurrentPage = Pages.Subcategory;
                        break;

                    case Pages.Subcategory:
                        CurrentPage = Pages.Classification;
                        break;

                    case Pages.Classification:
                        CurrentPage = Pages.Worksheet;
                        break;
                    
                    case Pages.Worksheet:
                        CurrentPage = Pages.OtherParameters;
                        break;

                    case Pages.OtherParameters:
                        CurrentPage = Pages.Finish;
                        break;

                    // CanProceed is false on Finish, so this case only runs if Next is reached
                    // another way; the exception ends in the message box below.
                    case Pages.Finish:
                        throw new ArgumentException(string.Format(CommonResources.Error_MoveToNextPageFailed, Pages.Finish));

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, CommonResources.Error_MoveToNextPageFailed_Title, ex.Message);
            }
        }

        /// <summary>
        /// Wraps db in a new ClassificationDatabase built from its file name without extension and
        /// the location returned by the cache service, loads its system groups through a temporary
        /// ClassificationDatabaseVM, and fills the worksheet list. Throws ArgumentNullException for
        /// a null db.
        /// </summary>
        private async Task PopulateWorksheets(ClassificationDatabase db)
        {
            if (db == null)
                throw new ArgumentNullException(nameof(db));
            
            string localLocation = await _localCacheService.GetLocalPathLocationAsync(db).ConfigureAwait(true);
            
            var vm = new ClassificationDatabaseVM(
                new ClassificationDatabase(Path.GetFileNameWithoutExtension(db.FilePath), string.Empty, DateTime.Now, localLocation, ""),
                _systemGroupExtractor,
                new SystemGrouper(),
                _localCacheService,
                _excelFileService,
                new NotifyService(),
                _downloadService);    
            
            var errors = await vm.LoadSystemGroups().ConfigureAwait(true);
            if (errors.Any())
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_ED_Short,
                    CommonResources.Error_ReadDBFailed_Title,
                    string.Format(CommonResources.Error_ReadDBFailed_Description, string.Join("\\n", errors.Select(x => x.Message))));    
                // When any error occurs, the message lists all of them and the method throws,
                // so the worksheet list keeps its previous contents.
                throw new InvalidOperationException(CommonResources.Error_ReadDBFailed_Title);
            }
            
            // populate
            _worksheetVM.AllSystems.Clear();
            // Only systems whose function is Element can be offered as worksheets.
            foreach (var systemVM in vm.SystemGroups
                         .SelectMany(x => x.ClassificationSystems)
                         .Where(x => x.System.Function == SystemFunctions.Element))
            {
                // Only the ClassificationSystem objects are kept; the temporary view model is not
                // stored.
                _worksheetVM.AllSystems.Add(systemVM.System);
            }
        }

        /// <summary>
        /// Selects the first worksheet whose Title equals systemTitle exactly; with no match the
        /// current selection stays as it was. Throws for a null title.
        /// </summary>
        private void SetCurrentWorksheet(string systemTitle)
        {
            if (systemTitle == null)
                throw new ArgumentNullException(nameof(systemTitle));
            
            ClassificationSystem system = _worksheetVM.AllSystems.FirstOrDefault(x => x.Title == systemTitle);
            if (system != null)
                _worksheetVM.SelectedSystem = system;
        }

        /// <summary>
        /// Only moves one page back; unlike Next it saves nothing, so edits on the page being left
        /// reach CurrentConfig only when Next or Finish is later used on that page.
        /// </summary>
        private void Back()
        {
            switch (CurrentPage)
            {
                // CanGoBack keeps CmdBack disabled on Start, so this case only runs if Back is
                // called directly.
                case Pages.Start:
                    throw new ArgumentException(string.Format(CommonResources.Error_MoveToPreviousPageFailed, Pages.Start));

                case Pages.SharedParameters:
                    CurrentPage = Pages.Start;
                    break;
                
                case Pages.Subcategory:
                    CurrentPage = Pages.SharedParameters;
                    break;

                case Pages.Classification:
                    CurrentPage = Pages.Subcategory;
                    break;

                case Pages.Worksheet:
                    CurrentPage = Pages.Classification;
                    break;

                case Pages.OtherParameters:
                    CurrentPage = Pages.Worksheet;
                    break;

                case Pages.Finish:
                    CurrentPage = Pages.OtherParameters;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Saves only the page currently shown; pages skipped by finishing early keep whatever
        /// CurrentConfig already holds. On a save failure the message is shown and the dialog stays
        /// open.
        /// </summary>
        private async void Finish()
        {
            try
            {
                await SaveCurrentPageData().ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_ED_Short, EquipmentDataResources.Error_SaveFinishFailed, ex.Message);
                return;
            }
            
            // Close Dialog
            SendDialogClose(true);
        }
        
        /// <summary>
        /// Wizard order; Next and Back move one step along it and CurrentPageVM maps each value to
        /// its page view model.
        /// </summary>
        private enum Pages
        {
            Start,
            SharedParameters,
            Subcategory,
            Classification,
            Worksheet,
            OtherParameters,
            Finish,
        }

        /// <summary>
        /// CurrentPage is private, so the view learns of a page change through the PropertyChanged
        /// notice for CurrentPageVM.
        /// </summary>
        private Pages CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                OnPropertyChanged(nameof(CurrentPageVM));
            }
        }
        private Pages _currentPage;

        /// <summary>
        /// Returns the same view model instance each time for a given page.
        /// </summary>
        public NotifyBase CurrentPageVM
        {
            get
            {
                switch (CurrentPage)
                {
                    case Pages.Start: 
                        return _startVM;
                    
                    case Pages.SharedParameters:
                        return _sharedParametersVM;
                    
                    case Pages.Subcategory:
                        return _subcategoryVM;

                    case Pages.Classification:
                        return _classificationVM;

                    case Pages.Worksheet:
                        return _worksheetVM;
                    
                    case Pages.OtherParameters:
                        return _otherParametersVM;

                    case Pages.Finish:
                        return _finishVM;
                    
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Replaced by UpdateConfig and filled field by field by SaveCurrentPageData.
        /// </summary>
        public EquipmentDataConfig CurrentConfig { get; private set; }

        private bool CanGoBack()
        {
            return CurrentPage != Pages.Start;
        }

        /// <summary>
        /// Only the current page's own fields are checked; later pages are not.
        /// </summary>
        private bool CanProceed()
        {
            return CurrentPage != Pages.Finish && ValidatePageComplete(CurrentPage);
        }

        /// <summary>
        /// Away from the finish page, every page from SharedParameters to OtherParameters must
        /// validate; the start page is not checked, so Finish can be enabled before later pages are
        /// visited if their view models already hold values.
        /// </summary>
        private bool CanFinish()
        {
            if (CurrentPage == Pages.Finish)
                return true;

            return ValidatePageComplete(Pages.SharedParameters) && ValidatePageComplete(Pages.Subcategory) &&
                   ValidatePageComplete(Pages.Classification) && ValidatePageComplete(Pages.Worksheet) &&
                   ValidatePageComplete(Pages.OtherParameters);
        }

        /// <summary>
        /// Copies the shown page's input into CurrentConfig and prepares later pages. A thrown
        /// exception stops Next or Finish from moving on.
        /// </summary>
        private async Task SaveCurrentPageData()
        {
            switch (CurrentPage)
            {
                case Pages.Start:
                    // Nothing is saved when starting from scratch; the reset already happened in
                    // the start page handler.
                    if (_startVM.StartFromScratch || _startVM.SelectedConfig == null)
                        break;

                    _recentFileService.AddRecent(_startVM.SelectedConfig);
                    // RelativePathRoot is set to the folder of the chosen configuration file, and
                    // only when an existing configuration was chosen.
                    _sharedParametersVM.RelativePathRoot = Path.GetDirectoryName(_startVM.SelectedConfig.FilePath);
                    break;

                case Pages.SharedParameters:
                    if (_sharedParametersVM.SharedParameterFile == null)
                        throw new InvalidOperationException(CommonResources.Error_SharedParametersNullOnNext);

                    // The subcategory page lists parameters from the file chosen here; a
                    // previously selected parameter is marked IsSelected again after the file is
                    // handed over.
                    _subcategoryVM.SharedParameterFile = _sharedParametersVM.SharedParameterFile;
                    if (_subcategoryVM.SelectedParameter != null)
                        _subcategoryVM.SelectedParameter.IsSelected = true;

                    CurrentConfig.SharedParameterFile = _sharedParametersVM.SharedParameterFile;
                    break;

                case Pages.Subcategory:
                    CurrentConfig.SubcategoryParameter = _subcategoryVM.SelectedParameter;
                    CurrentConfig.SubCategoryParameterIsInstance = _subcategoryVM.ApplyAsInstance.GetValueOrDefault();
                    CurrentConfig.SubcategoryUseType = _subcategoryVM.UseType;
                    CurrentConfig.ConcatenationString = _subcategoryVM.ConcatenationValue;
                    CurrentConfig.SubcategoryGroup = _subcategoryVM.RevitParameterGroup;
                    break;

                case Pages.Classification:
                    // Worksheets are reloaded when none are loaded or when the selected database's
                    // FilePath differs from the one in CurrentConfig. CurrentConfig takes the new
                    // database only after a successful load, since PopulateWorksheets throws on
                    // read errors.
                    if (!_worksheetVM.AllSystems.Any() || CurrentConfig.ClassificationDatabase?.FilePath != _classificationVM.SetupVM.SelectedDb.FilePath)
                        await PopulateWorksheets(_classificationVM.SetupVM.SelectedDb).ConfigureAwait(true);
                    CurrentConfig.ClassificationDatabase = _classificationVM.SetupVM.SelectedDb;
                    
                    // Reapplies the saved worksheet by title to the new list; SetCurrentWorksheet
                    // changes nothing when the title is absent.
                    if (CurrentConfig.SelectedSystem != null)
                        SetCurrentWorksheet(CurrentConfig.SelectedSystem.Title);
                    
                    break;
                
                case Pages.Worksheet:
                    if (_worksheetVM.SelectedSystem == null)
                        throw new InvalidOperationException(EquipmentDataResources.Error_SelectedSystemNullOnNext);
                    
                    // The list is rebuilt for the selected worksheet each time this page is left.
                    _otherParametersVM.Parameters.Clear();

                    // Update Parameters list
                    var levelValues = StandardizedData.API.Utility.GetLowestLevelValues(_worksheetVM.SelectedSystem.TopLevelEntries);
                    // Created once and shared by every placeholder setting added below.
                    var placeholderParameterData = SharedParameterData.GetPlaceholderParameterData();

                    levelValues.ForEach(x =>
                    {
                        string groupingDisplay;
                        
                        // The label follows the use type saved from the subcategory page. Example:
                        // key "A1", description "Pump" and separator ":" give "A1:Pump" for
                        // KeyAndDescription, "A1" for KeyOnly and "Pump" for DescriptionOnly.
                        switch (CurrentConfig.SubcategoryUseType)
                        {
                            case ClassificationValueUseTypes.KeyOnly:
                                groupingDisplay = x.Key;
                                break;
                            
                            case ClassificationValueUseTypes.DescriptionOnly:
                                groupingDisplay = x.Description;
                                break;
                            
                            case ClassificationValueUseTypes.KeyAndDescription:
                                groupingDisplay = x.Key + CurrentConfig.ConcatenationString + x.Description;
                                break;
                            
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        
                        
                        // Saved settings are matched by GroupingKey, so settings for keys still in
                        // the worksheet keep their parameters and get a refreshed label; settings
                        // for keys no longer present are not added, and leave CurrentConfig when
                        // the next page is saved.
                        var existingParameters = CurrentConfig.OtherParameters.Where(p => p.GroupingKey == x.Key).ToList();

                        if (existingParameters.Any())
                        {
                            foreach (ParameterSetting parameterSetting in existingParameters)
                            {
                                parameterSetting.GroupingDisplay = groupingDisplay;
                                _otherParametersVM.Parameters.Add(parameterSetting);
                            }
                        }
                        else
                        {
                            // An entry without saved settings gets one placeholder setting;
                            // ValidatePageComplete does not require a parameter group for it.
                            _otherParametersVM.Parameters.Add(new ParameterSetting(placeholderParameterData)
                            {
                                GroupingKey = x.Key,
                                GroupingDisplay = groupingDisplay
                            });
                        }
                    });

                    // The other parameters page uses the same shared parameter file chosen
                    // earlier.
                    _otherParametersVM.SharedParameterFile = _sharedParametersVM.SharedParameterFile;
                    CurrentConfig.SelectedSystem = _worksheetVM.SelectedSystem;
                    break;

                case Pages.OtherParameters:
                    _finishVM.ClassificationSystem = _worksheetVM.SelectedSystem;
                    // ToList stores a new list in CurrentConfig holding the same setting objects
                    // as the page.
                    CurrentConfig.OtherParameters = _otherParametersVM.Parameters.ToList();
                    break;

                case Pages.Finish:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Reads the page view models without changing them and reports whether the page has what
        /// it needs.
        /// </summary>
        private bool ValidatePageComplete(Pages page)
        {
            switch (page)
            {
                case Pages.Start:
                    return _startVM.StartFromScratch || _startVM.SelectedConfig != null;

                case Pages.SharedParameters:
                    // Completion is judged by FilePath; SaveCurrentPageData separately throws when
                    // SharedParameterFile is null.
                    return !string.IsNullOrEmpty(_sharedParametersVM.FilePath);

                case Pages.Subcategory:
                    // ApplyAsInstance is nullable, so an unanswered instance or type choice keeps
                    // the page incomplete.
                    return _subcategoryVM.SelectedParameter != null &&
                           _subcategoryVM.ApplyAsInstance != null && _subcategoryVM.RevitParameterGroup != null;

                case Pages.Classification:
                    return _classificationVM.SetupVM.SelectedDb != null;

                case Pages.Worksheet:
                    return _worksheetVM.SelectedSystem != null;

                case Pages.OtherParameters:
                    // Every non-placeholder row needs a parameter group; an empty list counts as
                    // complete.
                    return _otherParametersVM.Parameters.All(x => x.IsPlaceholder || x.RevitParameterGroup != null);

                case Pages.Finish:
                    return true;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion
    }
}
