using Autodesk.ValidationTool.DataModel.V1.Model;

namespace Autodesk.ValidationTool.DataModel.V1.Requests;

/// <summary>
/// Asks the service to export a report in the formats and to the destination the options name.
/// </summary>
public class AvtV1ExportReportRequest
{
    public string ReportId { get; set; }

    public AvtV1ExportReportOptions Options { get; set; }
}
