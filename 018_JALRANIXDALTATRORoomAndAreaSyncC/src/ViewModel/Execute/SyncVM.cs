/*
 * View model for a dialog that lists room-to-area mappings for the chosen area scheme and lets the
 * user check which ones to act on. Rooms are fetched once and cached. Setting AreaScheme, or
 * calling UpdateRoomAndAreaSyncMappings, rebuilds Mappings through the mapping service, and the
 * list is shown through a view sorted by room number. The dialog does no syncing itself: the
 * update commands raise Update, and the caller handles it, reading PushToRooms, BlanksOnly and the
 * checked mappings. Checking a mapping that is part of the current selection copies its state to
 * the other selected mappings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute
{
    public class SyncVM : DialogCloser
    {
        private readonly ISpatialElementService _spatialElementService;
        private readonly ISpatialMappingService _spatialMappingService;
        private bool _pushToRooms;
        private bool _blanksOnly;
        private bool _syncOtherValues;
        private AreaSchemeData _areaScheme;
        /// <summary>
        /// Cached room list that UpdateMappings reads. Only the constructor and
        /// UpdateRoomAndAreaSyncMappings fill it, and each scheme change reuses it.
        /// </summary>
        private readonly List<SpatialElementData> _rooms;
        /// <summary>
        /// Sorted view over Mappings. Bind to MappingView rather than to Mappings to get the
        /// room-number order.
        /// </summary>
        private readonly CollectionViewSource _mappingSource;

        public delegate void UpdateDelegate(SyncVM sender);

        public delegate void StartConfigureDelegate();

        public event UpdateDelegate Update;

        public event StartConfigureDelegate StartConfigure;

        public bool PushToRooms
        {
            get => _pushToRooms;
            set
            {
                if (_pushToRooms == value) return;
                _pushToRooms = value;
                OnPropertyChanged(nameof(PushToRooms));
            }
        }

        public bool BlanksOnly
        {
            get => _blanksOnly;
            set
            {
                if (_blanksOnly == value) return;
                _blanksOnly = value;
                OnPropertyChanged(nameof(BlanksOnly));
            }
        }

        public bool SyncOtherValues
        {
            get => _syncOtherValues;
            set
            {
                if (_syncOtherValues == value) return;
                _syncOtherValues = value;
                OnPropertyChanged(nameof(SyncOtherValues));
            }
        }

        public ObservableCollection<MappingConfiguration> Mappings { get; }

        public ICollectionView MappingView => _mappingSource.View;

        public ObservableCollection<AreaSchemeData> AreaSchemes { get; }

        public AreaSchemeData AreaScheme
        {
            get => _areaScheme;
            set
            {
                if (_areaScheme == value) return;
                _areaScheme = value;
                OnPropertyChanged(nameof(AreaScheme));
                // Every scheme change rebuilds the whole list. Because the rebuilt mappings are
                // new objects, all check states are lost.
                UpdateMappings();
            }
        }

        public ObservableCollection<ParameterSetting> OtherParameterSettings { get; }

        public bool HasParameterSettings => OtherParameterSettings.Any();
        public ObservableCollection<MappingConfiguration> SelectedMappings { get; }

        public bool GlobalCheck
        {
            // The Any test is needed because All returns true on an empty sequence. Without it, a
            // list with no checkable mappings would show as checked. For example, two checkable
            // mappings that are both checked plus one mapping without an area give true.
            get => Mappings.Where(x => x.CanCheck).All(x => x.IsChecked) && Mappings.Any(x => x.CanCheck);
            set
            {
                // Only checkable mappings are changed. Each change can fire Config_PropertyChanged
                // and spread to selected mappings.
                foreach (var map in Mappings.Where(x => x.CanCheck)) map.IsChecked = value;

                OnPropertyChanged(nameof(GlobalCheck));
            }
        }

        public ICommand CmdClose { get; }

        public ICommand CmdConfigure { get; }

        public ICommand CmdUpdate { get; }

        public ICommand CmdUpdateAndClose { get; }

        public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_RAS_Short);

        public SyncVM(ISpatialElementService spatialElementService, ISpatialMappingService spatialMappingService, IAreaSchemeService areaSchemeService, IEnumerable<ParameterSetting> otherParameterSettings)
        {
            if (areaSchemeService == null)
                throw new System.ArgumentNullException(nameof(areaSchemeService));

            _spatialElementService = spatialElementService ?? throw new System.ArgumentNullException(nameof(spatialElementService));
            _spatialMappingService = spatialMappingService ?? throw new System.ArgumentNullException(nameof(spatialMappingService));

            // A null settings sequence becomes an empty collection, so HasParameterSettings is
            // false.
            OtherParameterSettings = otherParameterSettings == null ? new ObservableCollection<ParameterSetting>() : new ObservableCollection<ParameterSetting>(otherParameterSettings);

            SelectedMappings = new ObservableCollection<MappingConfiguration>();
            // AreaScheme is not set here, so it starts as null and the first UpdateMappings in the
            // constructor pairs rooms with no areas.
            AreaSchemes = new ObservableCollection<AreaSchemeData>(areaSchemeService.GetAreaSchemes());

            Mappings = new ObservableCollection<MappingConfiguration>();
            _mappingSource = new CollectionViewSource { Source = Mappings };
            _mappingSource.SortDescriptions.Add(new SortDescription(nameof(MappingConfiguration.RoomNumber), ListSortDirection.Ascending));

            // Rooms must be loaded before UpdateMappings, which reads _rooms.
            _rooms = spatialElementService.GetRooms().ToList();
            UpdateMappings();

            CmdClose = new RelayCommand(OnCancel);
            CmdConfigure = new RelayCommand(_ => Configure());
            // Both update commands are enabled only while CanFinish reports at least one checked
            // mapping.
            CmdUpdate = new RelayCommand(_ => Update?.Invoke(this), _ => CanFinish());
            CmdUpdateAndClose = new RelayCommand(OnOkClick, _ => CanFinish());
        }

        public void UpdateRoomAndAreaSyncMappings()
        {
            // The list is refilled in place because the field is readonly.
            _rooms.Clear();
            _rooms.AddRange(_spatialElementService.GetRooms());
            UpdateMappings();
        }

        private void Configure()
        {
            StartConfigure?.Invoke();
        }

        private bool CanFinish()
        {
            return Mappings.Any(x => x.IsChecked);
        }

        private void UpdateMappings()
        {
            try
            {
                // With no scheme, an empty area list is passed, so the mappings carry rooms only.
                var areas = AreaScheme != null ? _spatialElementService.GetAreas(AreaScheme) : new List<SpatialElementData>();
                var mappings = _spatialMappingService.GetMappings(_rooms, areas);
                Mappings.Clear();
                foreach (var coreMap in mappings)
                {
                    // New wrappers start unchecked. Hooking each one lets a check change spread
                    // across the current selection.
                    var map = new MappingConfiguration(coreMap);
                    map.PropertyChanged += Config_PropertyChanged;
                    Mappings.Add(map);
                }

                // GlobalCheck is computed from Mappings, so the view must be told to reread it
                // after a rebuild.
                OnPropertyChanged(nameof(GlobalCheck));
            }
            catch (System.Exception ex)
            {
                // Any failure is shown to the user with the exception message instead of being
                // thrown. Mappings may be left cleared or partly filled.
                AutodeskMessagebox.Show(CommonResources.Application_Title_RAS_Short, RoomAndAreaSyncResources.Error_UpdateMappingsFailed, ex.Message);
            }
        }

        private void Config_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts to any property change, but only on a mapping that is currently selected.
            if (!(sender is MappingConfiguration configuration) || !SelectedMappings.Contains(configuration)) return;

            // Each other selected, checkable mapping takes the same state. The re-entrant events
            // stop because IsChecked returns early when the value is unchanged. For example, with
            // A, B and C selected, checking A sets B and C, and B's event then finds A and C
            // already set.
            foreach (var otherSelectedMap in SelectedMappings.Where(x => x != configuration && x.CanCheck)) otherSelectedMap.IsChecked = configuration.IsChecked;
        }

        private void OnCancel(object parameter)
        {
            SendDialogClose();
        }

        private void OnOkClick(object parameter)
        {
            // Update is raised before the close request, so its handler runs while the dialog is
            // still open.
            Update?.Invoke(this);
            SendDialogClose();
        }
    }
}
