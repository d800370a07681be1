/*
 * Drives a four-step setup dialog (start, shared parameter file, assign, summary) that builds a
 * SharedParameterConfiguration. CurrentPage chooses which child view model CurrentPageVM exposes,
 * and the Next, Back and Finish commands move it along a fixed order. Before moving forward,
 * SaveCurrentPageData pushes the current page's choices into the later pages. A chosen
 * configuration sets the file page's relative root. The file's definitions are reconciled into
 * Config.Parameters and rebuilt as Assign rows, and those rows fill the Summary.
 * ValidatePageComplete gates the commands, and only Finish closes the dialog with
 * SendDialogClose(true).
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.SharedParameters.API.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;

namespace JALRANIX.DALTATRO.SharedParameters.Core.ViewModel
{
    public class ConfigSetupVM : DialogCloser
    {
        /// <summary>
        /// Marker used as the file page's path when parameters come from a loaded configuration
        /// rather than a shared parameter file; SaveCurrentPageData compares against it to choose
        /// how Assign rows are built.
        /// </summary>
        private const string _spInternalPath = "[Internal Parameters]";

        private readonly IRecentFileService _recentFileService;
        private readonly IConfigurationRepository<SharedParameterConfiguration> _configRepository;
        private readonly ISharedParameterService _sharedParameterService;

        private readonly StartVM _startVM;
        private readonly SelectSharedParameterFileVM _sharedParametersVM;
        private readonly AssignVM _assignVM;
        private readonly SummaryVM _summaryVM;

        private enum Pages
        {
            Start,
            SharedParameters,
            Assign,
            Summary
        }
        private Pages _currentPage;
        /// <summary>
        /// Raises CurrentPageVM rather than its own name, so the view swaps to the page view model
        /// returned by the switch below.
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
                    case Pages.Assign:
                        return _assignVM;
                    case Pages.Summary:
                        return _summaryVM;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Becomes true the first time the user moves past the Start page and is not reset here;
        /// Close asks for confirmation only while it is set.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// Replaced wholesale by UpdateConfig; Assign rows are rebuilt from it only when the file
        /// page is left.
        /// </summary>
        public SharedParameterConfiguration Config { get; private set; }

        public ICommand CmdClose { get; }
        public ICommand CmdNext { get; }
        public ICommand CmdBack { get; }
        public ICommand CmdFinish { get; }
        public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_SPTR_Short);


        public ConfigSetupVM(
            SettingsSharedParameters settings,
            IConfigurationService configurationServicePublic,
            IConfigurationService configurationServiceLocal,
            IRecentFileService recentFileService,
            IConfigInfoService infoService,
            ISharedParameterService sharedParameterService,
            IConfigurationRepository<SharedParameterConfiguration> configRepository,
            IRevitParameterGroupService revitParameterGroupService,
            IBuiltInCategoryRepository builtCategoryRepository)
        {
            if (revitParameterGroupService == null) throw new ArgumentNullException(nameof(revitParameterGroupService));
            if (builtCategoryRepository == null) throw new ArgumentNullException(nameof(builtCategoryRepository));

            _recentFileService = recentFileService ?? throw new ArgumentNullException(nameof(recentFileService));
            _configRepository = configRepository ?? throw new ArgumentNullException(nameof(configRepository));
            _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));

            Config = new SharedParameterConfiguration();

            CmdClose = new RelayCommand(_ => Close());
            // Next is enabled only before Summary and only when the current page passes
            // ValidatePageComplete; Back is disabled on Start; Finish follows CanFinish.
            CmdNext = new RelayCommand(_ => Next(), _ => CurrentPage != Pages.Summary && ValidatePageComplete(CurrentPage));
            CmdBack = new RelayCommand(_ => Back(), _ => CurrentPage != Pages.Start);
            CmdFinish = new RelayCommand(_ => Finish(), _ => CanFinish());

            // pages
            _startVM = new StartVM(SoftwareTitles.SPTR, configurationServicePublic, configurationServiceLocal, _recentFileService, settings, infoService, CommonResources.Label_Setup);
            _sharedParametersVM = new SelectSharedParameterFileVM(sharedParameterService, CommonResources.Label_Setup);
            _assignVM = new AssignVM(revitParameterGroupService, builtCategoryRepository);
            _summaryVM = new SummaryVM(sharedParameterService);

            // Reacts only to the start-from-scratch flag and the selected configuration. Choosing
            // scratch resets everything. Selecting a configuration whose path differs from
            // Config.FilePath loads it, and a load error is shown while the previous Config stays
            // in place. Reselecting the same path skips the reload, so edits made since are kept.
            _startVM.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(StartVM.StartFromScratch) && e.PropertyName != nameof(StartVM.SelectedConfig)) return;
                if (_startVM.StartFromScratch)
                {
                    UpdateConfig(null);
                    return;
                }

                if (_startVM.SelectedConfig == null) return;
                if (Config.FilePath == _startVM.SelectedConfig.FilePath) return;

                try
                {
                    UpdateConfig(_startVM.SelectedConfig);
                }
                catch (Exception exception)
                {
                    AutodeskMessagebox.Show(
                        CommonResources.Application_Title_SPTR_Short,
                        string.Format(CommonResources.Error_ConfigLoadFailed, exception.Message),
                        icon: AutodeskMessagebox.AutodeskMessageboxImages.Information,
                        defaultResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok,
                        closeResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok);
                }
            };

            // Set last, after the pages exist, so the first CurrentPageVM notification returns a
            // constructed page.
            CurrentPage = Pages.Start;
        }

        private void Close()
        {
            // Unsaved-change prompt: any answer other than Yes keeps the dialog open.
            if (IsDirty)
            {
                var result = AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    CommonResources.Warning_LoseChangesTitle,
                    CommonResources.Warning_LoseChanges,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning,
                    new List<AutodeskMessagebox.AutodeskMessageboxResults>
                    {
                        AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                        AutodeskMessagebox.AutodeskMessageboxResults.No
                    },
                    defaultResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok,
                    closeResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok);

                if (result != AutodeskMessagebox.AutodeskMessageboxResults.Yes) return;
            }

            SendDialogClose(false);
        }

        /// <summary>
        /// Null means start from scratch: a fresh configuration, no selected file and no Assign
        /// rows. Otherwise the configuration is reloaded from its file through the repository; a
        /// missing path is reported and Config is left unchanged.
        /// </summary>
        private void UpdateConfig(ConfigurationBase config)
        {
            if (config == null)
            {
                Config = new SharedParameterConfiguration();
                _sharedParametersVM.SharedParameterFile = null;
                _assignVM.Parameters.Clear();
                return;
            }

            if (config.FilePath == null)
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    string.Format(CommonResources.Error_ConfigLoadFailed, "Null file path"),
                    icon: AutodeskMessagebox.AutodeskMessageboxImages.Information,
                    defaultResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok,
                    closeResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok);
                return;
            }
            Config = _configRepository.GetConfig(config.FilePath);
        }

        /// <summary>
        /// Saves the current page before moving, so the next page is populated from it; if saving
        /// throws (for example, no file chosen on the file page), the page does not change and the
        /// message is shown instead.
        /// </summary>
        private void Next()
        {
            try
            {
                SaveCurrentPageData();
                switch (CurrentPage)
                {
                    case Pages.Start:
                        CurrentPage = Pages.SharedParameters;
                        // The wizard counts as changed once the Start page has been committed.
                        IsDirty = true;
                        break;
                    case Pages.SharedParameters:
                        CurrentPage = Pages.Assign;
                        break;
                    case Pages.Assign:
                        CurrentPage = Pages.Summary;
                        break;
                    case Pages.Summary:
                        // Summary has no next page; the exception is caught below and shown like
                        // any other move failure.
                        throw new ArgumentException(string.Format(CommonResources.Error_MoveToNextPageFailed, "Summary"));
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            catch (Exception e)
            {
                AutodeskMessagebox.Show(
                    CommonResources.Application_Title_SPTR_Short,
                    CommonResources.Error_MoveToNextPageFailed_Title,
                    e.Message,
                    icon: AutodeskMessagebox.AutodeskMessageboxImages.Error,
                    defaultResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok,
                    closeResult: AutodeskMessagebox.AutodeskMessageboxResults.Ok);
            }
        }

        private void Back()
        {
            // Going back saves nothing; data already pushed to later pages is rebuilt only when
            // each page is left going forward again.
            switch (CurrentPage)
            {
                case Pages.Start:
                    // CmdBack is disabled on Start, so this case is reached only if Back is
                    // invoked directly.
                    throw new ArgumentException(string.Format(CommonResources.Error_MoveToPreviousPageFailed, "Start"));
                case Pages.SharedParameters:
                    CurrentPage = Pages.Start;
                    break;
                case Pages.Assign:
                    CurrentPage = Pages.SharedParameters;
                    break;
                case Pages.Summary:
                    CurrentPage = Pages.Assign;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void Finish()
        {
            // Commits the current page first, so finishing from Assign also fills the Summary, and
            // finishing from the file page reconciles Config.Parameters.
            SaveCurrentPageData();
            // Leaving the file page rebuilds the Assign rows; any that still need input are shown first.
            if (CurrentPage == Pages.SharedParameters && !ValidatePageComplete(Pages.Assign))
            {
                CurrentPage = Pages.Assign;
                return;
            }
            // True tells the dialog owner the configuration was accepted; Close sends false.
            SendDialogClose(true);
        }

        private bool CanFinish()
        {
            // && binds tighter than ||, so this reads: on Summary, or all three earlier pages
            // complete. Example: on the file page with a file chosen and every Assign row filled,
            // Finish is enabled without visiting Summary.
            return CurrentPage == Pages.Summary || ValidatePageComplete(
                       Pages.Start) && ValidatePageComplete(
                       Pages.SharedParameters) && ValidatePageComplete(
                       Pages.Assign);
        }

        /// <summary>
        /// Copies the choices of the page being left into the pages after it; each case assumes the
        /// page order used by Next.
        /// </summary>
        private void SaveCurrentPageData()
        {
            switch (CurrentPage)
            {
                case Pages.Start:
                    // Nothing is carried forward when starting from scratch; the file page keeps
                    // whatever file it had.
                    if (_startVM.StartFromScratch || _startVM.SelectedConfig == null) break;

                    _recentFileService.AddRecent(_startVM.SelectedConfig);
                    // A loaded configuration makes its folder the root for relative shared
                    // parameter file paths and preselects the internal marker, so its existing
                    // parameters are used unless the user picks a file.
                    _sharedParametersVM.RelativePathRoot = System.IO.Path.GetDirectoryName(_startVM.SelectedConfig.FilePath);
                    _sharedParametersVM.SharedParameterFile = new SharedParameterFileData(_spInternalPath);
                    break;

                case Pages.SharedParameters:
                    // Throwing here keeps Next on the file page; Next shows the message.
                    if (_sharedParametersVM.SharedParameterFile == null)
                        throw new InvalidOperationException(CommonResources.Error_SharedParametersNullOnNext);

                    // Internal marker: rows are built straight from the loaded Config, with stored
                    // Instance and group values shown.
                    if (_sharedParametersVM.FilePath == _spInternalPath)
                    {
                        _assignVM.Parameters.Clear();

                        foreach (ParameterSetting s in Config.Parameters)
                        {
                            _assignVM.Parameters.Add(new ParameterSettingVM(
                                s,
                                _assignVM.CategoryOptions.ToList(),
                                true,
                                _sharedParameterService.DoesDataTypeAllowGroupVariation(s.Parameter.UnitTypeEnumValue)));
                        }
                    }
                    else
                    {
                        // File chosen: Config.Parameters is reconciled with the file's definitions
                        // by Guid. Example: the config holds A and B and the file defines B and C.
                        // A is removed, B keeps its settings and is recorded in existing, and C is
                        // added as a new setting.
                        List<SharedParameterData> newDef = _sharedParametersVM.SharedParameterFile.Groups.SelectMany(x => x.Parameters).ToList();
                        List<Guid> newIds = newDef.Select(x => x.Id).ToList();

                        // ToList snapshots the matches, so removing from Config.Parameters does
                        // not alter the sequence being enumerated.
                        foreach (var p in Config.Parameters.Where(x => !newIds.Contains(x.Parameter.Id)).ToList())
                        {
                            Config.Parameters.Remove(p);
                        }
                        List<Guid> existing = new List<Guid>();
                        foreach (var parameter in newDef)
                        {
                            if (Config.Parameters.FirstOrDefault(x => x.Parameter.Id == parameter.Id) != null)
                            {
                                existing.Add(parameter.Id);
                                continue;
                            }

                            ParameterSetting newSetting = new ParameterSetting(parameter);
                            Config.Parameters.Add(newSetting);
                        }

                        _assignVM.Parameters.Clear();

                        // Rows for kept parameters show their stored values. New ones start with
                        // Instance and AlignGroups unset, so the Assign page stays incomplete
                        // until they are chosen. In the example above, B is prefilled and C is
                        // blank.
                        foreach (ParameterSetting s in Config.Parameters)
                        {
                            _assignVM.Parameters.Add(new ParameterSettingVM(
                                s,
                                _assignVM.CategoryOptions.ToList(),
                                existing.Contains(s.Parameter.Id),
                                _sharedParameterService.DoesDataTypeAllowGroupVariation(s.Parameter.UnitTypeEnumValue)));
                        }
                    }

                    // Summary shows the same file object the file page holds.
                    _summaryVM.SharedParameterFile = _sharedParametersVM.SharedParameterFile;
                    break;

                case Pages.Assign:
                    // Summary lists are cleared first, so repeated passes through Assign do not
                    // accumulate entries.
                    _summaryVM.Parameters.Clear();
                    _summaryVM.Statistics.Clear();
                    _summaryVM.Warnings.Clear();

                    _summaryVM.Statistics.Add(string.Format(SharedParametersResources.Stat_TotalParameters, _assignVM.Parameters.Count));
                    // Rows without any category are counted into a warning. For example, 2 empty
                    // rows out of 5 gives one warning carrying 2; no warning is added when the
                    // count is 0.
                    int remaining = _assignVM.Parameters.Count(x => !x.Categories.Any());
                    if (remaining > 0) _summaryVM.Warnings.Add(string.Format(SharedParametersResources.Warning_UnassignedParameters, remaining));

                    // Summary receives the underlying settings, not the row view models.
                    foreach (ParameterSettingVM p in _assignVM.Parameters)
                    {
                        _summaryVM.Parameters.Add(p.Setting);
                    }
                    break;

                case Pages.Summary:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private bool ValidatePageComplete(Pages page)
        {
            switch (page)
            {
                case Pages.Start:
                    return _startVM.StartFromScratch || _startVM.SelectedConfig != null;
                case Pages.SharedParameters:
                    // The file page needs only a non-blank path; the internal marker counts.
                    return !string.IsNullOrWhiteSpace(_sharedParametersVM.FilePath);
                case Pages.Assign:
                    // Every row needs a group, both flags chosen and at least one category; with
                    // no rows the page counts as complete.
                    return _assignVM.Parameters.All(p => p.RevitParameterGroup != null && p.Instance.HasValue && p.AlignGroups.HasValue && p.Categories.Any());
                case Pages.Summary:
                    return true;
                default:
                    throw new ArgumentOutOfRangeException(nameof(page), page, null);
            }
        }
    }
}
