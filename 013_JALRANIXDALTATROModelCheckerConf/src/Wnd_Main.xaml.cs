/*
 * Runs the main configurator window over the ConfiguratorVM passed in as its DataContext. Four
 * window-local routed commands (cancel, save, save as, save and close) are bound to the four
 * buttons, and Ctrl+S is a gesture for save. Saving is left to the view model. Closing the window
 * runs a dirty check on the active check set that can cancel the close or trigger a save, and
 * selecting the preview tab regenerates the preview.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator;

/// <summary>
/// Interaction logic for Wnd_Main.xaml
/// </summary>
public partial class Wnd_Main : Window
{
    #region Private fields

    /// <summary>
    /// These commands are private RoutedCommand instances, so they only reach the handlers below
    /// through the CommandBindings added to this window in the constructor.
    /// </summary>
    private readonly RoutedCommand _cmdCancel = new ();
    private readonly RoutedCommand _cmdSave = new ();
    private readonly RoutedCommand _cmdSaveAs = new ();
    private readonly RoutedCommand _cmdSaveClose = new ();
    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public Wnd_Main(ConfiguratorVM vm)
    {
        InitializeComponent();
        // Every handler reads the view model back from DataContext by pattern match, so replacing
        // DataContext with another type silently turns the handlers into no-ops.
        DataContext = vm;

        // Commands
        _cmdSave.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control));

        // CommandBindings
        var cbCancel = new CommandBinding(_cmdCancel, exec_Cancel, avail_Always);
        var cbSave = new CommandBinding(_cmdSave, exec_Save, avail_Always);
        var cbSaveAs = new CommandBinding(_cmdSaveAs, exec_SaveAs, avail_Always);
        var cbSaveClose = new CommandBinding(_cmdSaveClose, exec_SaveClose, avail_Always);

        // The bindings sit on the window, so a command raised by a button inside it reaches the
        // handler as it routes upward.
        CommandBindings.Add(cbCancel);
        CommandBindings.Add(cbSave);
        CommandBindings.Add(cbSaveAs);
        CommandBindings.Add(cbSaveClose);

        // Bind buttons
        BtnCancel.Command = _cmdCancel;
        BtnSave.Command = _cmdSave;
        BtnSaveAs.Command = _cmdSaveAs;
        BtnFinish.Command = _cmdSaveClose;
    }

    #region Executed handlers

    /// <summary>
    /// Invoked when the cancel command is executed.
    /// </summary>
    private void exec_Cancel(object sender, ExecutedRoutedEventArgs e)
    {
        // Close raises Window_Closing, so cancelling still goes through the dirty check and may
        // end up saving or staying open.
        Close();
    }

    /// <summary>
    /// Invoked when the save command is executed.
    /// </summary>
    private void exec_Save(object sender, ExecutedRoutedEventArgs e)
    {
        // With no active check set there is nothing to save, so the command does nothing and shows
        // no message.
        if (DataContext is not ConfiguratorVM vm || vm.ActiveCheckSet == null) return;

        vm.Save();
    }

    /// <summary>
    /// Invoked when the save as command is executed.
    /// </summary>
    private void exec_SaveAs(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is not ConfiguratorVM vm || vm.ActiveCheckSet == null) return;

        vm.SaveAs();
    }

    /// <summary>
    /// Invoked when the save and close command is executed.
    /// </summary>
    private void exec_SaveClose(object sender, ExecutedRoutedEventArgs e)
    {
        // This handler checks only the DataContext type before calling Save. The Close that
        // follows raises Window_Closing, which runs the dirty check again on the active check set.
        if (DataContext is not ConfiguratorVM vm) return;

        vm.Save();
        Close();
    }

    #endregion

    #region CanExecute handlers

    private void avail_Always(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        // Marking the event handled stops the CanExecute query from routing further, so these
        // commands are always enabled.
        e.Handled = true;
    }

    #endregion

    private void Window_Closing(object sender, CancelEventArgs e)
    {
        if (DataContext is not ConfiguratorVM vm || vm.ActiveCheckSet == null) return;

        // Two separate outcomes come from this call: a false result cancels the close, and a true
        // saveChanges causes a save. Both can happen in the same call.
        if (!ConfiguratorShared.CheckConfigDirty(vm.ActiveCheckSet, out var saveChanges))
        {
            e.Cancel = true;
        }

        if (saveChanges)
        {
            // The arguments are null because exec_Save reads neither sender nor e.
            exec_Save(null, null);
        }
    }

    private void AutodeskTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (sender is not AutodeskTabControl atc) return;

        if (atc.SelectedItem is not AutodeskTabItem ati) return;

        if (DataContext is not ConfiguratorVM vm || vm.ActiveCheckSet == null) return;

        // The preview tab is found by comparing its header text with the localized resource
        // string, so a header that differs from that string never triggers regeneration.
        if (ati.Header.ToString() == MCResources.Label_ConfiguratorTab_Preview)
        {
            vm.RegeneratePreview();
        }
    }
}
