/*
 * Lists the three formats an AVT report can be exported to.
 */
namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    public enum AvtExportFormat
    {
        Excel,
        Html,
        Offline,
    }
}
