/*
 * Modal yes/no dialog that lists strings passed in by the caller and reports the user's answer
 * through DialogResult. The constructor copies the strings into FileList and makes the window its
 * own data context, so the XAML can bind to FileList and DialogTitle. Each button sets
 * DialogResult and closes the window.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;

namespace JALRANIX.DALTATRO.ModelChecker.Core
{
    public partial class Dlg_Overwrite : Window
    {
        #region public properties

        public ObservableCollection<string> FileList { get; }

        public string DialogTitle => 
            string.Format(Common.API.Localization.CommonResources.Label_DialogTitleFormat,
                Common.API.Localization.CommonResources.Application_Title_MC_Short);

        #endregion public properties

        #region Constructor

        public Dlg_Overwrite(IEnumerable<string> duplicates)
        {
            this.InitializeComponent();
            this.FileList = new ObservableCollection<string>(duplicates);
            // FileList is assigned before the data context is set, so bindings see the filled
            // collection on their first read.
            this.DataContext = this;
        }

        #endregion Constructor

        #region event handlers

        private void BtnYes_Click(object sender, RoutedEventArgs e)
        {
            // When the window is shown with ShowDialog, that call returns this value: true for
            // Yes, false for No.
            this.DialogResult = true;
            this.Close();
        }

        private void BtnNo_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        #endregion event handlers
    }
}
