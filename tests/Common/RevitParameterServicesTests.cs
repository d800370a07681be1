/*
 * Checks the services that translate Revit parameter groups and parameter types between the values
 * a given Revit release uses and the values kept in storage. The group tests build
 * RevitParameterGroupService with a localizer that changes nothing, so display names such as
 * "Data" can be matched literally, while the type test uses RevitParameterTypeService directly.
 * The last test sets the current culture to German, which writes decimals with a comma, to check
 * that a double read as a value and written back keeps its number.
 */
using System.Globalization;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.Common.API.Services.Implementation;
using Xunit;

namespace DALTATRO.Tests.Common;

public class RevitParameterServicesTests
{
    /// <summary>
    /// Localizer that leaves every group as the service built it, so names can be compared as
    /// literal strings.
    /// </summary>
    private class KeepNames : IListValueLocalizer
    {
        public void LocalizeParameterGroup(RevitParameterGroupData group) { }
    }

    /// <summary>
    /// Exact storage strings the service is expected to return for these three groups.
    /// </summary>
    private const string Data = "autodesk.parameter.group:data-1.0.0";
    private const string Dimensions = "autodesk.parameter.group:dimensions-1.0.0";
    private const string Geometry = "autodesk.parameter.group:geometry-1.0.0";

    [Fact]
    public void GroupsAreStoredAsForgeIdsAndGivenBackPerVersion()
    {
        var service = new RevitParameterGroupService(new KeepNames());

        // An enum-style name, a display name and a storage id all resolve to one stored id. The
        // geometry id maps onto the dimensions id, and blank input gives an empty string rather
        // than an exception.
        Assert.Equal(Data, service.GetStorageValue("PG_DATA"));
        Assert.Equal(Data, service.GetStorageValue("Data"));
        Assert.Equal(Dimensions, service.GetStorageValue(Geometry));
        Assert.Equal(string.Empty, service.GetStorageValue(" "));

        // The reverse mapping depends on the version: 2021 gives the enum-style name, 2022 gives
        // the geometry id for dimensions, and 2026 turns the old enum name into its current id.
        Assert.Equal("PG_DATA", service.GetRevitValue(Data, 2021));
        Assert.Equal(Geometry, service.GetRevitValue(Dimensions, 2022));
        Assert.Equal(Dimensions, service.GetRevitValue("PG_GEOMETRY", 2026));
        Assert.Equal(new[] { 2021, 2022, 2023, 2024, 2025, 2026 }, service.GetRevitVersionsSupported(Data));
        // The user-visible list contains an entry whose Id is the literal string "null".
        Assert.Contains(service.GetAllUserVisibleGroups(), x => x.Id == "null");
    }

    [Fact]
    public void UnknownGroupsAreRejected()
    {
        var service = new RevitParameterGroupService(new KeepNames());

        // Unknown names and ids throw InvalidDataException, but asking for the groups of 2020,
        // which is outside the supported list above, throws InvalidOperationException.
        Assert.Throws<InvalidDataException>(() => service.GetStorageValue("No such group"));
        Assert.Throws<InvalidDataException>(() => service.GetRevitValue("autodesk.parameter.group:nothing-1.0.0", 2024));
        Assert.Throws<InvalidOperationException>(() => service.GetRevitVersionGroups(2020));
    }

    [Fact]
    public void ParameterTypesMapBetweenEnumsAndForgeIds()
    {
        var service = new RevitParameterTypeService();

        // Unlike groups, unknown types do not throw: storage gives an empty string and the Revit
        // value is null. An older spec such as length-1.0.0 is upgraded to 2.0.0 when stored.
        Assert.Equal("autodesk.spec:spec.string-2.0.0", service.GetStorageValue("TEXT"));
        Assert.Equal("autodesk.spec.aec:length-2.0.0", service.GetStorageValue("autodesk.spec.aec:length-1.0.0"));
        Assert.Equal("YESNO", service.GetRevitValue("autodesk.spec:spec.bool-1.0.0", 2021));
        Assert.Equal("autodesk.spec.aec:area-2.0.0", service.GetRevitValue("AREA", 2025));
        Assert.Equal(string.Empty, service.GetStorageValue("NO_SUCH_TYPE"));
        Assert.Null(service.GetRevitValue("NO_SUCH_TYPE", 2024));
    }

    [Fact]
    public void ADoubleWrittenBackAsReadKeepsItsValueUnderACommaCulture()
    {
        // CurrentCulture is per thread, so the finally block restores it for any later test that
        // runs on this thread.
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            var wall = new Document().Add(new Wall());
            wall.AddParameter("Width", 2.5);
            var width = wall.LookupParameter("Width");
            // The value makes a round trip through GetParameterValue and SetParameter while de-DE
            // writes 2.5 as "2,5", and it must still be exactly 2.5 afterwards.
            width.SetParameter(width.GetParameterValue());
            Assert.Equal(2.5, width.AsDouble());
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }
}
