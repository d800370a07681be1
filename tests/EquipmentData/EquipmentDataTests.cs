/*
 * Tests the equipment data configuration round trip and the family setup that writes
 * classification and parameter values into family types. Each test instance owns a temporary
 * folder, deleted in Dispose, plus one Application and group service that its helpers share.
 * NewConfig writes a shared parameter file, loads a UniFormat workbook from the test output's
 * Resources folder and fills an EquipmentDataConfig, while NewRepository wires the XML translator
 * from its services. The family test builds a family document with two types, runs the type
 * service and FamilySetupService, and checks the written values, the stored config path and the
 * error reported for a non-family document.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation;
using JALRANIX.DALTATRO.EquipmentData.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services.Implementation;
using Xunit;
using CommonGroupService = JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterGroupService;

namespace DALTATRO.Tests.EquipmentData;

public class EquipmentDataTests : IDisposable
{
    /// <summary>
    /// New GUIDs each run; the shared parameter file and the asserts both refer to them.
    /// </summary>
    private static readonly Guid SubcategoryId = Guid.NewGuid();
    private static readonly Guid CapacityId = Guid.NewGuid();
    /// <summary>
    /// xUnit makes a new instance for each test, and CreateTempSubdirectory gives each instance its
    /// own folder, so tests share no files.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("ed").FullName;
    private readonly Application _app = new();
    private readonly CommonGroupService _groups = new(new ListValueLocalizer());

    /// <summary>
    /// The recursive delete removes everything the tests wrote under the folder: the shared
    /// parameter file, the config XML and the family paths.
    /// </summary>
    public void Dispose() => Directory.Delete(_folder, true);

    /// <summary>A configuration as the Create config wizard leaves it: shared parameter file beside it, a UniFormat worksheet, one other parameter.</summary>
    private EquipmentDataConfig NewConfig()
    {
        var spPath = Path.Combine(_folder, "Equipment.txt");
        File.WriteAllLines(spPath, new[]
        {
            "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME", "GROUP\t1\tEquipment",
            "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE",
            $"PARAM\t{SubcategoryId}\tSubcategory\tTEXT\t\t1\t1\t\t1\t0",
            $"PARAM\t{CapacityId}\tCapacity\tTEXT\t\t1\t1\t\t1\t0",
        });
        // Parsed with the same kind of service the translator uses, so its FilePath and ids match
        // what the reader resolves later.
        var spFile = new SharedParameterService(_app, new JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterTypeService(), 2026).GetSharedParameterData(spPath);
        var parameters = spFile.Groups.SelectMany(x => x.Parameters).ToList();
        // First user-visible group; its Id is compared after the config is read back.
        var group = _groups.GetAllUserVisibleGroups().First();
        var dbPath = Path.Combine(AppContext.BaseDirectory, "Resources", "ASTM_E1557_UniFormat_II.xlsx");
        // KeyAndDescription with ":" as the separator gives values such as "D3020:Heat Generating
        // Systems" in the family test.
        var config = new EquipmentDataConfig
        {
            Title = "Boilers", Author = "Test", Description = "", SharedParameterFile = spFile,
            SubcategoryParameter = parameters.Single(x => x.Id == SubcategoryId), SubCategoryParameterIsInstance = false,
            SubcategoryUseType = ClassificationValueUseTypes.KeyAndDescription, ConcatenationString = ":", SubcategoryGroup = group,
            ClassificationDatabase = new ClassificationDatabaseService(new DbPublicDataService(new JALRANIX.DALTATRO.Common.API.Services.Implementation.ConfigurationService())).GetDb(dbPath),
            SelectedSystem = new ClassificationSystem { Title = "UniFormat" },
        };
        // Capacity is grouped under key D3020 with the default value 50 kW.
        config.OtherParameters.Add(new ParameterSetting(parameters.Single(x => x.Id == CapacityId)) { Instance = true, DefaultValue = "50 kW", GroupingKey = "D3020", RevitParameterGroup = group });
        // A placeholder under D5020. The read-back test expects exactly one other parameter, so
        // this entry does not survive the save and read.
        config.OtherParameters.Add(new ParameterSetting(SharedParameterData.GetPlaceholderParameterData()) { GroupingKey = "D5020" });
        return config;
    }

    private ConfigurationRepository NewRepository()
    {
        // The translator gets the services it needs when reading: shared parameters,
        // classification databases, system extraction, cached downloads, Excel files and groups.
        var cache = new LocalCacheService(new FileDownloader());
        var translator = new ConfigurationTranslatorXml(new SharedParameterService(_app, new JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterTypeService(), 2026),
            new ClassificationDatabaseService(new DbPublicDataService(new JALRANIX.DALTATRO.Common.API.Services.Implementation.ConfigurationService())),
            new SystemExtractor(new ClassificationSystemService()), cache, new ExcelFileService(), _groups);
        return new ConfigurationRepository(translator);
    }

    private Document NewFamilyDocument(string name)
    {
        // Built with the flag that the project document below sets to false, and given an
        // OwnerFamily. FamilySetupService handles this document as a family and reports the other
        // one as an error.
        var doc = new Document(name, true, _app) { PathName = Path.Combine(_folder, name + ".rfa") };
        doc.OwnerFamily = doc.Add(new Family { Name = name });
        return doc;
    }

    [Fact]
    public void ConfigurationIsWrittenAndReadBackEqual()
    {
        var config = NewConfig();
        var path = Path.Combine(_folder, "Boilers.xml");
        NewRepository().SaveConfig(config, path);

        var read = NewRepository().GetConfig(path);

        // The read config's FilePath is the path it was read from.
        Assert.Equal(path, read.FilePath);
        Assert.Equal(config.SharedParameterFile.FilePath, read.SharedParameterFile.FilePath);
        Assert.Equal(SubcategoryId, read.SubcategoryParameter.Id);
        Assert.Equal((false, ClassificationValueUseTypes.KeyAndDescription, ":", config.SubcategoryGroup.Id),
            (read.SubCategoryParameterIsInstance, read.SubcategoryUseType, read.ConcatenationString, read.SubcategoryGroup.Id));
        Assert.Equal(config.ClassificationDatabase.FilePath, read.ClassificationDatabase.FilePath);
        Assert.Equal("UniFormat", read.SelectedSystem.Title);
        // The entry is found in the workbook loaded again from the stored database path; D3020
        // must resolve to its description.
        Assert.Equal("Heat Generating Systems", read.SelectedSystem.FindEntry("D3020").Description);
        var other = Assert.Single(read.OtherParameters);
        // Only Capacity survives, with its instance flag, default, grouping key and group.
        Assert.Equal((CapacityId, true, "50 kW", "D3020", config.SubcategoryGroup.Id), (other.Parameter.Id, other.Instance, other.DefaultValue, other.GroupingKey, other.RevitParameterGroup.Id));
    }

    [Fact]
    public void FamilySetupWritesTypeValuesAndReportsDocumentsThatAreNoFamilies()
    {
        var config = NewConfig();
        config.FilePath = Path.Combine(_folder, "Boilers.xml");
        var familyDoc = NewFamilyDocument("Boiler");
        // The types are added inside a committed transaction on the family document.
        using (var t = new Transaction(familyDoc, "Types"))
        {
            t.Start();
            familyDoc.FamilyManager.NewType("Small");
            familyDoc.FamilyManager.NewType("Large");
            t.Commit();
        }
        // Its path ends in .rfa, but it is made with the non-family flag, so processing it must
        // produce an error entry.
        var projectDoc = new Document("Plant", false, _app) { PathName = Path.Combine(_folder, "Plant.rfa") };
        var boiler = new FamilyData(familyDoc.PathName, "Boiler");
        var plant = new FamilyData(projectDoc.PathName, "Plant");
        // Next on the types page twice (Back in between), then the settings the wizard makes, one typed.
        var typesService = new FamilyTypeService(_app);
        // Calling PopulateTypes twice must not duplicate types: exactly Small and Large are
        // expected, in that order.
        typesService.PopulateTypes(new[] { boiler }, out _);
        typesService.PopulateTypes(new[] { boiler }, out _);
        Assert.Equal(new[] { "Small", "Large" }, boiler.Types.Select(x => x.Name));
        // One Capacity setting per type. Each starts at the default 50 kW, and then Large is
        // changed to 80 kW.
        var settings = boiler.Types.Select(x => FamilyParameterSetting.GetFamilyParameterSetting("Boiler", x.Name, config.OtherParameters[0])).ToList();
        settings.ForEach(x => x.ParameterSetting.Value = x.ParameterSetting.DefaultValue);
        settings[1].ParameterSetting.Value = "80 kW";

        // The value entry D3020 and its description, joined by the config's ":" separator, become
        // the subcategory text of every type.
        new FamilySetupService(_app, new SharedParameterBindingService(2026, _groups))
            .ProcessFamilies(new[] { boiler, plant }, config, new ValueEntry("D3020", "Heat Generating Systems"), settings, out var errors);

        var manager = familyDoc.FamilyManager;
        var types = manager.Types.Cast<FamilyType>().ToDictionary(x => x.Name);
        Assert.Equal("D3020:Heat Generating Systems", types["Small"].AsString(manager.get_Parameter(SubcategoryId)));
        Assert.Equal("D3020:Heat Generating Systems", types["Large"].AsString(manager.get_Parameter(SubcategoryId)));
        Assert.Equal("80 kW", types["Large"].AsString(manager.get_Parameter(CapacityId)));
        // The config path is stored in the family document under the EquipmentData title and is
        // read back through DBPathRepositoryExtensible.
        Assert.Equal(config.FilePath, new DBPathRepositoryExtensible(familyDoc, SoftwareTitles.EquipmentData, new XSManagerRepository()).GetStoredValue());
        // Errors are keyed by FamilyData, and only plant has one.
        Assert.Equal(plant, Assert.Single(errors).Key);
    }
}
