/*
 * Settings window over a SettingManager with Save and Save-and-close buttons. Both are wired
 * through routed commands that are always enabled. Save writes the settings to Revit through the
 * manager, and Save-and-close also sets a true dialog result, which closes the modal window. If
 * the user closes the window with unsaved changes, a prompt asks what to do. OK saves and closes
 * with true, Cancel closes with false without saving, and No keeps the window open.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.COBie.API.Localization;
using static JALRANIX.DALTATRO.Common.Core.AutodeskMessagebox;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
  public partial class Wnd_Settings : Window
  {
    /// <summary>
    /// These static commands are shared by every instance, and each window binds its own handlers
    /// in the constructor, so the buttons reach that window's manager.
    /// </summary>
    private static readonly RoutedCommand _cmdSave = new RoutedCommand();
    private static readonly RoutedCommand _cmdSaveClose = new RoutedCommand();
    readonly SettingManager _vm;
    public Wnd_Settings(SettingManager vm)
    {
      InitializeComponent();
      _vm = vm;
      DataContext = _vm;
      var cmdSave = new CommandBinding(_cmdSave, exec_Save, Avail_Always);
      var cmdSaveClose = new CommandBinding(_cmdSaveClose, exec_SaveClose, Avail_Always);
      CommandBindings.Add(cmdSave); CommandBindings.Add(cmdSaveClose);
      BtnSave.Command = _cmdSave; BtnSaveClose.Command= _cmdSaveClose;
    }
    private void exec_Save(object sender, ExecutedRoutedEventArgs e)
    {
      _vm.SaveSettingsToRevit();
    }
    private void exec_SaveClose(object sender, ExecutedRoutedEventArgs e)
    {
      exec_Save(sender, e);
      // Setting DialogResult on a modal window closes it, so no explicit Close call is made.
      DialogResult = true;
    }
    private void Avail_Always(object sender, CanExecuteRoutedEventArgs e)
    {
      // Marking the event handled stops the CanExecute query from routing any further.
      e.CanExecute = true;
      e.Handled = true;
    }
    private void Window_Closing(object sender, CancelEventArgs e)
    {
      // With no unsaved changes, the window closes without a prompt.
      if (_vm.IsDirty)
      {
        var message = CobieResources.Warning_SettingsUnsavedChanges;
        var choice = AutodeskMessagebox.Show(CommonResources.Application_Title_CE_Short,CommonResources.Label_SaveChangesTitle, message,
          AutodeskMessageboxImages.Warning, [AutodeskMessageboxResults.OK, AutodeskMessageboxResults.Cancel, AutodeskMessageboxResults.No],
            defaultButton: AutodeskMessageboxResults.None, cancelButton: AutodeskMessageboxResults.None);
        switch (choice)
        {
          case AutodeskMessageboxResults.OK:
            // exec_Save does not use its arguments, so passing nulls is enough.
            exec_Save(null, null);
            DialogResult = true; // saved → close
            break;
          case AutodeskMessageboxResults.Cancel:
            DialogResult = false;
            break;
          case AutodeskMessageboxResults.No:
            e.Cancel = true;    // stay open
            break;
        }        
      }

    }

  }
}
