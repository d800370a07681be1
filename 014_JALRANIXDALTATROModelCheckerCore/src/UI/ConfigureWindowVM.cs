/*
 * View model for the check-set configuration window. It opens a check set chosen in Wnd_Open,
 * parsing its XML from a local file or downloading it over HTTP, and publishes it through
 * SetRunState. Saving is left to SaveCheckSet subscribers. Before a set is replaced, CheckDirty
 * runs UI validation through ValidateUI and prompts about unsaved changes. Finish saves and then
 * closes through CloseWindow unless a handler cancels the close, and enabled long-running checks
 * trigger a warning that can switch them off.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using System.Runtime.ConstrainedExecution;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    public class ConfigureWindowVM : NotifyBase
    {
        #region private fields
        private CheckSet _checkSet;
        private readonly ICheckSetProviderService _checkSetService;
        private readonly IConfigurationService _configurationService;
        private readonly SettingsModelChecker _settings;
        #endregion
        #region constructor
        /// <summary>
        /// cfg may be null, meaning no check set is loaded yet. The three services are required,
        /// and a null one throws ArgumentNullException.
        /// </summary>
        public ConfigureWindowVM(CheckSet cfg, ICheckSetProviderService checkSetService, IConfigurationService configurationService, SettingsModelChecker settings)
        {
            _checkSetService = checkSetService ?? throw new ArgumentNullException(nameof(checkSetService));
            _configurationService = configurationService ?? throw new ArgumentNullException(nameof(configurationService));
            _checkSet = cfg;
            _settings = settings ?? throw new ArgumentNullException(nameof(settings));
            CmdOpen = new RelayCommand(args => Open());
            // Save and Finish stay disabled until a loaded check set reports HasRead. Cancel
            // closes without saving or asking about unsaved changes.
            CmdSave = new RelayCommand(args => Save(), args => CheckSet != null && CheckSet.HasRead);
            CmdFinish = new RelayCommand(args => Finish(), args => CheckSet?.HasRead ?? false);
            CmdCancel = new RelayCommand(args => CloseWindow?.Invoke());
        }
        #endregion
        #region properties
        public CheckSet CheckSet
        {
            get => _checkSet;
            set
            {
                // Assigning the same value raises no PropertyChanged.
                if (_checkSet == value) return;
                _checkSet = value;
                OnPropertyChanged(nameof(CheckSet));
            }
        }
        public ICommand CmdOpen { get; }
        public ICommand CmdSave { get; }
        public ICommand CmdFinish { get; }
        public ICommand CmdCancel { get; }
        public string DialogTitle => String.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_MC_Short);
        #endregion
        #region events
        /// <summary>
        /// Raised by Save and Finish. The view model writes nothing itself; it hands the check set
        /// to subscribers in the arguments.
        /// </summary>
        public event SaveDelegate SaveCheckSet;
        public event SetRunStateDelegate SetRunState;
        /// <summary>
        /// Raised by CheckDirty so the view can mark invalid input by setting HasInvalidFields.
        /// </summary>
        internal event ValidateUiInputDelegate ValidateUI;
        internal event CloseWindowDelegate CloseWindow;
        #endregion
        #region event delegates
        internal delegate void CloseWindowDelegate();
        public delegate void SaveDelegate(SaveCheckSetArguments args);
        public delegate void SetRunStateDelegate(CheckSet checkSet);
        internal delegate void ValidateUiInputDelegate(UIValidationArgs args);
        #endregion
        #region methods
        /// <summary>
        /// Runs as async void from CmdOpen, so callers cannot await it. ConfigureAwait(true) keeps
        /// the property changes and message boxes after each await on the UI thread.
        /// </summary>
        public async void Open()
        {
            // With a set already open, another is opened only if CheckDirty allows it, which may
            // prompt to save first.
            if (_checkSet != null && !CheckDirty()) return;
            var vm = new OpenVM(_checkSetService, _configurationService, CommonResources.Application_Title_MC_Short, _settings);
            var openWindow = new Wnd_Open(vm);
            try
            {
                // Any result other than true, such as cancelling or closing the window, aborts the
                // open.
                var result = openWindow.ShowDialog();
                if (result != true)
                {
                    return;
                }
            }
            catch (Exception)
            {
            }
            var db = vm.SelectedDb;
            // A selection that has already been read is used as is; otherwise its XML is loaded
            // from FilePath.
            if (db.HasRead)
            {
                CheckSet = db;
            }
            else
            {
                // Stays DateTime.MinValue for a downloaded set, since only a local file supplies a
                // write time.
                var lastChange = DateTime.MinValue;
                string xml;
                // A path that is not an existing local file is fetched through the shared
                // HttpClient. A failed download is reported and leaves the current CheckSet
                // untouched.
                if (File.Exists(vm.SelectedDb.FilePath))
                {
                    xml = await File.ReadAllTextAsync(vm.SelectedDb.FilePath).ConfigureAwait(true);
                    lastChange = new FileInfo(vm.SelectedDb.FilePath).LastWriteTime;
                }
                else
                {
                    try
                    {
                        xml = await ServiceContainer.HttpClient.GetStringAsync(db.FilePath).ConfigureAwait(true);
                    }
                    catch (Exception e)
                    {
                        AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_FailedTitle, 
                            string.Format(MCResources.Warning_DownloadPublicFailed, e.Message), AutodeskMessagebox.AutodeskMessageboxImages.Error);
                        return;
                    }
                    

                }

                var doc = new XmlDocument();
                // LoadXml is inside the try, so malformed XML is shown by the load-error handler
                // below.
                try
                {
                    doc.LoadXml(xml);
                    // The service builds the check set from the parsed document, which is then
                    // tagged with its source path.
                    CheckSet = _checkSetService.GetCheckSet(doc);
                    CheckSet.FilePath = vm.SelectedDb.FilePath;
                    // When the set carries no date of its own, the local file's last write time is
                    // used instead.
                    if (CheckSet.IsDefaultDate)
                    {
                        CheckSet.LastUpdate = lastChange;
                    }
                }
                catch (Exception ex)
                {
                    // On any parse or build failure, the message text starts with two blank lines
                    // before the error. CheckSet is then reset to null, which disables Save and
                    // Finish.
                    AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ConfigNotLoaded, "\r\n\r\n" + CommonResources.Label_Error + ": " + ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                    CheckSet = null;
                    return;
                }


            }
            // Only a set reporting HasRead is published through SetRunState and watched for
            // long-running checks being switched on.
            if (CheckSet.HasRead)
            {
                SetRunState?.Invoke(CheckSet);
                CheckSet.LongRunningCheckActivated += CheckSet_LongRunningCheckActivated;
            }
            else
            {
                AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Warning_ConfigNotLoaded, string.Empty, AutodeskMessagebox.AutodeskMessageboxImages.Error);
                CheckSet = null;
            }
        }

        /// <summary>
        /// Does nothing without a loaded check set; otherwise it passes the set to SaveCheckSet
        /// subscribers.
        /// </summary>
        private void Save()
        {
            if (_checkSet == null)
                return;

            SaveCheckSet?.Invoke(new SaveCheckSetArguments
            {
                CancelWindowClose = false,
                CheckSet = _checkSet
            });
        }

        private void Finish()
        {
            if (_checkSet == null)
                return;

            var args = new SaveCheckSetArguments
            {
                CancelWindowClose = false,
                CheckSet = _checkSet
            };

            SaveCheckSet?.Invoke(args);

            // A SaveCheckSet handler can set CancelWindowClose to keep the window open. The flag
            // is read back after the handlers return.
            if (!args.CancelWindowClose)
            {
                CloseWindow?.Invoke();
            }

        }


        /// <summary>
        /// Returns true when the current set may be replaced or dropped, and false to abort. No set
        /// gives true, and invalid UI fields give false without a prompt. With unsaved changes, Yes
        /// saves and returns true, No returns true, and Cancel or any other answer returns false.
        /// </summary>
        public bool CheckDirty()
        {
            if (_checkSet == null)
                return true;

            var args = new UIValidationArgs {HasInvalidFields = false};
            ValidateUI?.Invoke(args);

            if (args.HasInvalidFields)
                return false;

            if (_checkSet.AreAnyDirty())
            {
                var res = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Label_SaveChangesTitle, MCResources.Warning_UnsavedChanges,
                    AutodeskMessagebox.AutodeskMessageboxImages.Question,
                    new System.Collections.Generic.List<AutodeskMessagebox.AutodeskMessageboxResults> { AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No, AutodeskMessagebox.AutodeskMessageboxResults.Cancel });
                switch (res)
                {
                    case AutodeskMessagebox.AutodeskMessageboxResults.Yes:
                        Save();
                        return true;
                    case AutodeskMessagebox.AutodeskMessageboxResults.No:
                        return true;
                    case AutodeskMessagebox.AutodeskMessageboxResults.Cancel:
                        return false;
                    default:
                        return false;
                }
            }
            return true;
        }





        /// <summary>
        /// Warns that the check just enabled may run long, listing every known long-running check
        /// by title. Cancel unticks the check again, while OK keeps it enabled.
        /// </summary>
        private void CheckSet_LongRunningCheckActivated(Check activatedCheck)
        {
            if (AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Info_LongRunningCheckTitle, 
                    MCResources.Info_LongRunningCheck +
                    string.Join("\r\n", SharedData.LongRunningChecks.Select(API.Enums.GetPrebuiltTitle)) + "\r\n"+ MCResources.LongRunningChecks_DuplicateElements,
                    AutodeskMessagebox.AutodeskMessageboxImages.Warning,
                    new System.Collections.Generic.List<AutodeskMessagebox.AutodeskMessageboxResults> { AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.Cancel })
                == AutodeskMessagebox.AutodeskMessageboxResults.Cancel)
            {
                activatedCheck.IsChecked = false;
            }
        }

        #endregion
    }
}
