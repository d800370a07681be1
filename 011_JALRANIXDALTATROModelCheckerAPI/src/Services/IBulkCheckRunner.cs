/*
 * Declares a runner that checks many files against one check set and raises progress events while
 * it works.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IBulkCheckRunner
    {
        event ProgressChangedDelegate ProgressChanged;

        /// <summary>
        /// Returns one ReportRun for all the given files, and hands back errors through the out
        /// list.
        /// </summary>
        ReportRun Run(IEnumerable<FileCheckSetting> files, CheckSet checkSet, out List<System.Exception> errors);
    }
}
