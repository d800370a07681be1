/*
 * Code-behind that copies the tree view's selected node into the view model's SelectedParameter
 * whenever the selection changes.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Logique d'interaction pour UC_SubcategoryParameter.xaml
    /// </summary>
    public partial class UC_SubcategoryParameter
    {
        public UC_SubcategoryParameter()
        {
            InitializeComponent();
        }

        private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Check vm
            if (DataContext is not SubcategoryParameterSelectionVM viewModel)
                return;

            // Any node that is not a SharedParameterData, or no node at all, sets
            // SelectedParameter to null so it never keeps an earlier choice.
            if (e.NewValue is SharedParameterData parameter)
            {
                // Set selected parameter definition
                viewModel.SelectedParameter = parameter;
            }
            else
            {
                viewModel.SelectedParameter = null;
            }
        }
    }
}
