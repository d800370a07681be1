/*
 * Code-behind for the assignment view that copies the grid's selection into the view model's
 * selected parameter list and keeps placeholder rows out of both.
 */
using System.Linq;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;
using Telerik.Windows.Controls;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI;

public partial class UC_Assign : UserControl
{
    public UC_Assign()
    {
        InitializeComponent();
    }

    private void RadGridView_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
    {
        var grid = sender as RadGridView;
        if (grid == null || !(DataContext is AssignVM vm)) return;

        vm.SelectedParameters.Clear();
        // The selection is copied first because the loop removes placeholder rows from the grid's
        // own selected items while it walks them.
        var selectedProperties = grid.SelectedItems.OfType<ParameterSettingVM>().ToList();
        foreach (var property in selectedProperties)
            if (property.Setting.IsPlaceholder)
                grid.SelectedItems.Remove(property);
            else
                vm.SelectedParameters.Add(property);
    }
}
