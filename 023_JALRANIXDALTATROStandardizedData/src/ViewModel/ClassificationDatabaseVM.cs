/*
 * Loads one classification database into a tab and drives the tab's state. LoadSystemGroups asks
 * the local cache service for a file path, reads that Excel file, extracts classification systems
 * from it and groups them into SystemGroups, which Tabs presents through a collection view.
 * SetTabEnable stores the tab flags and the category names are kept as well, so each load puts
 * back the same enablement, selection and category filters. The commands wrap async void handlers
 * that report failures through the notify service. Choosing another picklist runs Browse, then
 * Setup.SelectedDb updating _newDb, then CompleteSelection building a new view model and raising
 * RequestPickListChange.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Data;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using CMResources = JALRANIX.DALTATRO.StandardizedData.API.Localization.CMResources;
using Utility = JALRANIX.DALTATRO.StandardizedData.API.Utility;

namespace JALRANIX.DALTATRO.StandardizedData.Core.ViewModel
{
    /// <summary>
    /// Derives from MainTab and overrides its visibility, tab name and icon members with values
    /// taken from DB.
    /// </summary>
    public class ClassificationDatabaseVM : MainTab
    {
        /// <summary>
        /// Raised from UpdateProgress with the same step text and progress value that go to the
        /// bound properties.
        /// </summary>
        public delegate void LoadProgressChangedDelegate( string step, double progress );

        public event LoadProgressChangedDelegate LoadProgressChanged;

        private bool _visible = true;
        public ClassificationDatabase DB { get; }
        private bool _hasSpaces;
        private bool _hasProducts;
        private bool _hasCobie;
        private bool _isFamily;
        private bool _isContacts;
        /// <summary>
        /// Last list given to SetCategoryFilter(List&lt;string&gt;). LoadSystemGroups applies it
        /// again to every system so that a reload keeps the chosen category.
        /// </summary>
        private List<string> _selectedCategoryNames;

        private bool _loading;

        private bool _loaded;

        private double _progress;
        private string _progressStep;

        private SystemGroup _selectedGroup;

        public bool IsLoaded
        {
            get => _loaded;
            set
            {
                if (_loaded == value) { return; }
                _loaded = value;
                // ShowLoadMessage is computed from IsLoaded, so it must be raised here as well.
                OnPropertyChanged(nameof(IsLoaded));
                OnPropertyChanged(nameof(ShowLoadMessage));
            }
        }

        public bool Loading
        {
            get => _loading;
            set
            {
                if (_loading == value) { return; }
                _loading = value;
                OnPropertyChanged(nameof(Loading));
                OnPropertyChanged(nameof(ShowLoadMessage));
            }
        }

        /// <summary>
        /// True only while nothing is loaded, no load is running and DB has a file path. The
        /// placeholder from GetDefaultPickList has an empty path, so it never shows the message.
        /// </summary>
        public bool ShowLoadMessage => !IsLoaded && !Loading && !IsDefault;

        public double LoadingProgress
        {
            get => _progress;
            set
            {
                // Changes smaller than 0.1 are dropped and _progress keeps its old value. Going
                // from 10.0 to 10.05 raises nothing, while going from 10.0 to 10.2 stores the
                // value and notifies.
                if (Math.Abs(_progress - value) < 0.1) { return; }
                _progress = value;
                OnPropertyChanged(nameof(LoadingProgress));
            }
        }

        public string ProgressStep
        {
            get => _progressStep;
            set
            {
                if (_progressStep == value) { return; }
                _progressStep = value;
                OnPropertyChanged(nameof(ProgressStep));
            }
        }

        public ObservableCollection<SystemGroup> SystemGroups { get; }

        public SystemGroup SelectedGroup
        {
            get => _selectedGroup;
            set
            {
                if( _selectedGroup == value ) { return; }
                _selectedGroup = value;
                OnPropertyChanged( nameof( SelectedGroup ) );
            }
        }

        /// <summary>
        /// The view source wraps SystemGroups itself, so each Clear and Add in LoadSystemGroups
        /// shows up in Tabs.
        /// </summary>
        private readonly CollectionViewSource _tabsSource;
        public ICollectionView Tabs => _tabsSource.View;

        public ObservableCollection<string> AppliedValues { get; }
        public ObservableCollection<string> UnappliedValues { get; }

        /// <summary>
        /// HasApplied, HasUnapplied and HasCrossmappingResults are computed values. Their change
        /// notifications come from the CollectionChanged handlers set up in the constructor.
        /// </summary>
        public bool HasApplied => AppliedValues.Any();
        public bool HasUnapplied => UnappliedValues.Any();
        public bool HasCrossmappingResults => HasUnapplied || HasApplied;

        private bool _showApply;

        public bool ShowApply
        {
            get => _showApply;
            set
            {
                if (_showApply == value) { return; }
                _showApply = value;
                OnPropertyChanged(nameof(ShowApply));
            }
        }

        public override bool IsVisible
        {
            get => _visible;
            set
            {
                if(_visible == value) { return; }
                _visible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// True for a null or empty FilePath, as with the placeholder picklist.
        /// </summary>
        public bool IsDefault => string.IsNullOrEmpty(DB.FilePath);

        public override string TabName
        {
            get
            {
                // Built-in databases show their own title. A user picklist shows the generic
                // picklist label.
                if (DB.BuiltInType != BuiltInDatabases.None) { return DB.Title; }
                return CMResources.Label_Picklist;
            }
        }

        public override Uri ActiveIcon => Utility.GetImagePath(IconTypes.Active, DB.BuiltInType);

        public override Uri InactiveIcon => Utility.GetImagePath(IconTypes.Inactive, DB.BuiltInType);

        public override Uri DisabledIcon => Utility.GetImagePath(IconTypes.Disabled, DB.BuiltInType);

        public SetupVM Setup { get; }

        private bool _showBrowse;

        public bool ShowBrowse
        {
            get => _showBrowse;
            set
            {
                if (_showBrowse == value) { return; }
                _showBrowse = value;
                OnPropertyChanged(nameof(ShowBrowse));
            }
        }

        public ICommand CmdLoad { get; }
        public ICommand CmdBrowse { get; }
        public ICommand CmdSelectPickList { get; }
        public ICommand CmdCancelPickList { get; }
        public ICommand CmdReload { get; }
        public ICommand CmdDownload { get; }

        /// <summary>
        /// Browsing needs a user (non built-in) database and a SetupVM. Without one there is
        /// nowhere for a new selection to come from.
        /// </summary>
        public bool CanBrowse => DB.BuiltInType == BuiltInDatabases.None && Setup != null;

        public event EventHandler<ClassificationDatabaseVM> RequestPickListChange;
        private readonly ISystemExtractor _systemExtractor;
        private readonly ISystemGrouper _grouper;
        private readonly ILocalCacheService _localCacheService;
        private readonly IExcelFileService _excelFileService;
        private readonly INotifyService _notifyService;
        private readonly IDownloadService _downloadService;

        /// <summary>
        /// Candidate database from Setup.SelectedDb. CmdSelectPickList can execute only while it is
        /// set.
        /// </summary>
        private ClassificationDatabase _newDb;

        public ClassificationDatabaseVM( ClassificationDatabase db,
            ISystemExtractor systemExtractor,
            ISystemGrouper grouper,
            ILocalCacheService localCacheService,
            IExcelFileService excelFileService,
            INotifyService notifyService,
            IDownloadService downloadService,
            SetupVM setup = null )
        {
            // Every service is required and a null one throws at once. Only setup is optional.
            DB = db ?? throw new ArgumentNullException( nameof(db) );
            _systemExtractor = systemExtractor ?? throw new ArgumentNullException( nameof(systemExtractor) );
            _grouper = grouper ?? throw new ArgumentNullException( nameof(grouper) );
            _localCacheService = localCacheService ?? throw new ArgumentNullException( nameof(localCacheService) );
            _excelFileService = excelFileService ?? throw new ArgumentNullException( nameof(excelFileService) );
            _notifyService = notifyService ?? throw new ArgumentNullException( nameof(notifyService) );
            _downloadService = downloadService ?? throw new ArgumentNullException( nameof(downloadService) );

            Setup = setup;

            SystemGroups = new ObservableCollection<SystemGroup>();
            _tabsSource = new CollectionViewSource() { Source = SystemGroups };

            CmdLoad = new RelayCommand( parameter => InternalLoad(), null );
            CmdBrowse = new RelayCommand( parameter => Browse(), parameter => CanBrowse );
            CmdSelectPickList = new RelayCommand( parameter => CompleteSelection( true ), parameter => _newDb != null );
            CmdCancelPickList = new RelayCommand( parameter => CompleteSelection( false ), null );
            // The Ctrl state is read when the command runs. Holding either Ctrl key turns the
            // reload into a forced re-cache.
            CmdReload = new RelayCommand( parameter => Reload( Keyboard.IsKeyDown( Key.LeftCtrl ) || Keyboard.IsKeyDown( Key.RightCtrl ) ), parameter => CanReload );
            CmdDownload = new RelayCommand( parameter => Download(), null );

            AppliedValues = new ObservableCollection<string>();
            UnappliedValues = new ObservableCollection<string>();

            // These handlers keep the computed Has* properties in step with the two collections.
            AppliedValues.CollectionChanged += ( sender, args ) =>
            {
                OnPropertyChanged( nameof( HasApplied ) );
                OnPropertyChanged( nameof( HasCrossmappingResults ) );
            };

            UnappliedValues.CollectionChanged += (sender, args) =>
            {
                OnPropertyChanged( nameof( HasUnapplied ) );
                OnPropertyChanged( nameof( HasCrossmappingResults ) );
            };

            // Extractor progress goes into the same UpdateProgress path as the load's own steps.
            _systemExtractor.ProgressChanged += UpdateProgress;

            if( Setup != null )
            {
                // Only SelectedDb changes matter here. Each new selection in Setup replaces the
                // candidate in _newDb.
                Setup.PropertyChanged += ( sender, args ) =>
                {
                    if( args.PropertyName != nameof(Setup.SelectedDb) ) { return; }
                    _newDb = Setup.SelectedDb;
                };
            }
        }

        /// <summary>
        /// Builds the placeholder tab with an empty file path, so IsDefault is true and CmdReload
        /// cannot run. Setup is mandatory here so that a picklist can still be browsed for.
        /// </summary>
        public static ClassificationDatabaseVM GetDefaultPickList( ISystemExtractor systemExtractor, ISystemGrouper grouper,
            ILocalCacheService localCacheService, IExcelFileService excelFileService, INotifyService notifyService, IDownloadService downloadService, SetupVM setup )
        {
            if (setup == null) { throw new ArgumentNullException(nameof(setup)); }
            return new ClassificationDatabaseVM(
                new ClassificationDatabase( "<None>", "<None>", DateTime.Now, string.Empty, "No picklist selected."),
                systemExtractor, grouper, localCacheService, excelFileService, notifyService, downloadService, setup);
        }

        /// <summary>
        /// Failures to find the local path or to read the Excel file come back as a single wrapped
        /// error instead of being thrown. Errors reported by the extractor are collected into the
        /// returned list. Any exception thrown by the extractor or grouper itself propagates, and
        /// callers catch it.
        /// </summary>
        public async Task<List<Exception>> LoadSystemGroups()
        {
            double progress = 0d;
            string step = CMResources.ProgressSteps_Loading;
            UpdateProgress( progress, step );

            Loading = true;

            // The groups are cleared before the first await, so the tabs stay empty for the whole
            // load.
            SystemGroups.Clear();

            string localPath;
            try
            {
                // ConfigureAwait(true) resumes on the captured context, which the later changes to
                // bound properties and SystemGroups rely on.
                localPath = await _localCacheService.GetLocalPathLocationAsync( DB ).ConfigureAwait( true );
            }
            catch (Exception ex)
            {
                // An early return resets Loading but leaves IsLoaded at its earlier value.
                Loading = false;
                return new List<Exception> { new Exception( string.Format( CMResources.Error_DBLoad_LocalPathFailed, DB.Title ), ex ) };
            }

            UpdateProgress( 0, CMResources.ProgressSteps_Loading );

            IExcelFile excelFile;
            try
            {
                excelFile = await _excelFileService.ReadFile( localPath ).ConfigureAwait( true );
            }
            catch (Exception ex)
            {
                Loading = false;
                return new List<Exception> { new Exception( string.Format( CMResources.Error_DBLoad_ExcelRead, DB.Title ), ex ) };
            }

            var result = await _systemExtractor.GetSystemGroups( excelFile ).ConfigureAwait( true );

            Loading = false;

            if( result.Systems.Any() )
            {
                // Groups are added one at a time, so the observable collection raises a change for
                // each one.
                _grouper.GroupSystems( result.Systems ).ForEach( g => SystemGroups.Add( g ) );
            }

            List<Exception> errors = new List<Exception>();
            if( result.Errors.Any() ) { errors.AddRange( result.Errors ); }

            IsLoaded = true;
            // No-op after the earlier reset, because the setter returns when the value is
            // unchanged.
            Loading = false;

            // Applies the stored flags again with isSelectionChange false, so a selected Facility
            // group is not forced away.
            SetTabEnable( _hasSpaces, _hasProducts, _hasCobie, _isFamily, _isContacts, false );
            var systems = SystemGroups.SelectMany( x => x.ClassificationSystems );
            // Unlike the public SetCategoryFilter, this covers every system, including those with
            // ShowCategoryFilter false.
            foreach( var system in systems )
            {
                SetCategoryFilter( system, _selectedCategoryNames );
            }

            return errors;
        }

        /// <summary>
        /// Indicates that a <see cref="ValueEntry"/> has been assigned.
        /// </summary>
        /// <param name="ve">Assigned value entry</param>
        public void NotifyAssigned( ValueEntry ve )
        {
            // Briefly marks the entry and the view as applied, then clears both flags with a
            // timer.
            if( ve == null ) { throw new ArgumentNullException( nameof(ve) ); }

            ve.ShowApplied = true;
            ShowApply = true;
            if( _showTimer != null )
            {
                _showTimer.Stop();
                _showTimer.Dispose();
            }

            // The display lasts 2000 ms when any crossmapping results are present and 1000 ms
            // otherwise. Any pending timer is stopped and disposed first, so only the newest one
            // fires.
            _showTimer = new Timer( HasCrossmappingResults ? 2000 : 1000 );
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so these property
            // changes are raised off the UI thread.
            _showTimer.Elapsed += ( sender, e ) =>
            {
                // The handler disposes the timer that fired it, so each timer fires once.
                if( !(sender is Timer timer) ) { return; }
                timer.Stop();
                timer.Dispose();

                ve.ShowApplied = false;
                ShowApply = false;
            };
            _showTimer.Start();
        }

        public void SetTabEnable( bool hasSpaces, bool hasProducts, bool hasCoBie, bool isFamily, bool isContacts, bool isSelectionChange )
        {
            // The flags are stored so that LoadSystemGroups and Reload can apply them again after
            // the groups are rebuilt.
            _hasSpaces = hasSpaces;
            _hasProducts = hasProducts;
            _hasCobie = hasCoBie;
            _isContacts = isContacts;
            _isFamily = isFamily;

            // Family and contact modes are exclusive: only Element or Contact groups are enabled,
            // and the selection is forced to the first such group, or to null if there is none.
            // Family takes precedence over contacts.
            if( isFamily )
            {
                foreach( SystemGroup g in SystemGroups )
                {
                    g.IsEnabled = g.Function == SystemFunctions.Element;
                }
                SelectedGroup = SystemGroups.FirstOrDefault( x => x.Function == SystemFunctions.Element );
                return;
            }

            if (isContacts)
            {
                foreach (SystemGroup g in SystemGroups)
                {
                    g.IsEnabled = g.Function == SystemFunctions.Contact;
                }
                SelectedGroup = SystemGroups.FirstOrDefault( x => x.Function == SystemFunctions.Contact );
                return;
            }

            // Outside family and contact modes, Contact and DropdownOnly groups are always
            // disabled and Facility groups are always enabled. Space groups follow hasSpaces and
            // Element groups follow hasProducts.
            foreach( SystemGroup group in SystemGroups )
            {
                switch( group.Function )
                {
                    case SystemFunctions.Contact:
                        group.IsEnabled = false;
                        break;
                    case SystemFunctions.Facility:
                        group.IsEnabled = true;
                        break;
                    case SystemFunctions.Space:
                        group.IsEnabled = hasSpaces;
                        break;
                    case SystemFunctions.Element:
                        group.IsEnabled = hasProducts;
                        break;
                    case SystemFunctions.DropdownOnly:
                        group.IsEnabled = false;
                        break;
                    default:
                        // A group whose Function is not listed above stops the whole call with an
                        // exception.
                        throw new ArgumentOutOfRangeException();
                }
            }

            // On a selection change, a selected Facility group is left in favour of the Space or
            // Element group even though Facility groups stay enabled.
            bool forceDefaultTab = SelectedGroup != null && SelectedGroup.Function == SystemFunctions.Facility && isSelectionChange;
            // Example: with hasSpaces false and hasProducts true, a selected Space group is now
            // disabled. The code falls through, picks the first Element group, and that group is
            // enabled.
            if( SelectedGroup != null && SelectedGroup.IsEnabled && !forceDefaultTab )
            {
                return;
            }

            // Space groups are preferred over Element groups. If neither yields an enabled group,
            // the first enabled group is chosen, and then simply the first group, so SelectedGroup
            // is null only when SystemGroups is empty.
            if( hasSpaces )
            {
                SelectedGroup = SystemGroups.FirstOrDefault( x => x.Function == SystemFunctions.Space );
            }
            else if( hasProducts)
            {
                SelectedGroup = SystemGroups.FirstOrDefault( x => x.Function == SystemFunctions.Element );
            }

            if( SelectedGroup == null || !SelectedGroup.IsEnabled )
            {
                SelectedGroup = SystemGroups.FirstOrDefault( x => x.IsEnabled );
            }

            if( SelectedGroup == null )
            {
                SelectedGroup = SystemGroups.FirstOrDefault();
            }
        }

        /// <summary>
        /// Stores the list for later loads, but applies it now only to systems that show a category
        /// filter.
        /// </summary>
        public void SetCategoryFilter( List<string> selectedCategoryNames )
        {
            _selectedCategoryNames = selectedCategoryNames;

            var systems = SystemGroups.SelectMany( x => x.ClassificationSystems );
            foreach( var system in systems.Where( x => x.ShowCategoryFilter ) )
            {
                SetCategoryFilter( system, selectedCategoryNames );
            }
        }

        /// <summary>
        /// A forced re-cache first removes the local cached copy of DB. Load errors are shown under
        /// the reload-failed message, and anything thrown is reported as an unknown error.
        /// </summary>
        private async void Reload( bool forceReCache )
        {
            try
            {
                if( forceReCache )
                {
                    _localCacheService.RemoveLocalCache( DB );
                }

                List<Exception> errors = (await LoadSystemGroups().ConfigureAwait( true ) ).ToList();
                if( errors.Any() )
                {
                    _notifyService.ShowErrors( string.Format(CMResources.Error_Database_ReloadFailed, DB.Title), errors.ToList() );
                }

                // Puts the stored tab flags back after the load.
                SetTabEnable( _hasSpaces, _hasProducts, _hasCobie, _isFamily, _isContacts, false );
            }
            catch( Exception ex )
            {
                _notifyService.ShowErrors( $"There was an unknown error reloading the database '{DB.Title}'.", new List<Exception> { ex } );
            }
        }

        /// <summary>
        /// Also handles the extractor's ProgressChanged. It updates the bound properties and then
        /// forwards the values to LoadProgressChanged listeners.
        /// </summary>
        private void UpdateProgress( double progress, string step )
        {
            LoadingProgress = progress;
            ProgressStep = step;

            LoadProgressChanged?.Invoke( step, progress );
        }

        private async void InternalLoad()
        {
            // Like Reload, this is async void, so the catch turns anything unexpected into a
            // notification.
            try
            {
                // With no ConfigureAwait call, the await resumes on the captured context, the same
                // as ConfigureAwait(true).
                var errors = (await LoadSystemGroups()).ToList();
                if( errors.Any() )
                {
                    // Partial failures are shown as a warning listing every collected error.
                    _notifyService.ShowErrors( CMResources.Warning_LoadExcelPartialError, errors.ToList() );
                }
            }
            catch( Exception ex )
            {
                _notifyService.ShowErrors( $"There was an unknown error loading the database '{DB.Title}'.", new List<Exception> { ex } );
            }
        }

        private void Browse()
        {
            // Only shows the browse UI. The choice arrives later through Setup.SelectedDb, and
            // CompleteSelection closes the UI.
            ShowBrowse = true;
        }

        private async void Download()
        {
            try
            {
                // Any failure is shown as an error message box using only the exception's message
                // text.
                await _downloadService.NewLocalDb( DB ).ConfigureAwait( false );
            }
            catch (Exception ex)
            {
                _notifyService.ShowMessageWithDescription( 
                    CommonResources.Application_Title_StD_Short,
                    CommonResources.Warning_FailedTitle, 
                    ex.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error );
            }
        }

        /// <summary>
        /// The browse UI is hidden whether the choice is accepted or cancelled. On accept with a
        /// candidate, a new view model is built with the same services and Setup, and listeners
        /// swap it in. This instance is left unchanged.
        /// </summary>
        private void CompleteSelection( bool accept )
        {
            ShowBrowse = false;
            if( !accept || _newDb == null ) { return; }

            var newVM = new ClassificationDatabaseVM(_newDb, _systemExtractor, _grouper, _localCacheService, _excelFileService, 
                _notifyService, _downloadService, Setup);
            RequestPickListChange?.Invoke( this, newVM );
        }

        public void SetCategoryFilter( ClassificationSystemVM system, List<string> selectedCategoryNames )
        {
            // The filter is set only for exactly one name that is among the system's options.
            // Example: ["Doors"] where the options include Doors gives "Doors", while null, an
            // empty list, or ["Doors","Walls"] gives the Any text.
            if( selectedCategoryNames != null && selectedCategoryNames.Count == 1 && system.System.CategoryOptions.Contains( selectedCategoryNames[0] ) )
            {
                system.CategoryFilter = selectedCategoryNames[0];
            }
            else
            {
                system.CategoryFilter = CMResources.DefaultText_Any;
            }
        }

        /// <summary>
        /// Needs a completed load, a file on disk and a non built-in database. File.Exists returns
        /// false for a null or empty path, so the placeholder picklist can never reload.
        /// </summary>
        private bool CanReload => IsLoaded && System.IO.File.Exists( DB.FilePath ) && DB.BuiltInType == BuiltInDatabases.None;
        /// <summary>
        /// Most recent timer from NotifyAssigned. It is kept so that the next assignment can stop
        /// and dispose it.
        /// </summary>
        private Timer _showTimer;
    }
}
