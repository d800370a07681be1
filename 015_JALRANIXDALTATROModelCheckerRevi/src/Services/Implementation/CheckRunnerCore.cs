/*
 * Runs model checks against a Revit document and writes their findings into each check's result
 * list. Custom checks gather elements through a pipeline. For each filter subgroup, category
 * filters and other mapped filters are first turned into native Revit element filters and the
 * document is queried with them. The list is then narrowed in memory by a fixed chain of steps:
 * name, in-place, parameter, reflection-based property, room/space, redundancy, duplicate-value
 * and host. Subgroup results are combined by their operators, groupings are merged by element id,
 * and the check's result condition decides what is reported. Prebuilt checks are handed to the
 * injected check services; failures in the in-memory steps are logged and stored as the check's
 * error message rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API.Services;
using Autodesk.Revit.DB;
using DALTATRO.Common.RevitAPI;
using Document = Autodesk.Revit.DB.Document;
using Categories = JALRANIX.DALTATRO.ModelChecker.API.Enums.Categories;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API.Services.Implementation
{
    /// <summary>
    /// Handles one check per call and holds only the document and services given at construction,
    /// so its results go into the Check object passed in.
    /// </summary>
    public class CheckRunnerCore : ICheckRunnerCore
    {
        private readonly Document _doc;
        private readonly IRevitFilterService _revitFilterService;
        private readonly IGeneralChecks _generalChecks;
        private readonly ILinkChecks _linkChecks;
        private readonly ISettingsChecks _settingsChecks;
        private readonly IViewsChecks _viewsChecks;
        private readonly IWorkShareChecks _workShareChecks;
        /// <summary>
        /// Module code passed with the log lines from the filter steps, so those lines can be
        /// traced to this class.
        /// </summary>
        private const string _modCode = "CRCore";

        /// <summary>
        /// Every dependency is required: a null argument throws at once, so later methods never
        /// test these fields.
        /// </summary>
        public CheckRunnerCore(Document doc, IRevitFilterService revitFilterService, IGeneralChecks generalChecks, ILinkChecks linkChecks, ISettingsChecks settingsChecks, IViewsChecks viewsChecks, IWorkShareChecks workShareChecks)
        {
            _doc = doc ?? throw new ArgumentNullException(nameof(doc));
            _revitFilterService = revitFilterService ?? throw new ArgumentNullException(nameof(revitFilterService));
            _generalChecks = generalChecks ?? throw new ArgumentNullException(nameof(generalChecks));
            _linkChecks = linkChecks ?? throw new ArgumentNullException(nameof(linkChecks));
            _settingsChecks = settingsChecks ?? throw new ArgumentNullException(nameof(settingsChecks));
            _viewsChecks = viewsChecks ?? throw new ArgumentNullException(nameof(viewsChecks));
            _workShareChecks = workShareChecks ?? throw new ArgumentNullException(nameof(workShareChecks));
        }

        /// <summary>
        /// Custom checks go through the element filter pipeline; every other check type goes to its
        /// prebuilt service method.
        /// </summary>
        public void RunCheck(Check ck)
        {
            if (ck.CheckType == CheckTypes.Custom) RunCustomCheck(ck);
            else RunPreBuiltCheck(ck);
        }

        /// <summary>
        /// Appends rows to ck.CheckResult.ListItems according to ck.ResultCondition, adding to
        /// whatever the list already holds.
        /// </summary>
        private void RunCustomCheck(Check ck)
        {
            if (ck == null) throw new ArgumentNullException(nameof(ck));

            // The list is already deduplicated by element id across filter groupings.
            var elems = GetElements(ck);

            switch (ck.ResultCondition)
            {
                // A failing "no elements" check is signalled by one blank row; when any element
                // matches, nothing is added.
                case ResultConditions.FailNoElements:
                    if (elems.Count == 0)
                    {
                        ck.CheckResult.ListItems.Add(new ElementDataRevit());
                    }
                    break;
                case ResultConditions.FailMatchingElements:
                    foreach (var e in elems)
                    {
                        ck.CheckResult.ListItems.Add(GetRevitElementData(e));
                    }
                    break;
                // Reports one summary row instead of the elements. It carries the match count, an
                // invalid id and AllowShow false, so it cannot be selected in the model; for
                // example 37 matches give one row with ItemsCount 37.
                case ResultConditions.CountOnly:
                    ck.CheckResult.ListItems.Add(new ElementDataRevit
                    {
                        Name = "Combined Items",
                        ID = ElementId.InvalidElementId.GetIdNumericValue(),
                        AllowShow = false,
                        ItemsCount = elems.Count
                    });
                    break;
                // Produces the same per-element rows as FailMatchingElements; counting is left to
                // whatever reads the list.
                case ResultConditions.CountAndList:
                    foreach (var e in elems)
                    {
                        ck.CheckResult.ListItems.Add(GetRevitElementData(e));
                    }
                    break;
                // An unlisted result condition throws before any row is added.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps each prebuilt check type to one method on the settings, general, link, views or
        /// workshare service, each of which reads and writes the same Check object.
        /// </summary>
        private void RunPreBuiltCheck(Check ck)
        {
            if (ck == null) throw new ArgumentNullException(nameof(ck));

            switch (ck.CheckType)
            {
                // Area and space schemes are handled by the settings service's AreaSchemes method.
                case CheckTypes.AreaSpaceSchemes:
                    _settingsChecks.AreaSchemes(ck);
                    break;
                case CheckTypes.DesignOptions:
                    _settingsChecks.DesignOptions(ck);
                    break;
                case CheckTypes.FileSize:
                    _generalChecks.FileSize(ck);
                    break;
                case CheckTypes.LineStyles:
                    _settingsChecks.LineStyles(ck);
                    break;
                case CheckTypes.ObjectStyles:
                    _settingsChecks.ObjectStyles(ck);
                    break;
                case CheckTypes.ProjectInformation:
                    _settingsChecks.ProjectInformation(ck);
                    break;
                case CheckTypes.RasterImages:
                    _linkChecks.RasterImages(ck);
                    break;
                // Unused elements are reported by the general service's Purge method.
                case CheckTypes.UnusedElements:
                    _generalChecks.Purge(ck);
                    break;
                case CheckTypes.ViewsNotOnSheets:
                    _viewsChecks.ViewsNotOnSheets(ck);
                    break;
                case CheckTypes.ViewsWithHiddenElements:
                    _viewsChecks.ViewsHiddenElements(ck);
                    break;
                // Volume computations are handled by the settings service's AreaComputation
                // method.
                case CheckTypes.VolumeComputations:
                    _settingsChecks.AreaComputation(ck);
                    break;
                case CheckTypes.WarningCount:
                    _generalChecks.Warnings(ck);
                    break;
                case CheckTypes.Worksets:
                    _workShareChecks.Worksets(ck);
                    break;
                case CheckTypes.WorksetPlacement:
                    _workShareChecks.WorksetPlacement(ck);
                    break;
                case CheckTypes.FileName:
                    _generalChecks.FileName(ck);
                    break;
                case CheckTypes.LinkedCad:
                    _linkChecks.LinkedCad(ck);
                    break;
                case CheckTypes.PinnedLinks:
                    _linkChecks.PinnedLinks(ck);
                    break;
                case CheckTypes.LinkMethod:
                    _linkChecks.LinkMethod(ck);
                    break;
                case CheckTypes.BrowserOrganization:
                    _settingsChecks.BrowserOrganization(ck);
                    break;
                case CheckTypes.PhaseElements:
                    _generalChecks.PhaseElements(ck);
                    break;
                case CheckTypes.Keynotes:
                    _generalChecks.Keynotes(ck);
                    break;
                case CheckTypes.Legends:
                    _viewsChecks.Legends(ck);
                    break;
                case CheckTypes.RevitVersion:
                    _generalChecks.RevitVersion(ck);
                    break;
                case CheckTypes.SharedParametersFile:
                    _generalChecks.SharedParametersFile(ck);
                    break;
                case CheckTypes.ProjectCoordinates:
                    _settingsChecks.ProjectCoordinates(ck);
                    break;
                case CheckTypes.ImportedSkp:
                    _linkChecks.ImportedSkp(ck);
                    break;
                case CheckTypes.TenLargestFamilies:
                    _generalChecks.TenLargestFamilies(ck);
                    break;
                // Custom cannot reach this point because RunCheck routes it elsewhere; any other
                // unmapped type throws.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Translates one filter into a native Revit ElementFilter chosen by the filter's category,
        /// or returns null for categories that are not expressed as native filters.
        /// </summary>
        private ElementFilter GetRevitFilter(Filter flt)
        {
            if (flt == null) throw new ArgumentNullException(nameof(flt));

            switch (flt.Category)
            {
                case Categories.Category:
                    return _revitFilterService.GetCategoryFilter(flt);
                case Categories.DesignOption:
                    return _revitFilterService.GetDesignOptionFilter(flt);
                case Categories.Family:
                    return _revitFilterService.GetFamilyFilter(flt);
                case Categories.TypeOrInstance:
                    return _revitFilterService.GetTypeOrInstanceFilter(flt);
                case Categories.Level:
                    return _revitFilterService.GetLevelFilter(flt);
                // These categories return null because GetElements applies them later, in memory,
                // to the collected list. A subgroup holding only such filters therefore starts
                // from an empty list.
                case Categories.Room:
                case Categories.Space:
                case Categories.Parameter:
                case Categories.APIType:
                case Categories.Redundancy:
                case Categories.Name:
                    return null;
                // Phase and PhaseCreated share one filter builder.
                case Categories.Phase:
                case Categories.PhaseCreated:
                    return _revitFilterService.GetPhaseFilter(flt);
                case Categories.PhaseStatus:
                    return _revitFilterService.GetPhaseStatusFilter(flt);
                case Categories.StructuralType:
                    return _revitFilterService.GetStructuralTypeFilter(flt);
                case Categories.Type:
                    return _revitFilterService.GetApiTypeFilter(flt);
                case Categories.View:
                    return _revitFilterService.GetViewFilter(flt);
                case Categories.Workset:
                    return _revitFilterService.GetWorksetFilter(flt);
                // Unknown categories, including the hosted ones handled later in memory, are
                // skipped as well.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Builds one category filter from all "each included" category filters of a subgroup. Each
        /// filter's Property is resolved to a built-in category. Filters that are not user-defined
        /// always contribute their category; user-defined ones contribute only when their Value is
        /// "True".
        /// </summary>
        private ElementFilter GetInclusionFilter(List<Filter> flts)
        {
            if (flts == null || flts.Count == 0) return null;

            var cats = new List<BuiltInCategory>();
            foreach (var f in flts)
            {
                var bic = UtilityRevit.GetBic(f.Property, _doc);
                // One unresolvable category aborts the whole inclusion filter: an error is stored
                // on the owning check and null is returned, so the subgroup continues with only
                // its other native filters.
                if (bic == BuiltInCategory.INVALID)
                {
                    f.Check.CheckResult.ErrorMessage = string.Format(MCResources.Warning_CategoryNotFoundFilter, f.Property);
                    return null; // Invalid BIC
                }
                if (!f.FieldIsUserDefined || f.Value == "True")
                    cats.Add(bic);
            }
            // Can occur when every filter is user-defined and none has the Value "True".
            if (cats.Count == 0)
            {
                // This should never happen, however, in case it does, the following error message will display
                flts[0].Check.CheckResult.ErrorMessage = MCResources.Warning_NoCategories;
                return null; // No categories
            }
            // One category yields an ElementCategoryFilter; several yield an
            // ElementMulticategoryFilter. The inverted flag depends on the first filter. For one
            // category it is set when that filter is not user-defined and its Value is "False".
            // For several it is set only when no filter is user-defined and the first Value is
            // "False". For example, user-defined filters with Values True, False and True give two
            // categories in a non-inverted multicategory filter.
            return cats.Count == 1 ? new ElementCategoryFilter(cats[0], !flts[0].FieldIsUserDefined && flts[0].Value == "False") : new ElementMulticategoryFilter(cats, (flts.FirstOrDefault(x => x.FieldIsUserDefined) == null && flts[0].Value == "False"));
        }

        /// <summary>
        /// Collects the matching elements for a custom check. Within a filter grouping, the first
        /// subgroup's list seeds the result and each later subgroup is combined with it by its
        /// operator; groupings are then unioned. For example, subgroups A {1,2,3}, B And {2,3,4}
        /// and C Not {3} give {2}, and a second grouping returning {5} makes the final list {2,5}.
        /// </summary>
        private List<Element> GetElements(Check ck)
        {
            if (ck == null) throw new ArgumentNullException(nameof(ck));

            var resultList = new List<Element>();

            foreach (var fg in ck.FilterGroupings)
            {
                var groupResult = new List<Element>();
                var setFirst = true;

                foreach (var sg in fg.SubGroups)
                {
                    // The native filters gathered here are ANDed in one collector query, so Revit
                    // narrows the set before the in-memory steps run.
                    var elementFilters = new List<ElementFilter>();

                    // Inclusion Filters
                    var inclusionFilters = sg.Filters.Where(x => x.Category == Categories.Category && x.Condition == Conditions.EachIncluded).ToList();
                    // Only category filters with the EachIncluded condition are merged here;
                    // category filters with other conditions go through GetRevitFilter with the
                    // rest.
                    var inclusionFilter = GetInclusionFilter(inclusionFilters);
                    if (inclusionFilter != null)
                    {
                        elementFilters.Add(inclusionFilter);
                    }

                    // Standard Filters
                    foreach (var flt in sg.Filters.Except(inclusionFilters))
                    {
                        var revitFilter = GetRevitFilter(flt);
                        if (revitFilter != null)
                        {
                            elementFilters.Add(revitFilter);
                        }
                    }
                    // The in-memory steps that follow each narrow revitTempResult in turn, so
                    // their order matters, and a step with no applicable filters leaves the list
                    // as it is. A failing step returns the list it held when it stopped and writes
                    // its message to the check; a later failure overwrites an earlier message.
                    // Filters with the Duplicated condition are kept out of the parameter and API
                    // steps and handled together in the duplicate step.
                    List<Element> revitTempResult;
                    // With no native filter there is no collector query and the subgroup starts
                    // empty, so the in-memory steps can only leave it empty.
                    if (elementFilters.Count == 0)
                    {
                        revitTempResult = new List<Element>();
                    }
                    else if (elementFilters.Count == 1)
                    {
                        // A single filter is passed directly; LogicalAndFilter is used only for
                        // two or more.
                        revitTempResult = new FilteredElementCollector(_doc).WherePasses(elementFilters[0]).ToList();
                    }
                    else
                    {
                        revitTempResult = new FilteredElementCollector(_doc).WherePasses(new LogicalAndFilter(elementFilters)).ToList();
                    }
                    // Type Filters
                    if (!ProcessTypeFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.Name)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeType);

                    // In-Place Family Filters
                    if (!ProcessInPlaceFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.Family && x.Property == "Is In Place")))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeInPlace);

                    // Parameter Filters
                    if (!ProcessParameterFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.Parameter && x.Condition != Conditions.Duplicated), out var exParamFilter))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeParameter) + "\\r\\n\\r\\n" + exParamFilter;

                    // API Filters
                    if (!ProcessAPIFilter(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.APIType && x.Condition != Conditions.Duplicated)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Label_ApiParameter);

                    // Spatial Element Filter
                    if (!ProcessSpatialElementFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.Room || x.Category == Categories.Space)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeSpace);

                    // Redundancy Filters
                    if (!ProcessRedundancyFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.Redundancy)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeRedundant);

                    // Duplicated Parameter Filters
                    if (!ProcessDuplicatedParameterFilters(ref revitTempResult, sg.Filters.Where(x => x.Condition == Conditions.Duplicated)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeParameterDuplication);

                    // Host Filters
                    if (!ProcessHostFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.HostedType)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeHost);

                    // Host Parameter Filters
                    if (!ProcessHostParameterFilters(ref revitTempResult, sg.Filters.Where(x => x.Category == Categories.HostedParameter)))
                        ck.CheckResult.ErrorMessage = string.Format(MCResources.Warning_FilterApplyFailed, MCResources.Warning_FilterTypeHostParameter);

                    // Append or replace result with this filter group's result
                    if (setFirst)
                    {
                        // The first subgroup's operator is never read; its list is taken as it is.
                        groupResult = revitTempResult;
                        setFirst = false;
                        continue;
                    }
                    // Only And (intersection) and Not (difference) change the running list, and
                    // both compare by element id; any other operator value leaves the list
                    // unchanged.
                    switch (sg.Operator)
                    {
                        case Operators.And:
                            groupResult = groupResult.Intersect(revitTempResult, new ElementComparerID()).ToList();
                            break;
                        case Operators.Not:
                            groupResult = groupResult.Except(revitTempResult, new ElementComparerID()).ToList();
                            break;
                    }
                }
                // Groupings are ORed: the union by id keeps each element once even when several
                // groupings return it.
                resultList = resultList.Union(groupResult, new ElementComparerID()).ToList();
            }
            return resultList;
        }

        /// <summary>
        /// Turns one element into a result row with its id, category name, family and type names,
        /// display name and a flag for whether it can be shown in the tree.
        /// </summary>
        private ElementDataRevit GetRevitElementData(Element e)
        {
            if (e == null) throw new ArgumentNullException(nameof(e));

            var showInTree = true;
            var res = new ElementDataRevit
            {
                ID = e.Id.GetIdNumericValue(),
                CategoryName = e.Category?.Name ?? string.Empty,
            };

            // Case order matters. Family and FamilySymbol are tested before ElementType because
            // FamilySymbol derives from ElementType, and FamilyInstance is tested before the
            // default type lookup.
            switch (e)
            {
                // Family Itself
                case Family _:
                    res.FamilyName = e.Name;
                    break;

                // Family Type 
                case FamilySymbol symbol:
                    res.FamilyName = symbol.Family.Name;
                    res.TypeName = e.Name;
                    break;

                // Family Instance
                case FamilyInstance instance:
                    res.FamilyName = instance.Symbol.Family.Name;
                    res.TypeName = instance.Symbol.Name;
                    break;

                // Element Itself
                case ElementType _:
                    res.TypeName = e.Name;
                    break;

                // Views
                case View viewObj:
                    // View templates are labelled "Template" in the family column and hidden from
                    // the tree with AllowShow false.
                    if (viewObj.IsTemplate)
                    {
                        res.FamilyName = "Template";
                        showInTree = false;
                    }
                    // The ViewType enum name is split at capital letters for display.
                    res.TypeName = viewObj.ViewType.ToString().ExpandByCapitals();
                    res.Name = viewObj.Name;
                    break;

                // Any other element takes its type name from the element returned for its type id.
                // A lookup failure is logged and leaves TypeName unset rather than dropping the
                // row.
                default:
                    try
                    {
                        var eType = e.Document.GetElement(e.GetTypeId());
                        if (eType != null)
                        {
                            res.TypeName = eType.Name;
                        }
                    }
                    catch (Exception ex)
                    {
                        SharedData.Log.AddLine($@"Exception trying to get element type: {ex}", true, nameof(GetRevitElementData));
                    }
                    break;
            }
            // Only the view case sets Name, so every other element takes the utility display name
            // here.
            if (string.IsNullOrEmpty(res.Name))
                res.Name = UtilityRevit.GetElementDisplayName(e);
            res.AllowShow = showInTree;
            return res;
        }

        /// <summary>
        /// Applies each parameter filter in turn, keeping elements for which CheckConditionMatch
        /// returns true, so several filters act as an AND. On the first exception it stores the
        /// exception in e, logs it and returns false, with elems holding the result of the filters
        /// applied so far. GetElements appends the exception text to the check's error message.
        /// </summary>
        private bool ProcessParameterFilters(ref List<Element> elems, IEnumerable<Filter> parameterFilters, out Exception e)
        {
            e = null;
            var paramFilters = parameterFilters.ToList();
            foreach (var f in paramFilters)
            {
                try
                {
                    SharedData.Log.AddLine($@"Processing {paramFilters.Count()} parameter filters on {elems.Count} elements.", _modCode, true);
                    elems = elems.Where(x => x.CheckConditionMatch(f, _doc, false)).ToList();
                    SharedData.Log.AddLine(@"Processing parameters complete", true, nameof(ProcessParameterFilters));
                }
                catch (Exception ex)
                {
                    e = ex;
                    SharedData.Log.AddLine($@"Exception applying parameter filters: {ex}", _modCode, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps only family instances. A filter whose Value is one of Constants.TrueValues,
        /// compared in lower case, keeps instances that have a host; any other Value keeps
        /// instances without one. Elements that are not family instances are dropped in both cases.
        /// </summary>
        private bool ProcessHostFilters(ref List<Element> elems, IEnumerable<Filter> hostFilters)
        {
            foreach (var f in hostFilters)
            {
                var defined = Constants.TrueValues.Any(x => x.ToLower() == f.Value.ToLower());
                try
                {
                    // The Value test is worked out once per filter, outside the per-element
                    // predicate.
                    elems = elems.Where(x => x is FamilyInstance fi && (!defined ? fi.Host == null : fi.Host != null)).ToList();
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying host filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Same per-filter AND as ProcessParameterFilters, but CheckConditionMatch is called with
        /// its last argument set to true and the exception is only logged.
        /// </summary>
        private bool ProcessHostParameterFilters(ref List<Element> elems, IEnumerable<Filter> hostParameterFilters)
        {
            foreach (var f in hostParameterFilters)
            {
                try
                {
                    elems = elems.Where(x => x.CheckConditionMatch(f, _doc, true)).ToList();
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying host parameter filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Filters by element name, matching either the element itself or its type. The working
        /// list is first widened with each element's type, so a name filter can hit type names, and
        /// once any filter runs those added types stay in the result. With no type filters, elems
        /// is left unchanged.
        /// </summary>
        private bool ProcessTypeFilters(ref List<Element> elems, IEnumerable<Filter> typeFilters)
        {
            // If the element itself is a type, add it to the list.
            var types = elems.Where(x => x is ElementType);
            // Then also add the elements corresponding types, while excluding duplicate types:
            var extraTypes = elems.Select(x => x.GetTypeId())
                .Where(x => x != ElementId.InvalidElementId)
                .GroupBy(x => x.GetIdNumericValue())
                .Select(x => x.First())
                .Select(_doc.GetElement)
                .Where(x => x != null);

            // Do actual filtering first check conditions then move on to specifics.

            var tempElems = elems.Concat(types).Concat(extraTypes).GroupBy(x => x.Id).Select(x => x.First()).ToList();
            // keptElems shrinks with each filter, while matching is always computed over the full
            // widened list, so the filters combine as an AND.
            var keptElems = tempElems;

            foreach (var f in typeFilters)
            {
                try
                {
                    IEnumerable<Element> matchingElems;
                    bool invertFilter;
                    // Equals and Contains honour CaseInsensitive using current-culture rules;
                    // Matches builds a regex from Value for each element, as written.
                    switch (f.Condition)
                    {
                        case Conditions.Equals:
                        case Conditions.NotEquals:
                            invertFilter = f.Condition == Conditions.NotEquals;
                            matchingElems = tempElems.Where(x => f.CaseInsensitive ? x.Name.Equals(f.Value, StringComparison.CurrentCultureIgnoreCase) : x.Name == f.Value);
                            break;
                        case Conditions.Contains:
                        case Conditions.NotContains:
                            invertFilter = f.Condition == Conditions.NotContains;
                            matchingElems = tempElems.Where(x => f.CaseInsensitive ? CultureInfo.CurrentUICulture.CompareInfo.IndexOf(x.Name, f.Value, CompareOptions.IgnoreCase) >= 0 : x.Name.Contains(f.Value));
                            break;
                        case Conditions.Matches:
                        case Conditions.NotMatches:
                            invertFilter = f.Condition == Conditions.NotMatches;
                            matchingElems = tempElems.Where(x => new Regex(f.Value).IsMatch(x.Name));
                            break;
                        // Any other condition throws, which is caught below and becomes a false
                        // return.
                        default: throw new ArgumentOutOfRangeException();
                    }
                    var matchingIds = matchingElems.Select(x => x.Id).ToList();
                    // An element stays when its own id or its type id is among the matches; an
                    // inverted condition keeps it only when neither is. For example, with a type
                    // named "Door A" and an instance of it, Equals "Door A" keeps both, while
                    // NotEquals "Door A" removes both.
                    elems = keptElems = keptElems.Where(x => invertFilter ? !matchingIds.Contains(x.Id) && !matchingIds.Contains(x.GetTypeId()) : matchingIds.Contains(x.Id) || matchingIds.Contains(x.GetTypeId()))
                        .ToList();
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying type filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds elements that duplicate each other by location or by type, then keeps them (Value
        /// "True") or removes them (Value "False"); any other Value leaves the list unchanged. Each
        /// filter works on the list left by the previous one.
        /// </summary>
        private bool ProcessRedundancyFilters(ref List<Element> elems, IEnumerable<Filter> redundancyFilters)
        {
            foreach (var flt in redundancyFilters)
            {
                try
                {
                    var result = new List<Element>();
                    if (flt.Property == "Location")
                    {
                        // Only location-hash groups with more than one member are candidates, and
                        // the hash key also selects how the group is compared.
                        foreach (var gr in elems.GroupBy(ElementComparerLocation.GetLocationHash).Where(x => x.Count() > 1))
                        {
                            var checkedList = new List<long>();
                            switch (gr.Key)
                            {
                                // Groups whose hash is "Skip" are never reported.
                                case "Skip":
                                    break;

                                // Curve-based candidates are split again by a key of category id,
                                // type id and curve length rounded to two decimals, so only
                                // same-category, same-type elements of equal length are compared.
                                // For example, category 10, type 20 and length 3.456 give the key
                                // "10203.46".
                                case "Curve Based":
                                    var elemComparer = new ElementComparerLocation();
                                    var curveBasedGroups = new Dictionary<string, List<Element>>();
                                    // Elements without a category are left out of the curve
                                    // comparison.
                                    foreach (var grElem in gr.Where(x => x.Category != null))
                                    {

                                        var lc = grElem.Location as LocationCurve;
                                        // A location that is not a curve uses length 0 in the key.
                                        var elemLen = lc != null ? Math.Round(lc.Curve.Length, 2) : 0;
                                        var key = $@"{grElem.Category?.Id.GetIdNumericValue()}{grElem.GetTypeId().GetIdNumericValue()}{elemLen}";
                                        if (curveBasedGroups.ContainsKey(key))
                                            curveBasedGroups[key].Add(grElem);
                                        else
                                            curveBasedGroups.Add(key, new List<Element>{ grElem});
                                    }
                                        
                                    
                                    foreach (var subGr in curveBasedGroups.Where(x => x.Value.Count > 1))
                                    {
                                        var groupChecked = new List<long>();

                                        // Each element is compared pairwise with the unchecked
                                        // members of its sub-group using
                                        // ElementComparerLocation.Equals. Both elements of every
                                        // equal pair are added, so an element can appear in the
                                        // result more than once.
                                        foreach (var el in subGr.Value.Where(x => !groupChecked.Contains(x.Id.GetIdNumericValue())))
                                        {
                                            groupChecked.Add(el.Id.GetIdNumericValue());
                                            foreach (var elCheck in subGr.Value.Where(x => x != el && !groupChecked.Contains(x.Id.GetIdNumericValue()) && elemComparer.Equals(el, x)))
                                            {
                                                result.Add(el);
                                                result.Add(elCheck);
                                            }
                                        }
                                    }
                                    break;

                                // For other hashes, every member outside the category with that
                                // fixed numeric id counts as a duplicate just for sharing the
                                // hash. Rooms and spaces are the exception: they must also pass
                                // CheckRoom against a room or space in the group.
                                default:
                                    checkedList = new List<long>();
                                    foreach (var e in gr.Where(x => x.Category.Id.GetIdNumericValue() != ((BuiltInCategory)(-2000127)).GetBicNumericValue()))
                                    {
                                        // Exclude Spaces and Rooms
                                        if (e is Autodesk.Revit.DB.Architecture.Room || e is Autodesk.Revit.DB.Mechanical.Space)
                                        {
                                            // Skip this element if already found to be a duplicate
                                            if (checkedList.Contains(e.Id.GetIdNumericValue()))
                                                continue;
                                            foreach (var grCheck in gr.Where(x => (x is Autodesk.Revit.DB.Architecture.Room || x is Autodesk.Revit.DB.Mechanical.Space) && ElementComparerLocation.CheckRoom(e, x)))
                                            {
                                                result.Add(e);
                                                result.Add(grCheck);
                                            }
                                            // Marks this room or space as done, so a repeated
                                            // visit of the same element is skipped.
                                            checkedList.Add(e.Id.GetIdNumericValue());
                                            continue;
                                        }
                                        result.Add(e);
                                    }
                                    break;
                            }
                        }
                    }
                    else if (flt.Property == "Type")
                    {
                        // For type redundancy, every element that shares a valid type id with at
                        // least one other element is reported; elements without a type are
                        // ignored.
                        foreach (var gr in elems.GroupBy(x => x.GetTypeId().GetIdNumericValue()).Where(x => x.Key != ElementId.InvalidElementId.GetIdNumericValue() && x.Count() > 1))
                        {
                            result.AddRange(gr);
                        }
                    }
                    if (flt.Value == "True")
                    {
                        elems = result;
                    }
                    else if (flt.Value == "False")
                    {
                        // Removal uses Except, so repeated entries in the result do no harm.
                        elems = elems.Except(result).ToList();
                    }
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying redundancy filters: {ex}", _modCode, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Identifies in-place families, their types and their instances. Value "True" keeps only
        /// these, "False" removes them, and any other Value leaves the list unchanged.
        /// </summary>
        private bool ProcessInPlaceFilters(ref List<Element> elems, IEnumerable<Filter> inPlaceFilters)
        {
            foreach (var flt in inPlaceFilters)
            {
                try
                {
                    var inPlaceElems = elems.Where(x =>
                    {
                        if (x is Family f && f.IsInPlace)
                            return true;
                        if (x is FamilySymbol fs && fs.Family.IsInPlace)
                            return true;
                        return x is FamilyInstance fi && fi.Symbol.Family.IsInPlace;
                    }).ToList();
                    if (flt.Value == "True")
                    {
                        elems = inPlaceElems;
                    }
                    else if (flt.Value == "False")
                    {
                        elems = elems.Except(inPlaceElems).ToList();
                    }
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying in place filters: {ex}", _modCode, true);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Filters by the room or space that a family instance reports, one filter at a time.
        /// Elements that are not family instances, or have no room or space, count as having none:
        /// they pass the negative conditions and fail the positive ones. Each filter replaces the
        /// list with its matches, so the filters combine as an AND.
        /// </summary>
        private bool ProcessSpatialElementFilters(ref List<Element> elems, IEnumerable<Filter> spatialFilters)
        {
            foreach (var flt in spatialFilters)
            {
                try
                {
                    var spatialTempResult = new List<Element>();

                    foreach (var e in elems)
                    {
                        SpatialElement spatialElement = null;
                        switch (flt.Category)
                        {
                            case Categories.Room:
                                spatialElement = (e as FamilyInstance)?.Room;
                                break;
                            case Categories.Space:
                                spatialElement = (e as FamilyInstance)?.Space;
                                break;
                        }
                        // Name and number filters
                        if (flt.Property == "Name" || flt.Property == "Number")
                        {
                            // Determine element string value to use.  Trim room number from room name to handle cases where token is set to include it
                            string elemVal = null;
                            if (spatialElement != null)
                            {
                                // The number is removed from the name before comparison; for
                                // example, name "Office 101" with number "101" gives "Office".
                                elemVal = flt.Property == "Name" ? spatialElement.Name.Replace(spatialElement.Number, string.Empty).Trim() : spatialElement.Number;
                            }
                            // Check the condition of this filter
                            switch (flt.Condition)
                            {
                                case Conditions.Equals:
                                    if (spatialElement != null && (flt.CaseInsensitive
                                            ? elemVal.Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase)
                                            : elemVal == flt.Value))
                                        spatialTempResult.Add(e);
                                    break;
                                case Conditions.NotEquals:
                                    if (spatialElement == null || (flt.CaseInsensitive
                                            ? !elemVal.Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase)
                                            : elemVal != flt.Value))
                                        spatialTempResult.Add(e);
                                    break;
                                case Conditions.Contains:
                                    if (spatialElement != null && (flt.CaseInsensitive
                                            ? CultureInfo.CurrentUICulture.CompareInfo.IndexOf(elemVal, flt.Value,
                                                  CompareOptions.IgnoreCase) >= 0
                                            : elemVal.Contains(flt.Value)))
                                        spatialTempResult.Add(e);
                                    break;
                                case Conditions.NotContains:
                                    if (spatialElement == null || (flt.CaseInsensitive
                                            ? CultureInfo.CurrentUICulture.CompareInfo.IndexOf(elemVal, flt.Value,
                                                  CompareOptions.IgnoreCase) < 0
                                            : !elemVal.Contains(flt.Value)))
                                        spatialTempResult.Add(e);
                                    break;
                                // IsDefined with Value "True" keeps elements whose room or space
                                // has a non-empty value; with "False" it keeps those with no room
                                // or space or with an empty value. IsNotDefined is the mirror of
                                // this.
                                case Conditions.IsDefined:
                                    if ((flt.Value == "True" && spatialElement != null && !string.IsNullOrEmpty(elemVal)) ||
                                        (flt.Value == "False" && (spatialElement == null || string.IsNullOrEmpty(elemVal))))
                                        spatialTempResult.Add(e);
                                    break;
                                case Conditions.IsNotDefined:
                                    if ((flt.Value == "True" && (spatialElement == null || string.IsNullOrEmpty(elemVal))) ||
                                        (flt.Value == "False" && spatialElement != null && !string.IsNullOrEmpty(elemVal)))
                                        spatialTempResult.Add(e);
                                    break;
                                // A missing room or space counts as a match only for NotMatches.
                                case Conditions.Matches:
                                case Conditions.NotMatches:
                                    var regexObj = new Regex(flt.Value);
                                    if (spatialElement == null ? flt.Condition == Conditions.NotMatches : (flt.Condition == Conditions.Matches ? regexObj.IsMatch(elemVal) : !regexObj.IsMatch(elemVal)))
                                    {
                                        spatialTempResult.Add(e);
                                    }
                                    break;
                            }
                            // Any condition not listed adds nothing, so the element is dropped.
                            continue;
                        }

                        // Is Defined filters
                        if (flt.Property == "Is Defined")
                        {
                            // "Is Defined" looks only at whether a room or space exists; Equals
                            // with Value "True" keeps elements that have one. Properties other
                            // than Name, Number and Is Defined keep no elements at all.
                            switch (flt.Condition)
                            {
                                case Conditions.Equals when (flt.Value == "True" && spatialElement != null) || (flt.Value == "False" && spatialElement == null):
                                    spatialTempResult.Add(e);
                                    break;
                                case Conditions.NotEquals:
                                    if ((flt.Value == "True" && spatialElement == null) || (flt.Value == "False" && spatialElement != null))
                                        spatialTempResult.Add(e);
                                    break;
                            }
                        }
                    }
                    elems = spatialTempResult;
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying spatial element filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Filters by a public .NET property of each element's runtime type, looked up by the name
        /// held in Property. The value comes from the property getter or, failing that, from a
        /// method named "get_" plus the name, converted with ToString. Each filter replaces the
        /// list with its matches.
        /// </summary>
        private bool ProcessAPIFilter(ref List<Element> elems, IEnumerable<Filter> apiFilters)
        {
            foreach (var flt in apiFilters)
            {
                try
                {
                    var APITempResult = new List<Element>();

                    foreach (var e in elems)
                    {
                        PropertyInfo prop = null;
                        // A NullReferenceException during the lookup is ignored. Any other lookup
                        // exception, such as an ambiguous match, is logged and ends the whole call
                        // with false, without applying this filter.
                        try { prop = e.GetType().GetProperty(flt.Property); } catch (NullReferenceException) { } catch (Exception ex) { SharedData.Log.AddLine($"Exception applying API Filter getting property info: {ex}", true, nameof(ProcessAPIFilter)); return false; }
                        var mProp = e.GetType().GetMethod("get_" + flt.Property);
                        object val = null;
                        if (prop != null && prop.CanRead && prop.GetMethod != null)
                        {
                            val = prop?.GetValue(e, null);
                        }
                        if (val == null && mProp != null)
                        {
                            val = mProp.Invoke(e, null).ToString();
                        }
                        switch (flt.Condition)
                        {
                            // Equals and NotEquals depend on the property existing: a missing
                            // property never counts as equal and always counts as not equal.
                            case Conditions.Equals:
                                if (prop != null && (flt.CaseInsensitive ? val.ToString().Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase) : val.ToString() == flt.Value))
                                {
                                    APITempResult.Add(e);
                                }
                                break;
                            case Conditions.NotEquals:
                                if (prop == null || (flt.CaseInsensitive ? !val.ToString().Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase) : val.ToString() != flt.Value))
                                {
                                    APITempResult.Add(e);
                                }
                                break;
                            // Ordered comparisons apply only when the value is a boxed double and
                            // Value parses as a number under invariant culture. For example,
                            // GreaterThan with Value "2.5" keeps elements whose value exceeds 2.5;
                            // everything else is dropped.
                            case Conditions.GreaterThan:
                            case Conditions.GreaterThanOrEqual:
                            case Conditions.LessThan:
                            case Conditions.LessThanOrEqual:
                                if (prop != null && val is double elemVal)
                                {
                                    if (double.TryParse(flt.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out var filterVal))
                                    {
                                        switch (flt.Condition)
                                        {
                                            case Conditions.GreaterThan:
                                                if (elemVal > filterVal)
                                                {
                                                    APITempResult.Add(e);
                                                }
                                                break;
                                            case Conditions.LessThan:
                                                if (elemVal < filterVal)
                                                {
                                                    APITempResult.Add(e);
                                                }
                                                break;
                                            case Conditions.GreaterThanOrEqual:
                                                if (elemVal >= filterVal)
                                                {
                                                    APITempResult.Add(e);
                                                }
                                                break;
                                            case Conditions.LessThanOrEqual:
                                                if (elemVal <= filterVal)
                                                {
                                                    APITempResult.Add(e);
                                                }
                                                break;
                                        }
                                    }
                                }
                                break;
                            case Conditions.Contains:
                                if (prop != null && val != null && (flt.CaseInsensitive ? CultureInfo.CurrentUICulture.CompareInfo.IndexOf(val.ToString(), flt.Value, CompareOptions.IgnoreCase) >= 0 : val.ToString().Contains(flt.Value)))
                                {
                                    APITempResult.Add(e);
                                }
                                break;
                            case Conditions.NotContains:
                                if (prop != null && (val == null || (flt.CaseInsensitive ? CultureInfo.CurrentUICulture.CompareInfo.IndexOf(val.ToString(), flt.Value, CompareOptions.IgnoreCase) < 0 : !val.ToString().Contains(flt.Value))))
                                {
                                    APITempResult.Add(e);
                                }
                                break;
                            // IsDefined and IsNotDefined test only whether the property exists,
                            // with Value compared to "True" or "False" ignoring case.
                            case Conditions.IsDefined when (prop != null && string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase) || prop == null && string.Equals(flt.Value, "False", StringComparison.CurrentCultureIgnoreCase)):
                                APITempResult.Add(e);
                                break;
                            case Conditions.IsNotDefined when (prop == null && string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase)) || (prop != null && string.Equals(flt.Value, "False", StringComparison.CurrentCultureIgnoreCase)):
                                APITempResult.Add(e);
                                break;
                            // IsNotNullOrEmpty "True" needs the property and a non-empty string
                            // form. "False" accepts any element whose value is null or empty,
                            // including one with no such property.
                            case Conditions.IsNotNullOrEmpty when prop != null && string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(val?.ToString()):
                            case Conditions.IsNotNullOrEmpty when string.Equals(flt.Value, "False", StringComparison.CurrentCultureIgnoreCase) && string.IsNullOrEmpty(val?.ToString()):
                                APITempResult.Add(e);
                                break;
                            case Conditions.Matches:
                            case Conditions.NotMatches:
                                // With a non-null value, an element is kept on a regex match only
                                // when the condition is Matches and the property exists. In every
                                // other case it is kept when the pattern does not match.
                                if (val != null && (prop != null && flt.Condition == Conditions.Matches ? Regex.IsMatch(val.ToString(), flt.Value) : !Regex.IsMatch(val.ToString(), flt.Value)))
                                {
                                    APITempResult.Add(e);
                                }
                                break;
                        }
                    }
                    elems = APITempResult;
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying API filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Finds elements whose value of the named parameter or API property is shared with at
        /// least one other element; empty values never count as duplicates. For example, three
        /// elements with values "A", "A" and "B" give a result holding the first two.
        /// </summary>
        private bool ProcessDuplicatedParameterFilters(ref List<Element> elems, IEnumerable<Filter> duplicationFilters)
        {
            foreach (var flt in duplicationFilters)
            {
                try
                {
                    var result = new List<Element>();
                    // Filters of any other category leave the result empty, so "True" empties the
                    // list and any other Value keeps it whole.
                    switch (flt.Category)
                    {
                        case Categories.Parameter:
                            foreach (var gr in elems.GroupBy(x => x.GetParamValue(flt.Property, true, false, _doc)).Where(x => !string.IsNullOrEmpty(x.Key) && x.Count() > 1))
                            {
                                result.AddRange(gr);
                            }
                            break;

                        case Categories.APIType:
                            foreach (var gr in elems.GroupBy(x => x.GetApiParameterValue(flt.Property)).Where(x => !string.IsNullOrEmpty(x.Key) && x.Count() > 1))
                            {
                                result.AddRange(gr);
                            }
                            break;
                    }

                    // Any Value other than "True" removes the duplicates, keeping the remaining
                    // elements in their original order.
                    elems = flt.Value == "True" ? result : elems.Except(result).ToList();
                }
                catch (Exception ex)
                {
                    SharedData.Log.AddLine($@"Exception applying duplicate parameter filters: {ex}", _modCode, true);
                    return false;
                }
            }

            return true;
        }
    }
}
