/*
 * Code-behind for a grid of parameter settings. A left click opens the grid's context menu. Each
 * selection change rebuilds the view model's SelectedParameters from the grid's selected rows and
 * removes placeholder rows from the grid's selection. Two buttons collapse or expand every group
 * in RgvParameters.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Logique d'interaction pour UC_OtherParameters.xaml
    /// </summary>
    public partial class UC_OtherParameters
    {
        public UC_OtherParameters()
        {
            InitializeComponent();
        }

        private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is not FrameworkElement grid || grid.ContextMenu == null)
                return;

            // The context menu sits in its own popup tree, so it is given the grid's DataContext
            // explicitly for its bindings, and PlacementTarget anchors it to the grid before it
            // opens.
            grid.ContextMenu.DataContext = grid.DataContext;
            grid.ContextMenu.PlacementTarget = grid;
            grid.ContextMenu.IsOpen = true;
        }

        private void RadGridView_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (sender is not RadGridView dataControl ||
                DataContext is not OtherParametersVM viewModel)
                return;

            // Clearing first means the list holds only this pass's rows instead of piling up
            // across changes.
            viewModel.SelectedParameters.Clear();

            // ToList takes a snapshot because the loop may remove items from SelectedItems, which
            // would otherwise change the collection being enumerated.
            foreach (ParameterSetting parameter in dataControl.SelectedItems.OfType<ParameterSetting>().ToList())
            {
                // A placeholder row is deselected and the handler stops, so parameters after it in
                // the snapshot are not added in this call.
                if (parameter.IsPlaceholder)
                {
                    dataControl.SelectedItems.Remove(parameter);
                    return;
                }
                else
                {
                    viewModel.SelectedParameters.Add(parameter);
                }
            }
        }

        private void BtnCollapse_OnClick(object sender, RoutedEventArgs e)
        {
            // With no grouping applied, Groups is empty and nothing changes.
            foreach (IGroup group in RgvParameters.Items.Groups.OfType<IGroup>())
            {
                RgvParameters.CollapseGroup(group);
            }
        }

        private void BtnExpand_OnClick(object sender, RoutedEventArgs e)
        {
            foreach (IGroup group in RgvParameters.Items.Groups.OfType<IGroup>())
            {
                RgvParameters.ExpandGroup(group);
            }
        }
    }
}
