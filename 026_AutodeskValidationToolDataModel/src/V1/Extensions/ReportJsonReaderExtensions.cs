/*
 * Entry points that wrap a stream or file path in an AvtReportFile, open its report stream and
 * hand that to IReportJsonReader to get either a Report model or the raw AvtV1ReportDto. Overloads
 * that take a Stream or a path create the AvtReportFile themselves and dispose it through using
 * once the awaited read completes. Overloads that take an AvtReportFile leave its lifetime to the
 * caller. GetReportDto(stream) and GetReportDtoFromAvtReportFileStream have identical bodies.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using Autodesk.ValidationTool.DataModel.V1.Services;

namespace Autodesk.ValidationTool.DataModel.V1.Extensions
{
    public static class ReportJsonReaderExtensions
    {
        public static async Task<Report> GetReport(this IReportJsonReader reportJsonReader,
            AvtReportFile file, CancellationToken cancellation)
        {
            // The report stream comes from the caller-owned file, which must stay undisposed until
            // the read finishes.
            Stream reportStream = file.OpenReportStream();
            Report report = await reportJsonReader.ReadStoredJsonReport(reportStream, cancellation);
            return report;
        }

        public static async Task<AvtV1ReportDto> GetReportDto(this IReportJsonReader reportJsonReader, Stream stream,
            CancellationToken cancellation = default)
        {
            // The result is awaited inside this method on purpose: returning the task directly
            // would let using dispose the file while the read is still running.
            using var file = new AvtReportFile(stream);
            return await GetReportDto(reportJsonReader, file, cancellation);
        }

        public static async Task<AvtV1ReportDto> GetReportDto(this IReportJsonReader reportJsonReader, AvtReportFile file,
            CancellationToken cancellation)
        {
            Stream reportStream = file.OpenReportStream();
            AvtV1ReportDto report = await reportJsonReader.ReadStoredJsonReportDto(reportStream, cancellation);
            return report;
        }

        public static async Task<AvtV1ReportDto> GetReportDtoFromAvtReportFileStream(
            this IReportJsonReader reportJsonReader, Stream stream, CancellationToken cancellation = default)
        {
            using var file = new AvtReportFile(stream);
            return await GetReportDto(reportJsonReader, file, cancellation);
        }

        public static async Task<AvtV1ReportDto> GetReportDtoFromFile(this IReportJsonReader reportJsonReader,
            string filePath, CancellationToken cancellationToken = default)
        {
            // Opening the file is itself asynchronous and observes the same cancellation token as
            // the read.
            using var file = await AvtReportFile.OpenFromFile(filePath, cancellationToken);
            return await GetReportDto(reportJsonReader, file, cancellationToken);
        }

        public static async Task<Report> GetReportFromAvtReportFileStream(this IReportJsonReader reportJsonReader,
            Stream stream, CancellationToken cancellation = default)
        {
            using var file = new AvtReportFile(stream);
            return await GetReport(reportJsonReader, file, cancellation);
        }

        public static async Task<Report> GetReportFromFile(this IReportJsonReader reportJsonReader,
            string filePath, CancellationToken cancellationToken = default)
        {
            // The file stays open only for the duration of the awaited read and is disposed before
            // the Report is returned.
            using var file = await AvtReportFile.OpenFromFile(filePath, cancellationToken);
            return await GetReport(reportJsonReader, file, cancellationToken);
        }
    }
}
