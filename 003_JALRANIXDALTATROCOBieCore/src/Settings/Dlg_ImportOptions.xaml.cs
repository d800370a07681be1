/*
 * Modal dialog that shows an ImportVM as its DataContext and lets the user choose which parts of
 * an import to apply. The Import button runs a routed command that stays disabled until at least
 * one of contacts, mapping or settings is chosen. Import and Cancel each close the window by
 * setting DialogResult to true or false.
 */
using static JALRANIX.DALTATRO.COBie.API.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction Logic - "Dlg_ImportOptions.xaml"
    /// </summary>
    public partial class Dlg_ImportOptions : Window
    {
        #region Fields

        private readonly ImportVM _vm;
        private readonly RoutedCommand _cmdImport = new RoutedCommand();

        #endregion


        #region Constructors

        public Dlg_ImportOptions(ImportVM vm)
        {
            InitializeComponent();
            _vm = vm;
            DataContext = _vm;


            // The window's CommandBindings supply the handlers, so the button only becomes a
            // working command once it is bound to the same command object.
            CommandBinding bindImport = new CommandBinding(_cmdImport, exec_Import, avail_Import);
            CommandBindings.Add(bindImport);
            BtnImport.Command = _cmdImport;
        }
        #endregion Constructors


        #region Event Handlers

        private void exec_Import(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void avail_Import(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only the three Import flags count here, so with all three false the button stays
            // disabled.
            e.CanExecute = _vm != null && (_vm.ImportContacts || _vm.ImportMapping || _vm.ImportSettings);
            e.Handled = true;
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }


        #endregion Event Handlers
    }
}
