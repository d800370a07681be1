using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    /// <summary>
    /// The results for one model file of a report, grouped as headings; counts sum over them.
    /// </summary>
    public class ReportFile : ReportStructureItem
    {
        public ReportFile(Report report, JobFile model, string description, string headerValue, Guid id)
        {
            Report = report ?? throw new ArgumentNullException(nameof(report));
            Model = model;
            Description = description;
            HeaderValue = headerValue;
            Id = id;
        }

        public Report Report { get; }

        /// <summary>
        /// Null when the report names no model for this result.
        /// </summary>
        public JobFile Model { get; }

        public List<ReportHeading> Headings { get; } = new List<ReportHeading>();

        public override string Description { get; }
        public override string HeaderValue { get; }

        public override int TotalChecks => Headings.Sum(x => x.TotalChecks);
        public override int PassChecks => Headings.Sum(x => x.PassChecks);
        public override int FailChecks => Headings.Sum(x => x.FailChecks);
        public override int CountChecks => Headings.Sum(x => x.CountChecks);
        public override int SkippedChecks => Headings.Sum(x => x.SkippedChecks);
        public override int ErrorChecks => Headings.Sum(x => x.ErrorChecks);
    }
}
