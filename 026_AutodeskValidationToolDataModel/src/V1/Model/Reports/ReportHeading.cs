using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// Top level of a file's results, holding its sections; counts sum over them.
    /// </summary>
    public class ReportHeading : ReportStructureItem
    {
        /// <summary>
        /// A null or empty id gets a fresh Guid; any other string must parse as a Guid.
        /// </summary>
        public ReportHeading(ReportFile reportFile, string headerValue, string description, string id = null)
        {
            ReportFile = reportFile ?? throw new ArgumentNullException(nameof(reportFile));
            HeaderValue = headerValue;
            Description = description;
            Id = string.IsNullOrEmpty(id) ? Guid.NewGuid() : new Guid(id);
        }

        public ReportFile ReportFile { get; }

        /// <summary>
        /// The check set of the report this heading belongs to.
        /// </summary>
        public CheckSet CheckSet => ReportFile.Report.CheckSet;

        public List<ReportSection> Sections { get; } = new List<ReportSection>();

        public override string Description { get; }
        public override string HeaderValue { get; }

        public override int TotalChecks => Sections.Sum(x => x.TotalChecks);
        public override int PassChecks => Sections.Sum(x => x.PassChecks);
        public override int FailChecks => Sections.Sum(x => x.FailChecks);
        public override int CountChecks => Sections.Sum(x => x.CountChecks);
        public override int SkippedChecks => Sections.Sum(x => x.SkippedChecks);
        public override int ErrorChecks => Sections.Sum(x => x.ErrorChecks);
    }
}
