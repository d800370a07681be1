/*
 * Tests the room and area sync end to end on one Document per test. The constructor writes a
 * one-parameter shared parameter file and builds the configuration. It then adds a scheme, two
 * rooms and an area, and in two transactions binds the parameter, stores the configuration and
 * writes defaults. Mappings pairs rooms with areas. Sync runs one direction over every row that
 * CanCheck inside its own transaction and returns the parameters it could not write. Each test
 * changes element values and checks what the sync copied.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation;
using JALRANIX.DALTATRO.RoomAndAreaSync.Core.ViewModel.Execute;
using JALRANIX.DALTATRO.RoomAndAreaSync.Revit.API.Services.Implementation;
using Xunit;
using GroupService = JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterGroupService;
using TypeService = JALRANIX.DALTATRO.Common.API.Services.Implementation.RevitParameterTypeService;

namespace DALTATRO.Tests.RoomAndAreaSync;

/// <summary>
/// A stand-in project with an area scheme, the room "Office 101" holding an area and the room
/// "Storage 102" holding none, set up as EventConfig does: the shared parameter Program bound to
/// rooms and areas with the default "Open", and the configuration stored in the model.
/// </summary>
public class RoomAndAreaSyncTests
{
    /// <summary>
    /// Static, so it is one GUID for every test in the process; each test still gets its own
    /// Document, so the shared id causes no clash.
    /// </summary>
    private static readonly Guid ProgramId = Guid.NewGuid();
    private readonly Document _doc = new();
    private readonly ConfigurationTranslatorXml _translator;
    private readonly RoomAndAreaSyncConfig _config;
    private readonly Room _office, _storage;
    private readonly Area _area;

    public RoomAndAreaSyncTests()
    {
        // CreateTempSubdirectory makes a new uniquely named folder, so parallel test instances do
        // not overwrite each other's file.
        var spPath = Path.Combine(Directory.CreateTempSubdirectory("ras").FullName, "sp.txt");
        // Tab-separated shared parameter layout: a meta line, one group with id 1, and one TEXT
        // parameter Program in that group, visible and user-modifiable.
        File.WriteAllLines(spPath, new[] { "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME", "GROUP\t1\tSpaces",
            "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE",
            $"PARAM\t{ProgramId}\tProgram\tTEXT\t\t1\t1\t\t1\t0" });
        var groups = new GroupService(new ListValueLocalizer());
        var spService = new SharedParameterService(_doc.Application, new TypeService(), 2026);
        _translator = new ConfigurationTranslatorXml(spService, groups);
        _config = new RoomAndAreaSyncConfig { Title = "Spaces", SharedParameterFile = spService.GetSharedParameterData(spPath), ApplyToRooms = true, ApplyToAreas = true };
        // Program is the only parameter in the only group; it is used both as a synced parameter
        // and, wrapped in a ParameterSetting, as an other parameter with the default Open.
        var program = _config.SharedParameterFile.Groups[0].Parameters[0];
        _config.SyncedParameters.Add(program);
        _config.OtherParameters.Add(new ParameterSetting(program)
        {
            Instance = true, DefaultValue = "Open", RevitParameterGroup = groups.GetAllGroups().First(x => groups.GetRevitVersionsSupported(x.Id).Contains(2026))
        });

        var scheme = _doc.Add(new AreaScheme { Name = "Gross" });
        // Only Office has an extent, a box from the origin to (10, 10, 3), and the area's point
        // (5, 5, 0) lies inside it. Storage has no extent, and the tests expect it to stay
        // unmatched.
        _office = _doc.Add(new Room { Name = "Office", Number = "101", Extent = new BoundingBoxXYZ { Max = new XYZ(10, 10, 3) } }, BuiltInCategory.OST_Rooms);
        _storage = _doc.Add(new Room { Name = "Storage", Number = "102" }, BuiltInCategory.OST_Rooms);
        _area = _doc.Add(new Area { AreaScheme = scheme, Location = new LocationPoint(new XYZ(5, 5, 0)) }, BuiltInCategory.OST_Areas);

        var setup = new ModelSetupService(_doc, new SharedParameterBindingService(2026, groups), new SpatialElementService(_doc));
        // Validating bindings and saving the configuration share one transaction; defaults are
        // written in a second transaction after the first commits.
        using (var t = new Transaction(_doc, RoomAndAreaSyncResources.TransactionName_SetupRoomAndAreaSync))
        {
            t.Start();
            setup.ValidateBoundParameters(_config);
            new ConfigDataRepositoryExtensible(_doc, new XSManagerRepository(), _translator).SaveConfig(_config, null);
            t.Commit();
        }
        using (var t = new Transaction(_doc, RoomAndAreaSyncResources.TransactionName_SetRoomAndAreaSyncDefaults))
        {
            t.Start();
            setup.SetDefaults(_config);
            t.Commit();
        }
    }

    /// <summary>
    /// Reads Program by its GUID; an element without the bound parameter gets null from
    /// get_Parameter, and AsString then throws.
    /// </summary>
    private static string Program(Element element) => element.get_Parameter(ProgramId).AsString();

    /// <summary>The rows SyncVM builds for the scheme.</summary>
    private List<MappingConfiguration> Mappings()
    {
        var elements = new SpatialElementService(_doc);
        var scheme = new AreaSchemeService(_doc).GetAreaSchemes().Single();
        // Each spatial mapping is wrapped in MappingConfiguration, which supplies CanCheck and the
        // room and area names shown in the rows.
        return new SpatialMappingService(_doc).GetMappings(elements.GetRooms(), elements.GetAreas(scheme)).Select(x => new MappingConfiguration(x)).ToList();
    }

    /// <summary>What EventSync runs with every complete row ticked.</summary>
    private List<string> Sync(bool pushToRooms, bool blanksOnly, bool syncOtherValues)
    {
        var service = new RoomAndAreaSyncService(_doc);
        // Rows that cannot be checked, such as a room with no area, are left out, so the sync
        // never sees them.
        var ticked = Mappings().Where(x => x.CanCheck).Select(x => x.Mapping);
        List<string> notSynced;
        using var t = new Transaction(_doc, RoomAndAreaSyncResources.TransactionName_SyncRoomAndAreaSync);
        t.Start();
        // The second out value is discarded; only the names of parameters that were not synced are
        // returned.
        if (pushToRooms) service.SyncFromAreasToRooms(ticked, _config.OtherParameters, blanksOnly, syncOtherValues, out notSynced, out _);
        else service.SyncFromRoomsToAreas(ticked, _config.OtherParameters, blanksOnly, syncOtherValues, out notSynced, out _);
        t.Commit();
        return notSynced;
    }

    [Fact]
    public void Setup_ConfigurationReadsBackFromTheModel()
    {
        // The configuration is read back from the model's stored data, not from the object kept in
        // the field.
        var read = new ConfigDataRepositoryExtensible(_doc, new XSManagerRepository(), _translator).GetConfig(null);

        Assert.Equal((_config.Title, _config.SharedParameterFile.FilePath, true, true),
            (read.Title, read.SharedParameterFile.FilePath, read.ApplyToRooms, read.ApplyToAreas));
        Assert.Equal(ProgramId, Assert.Single(read.SyncedParameters).Id);
        var setting = Assert.Single(read.OtherParameters);
        Assert.Equal((ProgramId, true, "Open", _config.OtherParameters[0].RevitParameterGroup.Id),
            (setting.Parameter.Id, setting.Instance, setting.DefaultValue, setting.RevitParameterGroup.Id));
        // SetDefaults gave the office, the storage room and the area the default Open.
        Assert.Equal(new[] { "Open", "Open", "Open" }, new Element[] { _office, _storage, _area }.Select(Program));
    }

    [Fact]
    public void Sync_PushesRoomsToAreasAndBackAsPushToRoomsSays()
    {
        _office.get_Parameter(ProgramId).Set("Lab");
        // From rooms to areas, and not blanks only: the area takes the name Office, the number 101
        // and Program Lab.
        Sync(pushToRooms: false, blanksOnly: false, syncOtherValues: true);
        Assert.Equal(("Office", "101", "Lab"), (_area.GetRealSpatialElementName(), _area.Number, Program(_area)));

        _area.Number = "201";
        _area.get_Parameter(ProgramId).Set("Shop");
        // The other way round, the room takes the area's number 201 and Program Shop.
        Sync(pushToRooms: true, blanksOnly: false, syncOtherValues: true);
        Assert.Equal(("201", "Shop"), (_office.Number, Program(_office)));
    }

    [Fact]
    public void Sync_BlanksOnlyKeepsFilledValuesAndOtherParametersNeedSyncOtherValues()
    {
        _office.get_Parameter(ProgramId).Set("Lab");
        _area.Name = "Hall";

        // With blanks only, the area keeps Hall and its default Open because both are filled,
        // while its empty number is filled with 101.
        Sync(pushToRooms: false, blanksOnly: true, syncOtherValues: true);
        Assert.Equal(("Hall", "101", "Open"), (_area.GetRealSpatialElementName(), _area.Number, Program(_area)));

        // Without blanks only, the name is overwritten with Office, but Program stays Open because
        // syncOtherValues is false.
        Sync(pushToRooms: false, blanksOnly: false, syncOtherValues: false);
        Assert.Equal(("Office", "Open"), (_area.GetRealSpatialElementName(), Program(_area)));

        // A numbered room with a blank name counts as blank.
        _office.Name = "";
        Sync(pushToRooms: true, blanksOnly: true, syncOtherValues: false);
        // The area now carries the name Office from the previous sync, so the blanked room name is
        // filled from it.
        Assert.Equal("Office", _office.GetRealSpatialElementName());
    }

    [Fact]
    public void Sync_ReportsTheUnmatchedRoomAndAParameterItCannotWrite()
    {
        // Storage is the room with no matching area; its row shows the default no-area text and
        // cannot be ticked.
        var unmatched = Mappings().Single(x => x.Mapping.Area == null);
        Assert.Equal(("Storage", RoomAndAreaSyncResources.Default_NoEquivalentArea, false), (unmatched.RoomName, unmatched.AreaName, unmatched.CanCheck));

        // With the area's Program read-only, the rooms-to-areas sync reports that parameter by
        // name instead of writing it.
        _area.get_Parameter(ProgramId).IsReadOnly = true;
        Assert.Equal(new[] { "Program" }, Sync(pushToRooms: false, blanksOnly: false, syncOtherValues: true));
    }
}
