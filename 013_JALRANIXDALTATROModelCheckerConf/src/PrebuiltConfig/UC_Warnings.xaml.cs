/*
 * WPF user control code-behind that adds no logic beyond loading its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using JALRANIX.DALTATRO.ModelChecker.Core;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator.PrebuiltConfig
{
    /// <summary>
    /// Interaction logic for UC_Warnings.xaml
    /// </summary>
    public partial class UC_Warnings : UserControl
    {
        public UC_Warnings()
        {
            // The XAML build generates this method; named elements stay null until it runs.
            InitializeComponent();
        }
    }
}
