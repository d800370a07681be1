/*
 * Declares exporting one ReportRun according to the given ExportOptions.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    public interface IReportExporter
    {
        void Export(ReportRun report, ExportOptions options);
    }
}
