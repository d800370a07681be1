/*
 * Runs ExtEventAssign against a Document with a selection, after putting the system, the value and
 * sometimes the database into CMApp's static fields, then reads the parameters back. The first
 * test checks that the value goes to an instance's own parameters and to a wall's type parameters,
 * and leaves a selected room unchanged. The second starts from a model without the parameters,
 * gives a database path to the bundled workbook, and expects the parameters bound and filled.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.Revit;
using JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.StandardizedData.Revit.App;
using JALRANIX.DALTATRO.StandardizedData.Revit.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.StandardizedData;

public class ExtEventAssignTests
{
    /// <summary>
    /// These names are set as the system's number and description parameters, so the assign writes
    /// to parameters with exactly these names.
    /// </summary>
    private const string Number = "Classification.Uniclass.Pr.Number";
    private const string Description = "Classification.Uniclass.Pr.Description";

    [Fact]
    public void AssignWritesTheValueToTheSelectedElementsOrTheirType()
    {
        var app = new Application();
        var doc = new Document("Project1", false, app);
        var boiler = doc.Add(new FamilyInstance());
        // The boiler carries both parameters itself, and its old description is overwritten.
        boiler.AddParameter(Number, "");
        boiler.AddParameter(Description, "old");
        var wallType = doc.Add(new WallType());
        wallType.AddParameter(Number, "");
        wallType.AddParameter(Description, "");
        // The wall has no parameters of its own; the values are expected on the WallType it points
        // to through TypeId.
        var wall = doc.Add(new Wall { TypeId = wallType.Id });
        var room = doc.Add(new Room());
        room.AddParameter(Number, "");
        var uiDoc = new UIDocument(doc);
        uiDoc.Selection.SetElementIds(new List<ElementId> { boiler.Id, wall.Id, room.Id });

        CMApp.AssignSystem = new ClassificationSystem { Title = "Products", Function = SystemFunctions.Element, ParameterNameNumber = Number, ParameterNameDescription = Description };
        CMApp.AssignValue = new ValueEntry("Pr_60_60_08", "Boilers");
        new ExtEventAssign(new ApplyService(new CobieDataService())).Execute(new UIApplication(app) { ActiveUIDocument = uiDoc });

        Assert.Equal("Pr_60_60_08", boiler.LookupParameter(Number).AsString());
        Assert.Equal("Boilers", boiler.LookupParameter(Description).AsString());
        Assert.Equal("Pr_60_60_08", wallType.LookupParameter(Number).AsString());
        Assert.Equal("Boilers", wallType.LookupParameter(Description).AsString());
        // The room is selected and has the number parameter, yet it keeps its blank value.
        Assert.Equal("", room.LookupParameter(Number).AsString());
    }

    [Fact]
    public void AssignInAModelLackingTheParametersBindsThoseTheDatabaseDefinesFirst()
    {
        var app = new Application();
        var doc = new Document("Project1", false, app);
        // Neither element has the parameters, only the walls category they would be bound to.
        var wallType = doc.Add(new WallType(), BuiltInCategory.OST_Walls);
        var wall = doc.Add(new Wall { TypeId = wallType.Id }, BuiltInCategory.OST_Walls);
        var uiDoc = new UIDocument(doc);
        uiDoc.Selection.SetElementIds(new List<ElementId> { wall.Id });

        CMApp.AssignDb = new ClassificationDatabase("Uniclass", "", DateTime.Today, Path.Combine(AppContext.BaseDirectory, "Resources", "Uniclass2015.xlsx"), "");
        CMApp.AssignSystem = new ClassificationSystem { Title = "Products", Function = SystemFunctions.Element, ParameterNameNumber = Number, ParameterNameDescription = Description };
        CMApp.AssignValue = new ValueEntry("Pr_60_60_08", "Boilers");
        new ExtEventAssign(new ApplyService(new CobieDataService())).Execute(new UIApplication(app) { ActiveUIDocument = uiDoc });
        // CMApp fields are static, so the database is cleared so it cannot carry over into other
        // tests.
        CMApp.AssignDb = null;

        Assert.Equal("Pr_60_60_08", wallType.LookupParameter(Number).AsString());
        Assert.Equal("Boilers", wallType.LookupParameter(Description).AsString());
    }
}
