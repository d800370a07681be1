/*
 * Handles the advanced-check editor: adding, deleting and inserting filters, reordering them by
 * drag and drop, and passing the reset, new, save and add-to-checkset buttons on to the
 * ConfiguratorVM in DataContext. Every filter edit acts on vm.AdvancedCheck.Filters. A drag runs
 * in steps: ListView_PreviewMouseLeftButtonDown records the press point, LI_MouseMove starts the
 * drag once the pointer has moved more than 5 units, ListViewItem_DragEnter draws a border line
 * where the filter will land, and LI_Drop moves it and clears the line.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
  /// <summary>
  /// Interaction logic for UC_Advanced.xaml.
  /// </summary>
  public partial class UC_Advanced : UserControl
  {
    /// <summary>
    /// Only this control binds the command, and the binding sits in its own CommandBindings, so the
    /// add-filter button inside the control finds it by routing.
    /// </summary>
    readonly RoutedCommand _cmdAddFilter = new RoutedCommand();

    /// <summary>
    /// Pointer position at the last left-button press in the list, in main-window coordinates;
    /// LI_MouseMove measures drag distance from it.
    /// </summary>
    private Point _lstMouse;

    public UC_Advanced()
    {
      InitializeComponent();

      CommandBinding bindAddFilter = new CommandBinding(_cmdAddFilter, exec_AddFilter, avail_Always);

      CommandBindings.Add(bindAddFilter);

      BtnAddFilter.Command = _cmdAddFilter;
    }

    void exec_AddFilter(object sender, ExecutedRoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      // Appends a new Filter built from the current AdvancedCheck and an empty string; when no
      // advanced check is loaded, nothing happens.
      vm.AdvancedCheck?.Filters.Add(new(vm.AdvancedCheck, string.Empty));
    }

    void avail_Always(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
      // Marking the event handled stops the CanExecute query from routing further up.
      e.Handled = true;
    }

    private void LI_MouseMove(object sender, MouseEventArgs e)
    {
      // Only react to a left-button drag on the item's border
      if ((e.LeftButton != MouseButtonState.Pressed) ||
          (sender is not ListViewItem lvi) ||
          e.OriginalSource is not Border)
        return;

      // Uses the same main-window coordinates as _lstMouse, so the distance below is meaningful.
      // For a press at (10,10), a move to (13,14) gives exactly 5 and is ignored, while (14,14)
      // gives about 5.66 and starts a drag.
      Point mousePos = Mouse.GetPosition(Application.Current.MainWindow);

      // Test for the minimum displacement, so drag operations are not initiated by mistake.
      if (Math.Sqrt(Math.Pow(_lstMouse.X - mousePos.X, 2) + Math.Pow(_lstMouse.Y - mousePos.Y, 2)) <= 5)
        return;

      // Drag the item
      if (lvi.DataContext is Filter)
      {
        DragDrop.DoDragDrop(lvi, lvi.DataContext, DragDropEffects.Move);
      }
    }

    /// <summary>
    /// Allows a move only while the pointer is over an element whose DataContext is a Filter; other
    /// drag data is left unhandled.
    /// </summary>
    private void LI_DragOver(object sender, DragEventArgs e)
    {
      // If the data object from drag and drop operation is a Filter object then set the drag effects.
      if (sender is not FrameworkElement fe ||
          e.Data.GetDataPresent(typeof(Filter)) == false)
        return;

      object dropData = e.Data.GetData(typeof(Filter));

      e.Effects = (fe.DataContext is Filter) && !Equals(dropData, fe) ? DragDropEffects.Move : DragDropEffects.None;
      e.Handled = true;
    }

    private void LI_Drop(object sender, DragEventArgs e)
    {
      // If the data object from drag and drop operation is a Filter object
      // then move it to the drop location.
      if (sender is not ListViewItem lvi)
        return;

      // Null when the row under the pointer does not hold a Filter, and then nothing is moved.
      Filter dropTarget = lvi.DataContext as Filter;

      if (dropTarget != null &&
          e.Data.GetDataPresent(typeof(Filter)))
      {
        Filter dragSource = e.Data.GetData(typeof(Filter)) as Filter;

        if (dragSource == null)
          return;

        if (dragSource != dropTarget)
        {
          // Move item in Filters
          dragSource.Check.Filters.Move(dragSource.Check.Filters.IndexOf(dragSource), dragSource.Check.Filters.IndexOf(dropTarget));

          // Removes the indicator line drawn by ListViewItem_DragEnter.
          lvi.BorderThickness = new(0);
        }
      }

      e.Handled = true;
    }

    private void ListViewItem_DragEnter(object sender, DragEventArgs e)
    {
      if (sender is not ListViewItem lvi ||
          e.Data.GetDataPresent(typeof(Filter)) == false ||
          lvi.DataContext is not Filter filter ||
          DataContext is not ConfiguratorVM vm)
        return;

      Filter dragSource = e.Data.GetData(typeof(Filter)) as Filter;

      e.Effects = (dragSource != filter) ? DragDropEffects.Move : DragDropEffects.None;

      // A target below the source gets a bottom line and a target above it a top line, showing
      // which side the filter will land on. Dropping onto itself gives None and draws no line.
      if (e.Effects == DragDropEffects.Move)
        lvi.BorderThickness = vm.AdvancedCheck.Filters.IndexOf(filter) > vm.AdvancedCheck.Filters.IndexOf(dragSource) ? new(0, 0, 0, 3) : new(0, 3, 0, 0);

      e.Handled = true;
    }

    private void ListViewItem_DragLeave(object sender, DragEventArgs e)
    {
      if (sender is not ListViewItem lvi)
        return;

      // Clears any indicator line when the pointer leaves the row without dropping.
      lvi.BorderThickness = new(0);
    }

    private void BtnDelete_Click(object sender, RoutedEventArgs e)
    {
      if (sender is not FrameworkElement fe ||
          fe.DataContext is not Filter filter ||
          DataContext is not ConfiguratorVM vm)
        return;

      // Removes the filter of the row whose delete button was clicked.
      vm.AdvancedCheck.Filters.Remove(filter);
    }

    private void ListView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      // Recorded on the preview (tunnelling) event, so the start point is stored before the item
      // handles the press.
      _lstMouse = Mouse.GetPosition(Application.Current.MainWindow);
    }

    private void BtnAddToCheckset_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      // The confirmation box appears only when AddAdvanced reports success.
      if (vm.AddAdvanced())
      {
        AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, MCResources.Label_CheckAddedTitle, MCResources.Label_CheckAddedText, AutodeskMessagebox.AutodeskMessageboxImages.OK, null, AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.OK);
      }
    }

    private void BtnReset_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      vm.ResetAdvanced();
    }

    private void BtnNew_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      vm.NewAdvanced();
    }

    private void BtnSaveCheckset_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      vm.SaveAdvanced();
    }

    private void MiDelete_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm ||
          sender is not MenuItem mi ||
          mi.DataContext is not Filter filter)
        return;

      // Same removal as BtnDelete_Click, but the filter comes from the context menu item's
      // DataContext.
      vm.AdvancedCheck.Filters.Remove(filter);
    }

    private void MiAddAbove_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm ||
          sender is not MenuItem mi ||
          mi.DataContext is not Filter filter)
        return;

      // Inserting at the filter's own index shifts it down by one, so the new empty filter appears
      // directly above it.
      vm.AdvancedCheck.Filters.Insert(vm.AdvancedCheck.Filters.IndexOf(filter), new(vm.AdvancedCheck, string.Empty));
    }

    private void MiAddBelow_Click(object sender, RoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm ||
          sender is not MenuItem mi ||
          mi.DataContext is not Filter filter)
        return;

      // Index plus one places the new filter below. For the last filter this equals Count, and
      // Insert then appends.
      vm.AdvancedCheck.Filters.Insert(vm.AdvancedCheck.Filters.IndexOf(filter) + 1, new(vm.AdvancedCheck, string.Empty));
    }
  }
}
