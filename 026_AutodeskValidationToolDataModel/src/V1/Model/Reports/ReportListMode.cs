namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// Order of the listed elements of a check that shows no count.
    /// </summary>
    public enum ReportListMode
    {
        Name,
        Value,
        NoCount,
        ShowList,
    }
}
