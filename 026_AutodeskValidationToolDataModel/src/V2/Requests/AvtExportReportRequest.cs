/*
 * An export request for a report that carries the tool's export options; every argument, including
 * the optional jobRunId, goes straight to the base.
 */
using Autodesk.BIT.Common.DataModel.V2.Reports;

namespace Autodesk.ValidationTool.DataModel.V2.Requests
{
    public class AvtExportReportRequest : ExportReportRequestBase<V1.Model.AvtExportReportOptions>
    {
        public AvtExportReportRequest(string reportId, V1.Model.AvtExportReportOptions options, string jobRunId = null) : base(reportId, options, jobRunId)
        {
        }
    }
}
