/*
 * Writes the COBie export checkbox state onto Revit instances and types inside one transaction.
 * SetCurrentElements picks the view-model categories mapped to the "COBie" and "COBie.Type" root
 * parameters. It sets instance parameters first and type parameters second, and both passes share
 * a running progress value that reaches 50 when all categories are done. Problems never stop the
 * run: category names lacking the parameter or a matching type, and parameter names with a
 * non-integer storage, are each collected once in the returned SetActiveResult.
 */
using System.ComponentModel;

using JALRANIX.DALTATRO.COBie.API.DataModel;
using JALRANIX.DALTATRO.COBie.API.Localization;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.COBie.Revit.API.Services.Implementation;

public class SetExportElementsService : ISetExportElementsService
{

    public SetExportElementsService(Document doc)
    {
        _doc = doc ?? throw new ArgumentNullException(nameof(doc));
    }

    /// <summary>
    /// Raised at the start of each category with the progress value accumulated before that
    /// category and a localized step message.
    /// </summary>
    public event ProgressChangedDelegate? ProgressChanged;

    public SetActiveResult SetCurrentElements(IdentifyVM vm, ParameterMap map)
    {
        var result = new SetActiveResult();
        // All parameter writes happen in this one transaction. If it cannot start, an exception is
        // thrown before anything is changed.
        using (var t = new Transaction(_doc, CobieResources.TransactionName_SetParameters))
        {
            if (t.Start() != TransactionStatus.Started)
            {
                throw new Exception(CobieResources.Warning_TransactionFailed);
            }

            // A missing mapping for a root name gives null, and null is replaced by an empty list
            // so both passes can still run.
            var instances = GetCatsByParameter(vm, "COBie", map) ?? new List<CategoryDataModify>();
            var types = GetCatsByParameter(vm, "COBie.Type", map) ?? new List<CategoryDataModify>();

            // The 50 points are split evenly over all categories. For example, 3 instance
            // categories and 2 type categories give a step of 10, so progress reaches 50. With no
            // categories the step is infinite, but no loop runs, so it is never added.
            double progressStep = 50.0 / (instances.Count + types.Count);
            double currentProgress = 0;

            SetInstanceParameters(vm, instances, map, result, ref currentProgress, progressStep);
            SetTypeParameters(types, map, result, ref currentProgress, progressStep);

            t.Commit();
        }
        return result;
    }

    private readonly Document _doc;

    /// <summary>
    /// The parameter name is resolved once from the "COBie" mapping and then looked up on every
    /// non-type element of each category.
    /// </summary>
    private void SetInstanceParameters(IdentifyVM vm, List<CategoryDataModify> categories, ParameterMap map, SetActiveResult result, ref double currentProgress, double progressStep)
    {
        string paramName = map.GetSingleParamName("COBie");
        foreach (var cat in categories)
        {
            ProgressChanged?.Invoke(currentProgress, string.Format(CobieResources.ProgressSteps_SettingInstances, cat.CategoryName));

            var instances = new FilteredElementCollector(_doc)
                .OfCategory(cat.BicId.GetBuiltInCategoryObject()!)
                .WhereElementIsNotElementType()
                .ToList();

            // With Ungroup set, every group holding a collected element is ungrouped and its
            // members stay in the list. Without it, grouped elements are dropped and left
            // unchanged. The null-conditional call skips ids that do not resolve to a Group.
            if (vm.Ungroup)
            {
                var groups = instances.Where(x => x.GroupId.GetIdNumericValue() != ElementId.InvalidElementId.GetIdNumericValue()).Select(x => x.GroupId).ToList();
                foreach (var groupId in groups)
                {
                    var group = _doc.GetElement(groupId) as Group;
                    group?.UngroupMembers();
                }
            }
            else
            {
                instances = instances.Where(x => x.GroupId.GetIdNumericValue() == ElementId.InvalidElementId.GetIdNumericValue()).ToList();
            }

            // Elements are handled per type id so that the matching TypeData is found once for
            // each group of instances.
            foreach (var g in instances.GroupBy(x => x.GetTypeId().GetIdNumericValue()))
            {
                TypeData? type;
                // Cable tray runs and conduit runs do not match by type id; all of their instances
                // use the category's first TypeData.
                if (cat.BicName == BuiltInCategory.OST_CableTrayRun.ToString() ||
                    cat.BicName == BuiltInCategory.OST_ConduitRun.ToString())
                {
                    type = cat.Types[0];
                }
                else
                {
                    type = cat.Types.FirstOrDefault(x => x.ElemID == g.Key);
                }

                if (type == null)
                {
                    // A missing type is recorded as a category error, except for curtain wall
                    // panels whose type id resolves to a WallType. Those are skipped without being
                    // recorded.
                    if (cat.BicName != BuiltInCategory.OST_CurtainWallPanels.ToString() ||
                        _doc.GetElement(RevitUtilities.CreateElementId(g.Key)) is not WallType) // skip this type of error for curtain panels of a wall type
                    {
                        if (!result.TypeErrors.Contains(cat.CategoryName))
                        {
                            result.TypeErrors.Add(cat.CategoryName);
                        }
                    }

                    continue;
                }

                foreach (var inst in g)
                {
                    var param = inst.LookupParameter(paramName);
                    if (param == null)
                    {
                        if (!result.CategoryErrors.Contains(cat.CategoryName))
                        {
                            result.CategoryErrors.Add(cat.CategoryName);
                        }

                        continue;
                    }

                    // The per-instance checkbox is found by element id in the type's instance
                    // list.
                    var instData = type.Instances.First(x => x.ElemID == inst.Id.GetIdNumericValue());
                    if (param.StorageType != StorageType.Integer)
                    {
                        if (!result.StorageTypeErrors.Contains(param.Definition.Name))
                        {
                            result.StorageTypeErrors.Add(param.Definition.Name);
                        }

                        continue;
                    }

                    if (!param.IsReadOnly)
                    {
                        // IsChecked != false maps true and null to 1 and only false to 0, so an
                        // unset checkbox counts as selected. Read-only parameters are left as they
                        // are without recording an error.
                        param.Set(instData.IsChecked != false ? 1 : 0);
                    }
                }
            }
            currentProgress += progressStep;
        }
    }

