/*
 * Window over a ZoneManagerVM whose buttons call the view model to create, delete and fill zones.
 * Preview, highlight and isolate go to the zone connector with the selected zone and spaces. The
 * model preview is built once the window has loaded, and Save closes the window with a true
 * result.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Zone_Manager
{
  /// <summary>
  /// Zone manager: spaces by level, the zones and their spaces, and the model preview.
  /// </summary>
  public partial class Wnd_ZoneManager : Window
  {
    private readonly ZoneManagerVM _vm;
    private readonly IZoneConnectorService _connector;

    public Wnd_ZoneManager(ZoneManagerVM vm, IZoneConnectorService connector)
    {
      InitializeComponent();
      _vm = vm;
      _connector = connector;
      DataContext = _vm;
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      PreviewHost.Content = _connector.GetModelPreview(_vm.Spaces);
    }

    private void LbSpaces_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Applying only the removed and added items keeps SelectedSpaces in step with the list's
      // selection without rebuilding it.
      foreach (SpaceData sd in e.RemovedItems) _vm.SelectedSpaces.Remove(sd);
      foreach (SpaceData sd in e.AddedItems) _vm.SelectedSpaces.Add(sd);
    }

    private void BtnNewZone_Click(object sender, RoutedEventArgs e)
    {
      // A blank name creates no zone and leaves the text box as typed.
      if (string.IsNullOrWhiteSpace(TbZoneName.Text)) return;
      _vm.CreateZone(TbZoneName.Text);
      TbZoneName.Clear();
    }

    private void BtnDeleteZone_Click(object sender, RoutedEventArgs e)
    {
      if (_vm.SelectedZone != null) _vm.DeleteZone(_vm.SelectedZone);
    }

    private void BtnAssign_Click(object sender, RoutedEventArgs e)
    {
      if (_vm.SelectedZone != null) _vm.AssignSpaces(_vm.SelectedZone, _vm.SelectedSpaces);
    }

    private void BtnRemove_Click(object sender, RoutedEventArgs e)
    {
      // Spaces to remove come from the zone's own space list selection, not from SelectedSpaces.
      if (_vm.SelectedZone != null) _vm.RemoveSpaces(_vm.SelectedZone, LbZoneSpaces.SelectedItems.Cast<SpaceData>());
    }

    private void BtnHighlight_Click(object sender, RoutedEventArgs e)
    {
      // With no zone selected an empty array is passed, and level groupings are always empty.
      var zones = _vm.SelectedZone == null ? new ZoneData[0] : new[] { _vm.SelectedZone };
      _connector.HighlightChange(true, zones, _vm.SelectedSpaces, new LevelGrouping[0]);
    }

    private void CbIsolate_Changed(object sender, RoutedEventArgs e)
    {
      var zones = _vm.SelectedZone == null ? new ZoneData[0] : new[] { _vm.SelectedZone };
      // An indeterminate checkbox counts as unchecked.
      _connector.IsolateChange(CbIsolate.IsChecked == true, zones, _vm.SelectedSpaces, new LevelGrouping[0]);
    }

    private void BtnSave_Click(object sender, RoutedEventArgs e)
    {
      DialogResult = true;
    }
  }
}
