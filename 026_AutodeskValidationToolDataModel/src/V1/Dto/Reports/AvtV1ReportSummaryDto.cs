/*
 * Top-level summary of one report run: ids, timing, the models checked and the check set id, plus
 * the counters inherited from the base. The full constructor derives the base Guid Id from the
 * string id and precomputes the display date from the run date.
 */
using System;
using System.Collections.Generic;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public record AvtV1ReportSummaryDto : AvtV1ReportDtoBase
{
    public AvtV1ReportSummaryDto()
    {
    }

    /// <summary>
    /// new Guid(id) parses the string, so a value that isn't a GUID throws FormatException and null
    /// throws ArgumentNullException before any property is set; the same string is kept as
    /// ReportId.
    /// </summary>
    public AvtV1ReportSummaryDto(string id, string reportKey, string jobName, DateTime runDate, DateTime startTime,
        DateTime endTime, List<AvtV1JobFileDto> models, bool isCombined, int totalChecks, int passChecks,
        int failChecks, int countChecks, int skippedChecks, int errorChecks, string headerValue,
        string? description,
        string checkSetId, double passPercent)
        : base(totalChecks, new Guid(id), passChecks, failChecks, headerValue, countChecks, description,
            skippedChecks, errorChecks, passPercent)
    {
        ReportId = id;
        ReportKey = reportKey;
        IsCombined = isCombined;
        RunDate = runDate;
        StartTime = startTime;
        EndTime = endTime;
        CheckSetId = checkSetId;
        JobName = jobName;
        // DateDisplay is computed once here, so later changes to RunDate don't update it, and the
        // parameterless constructor leaves it null.
        DateDisplay = runDate.ToReportDateString();
        // Keeps the caller's list reference rather than a copy.
        Models = models;
    }

    public string ReportId { get; set; } = null!;
    public string ReportKey { get; set; } = null!;
    public bool IsCombined { get; set; }
    public DateTime RunDate { get; set; }
    public DateTime StartTime { get; set; }
    public DateTime EndTime { get; set; }
    public string CheckSetId { get; set; } = null!;
    public string? JobName { get; set; }
    public List<AvtV1JobFileDto> Models { get; set; } = new();
    public string? DateDisplay { get; set; }
}
