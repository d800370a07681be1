using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_Heading.xaml
    /// </summary>
    public partial class UC_Heading : UserControl
    {
        /// <summary>
        /// Only loads the XAML, whose layout is an empty grid, so the heading shows nothing until
        /// content is added.
        /// </summary>
        public UC_Heading()
        {
            InitializeComponent();
        }
    }
}
