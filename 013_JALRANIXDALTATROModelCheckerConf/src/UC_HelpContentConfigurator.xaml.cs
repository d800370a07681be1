/*
 * Wires five buttons to their actions through private routed commands. The constructor creates one
 * CommandBinding per command on this control and then gives each button its command, so a click
 * routes up to these bindings and runs the matching handler. Four handlers pass a fixed web
 * address to Utility.TryStartExternalLink, and the About handler calls UIUtility.ShowAbout.
 */
using JALRANIX.DALTATRO.Common.Core;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_HelpContentConfigurator.xaml
    /// </summary>
    public partial class UC_HelpContentConfigurator : UserControl
    {
        /// <summary>
        /// Each command is a bare private instance with no name or input gestures, so it does
        /// something only because the constructor binds it on this control.
        /// </summary>
        private readonly RoutedCommand _cmdAbout = new RoutedCommand();
        private readonly RoutedCommand _cmdHelp = new RoutedCommand();
        private readonly RoutedCommand _cmdTraining = new RoutedCommand();
        private readonly RoutedCommand _cmdWhatsNew = new RoutedCommand();
        private readonly RoutedCommand _cmdAdditionalResources = new RoutedCommand();
        public UC_HelpContentConfigurator()
        {
            // This must run first, because the Btn fields are created from the XAML here and
            // setting Command before it would dereference null.
            InitializeComponent();

            //Command bindings are the glue that ties the Logic of what to do with the commands to an actual command.
            var cbHelp = new CommandBinding(_cmdHelp, Exec_Help);
            var cbTraining = new CommandBinding(_cmdTraining, Exec_Training);
            var cbWhatsNew = new CommandBinding(_cmdWhatsNew, Exec_WhatsNew);
            var cbAbout = new CommandBinding(_cmdAbout, Exec_About);
            var cbAdditionalResources = new CommandBinding(_cmdAdditionalResources, Exec_AdditionalResources);

            // The bindings sit on this control and the buttons are its descendants, so each routed
            // command bubbles up to them; a command with no binding reports CanExecute as false,
            // which leaves its button disabled.
            CommandBindings.Add(cbHelp);
            CommandBindings.Add(cbTraining);
            CommandBindings.Add(cbWhatsNew);
            CommandBindings.Add(cbAbout);
            CommandBindings.Add(cbAdditionalResources);

            //Apply the actual command to the Button to make things function
            BtnAbout.Command = _cmdAbout;
            BtnHelp.Command = _cmdHelp;
            BtnTraining.Command = _cmdTraining;
            BtnWhatsNew.Command = _cmdWhatsNew;
            BtnAdditionalResources.Command = _cmdAdditionalResources;
        }

        private void Exec_Help(object sender, ExecutedRoutedEventArgs e)
        {
           // Each handler ignores sender and the event arguments and only hands over a fixed
           // address.
           Utility.TryStartExternalLink("https://knowledge.vendor.example/community/collection/model-checker-configurator");
        }
        private void Exec_Training(object sender, ExecutedRoutedEventArgs e)
        {
            Utility.TryStartExternalLink("https://www.youtube.com/playlist?list=PLACEHOLDER_PLAYLIST_ID");
        }
        private void Exec_WhatsNew(object sender, ExecutedRoutedEventArgs e)
        {
            Utility.TryStartExternalLink("https://help.vendor.example/view/DALTATRO4RVT/ENU/?guid=InteroperabilityToolsForRevit_050mcxc_0599release_html");
        }
        private void Exec_AdditionalResources(object sender, ExecutedRoutedEventArgs e)
        {
            Utility.TryStartExternalLink("https://interoperability.vendor.example/modelcheckerconfigurator.php");
        }
        private void Exec_About(object sender, ExecutedRoutedEventArgs e)
        { 
            UIUtility.ShowAbout();
        }
    }
}
