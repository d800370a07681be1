using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    /// <summary>
    /// Interaction logic for UC_Section.xaml
    /// </summary>
    public partial class UC_Section : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UC_Section"/> class.
        /// </summary>
        public UC_Section()
        {
            // Loads the section layout, which has no content of its own yet.
            InitializeComponent();
        }
    }
}
