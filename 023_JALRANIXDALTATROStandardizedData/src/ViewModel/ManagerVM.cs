/*
 * Holds the state of the classification manager: the database view models in DBs, shown as tabs
 * beside the options tab, plus the selected tab and the apply flags. Adding, removing or replacing
 * a database keeps its tab and its pick list subscription in step. A pick list request swaps the
 * database in place and saves its path through the settings service. The assign command works on
 * the value picked in the system of the selected database tab.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel
{
    /// <summary>
    /// The classification manager: one tab per database plus the options tab. Assigning a value
    /// closes the dialog in single apply mode and otherwise raises AssignRequested.
    /// </summary>
    public class ManagerVM : DialogCloser
    {
        private readonly ISettingsService _settingsService;
        /// <summary>
        /// Source of MainTabsView. It starts with only the options tab, and database tabs enter it
        /// only through the DBs handler set up in the constructor.
        /// </summary>
        private readonly ObservableCollection<MainTab> _mainTabs = new ObservableCollection<MainTab>();
        private ICollectionView _mainTabsView;

        public ObservableCollection<ClassificationDatabaseVM> DBs { get; } = new ObservableCollection<ClassificationDatabaseVM>();

        public GenericTabOptions Options { get; } = new GenericTabOptions();

        /// <summary>
        /// The default view is fetched on first read and then reused.
        /// </summary>
        public ICollectionView MainTabsView => _mainTabsView ??= CollectionViewSource.GetDefaultView(_mainTabs);

        private MainTab _selectedMainTab;
        public MainTab SelectedMainTab
        {
            get => _selectedMainTab;
            set
            {
                if (_selectedMainTab == value) return;
                _selectedMainTab = value;
                OnPropertyChanged(nameof(SelectedMainTab));
            }
        }

        /// <summary>
        /// The system shown in the selected database tab.
        /// </summary>
        public ClassificationSystemVM SelectedSystem => (SelectedMainTab as ClassificationDatabaseVM)?.SelectedGroup?.SelectedSystem;

        private bool _showCobieOptions;
        public bool ShowCOBieOptions
        {
            get => _showCobieOptions;
            set
            {
                if (_showCobieOptions == value) return;
                _showCobieOptions = value;
                OnPropertyChanged(nameof(ShowCOBieOptions));
            }
        }

        private bool _singleApplyMode;
        public bool SingleApplyMode
        {
            get => _singleApplyMode;
            set
            {
                if (_singleApplyMode == value) return;
                _singleApplyMode = value;
                OnPropertyChanged(nameof(SingleApplyMode));
            }
        }

        private bool _isProjectDocument;
        public bool IsProjectDocument
        {
            get => _isProjectDocument;
            set
            {
                if (_isProjectDocument == value) return;
                _isProjectDocument = value;
                OnPropertyChanged(nameof(IsProjectDocument));
            }
        }

        private bool _blankOnly;
        /// <summary>
        /// Only fill parameters that are still blank.
        /// </summary>
        public bool BlankOnly
        {
            get => _blankOnly;
            set
            {
                if (_blankOnly == value) return;
                _blankOnly = value;
                OnPropertyChanged(nameof(BlankOnly));
            }
        }

        /// <summary>
        /// Raised with the value to write to the selection when not in single apply mode.
        /// </summary>
        public event EventHandler<ValueEntry> AssignRequested;

        public ICommand CmdAssign { get; }

        public ManagerVM(ISettingsService settingsService)
        {
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
            _mainTabs.Add(Options);
            // A Replace change carries both OldItems and NewItems, so the old tab and its handler
            // are removed before the new ones are added. Each database in DBs thus has one tab and
            // one RequestPickListChange subscription.
            DBs.CollectionChanged += (sender, e) =>
            {
                if (e.OldItems != null)
                    foreach (ClassificationDatabaseVM db in e.OldItems)
                    {
                        db.RequestPickListChange -= OnRequestPickListChange;
                        _mainTabs.Remove(db);
                    }
                if (e.NewItems != null)
                    foreach (ClassificationDatabaseVM db in e.NewItems)
                    {
                        db.RequestPickListChange += OnRequestPickListChange;
                        // Inserting at the database's own index keeps database tabs in DBs order,
                        // ahead of the options tab that was added first. Adding two databases
                        // gives [db0, Options], then [db0, db1, Options].
                        _mainTabs.Insert(DBs.IndexOf(db), db);
                    }
            };
            // The command can run only while a value is picked. SelectedSystem reads through the
            // tab, its group and its system, so any null link disables it.
            CmdAssign = new RelayCommand(_ => Assign(), _ => SelectedSystem?.SelectedValue != null);
        }

        public void SetTabEnable(bool hasSpaces, bool hasProducts, bool hasCoBie, bool isFamily, bool isContacts, bool isSelectionChange)
        {
            // Each database tab gets the same document and selection facts and sets its own
            // enabled state from them.
            foreach (var db in DBs)
                db.SetTabEnable(hasSpaces, hasProducts, hasCoBie, isFamily, isContacts, isSelectionChange);
        }

        /// <summary>
        /// Shows or hides the options tab.
        /// </summary>
        public void SetTabEnable(bool showManage)
        {
            Options.IsVisible = showManage;
        }

        private void Assign()
        {
            var value = SelectedSystem?.SelectedValue;
            // This repeats the CanExecute test, because the command can be executed without that
            // test being queried first.
            if (value == null) return;
            // In single apply mode the dialog closes with true and no event is raised. Otherwise
            // the dialog stays open, so several values can be assigned in one session.
            if (SingleApplyMode)
                SendDialogClose(true);
            else
                AssignRequested?.Invoke(this, value);
        }

        /// <summary>
        /// Swaps the pick list tab for the newly chosen database and remembers its path.
        /// </summary>
        private void OnRequestPickListChange(object sender, ClassificationDatabaseVM newDb)
        {
            // A sender that is not in DBs is ignored, so a stale request changes neither the tabs
            // nor the settings.
            var index = DBs.IndexOf((ClassificationDatabaseVM)sender);
            if (index < 0) return;
            // Replacing by index raises a Replace change, which moves the tab and the subscription
            // to newDb at the same position.
            DBs[index] = newDb;
            SelectedMainTab = newDb;

            // The settings are read fresh, one field is changed, and the whole object is saved, so
            // the chosen file path is kept.
            var settings = _settingsService.GetSettings();
            settings.StandardizedData.CurrentPickListPath = newDb.DB.FilePath;
            _settingsService.SaveSettings(settings);
        }
    }
}
