/*
 * Covers several COBie services against a stub Revit API: family setup and model update under each
 * field setting, and a round trip of contacts and the parameter map through the model's extensible
 * storage. It also covers contact validation and the contact dialog's field list. Map builds the
 * default parameter map passed to the update and to the serializer.
 */
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using Xunit;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace DALTATRO.Tests.COBie;

public class CobieServiceTests
{
    private static ParameterMap Map(Document doc) => new DefaultSettingsService(doc, new CategoryDataService(doc)).GetDefaultParameterMap();

    [Theory]
    [InlineData(FieldSettings.Blank, "Old")]
    [InlineData(FieldSettings.All, "Acme")]
    public void FamilySetupAddsTheTypeParametersAndFillsThemPerFieldSetting(FieldSettings setting, string keptValue)
    {
        var app = new Application { SharedParametersFilename = Path.Combine(AppContext.BaseDirectory, "Resources", "COBie Extension Shared Parameters.txt") };
        var df = app.OpenSharedParameterFile();
        var doc = new Document("Chair", true, app);
        doc.OwnerFamily = doc.Add(new Family { Name = "Chair", FamilyCategoryId = new ElementId((long)BuiltInCategory.OST_Furniture) });
        var fm = doc.FamilyManager;
        var maker = fm.AddBuiltInParameter(BuiltInParameter.ALL_MODEL_MANUFACTURER, "Manufacturer", SpecTypeId.String.Text, false);
        var cobieMaker = fm.AddParameter((ExternalDefinition)df.Groups.SelectMany(x => x.Definitions).Single(x => x.Name == "COBie.Type.Manufacturer"), GroupTypeId.Data, false);
        // FamilyManager.NewType makes the new type current, so each following Set writes to A and
        // then to B.
        var filled = fm.NewType("A");
        fm.Set(maker, "Acme");
        fm.Set(cobieMaker, "Old");
        var blank = fm.NewType("B");
        fm.Set(cobieMaker, string.Empty);
        var vm = new FamilyProcessVM { Fields = new FieldsVM([new FieldData(CobieSheets.Type, ColumnTypes.Manufacturer, "COBie.Type.Manufacturer") { FieldSetting = setting }]) };

        // Only Manufacturer is in the fields, yet COBie.Type.Name is expected below, so
        // SetupFamily also adds the other type parameters from the shared file.
        new FamilySetupService(app).SetupFamily(doc, vm, df, out var errors);

        Assert.Empty(errors);
        Assert.NotNull(fm.get_Parameter("COBie.Type.Name"));
        Assert.Equal(keptValue, filled.AsString(cobieMaker));
        Assert.Equal("Acme", blank.AsString(cobieMaker));
    }

