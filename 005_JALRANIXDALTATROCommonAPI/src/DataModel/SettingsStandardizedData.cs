/*
 * Standardized data tool settings with ApplicationCode "CM", a list of visible built-in databases
 * and the current pick list path.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API.Enums;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class SettingsStandardizedData : DALTATROToolSettingsBase
    {
        public override string ApplicationCode => "CM";

        public List<BuiltInDatabases> VisibleDatabases { get; }
        public string                 CurrentPickListPath { get; set; }

        public SettingsStandardizedData()
        {
            // Starts empty. CurrentPickListPath stays null until it is assigned.
            VisibleDatabases = new List<BuiltInDatabases>();
        }
    }
}
