/*
 * A report section that can nest further subsections and hold checks; SubItems merges both into
 * one IReportStructureItem list.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record AvtV1ReportSectionDto : AvtV1ReportDtoBase
{
    public string ReportHeadingId { get; set; } = null!;
    public string ReportSectionId { get; set; } = null!;
    public string? Name { get; set; }
    public string? Title { get; set; }
    public List<AvtV1ReportSectionDto> SubSections { get; set; } = new();
    public List<AvtV1ReportCheckDto> Checks { get; set; } = new();
    /// <summary>
    /// Builds a new list on each read with subsections first and then checks, so edits to it don't
    /// reach SubSections or Checks; e.g. two subsections and three checks give five items,
    /// subsections first.
    /// </summary>
    public List<IReportStructureItem> SubItems =>
        SubSections.Concat<IReportStructureItem>(Checks).ToList();
}
