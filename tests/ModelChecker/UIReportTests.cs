/*
 * Drives the report view-models over a run that DocCheckRunner makes from McModel's model and
 * check set. One test reads the counts and commands of ReportRunVM. The other waits for
 * ReportListVM to list a report that AvtReportService serves from a local folder, then imports it.
 * Reports in both tests live under the temp path through LocalReportClient.
 */
using Xunit;
using Avt.LocalService;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;
using JALRANIX.DALTATRO.ModelChecker.Core.UI;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;

namespace DALTATRO.Tests.ModelChecker;

public class UIReportTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so InitShared runs before every test.
    /// </summary>
    public UIReportTests() => McModel.InitShared();

    private static ReportRun RunChecks() =>
        new DocCheckRunner(McModel.NewModel(), new McModel.IniService()).Run(false, McModel.NewCheckSet());

    [Fact]
    public void The_report_sums_up_results_by_heading_and_section()
    {
        var run = RunChecks();
        // Headings are read through ActiveResult, so the first file result is made active before
        // the view-model is built.
        run.ActiveResult = run.FileResults[0];
        var vm = new ReportRunVM(run, new AvtReportService(new LocalReportClient(Path.GetTempPath())));
        long shown = 0;
        // The handler keeps the id raised by InvokeShow, so the test can check it is passed
        // through unchanged.
        vm.ShowElement += id => shown = id;

        var heading = vm.Run.ActiveResult.Headings.Single();
        // The heading holds three checks: one passing, one failing and one that only counts.
        Assert.Equal((3, 1, 1, 1), (heading.TotalChecks, heading.PassChecks, heading.FailChecks, heading.CountChecks));
        Assert.Equal((1, 1), (heading.Sections[0].SubSections[0].TotalChecks, heading.Sections[0].SubSections[0].PassChecks));
        // Expanding opens the heading and its sections.
        vm.CmdExpand.Execute(null);
        Assert.True(heading.IsExpanded && heading.Sections[0].IsExpanded);
        vm.InvokeShow(7);
        Assert.Equal(7, shown);
    }

    [Fact]
    public async Task The_report_list_shows_the_stored_run_and_the_reports_the_service_serves()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mc-ui-" + Guid.NewGuid())).FullName;
        File.WriteAllText(Path.Combine(folder, "r1.json"),
            """{"checkSet":{"name":"Served"},"runDate":"2024-03-07T10:00:00","dateDisplay":"07/03/2024","fileResults":[]}""");
        using var client = new LocalReportClient(folder);
        var service = new AvtReportService(client);
        // The same service is also set as the shared one, so code reading SharedData sees the same
        // folder.
        JALRANIX.DALTATRO.ModelChecker.API.SharedData.AvtReportService = service;
        var stored = new ReportRunVM(RunChecks(), service);

        var vm = new ReportListVM(new LocalAvtAuthService(), service, "urn:model") { LocalReportRun = stored };
        ReportRunVM shown = null, imported = null;
        vm.ShowReport += run => shown = run;
        vm.ImportReport += run => imported = run;
        // Summaries load asynchronously; polling every 50 ms for at most 100 tries gives up after
        // about five seconds, and then Single fails.
        for (var i = 0; i < 100 && vm.AvtSummaries.Count == 0; i++) await Task.Delay(50);

        Assert.True(vm.HasLocalReport && vm.AvtLoggedIn);
        var summary = Assert.Single(vm.AvtSummaries);
        // Opening the local report raises ShowReport with the stored view-model and leaves its
        // ActiveResult set.
        vm.CmdOpenNewWindowLocal.Execute(null);
        Assert.Same(stored, shown);
        Assert.NotNull(stored.Run.ActiveResult);

        vm.CmdImportAvt.Execute(summary);
        // The import replaces LocalReportRun asynchronously, so the loop waits until it no longer
        // points at the stored run.
        for (var i = 0; i < 100 && vm.LocalReportRun == stored; i++) await Task.Delay(50);
        Assert.Equal("Served", imported.Run.CheckSet.Title);
        Assert.Same(imported, vm.LocalReportRun);
    }
}
