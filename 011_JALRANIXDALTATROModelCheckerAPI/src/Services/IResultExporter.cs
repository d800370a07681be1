/*
 * Contract for exporting a report run according to given export options.
 */
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services;

public interface IResultExporter
{
    void ExportReport(ReportRun report, ExportOptions options);
}
