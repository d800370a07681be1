/*
 * Exercises CobieExporter. One test has it write sheet models into the US COBie template workbook
 * at the path held in the export settings. The other checks that it refuses a path it cannot
 * write. Sheet fills each row through the default parameter map and fails the test on any mapping
 * error. The first test then opens the written workbook with EPPlus and reads each column by its
 * header text in row 1.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Exceptions;
using JALRANIX.DALTATRO.COBie.Core.Export;
using JALRANIX.DALTATRO.COBie.Revit.API;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using OfficeOpenXml;
using Xunit;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace DALTATRO.Tests.COBie;

public class CobieExportTests
{
    /// <summary>
    /// Resolved from the application base folder, so the template has to be copied next to the test
    /// assembly.
    /// </summary>
    private static readonly string Template = Path.Combine(AppContext.BaseDirectory, "Resources", "COBie.Extension.Template.USA.xlsx");

    /// <summary>A sheet whose rows hold each element's mapped name and class (and a length and area for types and components), gathered as the export command does.</summary>
    private static SheetModel Sheet(CobieSheets type, ParameterMap map, string root, params Element[] elements)
    {
        var sheet = new SheetModel(type) { Export = true };
        // All lookups share one error list, and the Assert.Empty before returning fails the test
        // on any mapping problem rather than letting a blank cell pass.
        var errors = new List<string>();
        foreach (var e in elements)
        {
            var columns = new Dictionary<ColumnTypes, string>
            {
                { ColumnTypes.Name, ExportValueUtilities.GetExportParameterValue(e, root, map, null, ref errors) },
                { ColumnTypes.ExtObject, e.GetType().Name },
            };
            // Only instances get a TypeName, read from their family symbol. Types and instances
            // both get Length 2 and Area 3.
            if (e is FamilyInstance fi)
                columns.Add(ColumnTypes.TypeName, ExportValueUtilities.GetExportParameterValue(fi.Symbol, "COBie.Type.Name", map, null, ref errors));
            if (e is FamilySymbol or FamilyInstance)
                (columns[ColumnTypes.Length], columns[ColumnTypes.Area]) = ("2", "3");
            sheet.ExportObjects.Add(new ExportObjectModel(columns));
        }
        Assert.Empty(errors);
        return sheet;
    }

    [Fact]
    public void ExporterWritesTheRowsOfEachSheetIntoTheTemplate()
    {
        var doc = new Document();
        var map = new DefaultSettingsService(doc, new CategoryDataService(doc)).GetDefaultParameterMap();
        // The facility name is mapped to the building name parameter plus fixed text.
        var facilityName = map.Mappings.Single(x => x.RootParameterName == "COBie.Facility.Name");
        // With the fields replaced, the value North of Building Name is followed by the plain text
        // " campus", giving "North campus" in the Facility sheet.
        facilityName.Fields.Clear();
        facilityName.Fields.Add(new ParameterMappingField { Text = "Building Name" });
        facilityName.Fields.Add(new ParameterMappingField { Text = " campus", IsPlainText = true });
        doc.ProjectInformation.AddParameter("Building Name", "North");
        var level = doc.Add(new Level { Name = "L1" }, BuiltInCategory.OST_Levels);
        level.AddParameter("COBie.Floor.Name", "Level 1");
        var rooms = new[] { "101", "102" }.Select(n => doc.Add(new Room { Number = n }, BuiltInCategory.OST_Rooms)).ToArray();
        foreach (var r in rooms) r.AddParameter("COBie.Space.Name", "Room " + r.Number);
        var chair = doc.Add(new FamilySymbol { Name = "Chair" }, BuiltInCategory.OST_Furniture);
        chair.AddParameter("COBie.Type.Name", "Chair A");
        var comps = new[] { "C1", "C2" }.Select(n => doc.Add(new FamilyInstance { Symbol = chair, TypeId = chair.Id }, BuiltInCategory.OST_Furniture)).ToArray();
        comps[0].AddParameter("COBie.Component.Name", "C1");
        comps[1].AddParameter("COBie.Component.Name", "C2");

        var path = Path.Combine(Path.GetTempPath(), $"cobie-{Guid.NewGuid():N}.xlsx");
        // The Contact sheet model is built without Export set and without rows, and the last
        // assertion expects its first data cell to be empty.
        var model = new ExportModel(new ExportSettings { FilePath = path },
        [
            new SheetModel(CobieSheets.Contact),
            Sheet(CobieSheets.Facility, map, "COBie.Facility.Name", doc.ProjectInformation),
            Sheet(CobieSheets.Floor, map, "COBie.Floor.Name", level),
            Sheet(CobieSheets.Space, map, "COBie.Space.Name", rooms),
            Sheet(CobieSheets.Type, map, "COBie.Type.Name", chair),
            Sheet(CobieSheets.Component, map, "COBie.Component.Name", comps),
        ]);
        new CobieExporter(Template).Export(model, out var message);

        // An empty message means the export reported nothing; a null message would also fail this
        // check.
        Assert.Equal(string.Empty, message);
        using var book = new ExcelPackage(new FileInfo(path));
        string[] Column(string sheet, string header)
        {
            var ws = book.Workbook.Worksheets[sheet];
            // Single fails if the header is missing or repeated. The data rows run from row 2 to
            // the last used row.
            var col = Enumerable.Range(1, ws.Dimension.End.Column).Single(c => ws.Cells[1, c].Text == header);
            return Enumerable.Range(2, ws.Dimension.End.Row - 1).Select(r => ws.Cells[r, col].Text).ToArray();
        }
        Assert.Equal(["North campus"], Column("Facility", "Name"));
        Assert.Equal(["Level 1"], Column("Floor", "Name"));
        Assert.Equal(["Room 101", "Room 102"], Column("Space", "Name"));
        Assert.Equal(["Room", "Room"], Column("Space", "ExternalObject"));
        Assert.Equal(["Chair A"], Column("Type", "Name"));
        Assert.Equal(["C1", "C2"], Column("Component", "Name"));
        Assert.Equal(["Chair A", "Chair A"], Column("Component", "TypeName"));
        // Type has one row and Component has two. The list is therefore Type's 2 and 3, then the
        // two component lengths and the two component areas.
        Assert.Equal(["2", "3", "2", "2", "3", "3"], [.. Column("Type", "Length"), .. Column("Type", "Area"), .. Column("Component", "Length"), .. Column("Component", "Area")]);
        Assert.Null(book.Workbook.Worksheets["Contact"].Cells[2, 1].Value);
    }

    [Fact]
    public void ExporterRefusesATargetItCannotWrite()
    {
        // The file path is the temp folder itself, a directory, so the exporter must throw
        // OverwriteFailedException rather than return a message.
        var model = new ExportModel(new ExportSettings { FilePath = Path.GetTempPath() }, [new SheetModel(CobieSheets.Contact) { Export = true }]);
        Assert.Throws<OverwriteFailedException>(() => new CobieExporter(Template).Export(model, out _));
    }
}
