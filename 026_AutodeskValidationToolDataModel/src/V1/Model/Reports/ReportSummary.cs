/*
 * Read-only summary of one report's header data and check counts that implements
 * IReportStructureItem, so PassPercent is derived the same way as for tree nodes. The public JSON
 * constructor restores the stored counts and strings. The protected constructor validates the core
 * identity fields and is the only one derived types can chain to; their overrides of the virtual
 * count properties can supply values that this type would otherwise leave at 0.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using JetBrains.Annotations;


namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ReportSummary : IReportStructureItem
    {
        /// <summary>
        /// System.Text.Json uses this constructor and matches its parameters to properties by name,
        /// so renaming a parameter without renaming its property breaks deserialization.
        /// </summary>
        [JsonConstructor]
        public ReportSummary(string reportId, string reportKey, string jobName, DateTime runDate, DateTime startTime,
            DateTime endTime, List<JobFile> models, bool isCombined,
            int totalChecks, int passChecks, int failChecks, int countChecks, int skippedChecks, int errorChecks,
            string headerValue, string description, string checkSetId)
            : this(reportId,
                reportKey,
                jobName,
                runDate,
                startTime,
                endTime,
                models,
                isCombined)
        {
            TotalChecks = totalChecks;
            PassChecks = passChecks;
            FailChecks = failChecks;
            CountChecks = countChecks;
            SkippedChecks = skippedChecks;
            ErrorChecks = errorChecks;
            HeaderValue = headerValue;
            Description = description;
            CheckSetId = checkSetId;
        }

        public List<JobFile> Models { get; } = new List<JobFile>();

        /// <summary>
        /// reportId and jobName must be non-empty and models non-null. reportId is also parsed with
        /// new Guid to set Id, so a non-GUID ID throws a FormatException. Models are copied into
        /// the summary's own list, so later changes to the caller's list do not reach it.
        /// </summary>
        protected ReportSummary(string reportId, string reportKey, string jobName, DateTime runDate, DateTime startTime, DateTime endTime, List<JobFile> models, bool isCombined)
        {
            if (string.IsNullOrEmpty(reportId))
            {
                throw new ArgumentException($"'{nameof(reportId)}' cannot be null or empty.", nameof(reportId));
            }

            if (string.IsNullOrEmpty(jobName))
            {
                throw new ArgumentException($"'{nameof(jobName)}' cannot be null or empty.", nameof(jobName));
            }

            if (models is null)
            {
                throw new ArgumentNullException(nameof(models));
            }

            ReportId = reportId;
            ReportKey = reportKey;
            Id = new Guid(reportId);
            RunDate = runDate;
            StartTime = startTime;
            EndTime = endTime;
            JobName = jobName;
            Models.AddRange(models);
            IsCombined = isCombined;
        }

        public string ReportId { get; }
        public string ReportKey { get; }

        /// <summary>
        /// Always null; ReportKey carries the value instead.
        /// </summary>
        [Obsolete("Use report key")]
        public string ReportUri => null;

        public string JobName { get; }

        public DateTime StartTime { get; }

        public DateTime EndTime { get; }

        public bool IsCombined { get; }

        public DateTime RunDate { get; }

        public Guid Id { get; }

        /// <summary>
        /// Getter-only virtual counts are set only by the JSON constructor, so they stay 0 when
        /// just the protected constructor runs, unless a derived type overrides them.
        /// </summary>
        public virtual int TotalChecks { get; }
        public virtual int PassChecks { get; }

        public double PassPercent => this.GetPassPercent();

        public virtual int FailChecks { get; }

        public virtual int CountChecks { get; }

        public virtual int SkippedChecks { get; }

        public virtual int ErrorChecks { get; }

        public string HeaderValue { get; }

        public string Description { get; }

        public string CheckSetId { get; }

        /// <summary>
        /// Formats RunDate with the ToReportDateString extension and recomputes it on each read.
        /// </summary>
        public string DateDisplay => RunDate.ToReportDateString();
    }
}
