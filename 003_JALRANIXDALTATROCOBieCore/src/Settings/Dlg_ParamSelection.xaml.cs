/*
 * Dialog that expects a List<ParamCheck> as its DataContext and lets the user tick parameters. OK
 * is enabled only while some entry is selected. Cancel returns false, and a double-click on a text
 * block accepts at once.
 */
using JALRANIX.DALTATRO.Common.API.Localization;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction Logic - "Dlg_ParamSelection.xaml"
    /// </summary>
    public partial class Dlg_ParamSelection : Window
    {
        #region Fields

        private readonly RoutedCommand _cmdOk = new RoutedCommand();
        #endregion


        #region Constructors

        public Dlg_ParamSelection()
        {
            InitializeComponent();
           
            CommandBinding bindOk = new CommandBinding(_cmdOk, exec_OK, avail_OK);
            CommandBindings.Add(bindOk);

            BtnImport.Command = _cmdOk;

            // Builds the window title from the same shared format and short application title that
            // ImportVM.DialogTitle uses.
            Title = string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short);
        }

        #endregion Constructors


        #region Event Handlers

        private void exec_OK(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void avail_OK(object sender, CanExecuteRoutedEventArgs e)
        {
            // If DataContext is null or is not a List<ParamCheck>, for example some other
            // collection type, the cast gives null and OK stays disabled.
            e.CanExecute = (DataContext as List<ParamCheck>)?.FirstOrDefault(x => x.IsSelected) != null;
            e.Handled = true;
        }

        private void btn_Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount above one catches double and triple left clicks. Setting DialogResult
            // directly closes the window with true.
            if (e.ClickCount > 1 && e.LeftButton == MouseButtonState.Pressed)
                DialogResult = true;
        }
        #endregion Event Handlers
    }
}
