/*
 * WPF user control code-behind; everything it shows is declared in the XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.ModelChecker.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator.PrebuiltConfig
{
    /// <summary>
    /// Interaction logic for UC_FileName.xaml
    /// </summary>
    public partial class UC_FileName : UserControl
    {
        public UC_FileName()
        {
            // Builds the visual tree from the XAML; it must run before named elements are used.
            InitializeComponent();
        }
    }
}
