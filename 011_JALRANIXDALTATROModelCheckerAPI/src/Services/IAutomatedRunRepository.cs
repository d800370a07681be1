/*
 * Declares a store that lists automated runs and cleans up one run, chosen by its location, using
 * a cleanup option.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IAutomatedRunRepository
    {
        IEnumerable<AutomatedRun> GetAutomatedRuns();

        void CleanUpRun(string runLocation, Enums.AutomatedRunCleanupOptions cleanupOption);
    }
}
