using System.Windows.Controls;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Logique d'interaction pour UC_Worksheet.xaml
    /// </summary>
    public partial class UC_Worksheet
    {
        /// <summary>
        /// Page for the worksheet step; there is no code beyond initialization.
        /// </summary>
        public UC_Worksheet()
        {
            InitializeComponent();
        }
    }
}
