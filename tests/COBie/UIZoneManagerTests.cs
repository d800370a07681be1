using System.Xml;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.Core.Zone_Manager;
using JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.COBie;

// ZoneConnector (level grouping, zone reader) implements an interface with a WPF member and reads
// the settings repository, whose SettingManager builds a CollectionViewSource: neither loads
// without WPF, so the view-model's zones are read back from the model storage directly.
public class UIZoneManagerTests
{
    [Fact]
    public void ZoneManagerCreatesAZoneWithTwoSpacesAndStoresItInTheModel()
    {
        var doc = new Document();
        var spaces = new[] { ("101", "room-1"), ("102", "room-2"), ("201", "room-3") }.Select(x => new SpaceData("Office", x.Item1) { ID = x.Item2 }).ToList();
        var kept = new ZoneData("South", "z0");
        kept.Spaces.Add(spaces[2]);
        var repository = new DataRepositoryExtensibleStorage(doc);
        var vm = new ZoneManagerVM(repository, spaces, [kept], ["ann@example.com"]);

        var zone = vm.CreateZone("North");
        vm.AssignSpaces(zone, spaces.Take(2));
        vm.AssignSpaces(zone, spaces.Take(1));
        vm.Save();
        var stored = new DataRepositoryExtensibleStorage(doc).GetZoneData().GetElementsByTagName("Zone").Cast<XmlElement>().ToList();

        Assert.Equal(["ann@example.com"], zone.ContactOptions);
        Assert.Equal([("South", "z0", ""), ("North", zone.ID, zone.CreatedOn)], stored.Select(x => (x.GetAttribute("Name"), x.GetAttribute("ID"), x.GetAttribute("CreatedOn"))));
        Assert.Equal(["room-1", "room-2"], stored[1].ChildNodes.Cast<XmlElement>().Select(x => x.GetAttribute("ID")));
    }
}
