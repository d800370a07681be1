/*
 * One check in a report section: the id of its section, how it is judged (check type, result
 * condition, required flag) and the optional result computed for it.
 */
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public record AvtV1ReportCheckDto : AvtV1ReportDtoBase
{
    /// <summary>
    /// The null! initializer only silences the nullability warning; the id stays null until it is
    /// set.
    /// </summary>
    public string ReportSectionId { get; set; } = null!;
    public bool IsRequired { get; set; } = false;
    public string? Name { get; set; }
    public ReportCheckType CheckType { get; set; }
    public ReportCheckResultCondition ResultCondition { get; set; }
    public string? FailureMessage { get; set; }
    public AvtV1ReportCheckResultDto? CheckResult { get; set; }
    public bool IsReporting { get; set; }
}
