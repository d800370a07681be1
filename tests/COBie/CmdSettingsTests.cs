/*
 * Tests the COBie settings commands against a stub model. The first test imports an exported
 * settings XML into another model under each contact import mode. The second reads and then writes
 * the export flags of family types and instances. Model builds a document whose stored settings
 * hold its contacts plus a COBieSettings element carrying a currency. The import test exports one
 * such model to a temporary file, imports it into a second one, and reads the second model's
 * storage back.
 */
using System.Xml;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Core.Settings;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.Shell;
using Xunit;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace DALTATRO.Tests.COBie;

// SettingManager builds a CollectionViewSource, so the settings are written as their stored XML.
public class CmdSettingsTests
{
    private static XmlSerializer Serializer(Document doc) => new(new BuiltInCategoryService(), new CategoryDataService(doc));

    private static Document Model(string currency, params (string Email, string Company)[] contacts)
    {
        var doc = new Document();
        var vm = new ContactDialogVM();
        foreach (var (email, company) in contacts)
        {
            vm.CreateNewContact();
            vm.EditingContact.Email.Value = email;
            vm.EditingContact.Company.Value = company;
        }
        // The third argument, which carries the parameter map in CobieServiceTests, is null here.
        // The COBieSettings element is then appended under the root of the returned XML.
        var xd = Serializer(doc).Serialize(vm, null, null);
        var settings = xd.CreateElement("COBieSettings");
        settings.SetAttribute("Currency", currency);
        xd.DocumentElement.AppendChild(settings);
        new DataRepositoryExtensibleStorage(doc).SaveSettingsData(xd);
        return doc;
    }

    /// <summary>
    /// The source holds an upper-case first address with company New and a second address with no
    /// company. The target holds the same first address with Old and a third address. Replace keeps
    /// only the source's contacts. AddIgnore adds the new one and keeps Old. AddOverwrite adds it
    /// and takes New. Skip leaves the target as it was.
    /// </summary>
    [Theory]
    [InlineData(ImportMode.Replace, "ann@example.com:New,bob@example.com:")]
    [InlineData(ImportMode.AddIgnore, "ann@example.com:Old,carl@example.com:,bob@example.com:")]
    [InlineData(ImportMode.AddOverwrite, "ann@example.com:New,carl@example.com:,bob@example.com:")]
    [InlineData(ImportMode.Skip, "ann@example.com:Old,carl@example.com:")]
    public void ImportMergesContactsPerModeAndTakesTheExportedSettings(ImportMode mode, string expected)
    {
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
        // The first email is in upper case here, yet the expected strings hold that address once,
        // so the import matches emails regardless of case. The test lower-cases every email before
        // it compares.
        CmdExportSettings.Export(Model("EUR", ("ANN@example.com", "New"), ("bob@example.com", "")), path);
        var target = Model("USD", ("ann@example.com", "Old"), ("carl@example.com", ""));
        var xd = new XmlDocument();
        xd.Load(path);
        // The file is deleted once loaded, since the import is given only the XmlDocument.
        File.Delete(path);

        // ImportSettings is off only for Skip, so the currency check below expects the target's
        // USD then and the exported EUR otherwise.
        CmdImportSettings.Import(target, xd, new ImportVM { ContactImportMode = mode, ImportSettings = mode != ImportMode.Skip });
        var data = new DataRepositoryExtensibleStorage(target).GetSettingsData();

        Assert.Equal(expected, string.Join(",", Serializer(target).DeSerializeContacts(data).Contacts.Select(x => x.EmailText.ToLowerInvariant() + ":" + x.Company.Value)));
        Assert.Equal(mode == ImportMode.Skip ? "USD" : "EUR", ((XmlElement)data.GetElementsByTagName("COBieSettings")[0]).GetAttribute("Currency"));
    }

    [Fact]
    public void SelectReadsTheCurrentFlagsAndSetsTheChosenOnes()
    {
        var doc = new Document();
        var chair = doc.Add(new FamilySymbol { Name = "Chair" }, BuiltInCategory.OST_Furniture);
        var desk = doc.Add(new FamilySymbol { Name = "Desk" }, BuiltInCategory.OST_Furniture);
        chair.AddParameter("COBie.Type", 1);
        desk.AddParameter("COBie.Type", 0);
        // There are two Chair instances and one Desk instance. Their COBie flag mirrors the type
        // flag: 1 for chairs and 0 for the desk.
        var items = new[] { chair, chair, desk }.Select(x => doc.Add(new FamilyInstance { Symbol = x, TypeId = x.Id }, BuiltInCategory.OST_Furniture)).ToList();
        items.ForEach(x => x.AddParameter("COBie", x.Symbol == chair ? 1 : 0));
        var map = new DefaultSettingsService(doc, new CategoryDataService(doc)).GetDefaultParameterMap();

        var vm = CmdSelect.GetSelection(doc, map);
        var types = vm.Categories.Single(x => x.BicId == (long)BuiltInCategory.OST_Furniture).Types;
        // GetSelection reads each type's check state from COBie.Type and lists its instances:
        // Chair is checked with 2, and Desk is unchecked with 1.
        Assert.Equal([("Chair", true, 2), ("Desk", false, 1)], types.Select(x => (x.Name, x.IsChecked == true, x.Instances.Count)));
        // After the second chair is unchecked and Desk is checked as a type, both types end at 1
        // and the second chair at 0. The desk instance, never checked itself, ends at 1.
        types[0].Instances[1].IsChecked = false;
        types[1].IsChecked = true;
        new SetExportElementsService(doc).SetCurrentElements(vm, map);

        Assert.Equal([1, 1], new[] { chair, desk }.Select(x => x.LookupParameter("COBie.Type").AsInteger()));
        Assert.Equal([1, 0, 1], items.Select(x => x.LookupParameter("COBie").AsInteger()));
    }
}
