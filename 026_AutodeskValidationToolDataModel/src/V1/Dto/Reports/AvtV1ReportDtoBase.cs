/*
 * Shared id, header and counters for each level of a report tree (summary, file, heading, section,
 * check). It implements IReportStructureItem so that a section can list its subsections and checks
 * together.
 */
using System;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;

namespace Autodesk.ValidationTool.DataModel.V1.Dto.Reports;

public record AvtV1ReportDtoBase : IReportStructureItem
{
    public AvtV1ReportDtoBase()
    {
    }

    /// <summary>
    /// Sets each value as given; nothing checks that the pass, fail, skipped and error counts add
    /// up to totalChecks or that passPercent matches them, so callers must keep them consistent.
    /// </summary>
    public AvtV1ReportDtoBase(int totalChecks, Guid id, int passChecks, int failChecks, string headerValue,
        int countChecks, string description, int skippedChecks, int errorChecks, double passPercent)
    {
        TotalChecks = totalChecks;
        Id = id;
        PassChecks = passChecks;
        FailChecks = failChecks;
        HeaderValue = headerValue;
        CountChecks = countChecks;
        Description = description;
        SkippedChecks = skippedChecks;
        ErrorChecks = errorChecks;
        PassPercent = passPercent;
    }


    public int TotalChecks { get; set; }
    public Guid Id { get; set; }
    public int PassChecks { get; set; }
    public int FailChecks { get; set; }
    /// <summary>
    /// The null! initializer only silences the nullability warning; HeaderValue stays null after
    /// the parameterless constructor until it is set.
    /// </summary>
    public string HeaderValue { get; set; } = null!;
    public int CountChecks { get; set; }
    public string? Description { get; set; }
    public int SkippedChecks { get; set; }
    public int ErrorChecks { get; set; }
    public double PassPercent { get; set; }
}
