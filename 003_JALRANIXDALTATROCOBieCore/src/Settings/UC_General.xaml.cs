using System.Windows;
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_General.xaml
    /// </summary>
    public partial class UC_General : UserControl
    {
        /// <summary>
        /// The layout is an empty grid, so this control has no behaviour.
        /// </summary>
        public UC_General()
        {
            InitializeComponent();
        }
    }
}
