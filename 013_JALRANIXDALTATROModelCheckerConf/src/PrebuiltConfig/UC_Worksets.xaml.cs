/*
 * WPF user control code-behind; everything it shows is declared in the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.ModelChecker.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator.PrebuiltConfig
{
    /// <summary>
    /// Interaction logic for UC_Worksets.xaml
    /// </summary>
    public partial class UC_Worksets : UserControl
    {
        public UC_Worksets()
        {
            // Builds the visual tree from the XAML; it must run before named elements are used.
            InitializeComponent();
        }
    }
}
