/*
 * Code-behind for a grid of family parameter settings. A left click opens the grid's context menu.
 * Each selection change copies the selected FamilyParameterSetting rows into the view model's
 * SelectedParameters.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;
using Telerik.Windows.Controls;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute
{
    /// <summary>
    /// Logique d'interaction pour UC_OtherParameterSetup.xaml
    /// </summary>
    public partial class UC_OtherParameterSetup
    {
        public UC_OtherParameterSetup()
        {
            InitializeComponent();
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is not FrameworkElement grid || grid.ContextMenu == null)
                return;

            // The menu is not in the grid's visual tree, so its DataContext is set by hand before
            // it is anchored to the grid and opened.
            grid.ContextMenu.DataContext = grid.DataContext;
            grid.ContextMenu.PlacementTarget = grid;
            grid.ContextMenu.IsOpen = true;
        }

        private void RadGridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (sender is not RadGridView dataControl ||
                DataContext is not OtherParameterSetupVM viewModel)
                return;

            // The list is rebuilt from empty on every change, and OfType skips rows of any other
            // type.
            viewModel.SelectedParameters.Clear();

            foreach (FamilyParameterSetting parameter in dataControl.SelectedItems.OfType<FamilyParameterSetting>())
            {
                viewModel.SelectedParameters.Add(parameter);
            }
        }
    }
}
