/*
 * Serializes an EquipmentDataConfig to indented XML and parses it back. The root element carries a
 * version number and descriptive attributes. Below it sit four child elements: the shared
 * parameter file, the subcategory parameter, the classification database with its selected system,
 * and the other parameter settings. File paths under the relative root are written relative and
 * resolved against that root on read. Parsing must load the shared parameter file before the
 * parameter elements, because every parameter is looked up in it by id. The selected system is
 * found by reading the database's workbook through the cache, Excel and extractor services.
 */
using System.Xml;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Enums;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.API.Services;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.Localization;
using JALRANIX.DALTATRO.StandardizedData.API.Services;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services.Implementation;

public class ConfigurationTranslatorXml : IConfigurationTranslator
{
    /// <summary>
    /// Only the parameter group service is used in both directions; the other services are used
    /// only while parsing.
    /// </summary>
    private readonly ISharedParameterService _sharedParameterService;
    private readonly IClassificationDatabaseService _classificationDatabaseService;
    private readonly ISystemExtractor _systemGroupExtractor;
    private readonly ILocalCacheService _localCacheService;
    private readonly IExcelFileService _excelFileService;
    private readonly IRevitParameterGroupService _revitParameterGroupService;

    private const string _ndNameSharedParameterFile = "SharedParameterFile";
    private const string _ndNameSubcategoryParameter = "SubcategoryParameter";
    private const string _ndNameDB = "ClassificationDatabase";
    private const string _ndNameOtherParameters = "OtherParameters";
    private const string _ndNameParameterSetting = "ParameterSetting";

    /// <summary>
    /// Some constants share a value ("Path", "IsInstance", "UseType", "GroupUnder") because
    /// different elements reuse the same attribute name. The writer and reader use either constant
    /// of such a pair interchangeably.
    /// </summary>
    private const string _atNameTitle = "Name";
    private const string _atNameAuthor = "Author";
    private const string _atNameDescription = "Description";
    private const string _atNameImagePath = "Image";
    private const string _atNameSpPath = "Path";
    private const string _atNameSubcategoryId = "ID";
    private const string _atNameSubcategoryInstance = "IsInstance";
    private const string _atNameUseType = "UseType";
    private const string _atNameConcatenation = "ConcatenationString";
    private const string _atNameGrouping = "GroupUnder";
    private const string _atNameDBPath = "Path";
    private const string _atNameSystemTitle = "SelectedSystemTitle";
    private const string _atNameParameterSettingId = "ParameterId";
    private const string _atNameParameterSettingInstance = "IsInstance";
    private const string _atNameParameterSettingDefault = "Default";
    private const string _atNameParameterSettingKey = "ClassificationKey";
    private const string _atNameParameterSettingDescription = "ClassificationDescription";
    private const string _atNameParameterSettingUseType = "UseType";
    private const string _atNameParameterSettingSubcategoryValue = "SubcategoryValue";
    private const string _atNameParameterSettingGrouping = "GroupUnder";
    private const string _atNameParameterUnitEnum = "PreferredDisplayUnit";
    
    /// <summary>
    /// A null service throws ArgumentNullException here rather than at first use.
    /// </summary>
    public ConfigurationTranslatorXml
        (ISharedParameterService sharedParameterService,
        IClassificationDatabaseService classificationDatabaseService,
        ISystemExtractor systemGroupExtractor,
        ILocalCacheService localCacheService,
        IExcelFileService excelFileService,
        IRevitParameterGroupService revitParameterGroupService)
    {
        _sharedParameterService = sharedParameterService ?? throw new ArgumentNullException(nameof(sharedParameterService));
        _classificationDatabaseService = classificationDatabaseService ?? throw new ArgumentNullException(nameof(classificationDatabaseService));
        _systemGroupExtractor = systemGroupExtractor ?? throw new ArgumentNullException(nameof(systemGroupExtractor));
        _localCacheService = localCacheService ?? throw new ArgumentNullException(nameof(localCacheService));
        _excelFileService = excelFileService ?? throw new ArgumentNullException(nameof(excelFileService));
        _revitParameterGroupService = revitParameterGroupService ?? throw new ArgumentNullException(nameof(revitParameterGroupService));
    }

