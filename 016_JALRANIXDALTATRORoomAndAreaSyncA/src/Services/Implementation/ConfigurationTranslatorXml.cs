/*
 * Converts a RoomAndAreaSyncConfig to and from an XML text. TranslateConfiguration builds a root
 * element carrying a version and the title, author, description and image attributes, then adds
 * child nodes for the shared parameter file path, the synced parameter ids, the room/area toggles
 * and each non-placeholder parameter setting. ParseConfiguration reads those nodes back. It first
 * loads the shared parameter file through the shared parameter service, because synced and other
 * parameters are stored only by id and are resolved against that file's groups. Paths under the
 * given root are written relative and resolved against the root path on load, and parameter groups
 * pass through the group service as storage values on write and latest ids on read.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.DataModel;
using JALRANIX.DALTATRO.RoomAndAreaSync.API.Localization;

namespace JALRANIX.DALTATRO.RoomAndAreaSync.API.Services.Implementation;

/// <summary>
/// XML-based implementation of <see cref="IConfigurationTranslator"/> for translating configuration data.
/// </summary>
public class ConfigurationTranslatorXml : IConfigurationTranslator {
    /// <summary>
    /// Used only while parsing, to load the shared parameter file whose groups supply every
    /// parameter matched by id.
    /// </summary>
    private readonly ISharedParameterService _sharedParameterService;
    /// <summary>
    /// Turns a group id into its stored string on write, and on read maps a stored string to the
    /// latest id and supplies the list of groups to match it against.
    /// </summary>
    private readonly IRevitParameterGroupService _revitParameterGroupService;

    /// <summary>
    /// Element names shared by both directions; parsing finds nodes by these tag names, so a rename
    /// must change both sides at once.
    /// </summary>
    private const string _ndNameSharedParameterFile = "SharedParameterFile";
    private const string _ndNameSyncedParameters = "SyncedParameters";
    private const string _ndNameOtherParameters = "OtherParameters";
    private const string _ndNameSpaceSettings = "SpaceTypeSettings";
    private const string _ndNameSyncedParameter = "Parameter";
    private const string _ndNameParameterSetting = "ParameterSetting";

    /// <summary>
    /// Attribute names shared by both directions; a value written under one name is only found on
    /// load under the same name.
    /// </summary>
    private const string _atNameTitle = "Name";
    private const string _atNameAuthor = "Author";
    private const string _atNameDescription = "Description";
    private const string _atNameImagePath = "Image";
    private const string _atNameSpPath = "Path";
    private const string _atNameParameterSettingId = "ParameterId";
    private const string _atNameParameterSettingInstance = "IsInstance";
    private const string _atNameParameterSettingDefault = "Default";
    private const string _atNameRooms = "Rooms";
    private const string _atNameAreas = "Areas";
    private const string _atNameParameterSettingKey = "ClassificationKey";
    private const string _atNameParameterSettingDescription = "ClassificationDescription";
    private const string _atNameParameterSettingUseType = "UseType";
    private const string _atNameParameterSettingGrouping = "GroupUnder";
    private const string _atNameParameterUnitEnum = "PreferredDisplayUnit";

    /// <summary>
    /// Initializes a new instance of the <see cref="ConfigurationTranslatorXml"/> class.
    /// </summary>
    /// <param name="sharedParameterService">The shared parameter service to use for reading shared parameter files.</param>
    /// <param name="revitParameterGroupService">The revit parameter group service to use for reading revit parameter groups.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConfigurationTranslatorXml(ISharedParameterService sharedParameterService, IRevitParameterGroupService revitParameterGroupService) {
        _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));
        _revitParameterGroupService = revitParameterGroupService ?? throw new ArgumentNullException(nameof(revitParameterGroupService));
    }

    /// <inheritdoc/>
    public string TranslateConfiguration(RoomAndAreaSyncConfig config, string relativePathRoot) {
        // The shared parameter file is required because its path is the only link to the parameter
        // definitions that the ids below refer to.
        if(config == null) throw new ArgumentNullException(nameof(config));
        if (config.SharedParameterFile == null) throw new InvalidOperationException(CommonResources.Error_SharedParameterFileNotSet);
        var xmlDoc = new XmlDocument();

        var xmlDecl = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
        xmlDoc.AppendChild(xmlDecl);

        var root = xmlDoc.CreateElement("SpatialDataConfig");
        var rootVersion = xmlDoc.CreateAttribute("Version");
        // Only major and minor are kept, so an AssemblyFileVersion of "10.0.1.61774" gives
        // Version="10.0"; ParseConfiguration does not read this attribute.
        var fileVersion = new Version(ThisAssembly.AssemblyFileVersion);
        rootVersion.Value = $"{fileVersion.Major}.{fileVersion.Minor}";
        if (root.Attributes == null) throw new InvalidOperationException("Root element attributes were null");
        root.Attributes.Append(rootVersion);

        var title = xmlDoc.CreateAttribute(_atNameTitle);
        title.Value = config.Title;
        root.Attributes.Append(title);

        var author = xmlDoc.CreateAttribute(_atNameAuthor);
        author.Value = config.Author;
        root.Attributes.Append(author);

        var description = xmlDoc.CreateAttribute(_atNameDescription);
        description.Value = config.Description;
        root.Attributes.Append(description);

        var image = xmlDoc.CreateAttribute(_atNameImagePath);
        image.Value = config.ImagePath;
        root.Attributes.Append(image);

        var spNd = xmlDoc.CreateElement(_ndNameSharedParameterFile);
        
        // The absolute path is kept when no root is given or the file does not sit under the root
        // by a case-sensitive prefix match; otherwise UriUtility makes it relative, and
        // ParseConfiguration later combines it with its own root path.
        var relativePath =
            string.IsNullOrWhiteSpace(relativePathRoot) || !config.SharedParameterFile.FilePath.StartsWith(relativePathRoot) 
                ? config.SharedParameterFile.FilePath
                : UriUtility.GetRelativeUri(relativePathRoot, config.SharedParameterFile.FilePath);
        spNd.AddXmlAttribute(_atNameSpPath, relativePath);
        root.AppendChild(spNd);

        var syncedParamsNd = xmlDoc.CreateElement(_ndNameSyncedParameters);
        // Each synced parameter is stored as its Id alone; its name and other details come back
        // from the shared parameter file on load.
        foreach (var param in config.SyncedParameters) {
            var paramNd = xmlDoc.CreateElement(_ndNameSyncedParameter);
            paramNd.AddXmlAttribute(_atNameParameterSettingId, param.Id.ToString());
            syncedParamsNd.AppendChild(paramNd);
        }

        root.AppendChild(syncedParamsNd);

        var spaceSettingsNd = xmlDoc.CreateElement(_ndNameSpaceSettings);
        // bool.ToString writes "True" or "False", which bool.Parse reads back during parsing.
        spaceSettingsNd.AddXmlAttribute(_atNameRooms, config.ApplyToRooms.ToString());
        spaceSettingsNd.AddXmlAttribute(_atNameAreas, config.ApplyToAreas.ToString());

        root.AppendChild(spaceSettingsNd);

        var otherParamsNd = xmlDoc.CreateElement(_ndNameOtherParameters);
        // Placeholder settings are skipped, so they are not present after a save and reload.
        foreach (var param in config.OtherParameters.Where(x => !x.IsPlaceholder)) {
            var paramNd = xmlDoc.CreateElement(_ndNameParameterSetting);
            paramNd.AddXmlAttribute(_atNameParameterSettingId, param.Parameter.Id.ToString());
            paramNd.AddXmlAttribute(_atNameParameterSettingInstance, param.Instance.ToString());
            paramNd.AddXmlAttribute(_atNameParameterSettingDefault, param.DefaultValue);
            paramNd.AddXmlAttribute(_atNameParameterSettingKey, param.ClassificationKey);
            paramNd.AddXmlAttribute(_atNameParameterSettingDescription, param.ClassificationDescription);
            paramNd.AddXmlAttribute(_atNameParameterSettingUseType, param.CMValueUseType.ToString());
            // The check comes before the grouping attribute because that attribute needs the
            // group's Id; throwing here fails the whole translation, since no partial text is
            // returned.
            if(param.RevitParameterGroup == null) throw new InvalidOperationException(RoomAndAreaSyncResources.Error_RevitParameterGroupNull);
            paramNd.AddXmlAttribute(_atNameParameterUnitEnum, param.DisplayUnit?.EnumValue);
            paramNd.AddXmlAttribute(_atNameParameterSettingGrouping, _revitParameterGroupService.GetStorageValue(param.RevitParameterGroup.Id));

            otherParamsNd.AppendChild(paramNd);
        }
        root.AppendChild(otherParamsNd);

        xmlDoc.AppendChild(root);
        using var stringWriter = new StringWriter();
        using var xmlTextWriter = new XmlTextWriter(stringWriter) { Formatting = Formatting.Indented };
        xmlDoc.WriteTo(xmlTextWriter);
        return stringWriter.ToString();
    }

    /// <inheritdoc/>
    public RoomAndAreaSyncConfig ParseConfiguration(string configText, string rootPath) {
        // Malformed text makes LoadXml throw before any part of the result is built.
        var rsaSyncConfigXml = new XmlDocument();
        rsaSyncConfigXml.LoadXml(configText);

        var result = new RoomAndAreaSyncConfig();
        // The root is taken as the document's last top-level node, matching what
        // TranslateConfiguration writes: the declaration first, the root element last.
        var root = rsaSyncConfigXml.LastChild ?? throw new InvalidOperationException("Root node was not found");
        result.Title = root.GetAttributeValue(_atNameTitle);
        result.Author = root.GetAttributeValue(_atNameAuthor);
        result.Description = root.GetAttributeValue(_atNameDescription);
        result.ImagePath = root.GetAttributeValue(_atNameImagePath);

        // GetElementsByTagName searches the whole document and its indexer gives null when nothing
        // matches, so a missing node reaches the throw instead of failing later.
        var spNd = rsaSyncConfigXml.GetElementsByTagName(_ndNameSharedParameterFile)[0] ?? throw new InvalidOperationException("Shared Parameters node was not found");
        var spPath = spNd.GetAttributeValue(_atNameSpPath);
        // A relative path can only be resolved with a root path, so a relative path without one is
        // an error, while a rooted path is used as written.
        if (!Path.IsPathRooted(spPath)) {
            if (string.IsNullOrWhiteSpace(rootPath)) throw new InvalidOperationException(CommonResources.Error_RelativeSPWithoutRootPath);
            spPath = UriUtility.CombinePaths(rootPath, spPath);
        }

        var spFileData = _sharedParameterService.GetSharedParameterData(spPath ?? throw new InvalidDataException(CommonResources.Error_SharedParametersPathNotSet));
        // The display root is set only when a root path was given; otherwise the file data keeps
        // its own display path.
        if (!string.IsNullOrWhiteSpace(rootPath)) {
            spFileData.SetDisplayRootPath(rootPath);
        }
        result.SharedParameterFile = spFileData;

        // Each child's ParameterId is compared with the string form of every parameter Id across
        // all groups and the first match wins; an id absent from the file throws instead of being
        // dropped.
        var syncedParamsNd = (rsaSyncConfigXml.GetElementsByTagName(_ndNameSyncedParameters)[0] ?? throw new InvalidOperationException("Synced parameters node was not found")).ChildNodes.Cast<XmlNode>();
        foreach (var paramNd in syncedParamsNd) {
            var paramId = paramNd.GetAttributeValue(_atNameParameterSettingId);
            var param = spFileData.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Id.ToString() == paramId) 
                        ?? throw new InvalidDataException(CommonResources.Error_ParameterSettingParameterNotFound);
            result.SyncedParameters.Add(param);
        }

        var spaceSettingsNd = rsaSyncConfigXml.GetElementsByTagName(_ndNameSpaceSettings)[0] ?? throw new InvalidOperationException("Space type settings node was not found");
        // Both toggles are required; a missing attribute throws InvalidDataException, and text
        // other than true or false in any letter case makes bool.Parse throw FormatException.
        result.ApplyToAreas = bool.Parse(spaceSettingsNd.GetAttributeValue(_atNameAreas) ?? throw new InvalidDataException(RoomAndAreaSyncResources.Error_AreasNotSet));
        result.ApplyToRooms = bool.Parse(spaceSettingsNd.GetAttributeValue(_atNameRooms) ?? throw new InvalidDataException(RoomAndAreaSyncResources.Error_RoomsNotSet));

        var otherParamsNd = (rsaSyncConfigXml.GetElementsByTagName(_ndNameOtherParameters)[0] ?? throw new InvalidOperationException("Other parameters node was not found")).ChildNodes.Cast<XmlNode>();
        foreach (var paramNd in otherParamsNd) {
            var paramId = paramNd.GetAttributeValue(_atNameParameterSettingId);
            var param = spFileData.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Id.ToString() == paramId);
            if(param == null) throw new InvalidDataException(CommonResources.Error_ParameterSettingParameterNotFound);
            var paramSetting = new ParameterSetting(param);
            
            // IsInstance is required in the same way, while Default, ClassificationKey and
            // ClassificationDescription below are taken as found, even if absent.
            var instanceFlag = bool.Parse(paramNd.GetAttributeValue(_atNameParameterSettingInstance) ?? throw new InvalidDataException(CommonResources.Error_InvalidInstanceValue));
            paramSetting.Instance = instanceFlag;

            var defaultValue = paramNd.GetAttributeValue(_atNameParameterSettingDefault);
            paramSetting.DefaultValue = defaultValue;

            var key = paramNd.GetAttributeValue(_atNameParameterSettingKey);
            paramSetting.ClassificationKey = key;

            var description = paramNd.GetAttributeValue(_atNameParameterSettingDescription);
            paramSetting.ClassificationDescription = description;

            var useType = paramNd.GetAttributeValue(_atNameParameterSettingUseType);
            // An empty or missing UseType falls back to Schedules; otherwise Enum.Parse needs a
            // matching member name in exact case or a numeric value, and throws on anything else.
            if (string.IsNullOrEmpty(useType)) {
                paramSetting.CMValueUseType = ClassificationValueUseTypes.Schedules;
            } else {
                paramSetting.CMValueUseType = (ClassificationValueUseTypes)Enum.Parse(typeof(ClassificationValueUseTypes), useType);
            }
            
            // The full group list is fetched again for each parameter setting.
            var groups = _revitParameterGroupService.GetAllGroups();
            // Translate group id to latest id in case BuiltInDefinition was updated between versions
            var settingGrouping = _revitParameterGroupService.GetLatestId(paramNd.GetAttributeValue(_atNameParameterSettingGrouping));
            // When no group has the translated id, RevitParameterGroup stays null, and a later
            // TranslateConfiguration of this config throws for that setting.
            paramSetting.RevitParameterGroup = groups.FirstOrDefault(x => x.Id == settingGrouping);

            var preferredDisplayUnit = paramNd.GetAttributeValue(_atNameParameterUnitEnum);
            if (!string.IsNullOrEmpty(preferredDisplayUnit)) {
                // The display unit is rebuilt from the stored enum value alone, with its label
                // made by formatting that value into the default resource text.
                paramSetting.DisplayUnit = new DisplayUnitData(preferredDisplayUnit, string.Format(CommonResources.Default_NotDisplayUnit, preferredDisplayUnit));
            }

            result.OtherParameters.Add(paramSetting);
        }

        return result;
    }
}
