/*
 * Manages the family parameter settings for the execute step, letting the user fill a setting's
 * classification value from the Standardized Data manager window, change its use type or clear it.
 * Each setting added to ParameterSettings gets a property-change handler, and when the Value of a
 * selected setting is edited, that value is copied to every other entry in SelectedParameters. All
 * commands take the ParameterSetting as their command parameter, and the current Separator is
 * passed along when values or use types are written.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute
{
    // ----- OtherParameterSetupVM -----
    public class OtherParameterSetupVM : NotifyBase
    {
        #region Fields

        private string _separator;
        /// <summary>
        /// Holds the setting the manager dialog will write to; it is set just before the dialog is
        /// shown and read after it returns.
        /// </summary>
        private ParameterSetting _cmSetting;
        private readonly IManagerService _managerService;

        #endregion

        #region Properties

        /// <summary>
        /// Separator to separate AIM and StandardizedData Settings.
        /// </summary>
        public string Separator
        {
            get => _separator;
            set
            {
                if (_separator == value) return;
                _separator = value;
                OnPropertyChanged(nameof(Separator));
            }
        }

        /// <summary>
        /// Parameters in the project.
        /// </summary>
        public ObservableCollection<FamilyParameterSetting> ParameterSettings { get; }

        /// <summary>
        /// Only selected parameters. Changes will be synchronized.
        /// </summary>
        public ObservableCollection<FamilyParameterSetting> SelectedParameters { get; }

        /// <summary>
        /// Triggers select from classifications.
        /// </summary>
        public ICommand CmdSelectFromStD { get; }

        /// <summary>
        /// Triggers syncing the use type of the values.
        /// </summary>
        public ICommand CmdSetStDUseTypeNumber { get; }

        /// <summary>
        /// Triggers syncing the use type of the values.
        /// </summary>
        public ICommand CmdSetStDUseTypeDescription { get; }

        /// <summary>
        /// Triggers syncing the use type of the values.
        /// </summary>
        public ICommand CmdSetStDUseTypeBoth { get; }

        /// <summary>
        /// Triggers clearing Standardized Data values.
        /// </summary>
        public ICommand CmdClearStDValue { get; }

        #endregion

        // ----- Methods -----

        #region Constructor

        public OtherParameterSetupVM(IManagerService managerService)
        {
            // The service supplies the manager view model used by SelectFromStandardizedData, so a
            // null service is rejected at construction rather than on first use.
            _managerService = managerService ?? throw new System.ArgumentNullException(nameof(managerService));

            _separator = ":";
            ParameterSettings = new ObservableCollection<FamilyParameterSetting>();
            SelectedParameters = new ObservableCollection<FamilyParameterSetting>();

            // Subscribes each item's setting as it is added, so its edits reach
            // OnParameterOnPropertyChanged; because the collection starts empty, every added item
            // is covered.
            ParameterSettings.CollectionChanged += (sender, args) =>
            {
                // A reset such as Clear, or a pure removal, carries no new items, so nothing is
                // subscribed.
                if (args.NewItems == null || args.NewItems.Count <= 0) return;
                foreach (var p in args.NewItems.OfType<FamilyParameterSetting>())
                {
                    p.ParameterSetting.PropertyChanged += OnParameterOnPropertyChanged;
                }
            };

            CmdSelectFromStD = new RelayCommand(parameter =>
            {
                // Each command throws when the binding passes anything other than a
                // ParameterSetting, including null.
                if (!(parameter is ParameterSetting setting)) throw new System.ArgumentException("Command parameter should be of type ParameterSetting");
                SelectFromStandardizedData(setting);
            });

            CmdSetStDUseTypeNumber = new RelayCommand(parameter =>
            {
                if (!(parameter is ParameterSetting setting)) throw new System.ArgumentException("Command parameter should be of type ParameterSetting");
                SetStDUseType(ClassificationValueUseTypes.Number, setting);
            });

            CmdSetStDUseTypeDescription = new RelayCommand(parameter =>
            {
                if (!(parameter is ParameterSetting setting)) throw new System.ArgumentException("Command parameter should be of type ParameterSetting");
                SetStDUseType(ClassificationValueUseTypes.Description, setting);
            });

            CmdSetStDUseTypeBoth = new RelayCommand(parameter =>
            {
                if (!(parameter is ParameterSetting setting)) throw new System.ArgumentException("Command parameter should be of type ParameterSetting");
                SetStDUseType(ClassificationValueUseTypes.Both, setting);
            });

            CmdClearStDValue = new RelayCommand(parameter =>
            {
                if (!(parameter is ParameterSetting setting)) throw new System.ArgumentException("Command parameter should be of type ParameterSetting");
                ClearStDValues(setting);
            });
        }

        #endregion

        #region Methods

        /// <summary>
        /// Loads StandardizedData
        /// </summary>
        /// <param name="setting"></param>
        private void SelectFromStandardizedData(ParameterSetting setting)
        {
            if (setting == null) throw new System.ArgumentNullException(nameof(setting));
            try
            {
                // The manager view model is prepared before the window opens: its tab selection is
                // refreshed, the manage tab is switched off through SetTabEnable and single-apply
                // mode is turned on.
                var managerVM = _managerService.GetManager();
                _managerService.UpdateTabSelection(managerVM);
                managerVM.SetTabEnable(showManage: false);
                managerVM.SingleApplyMode = true;
                var wnd = new Wnd_Manager(managerVM);
                _cmSetting = setting;
                // Any dialog result other than false counts as acceptance; a false result leaves
                // the setting untouched.
                if (wnd.ShowDialog() != false)
                {
                    if (_cmSetting == null) throw new System.InvalidOperationException(CommonResources.Error_NullSetting);
                    // The value comes from the selected system's selected value; if either is
                    // missing, the null check below throws and the catch block reports it.
                    ValueEntry value = managerVM.SelectedSystem?.SelectedValue;
                    if (value == null) throw new System.Exception("No value was selected");
                    // Writes the entry's key and description, joined by the current separator
                    // settings, into the setting captured before the dialog opened.
                    _cmSetting.SetNewClassificationValue(value.Key, value.Description, Separator, true);
                }
                managerVM.SingleApplyMode = false;
            }
            catch (System.Exception ex)
            {
                // Every failure in the sequence above, including the explicit checks, is shown in
                // an error message box instead of propagating out of the command.
                AutodeskMessagebox.Show(CommonResources.Label_Error, CommonResources.Error_SelectFromCMFailed, ex.Message,
                    AutodeskMessagebox.AutodeskMessageboxImages.Error);
            }
        }

        /// <summary>
        /// Sets the use type in the classification setting.
        /// </summary>
        /// <param name="useType"></param>
        /// <param name="parameter"></param>
        private void SetStDUseType(ClassificationValueUseTypes useType, ParameterSetting parameter)
        {
            if (parameter == null) throw new System.ArgumentNullException(nameof(parameter));
            parameter.SetNewUseType(useType, Separator, false);
        }

        /// <summary>
        /// Clears current classification setting.
        /// </summary>
        /// <param name="setting"></param>
        private void ClearStDValues(ParameterSetting setting)
        {
            if (setting == null) throw new System.ArgumentNullException(nameof(setting));
            // Clearing is done by writing empty strings for the key, description and separator
            // through the same method that stores a selected value.
            setting.SetNewClassificationValue(string.Empty, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Sync properties of the selected items.
        /// </summary>
        /// <param name="p"></param>
        /// <param name="eventArgs"></param>
        private void OnParameterOnPropertyChanged(object p, PropertyChangedEventArgs eventArgs)
        {
            // The sender is a ParameterSetting because this handler is only attached to
            // ParameterSetting instances in the constructor.
            var parameter = (ParameterSetting)p;
            FamilyParameterSetting setting =
                SelectedParameters.FirstOrDefault(x => (object)x.ParameterSetting == parameter);
            // Edits on settings that are not part of the selection are ignored, so unselected rows
            // change independently.
            if (setting == null || !SelectedParameters.Contains(setting)) return;
            foreach (FamilyParameterSetting p1 in SelectedParameters.Where(x => (object)x.ParameterSetting != parameter))
            {
                // Only Value edits are mirrored; other property changes are ignored. Example: with
                // three rows selected, typing a value into one copies it into the other two.
                if (eventArgs.PropertyName == nameof(ParameterSetting.Value))
                {
                    p1.ParameterSetting.Value = parameter.Value;
                }
            }
        }
        #endregion
    }
}
