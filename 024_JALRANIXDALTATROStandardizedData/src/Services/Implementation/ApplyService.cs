using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Enums;
using JALRANIX.DALTATRO.StandardizedData.API.Localization;
using DALTATRO.Common.RevitAPI;

namespace JALRANIX.DALTATRO.StandardizedData.Revit.API.Services.Implementation
{
    /// <summary>
    /// Writes classification entries and combined asset-handover values into project or family
    /// documents, collecting per-element failures instead of stopping at the first one.
    /// </summary>
    public class ApplyService : IApplyService
    {
        private readonly ICobieDataService _cobieDataService;

        public ApplyService(ICobieDataService cobieDataService)
        {
            _cobieDataService = cobieDataService ?? throw new ArgumentNullException(nameof(cobieDataService));
        }

        /// <summary>
        ///     Sets a data entry of a system to the project.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="system">The system.</param>
        /// <param name="entry">The value entry.</param>
        /// <param name="blankOnly">A flag indicating whether the values shall only be set, if the currently assigned values are blank.</param>
        /// <param name="selectionIds">The selected elements.</param>
        /// <param name="setErrors">Output parameter. The list of errors occured.</param>
        /// <param name="noInstanceTypes"> Output parameter. A list of types, which have no corresponding type instances.</param>
        /// <exception cref="InvalidOperationException"> Family document instead of project document provided.</exception>
        public void SetProjectEntry(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, List<ElementId> selectionIds, out List<Exception> setErrors, out List<string> noInstanceTypes)
        {
            // Project writes rely on instances, types and project information, which a family
            // document does not offer in the same way.
            if (doc.IsFamilyDocument)
                throw new InvalidOperationException(CMResources.Error_InvalidDocumentType);

            // The out lists are created before any early return so callers always receive non-null
            // lists, even when nothing is written.
            setErrors = new List<Exception>();
            noInstanceTypes = new List<string>();

            var elementList = new List<Element>();

            switch (system.Function)
            {
                //Invalid
                case SystemFunctions.Contact:
                    setErrors.Add(new Exception(CMResources.Warning_InvalidAccess_Contacts));
                    return;

                //Invalid
                case SystemFunctions.Invalid:
                    setErrors.Add(new Exception(CMResources.Warning_InternalError));
                    return;

                //Facility
                case SystemFunctions.Facility:
                    elementList.Add(doc.ProjectInformation);
                    break;

                //Space
                case SystemFunctions.Space:
                    // Only spaces, rooms and zones are kept; other selected items, and ids that
                    // resolve to nothing, are dropped without error.
                    elementList = selectionIds
                        .Select(doc.GetElement)
                        .Where(x => x is SpatialElement || x is Zone)
                        .ToList();
                    break;

                //Default: Elements
                default:
                    // Null results from deleted or invalid ids are filtered out so the loop below
                    // never sees a null element.
                    elementList = selectionIds
                        .Select(doc.GetElement)
                        .Where(x => x != null && !(x is SpatialElement || x is Zone))
                        .ToList();
                    break;
            }

            //Set data to model
            foreach (var elem in elementList)
            {
                //Name
                if (!(elem is Zone || elem is SpatialElement) && system.NumberIsTypeName)
                {
                    // A selected type is renamed directly; for an instance its type is renamed,
                    // which affects every instance of that type.
                    var elemType = elem as ElementType ?? doc.GetElement(elem.GetTypeId());

                    if (elemType == null)
                        setErrors.Add(new Exception(CMResources.Warning_ElementTypeMissing));
                    else
                        try { elemType.Name = entry.Key; }
                        catch (Exception ex) { setErrors.Add(ex); }
                }
                else
                {
                    // Receives the display name of a selected type that has no placed instances,
                    // so it can be reported once per type.
                    var noInstancesType = (string)null;
                    try { SetElementParameter(doc, elem, system.ParameterNameNumber, entry.Key, blankOnly, out noInstancesType); }
                    catch (Exception ex) { setErrors.Add(ex); }

                    // Duplicates are skipped because several entries or selections can point to
                    // the same unused type.
                    if (!string.IsNullOrEmpty(noInstancesType) && !noInstanceTypes.Contains(noInstancesType))
                        noInstanceTypes.Add(noInstancesType);
                }

                //Description
                if (!(elem is Zone || elem is SpatialElement) && system.DescriptionIsTypeName)
                {
                    // If both the number and the description rename the type, this later rename
                    // wins and the type ends up with the description.
                    var elemType = elem as ElementType ?? doc.GetElement(elem.GetTypeId());

                    if (elemType == null)
                        setErrors.Add(new Exception(CMResources.Warning_ElementTypeMissing));
                    else
                        elemType.Name = entry.Description;
                }
                else
                {
                    var noInstancesType = (string)null;
                    try { SetElementParameter(doc, elem, system.ParameterNameDescription, entry.Description, blankOnly, out noInstancesType); }
                    catch (Exception ex) { setErrors.Add(ex); }

                    if (!string.IsNullOrEmpty(noInstancesType) && !noInstanceTypes.Contains(noInstancesType))
                        noInstanceTypes.Add(noInstancesType);
                }
            }
        }

