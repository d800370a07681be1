/*
 * Saves and loads a check RunState as text in a field named "CheckData", held by an
 * XSManagerModelChecker built over the given Revit document. The XML translator turns the RunState
 * into that text on save and parses it back on load.
 */
namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    using System;
    using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
    using JALRANIX.DALTATRO.ModelChecker.API.Services;
    using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;

    public class RunStateRepository : IRunStateRepository
    {
        private readonly XSManagerModelChecker _xs;
        private readonly IRunStateTranslator _runStateService;

        public RunStateRepository(Autodesk.Revit.DB.Document doc)
        {
            if (doc == null) throw new ArgumentNullException(nameof(doc));

            this._runStateService = new RunStateTranslatorXml();

            this._xs = new XSManagerModelChecker(doc);
            // Construction fails if the storage manager reports a startup error, so a repository
            // is never returned over storage that did not start.
            if (_xs.StartupError)
                throw new InvalidOperationException();
        }

        public void SaveRunState(RunState runState)
        {
            _xs.SetFieldData("CheckData", this._runStateService.GetStorageValue(runState));
        }

        public RunState GetRunState()
        {
            var storageData = _xs.GetFieldData("CheckData");
            // A missing or empty field gives null rather than an empty RunState, so callers must
            // handle "nothing saved yet".
            return string.IsNullOrEmpty(storageData)
                ? null
                : _runStateService.GetRunStateFromStorage(storageData);
        }
    }

}