    [Fact]
    public void UpdateFillsNamesAreasAndContactsPerFieldSetting()
    {
        var doc = new Document();
        doc.ProjectInformation.BuildingName = "North";
        doc.ProjectInformation.AddParameter("COBie.Facility.Name", "Old");
        var empty = doc.Add(new Room { Number = "101", Area = 20.0 }, BuiltInCategory.OST_Rooms);
        var set = doc.Add(new Room { Number = "102", Area = 30.0 }, BuiltInCategory.OST_Rooms);
        empty.AddParameter("COBie.Space.GrossArea", 0.0);
        empty.AddParameter("COBie.CreatedBy", string.Empty);
        set.AddParameter("COBie.Space.GrossArea", 5.0);
        set.AddParameter("COBie.CreatedBy", "bob@example.com");
        var contact = new Contact();
        contact.Email.Value = "ann@example.com";
        // Facility name uses All, so Old is replaced by the building name North. Gross area and
        // CreatedBy use Blank, so only the empty room is filled. Type name uses None.
        var fields = new FieldsVM(
        [
            new FieldData(CobieSheets.Facility, ColumnTypes.Name, "COBie.Facility.Name") { FieldSetting = FieldSettings.All },
            new FieldData(CobieSheets.Space, ColumnTypes.Area, "COBie.Space.GrossArea") { FieldSetting = FieldSettings.Blank },
            new FieldData(CobieSheets.Common, ColumnTypes.CreatedBy, "COBie.CreatedBy") { FieldSetting = FieldSettings.Blank },
            new FieldData(CobieSheets.Type, ColumnTypes.Name, "COBie.Type.Name") { FieldSetting = FieldSettings.None },
        ]) { SelectedContact = contact };

        // A Revit model accepts parameter changes only inside a started transaction, so
        // UpdateModel runs between Start and Commit.
        using (var t = new Transaction(doc, "Update"))
        {
            t.Start();
            new UpdateService(doc, new RoomLocationService()).UpdateModel(fields, Map(doc), null, new List<string>(), new List<string>());
            t.Commit();
        }

        Assert.Equal("North", doc.ProjectInformation.LookupParameter("COBie.Facility.Name").AsString());
        // A gross area of 0.0 counts as blank and takes the room's own Area of 20.0, while 5.0 is
        // kept. The blank CreatedBy takes the selected contact's email.
        Assert.Equal(20.0, empty.LookupParameter("COBie.Space.GrossArea").AsDouble());
        Assert.Equal(5.0, set.LookupParameter("COBie.Space.GrossArea").AsDouble());
        Assert.Equal("ann@example.com", empty.LookupParameter("COBie.CreatedBy").AsString());
        Assert.Equal("bob@example.com", set.LookupParameter("COBie.CreatedBy").AsString());
    }

    [Fact]
    public void ContactsAndParameterMapRoundTripThroughTheModel()
    {
        var doc = new Document();
        var serializer = new XmlSerializer(new BuiltInCategoryService(), new CategoryDataService(doc));
        var map = Map(doc);
        var contacts = new ContactDialogVM();
        contacts.CreateNewContact();
        contacts.EditingContact.Email.Value = "ann@example.com";
        contacts.EditingContact.Company.Value = "Acme";

        // The middle argument to Serialize is null, and the last assertion expects
        // DeSerializeSettings to give null for this data.
        new DataRepositoryExtensibleStorage(doc).SaveSettingsData(serializer.Serialize(contacts, null, map));
        var data = new DataRepositoryExtensibleStorage(doc).GetSettingsData();
        var contact = Assert.Single(serializer.DeSerializeContacts(data).Contacts);
        var mapBack = serializer.DeSerializeParameterMap(data);

        Assert.Equal((contacts.Contacts[0].ID, "ann@example.com", "Acme"), (contact.ID, contact.EmailText, contact.Company.Value));
        // Mappings are compared in order by root name, sheet, column, instance flag and category
        // count, so the map must come back with the same entries in the same sequence.
        Assert.Equal(map.Mappings.Select(x => (x.RootParameterName, x.SheetType, x.ColumnType, x.IsInstance, x.BICategories.Count)),
            mapBack.Mappings.Select(x => (x.RootParameterName, x.SheetType, x.ColumnType, x.IsInstance, x.BICategories.Count)));
        Assert.Null(serializer.DeSerializeSettings(data));
    }

    [Fact]
    public void ContactValidationFlagsABadEmailAndMissingRequiredFields()
    {
        var bad = new Contact();
        bad.Email.Value = "ann.example.com";
        var good = new Contact();
        good.Email.Value = "ann@example.com";
        good.Department.Value = string.Empty;

        // An email without @ fails. The good contact's unset Company is flagged, while its
        // Department, set to an empty string, stays valid.
        new ContactValidator(new FieldRequirementService(null)).DoContactValidation([bad, good]);

        Assert.False(bad.Email.IsValid);
        Assert.True(good.Email.IsValid);
        Assert.False(good.Company.IsValid);
        Assert.True(good.Department.IsValid);
    }

    [Fact]
    public void ContactDialogOffersNoFieldsWhenNoContactIsSelected()
    {
        var vm = new ContactDialogVM();
        vm.CreateNewContact();

        // Removing the only contact, which is the one being edited, must leave AllFields empty.
        vm.RemoveContact(vm.EditingContact);

        Assert.Empty(vm.AllFields);
    }
}
