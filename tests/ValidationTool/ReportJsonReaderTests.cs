/*
 * Reads a stored validation report from JSON through ReportJsonReader. One test parses a fixed
 * report, then checks the tree of file, heading, section and sub-section and the counts rolled up
 * from the check results. The other checks that a null document and malformed or empty text throw.
 * ToStream hands the text to the reader as UTF-8 bytes.
 */
using System.Text;
using System.Text.Json;
using Autodesk.ValidationTool.DataModel.V1.Model.Reports;
using Autodesk.ValidationTool.DataModel.V1.Services;
using Xunit;

namespace DALTATRO.Tests.ValidationTool;

public class ReportJsonReaderTests
{
    // One file, one heading, a section with four checks (pass, fail, error, never run) and a
    // subsection holding one counting check.
    private const string ReportJson = """
    {
      "reportId": "0b0c6f1e-2f59-4d5e-9d7e-1a2b3c4d5e6f",
      "jobName": "Nightly check",
      "runDate": "2024-05-01T10:30:00",
      "dateDisplay": "01.05.2024",
      "models": [],
      "checkSet": { "id": "cs-1", "name": "Office standard", "author": "QA", "source": "Local" },
      "fileResults": [ {
        "id": "11111111-1111-1111-1111-111111111111",
        "headerValue": "Tower.rvt",
        "headings": [ {
          "headerValue": "General",
          "sections": [ {
            "id": "22222222-2222-2222-2222-222222222222",
            "name": "S1", "title": "Model health",
            "checks": [
              { "name": "No CAD", "checkType": "LinkedCad", "resultCondition": "FailMatchingElements",
                "checkResult": { "checkWasRun": true, "listItems": [] } },
              { "name": "No raster", "checkType": "RasterImages", "resultCondition": "FailMatchingElements",
                "checkResult": { "checkWasRun": true, "listItems": [ { "id": 42, "name": "Scan.png", "itemsCount": 1 } ] } },
              { "name": "Warnings", "checkType": "WarningCount", "resultCondition": "FailMatchingElements",
                "checkResult": { "checkWasRun": true, "errorMessage": "Check failed to run" } },
              { "name": "Skipped", "checkType": "Legends", "resultCondition": "FailNoElements" }
            ],
            "subSections": [ {
              "id": "33333333-3333-3333-3333-333333333333",
              "name": "S2", "title": "Sizes",
              "checks": [
                { "name": "File size", "checkType": "FileSize", "resultCondition": "CountOnly",
                  "checkResult": { "checkWasRun": true, "resultCustomValue": "120 MB", "nonCountedItemsListMode": "Value" } }
              ]
            } ]
          } ]
        } ]
      } ]
    }
    """;

    private static MemoryStream ToStream(string json) => new(Encoding.UTF8.GetBytes(json));

    [Fact]
    public async Task ReadStoredJsonReport_BuildsReportTreeWithCounts()
    {
        // ReadStoredJsonReport builds the report model with its counts, not only the raw DTO.
        var report = await new ReportJsonReader().ReadStoredJsonReport(ToStream(ReportJson));

        Assert.Equal("Nightly check", report.JobName);
        // runDate has no offset and is parsed into a DateTime with the same components.
        Assert.Equal(new DateTime(2024, 5, 1, 10, 30, 0), report.RunDate);
        Assert.Equal("Office standard", report.CheckSet.Name);

        ReportFile file = Assert.Single(report.FileResults);
        ReportHeading heading = Assert.Single(file.Headings);
        ReportSection section = Assert.Single(heading.Sections);
        Assert.Equal("Tower.rvt", file.HeaderValue);
        Assert.Equal("Model health", section.Title);
        Assert.Equal(4, section.Checks.Count);
        Assert.Equal("Sizes", Assert.Single(section.SubSections).Title);

        // The second check lists one item under FailMatchingElements, so its result is Fail.
        ReportCheck failed = section.Checks[1];
        Assert.Equal(ReportCheckType.RasterImages, failed.CheckType);
        Assert.Equal("Scan.png", Assert.Single(failed.CheckResult.ListItems).Name);
        Assert.Equal(ReportCheckResultType.Fail, failed.CheckResult.Result);
        // The string Value maps to the enum member ReportListMode.Value.
        Assert.Equal(ReportListMode.Value, section.SubSections[0].Checks[0].CheckResult.NonCountedItemsListMode);

        // Each check counts once: pass, fail, error, not run (no result) and one counting check.
        Assert.Equal(5, report.TotalChecks);
        Assert.Equal(1, report.PassChecks);
        Assert.Equal(1, report.FailChecks);
        Assert.Equal(1, report.ErrorChecks);
        Assert.Equal(1, report.SkippedChecks);
        Assert.Equal(1, report.CountChecks);
        // 0.5 matches one pass over the two checks that passed or failed; the error, the unrun
        // check and the counting check do not enter it.
        Assert.Equal(0.5, file.PassPercent);
    }

    [Fact]
    public async Task ReadStoredJsonReportDto_RejectsNullAndMalformedJson()
    {
        var reader = new ReportJsonReader();

        // The literal null deserializes to null, which is reported as ArgumentNullException with a
        // readable message.
        var ex = await Assert.ThrowsAsync<ArgumentNullException>(() => reader.ReadStoredJsonReportDto(ToStream("null")));
        Assert.Contains("The report could not be deserialized", ex.Message);

        // Both truncated JSON and empty input raise JsonException or a subclass of it.
        await Assert.ThrowsAnyAsync<JsonException>(() => reader.ReadStoredJsonReportDto(ToStream("{ \"fileResults\": [")));
        await Assert.ThrowsAnyAsync<JsonException>(() => reader.ReadStoredJsonReportDto(ToStream("")));
    }
}
