/*
 * COBie tool settings. The only addition is the fixed ApplicationCode "CE".
 */
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsCOBie : DALTATROToolSettingsBase
    {
        [Localizable(false)]
        public override string ApplicationCode => "CE";
    }
}
