/*
 * Outcome of running one report check together with the switches that control how it is displayed.
 * Every bool starts false and ListItems starts empty, so a freshly built result shows nothing
 * until its flags are set.
 */
using System.Collections.Generic;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record AvtV1ReportCheckResultDto
{
    public string? ReportCheckId { get; set; }
    public string? TotalDisplay { get; set; }
    public bool ShowValues { get; set; } = false;
    public string? ResultCustomValue { get; set; }
    public string? ErrorMessage { get; set; }
    public bool CheckWasRun { get; set; } = false;
    public bool HasError { get; set; } = false;
    public ReportCheckResultType Result { get; set; }
    public string? ReportResultTooltip { get; set; }
    public bool ShowFailureMessage { get; set; } = false;
    public bool ShowTotalCount { get; set; } = false;
    public bool HasCustomValue { get; set; } = false;

    public bool ShowList { get; set; } = false;
    public bool ShowCountColumn { get; set; } = false;
    public ReportListMode NonCountedItemsListMode { get; set; }
    /// <summary>
    /// Starts as an empty list so callers can add or iterate without a null check.
    /// </summary>
    public List<AvtV1ReportElementDataDto> ListItems { get; set; } = new();
}
