/*
 * Stores COBie settings XML and zone XML in Revit extensible storage through two XSManager
 * instances, each bound to its own schema GUID and addressed by field name. The constructor first
 * checks whether migration is needed, then builds both managers, then runs UpgradeOld, which
 * copies data from older schemas into the new fields and erases those schemas. The save methods
 * write the document's OuterXml, or an empty string for null. The get methods return null for
 * empty field data and otherwise parse it into a new XmlDocument.
 */
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using System.Xml;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.COBie.API.Services;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;

public class DataRepositoryExtensibleStorage : IDataRepository
{
    private readonly XSManager _xsManager;
    private readonly XSManager _xsManagerZones;
    private readonly Document _doc;

    public DataRepositoryExtensibleStorage(Document doc)
    {
        _doc = doc ?? throw new ArgumentNullException(nameof(doc));
        // This must be checked before XSManager is built for the same GUID; the recorded absence,
        // or legacy data still held by this document, triggers the one-time migration at the end
        // of the constructor.
        bool isNewXsType = Schema.Lookup(new Guid("6f6a9a2a-414a-4973-9307-96b37b79878d")) == null
            || new[] { "b17817ab-bebb-4b67-a256-2c5534eaa86c", "9de4afdf-2410-4a07-bb5a-31533f8536e8", "aeccc270-1699-451a-a27f-ba7d9ddaa207" }
                .Select(g => Schema.Lookup(new Guid(g)))
                .Any(s => s != null && doc.ProjectInformation?.GetEntity(s).IsValid() == true);
        // These keys are the field names later passed to SetFieldData and GetFieldData, so they
        // must match "COBieDataStore" and "IDList" exactly.
        Dictionary<string, string> dataStorageDescriptions = new Dictionary<string, string>()
        {
            {"COBieDataStore", "The stored COBie settings data."},
            {"IDList", "List of all Revit ID's and their related contacts."},
        };
        _xsManager = new XSManager(doc, "6f6a9a2a-414a-4973-9307-96b37b79878d", "", "COBie_XS", "Extensible storage data related to COBie extension.",
            dataStorageDescriptions, string.Format(CommonResources.TransactionName_AddExtensible, CobieResources.Label_COBie));

        Dictionary<string, string> zoneXsDescription = new()
        {
            {"Zones", "All zones stored in this project for COBie"},
        };
        _xsManagerZones = new XSManager(doc, "e0fc673a-2f54-4f88-b168-186716faaff4", "", "COBie_XS_Zones",
            "Extensible storage data related to COBie extension Zones.", zoneXsDescription, string.Format(CommonResources.TransactionName_AddExtensible, CobieResources.ExtensibleStorage_Zones));

        // Runs after both managers exist because UpgradeOld writes through them.
        if (isNewXsType)
            UpgradeOld(doc);
    }

    public void SaveSettingsData(XmlDocument data)
    {
        // A null document is stored as an empty string, which GetSettingsData then returns as
        // null.
        _xsManager.SetFieldData("COBieDataStore", data?.OuterXml ?? string.Empty, CommonResources.TransactionName_SetExtensible);
    }

    public XmlDocument? GetSettingsData()
    {
        string? fieldData = _xsManager.GetFieldData("COBieDataStore", !_doc.IsLinked, CommonResources.TransactionName_SetExtensible);
        // A missing or empty field means no stored settings and yields null instead of a parse
        // attempt.
        if (string.IsNullOrEmpty(fieldData))
            return null;
        XmlDocument xd = new XmlDocument();
        // LoadXml throws XmlException if the stored text is not well-formed XML.
        xd.LoadXml(fieldData);
        return xd;
    }

    public void SaveZoneData(XmlDocument data)
    {
        _xsManagerZones.SetFieldData("Zones", data?.OuterXml ?? string.Empty, CobieResources.TransactionName_UpgradeZones);
    }

    public XmlDocument? GetZoneData()
    {
        string? fieldData = _xsManagerZones.GetFieldData("Zones", !_doc.IsLinked, CommonResources.TransactionName_SetExtensible);
        if (string.IsNullOrEmpty(fieldData))
            return null;
        XmlDocument xd = new XmlDocument();
        xd.LoadXml(fieldData);
        return xd;
    }

