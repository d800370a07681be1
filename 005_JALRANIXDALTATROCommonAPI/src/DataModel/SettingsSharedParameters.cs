/*
 * Shared parameters tool settings. The only addition is the fixed ApplicationCode "SPTR".
 */
using System.ComponentModel;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsSharedParameters : DALTATROToolSettingsBase
    {
        [Localizable(false)]
        public override string ApplicationCode => "SPTR";
    }
}
