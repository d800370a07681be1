using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Xml.Serialization;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    /// <summary>
    /// A class representing the overall Settings that can be stored to File.
    /// </summary>
    public class DALTATROSettings
    {
        /// <summary>
        /// Settings regarding Standardized Data.
        /// </summary>
        public SettingsStandardizedData StandardizedData { get; }
        /// <summary>
        /// Settings regarding COBie Data.
        /// </summary>
        public SettingsCOBie COBie { get; }
        /// <summary>
        /// Settings regarding the Model Checker.
        /// </summary>
        public SettingsModelChecker ModelChecker { get; }
        /// <summary>
        /// Settings regarding the Room And Area Sync
        /// </summary>
        public SettingsRoomAndAreaSync RoomAndAreaSync { get; }
        /// <summary>
        /// Settings regarding Equipment Data Excel.
        /// </summary>
        public SettingsEquipmentData EquipmentData { get; }
        /// <summary>
        /// Settings for the Shared Parameters tool, created along with the other bundles in the
        /// constructor.
        /// </summary>
        public SettingsSharedParameters SharedParameters { get; }

        /// <summary>
        /// Every bundle is created here and the properties are get-only, so a new instance never
        /// has a null bundle and a bundle can't be swapped out afterwards.
        /// </summary>
        public DALTATROSettings()
        {
            StandardizedData = new SettingsStandardizedData();
            COBie = new SettingsCOBie();
            ModelChecker = new SettingsModelChecker();
            RoomAndAreaSync = new SettingsRoomAndAreaSync();
            EquipmentData = new SettingsEquipmentData();
            SharedParameters = new SettingsSharedParameters();
        }
    }
}
