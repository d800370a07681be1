/*
 * Tests saving a check run into the model, exporting it as HTML and Excel, and reading a report
 * from a local report server folder. RunChecks runs the full McModel set on a model.
 * RunWithoutLists turns off the marked-walls check and uses a lower-case model path, so the file
 * name check fails. The last test writes a JSON report file and reads it through AvtReportService
 * backed by LocalReportClient.
 */
using Xunit;
using Avt.LocalService;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using OfficeOpenXml;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace DALTATRO.Tests.ModelChecker;

public class ReportTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test first makes sure the shared logger
    /// exists.
    /// </summary>
    public ReportTests() => McModel.InitShared();

    private static ReportRun RunChecks(Autodesk.Revit.DB.Document doc) =>
        new DocCheckRunner(doc, new McModel.IniService()).Run(false, McModel.NewCheckSet());

    private static string TempDir() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mc-report-" + Guid.NewGuid())).FullName;

    [Fact]
    public void A_run_saved_to_the_model_reads_back()
    {
        var doc = McModel.NewModel();
        // Saved through one repository and read through a new one, so the data must come from the
        // document.
        new ReportRunRepository(doc).SaveRun(RunChecks(doc));

        var file = Assert.Single(new ReportRunRepository(doc).GetStoredRuns()).FileResults.Single();
        Assert.Equal(("/models/Tower_A.rvt", "QA"), (file.RevitFile, file.CheckSet.Title));
        var marked = file.GetAllChecks().First(x => x.Name == "Walls marked W");
        Assert.Equal(CheckResults.Fail, marked.CheckResult.Result);
        // The failing elements are the walls whose Mark contains W; X3 and the door are not
        // listed.
        Assert.Equal(new[] { "W1", "W2" }, McModel.Marks(marked, doc));
        // One of each: the file name passes, the marked-walls check fails and the tall-walls check
        // is reported.
        Assert.Equal((1, 1, 1), (file.PassCount, file.FailCount, file.ReportCount));
    }

    /// <summary>
    /// A run without element lists (listing needs the WPF view): the file name fails, the wall
    /// count is reported and the marked-walls check is not run.
    /// </summary>
    private static ReportRun RunWithoutLists()
    {
        var set = McModel.NewCheckSet();
        // IsChecked is false here, not only IsCheckedDefault as in the automation test, so this
        // check is reported as not run.
        set.Headings[0].Sections[0].Checks[0].IsChecked = false;
        return new DocCheckRunner(McModel.NewModel("/models/tower-a.rvt"), new McModel.IniService()).Run(false, set);
    }

    [Fact]
    public void Html_export_writes_a_page_per_model_with_the_results()
    {
        var folder = TempDir();
        new ReportExporterHtml().Export(RunWithoutLists(), new ExportOptions { ExportLocation = folder });

        // The page is named after the model file, here tower-a.
        var html = File.ReadAllText(Path.Combine(folder, "tower-a.html"));
        Assert.Contains("File name (FAIL)", html);
        Assert.Contains("Tall walls (COUNT)", html);
        // Two walls are taller than 15, with heights 20 and 30.
        Assert.Contains("Count: 2", html);
        Assert.Contains("Walls marked W (NOT RUN)", html);
        Assert.DoesNotContain("**", html);
    }

    [Fact]
    public void Excel_export_writes_files_and_checks()
    {
        var path = Path.Combine(TempDir(), "report.xlsx");
        new ReportExporterExcel().Export(RunWithoutLists(), new ExportOptions { ExportLocation = path, ExportLists = true });

        using var package = new ExcelPackage(new FileInfo(path));
        var sheets = package.Workbook.Worksheets;
        // Row 2 of the Files sheet is the single model: its path in column 2, the result in column
        // 7 and "0" in column 8.
        Assert.Equal(("/models/tower-a.rvt", "Fail", "0"), (sheets["Files"].Cells[2, 2].Text, sheets["Files"].Cells[2, 7].Text, sheets["Files"].Cells[2, 8].Text));
        // Rows 2 to 4 of the Checks sheet, keyed by the check name in column 3, with the result
        // text from column 5.
        var checks = Enumerable.Range(2, 3).ToDictionary(r => sheets["Checks"].Cells[r, 3].Text, r => sheets["Checks"].Cells[r, 5].Text);
        Assert.Equal(("NotRun", "Report", "Fail"), (checks["Walls marked W"], checks["Tall walls"], checks["File name"]));
        Assert.NotNull(sheets["Elements"]);
    }

    [Fact]
    public async Task A_report_from_the_local_report_server_is_read_through_AvtReportService()
    {
        var folder = TempDir();
        // One report with a custom check that was run and lists one element; the section's
        // subItems refer to that check by the same id.
        File.WriteAllText(Path.Combine(folder, "r1.json"), """
            {"checkSet":{"name":"QA","author":"Tester"},"runDate":"2024-03-07T10:00:00","dateDisplay":"07/03/2024",
             "fileResults":[{"model":{"name":"Tower_A.rvt"},"headings":[{"id":"6f1c2f1e-0000-4000-8000-000000000001","headerValue":"Model",
              "sections":[{"id":"6f1c2f1e-0000-4000-8000-000000000002","name":"1","title":"Walls",
               "checks":[{"id":"6f1c2f1e-0000-4000-8000-000000000003","name":"Walls marked W","checkType":"Custom","resultCondition":"FailMatchingElements",
                "checkResult":{"checkWasRun":true,"listItems":[{"id":5,"name":"Wall W1"}]}}],
               "subItems":[{"id":"6f1c2f1e-0000-4000-8000-000000000003","name":"Walls marked W"}]}]}]}]}
            """);
        using var client = new LocalReportClient(folder);
        var service = new AvtReportService(client);

        // The single report file gives one summary, and its ReportId fetches the full run.
        var summary = Assert.Single(await service.GetReportSummariesAsync("urn:model"));
        var run = await service.GetReportAsync(summary.Summary.ReportId);

        Assert.Equal("QA", run.CheckSet.Title);
        var check = run.FileResults.Single().GetAllChecks().Single();
        // A run check that lists an element under FailMatchingElements reads back as Fail.
        Assert.Equal((CheckResults.Fail, "Wall W1"), (check.CheckResult.Result, check.CheckResult.ListItems.Single().Name));
        // An unknown report id throws InvalidOperationException.
        await Assert.ThrowsAsync<InvalidOperationException>(() => service.GetReportAsync("missing"));
    }
}
