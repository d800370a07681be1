/*
 * Declares a runner for one document that raises progress events and returns a ReportRun.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IDocCheckRunner
    {
        event ProgressChangedDelegate ProgressChanged;
        /// <summary>
        /// With the defaults, results is null and curFileNum and totalFiles are both 1, so a lone
        /// call counts as file 1 of 1.
        /// </summary>
        ReportRun Run(bool checkLinks, CheckSet checkSet, ReportRun results = null, int curFileNum = 1, int totalFiles = 1);
    }
}
