/*
 * Passes browse requests for a mapping field on to the ParameterMap bound as this control's
 * DataContext.
 */
using System.Windows.Controls;
using JALRANIX.DALTATRO.COBie.API.DataModel;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// Interaction logic for UC_Mappings.xaml
    /// </summary>
    public partial class UC_Mappings : UserControl
    {
        public UC_Mappings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Has the signature of the BrowseParameters delegate; ignored unless a ParameterMap is
        /// bound.
        /// </summary>
        private void UC_MappingDetails_BrowseParameters(ParameterMappingField field)
        {
            if (!(DataContext is ParameterMap map))
                return;

            map.BrowseParameters(field);
        }
    }
}
