/*
 * Holds the result for one file of a report as a tree: headings contain sections, sections contain
 * checks and nested subsections. GetAllChecks flattens that tree into one list. Headings and their
 * sections are walked in order. For each section, its own checks come first, followed by the
 * checks of each subsection, gathered recursively in the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.BIT.Common.DataModel.V1.Model.Files;
using Autodesk.BIT.Common.DataModel.V1.Model.Jobs;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class AvtReportFileDto : AvtReportDtoBase
    {
        public string ReportId { get; set; }
        public JobFile Model { get; set; }
        public List<ReportHeadingDto> Headings { get; set; } = new List<ReportHeadingDto>();
        public ReportCheckResultType OverallResult { get; set; }
        /// <summary>
        /// Copies only the report's id and returns this instance, so the call can be chained after
        /// construction; a null report throws.
        /// </summary>
        public AvtReportFileDto ForReport(Report report)
        {
            if(report == null)
            {
                throw new ArgumentNullException(nameof(report));
            }
            ReportId = report.ReportId;
            return this;
        }
        /// <summary>
        /// A null Model gives null, but a Model that is not a FileOrDirectory360 makes this cast
        /// throw InvalidCastException.
        /// </summary>
        public string RevitFile => ((FileOrDirectory360)Model)?.Name;
        public bool HasPassFail { get; }

        /// <summary>
        /// Example: a heading with section A (checks a1, a2) that has subsection B (check b1),
        /// followed by section C (check c1), gives a1, a2, b1, c1.
        /// </summary>
        public List<ReportCheckDto> GetAllChecks()
        {
            var allChecks = new List<ReportCheckDto>();
            foreach (var reportSection in Headings.SelectMany(x => x.Sections))
            {
                var listSection = GetChecksFromSection(reportSection);
                if (listSection.Count > 0)
                {
                    allChecks.AddRange(listSection);
                }
            }

            return allChecks;
        }
        private static List<ReportCheckDto> GetChecksFromSection(ReportSectionDto section)
        {
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }

            // ToList makes a copy, so appending subsection checks below leaves section.Checks
            // unchanged.
            var checksSection = section.Checks.ToList();
            // A leaf section returns its copied checks straight away.
            if (section.SubSections.Count == 0)
                return checksSection;

            foreach (var lstSection in section.SubSections.Select(GetChecksFromSection).Where(lstSec => lstSec.Count > 0))
            {
                checksSection.AddRange(lstSection);
            }

            return checksSection;
        }
    }
}
