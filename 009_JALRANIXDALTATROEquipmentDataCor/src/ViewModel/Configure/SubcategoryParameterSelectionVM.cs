using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

/// <summary>
/// ViewModel class to store the selected subcategory parameter. Can also be used to select the data type of the parameter.
/// </summary>
public class SubcategoryParameterSelectionVM : NotifyBase
{
    /// <summary>
    /// Null means neither instance nor type has been chosen yet.
    /// </summary>
    private bool? _instance;
    private SharedParameterData? _parameter;
    private SharedParameterFileData? _sharedParameterFile;
    private ClassificationValueUseTypes _useType;
    /// <summary>
    /// Not set in the constructor, so it stays null until the view assigns a separator.
    /// </summary>
    private string _concatenation;
    private RevitParameterGroupData? _group;

    /// <summary>
    /// Gets and sets the imported shared parameter file.
    /// </summary>
    public SharedParameterFileData? SharedParameterFile
    {
        get => _sharedParameterFile;
        set
        {
            // Reference comparison; reassigning the same file object raises no change.
            if (_sharedParameterFile == value) return;
            _sharedParameterFile = value;
            OnPropertyChanged(nameof(SharedParameterFile));
        }
    } 

    /// <summary>
    /// Gets and sets the indicator if the parameter should be applied as Instance or Type parameter.
    /// </summary>
    public bool? ApplyAsInstance
    {
        get => _instance;
        set
        {
            if (_instance == value) return;
            _instance = value;
            OnPropertyChanged(nameof(ApplyAsInstance));
        }
    }

    /// <summary>
    /// Gets and sets the selected subcategory parameter to store the classification value in.
    /// </summary>
    public SharedParameterData? SelectedParameter
    {
        get => _parameter;
        set
        {
            // FinishVM listens for this notification to refresh its value-count text, so the
            // property name must stay as it is.
            if (_parameter == value) return;
            _parameter = value;
            OnPropertyChanged(nameof(SelectedParameter));
        }
    }

    /// <summary>
    /// Gets and sets the use type of the classification values.
    /// </summary>
    public ClassificationValueUseTypes UseType
    {
        get => _useType;
        set
        {
            if (_useType == value) return;
            _useType = value;
            OnPropertyChanged(nameof(UseType));
        }
    }

    /// <summary>
    /// Gets and sets the separator character when using a concatenation classification value use type option.
    /// </summary>
    public string ConcatenationValue
    {
        get => _concatenation;
        set
        {
            if (_concatenation == value) return;
            _concatenation = value;
            OnPropertyChanged(nameof(ConcatenationValue));
        }
    }

    /// <summary>
    /// Gets and sets the RevitParameterGroup that the chosen shared parameter should be grouped under on the equipment family.
    /// </summary>
    [Required]
    public RevitParameterGroupData? RevitParameterGroup
    {
        get => _group;
        set
        {
            if (_group == value) return;
            _group = value;
            OnPropertyChanged(nameof(RevitParameterGroup));
        }
    }

    /// <summary>
    /// Gets the list of all available parameter groups.
    /// </summary>
    public ObservableCollection<RevitParameterGroupData> GroupOptions { get; }

    /// <summary>
    /// Constructor of the SubcategoryParameterVM.
    /// </summary>
    /// <param name="revitParameterGroupService">Accessor to all RevitParameterGroups.</param>
    /// <exception cref="ArgumentNullException">Thrown when any of the constructor arguments is null.</exception>
    public SubcategoryParameterSelectionVM(IRevitParameterGroupService revitParameterGroupService)
    {
        if (revitParameterGroupService is null) throw new ArgumentNullException(nameof(revitParameterGroupService));
        // The same ordering as the other-parameters step, so both lists show the groups in
        // identical order.
        GroupOptions = new ObservableCollection<RevitParameterGroupData>(revitParameterGroupService.GetAllUserVisibleGroups().OrderBy(x => x.DisplayName));
    }
}
