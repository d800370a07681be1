/*
 * Reads and writes the check set location as the ConfigPath field held by an XSManagerModelChecker
 * for one document. The constructor throws when that manager reports a startup error, so no
 * repository exists over a failed manager.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using System;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    public class CheckSetLocationRepository : ICheckSetLocationRepository
    {
        private readonly XSManagerModelChecker _xsManager;
        public CheckSetLocationRepository(Autodesk.Revit.DB.Document doc)
        {
            if (doc == null) throw new ArgumentNullException(nameof(doc));
            _xsManager = new XSManagerModelChecker(doc);

            if (_xsManager.StartupError) throw new Exception(MCResources.Warning_ExtensibleError);

        }

        public string GetCurrentCheckSetLocation() => _xsManager.GetFieldData("ConfigPath");

        public void SaveCheckSetLocation(string path) => _xsManager.SetFieldData("ConfigPath", path);
        
    }
}
