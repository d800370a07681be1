/*
 * Works out the Revit collaboration cache folder for one Revit year. The per-user Revit.ini is
 * read if present, otherwise the machine-wide one, and its CacheLocation entry in the
 * CloudModelCache section is read through IIniService. When there is no ini file or no such entry,
 * the default folder under local AppData is returned.
 */
using System;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    public class RevitIniService : IRevitIniService
    {
        private readonly IIniService _iniService;
        private readonly string _userIniPath;
        private readonly string _machineIniPath;
        private readonly string _defaultCollaborationCachePath;

        public RevitIniService(IIniService iniService, int revitYear)
        {
            _iniService = iniService ?? throw new ArgumentNullException(nameof(iniService));
            _machineIniPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Autodesk", $"RVT {revitYear}", "UserDataCache", "Revit.ini");
            _userIniPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Autodesk", "Revit", $"Autodesk Revit {revitYear}", "Revit.ini");
            _defaultCollaborationCachePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Autodesk", "Revit", $"Autodesk Revit {revitYear}", "CollaborationCache");
        }

        public string GetCollaborationCachePath()
        {
            // Only the first existing file is read, so a user ini without the entry does not fall
            // back to the machine ini.
            var iniFile = File.Exists(_userIniPath) ? _userIniPath : (File.Exists(_machineIniPath) ? _machineIniPath : null);
            if (iniFile == null) { return _defaultCollaborationCachePath; }
            
            var cacheEntry = _iniService.GetAllEntries(iniFile).FirstOrDefault(x => x.Section == "CloudModelCache" && x.Parameter == "CacheLocation");
            // The value is returned as read, with no check that the folder exists.
            if (cacheEntry != null) { return cacheEntry.Value; }
            return _defaultCollaborationCachePath;
        }
    }
}
