using System;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// The counters every level of a report (report, file, heading, section, check) shows.
    /// </summary>
    public interface IReportStructureItem
    {
        Guid Id { get; }
        int TotalChecks { get; }
        int PassChecks { get; }
        int FailChecks { get; }
        int CountChecks { get; }
        int SkippedChecks { get; }
        int ErrorChecks { get; }
        double PassPercent { get; }
        string HeaderValue { get; }
        string Description { get; }
    }
}
