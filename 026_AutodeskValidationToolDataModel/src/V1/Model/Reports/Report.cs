/*
 * Extends the report summary with the applied check set and a list of per-file results. Each
 * counter is recomputed from that list on every read, so the totals follow files added after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// A full report: the summary plus the check set applied and one result per file; the counts
    /// are sums over the files.
    /// </summary>
    public class Report : ReportSummary
    {
        public Report(string reportId, string reportKey, string jobName, CheckSet checkSet, DateTime runDate,
            DateTime startTime, DateTime endTime, List<JobFile> models, bool isCombined)
            : base(reportId, reportKey, jobName, runDate, startTime, endTime, models, isCombined)
        {
            CheckSet = checkSet;
        }

        public CheckSet CheckSet { get; }

        /// <summary>
        /// Starts empty and is filled after construction; every counter below reads it.
        /// </summary>
        public List<ReportFile> FileResults { get; } = new List<ReportFile>();

        /// <summary>
        /// With no files every sum is 0; for example, two files with 3 and 5 passes give 8.
        /// </summary>
        public override int TotalChecks => FileResults.Sum(x => x.TotalChecks);
        public override int PassChecks => FileResults.Sum(x => x.PassChecks);
        public override int FailChecks => FileResults.Sum(x => x.FailChecks);
        public override int CountChecks => FileResults.Sum(x => x.CountChecks);
        public override int SkippedChecks => FileResults.Sum(x => x.SkippedChecks);
        public override int ErrorChecks => FileResults.Sum(x => x.ErrorChecks);
    }
}
