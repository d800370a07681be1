/*
 * Backs the configurator window. It holds the check set being edited, a draft custom check, a
 * draft prebuilt check and a wizard, and turns user commands into changes on that set. Open and
 * New replace ActiveCheckSet, rebuild both drafts against it and clear the editing flags.
 * AddAdvanced and AddPrebuilt attach a draft to the active set's unused checks and raise IsEditing
 * or IsEditingPrebuilt, so a later save edits that check in place instead of adding it again.
 * Saving goes through ICheckSetProviderService and records the file with RecentManager, while
 * private helpers walk headings, sections and nested subsections depth first to find duplicates or
 * gather checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using static JALRANIX.DALTATRO.ModelChecker.API.SharedData;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using static JALRANIX.DALTATRO.ModelChecker.Core.UIUtility;
using JALRANIX.DALTATRO.ModelChecker.Core.Wizard;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Bindable properties raise PropertyChanged through NotifyBase. Setters that have an equality
    /// guard stay silent when given the same object, so reassigning an unchanged value does not
    /// refresh bound views.
    /// </summary>
    public class ConfiguratorVM : NotifyBase
    {
        /// <summary>
        /// Only RegeneratePreview replaces this snapshot, so it stays as it was after later edits
        /// until that method runs again.
        /// </summary>
        private CheckSet _preview;
        private CheckSet _activeCheckSet;
        private Check _advancedCheck;
        private WizardVM _wizardCheck;
        /// <summary>
        /// True once the draft in AdvancedCheck belongs to ActiveCheckSet. That happens when
        /// AddAdvanced has inserted it or EditCheck has loaded an existing custom check, and in
        /// either case AddAdvanced skips the insert step.
        /// </summary>
        private bool _isEditing;
        private int _selectedTab;
        private bool _showPrebuiltEdit;
        private Check _prebuiltCheck;
        /// <summary>
        /// Plays the same role as _isEditing for the draft in PrebuiltCheck: AddPrebuilt and
        /// EditCheck set it, and while it is true AddPrebuilt does not insert the check a second
        /// time.
        /// </summary>
        private bool _isEditingPrebuilt;

        /// <summary>
        /// The constructor checks these three dependencies for null. The check set service and
        /// configuration service are also handed to the open dialog.
        /// </summary>
        private readonly ICheckSetProviderService _checkSetService;
        private readonly IConfigurationService _configurationService;
        private readonly SettingsModelChecker _settings;

        /// <summary>
        /// The constructor does not assign this property, so it must be set before methods that
        /// read it, such as Save, New or the Add methods, are called.
        /// </summary>
        public CheckSet ActiveCheckSet
        {
            get { return _activeCheckSet; }
            set
            {
                if (_activeCheckSet == value) return;
                // Moves the PropertyChanged subscription from the old set to the new one, so only
                // the current set can push AllowRequired into the draft custom check.
                if (_activeCheckSet != null)
                    _activeCheckSet.PropertyChanged -= ActiveCheckSet_PropertyChanged;
                _activeCheckSet = value;
                _activeCheckSet.PropertyChanged += ActiveCheckSet_PropertyChanged;
                OnPropertyChanged(nameof(ActiveCheckSet));
                // DialogTitle shows the set's file name, so it has to be refreshed whenever the
                // set is swapped.
                OnPropertyChanged(nameof(DialogTitle));
            }
        }

        public Check AdvancedCheck
        {
            get { return _advancedCheck; }
            set
            {
                if (_advancedCheck == value) return;
                _advancedCheck = value;
                OnPropertyChanged(nameof(AdvancedCheck));
            }
        }

        public WizardVM Wizard
        {
            get { return _wizardCheck; }
            set
            {
                if (_wizardCheck == value) return;
                _wizardCheck = value;
                OnPropertyChanged(nameof(Wizard));
            }
        }

        /// <summary>
        /// Read-only to bindings; RegeneratePreview fills it from CloneCheckSet and raises the
        /// change notification.
        /// </summary>
        public CheckSet? Preview => _preview;
        /// <summary>
        /// Built once in the constructor, sorted by title. NewPrebuilt, ResetPrebuilt, Open and New
        /// look up entries here by CheckType.
        /// </summary>
        public ObservableCollection<PrebuiltCheck> PrebuiltCheckOptions { get; set; }
        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                if (_selectedTab == value) return;
                _selectedTab = value;
                OnPropertyChanged(nameof(SelectedTab));
            }
        }
        public bool IsEditing
        {
            get => _isEditing;
            private set
            {
                if (_isEditing == value) return;
                _isEditing = value;
                OnPropertyChanged(nameof(IsEditing));
                // IsNew is computed from _isEditing, so it has to be raised together with
                // IsEditing for bindings on either one to update.
                OnPropertyChanged(nameof(IsNew));
            }
        }
        public bool IsNew => !_isEditing;

        public bool IsEditingPrebuilt
        {
            get => _isEditingPrebuilt;
            set
            {
                if (_isEditingPrebuilt == value) return;
                _isEditingPrebuilt = value;
                OnPropertyChanged(nameof(IsEditingPrebuilt));
                // IsNewPrebuilt is derived, so it is raised alongside its source for the same
                // reason as IsNew.
                OnPropertyChanged(nameof(IsNewPrebuilt));
            }
        }

        public bool IsNewPrebuilt => !IsEditingPrebuilt;
        public bool ShowPrebuiltEdit
        {
            get { return _showPrebuiltEdit; }
            set
            {
                if (_showPrebuiltEdit == value) return;
                _showPrebuiltEdit = value;
                OnPropertyChanged(nameof(ShowPrebuiltEdit));
            }
        }
        /// <summary>
        /// This setter has no equality guard, so assigning the same check still raises
        /// PropertyChanged.
        /// </summary>
        public Check? PrebuiltCheck
        {
            get { return _prebuiltCheck; }
            set
            {
                _prebuiltCheck = value;
                OnPropertyChanged(nameof(PrebuiltCheck));
            }
        }
        /// <summary>
        /// Combines the formatted short configurator title with " | " and the file name without its
        /// extension, or with the unsaved-file text when FilePath is blank. For example, a FilePath
        /// ending in Site.xml adds " | Site". The suffix is left out entirely when no set is
        /// active.
        /// </summary>
        public string DialogTitle => 
            $"{string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_Configurator_Short)}" +
            $"{(ActiveCheckSet == null ? string.Empty : $" | {(string.IsNullOrWhiteSpace(ActiveCheckSet.FilePath) ? CommonResources.DefaultText_UnsavedFile : Path.GetFileNameWithoutExtension(ActiveCheckSet.FilePath))}")}";



        /// <summary>
        /// The fileDownloader parameter is accepted but not stored.
        /// </summary>
        public ConfiguratorVM(ICheckSetProviderService checkSetService, IConfigurationService configurationService, SettingsModelChecker settings, IFileDownloader? fileDownloader)
        {
            _checkSetService = checkSetService ?? throw new ArgumentNullException(nameof(checkSetService));
            _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            // Lists every CheckTypes value as a prebuilt option except Custom and any value whose
            // underlying number is 2000 or more. A value of 1999 is kept and a value of 2000 is
            // dropped.
            PrebuiltCheckOptions = new ObservableCollection<PrebuiltCheck>(
                Enum.GetValues(typeof(CheckTypes))
                    .Cast<CheckTypes>()
                    .Where(x => x != CheckTypes.Custom && (int)x < 2000)
                    .Select(x => new PrebuiltCheck(x))
                    .OrderBy(
                        x => x.CheckTitle)
            );
            // Starts with a draft custom check on a throwaway CheckSet; the draft joins a real set
            // only through AddAdvanced.
            AdvancedCheck = new Check(new CheckSet(), null);
            // Creates the first wizard and wires its Cancel and WizardComplete events to this view
            // model.
            UpdateWizard();
        }
        public void RegeneratePreview()
        {
            // Replaces the snapshot with whatever CloneCheckSet returns for the active set, then
            // notifies bindings so the preview view reloads.
            _preview = _checkSetService.CloneCheckSet(ActiveCheckSet);
            OnPropertyChanged(nameof(Preview));
        }
        public void Save()
        {
            // A set with no path, or one whose path counts as inside the template folder, is
            // routed to SaveAs. That makes the user pick a location instead of writing back to a
            // template.
            if (string.IsNullOrEmpty(ActiveCheckSet.FilePath) || API.Utility.IsPathInTemplateFolder(ActiveCheckSet.FilePath))
                SaveAs();
            else
                try
                {
                    // Passes null instead of a file name, unlike SaveAs, which passes the chosen
                    // path.
                    _checkSetService.SaveCheckSet(ActiveCheckSet, null);
                    // Records the saved set in the recent list only when the save did not throw.
                    RecentManager.AddRecent(GetConfigFromDb(ActiveCheckSet));
                }
                catch (Exception exception)
                {
                    // The failure is logged with the full exception before the user sees only its
                    // message.
                    Log.AddLine(string.Format(MCResources.Error_SaveFailed, exception), true, "Save");

                    AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                        MCResources.Label_SaveError,
                        exception.Message, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                }
        }
        /// <summary>
        /// Asks for an XML file name, seeded with the set's title. If the dialog is cancelled,
        /// nothing is written.
        /// </summary>
        public void SaveAs()
        {
            var dialog = new SaveFileDialog
            {
                AddExtension = true,
                CheckPathExists = true,
                DefaultExt = ".xml",
                Filter = MCResources.Label_DialogFilter_XmlFiles,
                OverwritePrompt = true,
                Title = CommonResources.Title_SaveLocation,
                FileName = ActiveCheckSet.Title
            };

            if (dialog.ShowDialog() != true) return;

            // Creates the target folder when it is missing. GetDirectoryName can return null for a
            // root path, and that case is turned into an InvalidOperationException.
            if (!Directory.Exists(Path.GetDirectoryName(dialog.FileName)))
                Directory.CreateDirectory(Path.GetDirectoryName(dialog.FileName) ?? throw new InvalidOperationException("The path " + dialog.FileName + " resulted in a null folder"));

            // OverwritePrompt has already made the user confirm replacing the file, so the
            // existing file is removed before the service writes the new one.
            if (File.Exists(dialog.FileName))
                File.Delete(dialog.FileName);

            try
            {
                _checkSetService.SaveCheckSet(ActiveCheckSet, dialog.FileName);
                RecentManager.AddRecent(GetConfigFromDb(ActiveCheckSet));
                // DialogTitle is raised here because saving to a new path can change the file name
                // it displays.
                OnPropertyChanged(nameof(DialogTitle));
            }
            catch (Exception exception)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                    MCResources.Label_SaveError,
                    exception.Message, AutodeskMessagebox.AutodeskMessageboxImages.Warning);
            }
        }

        /// <summary>
        /// Runs on the UI thread. Each failure along the way shows a warning and returns, leaving
        /// the current set untouched.
        /// </summary>
        public async void Open()
        {
            // Unsaved changes are offered for saving first; if CheckConfigDirty returns false, the
            // whole open is abandoned.
            if (ActiveCheckSet.Dirty)
            {
                if (!ConfiguratorShared.CheckConfigDirty(ActiveCheckSet, out bool save))
                    return;
                if (save)
                    Save();
            }

            var openDialog = new Wnd_Open_Configurator(_checkSetService, _configurationService, _settings);
            if (openDialog.ShowDialog() != true)
                return;

            // The dialog's selection may be only an entry that has not been read yet. In that case
            // its content is loaded below and parsed into a new CheckSet.
            var db = ((OpenVM)openDialog.DataContext).SelectedDb;

            if (!db.HasRead)
            {
                // Stays at DateTime.MinValue when the content is downloaded instead of read from
                // disk.
                var lastChange = DateTime.MinValue;
                string result;
                // A FilePath that exists as a local file is read from disk. Any other path is
                // treated as something HttpClient can fetch.
                if (File.Exists(((OpenVM)openDialog.DataContext).SelectedDb.FilePath))
                {
                    try
                    {
                        // ConfigureAwait(true) resumes on the captured context, so the message
                        // boxes and property changes that follow stay on the UI thread.
                        result = await File.ReadAllTextAsync(((OpenVM)openDialog.DataContext).SelectedDb.FilePath).ConfigureAwait(true);
                        // The file's last write time is captured for use as a fallback update
                        // date.
                        lastChange = new FileInfo(((OpenVM)openDialog.DataContext).SelectedDb.FilePath).LastWriteTime;
                    }
                    catch (Exception e1)
                    {
                        AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                            MCResources.Warning_ConfigNotLoaded,
                            "\r\n\r\n" + string.Format(MCResources.Label_ErrorFormat, e1.Message),
                            AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                        return;
                    }
                }
                else
                {
                    try
                    {
                        // Downloads the content as a string; a network or HTTP error lands in the
                        // catch below.
                        result = await ServiceContainer.HttpClient
                            .GetStringAsync(db.FilePath).ConfigureAwait(true);
                    }
                    catch (Exception e2)
                    {
                        AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                            CommonResources.Warning_FailedTitle,
                            string.Format(MCResources.Warning_DownloadPublicFailed, e2.Message),
                            AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                        return;
                    }
                }

                var configXml = new XmlDocument();
                try
                {
                    configXml.LoadXml(result);
                    // The service parses the XML into a fresh CheckSet that replaces the selected
                    // entry. The selected entry's FilePath is then copied onto it so later saves
                    // and the dialog title refer to the same location.
                    db = _checkSetService.GetCheckSet(configXml);
                    db.FilePath = ((OpenVM)openDialog.DataContext).SelectedDb.FilePath;
                }
                catch (Exception e3)
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                        MCResources.Warning_ConfigNotLoaded,
                        "\r\n\r\n" + string.Format(MCResources.Label_ErrorFormat, e3.Message),
                        AutodeskMessagebox.AutodeskMessageboxImages.Warning);

                    return;
                }


                // Fills in LastUpdate from the file time only when the parsed set still carries
                // the default date. After a download it gets DateTime.MinValue.
                if (db.IsDefaultDate)
                    db.LastUpdate = lastChange;
            }

            // Catches both an entry the dialog returned that was never read and a parsed set that
            // still reports it has not been read.
            if (!db.HasRead)
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                    MCResources.Warning_ConfigNotLoaded,
                    string.Empty,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning);
                return;
            }

            ActiveCheckSet = db;
            // The new draft custom check copies the opened set's AllowRequired, then Clean marks
            // it unchanged so a reset does not prompt.
            AdvancedCheck = new Check(new CheckSet { AllowRequired = db.AllowRequired }, null);
            AdvancedCheck.Clean();
            // If a prebuilt draft exists, a fresh draft of the same check type is built against
            // the newly opened set, so the old draft never points at the previous set.
            if (PrebuiltCheck != null)
            {
                var option = PrebuiltCheckOptions.First(x => x.CheckType == PrebuiltCheck.CheckType);
                var check = new Check(ActiveCheckSet, null)
                {
                    Name = option.CheckTitle,
                    CheckType = option.CheckType,
                    Description = option.CheckType.GetPrebuiltDescription()
                };

                // Only four check types get an options object. FileName also gets a default
                // failure message, and other types keep the defaults from the Check constructor.
                switch (option.CheckType)
                {
                    case CheckTypes.WarningCount:
                        check.PrebuiltOptions = new OptionsWarnings();
                        break;
                    case CheckTypes.DesignOptions:
                        check.PrebuiltOptions = new OptionsDesignOptions();
                        break;
                    case CheckTypes.Worksets:
                        check.PrebuiltOptions = new OptionsWorksets();
                        break;
                    case CheckTypes.FileName:
                        check.PrebuiltOptions = new OptionsFileName();
                        check.FailureMessage = MCResources.DefaultText_FailureMessage_FileNameMismatch;
                        break;
                }

                PrebuiltCheck = check;
                PrebuiltCheck.Clean();
            }

            // CleanAll runs after the drafts are rebuilt so the freshly opened set starts as not
            // dirty.
            db.CleanAll();
            // Both drafts are new and not part of the set, so the next Add call inserts them.
            IsEditing = false;
            IsEditingPrebuilt = false;

            RecentManager.AddRecent(GetConfigFromDb(db));
        }
        /// <summary>
        /// Starts an empty set after offering to save the current one. The drafts are reset in the
        /// same way as in Open.
        /// </summary>
        public void New()
        {
            if (!ConfiguratorShared.CheckConfigDirty(ActiveCheckSet, out var save))
                return;
            if (save)
                Save();

            // HasRead is set so the new set counts as loaded, and CleanAll clears its dirty state
            // before it becomes active.
            var db = new CheckSet { HasRead = true };
            db.CleanAll();
            ActiveCheckSet = db;
            AdvancedCheck = new Check(new CheckSet { AllowRequired = db.AllowRequired }, null);
            AdvancedCheck.Clean();
            IsEditing = false;
            IsEditingPrebuilt = false;

            if (PrebuiltCheck != null)
            {
                var option = PrebuiltCheckOptions.First(x => x.CheckType == PrebuiltCheck.CheckType);
                var check = new Check(ActiveCheckSet, null)
                {
                    Name = option.CheckTitle,
                    CheckType = option.CheckType,
                    Description = option.CheckType.GetPrebuiltDescription()
                };

                switch (option.CheckType)
                {
                    case CheckTypes.WarningCount:
                        check.PrebuiltOptions = new OptionsWarnings();
                        break;
                    case CheckTypes.DesignOptions:
                        check.PrebuiltOptions = new OptionsDesignOptions();
                        break;
                    case CheckTypes.Worksets:
                        check.PrebuiltOptions = new OptionsWorksets();
                        break;
                    case CheckTypes.FileName:
                        check.PrebuiltOptions = new OptionsFileName();
                        check.FailureMessage = MCResources.DefaultText_FailureMessage_FileNameMismatch;
                        break;
                }

                PrebuiltCheck = check;
                PrebuiltCheck.Clean();
            }
        }
        /// <summary>
        /// Returns false when the draft has no name or the user declines a duplicate name.
        /// Otherwise it returns true, inserting the draft into the active set's unused checks only
        /// when it is not already there.
        /// </summary>
        public bool AddAdvanced()
        {
            if (string.IsNullOrEmpty(AdvancedCheck.Name))
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                    MCResources.Validation_NameRequiredTitle,
                    MCResources.Validation_NameRequiredText,
                    AutodeskMessagebox.AutodeskMessageboxImages.Info);
                return false;
            }

            // When IsEditing is true, the draft is already a check of the active set and its edits
            // apply in place, so nothing is inserted.
            if (!IsEditing)
            {
                // Name matching is exact, and Yes lets a second check with the same name be added.
                if (GetCheckByName(AdvancedCheck.Name) != null)
                    if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                            MCResources.Label_DuplicateNameTitle,
                            string.Format(MCResources.Label_DuplicateNameText, AdvancedCheck.Name),
                            AutodeskMessagebox.AutodeskMessageboxImages.Question,
                            new List<AutodeskMessagebox.AutodeskMessageboxResults>
                            {
                                AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                                AutodeskMessagebox.AutodeskMessageboxResults.No
                            }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                        return false;

                // Moves the draft from its throwaway set to the active set before placing it among
                // the unused checks.
                AdvancedCheck.SetNewCheckSet(ActiveCheckSet);
                ActiveCheckSet.AddCheckToUnused(AdvancedCheck);
                AdvancedCheck.Clean();
                // From here on, further calls only validate the name and return true.
                IsEditing = true;
            }
            return true;
        }
        /// <summary>
        /// The save happens only after AddAdvanced succeeds, so a rejected name or duplicate leaves
        /// the file unchanged.
        /// </summary>
        public void SaveAdvanced()
        {
            if (AddAdvanced()) Save();
        }

        /// <summary>
        /// The save happens only after AddPrebuilt succeeds, including its options validation.
        /// </summary>
        public void SavePrebuilt()
        {
            if (AddPrebuilt()) Save();
        }
        /// <summary>
        /// Throws away the draft custom check after a confirmation shown only when it has unsaved
        /// edits. If it was already added to the set, it stays there and only stops being edited.
        /// </summary>
        public void ResetAdvanced()
        {
            if (AdvancedCheck.IsDirty)
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Label_ResetCheckTitle,
                        MCResources.Label_ResetCheckText,
                        AutodeskMessagebox.AutodeskMessageboxImages.Info,
                        new List<AutodeskMessagebox.AutodeskMessageboxResults>
                        {
                            AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                            AutodeskMessagebox.AutodeskMessageboxResults.No
                        }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                    return;
            // The replacement draft again lives on a throwaway set that copies the active set's
            // AllowRequired.
            AdvancedCheck = new Check(new CheckSet { AllowRequired = ActiveCheckSet.AllowRequired }, null);
            AdvancedCheck.Clean();
            IsEditing = false;
        }

        /// <summary>
        /// Rebuilds the prebuilt draft as a blank check of the same type, after confirming when it
        /// is dirty. If the draft was already added, that check stays in the set and the new draft
        /// is treated as not yet added.
        /// </summary>
        public void ResetPrebuilt()
        {
            if (PrebuiltCheck.IsDirty)
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Label_ResetCheckTitle,
                        MCResources.Label_ResetCheckText,
                        AutodeskMessagebox.AutodeskMessageboxImages.Info,
                        new List<AutodeskMessagebox.AutodeskMessageboxResults>
                        {
                            AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                            AutodeskMessagebox.AutodeskMessageboxResults.No
                        }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                    return;

            // First throws if the draft's type is not among the options, for example a Custom
            // check loaded through EditCheck.
            var option = PrebuiltCheckOptions.First(x => x.CheckType == PrebuiltCheck.CheckType);
            var check = new Check(ActiveCheckSet, null)
            {
                Name = option.CheckTitle,
                CheckType = option.CheckType,
                Description = option.CheckType.GetPrebuiltDescription()
            };

            switch (option.CheckType)
            {
                case CheckTypes.WarningCount:
                    check.PrebuiltOptions = new OptionsWarnings();
                    break;
                case CheckTypes.DesignOptions:
                    check.PrebuiltOptions = new OptionsDesignOptions();
                    break;
                case CheckTypes.Worksets:
                    check.PrebuiltOptions = new OptionsWorksets();
                    break;
                case CheckTypes.FileName:
                    check.PrebuiltOptions = new OptionsFileName();
                    check.FailureMessage = MCResources.DefaultText_FailureMessage_FileNameMismatch;
                    break;
            }

            PrebuiltCheck = check;
            PrebuiltCheck.Clean();

            IsEditingPrebuilt = false;
        }
        /// <summary>
        /// Behaves like ResetAdvanced but asks a create-and-reset question; the rebuilt draft and
        /// flags are the same.
        /// </summary>
        public void NewAdvanced()
        {
            if (AdvancedCheck.IsDirty)
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Label_CreateCheckAndResetTitle,
                        MCResources.Label_CreateCheckAndResetText,
                        AutodeskMessagebox.AutodeskMessageboxImages.Info,
                        new List<AutodeskMessagebox.AutodeskMessageboxResults>
                        {
                            AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                            AutodeskMessagebox.AutodeskMessageboxResults.No
                        }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                    return;
            AdvancedCheck = new Check(new CheckSet { AllowRequired = ActiveCheckSet.AllowRequired }, null);
            AdvancedCheck.Clean();
            IsEditing = false;
        }
        /// <summary>
        /// Moves every check in the section and all nested subsections to the unused checks.
        /// </summary>
        public void MoveSectionChecksToUnused(Section section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            // The helper returns a separate list, so whatever AddCheckToUnused does to the
            // section's own collections does not disturb this loop.
            var checks = GetAllChecksForSection(section);
            foreach (var check in checks) ActiveCheckSet.AddCheckToUnused(check);
        }
        /// <summary>
        /// Does the same for every section under the heading.
        /// </summary>
        public void MoveHeadingChecksToUnused(Heading heading)
        {
            if (heading == null) throw new ArgumentNullException(nameof(heading));
            var checks = GetAllChecksForHeading(heading);
            foreach (var check in checks) ActiveCheckSet.AddCheckToUnused(check);
        }
        /// <summary>
        /// Custom checks go to the advanced editor and all other types to the prebuilt editor. The
        /// check object itself becomes the draft, so edits change the set directly.
        /// </summary>
        public void EditCheck(Check check)
        {
            if (check == null) throw new ArgumentNullException(nameof(check));

            if (check.CheckType == CheckTypes.Custom)
            {
                AdvancedCheck = check;
                IsEditing = true;
                // Tab indices are fixed here: 1 for custom checks and 3 for prebuilt ones.
                SelectedTab = 1;
            }
            else
            {
                SelectedTab = 3;

                PrebuiltCheck = check;
                ShowPrebuiltEdit = true;
                IsEditingPrebuilt = true;
            }
        }

        /// <summary>
        /// Starts a new prebuilt draft for the chosen type. If the set already holds a check of
        /// that type, the user is asked first, and Yes allows a second one.
        /// </summary>
        public void NewPrebuilt(PrebuiltCheck option)
        {
            if (option == null) throw new ArgumentNullException(nameof(option));
            if (GetCheckByType(option.CheckType) != null)
                if (AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Warning_DuplicateCheckTitle,
                        string.Format(MCResources.Warning_DuplicateCheck_Text, option.CheckTitle),
                        AutodeskMessagebox.AutodeskMessageboxImages.Question,
                        new List<AutodeskMessagebox.AutodeskMessageboxResults>
                        {
                            AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                            AutodeskMessagebox.AutodeskMessageboxResults.No
                        }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                    return;

            var check = new Check(ActiveCheckSet, null)
            {
                Name = option.CheckTitle,
                CheckType = option.CheckType,
                Description = option.CheckType.GetPrebuiltDescription()
            };
            // Chooses the same options object per type as Open, New and ResetPrebuilt.
            switch (option.CheckType)
            {
                case CheckTypes.WarningCount:
                    check.PrebuiltOptions = new OptionsWarnings();
                    break;
                case CheckTypes.DesignOptions:
                    check.PrebuiltOptions = new OptionsDesignOptions();
                    break;
                case CheckTypes.Worksets:
                    check.PrebuiltOptions = new OptionsWorksets();
                    break;
                case CheckTypes.FileName:
                    check.PrebuiltOptions = new OptionsFileName();
                    check.FailureMessage = MCResources.DefaultText_FailureMessage_FileNameMismatch;
                    break;
            }

            PrebuiltCheck = check;
            ShowPrebuiltEdit = true;
            // The draft is not part of the set yet, so AddPrebuilt will insert it.
            IsEditingPrebuilt = false;
        }

        /// <summary>
        /// Follows the same rules as AddAdvanced, plus a call to ValidatePrebuilt before the
        /// duplicate check. Drafts without an options object skip that validation.
        /// </summary>
        public bool AddPrebuilt()
        {
            if (string.IsNullOrEmpty(PrebuiltCheck.Name))
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                    MCResources.Validation_NameRequiredTitle,
                    MCResources.Validation_NameRequiredText,
                    AutodeskMessagebox.AutodeskMessageboxImages.Info);
                return false;
            }

            if (PrebuiltCheck.PrebuiltOptions != null && !ValidatePrebuilt(PrebuiltCheck.PrebuiltOptions))
                return false;

            // Only a draft not yet in the set is checked for duplicate names and inserted; an
            // edited check is left where it is.
            if (!IsEditingPrebuilt)
            {
                if (GetCheckByName(PrebuiltCheck.Name) != null)
                    if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                            MCResources.Label_DuplicateNameTitle,
                            string.Format(MCResources.Label_DuplicateNameText, PrebuiltCheck.Name),
                            AutodeskMessagebox.AutodeskMessageboxImages.Question,
                            new List<AutodeskMessagebox.AutodeskMessageboxResults>
                            {
                                AutodeskMessagebox.AutodeskMessageboxResults.Yes,
                                AutodeskMessagebox.AutodeskMessageboxResults.No
                            }) == AutodeskMessagebox.AutodeskMessageboxResults.No)
                        return false;

                PrebuiltCheck.SetNewCheckSet(ActiveCheckSet);
                ActiveCheckSet.AddCheckToUnused(PrebuiltCheck);
                PrebuiltCheck.Clean();
                IsEditingPrebuilt = true;
            }
            return true;

        }

        #region Wizard
        /// <summary>
        /// A finished wizard check goes straight into the active set's unused checks. The same
        /// wizard instance then restarts for the next check.
        /// </summary>
        private void Wizard_WizardComplete(WizardVM sender, Check constructedCheck)
        {
            ActiveCheckSet.AddCheckToUnused(constructedCheck);
            sender.StartOver();
        }

        /// <summary>
        /// On cancel the wizard is replaced by a fresh instance instead of being restarted.
        /// </summary>
        private void Wizard_Cancel(WizardVM sender)
        {
            UpdateWizard();
        }

        /// <summary>
        /// Unhooks the old wizard's events before creating the new one, so the discarded instance
        /// no longer reaches this view model.
        /// </summary>
        private void UpdateWizard()
        {
            if (Wizard != null)
            {
                Wizard.Cancel -= Wizard_Cancel;
                Wizard.WizardComplete -= Wizard_WizardComplete;
            }
            Wizard = new WizardVM();
            Wizard.Cancel += Wizard_Cancel;
            Wizard.WizardComplete += Wizard_WizardComplete;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Searches headings in order, then their sections depth first, and returns the first check
        /// whose name equals the given one exactly, or null when none matches.
        /// </summary>
        private Check? GetCheckByName(string name)
        {
            foreach (var heading in ActiveCheckSet.Headings)
            {
                foreach (var section in heading.Sections)
                {
                    var check = GetCheckFromSection(section, name);
                    if (check != null) return check;
                }
            }
            return null;
        }
        /// <summary>
        /// A section's own checks are searched before its subsections, and each subsection is
        /// searched completely before the next one.
        /// </summary>
        private Check? GetCheckFromSection(Section section, string name)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var check = section.Checks.FirstOrDefault(x => x.Name == name);

            if (check != null) return check;

            foreach (var childSection in section.SubSections)
            {
                check = GetCheckFromSection(childSection, name);
                if (check != null) return check;
            }

            return null;
        }

        /// <summary>
        /// Returns the first check of the given type, searched in the same depth-first order as
        /// GetCheckByName.
        /// </summary>
        private Check? GetCheckByType(CheckTypes checkType)
        {
            foreach (var heading in ActiveCheckSet.Headings)
            {
                foreach (var section in heading.Sections)
                {
                    var check = GetCheckFromSectionByType(section, checkType);
                    if (check != null) return check;
                }
            }
            return null;
        }
        private Check? GetCheckFromSectionByType(Section section, CheckTypes checkType)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var check = section.Checks.FirstOrDefault(x => x.CheckType == checkType);

            if (check != null) return check;

            foreach (var childSection in section.SubSections)
            {
                check = GetCheckFromSectionByType(childSection, checkType);
                if (check != null) return check;
            }

            return null;
        }
        /// <summary>
        /// Gathers the checks of every section under the heading, in section order, into a new
        /// list.
        /// </summary>
        private List<Check> GetAllChecksForHeading(Heading heading)
        {
            if (heading == null) throw new ArgumentNullException(nameof(heading));

            var checks = new List<Check>();

            foreach (var section in heading.Sections)
            {
                var subChecks = GetAllChecksForSection(section);

                if (subChecks.Any())
                    checks.AddRange(subChecks);
            }

            return checks;
        }
        /// <summary>
        /// Builds the list in pre-order. For a section A holding a1 and a2 with a subsection B
        /// holding b1, the result is a1, a2, b1.
        /// </summary>
        private List<Check> GetAllChecksForSection(Section section)
        {
            if (section == null) throw new ArgumentNullException(nameof(section));
            var checks = new List<Check>(section.Checks);

            foreach (var childSection in section.SubSections)
            {
                var subChecks = GetAllChecksForSection(childSection);

                if (subChecks.Any())
                    checks.AddRange(subChecks);
            }

            return checks;
        }
        /// <summary>
        /// Only file-name options are checked: the pattern must not be blank and must compile as a
        /// regular expression. Every other options type passes.
        /// </summary>
        private bool ValidatePrebuilt(IPrebuiltOptions options)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (options is OptionsFileName filenameOptions)
            {
                if (string.IsNullOrWhiteSpace(filenameOptions.FileNamePattern))
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Validation_FileNamePatternTitle,
                        MCResources.Validation_FileNamePatternText,
                        AutodeskMessagebox.AutodeskMessageboxImages.Info);
                    return false;
                }

                try
                {
                    // Matching against an empty string just forces the pattern to be parsed. A
                    // malformed pattern throws, and the exception message is appended to the
                    // warning.
                    Regex.Match(string.Empty, filenameOptions.FileNamePattern.Trim());
                }
                catch (Exception ex)
                {
                    AutodeskMessagebox.Show(CommonResources.Application_Title_Configurator_Short,
                        MCResources.Validation_FileNamePatternInvalidTitle,
                        MCResources.Validation_FileNamePatternInvalidText + ex.Message,
                        AutodeskMessagebox.AutodeskMessageboxImages.Info);
                    return false;
                }

                return true;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// The draft custom check sits on its own CheckSet, so an AllowRequired change on the
        /// active set is copied to it here. Other property changes are ignored.
        /// </summary>
        private void ActiveCheckSet_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(CheckSet.AllowRequired) || AdvancedCheck?.CheckSet == null) return;
            AdvancedCheck.CheckSet.AllowRequired = ActiveCheckSet.AllowRequired;
        }
    }
}
