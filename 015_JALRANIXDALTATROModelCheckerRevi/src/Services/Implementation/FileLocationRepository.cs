/*
 * Reads and writes one configuration path, stored under the "ConfigPath" field of the document's
 * extensible storage through XSManagerModelChecker.
 */
using System;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class FileLocationRepository : IFileLocationRepository
    {
        private readonly XSManagerModelChecker _xsManager;

        public FileLocationRepository(Document doc)
        {
            if (doc == null) throw new ArgumentNullException(nameof(doc));

            _xsManager = new XSManagerModelChecker(doc);
            // A storage manager that failed to start makes the constructor throw, so no instance
            // exists over unusable storage.
            if (_xsManager.StartupError)
            {
                throw new Exception(MCResources.Warning_ExtensibleError);
            }
        }

        public string GetCurrentFileLocation()
        {
            return _xsManager.GetFieldData("ConfigPath");
        }

        public void SaveFileLocation(string path)
        {
            _xsManager.SetFieldData("ConfigPath", path);
        }
    }
}
