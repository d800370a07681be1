/*
 * Collects, for each Revit built-in category named by the mappings or returned as version-specific
 * for COBie, the element parameters that no mapping already covers. GetParameterData builds the
 * category list. For each category it calls ProcessDocumentParameters on the host document and on
 * each document from RevitUtilities.GetLinkedDocs, then scans the host once more. AddParameter
 * files each unmapped parameter into a Type or Instance list on one CategoryParameterData and
 * skips names already present. Categories that end with no parameters are dropped, and the result
 * is sorted by category name, with each list sorted by parameter name.
 */
using JALRANIX.DALTATRO.COBie.API;
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Services;
using DALTATRO.Common.RevitAPI;
using DALTATRO.Common.RevitAPI.Services.Implementation;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;

public class CategoryParameterDataService(Document doc, BuiltInCategoryService builtInCategoryService) : ICategoryParameterDataService
{
    private readonly Document _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    private readonly BuiltInCategoryService _builtInCategoryService = builtInCategoryService ?? throw new ArgumentNullException(nameof(builtInCategoryService));

    public List<CategoryParameterData> GetParameterData(IEnumerable<ParameterMapping> mappings)
    {
        List<CategoryParameterData> dataList = [];
        // Materialised once because the mappings are enumerated again for every category and for
        // every parameter checked in AddParameter.
        List<ParameterMapping> parameterMappings = mappings.ToList();
        // Here we make select the distinct sum of bip's from the mapping, and the supported version specific categories.
        // Subtracting the names that don't exist in COBie 2.4, as we don't care about them at the moment
        IEnumerable<BuiltInCategory> categories = parameterMappings.SelectMany(x => x.BICategories)
            .Concat(_builtInCategoryService.GetVersionSpecificCategories("COBie")).Distinct()
            .Select(x => x.GetBuiltInCategoryObject())
            // Exclude categories not supported in COBie 2.4
            .Except([BuiltInCategory.OST_HVAC_Zones]);

        foreach (var curCategory in categories)
        {
            // Reuses an entry already in dataList with the same numeric id. newItemCreated records
            // whether the entry still has to be added at the end of the loop body.
            CategoryParameterData? catParamData = dataList.FirstOrDefault(x => x.BicId == curCategory.GetBicNumericValue());
            bool newItemCreated = catParamData == null;

            if (catParamData == null)
            {
                catParamData = new CategoryParameterData(curCategory.GetBicNumericValue(), curCategory.ToString());
                // get_Item returns null when the document has no such category, and the continue
                // then leaves that category out of the result entirely.
                Category? tempCat = _doc.Settings.Categories.get_Item(curCategory);
                if (tempCat == null)
                    continue;

                // Subcategories are labelled with their parent, e.g. parent "Doors" and child
                // "Frame" give "Doors » Frame"; top-level categories use their own name.
                catParamData.CatName = tempCat.Parent == null
                    ? tempCat.Name
                    : tempCat.Parent.Name + " » " + tempCat.Name;
            }

            ProcessDocumentParameters(_doc, curCategory, catParamData, parameterMappings);
            var linkedDocs = RevitUtilities.GetLinkedDocs(_doc);
            foreach (Document ld in linkedDocs)
            {
                ProcessDocumentParameters(ld, curCategory, catParamData, parameterMappings);
            }

            // Repeats the host-document scan done by ProcessDocumentParameters; AddParameter skips
            // names already in a list, so nothing is recorded twice.
            List<ElementType> typeElements = new FilteredElementCollector(_doc).OfCategory(curCategory).WhereElementIsElementType().Cast<ElementType>().ToList();
            List<Element> instElements = new FilteredElementCollector(_doc).OfCategory(curCategory).WhereElementIsNotElementType().ToList();
            // GroupBy keeps ToDictionary from throwing on repeated type ids, e.g. three walls of
            // type 101 all give key 101, which maps to the first wall.
            var instanceToTypeMap = instElements.GroupBy(x => x.GetTypeId().GetIdNumericValue()).ToDictionary(x => x.Key, x => x.First());
            if (typeElements.Count == 0 && instElements.Count > 0)
            {
                if (instElements.Any())
                    AddParameter(catParamData, instElements[0], parameterMappings, true);
            }
            else
            {
                foreach (ElementType elementType in typeElements)
                {
                    AddParameter(catParamData, elementType, parameterMappings, false);
                    if (instanceToTypeMap.ContainsKey(elementType.Id.GetIdNumericValue()))
                        AddParameter(catParamData, instanceToTypeMap[elementType.Id.GetIdNumericValue()], parameterMappings, true);
                }
            }

            // The entry is added only if it is new and at least one of its lists holds a
            // parameter.
            if (catParamData.ParamLists.Any(x => x.Params.Count > 0) && newItemCreated)
                dataList.Add(catParamData);
        }

        // Ensure ObservableCollections are also sorted
        foreach (var catParamData in dataList)
        {
            foreach (var paramList in catParamData.ParamLists)
            {
                // Each list is replaced by a new collection sorted by ParamName.
                paramList.Params = paramList.Params.OrderBy(x => x.ParamName).ToObservableCollection();
            }
        }

        dataList = dataList.OrderBy(x => x.CatName).ToList();
        return dataList;
    }

