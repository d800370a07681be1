/*
 * Wires three always-enabled routed commands to the browse-image, open and new buttons of the
 * general settings panel. Each handler acts only when the DataContext is a ConfiguratorVM. Open
 * and new pass straight to the view model, while browse-image shows a single-file picker and
 * stores the chosen path on the active check set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32;

using JALRANIX.DALTATRO.ModelChecker.Core;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
  /// <summary>
  /// Interaction logic for UC_GeneralSettings.xaml.
  /// </summary>
  public partial class UC_GeneralSettings : UserControl
  {
    /// <summary>
    /// Each command is private to this control and is bound in the constructor before being
    /// assigned to its button.
    /// </summary>
    readonly RoutedCommand _cmdBrowseImage = new();
    readonly RoutedCommand _cmdOpen = new();
    readonly RoutedCommand _cmdNew = new();

    public UC_GeneralSettings()
    {
      InitializeComponent();

      // All three bindings share avail_Always, so the buttons are never disabled by command state.
      CommandBinding bindBrowseImage = new(_cmdBrowseImage, exec_BrowseImage, avail_Always);
      CommandBinding bindOpen = new(_cmdOpen, exec_Open, avail_Always);
      CommandBinding bindNew = new(_cmdNew, exec_New, avail_Always);

      CommandBindings.Add(bindBrowseImage);
      CommandBindings.Add(bindOpen);
      CommandBindings.Add(bindNew);

      BtnBrowseImage.Command = _cmdBrowseImage;
      BtnOpen.Command = _cmdOpen;
      BtnNew.Command = _cmdNew;
    }

    void exec_BrowseImage(object sender, ExecutedRoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;

      OpenFileDialog dlg = new()
      {
        AddExtension = true,
        CheckFileExists = true,
        Filter = MCResources.Label_DialogFilter_ImageFiles,
        Multiselect = false,
        Title = MCResources.Label_SelectImageFile
      };

      // ShowDialog returns a nullable bool, and cancelling or closing gives false, so the stored
      // image path is left unchanged.
      if (dlg.ShowDialog() != true)
        return;

      // CheckFileExists means only an existing file's full path reaches the active check set.
      vm.ActiveCheckSet.ImagePath = dlg.FileName;
    }

    public void exec_Open(object sender, ExecutedRoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;
      vm.Open();
    }

    public void exec_New(object sender, ExecutedRoutedEventArgs e)
    {
      if (DataContext is not ConfiguratorVM vm)
        return;
      vm.New();
    }

    /// <summary>
    /// Marking the event handled stops the CanExecute query from routing further up.
    /// </summary>
    private void avail_Always(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = true;
      e.Handled = true;
    }
  }
}