    /// <summary>
    /// Before building anything, it throws InvalidDataException if the shared parameter file,
    /// subcategory parameter, database or selected system is unset. It returns the whole document
    /// as an indented string.
    /// </summary>
    public string TranslateConfiguration(EquipmentDataConfig config, string relativePathRoot)
    {
        if (config == null)
            throw new ArgumentNullException(nameof(config));
        if (config.SharedParameterFile is null)
            throw new InvalidDataException(CommonResources.Error_SharedParameterFileNotSet);
        if (config.SubcategoryParameter is null)
            throw new InvalidDataException(EquipmentDataResources.Error_SubCategoryParameterNotSet);
        if (config.ClassificationDatabase is null)
            throw new InvalidDataException(CommonResources.Error_DBNotSet);
        if (config.SelectedSystem is null)
            throw new InvalidDataException(EquipmentDataResources.Error_ClassificationSystemNotSet);


        var doc = new XmlDocument();

        var declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", "yes");
        doc.AppendChild(declaration);

        XmlNode settingNode = doc.CreateElement("EquipmentDataConfig");

        var versionAttribute = doc.CreateAttribute("Version");
        var assemblyVersion = new Version(ThisAssembly.AssemblyFileVersion);
        versionAttribute.Value = $"{assemblyVersion.Major}.{assemblyVersion.Minor}";
        // The element is typed as XmlNode, whose Attributes property is nullable, so the check
        // lets the appends below compile without warnings.
        if (settingNode.Attributes is null)
            throw new InvalidOperationException("Root element attributes were null");
        settingNode.Attributes.Append(versionAttribute);

        var titleAttribute = doc.CreateAttribute(_atNameTitle);
        titleAttribute.Value = config.Title;
        settingNode.Attributes.Append(titleAttribute);

        var authorAttribute = doc.CreateAttribute(_atNameAuthor);
        authorAttribute.Value = config.Author;
        settingNode.Attributes.Append(authorAttribute);

        var descriptionAttribute = doc.CreateAttribute(_atNameDescription);
        descriptionAttribute.Value = config.Description;
        settingNode.Attributes.Append(descriptionAttribute);

        var imageAttribute = doc.CreateAttribute(_atNameImagePath);
        imageAttribute.Value = config.ImagePath;
        settingNode.Attributes.Append(imageAttribute);


        var sharedParameterFileNode = doc.CreateElement(_ndNameSharedParameterFile);
        // The path is kept absolute when no root is given or the file lies outside the root.
        // Otherwise it is made relative, so the config and its files can move together. StartsWith
        // here is case-sensitive, so "c:\configs" does not match a root of "C:\Configs".
        var spPathText = string.IsNullOrWhiteSpace(relativePathRoot) || !config.SharedParameterFile.FilePath.StartsWith(relativePathRoot) 
            ? config.SharedParameterFile.FilePath
            : UriUtility.GetRelativeUri(relativePathRoot, config.SharedParameterFile.FilePath);
        
        XmlUtility.AddXmlAttribute(sharedParameterFileNode, _atNameSpPath, spPathText);
        settingNode.AppendChild(sharedParameterFileNode);

        var subCategoryParameterNode = doc.CreateElement(_ndNameSubcategoryParameter);
        // Instance flags are written with bool.ToString ("True"/"False"), which bool.Parse reads
        // back. Use types are written as enum names, which Enum.Parse reads back.
        XmlUtility.AddXmlAttribute(subCategoryParameterNode, _atNameSubcategoryId, config.SubcategoryParameter.Id.ToString());
        XmlUtility.AddXmlAttribute(subCategoryParameterNode, _atNameSubcategoryInstance, config.SubCategoryParameterIsInstance.ToString());
        XmlUtility.AddXmlAttribute(subCategoryParameterNode, _atNameUseType, config.SubcategoryUseType.ToString());
        XmlUtility.AddXmlAttribute(subCategoryParameterNode, _atNameConcatenation, config.ConcatenationString);
        // The group is stored as the service's storage value, and ParseConfiguration maps it back
        // through GetLatestId.
        XmlUtility.AddXmlAttribute(subCategoryParameterNode, _atNameGrouping, _revitParameterGroupService.GetStorageValue(config.SubcategoryGroup.Id));
        settingNode.AppendChild(subCategoryParameterNode);

        var dbNode = doc.CreateElement(_ndNameDB);
        // Same rule as the shared parameter path. An http address normally does not start with a
        // local root, so it is written unchanged.
        var dbPathText = string.IsNullOrWhiteSpace(relativePathRoot) || !config.ClassificationDatabase.FilePath.StartsWith(relativePathRoot)
            ? config.ClassificationDatabase.FilePath
            : UriUtility.GetRelativeUri(relativePathRoot, config.ClassificationDatabase.FilePath);
        XmlUtility.AddXmlAttribute(dbNode, _atNameDBPath, dbPathText);
        XmlUtility.AddXmlAttribute(dbNode, _atNameSystemTitle, config.SelectedSystem.Title);
        settingNode.AppendChild(dbNode);

        var parameterSettingsNodes = doc.CreateElement(_ndNameOtherParameters);
        // Placeholder rows are not saved, so they disappear after a save and reload.
        var parameterSettings = config.OtherParameters.Where(x => !x.IsPlaceholder);
        foreach (var parameter in parameterSettings)
        {
            var parameterSettingNode = doc.CreateElement(_ndNameParameterSetting);
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingId, parameter.Parameter.Id.ToString());
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingInstance, parameter.Instance.ToString());
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingDefault, parameter.DefaultValue);
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingKey, parameter.ClassificationKey);
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingDescription, parameter.ClassificationDescription);
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameUseType, parameter.CMValueUseType.ToString());
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterSettingSubcategoryValue, parameter.GroupingKey);
            // Only the unit's enum value is stored. On read, the display name is rebuilt from a
            // resource format string.
            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameParameterUnitEnum, parameter.DisplayUnit?.EnumValue);

            // This throws partway through the loop, so no text is returned for a config with any
            // ungrouped setting.
            if (parameter.RevitParameterGroup is null)
                throw new InvalidOperationException(EquipmentDataResources.Error_ParameterGroupNull);

            XmlUtility.AddXmlAttribute(parameterSettingNode, _atNameGrouping, _revitParameterGroupService.GetStorageValue(parameter.RevitParameterGroup.Id));

            parameterSettingsNodes.AppendChild(parameterSettingNode);
        }
        settingNode.AppendChild(parameterSettingsNodes);

        doc.AppendChild(settingNode);

        var stringWriter = new StringWriter();
        using var xmlTextWriter = new XmlTextWriter(stringWriter)
        {
            Formatting = Formatting.Indented
        };

        // WriteTo streams the declaration and the root element into the StringWriter, and its
        // contents become the return value.
        doc.WriteTo(xmlTextWriter);

        return stringWriter.ToString();
    }

    /// <summary>
    /// The steps run in a fixed order. Descriptive attributes come first, then the shared parameter
    /// file, the subcategory parameter, the database and system, and finally each parameter
    /// setting. The order matters because the parameter lookups depend on the loaded shared
    /// parameter file. rootPath may be blank only if every stored path is absolute (the database
    /// may also be an http address). FilePath is left unset here for the caller to fill.
    /// </summary>
    public EquipmentDataConfig ParseConfiguration(string configText, string rootPath)
    {
        var settingsDoc = new XmlDocument();
        settingsDoc.LoadXml(configText);

        var result = new EquipmentDataConfig(null);

        // The root element is taken as the document's last top-level node, which follows the XML
        // declaration.
        var rootNode = settingsDoc.LastChild ?? throw new InvalidOperationException("Root node was not found");

        //Sets title, author, description and image
        result.Title = XmlUtility.GetAttributeValue(rootNode, _atNameTitle);
        result.Author = XmlUtility.GetAttributeValue(rootNode, _atNameAuthor);
        result.Description = XmlUtility.GetAttributeValue(rootNode, _atNameDescription);
        result.ImagePath = XmlUtility.GetAttributeValue(rootNode, _atNameImagePath);

        //Sets Shared Parameter File
        var sharedParametersNode = settingsDoc.GetElementsByTagName(_ndNameSharedParameterFile)[0] ?? throw new InvalidDataException("Shared parameters node was not found");
        // GetElementsByTagName searches the whole document, and only the first match is used.
        var sharedParametersPath = XmlUtility.GetAttributeValue(sharedParametersNode, _atNameSpPath);
        // A relative stored path is joined to rootPath; a rooted path is used unchanged.
        if (!Path.IsPathRooted(sharedParametersPath))
        {
            if (string.IsNullOrWhiteSpace(rootPath))
                throw new InvalidOperationException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_RelativeSPWithoutRootPath);

            sharedParametersPath = UriUtility.CombinePaths(rootPath, sharedParametersPath);
        }

        
        // The shared parameter data must be loaded here, because the subcategory and setting
        // lookups below search its groups.
        var sharedParameterData = _sharedParameterService.GetSharedParameterData(sharedParametersPath ?? throw new InvalidDataException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_SharedParametersPathNotSet));
        
        // The display root is set only when a root is known; otherwise the data keeps its own
        // display paths.
        if (!string.IsNullOrWhiteSpace(rootPath))
            sharedParameterData.SetDisplayRootPath(rootPath);
        result.SharedParameterFile = sharedParameterData;

        //Sets subcategory settings
        var subcategoryParameterNode = settingsDoc.GetElementsByTagName(_ndNameSubcategoryParameter)[0] ?? throw new InvalidDataException("Subcategory parameter node was not found");
        // The id is compared as a string against each parameter's Id.ToString() across all groups,
        // and the first match wins. No match throws InvalidDataException.
        var paramId = XmlUtility.GetAttributeValue(subcategoryParameterNode, _atNameSubcategoryId);
        var parameterData = result.SharedParameterFile.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Id.ToString() == paramId) 
            ?? throw new InvalidDataException(EquipmentDataResources.Error_ParameterNotInSharedParameterFile);

        var subcategoryInstanceString = XmlUtility.GetAttributeValue(subcategoryParameterNode, _atNameSubcategoryInstance);
        var subcategoryUseTypeString = XmlUtility.GetAttributeValue(subcategoryParameterNode, _atNameUseType);

        // A missing or empty use type defaults to String. Enum.Parse accepts an enum name or a
        // numeric string, and any other text throws.
        var subcategoryUseType = string.IsNullOrEmpty(subcategoryUseTypeString) 
            ? ClassificationValueUseTypes.String
            : (ClassificationValueUseTypes)Enum.Parse(typeof(ClassificationValueUseTypes), subcategoryUseTypeString);

        // The instance flag is required. bool.Parse accepts "True"/"false" in any case and throws
        // FormatException for other text.
        if(subcategoryInstanceString is null)
            throw new InvalidDataException(EquipmentDataResources.Error_SubcategoryInstanceNotSet);

        var subcategoryInstance = bool.Parse(subcategoryInstanceString);

        // The group list is fetched once and reused for the subcategory and every parameter
        // setting.
        var groups = _revitParameterGroupService.GetAllGroups();
        // GetLatestId maps the stored group value to the current id before matching against the
        // list.
        var subcategoryGroupingString = _revitParameterGroupService.GetLatestId(XmlUtility.GetAttributeValue(subcategoryParameterNode, _atNameGrouping));


        result.SubcategoryGroup = groups.FirstOrDefault(x => x.Id == subcategoryGroupingString)!;
        result.SubcategoryParameter = parameterData;
        result.SubCategoryParameterIsInstance = subcategoryInstance;
        result.SubcategoryUseType = subcategoryUseType;
        result.ConcatenationString = XmlUtility.GetAttributeValue(subcategoryParameterNode, _atNameConcatenation);


        //Sets DB and System
        var databaseNode = settingsDoc.GetElementsByTagName(_ndNameDB)[0] ?? throw new InvalidDataException("Database node was not found");
        var dbPath = XmlUtility.GetAttributeValue(databaseNode, _atNameDBPath);
        // A path is treated as relative only if it is neither rooted nor starts with "http" in any
        // case, so web addresses bypass the root.
        if (!Path.IsPathRooted(dbPath) && dbPath?.StartsWith("http", StringComparison.OrdinalIgnoreCase) != true)
        {
            if (string.IsNullOrWhiteSpace(rootPath))
                throw new InvalidOperationException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_RelativeDBPathWithNoRoot);

            dbPath = UriUtility.CombinePaths(rootPath, dbPath);
        }
        var database = _classificationDatabaseService.GetDb(dbPath ?? throw new InvalidDataException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_DBNotSet));
        var systemTitle = XmlUtility.GetAttributeValue(databaseNode, _atNameSystemTitle);
        // Each step needs the previous result: the database gives a local file location, which
        // gives a workbook, which gives the system groups. Each asynchronous call is waited on
        // synchronously.
        var localPathLocation = _localCacheService.GetLocalPathLocationAsync(database).GetAwaiter().GetResult();
        var tempWorkbook = _excelFileService.ReadFile(localPathLocation).GetAwaiter().GetResult();
        var tempSourceRead = _systemGroupExtractor.GetSystemGroups(tempWorkbook).GetAwaiter().GetResult();
        // Any extraction error aborts the parse. The message carries the error count, and the
        // first error is the inner exception.
        if (tempSourceRead.Errors.Any()) 
            throw new InvalidDataException(string.Format(EquipmentDataResources.Error_ParsingSystemGroupsFailed, tempSourceRead.Errors.Count), tempSourceRead.Errors.First());

        // The stored title must equal a system's title exactly; the first match is used.
        var selectedSystem = tempSourceRead.Systems.FirstOrDefault(x => x.Title == systemTitle)
            ?? throw new InvalidDataException(string.Format(EquipmentDataResources.Error_SystemNotFound, systemTitle, dbPath));

        result.ClassificationDatabase = database;
        result.SelectedSystem = selectedSystem;

        //Sets other property settings
        var otherParameters = settingsDoc.GetElementsByTagName(_ndNameOtherParameters)[0] ?? throw new InvalidDataException("Other parameters node was not found");

        // Each child of OtherParameters becomes one ParameterSetting, added in document order.
        foreach (XmlNode parameterValue in otherParameters.ChildNodes.Cast<XmlNode>())
        {
            var settingParamId = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingId);
            // Same lookup as the subcategory parameter: an id missing from the shared parameter
            // file throws.
            var parameter = result.SharedParameterFile.Groups.SelectMany(x => x.Parameters).FirstOrDefault(x => x.Id.ToString() == settingParamId) 
                ?? throw new InvalidDataException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_ParameterSettingParameterNotFound);

            var newParameter = new ParameterSetting(parameter);

            // A missing instance attribute throws; unlike the default, key and description
            // attributes, it is not optional.
            var instanceString = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingInstance) ?? throw new InvalidDataException(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Error_InvalidInstanceValue);
            var instance = bool.Parse(instanceString);
            newParameter.Instance = instance;

            var defaultString = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingDefault);
            newParameter.DefaultValue = defaultString;

            var keyString = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingKey);
            newParameter.ClassificationKey = keyString;

            var descriptionString = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingDescription);
            newParameter.ClassificationDescription = descriptionString;

            // Same default as the subcategory use type: empty means String.
            var useType = XmlUtility.GetAttributeValue(parameterValue, _atNameUseType);
            if (string.IsNullOrEmpty(useType))
            {
                newParameter.CMValueUseType = ClassificationValueUseTypes.String;
            }
            else
            {
                newParameter.CMValueUseType = (ClassificationValueUseTypes)Enum.Parse(typeof(ClassificationValueUseTypes), useType);
            }

            var subcategoryValueString = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterSettingSubcategoryValue);
            newParameter.GroupingKey = subcategoryValueString;

            // If no group matches, RevitParameterGroup stays null. Saving this config again would
            // then throw at the group check in TranslateConfiguration unless a group is set first.
            var settingGrouping = _revitParameterGroupService.GetLatestId(XmlUtility.GetAttributeValue(parameterValue, _atNameGrouping));
            newParameter.RevitParameterGroup = groups.FirstOrDefault(x => x.Id == settingGrouping);

            var displayUnitEnum = XmlUtility.GetAttributeValue(parameterValue, _atNameParameterUnitEnum);
            // An empty unit leaves DisplayUnit unset. Otherwise a unit is built from the enum
            // value, with a display name formatted from a resource string around that value.
            if(!string.IsNullOrEmpty(displayUnitEnum))
                newParameter.DisplayUnit = new DisplayUnitData(displayUnitEnum, string.Format(JALRANIX.DALTATRO.Common.API.Localization.CommonResources.Default_NotDisplayUnit, displayUnitEnum));

            result.OtherParameters.Add(newParameter);
        }

        return result;
    }
}
