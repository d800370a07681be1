/*
 * Shows five help-menu buttons and wires each to a private routed command bound on this control.
 * Each binding calls a static handler that either opens the help or about view through the shared
 * common UIUtility, or starts an external web link through the common Utility. The commands are
 * bound in the constructor after InitializeComponent, because the buttons they are assigned to
 * come from the XAML.
 */
using System.Windows.Input;
using System.Windows.Controls;

using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;

namespace JALRANIX.DALTATRO.ModelChecker.Core;

/// <summary>
/// Interaction logic for UC_HelpContent.xaml
/// </summary>
public partial class UC_HelpContent
{
    #region ROUTED COMMANDS

    /// <summary>
    /// Each command is a per-instance RoutedCommand with no name or input gestures, so it only runs
    /// through the handlers bound in this control's own CommandBindings.
    /// </summary>
    private readonly RoutedCommand _cmdAbout = new();
    private readonly RoutedCommand _cmdHelp = new();
    private readonly RoutedCommand _cmdTraining = new();
    private readonly RoutedCommand _cmdWhatsNew = new();
    private readonly RoutedCommand _cmdAdditionalResources = new();

    #endregion

    #region CONSTRUCTOR

    public UC_HelpContent()
    {
        // Must run first: the Btn fields assigned below are created by the XAML.
        InitializeComponent();

        #region INIT COMMANDS

        // No CanExecute handler is given, so a command counts as executable whenever routing from
        // its button reaches these bindings; without them the buttons would show as disabled.
        var cbHelp = new CommandBinding(_cmdHelp, Exec_Help);
        var cbTraining = new CommandBinding(_cmdTraining, Exec_Training);
        var cbWhatsNew = new CommandBinding(_cmdWhatsNew, Exec_WhatsNew);
        var cbAbout = new CommandBinding(_cmdAbout, Exec_About);
        var cbAdditionalResources = new CommandBinding(_cmdAdditionalResources, Exec_AdditionalResources);

        CommandBindings.Add(cbHelp);
        CommandBindings.Add(cbTraining);
        CommandBindings.Add(cbWhatsNew);
        CommandBindings.Add(cbAbout);
        CommandBindings.Add(cbAdditionalResources);

        // The buttons sit inside this control, so command routing from each button bubbles up to
        // the bindings added above.
        BtnAbout.Command = _cmdAbout;
        BtnHelp.Command = _cmdHelp;
        BtnTraining.Command = _cmdTraining;
        BtnWhatsNew.Command = _cmdWhatsNew;
        BtnAdditionalResources.Command = _cmdAdditionalResources;

        #endregion
    }

    #endregion

    #region COMMAND EXECUTION

    /// <summary>
    /// Execute HELP command
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Exec_Help(object sender, ExecutedRoutedEventArgs e)
    {
        // Fully qualified because, inside this namespace, a bare UIUtility resolves to
        // ModelChecker.Core.UIUtility, which has no ShowHelp.
        JALRANIX.DALTATRO.Common.Core.UIUtility.ShowHelp();
    }

    /// <summary>
    /// Execute TRAINING command
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Exec_Training(object sender, ExecutedRoutedEventArgs e)
    {
        // The training, what's-new and additional-resources handlers differ only in the fixed
        // address passed to TryStartExternalLink.
        JALRANIX.DALTATRO.Common.Core.Utility.TryStartExternalLink(
            "https://www.youtube.com/playlist?list=PL0RZIBv0pCftzo9ntWSwTfVbUE3d96etu");
    }

    /// <summary>
    /// Execute WHATS NEW command
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Exec_WhatsNew(object sender, ExecutedRoutedEventArgs e)
    {
        JALRANIX.DALTATRO.Common.Core.Utility.TryStartExternalLink("https://interoperability.example/history-suite.php");
    }

    private static void Exec_AdditionalResources(object sender, ExecutedRoutedEventArgs e)
    {
        JALRANIX.DALTATRO.Common.Core.Utility.TryStartExternalLink(
            "http://interoperability.example/modelchecker.php");
    }

    /// <summary>
    /// Execute ABOUT command
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private static void Exec_About(object sender, ExecutedRoutedEventArgs e)
    {
        // Qualified for the same reason as ShowHelp: the local UIUtility has no ShowAbout.
        JALRANIX.DALTATRO.Common.Core.UIUtility.ShowAbout();
    }
    
    #endregion
}
