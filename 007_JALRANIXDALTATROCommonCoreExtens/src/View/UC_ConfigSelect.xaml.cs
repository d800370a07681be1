/*
 * Code-behind whose constructor only loads the control's XAML-declared layout.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.Common.Core.View
{
    public partial class UC_ConfigSelect : UserControl
    {
        public UC_ConfigSelect()
        {
            InitializeComponent();
        }
    }
}
