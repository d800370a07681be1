/*
 * Gives the schedules page Select All and Select None buttons, both routed through SetAllSchedules
 * on the SettingManager bound as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Schedules.xaml
    /// </summary>
    public partial class UC_Schedules : UserControl
    {
        public UC_Schedules()
        {
            InitializeComponent();
        }

        private void btn_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            SetAllSchedules(true);
        }

        private void btn_SelectNone_Click(object sender, RoutedEventArgs e)
        {
            SetAllSchedules(false);
        }

        /// <summary>
        /// Writes the same value to all twelve schedule flags below, from Levels to OmniClass; with
        /// no SettingManager bound, nothing changes. A flag added to the page must also be set here
        /// for these buttons to cover it.
        /// </summary>
        private void SetAllSchedules(bool setValue)
        {
            if (!(DataContext is SettingManager settingManager))
                return;

            settingManager.Levels = setValue;
            settingManager.Families = setValue;
            settingManager.Doors = setValue;
            settingManager.Windows = setValue;
            settingManager.Types = setValue;
            settingManager.Spaces = setValue;
            settingManager.Rooms = setValue;
            settingManager.DuctSystems = setValue;
            settingManager.PipeSystems = setValue;
            settingManager.ElectricalCircuits = setValue;
            settingManager.SwitchSystems = setValue;
            settingManager.OmniClass = setValue;
        }
    }
}