    /// <summary>
    /// Same rules as the instance pass, but over element types. The type's own TypeData is matched
    /// by element id, and there is no grouping or run-category special case.
    /// </summary>
    private void SetTypeParameters(List<CategoryDataModify> categories, ParameterMap map, SetActiveResult result, ref double currentProgress, double progressStep)
    {
        string paramName = map.GetSingleParamName("COBie.Type");
        foreach (var cat in categories)
        {
            ProgressChanged?.Invoke(currentProgress, string.Format(CobieResources.ProgressSteps_SettingTypes, cat.CategoryName));

            foreach (var eType in new FilteredElementCollector(_doc)
                                  .OfCategory(cat.BicId.GetBuiltInCategoryObject()!)
                                  .WhereElementIsElementType())
            {
                var param = eType.LookupParameter(paramName);
                if (param == null)
                {
                    if (!result.CategoryErrors.Contains(cat.CategoryName))
                    {
                        result.CategoryErrors.Add(cat.CategoryName);
                    }

                    continue;
                }

                var type = cat.Types.FirstOrDefault(x => x.ElemID == eType.Id.GetIdNumericValue());
                if (type == null)
                {
                    if (!result.TypeErrors.Contains(cat.CategoryName))
                    {
                        result.TypeErrors.Add(cat.CategoryName);
                    }

                    continue;
                }

                if (param.StorageType != StorageType.Integer)
                {
                    if (!result.StorageTypeErrors.Contains(param.Definition.Name))
                    {
                        result.StorageTypeErrors.Add(param.Definition.Name);
                    }

                    continue;
                }

                if (!param.IsReadOnly)
                {
                    param.Set(type.IsChecked != false ? 1 : 0);
                }
            }
            currentProgress += progressStep;
        }
    }

    /// <summary>
    /// Returns the view-model categories whose BicId appears in the BICategories of the first
    /// mapping with this root name. It returns null when no mapping has that name and throws when
    /// any argument is null.
    /// </summary>
    private List<CategoryDataModify>? GetCatsByParameter(IdentifyVM vm, [Localizable(false)] string rootParamName, ParameterMap map)
    {
        if (vm == null)
        {
            throw new ArgumentNullException(nameof(vm));
        }

        if (rootParamName == null)
        {
            throw new ArgumentNullException(nameof(rootParamName));
        }

        if (map == null)
        {
            throw new ArgumentNullException(nameof(map));
        }

        var pm = map.Mappings.FirstOrDefault(x => x.RootParameterName == rootParamName);
        if (pm != null)
        {
            return vm.Categories.Where(x => pm.BICategories.Contains(x.BicId)).ToList();
        }

        return null;
    }
}
