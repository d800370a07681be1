/*
 * A section of a heading that can nest further sections and hold checks. Both lists start empty.
 * Because sections and checks both implement IReportStructureItem, SubItems can present them as
 * one sequence.
 */
using JetBrains.Annotations;
using System.Collections.Generic;
using System.Linq;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V2.Dto.Reports
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public class ReportSectionDto : AvtReportDtoBase
    {
        public string ReportHeadingId { get; set; }
        public string ReportSectionId { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public List<ReportSectionDto> SubSections { get; set; } = new List<ReportSectionDto>();
        public List<ReportCheckDto> Checks { get; set; } = new List<ReportCheckDto>();
        /// <summary>
        /// A new list is built on every read, with subsections first and then checks; editing it
        /// changes neither SubSections nor Checks.
        /// </summary>
        public List<IReportStructureItem> SubItems => SubSections.Concat<IReportStructureItem>(Checks).ToList();
    }
}
