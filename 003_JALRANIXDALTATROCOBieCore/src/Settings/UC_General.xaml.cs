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
        /// Binds the General tab's settings; this control has no behaviour of its own.
        /// </summary>
        public UC_General()
        {
            InitializeComponent();
        }
    }
}
