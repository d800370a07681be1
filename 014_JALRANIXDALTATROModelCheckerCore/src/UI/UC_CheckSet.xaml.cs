/*
 * Code-behind for the check-set control. It only loads its XAML.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    public partial class UC_CheckSet : UserControl
    {
        public UC_CheckSet()
        {
            InitializeComponent();
        }
    }
}
