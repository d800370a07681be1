/*
 * Checks two things across the add-in's projects. First, the admin view-model's three exports
 * (categories as JSON, display groups and parameter types as CSV) must write files that the common
 * services read back to the same Revit identifiers. Second, every ribbon command type must sit in
 * the same assembly as its panel's anchor type. The first test writes into a fresh temporary
 * folder and parses what it finds there. The second only compares loaded assemblies.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using JALRANIX.DALTATRO.Common.App.ViewModel;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.App;

public class AppTests
{
    [Fact]
    public void AdminExportsReadBackThroughTheCommonServices()
    {
        var app = new Application();
        var doc = new Document("Project1", false, app);
        var folder = Directory.CreateTempSubdirectory().FullName;
        var vm = new AdminVM(2026, app) { ExportPath = folder };

        // Each export writes its file, then confirms in a message box, which needs WPF (not here).
        Record.Exception(() => vm.CmdCategoryExport.Execute(null));
        // Record.Exception keeps a throw from failing the test, so each export still runs after
        // the one before it has thrown. The assertions below rest only on the files written.
        Record.Exception(() => vm.CmdGroupingExport.Execute(null));
        Record.Exception(() => vm.CmdParameterTypeExport.Execute(null));

        // The file names read here end in the same 2026 that was passed to AdminVM.
        var categories = Newtonsoft.Json.JsonConvert.DeserializeObject<List<JALRANIX.DALTATRO.Common.API.DataModel.BicData>>(
            File.ReadAllText(Path.Combine(folder, "RevitCategories_2026.json")));
        // Single fails the test if the walls category is missing from the JSON or appears twice.
        // Its Id must equal the one the repository gives for the same enum name.
        var walls = categories.Single(x => x.BicEnumValue == nameof(BuiltInCategory.OST_Walls));
        Assert.Equal(new BuiltInCategoryRepository().GetAllBuiltInCategories().Single(x => x.BicEnumValue == walls.BicEnumValue).Id, walls.Id);

        var groups = File.ReadAllLines(Path.Combine(folder, "DisplayGroups_2026.csv"));
        var groupService = new RevitParameterGroupService(new ListValueLocalizer());
        // Each CSV row starts with a type id and a comma. The appended comma keeps a longer id
        // that only begins with the same text from matching.
        var data = groups.Single(x => x.StartsWith(GroupTypeId.Data.TypeId + ","));
        // The first column is turned into its stored value and back for 2026, and the round trip
        // must give the Data group's type id again.
        Assert.Equal(GroupTypeId.Data.TypeId, groupService.GetRevitValue(groupService.GetStorageValue(data.Split(',')[0]), 2026));

        var types = File.ReadAllLines(Path.Combine(folder, "ParameterTypes_2026.csv"));
        var typeService = new RevitParameterTypeService();
        var text = types.Single(x => x.StartsWith(SpecTypeId.String.Text.TypeId + ","));
        // The same storage round trip is applied to the text spec's row of the parameter type CSV.
        Assert.Equal(SpecTypeId.String.Text.TypeId, typeService.GetRevitValue(typeService.GetStorageValue(text.Split(',')[0]), 2026));
    }

    [Fact]
    public void EachPanelsCommandsStandInTheAssemblyItsIconsAreFoundBy()
    {
        // DALTATROApp hands every PushButtonData of a panel the location of one anchor type.
        var panels = new Dictionary<Type, Type[]>
        {
            [typeof(JALRANIX.DALTATRO.EquipmentData.Revit.AvailEquipmentData)] = [typeof(JALRANIX.DALTATRO.EquipmentData.Revit.CmdCreateConfig), typeof(JALRANIX.DALTATRO.EquipmentData.Revit.CmdSetupFamilies)],
            [typeof(JALRANIX.DALTATRO.SharedParameters.Revit.Commands.CmdRun)] = [typeof(JALRANIX.DALTATRO.SharedParameters.Revit.Commands.CmdSetup)],
            [typeof(JALRANIX.DALTATRO.RoomAndAreaSync.Revit.AvailRoomAndAreaSync)] = [typeof(JALRANIX.DALTATRO.RoomAndAreaSync.Revit.CmdSetup), typeof(JALRANIX.DALTATRO.RoomAndAreaSync.Revit.CmdSync)],
            [typeof(JALRANIX.DALTATRO.StandardizedData.Revit.App.CMApp)] = [typeof(JALRANIX.DALTATRO.StandardizedData.Revit.Commands.CmdClassifications), typeof(JALRANIX.DALTATRO.StandardizedData.Revit.Commands.CmdPickLists), typeof(JALRANIX.DALTATRO.StandardizedData.Revit.Commands.AvailManager)],
            [typeof(JALRANIX.DALTATRO.ModelChecker.Revit.MCApp)] = [typeof(JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands.CmdSetup), typeof(JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands.CmdRun), typeof(JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands.CmdViewReport), typeof(JALRANIX.DALTATRO.ModelChecker.Revit.ExCommands.CmdConfigurator), typeof(JALRANIX.DALTATRO.ModelChecker.Revit.Availability.AvailConfigurator)],
            [typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdContacts)] = [typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdSetupFamilies), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdSetupProject), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdImportSettings), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdExportSettings), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdZones), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdSelect), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdUpdate), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.CmdCreateSpreadsheet), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.AvailProjectOnly), typeof(JALRANIX.DALTATRO.COBie.Revit.Shell.AvailAlways)],
        };
        // A command moved into a different project than its panel's anchor fails Assert.Same,
        // because the two Assembly objects then differ.
        foreach (var (anchor, types) in panels)
            foreach (var type in types)
                Assert.Same(anchor.Assembly, type.Assembly);
    }
}
