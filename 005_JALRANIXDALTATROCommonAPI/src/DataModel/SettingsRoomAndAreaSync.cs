/*
 * Room and area sync tool settings with fixed ApplicationCode "SD".
 */
namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsRoomAndAreaSync : DALTATROToolSettingsBase
    {
        public override string ApplicationCode => "SD";
    }
}
