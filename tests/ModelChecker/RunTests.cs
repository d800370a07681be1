/*
 * Tests the Model Checker's runners against a model that McModel builds. The first three tests run
 * a whole check set through DocCheckRunner and read per-check results from its single file result.
 * The others build one custom check with filters and pass it to the Run helper, which runs it
 * through CheckRunnerCore on a fresh model and returns the marks of the listed elements,
 * comma-joined. Those expected strings show which of the model's walls and doors each filter
 * keeps.
 */
using Xunit;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;

namespace DALTATRO.Tests.ModelChecker;

public class RunTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so the shared setup runs before every test.
    /// </summary>
    public RunTests() => McModel.InitShared();

    [Fact]
    public void DocCheckRunner_runs_the_set_and_records_results_per_check()
    {
        var doc = McModel.NewModel();
        // One model gives one file result, which Assert.Single checks before the file is read.
        var run = new DocCheckRunner(doc, new McModel.IniService()).Run(false, McModel.NewCheckSet());

        var file = Assert.Single(run.FileResults);
        Assert.Equal("/models/Tower_A.rvt", file.RevitFile);
        var checks = file.GetAllChecks().ToDictionary(x => x.Name);
        Assert.Equal(CheckResults.Fail, checks["Walls marked W"].CheckResult.Result);
        Assert.Equal(new[] { "W1", "W2" }, McModel.Marks(checks["Walls marked W"], doc));
        Assert.Equal(CheckResults.Report, checks["Tall walls"].CheckResult.Result);
        Assert.Equal(2, Assert.Single(checks["Tall walls"].CheckResult.ListItems).ItemsCount);
        Assert.Equal(CheckResults.Pass, checks["File name"].CheckResult.Result);
        // Each of the three checks adds to exactly one count: File name passes, Walls marked W
        // fails and Tall walls reports.
        Assert.Equal((1, 1, 1), (file.PassCount, file.FailCount, file.ReportCount));
    }

    [Fact]
    public void An_unchecked_check_is_not_run_and_a_wrong_file_name_fails()
    {
        var set = McModel.NewCheckSet();
        // Only the first check is unticked; the lower-case path then makes the File name check
        // fail where the path in the first test passes.
        set.Headings[0].Sections[0].Checks[0].IsChecked = false;
        var file = new DocCheckRunner(McModel.NewModel("/models/tower-a.rvt"), new McModel.IniService()).Run(false, set).FileResults[0];

        var checks = file.GetAllChecks().ToDictionary(x => x.Name);
        Assert.Equal(CheckResults.NotRun, checks["Walls marked W"].CheckResult.Result);
        Assert.Equal(CheckResults.Fail, checks["File name"].CheckResult.Result);
    }

    [Fact]
    public void An_unticked_heading_runs_none_of_its_checks()
    {
        var set = McModel.NewCheckSet();
        // Unticking the heading is expected to leave every check of the file NotRun, whatever its
        // own IsChecked is.
        set.Headings[0].IsChecked = false;
        var file = new DocCheckRunner(McModel.NewModel(), new McModel.IniService()).Run(false, set).FileResults[0];
        Assert.All(file.GetAllChecks(), x => Assert.Equal(CheckResults.NotRun, x.CheckResult.Result));
    }

    /// <summary>
    /// Each row gives the condition, its value and the marks expected in the listed order.
    /// </summary>
    [Theory]
    [InlineData(Conditions.Equals, "W2", "W2")]
    [InlineData(Conditions.Contains, "W", "W1,W2")]
    [InlineData(Conditions.Matches, "^[WX][23]$", "W2,X3")]
    [InlineData(Conditions.NotEquals, "W1", "W2,X3")]
    public void Parameter_conditions_select_the_matching_walls(Conditions condition, string value, string expected)
    {
        var check = McModel.Custom(null, "c", ResultConditions.FailMatchingElements);
        McModel.Add(check, Categories.Parameter, "Mark", condition, value);
        Assert.Equal(expected, Run(check));
    }

    [Theory]
    [InlineData("Height", Conditions.NotEquals, "20.0", false, "W1,X3")]
    [InlineData("Fire rated", Conditions.Equals, "Yes", true, "W1")]
    [InlineData("Fire rated", Conditions.NotEquals, "Yes", true, "W2")]
    [InlineData("Fire rated", Conditions.Matches, "1", false, "W1")]
    public void Parameter_conditions_read_numbers_yes_no_and_missing_parameters(string property, Conditions condition, string value, bool caseInsensitive, string expected)
    {
        // W1 is fire rated, W2 is not and X3 has no such parameter.
        var check = McModel.Custom(null, "c", ResultConditions.FailMatchingElements);
        // Add returns the new filter, so its case setting can be changed in place.
        McModel.Add(check, Categories.Parameter, property, condition, value).CaseInsensitive = caseInsensitive;
        Assert.Equal(expected, Run(check, doc =>
        {
            // Walls are keyed by their Mark, so W1 gets Fire rated true and W2 false, while X3
            // never gets the parameter.
            var walls = new Autodesk.Revit.DB.FilteredElementCollector(doc).OfClass(typeof(Autodesk.Revit.DB.Wall)).ToDictionary(x => x.LookupParameter("Mark").AsString());
            walls["W1"].AddParameter("Fire rated", true);
            walls["W2"].AddParameter("Fire rated", false);
        }));
    }

    [Fact]
    public void GreaterThan_compares_numbers()
    {
        var check = McModel.Custom(null, "c", ResultConditions.FailMatchingElements);
        McModel.Add(check, Categories.Parameter, "Height", Conditions.GreaterThan, "10");
        // A result of W2,X3 means that only those walls have a Height above 10.
        Assert.Equal("W2,X3", Run(check));
    }

    [Fact]
    public void Operators_combine_filters()
    {
        // Walls whose mark contains W, but not (walls matching ^W2), or the doors. Each group
        // starts with a category filter, which gives the elements the later filters narrow.
        var check = McModel.Custom(null, "c", ResultConditions.FailMatchingElements);
        McModel.Add(check, Categories.Parameter, "Mark", Conditions.Contains, "W");
        McModel.Add(check, Categories.Category, "OST_Walls", Conditions.EachIncluded, "True", Operators.Not);
        McModel.Add(check, Categories.Parameter, "Mark", Conditions.Matches, "^W2");
        McModel.Add(check, Categories.Category, "OST_Doors", Conditions.EachIncluded, "True", Operators.Or);
        // The walls containing W give W1 and W2, the Not group drops W2, and the Or group adds the
        // door D1.
        Assert.Equal("D1,W1", Run(check));
    }

    [Fact]
    public void Name_filters_in_one_group_all_apply()
    {
        var check = McModel.Custom(null, "c", ResultConditions.FailMatchingElements);
        // Both name filters narrow the same group: Contains keeps walls named with Wall W, and
        // NotContains then drops W1.
        McModel.Add(check, Categories.Name, "Name", Conditions.Contains, "Wall W");
        McModel.Add(check, Categories.Name, "Name", Conditions.NotContains, "1");
        Assert.Equal("W2", Run(check));
    }

    [Fact]
    public void FailNoElements_fails_only_when_nothing_matches()
    {
        var check = McModel.Custom(null, "c", ResultConditions.FailNoElements);
        McModel.Add(check, Categories.Parameter, "Mark", Conditions.Equals, "Z9");
        Run(check);
        // Nothing matches Z9, yet one item is expected in the list, and the condition is not a
        // reporting one.
        Assert.True(check.CheckResult.ListItems.Count == 1 && !check.IsReporting);
    }

    /// <summary>
    /// The setup callback can change the fresh model before the check runs, as the fire-rating test
    /// does.
    /// </summary>
    private static string Run(Check check, Action<Autodesk.Revit.DB.Document> setup = null)
    {
        var doc = McModel.NewModel();
        setup?.Invoke(doc);
        new CheckRunnerCore(doc, new RevitFilterService(doc), new GeneralChecks(doc, new McModel.IniService()), new LinkChecks(doc),
            new SettingsChecks(doc), new ViewsChecks(doc), new WorkShareChecks(doc)).RunCheck(check);
        // Asserting no error first makes a failing check show up as an error here rather than as
        // wrong marks.
        Assert.Null(check.CheckResult.ErrorMessage);
        return string.Join(",", McModel.Marks(check, doc));
    }
}
