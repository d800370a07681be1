/*
 * Tests XSManagerRepository, which hands out per-document managers for named field data. Several
 * software titles share one manager per document, so data written under one title is read under
 * another. A second document sees none of it, and titles without this storage throw.
 */
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using JALRANIX.DALTATRO.Common.API.Enums;
using Xunit;

namespace DALTATRO.Tests.Common;

public class XSManagerTests
{
    [Fact]
    public void StoresAndReadsFieldDataPerDocument()
    {
        var repository = new XSManagerRepository();
        var doc = new Document();
        var other = new Document();

        var manager = repository.GetXSManager(doc, SoftwareTitles.Revit);
        manager.SetFieldData("ConfigPath", @"C:\Configs\equipment.xml", "Set path");

        // Revit, EquipmentData and EquipmentDataBIM360 all give the same manager instance for this
        // document.
        Assert.Same(manager, repository.GetXSManager(doc, SoftwareTitles.EquipmentData));
        Assert.Equal(@"C:\Configs\equipment.xml", repository.GetXSManager(doc, SoftwareTitles.EquipmentDataBIM360).GetFieldData("ConfigPath"));
        // The static check finds the field by storage id and field name; the other document has
        // none.
        Assert.True(XSManager.DoesDocumentHaveFieldData(doc, "4e62a2dd-e2fb-471c-88a7-5686cf1928e6", "ConfigPath"));
        Assert.False(XSManager.DoesDocumentHaveFieldData(other, "4e62a2dd-e2fb-471c-88a7-5686cf1928e6", "ConfigPath"));
        // A field that was never set reads as an empty string, not null.
        Assert.Equal(string.Empty, repository.GetXSManager(other, SoftwareTitles.InformationalModelLinkingSuite).GetFieldData("Config"));
    }

    [Fact]
    public void ToolsWithoutThisStorageAreRejected()
    {
        var repository = new XSManagerRepository();

        // SPTR and Cobie both throw InvalidOperationException.
        Assert.Throws<InvalidOperationException>(() => repository.GetXSManager(new Document(), SoftwareTitles.SPTR));
        Assert.Throws<InvalidOperationException>(() => repository.GetXSManager(new Document(), SoftwareTitles.Cobie));
    }
}
