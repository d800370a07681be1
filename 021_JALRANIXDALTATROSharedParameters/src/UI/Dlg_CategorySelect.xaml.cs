/*
 * Hosts the category selection view model as a dialog and closes with the result that the view
 * model reports through its close event.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;

namespace JALRANIX.DALTATRO.SharedParameters.Core.UI
{
    public partial class Dlg_CategorySelect : Window
    {
        public Dlg_CategorySelect(CategorySelectVM vm)
        {
            if (vm == null) throw new ArgumentNullException(nameof(vm));
            InitializeComponent();

            vm.CloseDialog += (result => DialogResult = result);

            DataContext = vm;
        }
    }
}
