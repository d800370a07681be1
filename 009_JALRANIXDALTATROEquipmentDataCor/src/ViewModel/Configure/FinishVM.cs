using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

/// <summary>
/// ViewModel class representing the Finish screen. Contains all information from all other steps to give a summary view.
/// </summary>
public class FinishVM : NotifyBase
{
    #region Private fields

    /// <summary>
    /// Only the collection is held, not a copy, so the summary follows later edits made on the
    /// other-parameters step.
    /// </summary>
    private readonly OtherParametersVM _otherParametersSettings;
    private StandardizedData.API.DataModel.ClassificationSystem? _system;

    #endregion Private fields

    #region Public properties

    /// <summary>
    /// Gets the selected and loaded shared parameter file.
    /// </summary>
    public SelectSharedParameterFileVM SharedParameterSettings { get; }

    /// <summary>
    /// Gets the selected parameter for the subcategory according to the chosen classification system.
    /// </summary>
    public SubcategoryParameterSelectionVM SubcategorySettings { get; }

    /// <summary>
    /// Gets and sets the classification system that is applied.
    /// </summary>
    public StandardizedData.API.DataModel.ClassificationSystem? ClassificationSystem
    {
        get => _system;
        set
        {
            // Reference comparison; assigning the same system again raises no notifications.
            if (_system == value) return;
            _system = value;
            OnPropertyChanged(nameof(ClassificationSystem));
            // Both the value count and the warning count read the system, so they are refreshed
            // together with it.
            OnPropertyChanged(nameof(ValueCountDisplay));
            OnPropertyChanged(nameof(WarningDisplay));
        }
    }

    /// <summary>
    /// Gets a formatted string with the amount of values that will be encoded to the selected subcategory parameter.
    /// </summary>
    public string ValueCountDisplay => string.Format(API.Localization.EquipmentDataResources.Display_ValueCount, 
        ClassificationSystem == null ? string.Empty : StandardizedData.API.Utility.GetLowestLevelValues(ClassificationSystem.TopLevelEntries).Count.ToString(),
        SubcategorySettings.SelectedParameter?.Name);

    /// <summary>
    /// Gets a formatted string with the amount of other parameters that will be encoded. 
    /// </summary>
    public string OtherParametersDisplay => string.Format(API.Localization.EquipmentDataResources.Display_OtherParametersApplied,
        _otherParametersSettings.Parameters.Count(x => x.Parameter.Id != Guid.Empty));

    /// <summary>
    /// Gets a formatted string with the amount of missing other parameters. Only shows if there are missing parameters.
    /// </summary>
    public string WarningDisplay => GetWarnings();

    #endregion Public properties

    #region Constructors

    /// <summary>
    /// Constructor of the FinishVM.
    /// </summary>
    /// <param name="sharedParameterSettings">Distinct ViewModel on whether a shared parameter file has been loaded, and if there are parameters within it.</param>
    /// <param name="subcategorySettings">Distinct ViewModel with the selected parameter for the subcategory.</param>
    /// <param name="otherParametersSettings">Distinct ViewModel with all the other parameters that will be encoded, including information on the classification values and their use type.</param>
    /// <exception cref="ArgumentNullException">Thrown when any of the constructor arguments is null.</exception>
    public FinishVM(SelectSharedParameterFileVM sharedParameterSettings, SubcategoryParameterSelectionVM subcategorySettings, OtherParametersVM otherParametersSettings)
    {
        // All three steps are held by reference, so the summary always reflects their current
        // state rather than a snapshot.
        SharedParameterSettings = sharedParameterSettings ?? throw new ArgumentNullException(nameof(sharedParameterSettings));
        SubcategorySettings = subcategorySettings ?? throw new ArgumentNullException(nameof(subcategorySettings));
        _otherParametersSettings = otherParametersSettings ?? throw new ArgumentNullException(nameof(otherParametersSettings));

        // Only collection changes are observed; edits to a setting already in the list do not
        // refresh these texts.
        _otherParametersSettings.Parameters.CollectionChanged += (sender, e) =>
        {
            OnPropertyChanged(nameof(OtherParametersDisplay));
            OnPropertyChanged(nameof(WarningDisplay));
        };

        // Only a change of the selected parameter affects the value-count text, so other property
        // changes are ignored.
        SubcategorySettings.PropertyChanged += (sender, e) =>
        {
            if (e.PropertyName == nameof(SubcategoryParameterSelectionVM.SelectedParameter)) OnPropertyChanged(nameof(ValueCountDisplay));
        };
    }

    #endregion Constructors

    #region Private methods

    /// <summary>
    /// Check if there are missing custom parameters.
    /// </summary>
    /// <returns>Formatted string with the amount of missing parameters.</returns>
    private string GetWarnings()
    {
        // Without a system there are no values to check, so no warning is shown.
        if (ClassificationSystem == null) return string.Empty;
        var missing = new List<StandardizedData.API.DataModel.ValueEntry>();
        foreach (StandardizedData.API.DataModel.ValueEntry value in StandardizedData.API.Utility.GetLowestLevelValues(ClassificationSystem.TopLevelEntries))
        {
            // Placeholder rows have an empty Id and do not count; a value is covered only by a
            // real parameter with its key. Example: 10 lowest-level values with 7 covered gives a
            // count of 3.
            if (_otherParametersSettings.Parameters.FirstOrDefault(x => x.Parameter.Id != Guid.Empty && x.GroupingKey == value.Key) == null) missing.Add(value);
        }

        // An empty string hides the warning entirely instead of reporting zero missing.
        if (!missing.Any()) return string.Empty;
        return string.Format(API.Localization.EquipmentDataResources.Warning_OtherParametersNotApplied, missing.Count);
    }

    #endregion Private methods
}
