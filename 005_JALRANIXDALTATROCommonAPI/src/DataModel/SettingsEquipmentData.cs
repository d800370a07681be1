/*
 * Equipment data tool settings. The only addition is the fixed ApplicationCode "ED".
 */
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsEquipmentData : DALTATROToolSettingsBase
    {
        [Localizable(false)]
        public override string ApplicationCode => "ED";
    }
}
