/*
 * Supplies the default contacts, settings and parameter map for a document. GetDefaultParameterMap
 * checks Project Information for any of four named parameters and picks one of two embedded XML
 * maps on that basis. It then deserializes the chosen map and tags it with the matching
 * ParameterSystems value. GetDefaultSettings builds a SettingManager from the current categories
 * and adds a copy of each template entry.
 */
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Services;
using JALRANIX.DALTATRO.COBie.API.Services.Implementation;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.DB;
using System.Xml;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;

public class DefaultSettingsService(Document doc, ICategoryDataService categoryDataService) : IDefaultSettingsService
{
    private readonly Document _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    private readonly ICategoryDataService _categoryDataService = categoryDataService ?? throw new ArgumentNullException(nameof(categoryDataService));

    public ContactDialogVM GetDefaultContacts() => new ContactDialogVM();

    public SettingManager GetDefaultSettings(IEnumerable<CategoryParameterData> attributeTemplate)
    {
        SettingManager defaultSettingManager = new SettingManager([.. _categoryDataService.GetCategories()]);
        // Adds Clone() results instead of the template entries themselves.
        defaultSettingManager.Attributes.AddRange(attributeTemplate.Select(x => x.Clone()));
        return defaultSettingManager;
    }

    public ParameterMap GetDefaultParameterMap()
    {
        bool usesToolkit = ProjectUsesToolkit(_doc);
        ParameterSystems parameterSystem = usesToolkit ? ParameterSystems.Toolkit : ParameterSystems.Extension;
        // The resource name is the namespace of SharedData followed by ".Resources." and the file
        // name.
        string xmlString = SharedData.GetXmlFromEmbeddedFile(usesToolkit ? typeof(SharedData).Namespace + ".Resources.ToolkitParameterMap.xml" : typeof(SharedData).Namespace + ".Resources.COBieParameterMap.xml");
        XmlDocument xDoc = new XmlDocument();
        xDoc.LoadXml(xmlString);
        // Throws InvalidDataException when deserialization yields null.
        ParameterMap parameterMap = new XmlSerializer(new BuiltInCategoryService(), new CategoryDataService(_doc)).DeSerializeParameterMap(xDoc) ?? throw new InvalidDataException("No parameter map was found in embedded default");
        // System comes from the same test that chose the file, so the map and its system always
        // agree.
        parameterMap.System = parameterSystem;
        return parameterMap;
    }
    /// <summary>
    /// Returns true if LookupParameter finds any of the four names on Project Information; it
    /// returns null for each name that is absent.
    /// </summary>
    private bool ProjectUsesToolkit(Document doc)
    {
        // check for uses of the toolkit parameters, if not present use the COBie parameters
        Element pi = doc.ProjectInformation;
        Autodesk.Revit.DB.Parameter siteNameParam = pi.LookupParameter("COBieSiteName");
        Autodesk.Revit.DB.Parameter facilityAreaMeasurementParam = pi.LookupParameter("COBieFacilityAreaMeasurement");
        Autodesk.Revit.DB.Parameter projectDescriptionParam = pi.LookupParameter("COBieProjectDescription");
        Autodesk.Revit.DB.Parameter siteDescriptionParam = pi.LookupParameter("COBieSiteDescription");
        return siteNameParam != null || facilityAreaMeasurementParam != null || projectDescriptionParam != null || siteDescriptionParam != null;
    }
}
