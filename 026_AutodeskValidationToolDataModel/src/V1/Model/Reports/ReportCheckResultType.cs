/*
 * Kinds of outcome ReportCheckResult.Result gives for one check.
 */
namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    public enum ReportCheckResultType
    {
        NotRun = 0,
        Error = 1,
        Fail = 2,
        Pass = 3,
        Report = 4,
    }
}
