/*
 * Keeps the grid of extra shared parameters, grouped by classification grouping key, and the
 * commands that the grid's rows and group headers call. Every row added to Parameters is hooked so
 * that a change to group, instance flag or default value on one selected row is copied to the
 * other selected rows. SharedParameterFile must be set before the add command runs, because the
 * add dialog lists its parameters. A grouping key whose last real row is removed gets a
 * placeholder row with an empty Id, and that placeholder is dropped again once real parameters are
 * added to the key. Picking a classification value opens the manager window with one tab enabled
 * and writes the chosen key and description into the row, using the current Separator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;
using Telerik.Windows.Data;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

/// <summary>
/// ViewModel class for all step 3 intermittent parameters.
/// </summary>
public class OtherParametersVM : NotifyBase
{
    #region Private fields
    private string _separator;
    private readonly IDisplayUnitService _displayUnitService;
    /// <summary>
    /// Row being edited through the classification manager. It is set just before the manager
    /// dialog opens and read after the dialog closes.
    /// </summary>
    private ParameterSetting? _cmSetting;
    private readonly IManagerService _managerService;

    #endregion Private fields

    #region Public properties

    /// <summary>
    /// Gets and sets the separator character when using a concatenation classification value use type option.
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
    /// Gets the list of all parameters that will be encoded on the equipment.
    /// </summary>
    public ObservableCollection<ParameterSetting> Parameters { get; }

    /// <summary>
    /// Gets the list of all available groups that can be grouped by in the datagrid.
    /// </summary>
    public ObservableCollection<RevitParameterGroupData> GroupOptions { get; }

    /// <summary>
    /// Gets the list of all selected parameters.
    /// </summary>
    public ObservableCollection<ParameterSetting> SelectedParameters { get; }

    /// <summary>
    /// Gets the command to select or edit a classification value.
    /// </summary>
    public ICommand CmdSelectFromStD { get; }

    /// <summary>
    /// Gets the command to set the 'use type' to number only.
    /// </summary>
    public ICommand CmdSetStDUseTypeNumber { get; }

    /// <summary>
    /// Gets the command to set the 'use type' to description only.
    /// </summary>
    public ICommand CmdSetStDUseTypeDescription { get; }

    /// <summary>
    /// Gets the command to set the 'use type' to Both.
    /// </summary>
    public ICommand CmdSetStDUseTypeBoth { get; }

    /// <summary>
    /// Gets the command to clear the classification value.
    /// </summary>
    public ICommand CmdClearStDValue { get; }

    /// <summary>
    /// Gets the command to add a new parameter.
    /// </summary>
    public ICommand CmdAddParameter { get; }

    /// <summary>
    /// Gets the command to remove a parameter.
    /// </summary>
    public ICommand CmdRemoveParameter { get; }

    /// <summary>
    /// Gets and sets the loaded shared parameter file.
    /// </summary>
    public SharedParameterFileData? SharedParameterFile { get; set; }
    #endregion Public properties

    #region Constructors
    
    /// <summary>
    /// Constructor of the OtherParametersVM
    /// </summary>
    /// <param name="revitParameterGroupService">Accessor for all revit parameter groups.</param>
    /// <param name="displayUnitService">Accessor for all display units.</param>
    /// <param name="managerService">Accessor for the classification manager.</param>
    /// <exception cref="ArgumentNullException">Thrown when any of the constructor arguments is null.</exception>
    public OtherParametersVM(IRevitParameterGroupService revitParameterGroupService, IDisplayUnitService displayUnitService, IManagerService managerService)
    {
        // The group service is only used here to fill GroupOptions, so it is not stored.
        if (revitParameterGroupService is null) throw new ArgumentNullException(nameof(revitParameterGroupService));
        _displayUnitService = displayUnitService ?? throw new ArgumentNullException(nameof(displayUnitService));
        _managerService = managerService ?? throw new ArgumentNullException(nameof(managerService));
        // The groups are read and sorted by display name once, so changes in the service after
        // construction are not shown.
        GroupOptions = new ObservableCollection<RevitParameterGroupData>(revitParameterGroupService.GetAllUserVisibleGroups().OrderBy(x => x.DisplayName));
        // The default separator is ":". It is passed on when a classification value or a use type
        // is written to a row.
        _separator = ":";
        Parameters = new ObservableCollection<ParameterSetting>();
        SelectedParameters = new ObservableCollection<ParameterSetting>();
        // Only added rows are subscribed. Rows that are not in SelectedParameters are ignored by
        // the handler anyway.
        Parameters.CollectionChanged += (sender, args) =>
        {
            // NewItems is null for Remove and Reset actions, so the pattern check also covers
            // those cases, not just an empty list.
            if(args.NewItems is not { Count : > 0 }) return;
            foreach (var param in args.NewItems.OfType<ParameterSetting>())
            {
                param.PropertyChanged += OnParameterOnPropertyChanged;
            }
        };

        #region Commands

        CmdSelectFromStD = new RelayCommand(parameter =>
        {
            // The grid must pass the row itself as the command parameter. Each row command checks
            // this the same way.
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            SelectFromStandardizedData(param);
        });

        CmdSetStDUseTypeNumber = new RelayCommand(parameter =>
        {
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            SetCmUseType(ClassificationValueUseTypes.NumberOnly, param);
        });

        CmdSetStDUseTypeDescription = new RelayCommand(parameter =>
        {
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            SetCmUseType(ClassificationValueUseTypes.DescriptionOnly, param);
        });

        CmdSetStDUseTypeBoth = new RelayCommand(parameter =>
        {
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            SetCmUseType(ClassificationValueUseTypes.Both, param);
        });

        CmdClearStDValue = new RelayCommand(parameter =>
        {
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            ClearCmValues(param);
        });

        CmdAddParameter = new RelayCommand(parameter =>
        {
            ParameterSetting param;
            // The add command gets a grid group rather than a row. Its first item supplies the
            // grouping key and display name, which is why a group must never be left empty. An
            // empty group makes First throw before the else branch is reached.
            if (parameter is IGroup group && group.Items.Cast<ParameterSetting>().First() is { } defaultSetting)
            {
                param = defaultSetting;
            }
            else throw new InvalidOperationException("Command parameter was not type IGroup or ParameterSetting was not found");

            // The null-forgiving operators assume that every row carries a grouping key and a
            // display name.
            AddParameter(param.GroupingKey!, param.GroupingDisplay!);
        });

        CmdRemoveParameter = new RelayCommand(parameter =>
        {
            if (parameter is not ParameterSetting param) throw new ArgumentException("Command parameter should be of type ParameterSetting");
            RemoveParameter(param);
        });
        #endregion Commands
    }
    #endregion Constructors

    #region Private methods
    private void AddParameter(string groupKey, string groupDisplay)
    {
        // Every failure here, including the explicit throws, is shown to the user in a message box
        // and is not passed on to the caller.
        try
        {
            if (SharedParameterFile == null) throw new InvalidOperationException(EquipmentDataResources.Error_SharedParameterFileNullOnAdd);
            var viewModel = new AddParameterVM();
            foreach (var parameter in SharedParameterFile.Groups.SelectMany(x => x.Parameters))
            {
                viewModel.Parameters.Add(parameter);
            }
            var dialog = new Dlg_AddParameter(viewModel);
            // If the dialog is cancelled or closed, nothing changes and any placeholder row stays.
            if (dialog.ShowDialog() != true) return;
            if (!viewModel.SelectedParameters.Any()) throw new InvalidOperationException(EquipmentDataResources.Error_NoParametersSelected);
            // Duplicates are only checked within the same grouping key. For example, if key A
            // already holds parameter X and the user picks X and Y, only Y is added, while X could
            // still be added under a different key.
            var existingParameterIds = Parameters.Where(x => x.GroupingKey == groupKey).Select(x => x.Parameter.Id).ToList();
            foreach (var parameter in viewModel.SelectedParameters.Where(x => !existingParameterIds.Contains(x.Id)))
            {
                var newParameter = new ParameterSetting(parameter)
                {
                    GroupingKey = groupKey,
                    GroupingDisplay = groupDisplay,
                };

                if (parameter.ParameterType == ParameterTypes.Number)
                {
                    // Number parameters get the display units that are valid for their unit type.
                    // The first unit is preselected, or the display unit stays null when the list
                    // is empty.
                    newParameter.UnitOptions.AddRange(_displayUnitService.GetValidDisplayUnits(parameter.UnitTypeEnumValue));
                    newParameter.DisplayUnit = newParameter.UnitOptions.FirstOrDefault();
                }
                Parameters.Add(newParameter);
            }

            // The placeholder is removed only after the new rows are in, so the group keeps at
            // least one item throughout.
            var placeholder = Parameters.FirstOrDefault(x => x.Parameter.Id == Guid.Empty && x.GroupingKey == groupKey);
            if (placeholder != null) Parameters.Remove(placeholder);
        }

        catch (Exception ex)
        {
            AutodeskMessagebox.Show(CommonResources.Label_Error, EquipmentDataResources.Error_ParameterAddFailed, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    private void RemoveParameter(ParameterSetting parameter)
    {
        if (parameter == null) throw new ArgumentNullException(nameof(parameter));
        string groupValue = parameter.GroupingKey!;
        Parameters.Remove(parameter);
        // When the removed row was the last one for its key, a placeholder row takes over the key
        // and display name. This keeps the group in the grid, so the add command can still read
        // the key from it.
        if (Parameters.All(x => x.GroupingKey != groupValue))
        {
            Parameters.Add(new ParameterSetting(SharedParameterData.GetPlaceholderParameterData())
            {
                GroupingKey = groupValue,
                GroupingDisplay = parameter.GroupingDisplay,
            });
        }
    }

    private void SelectFromStandardizedData(ParameterSetting setting)
    {
        if (setting == null) throw new ArgumentNullException(nameof(setting));
        try
        {
            var classificationManagerViewModel = _managerService.GetManager();
            _managerService.UpdateTabSelection(classificationManagerViewModel, null);
            // The manager window opens with only its second tab enabled and in single-apply mode,
            // so the user picks one value for this row.
            classificationManagerViewModel.SetTabEnable(false, true, false, false, false, false);
            classificationManagerViewModel.SingleApplyMode = true;
            var dlg = new Wnd_Manager(classificationManagerViewModel);
            _cmSetting = setting;
            // A null dialog result is treated like acceptance, because only an explicit false
            // skips writing the value.
            if (dlg.ShowDialog() != false)
            {
                if (_cmSetting == null) throw new InvalidOperationException(CommonResources.Error_NullSetting);
                var selectedEntry = classificationManagerViewModel.SelectedSystem?.SelectedValue;
                // A closed dialog without a selected value counts as a failure and ends up in the
                // message box below.
                if (selectedEntry == null) throw new Exception("No value was selected");
                _cmSetting.SetNewClassificationValue(selectedEntry.Key, selectedEntry.Description, Separator, true);
            }
            classificationManagerViewModel.SingleApplyMode = false;
        }
        catch (Exception ex)
        {
            AutodeskMessagebox.Show(CommonResources.Label_Error, CommonResources.Error_SelectFromCMFailed, ex.Message, AutodeskMessagebox.AutodeskMessageboxImages.Error);
        }
    }

    private void SetCmUseType(ClassificationValueUseTypes useType, ParameterSetting parameter)
    {
        if (parameter == null) throw new ArgumentNullException(nameof(parameter));
        // The current Separator is passed on, so the use type that is applied also takes the
        // separator in effect at that moment.
        parameter.SetNewUseType(useType, Separator, true);
    }

    private void ClearCmValues(ParameterSetting setting)
    {
        if (setting == null) throw new ArgumentNullException(nameof(setting));
        // Clearing writes empty strings for the key, the description and the separator alike.
        setting.SetNewClassificationValue(string.Empty, string.Empty, string.Empty, true);
    }

    private void OnParameterOnPropertyChanged(object p, PropertyChangedEventArgs eventArgs)
    {
        var parameter = (ParameterSetting)p;
        // Changes on a row that is not selected are not copied anywhere. Changes on a selected row
        // are copied to every other selected row.
        if (!SelectedParameters.Contains(parameter)) return;
        foreach (var setting in SelectedParameters.Where(x => x != parameter))
        {
            // Only these three properties are copied between rows; changes to any other property
            // are ignored.
            switch (eventArgs.PropertyName)
            {
                case nameof(ParameterSetting.RevitParameterGroup):
                    setting.RevitParameterGroup = parameter.RevitParameterGroup;
                    break;
                case nameof(ParameterSetting.Instance):
                    setting.Instance = parameter.Instance;
                    break;
                case nameof(ParameterSetting.DefaultValue):
                    setting.DefaultValue = parameter.DefaultValue;
                    break;
            }
        }
    }

    #endregion Private methods
}
