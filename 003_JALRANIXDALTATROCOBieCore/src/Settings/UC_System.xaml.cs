using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_System.xaml
    /// </summary>
    public partial class UC_System : UserControl
    {
        /// <summary>
        /// Holds no behaviour beyond loading its markup, which binds the Systems tab's settings.
        /// </summary>
        public UC_System()
        {
            InitializeComponent();
        }
    }
}
