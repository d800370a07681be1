using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Dialog Add Parameter.
    /// </summary>
    public partial class Dlg_AddParameter
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Dlg_AddParameter"/> class.
        /// </summary>
        /// <param name="vm">ViewModel for the dialog.</param>
        public Dlg_AddParameter(AddParameterVM vm)
        {
            InitializeComponent();
            // The handlers below cast DataContext back to this view model type and do nothing if
            // it differs.
            DataContext = vm;

            // Assign dialog closing to event
            vm.CloseDialog += result => DialogResult = result;
        }

        private void DataControl_OnSelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            if (sender is not RadGridView dataControl ||
                DataContext is not AddParameterVM viewModel)
                return;

            // Rebuilt from the grid selection on every change, so removed rows also leave the view
            // model list.
            viewModel.SelectedParameters.Clear();

            foreach (SharedParameterData parameter in dataControl.SelectedItems.OfType<SharedParameterData>())
            {
                viewModel.SelectedParameters.Add(parameter);
            }
        }
    }
}