    /// <summary>
    /// Migrates at most one of the two older main schemas, trying the first GUID before the second,
    /// and then migrates the old zone schema separately.
    /// </summary>
    private void UpgradeOld(Document myDoc)
    {
        if (myDoc == null)
            throw new ArgumentNullException(nameof(myDoc));

        var pi = myDoc.ProjectInformation;

        Schema? oldSchema = Schema.Lookup(new Guid("b17817ab-bebb-4b67-a256-2c5534eaa86c")) ?? Schema.Lookup(new Guid("9de4afdf-2410-4a07-bb5a-31533f8536e8"));
        if (oldSchema != null)
        {
            Entity oldDataEntity = pi.GetEntity(oldSchema);


            // Check for old data if entity is valid
            if (oldDataEntity.IsValid())
            {
                // The three old fields are read as plain strings: contacts and settings are XML
                // text, while IDList is copied across unchanged.
                string oldContacts = oldDataEntity.Get<string>(oldSchema.GetField("Contacts"));
                string oldIdList = oldDataEntity.Get<string>(oldSchema.GetField("IDList"));
                string oldSettings = oldDataEntity.Get<string>(oldSchema.GetField("Settings"));

                // The new document has an XML declaration and a COBieData root with Version="2.0",
                // holding the imported ContactList and COBieSettings nodes.
                XmlDocument newData = new XmlDocument();
                var xmldeclaration = newData.CreateXmlDeclaration("1.0", "UTF-8", "yes");
                newData.AppendChild(xmldeclaration);

                XmlNode newDataNode = newData.CreateElement("COBieData");
                XmlAttribute att = newData.CreateAttribute("Version");
                att.Value = "2.0";
                newDataNode.Attributes?.Append(att);

                XmlDocument oldContactsData = new XmlDocument();

                // Each part is parsed in its own try, so a missing or broken contacts block is
                // logged and omitted without losing the settings block.
                try
                {
                    oldContactsData.LoadXml(oldContacts);
                    var oldNode = oldContactsData.GetElementsByTagName("ContactList")[0] ?? throw new InvalidDataException("Contact list was not found");
                    // ImportNode is required because a node cannot be appended to a document other
                    // than the one that owns it.
                    var importNode = newData.ImportNode(oldNode, true);
                    newDataNode.AppendChild(importNode);
                }
                catch (Exception e)
                { SharedData.Log.AddLine($"Exception reading old contacts: {e}", true, "UpgradeOld"); }

                XmlDocument oldSettingsData = new XmlDocument();
                try
                {
                    oldSettingsData.LoadXml(oldSettings);
                    var oldNode = oldSettingsData.GetElementsByTagName("COBieSettings")[0] ?? throw new InvalidDataException("COBie settings node was not found");
                    var importNode = newData.ImportNode(oldNode, true);
                    newDataNode.AppendChild(importNode);
                }
                catch (Exception e)
                { SharedData.Log.AddLine($"Exception reading old settings: {e}", true, "UpgradeOld"); }

                // The root is attached only after its children have been added.
                newData.AppendChild(newDataNode);

                // saved stays false if either write throws, and the erase step below then keeps
                // the old schema.
                bool saved = false;
                try
                {
                    _xsManager.SetFieldData("IDList", oldIdList, CobieResources.TransactionName_UpgradeReferences);
                    _xsManager.SetFieldData("COBieDataStore", newData.OuterXml, CobieResources.TransactionName_UpgradeSettings);
                    saved = true;
                }
                catch (Exception e)
                { SharedData.Log.AddLine($"Exception saving field data: {e}", true, "UpgradeOld"); }

                try
                {
                    // The old schema is erased only if saving the new data succeeded, so a failed
                    // save keeps the legacy data.
                    if (saved)
                    using (Transaction t = new Transaction(myDoc, CobieResources.TransactionName_DeleteOldXs))
                    {
                        t.Start();
                        myDoc.EraseSchemaAndAllEntities(oldSchema);
                        t.Commit();
                    }
                }
                catch (Exception e)
                { SharedData.Log.AddLine($"Exception erasing old schema: {e}", true, "UpgradeOld"); }
            }
        }

        // Zone migration runs whether or not an old main schema existed.
        var oldSchemaZone = Schema.Lookup(new Guid("aeccc270-1699-451a-a27f-ba7d9ddaa207"));
        if (oldSchemaZone == null) return;

        var oldDataEntityZone = pi.GetEntity(oldSchemaZone);
        if (oldDataEntityZone.IsValid())
        {
            string? zoneData = oldDataEntityZone.Get<string>(oldSchemaZone.GetField("Zones"));
            // This copy is outside any try, so a failure here propagates out of the constructor.
            _xsManagerZones.SetFieldData("Zones", zoneData, CobieResources.TransactionName_UpgradeZones);
        }

        // The erase is attempted whenever the old zone schema exists, even if its entity on
        // Project Information was not valid.
        try
        {
            using Transaction t = new Transaction(myDoc, CobieResources.TransactionName_DeleteOldXs);
            t.Start();
            myDoc.EraseSchemaAndAllEntities(oldSchemaZone);
            t.Commit();
        }
        catch (Exception e)
        { SharedData.Log.AddLine($"Exception erasing old zone schema: {e}", true, "UpgradeOld"); }
    }
}