        /// <summary>
        ///     Sets a data entry of a system to the family.
        /// </summary>
        /// <param name="doc">The document.</param>
        /// <param name="system">The system.</param>
        /// <param name="entry">The value entry.</param>
        /// <param name="blankOnly">A flag indicating whether the values shall only be set, if the currently assigned values are blank.</param>
        /// <param name="setErrors">Output parameter. The list of errors occured..</param>
        /// <exception cref="InvalidOperationException"> Project document instead of a family document provided.</exception>
        public void SetFamilyEntry(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, out List<Exception> setErrors)
        {
            // Family types and family parameters exist only through the family manager of a family
            // document.
            if (!doc.IsFamilyDocument)
                throw new InvalidOperationException(CMResources.Error_InvalidDocumentType);

            setErrors = new List<Exception>();

            if (system.Function != SystemFunctions.Element)
            {
                setErrors.Add(new Exception(string.Format(CMResources.Warning_IncorrectSystemTypeFamily, system.Function.GetDisplayFunction())));
                return;
            }

            // The rename is not wrapped in a try, so a failure here propagates to the caller
            // instead of going into setErrors.
            if (system.NumberIsTypeName)
                doc.FamilyManager.RenameCurrentType(entry.Key);
            else
            {
                try { SetFamilyData(doc, system.ParameterNameNumber, entry.Key, blankOnly); }
                catch (Exception ex) { setErrors.Add(ex); }
            }

            if (system.DescriptionIsTypeName)
                doc.FamilyManager.RenameCurrentType(entry.Description);
            else
            {
                try { SetFamilyData(doc, system.ParameterNameDescription, entry.Description, blankOnly); }
                catch (Exception ex) { setErrors.Add(ex); }
            }
        }

