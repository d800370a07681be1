/*
 * Builds one DALTATROSettings object from older per-tool INI files found side by side in a folder,
 * reading each file through the injected IIniService. MigratePre2022_02 probes a fixed list of
 * file names and creates the result object when it finds the first one. Each standard file goes to
 * SetStandardSettings with the matching tool section of that object. ModelChecker.ini is read
 * inline because it uses its own key names.
 */
using System;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    public class SettingsMigrationService : ISettingsMigrationService
    {
        private readonly IIniService _iniService;

        public SettingsMigrationService(IIniService iniService)
        {
            _iniService = iniService ?? throw new ArgumentNullException(nameof(iniService));
        }

        public DALTATROSettings MigratePre2022_02(string baseFolder = null)
        {
            // With no folder given, the directory of this assembly's file is searched; an empty
            // result from GetDirectoryName leads to the null return below.
            var folder = string.IsNullOrWhiteSpace(baseFolder)
                ? Path.GetDirectoryName(typeof(SettingsMigrationService).Assembly.Location)
                : baseFolder;
            if( string.IsNullOrEmpty(folder) )
                return null;

            // Stays null unless at least one legacy file exists, so a null return tells the caller
            // there was nothing to migrate.
            DALTATROSettings aggregate = null;

            var classificationPath = Path.Combine(folder, "ClassificationManager.ini");
            if( File.Exists(classificationPath) )
            {
                aggregate = new DALTATROSettings();
                SetStandardSettings(classificationPath, aggregate.StandardizedData);
            }

            var propertyPath = Path.Combine(folder, "COBieExtension.ini");
            if( File.Exists(propertyPath) )
            {
                aggregate = aggregate ?? new DALTATROSettings();
                SetStandardSettings(propertyPath, aggregate.COBie);
            }
            var equipmentPath = Path.Combine(folder, "EquipmentData.ini");
            if( File.Exists(equipmentPath) )
            {
                aggregate = aggregate ?? new DALTATROSettings();
                SetStandardSettings(equipmentPath, aggregate.EquipmentData);
            }
            var roomAndAreaPath = Path.Combine(folder, "SpatialData.ini");
            if( File.Exists(roomAndAreaPath) )
            {
                aggregate = aggregate ?? new DALTATROSettings();
                SetStandardSettings(roomAndAreaPath, aggregate.RoomAndAreaSync);
            }

            //special snowflake
            var modelCheckerFile = Path.Combine(folder, "ModelChecker.ini");
            // ModelChecker.ini stores the same two options under ShowSampleTemplates and
            // TemplateFolder, and its ShowConfigurator key only counts when it sits in the
            // Configuration section.
            if(File.Exists(modelCheckerFile))
            {
                aggregate = aggregate ?? new DALTATROSettings();
                var allSettings = _iniService.GetAllEntries(modelCheckerFile);
                var publicEntry = allSettings.FirstOrDefault(x => x.Parameter == "ShowSampleTemplates");
                // A missing key leaves the option on; it is off only when the lowered value is
                // listed in Constants.FalseOptions.
                aggregate.ModelChecker.ShowPublicDbs = publicEntry is null || !Constants.FalseOptions.Contains(publicEntry.Value.ToLower());
                var localFolder = allSettings.FirstOrDefault(x=>x.Parameter=="TemplateFolder");
                if(localFolder != null && !string.IsNullOrWhiteSpace(localFolder.Value))
                    aggregate.ModelChecker.LocalDbFolders.Add(localFolder.Value);

                var configuratorEntry = allSettings.FirstOrDefault(x => x.Section == "Configuration" && x.Parameter == "ShowConfigurator");
                aggregate.ModelChecker.ShowConfigurator = configuratorEntry is null || !Constants.FalseOptions.Contains(configuratorEntry.Value.ToLower());
            }
            return aggregate;
        }

        /// <summary>
        /// Only the first LocalDbFolder entry in a file is carried over, and it is appended to the
        /// existing list rather than replacing it.
        /// </summary>
        void SetStandardSettings(string file, DALTATROToolSettingsBase settings)
        {
            var allSettings = _iniService.GetAllEntries(file);
            var publicEntry = allSettings.FirstOrDefault(x => x.Parameter == "ShowPublicDbs");
            settings.ShowPublicDbs = publicEntry is null || !Constants.FalseOptions.Contains(publicEntry.Value.ToLower());
            var localFolder = allSettings.FirstOrDefault(x => x.Parameter == "LocalDbFolder");
            if( localFolder != null && !string.IsNullOrWhiteSpace(localFolder.Value) )
                settings.LocalDbFolders.Add(localFolder.Value);
        }
    }
}
