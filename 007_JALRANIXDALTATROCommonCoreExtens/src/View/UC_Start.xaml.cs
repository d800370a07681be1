/*
 * Code-behind whose constructor only loads the XAML-declared layout.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.Common.Core.View
{
    public partial class UC_Start : UserControl
    {
        public UC_Start()
        {
            InitializeComponent();
        }
    }
}
