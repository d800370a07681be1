/*
 * Declares listing every stored ReportRun and saving one run.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IReportRunRepository
    {
        IEnumerable<ReportRun> GetStoredRuns();
        void SaveRun(ReportRun run);
    }
}
