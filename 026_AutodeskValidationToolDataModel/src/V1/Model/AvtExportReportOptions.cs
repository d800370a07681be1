namespace Autodesk.ValidationTool.DataModel.V1.Model
{
    using Autodesk.BIT.Common.DataModel.V2.Reports;

    /// <summary>
    /// The export options of an AVT report in the V2 requests (formats by name).
    /// </summary>
    public class AvtExportReportOptions : ExportReportOptions
    {
    }
}
