/*
 * Code-behind for a modal error dialog. It requires an ErrorDialogVM, which becomes the data
 * context for the bindings, and the OK button closes the window.
 */
using System;
using System.Windows;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    /// <summary>
    /// Interaction logic for Dlg_Errors.xaml
    /// </summary>
    public partial class Dlg_Errors
    {
        public Dlg_Errors(ErrorDialogVM vm)
        {
            if (vm == null)
                throw new ArgumentNullException(nameof(vm));
            InitializeComponent();
            DataContext = vm;
        }
        void Btn_OK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
