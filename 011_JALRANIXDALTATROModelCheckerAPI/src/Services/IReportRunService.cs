/*
 * Declares converting a ReportRun into a storage string and reading a ReportRun back from such
 * text.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IReportRunService
    {
        string GetStorageValue(ReportRun allResults);

        ReportRun ReadStorage(string storageText);
    }
}
