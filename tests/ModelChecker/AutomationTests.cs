/*
 * Runs one automated Model Checker run end to end. A run file in the runs folder names a model
 * path and a saved check set. AutomationHandler runs the checks, exports HTML and Excel reports
 * and moves the run file into a Complete subfolder. The model is built in memory by McModel on the
 * same Application the handler receives, and its path matches the Model Path in the run file. The
 * Log class collects every line so the test can assert that none starts with "Error".
 */
using Xunit;
using Autodesk.Revit.ApplicationServices;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;

namespace DALTATRO.Tests.ModelChecker;

public class AutomationTests
{
    private class Log : IAutomatedRunLogger
    {
        public List<string> Lines { get; } = new();
        public void LogLine(string line) => Lines.Add(line);
    }

    [Fact]
    public void A_run_file_is_run_stored_in_the_model_exported_and_moved()
    {
        McModel.InitShared();
        var root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mc-auto-" + Guid.NewGuid())).FullName;
        var setService = new CheckSetProviderService(new PreBuiltOptionsService());
        var setPath = Path.Combine(root, "qa.xml");
        var set = McModel.NewCheckSet();
        set.Headings[0].Sections[0].Checks[0].IsCheckedDefault = false; // its element list needs the WPF view
        setService.SaveCheckSet(set, setPath);
        var runs = Directory.CreateDirectory(Path.Combine(root, "runs")).FullName;
        // With Cleanup="Move" the run file is expected in runs/Complete afterwards; the HTML
        // folder and the Excel path both lie under root.
        File.WriteAllText(Path.Combine(runs, "run1.xml"), $"""
            <Run Cleanup="Move"><Model Path="/models/Tower_A.rvt">
            <CheckSet Path="{setPath}" ExportHtml="yes" HtmlFolder="{root}/html" ExportExcel="true" ExcelPath="{root}/xl/Report.xlsx" /></Model></Run>
            """);
        var app = new Application();
        var doc = McModel.NewModel(app: app);
        var log = new Log();

        new AutomationHandler(app, new AutomatedRunRepository(log, runs), new ReportExporterExcel(), new ReportExporterHtml(), log, setService, new McModel.IniService()).RunAutomation();

        // The HTML page is named after the model file, and the Excel file name gets text added
        // after "Report ".
        Assert.Equal("Tower_A.html", Path.GetFileName(Directory.GetFiles(Path.Combine(root, "html"), "*.html", SearchOption.AllDirectories).Single()));
        Assert.Single(Directory.GetFiles(Path.Combine(root, "xl"), "Report *.xlsx"));
        Assert.True(File.Exists(Path.Combine(runs, "Complete", "run1.xml")));
        // The run is also saved into the model, and its TotalCount is 3, the number of checks in
        // the set, even with the first check off by default.
        Assert.Equal(3, new ReportRunRepository(doc).GetStoredRuns().Single().FileResults.Single().TotalCount);
        Assert.DoesNotContain(log.Lines, x => x.StartsWith("Error"));
    }
}
