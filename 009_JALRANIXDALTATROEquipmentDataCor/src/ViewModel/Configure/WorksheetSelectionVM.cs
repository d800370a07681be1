using System.Collections.ObjectModel;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

/// <summary>
/// ViewModel class on which classification system was selected for the equipment.
/// </summary>
public class WorksheetSelectionVM : NotifyBase
{
    private ClassificationSystem? _selectedSystem;

    /// <summary>
    /// Gets and sets the selected classification system.
    /// </summary>
    public ClassificationSystem? SelectedSystem
    {
        get => _selectedSystem;
        set
        {
            // Reference comparison; selecting the same system object again raises no change.
            if (_selectedSystem == value) return;
            _selectedSystem = value;
            OnPropertyChanged(nameof(SelectedSystem));
        }
    }

    /// <summary>
    /// Gets the list of all available classification systems.
    /// </summary>
    public ObservableCollection<ClassificationSystem> AllSystems { get; }

    /// <summary>
    /// Constructor of WorksheetSelectionVM.
    /// </summary>
    public WorksheetSelectionVM()
    {
        // Starts empty; the list must be filled from outside before a system can be chosen.
        AllSystems = new();
    }
}
