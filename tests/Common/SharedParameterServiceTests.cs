/*
 * Tests reading a Revit shared parameter file and binding one of its parameters to project
 * categories. WriteSharedParameterFile writes a tab-separated file with one group and two
 * parameters whose GUIDs are new each run, so the tests look parameters up by those GUIDs.
 * SharedParameterService must parse the file without changing the Application's
 * SharedParametersFilename, even when the file is missing. SharedParameterBindingService then gets
 * a setting built from the parsed data and must bind to the valid category and warn about the
 * invalid one.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.Common;

public class SharedParameterServiceTests
{
    /// <summary>
    /// Localizer that changes nothing, so the group with the display name "Data" can be found by
    /// that literal name further down.
    /// </summary>
    private class KeepNames : IListValueLocalizer
    {
        public void LocalizeParameterGroup(RevitParameterGroupData group) { }
    }

    /// <summary>
    /// Made once per class load; both the file text and the asserts use them.
    /// </summary>
    private static readonly Guid AssetTagId = Guid.NewGuid();
    private static readonly Guid FlowId = Guid.NewGuid();

    private static string WriteSharedParameterFile()
    {
        var path = Path.Combine(Path.GetTempPath(), "daltatro-sp-" + Guid.NewGuid().ToString("N") + ".txt");
        // Each data row follows the header row above it, with tab-separated columns. For Flow the
        // description is empty, USERMODIFIABLE is 0 and HIDEWHENNOVALUE is 1, which the asserts
        // read back as false and true.
        File.WriteAllLines(path, new[]
        {
            "# This is a Revit shared parameter file.",
            "*META\tVERSION\tMINVERSION",
            "META\t2\t1",
            "*GROUP\tID\tNAME",
            "GROUP\t1\tEquipment",
            "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE",
            $"PARAM\t{AssetTagId}\tAsset Tag\tTEXT\t\t1\t1\tTag of the asset\t1\t0",
            $"PARAM\t{FlowId}\tFlow\tNUMBER\t\t1\t1\t\t0\t1",
        });
        return path;
    }

    [Fact]
    public void ReadsTheGroupsAndParametersOfAFileAndKeepsTheUsersFile()
    {
        // The asserts at the end check that this name is unchanged after a successful read and
        // after a failed one.
        var app = new Application { SharedParametersFilename = "users.txt" };
        var service = new SharedParameterService(app, new RevitParameterTypeService(), 2026);

        var data = service.GetSharedParameterData(WriteSharedParameterFile());

        var group = Assert.Single(data.Groups);
        Assert.Equal("Equipment", group.Name);
        var tag = group.Parameters.Single(x => x.Id == AssetTagId);
        // The tuple compares four fields in one assert; a USERMODIFIABLE value of 1 reads as true.
        Assert.Equal(("Asset Tag", ParameterTypes.Text, "Tag of the asset", true), (tag.Name, tag.ParameterType, tag.Description, tag.UserModifiable));
        var flow = group.Parameters.Single(x => x.Id == FlowId);
        Assert.Equal((ParameterTypes.Number, false, true), (flow.ParameterType, flow.UserModifiable, flow.HideWhenNoValue));
        Assert.Equal("users.txt", app.SharedParametersFilename);

        // A missing path throws InvalidDataException and still leaves the application's filename
        // as it was.
        Assert.Throws<InvalidDataException>(() => service.GetSharedParameterData(Path.Combine(Path.GetTempPath(), "missing-" + Guid.NewGuid() + ".txt")));
        Assert.Equal("users.txt", app.SharedParametersFilename);
    }

    [Fact]
    public void BindsAParameterToTheCategoriesOfAProject()
    {
        // Here the written file is the application's shared parameter file, because the
        // definitions for binding come from OpenSharedParameterFile.
        var app = new Application { SharedParametersFilename = WriteSharedParameterFile() };
        var doc = new Document(application: app);
        var file = app.OpenSharedParameterFile();
        var groupService = new RevitParameterGroupService(new KeepNames());
        var data = new SharedParameterService(app, new RevitParameterTypeService(), 2026).GetSharedParameterData(app.SharedParametersFilename);
        // The setting wraps the parsed Asset Tag data, and Instance true is expected to give an
        // InstanceBinding.
        var setting = new ParameterSetting(data.Groups[0].Parameters.Single(x => x.Id == AssetTagId))
        {
            Instance = true,
            RevitParameterGroup = groupService.GetAllGroups().Single(x => x.DisplayName == "Data"),
        };
        setting.Categories.Add(new BicData((long)BuiltInCategory.OST_Rooms, "Rooms"));
        // An entry with id -1 is expected to be skipped with one warning that names it, not
        // reported as a failure.
        setting.Categories.Add(new BicData(-1, "Not a category"));
        var service = new SharedParameterBindingService(2026, groupService);

        service.BindToProject(doc, file, new[] { setting }, out var warnings, out var failed);

        Assert.Empty(failed);
        Assert.Contains("Not a category", Assert.Single(warnings));
        var definition = file.Groups.SelectMany(x => x.Definitions).Single(x => x.Name == "Asset Tag");
        var binding = Assert.IsType<InstanceBinding>(doc.ParameterBindings.get_Item(definition));
        // Only Rooms ends up in the binding, so the category set has one entry.
        Assert.Equal(1, binding.Categories.Size);

        var rooms = new CategorySet();
        rooms.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms));
        var roomsAndDoors = new CategorySet();
        roomsAndDoors.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Rooms));
        roomsAndDoors.Insert(doc.Settings.Categories.get_Item(BuiltInCategory.OST_Doors));
        // True for exactly the bound set, false for a set that also holds Doors.
        Assert.True(service.ProjectHasBoundParameter(doc, definition, rooms));
        Assert.False(service.ProjectHasBoundParameter(doc, definition, roomsAndDoors));
    }
}
