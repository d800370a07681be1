/*
 * Code-behind whose constructor only loads the control's XAML-declared layout, nothing more.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.Common.Core.View
{
    public partial class UC_SelectSharedParameterFile : UserControl
    {
        public UC_SelectSharedParameterFile()
        {
            InitializeComponent();
        }
    }
}
