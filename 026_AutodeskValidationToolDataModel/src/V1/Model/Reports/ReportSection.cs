/*
 * A node in the report tree that belongs either to a ReportHeading, as a top-level section, or to
 * a parent ReportSection, and holds nested subsections and checks. Every count is recomputed
 * recursively on each read: a section with 2 checks and one subsection holding 3 checks reports a
 * TotalChecks of 5. The CheckSet is taken from the heading or parent at construction time.
 * ForHeading deep-copies the whole subtree under a new heading while keeping every Id, Name and
 * Title.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using RD.Utility;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    [DebuggerDisplay("{Name} : {Title}")]
    public class ReportSection : ReportStructureItem
    {
        /// <summary>
        /// The CheckSet has to be read from the heading inside the chained this(...) call, before
        /// the body runs, so the null check is made there as well.
        /// </summary>
        public ReportSection(ReportHeading heading, string name, string title, string description, Guid id) : this(
            name, title,
            description, id, heading.ThrowIfNull().CheckSet)
        {
            Heading = heading ?? throw new ArgumentNullException(nameof(heading));
        }

        /// <summary>
        /// A null or empty id gets a fresh Guid; any other text is parsed with new Guid(id), which
        /// throws a FormatException for non-GUID text.
        /// </summary>
        public ReportSection(ReportHeading heading, string name, string title, string description, string id = null)
            : this(heading, name, title, description, string.IsNullOrEmpty(id) ? Guid.NewGuid() : new Guid(id))
        {
        }

        public ReportSection(ReportSection parentSection, string name, string title, string description, Guid id) :
            this(
                name,
                title, description, id, parentSection.ThrowIfNull().CheckSet)
        {
            ParentSection = parentSection ?? throw new ArgumentNullException(nameof(parentSection));
        }

        public ReportSection(ReportSection parentSection, string name, string title, string description, string id = null)
            : this(parentSection, name, title, description, string.IsNullOrEmpty(id) ? Guid.NewGuid() : new Guid(id))
        {
        }

        public List<ReportSection> SubSections { get; } = new List<ReportSection>();
        public List<ReportCheck> Checks { get; } = new List<ReportCheck>();

        /// <summary>
        /// Sets the fields common to both kinds of section; each public constructor then sets
        /// exactly one of Heading or ParentSection.
        /// </summary>
        private ReportSection(string name, string title, string description, Guid id, CheckSet checkSet)
        {
            Id = id;
            Name = name;
            Title = title;
            Description = description;
            CheckSet = checkSet;
        }

        public ReportHeading Heading
        {
            get;
        }

        public ReportSection ParentSection
        {
            get;
        }

        public string Name
        {
            get;
        }

        public string Title
        {
            get;
        }

        /// <summary>
        /// Sums the counts of the direct checks and, recursively, of all subsections; nothing is
        /// cached.
        /// </summary>
        public override int SkippedChecks => Checks.Sum(x => x.SkippedChecks) +
                                             SubSections.Sum(x => x.SkippedChecks);

        public override string Description
        {
            get;
        }

        public override int ErrorChecks => Checks.Sum(x => x.ErrorChecks) +
                                           SubSections.Sum(x => x.ErrorChecks);

        public override string HeaderValue
        {
            get;
        }

        /// <summary>
        /// Direct checks are counted one each, while subsections contribute their own recursive
        /// totals.
        /// </summary>
        public override int TotalChecks => Checks.Count + SubSections.Sum(x => x.TotalChecks);
        public override int PassChecks => Checks.Sum(x => x.PassChecks) + SubSections.Sum(x => x.PassChecks);
        public override int FailChecks => Checks.Sum(x => x.FailChecks) + SubSections.Sum(x => x.FailChecks);

        public override int CountChecks => Checks.Sum(x => x.CountChecks) +
                                           SubSections.Sum(x => x.CountChecks);

        /// <summary>
        /// A new list on every call, with the subsections listed before the checks.
        /// </summary>
        public List<ReportStructureItem> SubItems => SubSections.Concat<ReportStructureItem>(Checks).ToList();

        public CheckSet CheckSet
        {
            get;
        }

        /// <summary>
        /// The original section is left untouched; the copy keeps the same Id and attaches copies
        /// of every subsection and check to the new heading's tree.
        /// </summary>
        public ReportSection ForHeading(ReportHeading heading)
        {
            var newReportSection = new ReportSection(heading, Name, Title, Description, Id);
            return SetSubSectionsAndChecks(newReportSection);
        }

        private ReportSection ForSection(ReportSection parentSection)
        {
            var newReportSection = new ReportSection(parentSection, Name, Title, Description, Id);
            return SetSubSectionsAndChecks(newReportSection);
        }

        /// <summary>
        /// Each child copy is given the new section as its parent, so the copied tree never points
        /// back into the original.
        /// </summary>
        private ReportSection SetSubSectionsAndChecks(ReportSection section)
        {
            section.SubSections.AddRange(SubSections.Select(s => s.ForSection(section)));
            section.Checks.AddRange(Checks.Select(c => c.ForSection(section)));
            return section;
        }
    }
}