        /// <summary>
        ///     Set the data entry to COBieData in Project.
        /// </summary>
        /// <param name="doc">The current document</param>
        /// <param name="system">The system the entry belongs to</param>
        /// <param name="entry">The value entry that shall be set</param>
        /// <param name="blankOnly">true, if only blank values shall be set, otherwise false</param>
        /// <param name="selectionIds">The selected Element ids</param>
        /// <param name="setErrors">An output parameter indicating errors during assignment of the Cobie data</param>
        public void SetProjectCobie(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, List<ElementId> selectionIds, out List<Exception> setErrors)
        {
            // Unlike the project entry method, the error list is created before the document
            // check.
            setErrors = new List<Exception>();

            if (doc.IsFamilyDocument)
                throw new InvalidOperationException(CMResources.Error_InvalidDocumentType);

            var elementList = new List<Element>();

            switch (system.Function)
            {
                //Invalid
                case SystemFunctions.Contact:
                    setErrors.Add(new Exception(CMResources.Warning_InvalidAccess_Contacts));
                    return;

                //Invalid
                case SystemFunctions.Invalid:
                    setErrors.Add(new Exception(CMResources.Warning_InternalError));
                    return;

                //Facility
                case SystemFunctions.Facility:
                    elementList.Add(doc.ProjectInformation);
                    break;

                //Space
                case SystemFunctions.Space:
                    // Zones are not kept here, unlike SetProjectEntry, so selected zones receive
                    // no asset-handover value.
                    elementList = selectionIds
                        .Select(doc.GetElement)
                        .Where(x => x is SpatialElement)
                        .ToList();
                    break;

                //Default: Elements
                default:
                    elementList = selectionIds
                        .Select(doc.GetElement)
                        .Where(x => x != null && !(x is SpatialElement))
                        .ToList();
                    break;
            }

            //Get COBieParameterNames
            string cobieParNameElements = null;
            // Each name is looked up independently; a failed lookup leaves that name null and only
            // skips the matching element kind.
            string cobieParNameType = null;
            string cobieParNameSpaces = null;
            string cobieParNameProject = null;

            //Type
            try { cobieParNameElements = _cobieDataService.GetCobieParameterName(CobieParameterType.CobieType, doc); }
            catch (Exception ex) { if (setErrors.FirstOrDefault(x => x.ToString() == ex.ToString()) == null) setErrors.Add(ex); }
            // Errors are compared by their full text so the same failure is reported once, not
            // once per lookup.
            try { cobieParNameType = _cobieDataService.GetCobieParameterName(CobieParameterType.CobieTypeType, doc); }
            catch (Exception ex) { if (setErrors.FirstOrDefault(x => x.ToString() == ex.ToString()) == null) setErrors.Add(ex); }

            //Project
            try { cobieParNameProject = _cobieDataService.GetCobieParameterName(CobieParameterType.CobieProject, doc); }
            catch (Exception ex) { if (setErrors.FirstOrDefault(x => x.ToString() == ex.ToString()) == null) setErrors.Add(ex); }

            //Spaces
            try { cobieParNameSpaces = _cobieDataService.GetCobieParameterName(CobieParameterType.CobieSpaces, doc); }
            catch (Exception ex) { if (setErrors.FirstOrDefault(x => x.ToString() == ex.ToString()) == null) setErrors.Add(ex); }

            //Set data to model
            foreach (var elem in elementList)
            {
                //Type
                var parameterName = elem is MEPSystem || elem is MEPSystemType
                    ? cobieParNameType
                    : elem is SpatialElement
                        ? cobieParNameSpaces
                        : elem is ProjectInfo
                            ? cobieParNameProject
                            : cobieParNameElements;

                // A missing parameter name is not an error; elements of that kind are simply left
                // unchanged.
                if (!string.IsNullOrEmpty(parameterName))
                {
                    try
                    {
                        var noInstancesType = (string)null;
                        // The stored value combines code and description, for example key "21.10"
                        // and description "Walls" become "21.10 : Walls".
                        SetElementParameter(doc, elem, parameterName, entry.Key + " : " + entry.Description, blankOnly, out noInstancesType);
                    }
                    catch (Exception ex) { setErrors.Add(ex); }
                }
            }
        }

        /// <summary>
        ///     Set the data entry to COBieData in Family.
        /// </summary>
        /// <param name="doc">The current document</param>
        /// <param name="system">The system the entry belongs to</param>
        /// <param name="entry">The value entry that shall be set</param>
        /// <param name="blankOnly">true, if only blank values shall be set, otherwise false</param>
        /// <param name="setErrors">An output parameter indicating errors during assignment of the Cobie data</param>
        public void SetFamilyCobie(Document doc, ClassificationSystem system, ValueEntry entry, bool blankOnly, out List<Exception> setErrors)
        {
            setErrors = new List<Exception>();

            if (!doc.IsFamilyDocument)
                throw new InvalidOperationException(CMResources.Error_InvalidDocumentType);

            if (system.Function != SystemFunctions.Element)
            {
                setErrors.Add(new Exception(string.Format(CMResources.Warning_IncorrectSystemTypeFamily, system.Function.GetDisplayFunction())));
                return;
            }

            //Get Cobie Parameter
            string cobieParamNameFamily;
            try
            {
                cobieParamNameFamily = _cobieDataService.GetCobieParameterName(CobieParameterType.CobieType, doc);
                // An empty name means nothing to write, so the method returns without adding an
                // error.
                if (string.IsNullOrEmpty(cobieParamNameFamily)) return;
            }
            catch (Exception ex)
            {
                if (setErrors.FirstOrDefault(x => x.ToString() == ex.ToString()) == null)
                    setErrors.Add(ex);
                return;
            }

            //Set Data
            try { SetFamilyData(doc, cobieParamNameFamily, entry.Key + " : " + entry.Description, blankOnly); }
            catch (Exception ex) { setErrors.Add(ex); }
        }

