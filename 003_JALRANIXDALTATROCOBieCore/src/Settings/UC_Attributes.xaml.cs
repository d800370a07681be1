/*
 * Code-behind that acts on the Attributes of a SettingManager DataContext. Check All and Check
 * None set IsChecked on every item. The expand and collapse menu items call ExpandBranch on every
 * item or on the single entry behind the clicked menu item. Each handler does nothing when its
 * DataContext is not of the expected type.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Attributes.xaml
    /// </summary>
    public partial class UC_Attributes : UserControl
    {
        public UC_Attributes()
        {
            InitializeComponent();
        }

        private void BtnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not SettingManager dc)
                return;

            // Only the top-level Attributes entries are set here.
            foreach (var item in dc.Attributes)
                item.IsChecked = true;
        }

        private void BtnCheckNone_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not SettingManager dc)
                return;

            foreach (var item in dc.Attributes)
                item.IsChecked = false;
        }

        private void MiExpandAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not SettingManager dc)
                return;

            // The List.ForEach call requires Attributes to be a List; ExpandBranch gets true here
            // and false in the collapse handler.
            dc.Attributes.ForEach(x => x.ExpandBranch(true)); 
        }

        private void MiCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is not SettingManager dc)
                return;

            dc.Attributes.ForEach(x => x.ExpandBranch(false));
        }

        private void MiExpandBranch_Click(object sender, RoutedEventArgs e)
        {
            // The clicked MenuItem's own DataContext must be a CategoryParameterData; any other
            // item is ignored.
            if (sender is not MenuItem mi 
                || mi.DataContext is not CategoryParameterData cpd)
                return;

            cpd.ExpandBranch(true);
        }

        private void MiCollapseBranch_Click(object sender, RoutedEventArgs e)
        {
            if (sender is not MenuItem mi
                || mi.DataContext is not CategoryParameterData cpd)
                return;

            cpd.ExpandBranch(false);
        }
    }
}
