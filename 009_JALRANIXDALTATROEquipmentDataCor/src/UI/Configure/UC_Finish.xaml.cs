using System.Windows.Controls;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// Logique d'interaction pour UC_Finish.xaml
    /// </summary>
    public partial class UC_Finish
    {
        /// <summary>
        /// Page for the final wizard step; there is no code beyond initialization.
        /// </summary>
        public UC_Finish()
        {
            InitializeComponent();
        }
    }
}
