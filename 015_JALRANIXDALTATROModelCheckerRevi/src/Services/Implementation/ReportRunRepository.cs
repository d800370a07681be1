using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    /// <summary>
    /// Manages the retieval and storage of report data
    /// </summary>
    public class ReportRunRepository : IReportRunRepository
    {
        /// <summary>
        /// Extensible Storage Manager
        /// </summary>
        private readonly XSManagerModelChecker _xsManager;

        /// <summary>
        /// Translates report runs
        /// </summary>
        private readonly IReportRunService _reportTranslator;

        /// <summary>
        /// Constructor for Revit-specific implementation
        /// </summary>
        /// <param name="doc"></param>
        /// <exception cref="ArgumentNullException">Document cannot be null</exception>
        /// <exception cref="Exception">Problem with extensible storage</exception>
        public ReportRunRepository (Document doc)
        {
            // The null check runs before the storage manager is built so a missing document is
            // reported as ArgumentNullException rather than surfacing as a storage failure.
            if (doc == null)
            {
                throw new ArgumentNullException(nameof(doc));
            }

            _xsManager = new XSManagerModelChecker(doc);

            // A storage setup failure stops construction, so an instance only exists once storage
            // has started without error and the read and save methods do not check again.
            if (_xsManager.StartupError)
            {
                throw new Exception(MCResources.Warning_ExtensibleError);
            }

            _reportTranslator = new ReportRunService();
        }

        /// <summary>
        /// Returns report runs stored in implemented storage container
        /// </summary>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Cannot read report runs from extensible storage</exception>
        public IEnumerable<ReportRun> GetStoredRuns()
        {
            // The same "LastReport" field is written by SaveRun, so only one run is ever kept and
            // each save replaces the previous one.
            string storageValue = _xsManager.GetFieldData("LastReport");

            // Only the translation step is wrapped; a failure in GetFieldData itself propagates
            // unchanged instead of as InvalidOperationException.
            try
            {
                ReportRun run = _reportTranslator.ReadStorage(storageValue);
                // The result is always a single-item list, even though the interface returns a
                // sequence.
                return new List<ReportRun>() { run };

            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(MCResources.Warning_ExtensibleReadError, ex);
            }
        }
        /// <summary>
        /// Saves report runs to the implemented storage container 
        /// </summary>
        /// <param name="run"></param>
        public void SaveRun(ReportRun run)
        {
            string storageValue = _reportTranslator.GetStorageValue(run);
            _xsManager.SetFieldData("LastReport", storageValue);
        }
    }
}
