/*
 * Code-behind for four radio-button pairs, for families, floors, rooms and spaces, each choosing
 * bounding box or location point. Checking a button writes the matching ByBoundingBox flag on the
 * SettingManager. When the control's DataContext changes, the buttons are reloaded from that
 * object's properties.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Coords.xaml
    /// </summary>
    public partial class UC_Coords : UserControl
    {
        #region Contructors

        public UC_Coords()
        {
            InitializeComponent();
        }

        #endregion Contructors


        #region Event Handlers

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            // Reads the button's own DataContext rather than the control's; anything other than a
            // SettingManager is ignored.
            if (rb.DataContext is not SettingManager dc)
                return;

            // Only ByBoundingBox flags are written: a Box button stores true and its Point partner
            // stores false. For example, checking RbRoomPoint sets RoomsByBoundingBox to false.
            if (rb == RbFamBox)
                dc.FamilyByBoundingBox = true;
            else if (rb == RbFamPoint)
                dc.FamilyByBoundingBox = false;

            else if (rb == RbFloorBox)
                dc.FloorsByBoundingBox = true;
            else if (rb == RbFloorPoint)
                dc.FloorsByBoundingBox = false;

            else if (rb == RbRoomBox)
                dc.RoomsByBoundingBox = true;
            else if (rb == RbRoomPoint)
                dc.RoomsByBoundingBox = false;

            else if (rb == RbSpaceBox)
                dc.SpacesByBoundingBox = true;
            else if (rb == RbSpacePoint)
                dc.SpacesByBoundingBox = false;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Without a SettingManager, the buttons keep their current states.
            if (DataContext is not SettingManager dc)
                return;

            // Each button of a pair is loaded from its own property, ByBoundingBox for Box and
            // ByLocationPoint for Point, rather than one being derived from the other.
            RbFamBox.IsChecked = dc.FamilyByBoundingBox;
            RbFamPoint.IsChecked = dc.FamilyByLocationPoint;

            RbFloorBox.IsChecked = dc.FloorsByBoundingBox;
            RbFloorPoint.IsChecked = dc.FloorsByLocationPoint;

            RbRoomBox.IsChecked = dc.RoomsByBoundingBox;
            RbRoomPoint.IsChecked = dc.RoomsByLocationPoint;

            RbSpaceBox.IsChecked = dc.SpacesByBoundingBox;
            RbSpacePoint.IsChecked = dc.SpacesByLocationPoint;
        }
        #endregion Event Handlers
    }
}
