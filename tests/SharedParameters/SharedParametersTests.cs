/*
 * Runs the Setup wizard and the Run binding on one Application per test. Setup walks ConfigSetupVM
 * through its start, file and assign pages, making Width an instance parameter of walls and Code a
 * type parameter of doors. The tests save and reload that configuration, or bind it through a
 * temporary shared parameter file inside one transaction and inspect the bindings. A further test
 * binds against a file without Width and expects an error. The repository, info service and
 * recent-file service share the test's folder and the SPTR key.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.Core.ViewModel;
using JALRANIX.DALTATRO.SharedParameters.API.DataModel;
using JALRANIX.DALTATRO.SharedParameters.API.Localization;
using JALRANIX.DALTATRO.SharedParameters.API.Services.Implementation;
using JALRANIX.DALTATRO.SharedParameters.Core.ViewModel;
using Xunit;
using GroupService = JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterGroupService;

namespace DALTATRO.Tests.SharedParameters;

/// <summary>
/// The Setup and Run jobs through the view-models and the services CmdSetup and CmdRun create, on
/// a stand-in Revit application: Width is set up as an instance parameter of walls, Code as a type
/// parameter of doors.
/// </summary>
public class SharedParametersTests
{
    /// <summary>
    /// Static, so the two ids are fixed for the whole process and written into every file a test
    /// creates.
    /// </summary>
    private static readonly Guid WidthId = Guid.NewGuid(), CodeId = Guid.NewGuid();
    private readonly Application _app = new();
    /// <summary>
    /// Each test instance gets its own temporary folder, so the files written by parallel tests do
    /// not collide.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory("sptr").FullName;
    private readonly GroupService _groups = new(new ListValueLocalizer());
    private readonly BuiltInCategoryRepository _categories = new();
    private readonly SharedParameterService _spService;
    private readonly SharedParameterConfigRepository _repository;
    private readonly ConfigInfoService<SharedParameterConfiguration> _info;
    private readonly RecentFileService _recent;

    public SharedParametersTests()
    {
        _spService = new SharedParameterService(_app, new RevitParameterTypeService(), 2026);
        _repository = new SharedParameterConfigRepository(new ConfigTranslatorXml(_groups, _categories));
        _info = new ConfigInfoService<SharedParameterConfiguration>(_repository, "SPTR");
        // The recent-file list is written as recent.json inside the test folder.
        _recent = new RecentFileService("SPTR", Path.Combine(_dir, "recent.json"));
    }

    /// <summary>
    /// Writes a header, one group with id 1, then one PARAM line per tuple. For example, (WidthId,
    /// "Width", "LENGTH") becomes a line with the GUID, Width, LENGTH, an empty data category,
    /// group 1, visible, empty description, user-modifiable and not hidden.
    /// </summary>
    private string SharedParameterFile(string name, params (Guid Id, string Name, string Type)[] parameters)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllLines(path, new[] { "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME", "GROUP\t1\tDoors and walls",
                "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE" }
            .Concat(parameters.Select(p => $"PARAM\t{p.Id}\t{p.Name}\t{p.Type}\t\t1\t1\t\t1\t0")));
        return path;
    }

    /// <summary>The Setup wizard: start from scratch, pick the file, assign, finish.</summary>
    private SharedParameterConfiguration Setup()
    {
        // The wizard starts on its StartVM page. Each CmdNext moves one page on, so every cast
        // below must match the page order or it throws InvalidCastException.
        var vm = new ConfigSetupVM(new SettingsSharedParameters(), null, null, _recent, _info, _spService, _repository, _groups, _categories);
        ((StartVM)vm.CurrentPageVM).StartFromScratch = true;
        vm.CmdNext.Execute(null);
        ((SelectSharedParameterFileVM)vm.CurrentPageVM).SharedParameterFile = _spService.GetSharedParameterData(
            SharedParameterFile("all.txt", (WidthId, "Width", "LENGTH"), (CodeId, "Code", "TEXT")));
        vm.CmdNext.Execute(null);

        var assign = (AssignVM)vm.CurrentPageVM;
        // The first Revit parameter group that supports 2026 is given to both parameters.
        var group = assign.GroupOptions.First(x => _groups.GetRevitVersionsSupported(x.Id).Contains(2026));
        foreach (var parameter in assign.Parameters)
        {
            var instance = parameter.Parameter.Id == WidthId;
            parameter.Instance = instance;
            parameter.AlignGroups = true;
            parameter.RevitParameterGroup = group;
            // Category option ids are BuiltInCategory values cast to long: walls for the instance
            // Width, doors for the type Code.
            parameter.Categories.Add(assign.CategoryOptions.Single(x => x.Id == (long)(instance ? BuiltInCategory.OST_Walls : BuiltInCategory.OST_Doors)));
        }

        // CmdFinish completes the wizard, and Config then holds the result.
        vm.CmdFinish.Execute(null);
        return vm.Config;
    }

    [Fact]
    public void Setup_ConfigurationIsWrittenAndReadBackEqual()
    {
        var config = Setup();
        var path = Path.Combine(_dir, "config.xml");

        _repository.SaveConfig(config, path);
        var read = _repository.GetConfig(path);

        // Each parameter is flattened into one string, so a single Equal compares id, name, group
        // name, instance flag, align flag, Revit group and category ids in their order.
        static string Describe(SharedParameterConfiguration c) => string.Join("; ", c.Parameters.Select(p =>
            $"{p.Parameter.Id} {p.Parameter.Name} {p.Parameter.SharedParameterGroupName} {p.Instance} {p.AlignGroups} {p.RevitParameterGroup.Id} {string.Join(",", p.Categories.Select(x => x.Id))}"));
        Assert.Equal(2, config.Parameters.Count);
        Assert.Equal(Describe(config), Describe(read));
    }

    [Fact]
    public void Run_BindsParametersToTheirCategoriesAsInstanceOrType()
    {
        var path = Path.Combine(_dir, "config.xml");
        _repository.SaveConfig(Setup(), path);
        var run = new RunVM(null, null, _recent, new SettingsSharedParameters(), _info);
        run.ConfigSelect.SelectedBrowse = _info.GetConfigurationFromFile(path);
        // CmdUpdate turns the browsed configuration into SelectedConfig, whose file path is read
        // back below.
        run.CmdUpdate.Execute(null);

        // CmdRun: the picked configuration's parameters go to a temporary file and are bound in
        // one transaction.
        var config = _repository.GetConfig(run.SelectedConfig.FilePath);
        var doc = new Document(application: _app);
        // Only the configured parameters are written to temp.txt, which the application then opens
        // as its shared parameter file.
        _spService.WriteSharedParameterFile(Path.Combine(_dir, "temp.txt"), config.Parameters.Select(x => x.Parameter));
        _app.SharedParametersFilename = Path.Combine(_dir, "temp.txt");
        var spFile = _app.OpenSharedParameterFile();
        using (var t = new Transaction(doc, SharedParametersResources.TransationName_BindSharedParameters))
        {
            t.Start();
            // The first out value is discarded; skipped must come back empty when every parameter
            // is found.
            new SharedParameterBindingService(2026, _groups).BindToProject(doc, spFile, config.Parameters, out _, out var skipped);
            t.Commit();
            Assert.Empty(skipped);
        }

        // Looks up the external definition by GUID in the opened file, then asks the document for
        // its binding.
        ElementBinding Binding(Guid id) => (ElementBinding)doc.ParameterBindings.get_Item(
            spFile.Groups.SelectMany(x => x.Definitions).Cast<ExternalDefinition>().Single(x => x.GUID == id));
        var width = Assert.IsType<InstanceBinding>(Binding(WidthId));
        var code = Assert.IsType<TypeBinding>(Binding(CodeId));
        Assert.Equal(new[] { "Walls" }, width.Categories.Cast<Category>().Select(x => x.Name));
        Assert.Equal(new[] { "Doors" }, code.Categories.Cast<Category>().Select(x => x.Name));
    }

    [Fact]
    public void Run_ReportsAParameterMissingFromTheSharedParameterFile()
    {
        var config = Setup();
        var doc = new Document(application: _app);
        // code.txt holds only Code, while the configuration also lists Width.
        _app.SharedParametersFilename = SharedParameterFile("code.txt", (CodeId, "Code", "TEXT"));

        // CmdRun shows this message in its failure box.
        var error = Assert.Throws<InvalidDataException>(() => new SharedParameterBindingService(2026, _groups)
            .BindToProject(doc, _app.OpenSharedParameterFile(), config.Parameters, out _, out _));
        // The error names the id of the missing Width parameter.
        Assert.Equal($"Parameter with id {WidthId} was not found", error.Message);
    }
}
