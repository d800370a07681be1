/*
 * Shows a dialog for choosing a check set to open in the configurator, from recent, public and
 * local lists held by an OpenVM or by browsing for an XML file. OK is enabled only while the view
 * model has a SelectedDb. Before the dialog closes with DialogResult true, a browsed entry must
 * point to an existing file with an .xml extension. While the file dialog is open,
 * select-on-mouse-up is switched off for the three lists. It is restored at once on cancel, or by
 * a 500 ms timer after a file is picked. Double-clicking a list item selects it and accepts the
 * dialog if it became SelectedDb.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.Common.Core.Extensions;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using Microsoft.Win32;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator;

/// <summary>
/// Interaction logic for Wnd_Open_Configurator.xaml
/// </summary>
public partial class Wnd_Open_Configurator
{
    #region Private fields

    private readonly RoutedCommand _cmdBrowse = new();
    private readonly RoutedCommand _cmdOk = new();
    private readonly RoutedCommand _cmdCancel = new();
    /// <summary>
    /// Kept so the browse handler can load the chosen file through GetCheckSet.
    /// </summary>
    private readonly ICheckSetProviderService _checkSetService;

    #endregion

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="checkSetService">The check set service.</param>
    /// <param name="configurationService">The configuration service.</param>
    /// <param name="settings">Interface settings used to enable/disable behavior in the UI.</param>
    /// <exception cref="ArgumentNullException">Thrown when one or more required parameters are null.</exception>
    public Wnd_Open_Configurator(ICheckSetProviderService checkSetService, IConfigurationService configurationService, 
        SettingsModelChecker settings)
    {
        // The arguments are checked before InitializeComponent, so a null argument throws before
        // any UI is built.
        if (checkSetService == null)
            throw new ArgumentNullException(nameof(checkSetService));
            
        if (configurationService == null)
            throw new ArgumentNullException(nameof(configurationService));
            
        if (settings == null)
            throw new ArgumentNullException(nameof(settings));

        InitializeComponent();

        _checkSetService = checkSetService;
        // The view model is created here rather than passed in, and every handler depends on
        // DataContext being this OpenVM.
        DataContext = new OpenVM(_checkSetService, configurationService, 
            CommonResources.Application_Title_Configurator_Short, settings);

        // CommandBindings
        var cbBrowse = new CommandBinding(_cmdBrowse, exec_Browse, avail_Always);
        // Only OK has a conditional availability check; browse and cancel are always enabled.
        var cbOk = new CommandBinding(_cmdOk, exec_OK, avail_ValidData);
        var cbCancel = new CommandBinding(_cmdCancel, exec_Cancel, avail_Always);

        CommandBindings.Add(cbBrowse);
        CommandBindings.Add(cbOk);
        CommandBindings.Add(cbCancel);

        // Bind buttons
        BtnBrowse.Command = _cmdBrowse;
        BtnOk.Command = _cmdOk;
        BtnCancel.Command = _cmdCancel;
    }

    #region Executed handlers

    /// <summary>
    /// Invoked when the browse button is pressed.
    /// </summary>
    private void exec_Browse(object sender, ExecutedRoutedEventArgs e)
    {
        var ofd = new OpenFileDialog
        {
            DefaultExt = ".xml",
            Filter = MCResources.Label_DialogFilter_XmlFiles,
            Multiselect = false,
            Title = MCResources.Label_OpenConfigTitle,
            CheckFileExists = true
        };

        // Switched off for all three lists before the file dialog opens. It stays off until either
        // the cancel branch or the timer below switches it back on.
        BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbRecent, false);
        BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbPublic, false);
        BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbLocal, false);

        var result = ofd.ShowDialog();
        // ShowDialog returns a nullable bool, so both false and null count as cancel and restore
        // the behavior immediately, with no timer.
        if (result != true)
        {
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbRecent, true);
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbPublic, true);
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbLocal, true);
            return;
        }

        if (DataContext is OpenVM vm)
        {
            // The loaded check set becomes SelectedBrowse, and the recent list is updated after
            // it.
            vm.SelectedBrowse = _checkSetService.GetCheckSet(ofd.FileName);
            vm.UpdateRecent();
        }

        // Enable the mouseup select behavior after a short delay; avoids deselecting new selection
        var tmr = new Timer(500);
        // Each successful browse creates its own System.Timers.Timer, which the Elapsed handler
        // stops and disposes after its first tick.
        tmr.Elapsed += Tmr_Elapsed;
        tmr.Start();
    }

    private void Tmr_Elapsed(object sender, ElapsedEventArgs e)
    {
        // The sender is the timer that fired, which lets this handler dispose that exact instance.
        if (sender is not Timer t) return;
            
        t.Stop();
        t.Dispose();

        // System.Timers.Timer raises Elapsed on a thread-pool thread, and WPF elements may only be
        // changed on their dispatcher thread, so the changes are marshalled through
        // Dispatcher.Invoke.
        Dispatcher.Invoke(() =>
        {
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbRecent, true);
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbPublic, true);
            BehaviorSelectOnMouseUp.SetShouldSelectItemOnMouseUp(LbLocal, true);
        });
    }

    /// <summary>
    /// Invoked when the OK button is pressed.
    /// </summary>
    private void exec_OK(object sender, ExecutedRoutedEventArgs e)
    {
        if (DataContext is not OpenVM vm) return;

        // The file check applies only when the chosen entry is the browsed one; entries from the
        // lists skip it. The extension is lowercased first, so "Set.XML" passes, while "Set.txt"
        // or a deleted file shows the error.
        if (vm.SelectedDb == vm.SelectedBrowse && (!File.Exists(vm.SelectedDb.FilePath) || Path.GetExtension(vm.SelectedDb.FilePath).ToLower() != ".xml"))
        {
            AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short, CommonResources.Warning_InvalidFileTitle,
                MCResources.Warning_InvalidFile, AutodeskMessagebox.AutodeskMessageboxImages.Criticalerror,
                null, AutodeskMessagebox.AutodeskMessageboxResults.OK, AutodeskMessagebox.AutodeskMessageboxResults.OK);
            // Returning here leaves the dialog open so the user can pick again.
            return;
        }

        vm.UpdateRecent();

        // Setting DialogResult makes the caller's ShowDialog return true; this setter requires the
        // window to have been opened with ShowDialog.
        DialogResult = true;

        Close();
    }

    /// <summary>
    /// Invoked when the cancel button is pressed.
    /// </summary>
    private void exec_Cancel(object sender, ExecutedRoutedEventArgs e)
    {
        DialogResult = false;
        Close();
    }

    #endregion

    #region CanExecute handlers

    private void avail_Always(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = true;
        e.Handled = true;
    }

    private void avail_ValidData(object sender, CanExecuteRoutedEventArgs e)
    {
        // WPF re-queries this as input happens, so the OK button greys out whenever SelectedDb
        // becomes null.
        e.CanExecute = DataContext is OpenVM vm && vm.SelectedDb != null;
        e.Handled = true;
    }

    #endregion

    #region List Events

    private void ListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (sender is not ListBox lb) return;

        lb.PassScrollingEventToParent(MouseWheelEvent, e);
    }

    private void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
        if (DataContext is not OpenVM vm) return;

        if (sender is not ListBoxItem lb) return;

        // Only items whose DataContext is a CheckSet are handled. The lists are searched in the
        // order public, local, recent, and only the first list that contains the set gets its
        // selection updated.
        if (lb.DataContext is not CheckSet cs) return;

        // Update selection for all lists
        if (vm.PublicChecksets.Contains(cs)) { vm.SelectedPublic = cs; }
        else if (vm.LocalChecksets.Contains(cs)) { vm.SelectedCompany = cs; }
        else if (vm.RecentChecksets.Contains(cs)) { vm.SelectedRecent = cs; }

        // Only proceed if the active CS has changed
        if (vm.SelectedDb != cs) return;

        // The arguments are null because exec_OK reads neither of them. This goes through the same
        // file validation, recent-list update and DialogResult true as pressing OK.
        exec_OK(null, null);
    }

    #endregion
}
