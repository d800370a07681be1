/*
 * Holds every option of a COBie export settings dialog as observable properties and tracks whether
 * any of them changed. Each setter returns early on an unchanged value; otherwise it stores the
 * value, usually sets the shared `_dirty` flag, and raises change notifications for the property
 * and for any other property read from the same field. `IsDirty` combines that flag with the dirty
 * state of the category, attribute and naming child objects, and `Clean` resets all of them
 * together. `Clone` builds a separate copy with cloned children. `SaveSettingsToRevit` hands the
 * manager to any handler subscribed to `SaveSettings`.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    [DebuggerDisplay("Dirty={IsDirty}")]
    public class SettingManager: NotifyBase
    {
        #region Delegates
        /// <summary>
        /// Handlers receive the manager itself, so they can read every current setting when
        /// persisting.
        /// </summary>
        public delegate void SaveSettingsDelegate(SettingManager sender);
        #endregion

        #region Events
        /// <summary>
        /// Nullable because subscribing is optional; `SaveSettingsToRevit` does nothing when no
        /// handler is attached.
        /// </summary>
        public event SaveSettingsDelegate? SaveSettings;
        #endregion

        #region Fields
        /// <summary>
        /// Covers only the values stored directly on this class; categories, attributes and naming
        /// configurations keep their own flags, which `IsDirty` consults separately.
        /// </summary>
        private bool _dirty; 

        // Facility Settings Values
        private IDStyle _id;
        /// <summary>
        /// One field backs both `USTemplate` (true) and `UKTemplate` (false), so the two can never
        /// both be selected.
        /// </summary>
        private bool _usTemp;
        private LinearUnit _lin;
        private AreaUnit _area;
        private VolumeUnit _vol;
        private string _currencyUnit;
        /// <summary>
        /// When this is `MeasurementStandards.Other`, `AllowMeasurementOverride` becomes true,
        /// enabling the free-text name kept in `_measureName`.
        /// </summary>
        private MeasurementStandards _standard;
        private string _measureName;
        private NamingConfiguration _nameSpaces;

        // Facility Settings Dropdowns
        private ListOptions _optZones;
        /// <summary>
        /// Created in the constructor over `CategorySettings` and sorted by `Name`;
        /// `CategorySettingsView` exposes its view.
        /// </summary>
        private CollectionViewSource _categorySettingsSource;

        // Types Settings Values
        private NamingConfiguration _nameType;

        // Types Settings Dropdowns
        private PriorityOptions _p1;
        /// <summary>
        /// The priority setters swap values between these three fields so that the first, second
        /// and third priorities stay distinct.
        /// </summary>
        private PriorityOptions _p2;
        private PriorityOptions _p3;

        // Types Settings Checkboxes
        private bool _typePropDesc;

        // Components Settings Values
        private NamingConfiguration _nameComponent;
        private NamingConfiguration _nameSystem;

        // Components Settings Dropdowns
        private SystemCategoryOptions _systemCategory;

        // Components Settings Checkboxes
        private bool _compInSys;
        /// <summary>
        /// Shared by `ComponentsAsDelimited`, `ComponentsAsLines` and `ListOptionComponents`; each
        /// setter notifies the other two.
        /// </summary>
        private ListOptions _optComponents;
        /// <summary>
        /// Wraps `Attributes` without sorting, unlike the category source.
        /// </summary>
        private CollectionViewSource _attributesSource;

        // Extraction Settings Checkboxes
        private bool _famBounding;
        /// <summary>
        /// Each bounding flag selects bounding box when true and location point when false; the
        /// matching `...ByLocationPoint` property is just its negation.
        /// </summary>
        private bool _floorBounding;
        private bool _roomBounding;
        private bool _spaceBounding;
        private bool _fams;
        private bool _doors;
        private bool _windows;
        private bool _types;
        private bool _spaces;
        private bool _rooms;
        private bool _systemsDuct;
        private bool _systemsPipe;
        private bool _systemsElectrical;
        private bool _systemsSwitch;
        private bool _omni;
        private bool _levels;

        //Map
        private ParameterMap _map;
        #endregion

        #region Properties

        #region Facility Settings
        /// <summary>
        /// True if the local flag is set, if any category or attribute reports dirty, or if any of
        /// the four naming configurations does. `FirstOrDefault` returns null when no element is
        /// dirty, so empty collections count as clean.
        /// </summary>
        public bool IsDirty => _dirty || CategorySettings.FirstOrDefault(x => x.IsDirty!) != null || Attributes.FirstOrDefault(x => x.IsDirty!) != null || NamingComponent.IsDirty || NamingSpaces.IsDirty || NamingSystem.IsDirty || NamingType.IsDirty;

        // ID Type Settings
        public bool UseRevitID
        {
            // Each of the three ID booleans is true only when `_id` holds its style, so exactly
            // one of them reads true.
            get => _id == IDStyle.RevitId;
            set
            {
                // Assigning false is ignored, so the style changes only when one option is set
                // true. All three notifications follow, so the other two refresh. Setting true on
                // the style already chosen still marks the settings dirty.
                if (!value)
                    return;

                _id = IDStyle.RevitId;
                _dirty = true;
                OnPropertyChanged(nameof(UseRevitID));
                OnPropertyChanged(nameof(UseGUID));
                OnPropertyChanged(nameof(UseMappedID));
            }
        }

        public bool UseGUID
        {
            get => _id == IDStyle.GlobalId;
            set
            {
                if (!value)
                    return;

                _id = IDStyle.GlobalId;
                _dirty = true;
                OnPropertyChanged(nameof(UseRevitID));
                OnPropertyChanged(nameof(UseGUID));
                OnPropertyChanged(nameof(UseMappedID));
            }
        }

        public bool UseMappedID
        {
            get => _id == IDStyle.Mapped;
            set
            {
                if (!value)
                    return;

                _id = IDStyle.Mapped;
                _dirty = true;
                OnPropertyChanged(nameof(UseRevitID));
                OnPropertyChanged(nameof(UseGUID));
                OnPropertyChanged(nameof(UseMappedID));
            }
        }

        /// <summary>
        /// Sets the style directly and refreshes the three boolean views. It does not touch
        /// `_dirty`, so a change made through this property alone does not make `IsDirty` true.
        /// </summary>
        public IDStyle IDType
        {
            get => _id;
            set
            {
                if (_id == value)
                    return;
                _id = value;
                OnPropertyChanged(nameof(IDType));
                OnPropertyChanged(nameof(UseRevitID));
                OnPropertyChanged(nameof(UseGUID));
                OnPropertyChanged(nameof(UseMappedID));
            }
        }

        // Measurement Settings
        public bool USTemplate
        {
            get => _usTemp;
            set
            {
                if (_usTemp == value)
                    return;
                _usTemp = value;
                _dirty = true;
                OnPropertyChanged(nameof(USTemplate));
                OnPropertyChanged(nameof(UKTemplate));
            }
        }

        public bool UKTemplate
        {
            get => !_usTemp;
            set
            {
                // Returns when the value already holds: with `_usTemp` false (UK), assigning true
                // gives `_usTemp != true`, i.e. false != true, so nothing changes. With `_usTemp`
                // true, assigning true stores false.
                if (_usTemp != value)
                    return;
                _usTemp = !value;
                _dirty = true;
                OnPropertyChanged(nameof(USTemplate));
                OnPropertyChanged(nameof(UKTemplate));
            }
        }

        public LinearUnit Linear
        {
            get => _lin;
            set
            {
                if (_lin == value)
                    return;
                _lin = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Builds a new list of display strings for every `LinearUnit` member, in enum order, on
        /// each read; the area, volume, measurement and system-category lists work the same way.
        /// </summary>
        public List<string> LinearOptions => Enum.GetValues(typeof(LinearUnit)).Cast<LinearUnit>().Select(x => x.GetDisplayValue()).ToList();

        public AreaUnit Area
        {
            get => _area;
            set
            {
                if (_area == value)
                    return;
                _area = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        public List<string> AreaOptions => Enum.GetValues(typeof(AreaUnit)).Cast<AreaUnit>().Select(x => x.GetDisplayValue()).ToList();

        public VolumeUnit Volume
        {
            get => _vol;
            set
            {
                if (_vol == value)
                    return;
                _vol = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        public List<string> VolumeOptions => Enum.GetValues(typeof(VolumeUnit)).Cast<VolumeUnit>().Select(x => x.GetDisplayValue()).ToList();

        public string Currency
        {
            get => _currencyUnit;
            set
            {
                if (_currencyUnit == value)
                    return;
                _currencyUnit = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        // Measurement
        public MeasurementStandards MeasurementStandard
        {
            get => _standard;
            set
            {
                if (_standard == value)
                    return;
                _standard = value;
                _dirty = true;
                OnPropertyChanged();
                // `AllowMeasurementOverride` is computed from `_standard`, so it must be
                // re-announced whenever the standard changes.
                OnPropertyChanged(nameof(AllowMeasurementOverride));
            }
        }
        public List<string> MeasurementOptions => Enum.GetValues(typeof(MeasurementStandards)).Cast<MeasurementStandards>().Select(x => x.GetDisplayValue()).ToList();

        public bool AllowMeasurementOverride => _standard == MeasurementStandards.Other;

        public string MeasurementOverride
        {
            get => _measureName;
            set
            {
                if (_measureName == value)
                    return;
                _measureName = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        // Parameter Mapping Tab
        public ObservableCollection<CategoryData> CategorySettings { get; }
        /// <summary>
        /// A view over the same collection, sorted by `CategoryData.Name` ascending; the underlying
        /// `CategorySettings` keeps its own order.
        /// </summary>
        public ICollectionView CategorySettingsView => _categorySettingsSource.View;

        // Naming Tab
        public NamingConfiguration NamingSpaces
        {
            get => _nameSpaces;
            set
            {
                if (_nameSpaces == value)
                    return;

                _nameSpaces = value;

                _dirty = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing value for the two zone radio options; notifies both of them after storing.
        /// </summary>
        public ListOptions ListOptionZones
        {
            get => _optZones;
            set
            {
                if (_optZones == value)
                    return;
                _optZones = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(ZonesAsDelimited));
                OnPropertyChanged(nameof(ZonesAsLines));
                _dirty = true;
            }
        }

        public bool ZonesAsDelimited
        {
            get => _optZones == ListOptions.AsDelimitedList;
            // Assigning false is ignored; setting true routes through `ListOptionZones`, which
            // handles the equality check, notifications and dirty flag.
            set
            {
                if (value)
                    ListOptionZones = ListOptions.AsDelimitedList;
            }
        }

        public bool ZonesAsLines
        {
            get => _optZones == ListOptions.AsUniqueLines;
            set
            {
                if (value)
                    ListOptionZones = ListOptions.AsUniqueLines;
            }
        }
        #endregion

        #region Type Tab
        public NamingConfiguration NamingType
        {
            get => _nameType;
            set
            {
                if (_nameType == value)
                    return;

                _nameType = value;

                _dirty = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Keeps the three priorities distinct by swapping. Defaults are OmniClass,
        /// AssemblyCode_Uniformat, Keynote. Setting first to Keynote finds it in `_p3`, moves the
        /// old first (OmniClass) there, and yields Keynote, AssemblyCode_Uniformat, OmniClass.
        /// </summary>
        public PriorityOptions FirstPriority
        {
            get => _p1;
            set
            {
                if (_p1 == value)
                    return;
                var secondSwapped = false;
                var thirdSwapped = false;

                if (_p2 == value)
                {
                    _p2 = _p1;
                    secondSwapped = true;
                }

                if (_p3 == value)
                {
                    _p3 = _p1;
                    thirdSwapped = true;
                }

                _p1 = value;
                _dirty = true;

                // `SecondPriority` and `ThirdPriority` are announced only when a swap changed
                // them.
                OnPropertyChanged();
                if (secondSwapped)
                    OnPropertyChanged(nameof(SecondPriority));
                if (thirdSwapped)
                    OnPropertyChanged(nameof(ThirdPriority));
                // The second and third option lists filter on `_p1`, so they are refreshed on
                // every change of the first priority.
                OnPropertyChanged(nameof(SecondPriorityOptions));
                OnPropertyChanged(nameof(ThirdPriorityOptions));
            }
        }
        /// <summary>
        /// Swaps only with the third slot. With second AssemblyCode_Uniformat and third Keynote,
        /// choosing Keynote sets the third to AssemblyCode_Uniformat. Clashes with the first
        /// priority are kept out by `SecondPriorityOptions`, not here.
        /// </summary>
        public PriorityOptions SecondPriority
        {
            get => _p2;
            set
            {
                if (_p2 == value)
                    return;

                if (_p3 == value)
                {
                    _p3 = _p2;
                    OnPropertyChanged(nameof(ThirdPriority));
                }

                _p2 = value;
                _dirty = true;

                OnPropertyChanged();
                // Only the third option list depends on `_p2`.
                OnPropertyChanged(nameof(ThirdPriorityOptions));
            }
        }

        /// <summary>
        /// No swapping here; the set of values offered is limited by `ThirdPriorityOptions`.
        /// </summary>
        public PriorityOptions ThirdPriority
        {
            get => _p3;
            set
            {
                if (_p3 == value)
                    return;
                _p3 = value;
                _dirty = true;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Fixed at `PriorityOptions.NA` by the constructor and has no setter.
        /// </summary>
        public PriorityOptions FourthPriority { get; }

        /// <summary>
        /// Every priority except NA, so the first priority is always a real choice.
        /// </summary>
        public List<string> FirstPriorityOptions => Enum.GetValues(typeof(PriorityOptions)).Cast<PriorityOptions>().Where(x => x != PriorityOptions.NA).Select(x => x.GetDisplayValue()).ToList();
        /// <summary>
        /// Everything but the current first priority, with NA always kept. With OmniClass first,
        /// every other member including NA is offered.
        /// </summary>
        public List<string> SecondPriorityOptions => Enum.GetValues(typeof(PriorityOptions)).Cast<PriorityOptions>().Where(x => x != _p1 || x == PriorityOptions.NA ).Select(x => x.GetDisplayValue()).ToList();
        /// <summary>
        /// Leaves out the first and second priorities but always keeps NA, even when the second
        /// priority is NA itself.
        /// </summary>
        public List<string> ThirdPriorityOptions => Enum.GetValues(typeof(PriorityOptions)).Cast<PriorityOptions>().Where(x => x == PriorityOptions.NA || (x != _p1 && x != _p2) ).Select(x => x.GetDisplayValue()).ToList();
        // Checkboxes
        public bool UseDescFromTypeProps
        {
            get => _typePropDesc;
            set
            {
                if ( _typePropDesc == value)
                    return;
                _typePropDesc = value;
                _dirty = true;

                OnPropertyChanged();
                OnPropertyChanged(nameof(UseFamType));
            }
        }

        public bool UseFamType
        {
            get => !_typePropDesc;
            set
            {
                // Returns when already in the requested state: `_typePropDesc` true means
                // `UseFamType` is false, so assigning false is a no-op.
                if (_typePropDesc != value)
                    return;
                _typePropDesc = !value;
                _dirty = true;

                OnPropertyChanged(nameof(UseDescFromTypeProps));
                OnPropertyChanged();
            }
        }
        #endregion

        #region Component Tab
        public NamingConfiguration NamingComponent
        {
            get => _nameComponent;
            set
            {
                if (_nameComponent == value)
                    return;

                _nameComponent = value;

                _dirty = true;
                OnPropertyChanged();
            }
        }

        public NamingConfiguration NamingSystem
        {
            get => _nameSystem;
            set
            {
                if (_nameSystem == value)
                    return;

                _nameSystem = value;

                _dirty = true;
                OnPropertyChanged();
            }
        }
        public SystemCategoryOptions SystemCategoryOption 
        {
            get => _systemCategory;
            set
            {
                if (_systemCategory == value)
                    return;
                _systemCategory = value;

                _dirty = true;

                OnPropertyChanged();
            }
        }

        public List<string> SystemCategoryOptions => Enum.GetValues(typeof(SystemCategoryOptions)).Cast<SystemCategoryOptions>().Select(x => x.GetDisplayValue()).ToList();

        /// <summary>
        /// Unlike the zone options, assigning false here switches to `AsUniqueLines`. The guard
        /// compares the current state with the value: if the list is already unique lines,
        /// assigning false returns at once.
        /// </summary>
        public bool ComponentsAsDelimited
        {
            get => _optComponents == ListOptions.AsDelimitedList;

            set
            {
                if ((_optComponents == ListOptions.AsDelimitedList) == value)
                    return;
                _optComponents = value ? ListOptions.AsDelimitedList : ListOptions.AsUniqueLines;

                OnPropertyChanged();
                OnPropertyChanged(nameof(ComponentsAsLines));
                OnPropertyChanged(nameof(ListOptionComponents));
                _dirty = true;
            }
        }

        public bool ComponentsAsLines
        {
            get => _optComponents == ListOptions.AsUniqueLines;

            set
            {
                if ((_optComponents == ListOptions.AsUniqueLines) == value)
                    return;
                // The mirror of `ComponentsAsDelimited`: true selects unique lines, false selects
                // a delimited list.
                _optComponents = value ? ListOptions.AsUniqueLines : ListOptions.AsDelimitedList;

                OnPropertyChanged(nameof(ComponentsAsDelimited));
                OnPropertyChanged();
                OnPropertyChanged(nameof(ListOptionComponents));
                _dirty = true;
            }
        }

        public bool ComponentsInSystems
        {
            get => _compInSys;
            set
            {
                if (_compInSys == value)
                    return;
                _compInSys = value;
                _dirty = true;

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The enum form of the same field; it raises the two boolean notifications so radio
        /// options bound to either form stay in step.
        /// </summary>
        public ListOptions ListOptionComponents
        {
            get => _optComponents;
            set
            {
                if (_optComponents == value)
                    return;

                _optComponents = value;

                OnPropertyChanged();
                OnPropertyChanged(nameof(ComponentsAsDelimited));
                OnPropertyChanged(nameof(ComponentsAsLines));
                _dirty = true;
            }
        }
        /// <summary>
        /// A plain list with no change notification of its own; `AttributesView` is built over it
        /// once in the constructor.
        /// </summary>
        public List<CategoryParameterData> Attributes { get; }
        public ICollectionView AttributesView => _attributesSource.View;
        #endregion

        #region Export
        /// <summary>
        /// Setting this also announces `FamilyByLocationPoint`, which reads the same field; the
        /// floor, room and space pairs below follow the same pattern.
        /// </summary>
        public bool FamilyByBoundingBox
        {
            get => _famBounding;
            set
            {
                if (_famBounding == value)
                {
                    return;
                }
                _famBounding = value;
                _dirty = true;

                OnPropertyChanged();
                OnPropertyChanged(nameof(FamilyByLocationPoint));
            }
        }

        public bool FamilyByLocationPoint => !_famBounding;

        public bool FloorsByBoundingBox
        {
            get => _floorBounding;
            set
            {
                if (_floorBounding == value)
                {
                    return;
                }
                _floorBounding = value;
                _dirty = true;

                OnPropertyChanged();
                OnPropertyChanged(nameof(FloorsByLocationPoint));
            }
        }

        public bool FloorsByLocationPoint => !_floorBounding;

        public bool RoomsByBoundingBox
        {
            get => _roomBounding;
            set
            {
                if (_roomBounding == value)
                {
                    return;
                }
                _roomBounding = value;
                _dirty = true;

                OnPropertyChanged();
                OnPropertyChanged(nameof(RoomsByLocationPoint));
            }
        }

        public bool RoomsByLocationPoint => !_roomBounding;

        public bool SpacesByBoundingBox
        {
            get => _spaceBounding;
            set
            {
                if (_spaceBounding == value)
                {
                    return;
                }
                _spaceBounding = value;
                _dirty = true;

                OnPropertyChanged();
                OnPropertyChanged(nameof(SpacesByLocationPoint));
            }
        }
        public bool SpacesByLocationPoint => !_spaceBounding;

        /// <summary>
        /// Simple include flags for each kind of element or system to extract; all of them start
        /// true.
        /// </summary>
        public bool Families
        {
            get => _fams;
            set
            {
                if (_fams == value)
                    return;
                _fams = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool Doors
        {
            get => _doors;
            set
            {
                if (_doors == value)
                    return;
                _doors = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool Windows
        {
            get => _windows;
            set
            {
                if (_windows == value)
                    return;
                _windows = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool Types
        {
            get => _types;
            set
            {
                if (_types == value)
                    return;
                _types = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool Levels
        {
            get => _levels;
            set
            {
                if (_levels == value)
                    return;
                _levels = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool Spaces
        {
            get => _spaces;
            set
            {
                if (_spaces == value)
                    return;
                _spaces = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        
        public bool Rooms
        {
            get => _rooms;
            set
            {
                if (_rooms == value)
                    return;
                _rooms = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        public bool DuctSystems
        {
            get => _systemsDuct;
            set
            {
                if (_systemsDuct == value)
                    return;
                _systemsDuct = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        
        public bool PipeSystems
        {
            get => _systemsPipe;
            set
            {
                if (_systemsPipe == value)
                    return;
                _systemsPipe = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        
        public bool ElectricalCircuits
        {
            get => _systemsElectrical;
            set
            {
                if (_systemsElectrical == value)
                    return;
                _systemsElectrical = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        
        public bool SwitchSystems
        {
            get => _systemsSwitch;
            set
            {
                if (_systemsSwitch == value)
                    return;
                _systemsSwitch = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        
        public bool OmniClass
        {
            get => _omni;
            set
            {
                if (_omni == value)
                    return;
                _omni = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No constructor assigns `_map`, so it keeps its default until this setter runs.
        /// </summary>
        public ParameterMap Map
        {
            get => _map;
            set
            {
                if (_map == value)
                    return;
                _map = value;
                _dirty = true;
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Builds the title by inserting the short application title from the shared resources into
        /// the dialog-title format string.
        /// </summary>
        public string DialogTitle => String.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short);
        #endregion

        #region Constructor
        /// <summary>
        /// Takes the collections and naming configurations from the caller so that `Clone` can pass
        /// in copies; every other value gets a fixed default. `_dirty` is left false, so a new
        /// manager starts clean as far as its own flag goes.
        /// </summary>
        private SettingManager(ObservableCollection<CategoryData> categories, List<CategoryParameterData> attributes, NamingConfiguration namingComponent, NamingConfiguration namingSpaces, NamingConfiguration namingSystem, NamingConfiguration namingType)
        {
            CategorySettings = categories;

            // Defaults: GlobalId style, US template, and default units.
            _id = IDStyle.GlobalId;
            _usTemp = true;
            _lin = LinearUnit.Default;
            _area = AreaUnit.Default;
            _vol = VolumeUnit.Default;
            _currencyUnit = String.Empty;
            _standard = MeasurementStandards.RevitDefault;
            _measureName = String.Empty;
            _nameSpaces = namingSpaces;

            _optZones = ListOptions.AsUniqueLines;
            // Default priority order is OmniClass, then AssemblyCode_Uniformat, then Keynote,
            // which are three distinct values, as the swap logic expects.
            _p1 = PriorityOptions.OmniClass;
            _p2 = PriorityOptions.AssemblyCode_Uniformat;
            _p3 = PriorityOptions.Keynote;
            
            _nameComponent = namingComponent;
            _nameSystem = namingSystem;
            _systemCategory = Enums.SystemCategoryOptions.LeaveBlank;
            _optComponents = ListOptions.AsUniqueLines;

            _famBounding = true;
            _floorBounding = true;
            _roomBounding = true;
            _spaceBounding = true;
            _fams = true;
            _doors = true;
            _windows = true;
            _types = true;
            _spaces = true;
            _rooms = true;
            _systemsDuct = true;
            _systemsPipe = true;
            _systemsElectrical = true;
            _systemsSwitch = true;
            _omni = true;
            _levels = true;
            FourthPriority = PriorityOptions.NA;

            Attributes = attributes;
            _nameType = namingType;

            // The view sources are created only after `Attributes` and `CategorySettings` are
            // assigned, because each wraps the instance present at this point.
            _attributesSource = new CollectionViewSource() { Source = Attributes };
            _categorySettingsSource = new CollectionViewSource() { Source = CategorySettings };
            _categorySettingsSource.SortDescriptions.Add(new SortDescription(nameof(CategoryData.Name), ListSortDirection.Ascending));
        }

        /// <summary>
        /// Starts with no attributes and builds the four naming configurations, each with `true` as
        /// its second constructor argument.
        /// </summary>
        public SettingManager(ObservableCollection<CategoryData> categories) : this(categories, new List<CategoryParameterData>(), new NamingConfiguration(NamingTypes.Components, true), new NamingConfiguration(NamingTypes.Spaces, true), new NamingConfiguration(NamingTypes.Systems, true), new NamingConfiguration(NamingTypes.Types, true)) {}

        /// <summary>
        /// Runs the chain above, then replaces the type naming configuration with one built with
        /// `false`. It writes the field directly, so no notification is raised and `_dirty` is
        /// untouched.
        /// </summary>
        public SettingManager() : this(new ObservableCollection<CategoryData>() )
        {
            _nameType = new NamingConfiguration(NamingTypes.Types, false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Clears the local flag, the flag of every category and attribute, and asks each naming
        /// configuration to clean itself. These are the same sources `IsDirty` reads.
        /// </summary>
        public void Clean()
        {
            _dirty = false;
            foreach (CategoryData data in CategorySettings)
                data.IsDirty = false;

            foreach (CategoryParameterData attr in Attributes)
                attr.IsDirty = false;

            NamingComponent.Clean();
            NamingSpaces.Clean();
            NamingSystem.Clean();
            NamingType.Clean();
        }

        public SettingManager Clone()
        {
            // Children are cloned first, so the copy's collections and naming configurations are
            // new objects rather than shared with this manager.
            var newManager = new SettingManager(CategorySettings.Select(x => x.Clone()).ToObservableCollection(),
                                                Attributes.Select(x => x.Clone()).ToList(),
                                                NamingComponent.Clone(),
                                                NamingSpaces.Clone(),
                                                NamingSystem.Clone(),
                                                NamingType.Clone());

            // After the property copy, the naming configurations are assigned again with new
            // clones, so whatever the copy step put there, the new manager ends with its own
            // instances.
            CommonUtility.CloneObjectProperties(this, newManager);
            newManager.NamingComponent = NamingComponent.Clone();
            newManager.NamingSpaces = NamingSpaces.Clone();
            newManager.NamingSystem = NamingSystem.Clone();
            newManager.NamingType = NamingType.Clone();
            return newManager;
        }

        /// <summary>
        /// The manager does no persisting itself; it only raises `SaveSettings` with itself as the
        /// sender.
        /// </summary>
        public void SaveSettingsToRevit()
        {
            SaveSettings?.Invoke(this);
        }
        #endregion
    }
}
