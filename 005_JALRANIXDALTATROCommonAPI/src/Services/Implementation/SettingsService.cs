/*
 * Loads and saves the settings of several tools as one DALTATROSettings object kept in a single
 * INI file, by default DALTATRO.ini under the roaming application data folder. The constructor
 * reads the file once into the cached _settings. When the file is absent, it first asks
 * ISettingsMigrationService for legacy settings and writes those out. GetSettings hands back the
 * cached object, and SaveSettings replaces it and rewrites the file. Each tool has its own section
 * holding a ShowPublicDbs flag and one LocalDbFolder line per folder; the StandardizedData and
 * ModelChecker sections carry extra keys.
 */
using JALRANIX.DALTATRO.Common.API.DataModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.Enums;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    public class SettingsService : ISettingsService
    {
        const string _sectionNameStandardizedData = "StandardizedData";
        const string _sectionNameCOBie = "COBie";
        const string _sectionNameModelChecker = "ModelChecker";
        const string _sectionNameEquipmentData = "EquipmentData";
        const string _sectionNameRoomAndAreaSync = "RoomAndAreaSync";
        const string _sectionNameSharedParameters = "SharedParameters";

        const string _parameterNameLocalDb = "LocalDbFolder";
        const string _parameterNameShowPublic = "ShowPublicDbs";
        const string _parameterNameCurrentPickList = "CurrentPickList";
        const string _parameterNameShowConfigurator = "ShowConfigurator";

        /// <summary>
        /// Cached result of the last load or save, returned as is by GetSettings.
        /// </summary>
        DALTATROSettings _settings;
        readonly IIniService _iniService;
        readonly string _iniPath;

        public SettingsService(IIniService iniService, ISettingsMigrationService migrationService, string iniPath = null)
        {
            _iniService = iniService ?? throw new ArgumentNullException(nameof(iniService));
            if( migrationService is null )
                throw new ArgumentNullException(nameof(migrationService));
            // Defaults to DALTATRO.ini under the roaming application data folder.
            _iniPath = iniPath ?? Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Autodesk", "DALTATRO", "DALTATRO.ini");

            // _iniPath and _iniService are assigned before this branch because SaveSettings below
            // writes through them. When migration yields settings they are saved and the read
            // below is skipped; otherwise loading continues from the path as normal.
            if( !File.Exists(_iniPath) )
            {
                //Should only happen first run, so if we find nothing it means no ini at all yet (clean install)
                var migratedSettings = migrationService.MigratePre2022_02(); //null = default path location
                if( migratedSettings != null )
                {
                    SaveSettings(migratedSettings);
                    _settings = migratedSettings;
                    return;
                }
            }

            var allSettingsFromIni = _iniService.GetAllEntries(_iniPath);

            // The tool sections use nested object initializers, which set properties on the
            // section objects DALTATROSettings already holds rather than creating new ones.
            // ShowPublicDbs is false only when the lowered stored value is in
            // Constants.FalseOptions; a missing key gives an empty string from GetSetting.
            _settings = new DALTATROSettings
            {
                StandardizedData =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameStandardizedData, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameStandardizedData, _parameterNameShowPublic)?.ToLower()),
                },
                COBie =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameCOBie, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameCOBie, _parameterNameShowPublic)?.ToLower()),
                },
                ModelChecker =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameModelChecker, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameModelChecker, _parameterNameShowPublic)?.ToLower()),
                },
                EquipmentData =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameEquipmentData, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameEquipmentData, _parameterNameShowPublic)?.ToLower()),
                },
                RoomAndAreaSync =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameRoomAndAreaSync, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameRoomAndAreaSync, _parameterNameShowPublic)?.ToLower()),
                },
                SharedParameters =
                {
                    LocalDbFolders = GetListSetting(allSettingsFromIni, _sectionNameSharedParameters, _parameterNameLocalDb),
                    ShowPublicDbs = !Constants.FalseOptions.Contains(GetSetting(allSettingsFromIni, _sectionNameSharedParameters, _parameterNameShowPublic)?.ToLower()),
                },
            };

            // Every BuiltInDatabases value, Undefined included, is made visible unless its
            // StandardizedData entry exists and its raw value, not lowered, is in
            // Constants.FalseOptions. Distinct drops repeats that Enum.GetValues returns for
            // members sharing one numeric value.
            foreach( var dbType in Enum.GetValues(typeof(BuiltInDatabases)).Cast<BuiltInDatabases>().Distinct() )
            {
                var dbSetting = allSettingsFromIni.FirstOrDefault(x => x.Section == _sectionNameStandardizedData && x.Parameter == dbType.ToString());
                if( dbSetting is null || !Constants.FalseOptions.Contains(dbSetting.Value) )
                    _settings.StandardizedData.VisibleDatabases.Add(dbType);
            }

            // A blank or missing pick list path is normalized to an empty string.
            var pickListPath = GetSetting(allSettingsFromIni, _sectionNameStandardizedData, _parameterNameCurrentPickList);
            _settings.StandardizedData.CurrentPickListPath = string.IsNullOrWhiteSpace(pickListPath) ? string.Empty : pickListPath;

            // ShowConfigurator follows the same rule as ShowPublicDbs: on unless its lowered value
            // is in Constants.FalseOptions.
            var showConfiguratorEntry = GetSetting(allSettingsFromIni, _sectionNameModelChecker, _parameterNameShowConfigurator);
            _settings.ModelChecker.ShowConfigurator = !Constants.FalseOptions.Contains(showConfiguratorEntry?.ToLower());
        }

        public DALTATROSettings GetSettings()
        {
            return _settings;
        }

        /// <summary>
        /// The given object becomes the cached settings before writing, so GetSettings returns it
        /// even if the write throws.
        /// </summary>
        public void SaveSettings(DALTATROSettings settings)
        {
            _settings = settings;
            var entriesToSave = new List<IniEntry>();
            //Local
            entriesToSave.AddRange(GetStandardEntries(settings.StandardizedData, _sectionNameStandardizedData));
            entriesToSave.AddRange(GetStandardEntries(settings.COBie, _sectionNameCOBie));
            entriesToSave.AddRange(GetStandardEntries(settings.ModelChecker, _sectionNameModelChecker));
            entriesToSave.AddRange(GetStandardEntries(settings.EquipmentData, _sectionNameEquipmentData));
            entriesToSave.AddRange(GetStandardEntries(settings.RoomAndAreaSync, _sectionNameRoomAndAreaSync));
            entriesToSave.AddRange(GetStandardEntries(settings.SharedParameters, _sectionNameSharedParameters));

            // Undefined gets no entry; each other database is written as 1 when in
            // VisibleDatabases and 0 otherwise, the same flag format used for ShowPublicDbs and
            // ShowConfigurator.
            foreach( var dbType in Enum.GetValues(typeof(BuiltInDatabases)).Cast<BuiltInDatabases>().Distinct().Where(x => x != BuiltInDatabases.Undefined) )
                entriesToSave.Add(new IniEntry(_sectionNameStandardizedData, dbType.ToString(), settings.StandardizedData.VisibleDatabases.Contains(dbType) ? "1" : "0"));


            entriesToSave.Add(new IniEntry(_sectionNameStandardizedData, _parameterNameCurrentPickList, string.IsNullOrWhiteSpace(_settings.StandardizedData.CurrentPickListPath) ? string.Empty : _settings.StandardizedData.CurrentPickListPath));

            entriesToSave.Add(new IniEntry(_sectionNameModelChecker, _parameterNameShowConfigurator, settings.ModelChecker.ShowConfigurator ? "1" : "0"));
            _iniService.WriteAllSettings(_iniPath, entriesToSave);
        }

        /// <summary>
        /// Returns the first matching entry's value, or an empty string when the section has no
        /// such parameter; section and parameter names are compared case-sensitively.
        /// </summary>
        string GetSetting(IEnumerable<IniEntry> allEntries, [Localizable(false)] string section, [Localizable(false)] string parameter)
        {
            var entry = allEntries.FirstOrDefault(x => x.Section == section && x.Parameter == parameter);
            return entry != null ? entry.Value : string.Empty;
        }

        /// <summary>
        /// Collects every value of a repeated key in file order, giving an empty list when none
        /// exist; this is how the several LocalDbFolder lines written by GetStandardEntries are
        /// read back.
        /// </summary>
        List<string> GetListSetting(IEnumerable<IniEntry> allEntries, [Localizable(false)] string section, [Localizable(false)] string parameter)
        {
            return allEntries.Where(x => x.Section == section && x.Parameter == parameter).Select(x => x.Value).ToList();
        }
        IEnumerable<IniEntry> GetStandardEntries(DALTATROToolSettingsBase setting, string sectionName)
        {
            if( setting is null )
                throw new ArgumentNullException(nameof(setting));
            if( sectionName is null )
                throw new ArgumentNullException(nameof(sectionName));

            // The ShowPublicDbs flag comes first, followed by one LocalDbFolder entry per folder,
            // so two folders yield three entries for the section.
            var retList = new List<IniEntry> { new IniEntry(sectionName, _parameterNameShowPublic, setting.ShowPublicDbs ? "1" : "0") };
            retList.AddRange(setting.LocalDbFolders.Select(x => new IniEntry(sectionName, _parameterNameLocalDb, x)));
            return retList;
        }
    }
}
