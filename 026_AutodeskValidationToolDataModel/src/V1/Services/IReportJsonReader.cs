/*
 * Declares three asynchronous readers, each taking a stream of a stored report and an optional
 * cancellation token, and returning it as a Report, an AvtV1ReportDto or one ReportFile.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V1.Services;

public interface IReportJsonReader
{
    Task<Report> ReadStoredJsonReport(Stream storedReportStream, CancellationToken cancellation = default);

    Task<AvtV1ReportDto> ReadStoredJsonReportDto(Stream storedReportStream, CancellationToken cancellation = default);

    Task<ReportFile> ReadStoredJsonReportFile(Stream storedReportStream, CancellationToken cancellation = default);
}
