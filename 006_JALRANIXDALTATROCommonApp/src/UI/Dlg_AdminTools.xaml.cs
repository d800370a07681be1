/*
 * The code-behind for the admin window. It rejects a null view model, loads the XAML, closes
 * itself whenever the view model raises CloseDialog, and binds to that view model.
 */
using JALRANIX.DALTATRO.Common.App.ViewModel;
using System;
using System.Windows;

namespace JALRANIX.DALTATRO.Common.App.UI
{
    public partial class Dlg_AdminTools : Window
    {
        public Dlg_AdminTools(AdminVM vm)
        {
            if (vm == null)
            {
                throw new ArgumentNullException(nameof(vm));
            }

            InitializeComponent();

            vm.CloseDialog += result => Close();
            DataContext = vm;
        }
    }
}
