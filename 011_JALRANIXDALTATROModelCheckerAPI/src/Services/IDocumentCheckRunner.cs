/*
 * Contract for running a check set, optionally including links, with progress raised through an
 * event.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services;

public interface IDocumentCheckRunner
{
    event ProgressChangedDelegate ProgressChanged;
    /// <summary>
    /// The defaults of no prior results and file 1 of 1 describe a single standalone run.
    /// </summary>
    ReportRun RunChecks(bool checkLinks, CheckSet checkSet, ReportRun results = null, int curFileNum = 1, int totalFiles = 1);
}
