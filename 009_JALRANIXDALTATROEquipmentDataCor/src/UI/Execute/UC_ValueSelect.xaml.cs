/*
 * Code-behind for a user control whose constructor only loads the content defined in its XAML.
 */
using System.Windows.Controls;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute
{
    /// <summary>
    /// Logique d'interaction pour UC_ValueSelect.xaml
    /// </summary>
    public partial class UC_ValueSelect : UserControl
    {
        public UC_ValueSelect()
        {
            InitializeComponent();
        }
    }
}
