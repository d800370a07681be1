/*
 * Reads a stored JSON report at three levels: the raw AvtV1ReportDto, the Report model built from
 * it, or the single file result inside that report. Each level checks the stream for null and then
 * calls the level below it, so ReadStoredJsonReportFile goes through ReadStoredJsonReport, which
 * goes through ReadStoredJsonReportDto. One serializer options instance is built per reader and
 * used by every call.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using Autodesk.ValidationTool.DataModel.V1.Extensions;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using RD.Utility;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Autodesk.ValidationTool.DataModel.V1.Services;

public class ReportJsonReader : IReportJsonReader
{
    /// <summary>
    /// JSON property names are read in camel case, and enums are matched by their names rather than
    /// by their numbers.
    /// </summary>
    private readonly JsonSerializerOptions _jsonSerializerOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// Consume a report from a json stream
    /// </summary>
    public async Task<Report> ReadStoredJsonReport(Stream storedReportStream, CancellationToken cancellation = default)
    {
        if (storedReportStream == null)
        {
            throw new ArgumentNullException(nameof(storedReportStream));
        }

        var reportDto = await ReadStoredJsonReportDto(storedReportStream, cancellation);

        return reportDto.ToReport().ThrowIfNull();
    }

    public async Task<AvtV1ReportDto> ReadStoredJsonReportDto(Stream storedReportStream, CancellationToken cancellation = default)
    {
        if (storedReportStream == null)
        {
            throw new ArgumentNullException(nameof(storedReportStream));
        }

        // DeserializeAsync returns null when the stream holds the JSON literal null, so that case
        // also passes through the ThrowIfNull check with this message.
        var reportDto = await JsonSerializer.DeserializeAsync<AvtV1ReportDto>(storedReportStream, _jsonSerializerOptions, cancellation);
        return reportDto.ThrowIfNull("The report could not be deserialized");
    }

    public async Task<ReportFile> ReadStoredJsonReportFile(Stream storedReportStream, CancellationToken cancellation = default)
    {
        if (storedReportStream == null)
        {
            throw new ArgumentNullException(nameof(storedReportStream));
        }

        var report = await ReadStoredJsonReport(storedReportStream, cancellation);
        // Single throws InvalidOperationException when there are zero or several file results, so
        // this method only suits reports holding exactly one file.
        return report.FileResults.Single();
    }
}
