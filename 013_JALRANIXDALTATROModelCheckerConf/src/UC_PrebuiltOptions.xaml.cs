/*
 * Handles the buttons of the prebuilt-check editing panel by passing each click to the
 * ConfiguratorVM found in the DataContext. Every handler does nothing if the DataContext is some
 * other type. Back and a successful add both close the editor by clearing ShowPrebuiltEdit,
 * IsEditingPrebuilt and PrebuiltCheck in the same order. Reset, new and save leave the panel open
 * and hand the work to the view model.
 */
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_PrebuiltOptions.xaml
    /// </summary>
    public partial class UC_PrebuiltOptions : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UC_PrebuiltOptions"/> class.
        /// </summary>
        public UC_PrebuiltOptions()
        {
            InitializeComponent();
        }

        #region Events

        private void BtnBack_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is ConfiguratorVM cfg))
                return;

            cfg.ShowPrebuiltEdit = false;
            cfg.IsEditingPrebuilt = false;
            cfg.PrebuiltCheck = null;
        }

        private void BtnAddToCheckset_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is ConfiguratorVM cfg))
                return;

            // A false result from AddPrebuilt stops here, so no confirmation is shown and the
            // editor stays open with its current check.
            if (!cfg.AddPrebuilt())
                return;

            AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Label_CheckAddedTitle, MCResources.Label_CheckAddedTextPrebuilt, AutodeskMessagebox.AutodeskMessageboxImages.None, null, AutodeskMessagebox.AutodeskMessageboxResults.Ok, AutodeskMessagebox.AutodeskMessageboxResults.Ok);

            cfg.ShowPrebuiltEdit = false;
            cfg.IsEditingPrebuilt = false;
            cfg.PrebuiltCheck = null;
        }

        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is ConfiguratorVM cfg))
                return;

            cfg.ResetPrebuilt();
        }

        private void BtnNew_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is ConfiguratorVM cfg))
                return;

            // The new check takes its CheckType from the current PrebuiltCheck, so it keeps the
            // same type as the check being edited.
            cfg.NewPrebuilt(new PrebuiltCheck(cfg.PrebuiltCheck.CheckType));
        }

        private void BtnSaveCheckset_Click(object sender, RoutedEventArgs e)
        {
            if (!(this.DataContext is ConfiguratorVM cfg))
                return;

            cfg.SavePrebuilt();
        }

        #endregion
    }
}
