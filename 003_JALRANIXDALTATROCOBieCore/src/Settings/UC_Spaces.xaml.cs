/*
 * Sets AsRoom on every CategoryData in the bound SettingManager's CategorySettings. Two buttons
 * force all categories one way. Three others copy a per-category preset (AllMepOption,
 * MepRunOption or DefaultOption), setting AsRoom true exactly when that preset is
 * RoomOptionTypes.Room. Each handler does nothing unless a SettingManager is bound.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.Common.Core.Extensions;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Spaces.xaml
    /// </summary>
    public partial class UC_Spaces : UserControl
    {
        public UC_Spaces()
        {
            InitializeComponent();
        }

        private void btn_AllRooms_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is SettingManager settings))
                return;

            foreach (CategoryData currentCat in settings.CategorySettings)
            {
                // Every category is set to true, regardless of its presets.
                currentCat.AsRoom = true;
            }
        }

        private void btn_AllSpaces_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is SettingManager settings))
                return;

            foreach (CategoryData currentCat in settings.CategorySettings)
            {
                currentCat.AsRoom = false;
            }
        }

        private void btn_SpacesMEP_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is SettingManager settings))
                return;

            foreach (CategoryData currentCat in settings.CategorySettings)
            {
                // A preset with any value other than Room sets AsRoom to false.
                currentCat.AsRoom = currentCat.AllMepOption == RoomOptionTypes.Room;
            }
        }

        private void btn_MEPRuns_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is SettingManager settings))
                return;

            foreach (CategoryData currentCat in settings.CategorySettings)
            {
                currentCat.AsRoom = currentCat.MepRunOption == RoomOptionTypes.Room;
            }
        }

        private void btn_Default_Click(object sender, RoutedEventArgs e)
        {
            if (!(DataContext is SettingManager settings))
                return;

            foreach (CategoryData currentCat in settings.CategorySettings)
            {
                currentCat.AsRoom = currentCat.DefaultOption == RoomOptionTypes.Room;
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Skips wheel events already handled; otherwise the event is handed to the
            // PassScrollingEventToParent extension together with MouseWheelEvent.
            if (!(sender is ScrollViewer scrollviewer) || e.Handled)
                return;

            scrollviewer.PassScrollingEventToParent(MouseWheelEvent, e);
        }
    }
}
