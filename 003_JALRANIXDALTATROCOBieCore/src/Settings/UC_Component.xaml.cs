using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Component.xaml
    /// </summary>
    public partial class UC_Component : UserControl
    {
        /// <summary>
        /// Binds the component list option; this control has no behaviour of its own.
        /// </summary>
        public UC_Component()
        {
            InitializeComponent();
        }
    }
}