        /// <summary>
        ///     Sets the element parameter.
        /// </summary>
        /// <param name="revDoc">The current document.</param>
        /// <param name="instance">The element instance.</param>
        /// <param name="paramName">The parameter name.</param>
        /// <param name="paramValue">The parameter value.</param>
        /// <param name="blankOnly">A flag indicating whether the values shall only be set, if the currently assigned values are blank.</param>
        /// <param name="noInstancesType">If the type does not have corresponding type instances, the type name will be set as message.</param>
        /// <exception cref="System.ArgumentNullException">
        /// revDoc - Revit document
        /// or
        /// instance - Revit instance element
        /// </exception>
        /// <exception cref="System.Exception">Writing to element failed.</exception>
        private void SetElementParameter(Document revDoc, Element instance, string paramName, string paramValue, bool blankOnly, out string noInstancesType)
        {
            // Set first so the out value is defined on every return path, including the early
            // returns below.
            noInstancesType = string.Empty;
            if (revDoc == null) throw new ArgumentNullException(nameof(revDoc));
            if (instance == null) throw new ArgumentNullException(nameof(instance));
            // An empty name counts as "not configured" and is skipped instead of reported as
            // missing.
            if (string.IsNullOrEmpty(paramName)) return;

            var elem = instance;

            //Look for parameter in element
            var p = elem.LookupParameter(paramName);
            // A parameter on the element itself takes precedence over one on its type or
            // instances.
            if (p != null)
            {
                SetParameter(p, paramValue, blankOnly);
                return;
            }

            //Check if parameter can be found in an element type below
            if (elem is ElementType)
            {
                //Get all element instances corresponding to the provided element type as there is nothing to set
                var elementList = new FilteredElementCollector(revDoc)
                    .WhereElementIsNotElementType()
                    .OfCategoryId(elem.Category.Id)
                    .Where(x => x.GetTypeId().GetIdNumericValue() == elem.Id.GetIdNumericValue())
                    .ToList();

                // A type-level lookup failed and there are no instances to fall back on, so the
                // type is reported as unused instead of raising an error.
                if (elementList.Count == 0)
                {
                    noInstancesType = SharedRevit.GetElementDisplayName(elem);
                    return;
                }

                //Set the data for all elements
                var paramFound = false;
                // Every instance of the type gets the value; the type is resolved only when at
                // least one instance has the parameter.
                elementList.ForEach(x =>
                {
                    p = x.LookupParameter(paramName);

                    if (p == null) return;

                    paramFound = true;

                    //Set the data
                    SetParameter(p, paramValue, blankOnly);
                });

                if (paramFound) return;
            }
            else
            {
                // For an instance, the value falls back to its type, which changes every instance
                // sharing that type.
                var elemType = revDoc.GetElement(elem.GetTypeId());
                if (elemType?.LookupParameter(paramName) != null)
                {
                    p = elemType.LookupParameter(paramName);

                    //Set the data
                    SetParameter(p, paramValue, blankOnly);
                    return;
                }
            }

            //Parameter was not found anywhere
            throw new Exception(string.Format(CMResources.Warning_ParameterNotFound, paramName, SharedRevit.GetElementDisplayName(elem), instance.Id.GetIdNumericValue()));
        }

        /// <summary>
        /// Missing family parameters throw so that the caller can record them in its error list.
        /// </summary>
        private void SetFamilyData(Document doc, string paramName, string val, bool blankOnly)
        {
            if (string.IsNullOrEmpty(paramName)) return;
            var p = doc.FamilyManager.get_Parameter(paramName);

            if (p == null)
                throw new Exception(string.Format(CMResources.Warning_ParameterNotInFamily, paramName));

            SetFamilyParameter(doc.FamilyManager, p, val, blankOnly);
        }