    /// <summary>
    /// Reads one document: the parameters of every element type in the category, plus those of one
    /// sample instance of each type.
    /// </summary>
    private void ProcessDocumentParameters(Document doc, BuiltInCategory c, CategoryParameterData cpd, List<ParameterMapping> parameterMappings)
    {
        List<ElementType> typeElements = new FilteredElementCollector(doc).OfCategory(c).WhereElementIsElementType().Cast<ElementType>().ToList();
        List<Element> instElements = new FilteredElementCollector(doc).OfCategory(c).WhereElementIsNotElementType().ToList();
        var instanceToTypeMap = instElements.GroupBy(x => x.GetTypeId().GetIdNumericValue()).ToDictionary(x => x.Key, x => x.First());

        // For some categories we expect that the information will only ever be in instance parameter list, so
        // if we don't have any type elements, we add the first instance
        if (typeElements.Count == 0 && instElements.Count > 0)
        {
            if (instElements.Any())
                AddParameter(cpd, instElements[0], parameterMappings, true);
            return;
        }
        // Instances whose type id matches none of these element types are never read on this path.
        foreach (ElementType elementType in typeElements)
        {
            AddParameter(cpd, elementType, parameterMappings, false);
            if (instanceToTypeMap.ContainsKey(elementType.Id.GetIdNumericValue()))
                AddParameter(cpd, instanceToTypeMap[elementType.Id.GetIdNumericValue()], parameterMappings, true);
        }
    }

    /// <summary>
    /// Finds or creates the list for the requested kind (Type or Instance) and adds every parameter
    /// of the element that has storage, is not mapped and is not yet in that list.
    /// </summary>
    private void AddParameter(CategoryParameterData? cpd, Element element, List<ParameterMapping> parameterMappings, bool isInstance)
    {
        if (cpd == null)
            throw new ArgumentNullException(nameof(cpd));
        if (element == null)
            throw new ArgumentNullException(nameof(element));
        if (parameterMappings == null)
            throw new ArgumentNullException(nameof(parameterMappings));

        // Parameters with StorageType.None hold no value and are never offered.
        foreach (Parameter param in element.Parameters.Cast<Parameter>().Where(x => x.StorageType != StorageType.None))
        {
            string parameterName = param.Definition.Name;
            InternalDefinition? definition = param.Definition as InternalDefinition;
            // A parameter whose name equals any mapping's RootParameterName is already mapped and
            // is skipped.
            if (parameterMappings.FirstOrDefault(x => x.RootParameterName == parameterName) != null)
                continue;
            var targetType = isInstance ? ParameterTypes.Instance : ParameterTypes.Type;
            var paramList = cpd.ParamLists.FirstOrDefault(x => x.ParamType == targetType);
            if (paramList == null)
            {
                paramList = new ParamList(targetType);
                cpd.ParamLists.Add(paramList);
            }
            // Names are unique within a list; the first element that supplies a name wins.
            var existingParam = paramList.Params.FirstOrDefault(x => x.ParamName == parameterName);
            if (existingParam != null)
                continue;
            string type = param.Definition.GetDataType().TypeId;
            // When the definition is not an InternalDefinition, the stored id is the numeric value
            // of BuiltInParameter.INVALID.
            paramList.Params.Add(new ParameterData(parameterName, isInstance, type, (definition?.BuiltInParameter ?? BuiltInParameter.INVALID).GetBipNumericValue()));
        }
    }
}
