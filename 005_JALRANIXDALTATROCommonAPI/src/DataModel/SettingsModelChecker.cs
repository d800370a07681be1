/*
 * Model checker tool settings with ApplicationCode "MC" and a ShowConfigurator flag that starts
 * true.
 */
namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsModelChecker : DALTATROToolSettingsBase
    {
        public override string ApplicationCode => "MC";

        public bool ShowConfigurator { get; set; }

        public SettingsModelChecker()
        {
            // Runs after the base constructor has set the local folders and public database
            // defaults.
            ShowConfigurator = true;
        }
    }
}