        /// <summary>
        ///     Sets the parameter.
        /// </summary>
        /// <param name="p">The parameter.</param>
        /// <param name="value">The value.</param>
        /// <param name="blankOnly">if set to <c>true</c>, the parameter will only be set if its value is currently empty.</param>
        /// <exception cref="System.ArgumentNullException">value - value is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">Invalid parameter type.</exception>
        /// <exception cref="System.InvalidCastException">
        ///     Value cannot be converted to int.
        ///     or
        ///     Value cannot be converted to double.
        /// </exception>
        private void SetParameter(Parameter p, string value, bool blankOnly)
        {
            // Keeping existing values applies only to text parameters; integer, number and yes/no
            // values are always overwritten.
            if (blankOnly && p.StorageType == StorageType.String && !string.IsNullOrWhiteSpace(p.AsString()))
                return;

            switch (p.StorageType)
            {

                case StorageType.Integer:
                    if (p.Definition.GetDataType().TypeId == SpecTypeId.Boolean.YesNo.TypeId)
                    {
                        p.Set(GetYesNoParameterValue(value ?? throw new ArgumentNullException(nameof(value))));
                        break;
                    }

                    // Parsing uses the current culture, so a decimal or integer format depends on
                    // the user's locale settings.
                    if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, out var intVal))
                        throw new InvalidCastException(CMResources.Error_Conversion_Integer);

                    p.Set(intVal);
                    break;

                case StorageType.Double:
                    // Numbers are passed as given in the API's internal units with no unit
                    // conversion.
                    if (string.IsNullOrWhiteSpace(value) || !double.TryParse(value, out var dblVal))
                        throw new InvalidCastException(CMResources.Error_Conversion_Double);

                    p.Set(dblVal);
                    break;

                case StorageType.String:
                    p.Set(value);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        ///     Sets the family parameter.
        /// </summary>
        /// <param name="familyManager">The family manager.</param>
        /// <param name="p">The p.</param>
        /// <param name="value">The value.</param>
        /// <param name="blankOnly">if set to <c>true</c> [blank only].</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentOutOfRangeException"></exception>
        /// <exception cref="System.InvalidCastException">
        ///     Value cannot be converted to int.
        ///     or
        ///     Value cannot be converted to double.
        /// </exception>
        private void SetFamilyParameter(FamilyManager familyManager, FamilyParameter p, string value, bool blankOnly)
        {
            // The current type is saved because values can be written only through the active
            // type, and it is restored afterward.
            var curType = familyManager.CurrentType;
            foreach (FamilyType type in familyManager.Types)
            {
                if (blankOnly && p.StorageType == StorageType.String && !string.IsNullOrWhiteSpace(type.AsString(p)))
                    continue;

                // The family type is switched first, so the following Set applies to this type
                // only.
                familyManager.CurrentType = type;

                switch (p.StorageType)
                {
                    case StorageType.Integer:
                        if (p.Definition.GetDataType().TypeId == SpecTypeId.Boolean.YesNo.TypeId)
                        {
                            familyManager.Set(p, GetYesNoParameterValue(value ?? throw new ArgumentNullException(nameof(value))));
                            break;
                        }

                        // A conversion failure exits before the restore below, leaving a different
                        // family type active.
                        if (string.IsNullOrWhiteSpace(value) || !int.TryParse(value, out var intVal))
                            throw new InvalidCastException(CMResources.Error_Conversion_Integer);

                        familyManager.Set(p, intVal);
                        break;

                    case StorageType.Double:
                        if (string.IsNullOrWhiteSpace(value) || !double.TryParse(value, out var dblVal))
                            throw new InvalidCastException(CMResources.Error_Conversion_Double);

                        familyManager.Set(p, dblVal);
                        break;

                    case StorageType.String:
                        familyManager.Set(p, value);
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            // Puts back the type the user had active before the loop.
            familyManager.CurrentType = curType;
        }

        private int GetYesNoParameterValue(string value)
        {
            // Matching ignores case and surrounding spaces, so " Yes " gives 1 and "FALSE" gives
            // 0.
            switch (value?.ToLower().Trim())
            {
                case "yes":
                case "true":
                case "1":
                    return 1;

                case "no":
                case "false":
                case "0":
                    return 0;

                default:
                    throw new InvalidCastException(CMResources.Error_Conversion_YesNo);
            }
        }
    }
}
