/*
 * Report results for one model file: headings hold sections, and sections nest subsections and
 * checks. GetAllChecks walks that tree depth-first and flattens every check into one list.
 * ForReport stamps the owning report id onto the instance and returns it so the call can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record AvtV1ReportFileDto : AvtV1ReportDtoBase
{
    public string? ReportId { get; set; }
    public AvtV1JobFileDto? Model { get; set; } = null!;
    public List<ReportHeadingDto> Headings { get; set; } = new();

    public ReportCheckResultType OverallResult { get; set; }

    /// <summary>
    /// Changes this instance in place and returns it rather than a copy; a null report throws
    /// ArgumentNullException.
    /// </summary>
    public AvtV1ReportFileDto ForReport(Report report)
    {
        if (report == null)
        {
            throw new ArgumentNullException(nameof(report));
        }

        ReportId = report.ReportId;
        return this;
    }

    public List<AvtV1ReportCheckDto> GetAllChecks()
    {
        List<AvtV1ReportCheckDto> checks = new List<AvtV1ReportCheckDto>();
        // The result follows headings, then the sections in each heading; within a section its own
        // checks come before those of its subsections, e.g. section A with check a1 and subsection
        // B with check b1 yields a1, b1.
        foreach (AvtV1ReportSectionDto section in Headings.SelectMany(x => x.Sections))
        {
            List<AvtV1ReportCheckDto> lstChecks = GetChecksFromSection(section);
            if (lstChecks.Count > 0)
            {
                checks.AddRange(lstChecks);
            }
        }

        return checks;
    }

    /// <summary>
    /// Recursive: a section's direct checks come first, then each subsection's list in order; a
    /// null section or subsection throws ArgumentNullException.
    /// </summary>
    private static List<AvtV1ReportCheckDto> GetChecksFromSection(AvtV1ReportSectionDto section)
    {
        if (section == null)
        {
            throw new ArgumentNullException(nameof(section));
        }

        // ToList makes a copy, so adding subsection checks below never alters section.Checks.
        List<AvtV1ReportCheckDto> checks = section.Checks.ToList();
        if (section.SubSections.Count == 0)
        {
            return checks;
        }

        foreach (List<AvtV1ReportCheckDto> lstSubSec in section.SubSections.Select(GetChecksFromSection)
                     .Where(lstSec => lstSec.Count > 0))
        {
            checks.AddRange(lstSubSec);
        }

        return checks;
    }

    public bool HasPassFail { get; }
    /// <summary>
    /// Null when no Model is set; otherwise the model's Name.
    /// </summary>
    public string? RevitFile => Model?.Name;
}
