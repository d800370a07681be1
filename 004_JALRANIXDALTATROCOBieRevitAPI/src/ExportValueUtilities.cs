/*
 * Builds the text values an export writes for Revit elements and family types: names, IDs,
 * categories, system categories, descriptions and mapped parameter values. Each public method
 * reads a SettingManager to choose how to build the value, then hands off to private helpers.
 * Names come from a NamingConfiguration: GetFieldValue resolves each field and ConstructName joins
 * the results. Categories try up to four PriorityOptions in turn, each read from a built-in
 * parameter or from a pair of number and description parameters joined as "number : description".
 * Mapped values are looked up on an element and then up through its type elements. The class is
 * static, has no fields and keeps no state between calls.
 */
using JALRANIX.DALTATRO.COBie.API.DataModel;
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.COBie.API.Localization;
using JALRANIX.DALTATRO.Common.API.Localization;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using DALTATRO.Common.RevitAPI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace JALRANIX.DALTATRO.COBie.Revit.API
{

    public static class ExportValueUtilities
    {
        /// <summary>
        /// Picks a naming configuration by element kind and builds the name from it. Rooms and
        /// spaces are tested first, then types (a FamilySymbol also passes the ElementType test),
        /// then MEP systems. Every other element, family instances included, uses the component
        /// naming.
        /// </summary>
        public static string GetExportName(Element e, SettingManager stgs)
        {
            if (e is Room || e is Space)
            {
                return ConstructName(e, stgs.NamingSpaces, stgs);
            }
            if (e is FamilySymbol || e is ElementType)
            {
                return ConstructName(e, stgs.NamingType, stgs);
            }
            if (e is MEPSystem)
            {
                return ConstructName(e, stgs.NamingSystem, stgs);
            }
            return ConstructName(e, stgs.NamingComponent, stgs);
        }

        public static string GetExportSystemCategory(Element e, SettingManager stgs)
        {
            Parameter paramNum = null;
            Parameter paramDesc = null;
            // The options whose enum names start with CM read classification parameters from the
            // element's type, so an instance is swapped for its type element. An instance with no
            // type element gives an empty string. LeaveBlank does not match the prefix, and type
            // elements are used as they are.
            if (stgs.SystemCategoryOption.ToString().StartsWith("CM") && !(e is ElementType))
            {
                Element typeElement = e.Document.GetElement(e.GetTypeId());
                if (typeElement == null)
                {
                    return string.Empty;
                }
                e = typeElement;
            }

            // Any option other than the three CM cases leaves both parameters null, so control
            // falls through to the empty result at the end.
            switch (stgs.SystemCategoryOption)
            {
                case SystemCategoryOptions.LeaveBlank:
                    return string.Empty;
                case SystemCategoryOptions.CMUniFormat:
                    paramNum = e.LookupParameter("Classification.UniFormat.II.Number");
                    paramDesc = e.LookupParameter("Classification.UniFormat.II.Description");
                    break;
                case SystemCategoryOptions.CMUniclassSs:
                    paramNum = e.LookupParameter("Classification.Uniclass.Ss.Number");
                    paramDesc = e.LookupParameter("Classification.Uniclass.Ss.Description");
                    break;
                case SystemCategoryOptions.CMOmniClass21:
                    paramNum = e.LookupParameter("Classification.OmniClass.21.Number");
                    paramDesc = e.LookupParameter("Classification.OmniClass.21.Description");
                    break;
            }

            // Both parameters must exist. If either is missing, the result is empty even when the
            // other one holds text.
            if (paramNum != null && paramDesc != null)
            {
                try
                {
                    string num = paramNum.AsString();
                    string desc = paramDesc.AsString();
                    // Only two empty values give an empty string; otherwise the pair is joined and
                    // trimmed. Number "A1" with a null description gives "A1 :", and an empty
                    // number with description "Pipes" gives ": Pipes".
                    return string.IsNullOrEmpty(num) && string.IsNullOrEmpty(desc) ? string.Empty : $"{num} : {desc}".Trim();
                }
                catch (Exception exc)
                {
                    // A failure while reading either value is logged, and the method returns an
                    // empty string instead of throwing.
                    JALRANIX.DALTATRO.COBie.API.SharedData.Log.AddLine($"Exception getting category: {exc}", true, "GetExportSystemCategory");
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Tries the four configured priorities in order and keeps the first non-empty result. The
        /// NA option returns the resource text, so later priorities run only if that text is empty.
        /// An undefined option throws ArgumentOutOfRangeException from GetSettingValue.
        /// </summary>
        public static string GetExportCategory(Element e, SettingManager stgs)
        {
            string value = GetSettingValue(e, stgs.FirstPriority);
            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.SecondPriority);
            }

            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.ThirdPriority);
            }

            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.FourthPriority);
            }

            return value;
        }

        /// <summary>
        /// Finds a FamilySymbol for family instances and symbols, then builds the description from
        /// the type's description parameter or as FamilyName_TypeName. The FamilySymbol test must
        /// stay ahead of the ElementType test, because a FamilySymbol is also an ElementType. Other
        /// type elements use Category_Name. Any other element gives an empty string when type
        /// properties are requested, and Category_Name otherwise.
        /// </summary>
        public static string GetExportDescription(Element e, SettingManager stgs)
        {
            FamilySymbol symbol;
            if (e is FamilyInstance inst)
            {
                // An instance's description always comes from its type, never from the instance
                // itself.
                symbol = (FamilySymbol)e.Document.GetElement(inst.GetTypeId());
            }
            else if (e is FamilySymbol fs)
            {
                symbol = fs;
            }
            else if (e is ElementType)
            {
                if (stgs.UseDescFromTypeProps)
                {
                    return e.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION)?.AsString();
                }
                else
                {
                    // A null category still leaves the underscore, so a type named "Basic" with no
                    // category gives "_Basic".
                    return $"{e.Category?.Name}_{e.Name}";
                }
            }
            else
            {
                if (stgs.UseDescFromTypeProps)
                {
                    return string.Empty;
                }
                else
                {
                    return $"{e.Category?.Name}_{e.Name}";
                }
            }

            // For family "Door" and type "D1", this returns "Door_D1".
            if (!stgs.UseDescFromTypeProps)
            {
                return $"{symbol.Family.Name}_{symbol.Name}";
            }
            else
            {
                return symbol.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION)?.AsString();
            }
        }

        public static string GetExportParameterValue(Element e, [Localizable(false)] string rootParameterName, ParameterMap docParameterMap, SettingManager settings, ref List<string> errorParams, string defaultOverride = "", bool overrideZero = true, bool overrideNegative = false)
        {
            // A null element returns defaultOverride at once, before the mapping is even looked
            // up.
            if (e == null)
            {
                return defaultOverride;
            }

            // The root name must match exactly, and only the first mapping with that name is used.
            // When no mapping has that name, the method throws an exception carrying the resource
            // warning text.
            ParameterMapping finalMapping = docParameterMap.Mappings.FirstOrDefault(x => x.RootParameterName == rootParameterName);
            if (finalMapping == null)
            {
                throw new Exception(string.Format(CobieResources.Warning_NoParameterMappingFound, rootParameterName));
            }

            string value = string.Empty;
            // Fields are concatenated in order. Plain-text fields are copied as they stand, and
            // parameter fields are resolved on the element or its type chain. A parameter field
            // "Mark" holding "12" followed by the text field "-A" gives "12-A".
            foreach (ParameterMappingField field in finalMapping.Fields)
            {
                if (field.IsPlainText)
                {
                    value += field.Text;
                }
                else
                {
                    Parameter parameter = FindBestParameter(e, field.Text);
                    if (parameter == null)
                    {
                        // Each missing parameter name is added once to the caller's errorParams
                        // and adds nothing to the value, so the result can be partial rather than
                        // failing.
                        if (!errorParams.Contains(field.Text))
                        {
                            errorParams.Add(field.Text);
                        }
                    }
                    else
                    {
                        string pval = UtilityRevit.GetParamValue(settings, parameter, overrideZero, overrideNegative, defaultOverride, ref errorParams);
                        // A non-empty defaultOverride replaces empty or "0" results after
                        // formatting. With an empty defaultOverride this replacement is skipped.
                        if (!string.IsNullOrEmpty(defaultOverride))
                        {
                            if (string.IsNullOrEmpty(pval) || pval == "0")
                            {
                                pval = defaultOverride;
                            }
                        }
                        value += pval;
                    }
                }
            }

            return value;
        }

        /// <summary>
        /// Uses the same four-priority fallback as the Element overload, but reads the values from
        /// the family document's FamilyManager for the given FamilyType.
        /// </summary>
        public static string GetExportCategory(FamilyType e, SettingManager stgs, Document famDoc)
        {
            string value = GetSettingValue(e, stgs.FirstPriority, famDoc);
            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.SecondPriority, famDoc);
            }

            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.ThirdPriority, famDoc);
            }

            if (string.IsNullOrEmpty(value))
            {
                value = GetSettingValue(e, stgs.FourthPriority, famDoc);
            }

            return value;
        }

        /// <summary>
        /// Chooses the ID source from the settings: the element's UniqueId, its element id as text,
        /// or a mapped value. Type elements and instances use different root names for the mapped
        /// value. An unknown style returns an empty string.
        /// </summary>
        public static string GetExportID(Element e, ref List<string> errorParams, ParameterMap docParameterMap, SettingManager settings)
        {
            switch (settings.IDType)
            {
                case IDStyle.GlobalId:
                    return e.UniqueId;
                case IDStyle.RevitId:
                    return e.Id.GetIdStringValue();
                case IDStyle.Mapped:
                    // Passing an empty defaultOverride skips the replacement of empty or "0"
                    // values inside GetExportParameterValue.
                    return GetExportParameterValue(e, e is ElementType ? "COBie.Type.ExternalIdentifier" : "COBie.ExternalIdentifier", docParameterMap, settings, ref errorParams, string.Empty);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Walks from the element to its type element, and on from there while GetTypeId resolves
        /// to an element. It returns the first parameter whose raw value is non-empty. If no match
        /// has a value, it returns the match found last along the chain, because each match
        /// overwrites the stored one, or null if the name matched nowhere. An instance with an
        /// empty Mark whose type has Mark "T1" gets the type's parameter.
        /// </summary>
        private static Parameter FindBestParameter(Element e, string parameterName)
        {
            Element currentElement = e;
            Parameter firstFoundParameter = null;

            while (true)
            {
                Parameter nextParameter = currentElement.LookupParameter(parameterName);
                if (nextParameter != null)
                {
                    firstFoundParameter = nextParameter;
                }
                // Raw values decide what counts as set. A double 0 gives "0" and stops the walk,
                // while an invalid element id gives null and the walk goes on.
                if (nextParameter != null && !string.IsNullOrEmpty(GetParameterRawValue(nextParameter)))
                {
                    return nextParameter;
                }

                // The document always comes from the starting element. The loop ends when the
                // current element's type id resolves to no element.
                Element parentElement = e.Document.GetElement(currentElement.GetTypeId());
                if (parentElement == null)
                {
                    return firstFoundParameter;
                }

                currentElement = parentElement;
            }
        }

        /// <summary>
        /// Does the same walk as FindBestParameter, but matches the parameter name
        /// case-insensitively through FindParameterCaseInsensitive, and is public.
        /// </summary>
        public static Parameter FindBestParameterCaseInsensitive(Element e, string parameterName)
        {
            Element currentElement = e;
            Parameter firstFoundParameter = null;

            while (true)
            {
                Parameter nextParameter = FindParameterCaseInsensitive(currentElement, parameterName);
                if (nextParameter != null)
                {
                    firstFoundParameter = nextParameter;
                }
                if (nextParameter != null && !string.IsNullOrEmpty(GetParameterRawValue(nextParameter)))
                {
                    return nextParameter;
                }

                Element parentElement = e.Document.GetElement(currentElement.GetTypeId());
                if (parentElement == null)
                {
                    return firstFoundParameter;
                }

                currentElement = parentElement;
            }
        }

        /// <summary>
        /// Scans every parameter and returns the first whose definition name equals the given name
        /// under invariant case-insensitive comparison, or null. When several names differ only in
        /// case, the iteration order of Parameters decides which one is returned.
        /// </summary>
        private static Parameter FindParameterCaseInsensitive(Element e, string parameterName)
        {
            foreach (Parameter parameter in e.Parameters.OfType<Parameter>())
            {
                if (string.Equals(parameter.Definition.Name, parameterName, StringComparison.InvariantCultureIgnoreCase))
                {
                    return parameter;
                }
            }

            return null;
        }

        /// <summary>
        /// Gives a culture-independent string that is used only to test whether a parameter holds a
        /// value, never as output. Doubles use the invariant culture, so 1.5 is always "1.5". Other
        /// storage types give an empty string, which counts as unset.
        /// </summary>
        private static string GetParameterRawValue(Parameter p)
        {
            switch (p.StorageType)
            {
                case StorageType.String:
                    return p.AsString();
                case StorageType.Double:
                    return p.AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    ElementId id = p.AsElementId();
                    return id == ElementId.InvalidElementId ? null : id.GetIdStringValue();
                case StorageType.Integer:
                    return p.AsInteger().ToString();
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Joins the non-empty values of each configured field, adding the separator after each one
        /// when UseSeparator is set, then strips one trailing separator. With fields giving "L1",
        /// "" and "Door" and separator "-", the loop builds "L1-Door-" and the result is "L1-Door".
        /// Empty fields are skipped, so they never produce doubled separators.
        /// </summary>
        private static string ConstructName(Element e, NamingConfiguration cfg, SettingManager settings)
        {
            string name = string.Empty;
            foreach (NamingFieldData field in cfg.Fields)
            {
                string fieldValue = GetFieldValue(field, e, settings);
                if (!string.IsNullOrEmpty(fieldValue))
                {
                    name += cfg.UseSeparator ? fieldValue + cfg.Separator : fieldValue;
                }
            }

            // Checking Separator first keeps EndsWith and Substring from running with a null or
            // empty separator.
            if (cfg.UseSeparator && !string.IsNullOrEmpty(cfg.Separator) && name.EndsWith(cfg.Separator))
            {
                name = name.Substring(0, name.Length - cfg.Separator.Length);
            }

            return name;
        }

        /// <summary>
        /// Turns one priority option into a category string. Assembly code and keynote come from
        /// built-in parameters, the classification options come from parameter pairs through
        /// GetCmValue, and OmniClass gets reformatted. Cases that break fall through to the param
        /// check at the end, and an undefined option throws ArgumentOutOfRangeException.
        /// </summary>
        private static string GetSettingValue(Element e, PriorityOptions opt)
        {
            Parameter param = null;
            switch (opt)
            {
                case PriorityOptions.AssemblyCode_Uniformat:
                    param = e.get_Parameter(BuiltInParameter.UNIFORMAT_CODE);
                    break;
                case PriorityOptions.StandardizedDataMasterformat:
                    return GetCmValue(e, "Classification.MasterFormat.Number", "Classification.MasterFormat.Description");
                case PriorityOptions.StandardizedDataOC21:
                    return GetCmValue(e, "Classification.OmniClass.21.Number", "Classification.OmniClass.21.Description");
                case PriorityOptions.StandardizedDataOC22:
                    return GetCmValue(e, "Classification.OmniClass.22.Number", "Classification.OmniClass.22.Description");
                case PriorityOptions.StandardizedDataOC23:
                    return GetCmValue(e, "Classification.OmniClass.23.Number", "Classification.OmniClass.23.Description");
                case PriorityOptions.StandardizedDataUniformat:
                    return GetCmValue(e, "Classification.UniFormat.II.Number", "Classification.UniFormat.II.Description");
                case PriorityOptions.Keynote:
                    param = e.get_Parameter(BuiltInParameter.KEYNOTE_PARAM);
                    break;
                case PriorityOptions.NA:
                    return CobieResources.DefaultText_NA;
                case PriorityOptions.OmniClass:
                    {
                        Parameter number = e.get_Parameter(BuiltInParameter.OMNICLASS_CODE);
                        Parameter title = e.get_Parameter(BuiltInParameter.OMNICLASS_DESCRIPTION);
                        if (number != null && title != null)
                        {
                            try
                            {
                                string num = number.AsString();
                                string descr = title.AsString();
                                // An empty OmniClass number gives an empty result even when the
                                // description has text, unlike GetCmValue.
                                if (string.IsNullOrEmpty(num))
                                {
                                    return string.Empty;
                                }

                                // The first dot becomes a hyphen and the later dots become spaces.
                                // Number "12.34.56" builds "12-34 56 ", which is trimmed, and with
                                // title "Doors" the result is "12-34 56 : Doors".
                                string[] split = num.Split('.');
                                string v = string.Empty;
                                for (int i = 0; i < split.Length; i++)
                                {
                                    v += split[i] + (i == 0 ? "-" : " ");
                                }

                                v = v.Trim();
                                return v + " : " + descr;
                            }
                            catch
                            {
                                // A read failure breaks out with param still null, so the method
                                // returns an empty string.
                                break;
                            }
                        }
                        break;
                    }
                case PriorityOptions.UniclassPr:
                    return GetCmValue(e, "Classification.Uniclass.Pr.Number", "Classification.Uniclass.Pr.Description");
                case PriorityOptions.UniclassEf:
                    return GetCmValue(e, "Classification.Uniclass.EF.Number", "Classification.Uniclass.EF.Description");
                default:
                    throw new ArgumentOutOfRangeException(nameof(opt), opt, null);
            }

            // Only the assembly code and keynote cases reach this point with param set. The
            // OmniClass case arrives here with it null.
            if (param != null)
            {
                return param.AsString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads a number and description pair of named parameters from the element itself, not
        /// from its type. It joins them as "number : description" and trims the result. A missing
        /// parameter, two empty values or any exception gives an empty string.
        /// </summary>
        private static string GetCmValue(Element e, string numberParam, string descriptionParam)
        {
            Parameter num = e.LookupParameter(numberParam);
            Parameter descr = e.LookupParameter(descriptionParam);
            if (num != null && descr != null)
            {
                try
                {
                    string cval = num.AsString();
                    string cdescr = descr.AsString();
                    if (string.IsNullOrEmpty(cval) && string.IsNullOrEmpty(cdescr))
                    {
                        return string.Empty;
                    }

                    return $"{cval} : {cdescr}".Trim();
                }
                catch
                {
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Works like the Element version for a family document: it looks up the pair in the
        /// FamilyManager and reads the values stored for the given FamilyType. The joining and
        /// empty-result rules are the same.
        /// </summary>
        private static string GetCmValue(FamilyType e, string numberParam, string descriptionParam, Document famDoc)
        {
            FamilyParameter num = famDoc.FamilyManager.get_Parameter(numberParam);
            FamilyParameter descr = famDoc.FamilyManager.get_Parameter(descriptionParam);
            if (num != null && descr != null)
            {
                try
                {
                    string cval = e.AsString(num);
                    string cdescr = e.AsString(descr);
                    if (string.IsNullOrEmpty(cval) && string.IsNullOrEmpty(cdescr))
                    {
                        return string.Empty;
                    }

                    return $"{cval} : {cdescr}".Trim();
                }
                catch
                {
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves one naming field for an element. Fields that do not apply to the element's
        /// kind, or whose source is missing, return an empty string so that ConstructName drops
        /// them.
        /// </summary>
        private static string GetFieldValue(NamingFieldData field, Element e, SettingManager settings)
        {
            switch (field.FieldValue)
            {
                // This case returns the element id as text, while the ElementUniqueID case below
                // returns the UniqueId string.
                case NameFields.UniqueID:
                    return e.Id.GetIdStringValue();
                // Order matters here. Symbols and instances use their family's name and a Family
                // uses its own name. Other types use their FamilyName, or the category name when
                // that is empty. Any other element is resolved through its type element.
                case NameFields.FamilySymbolFamily:
                    if (e is FamilySymbol symbol)
                    {
                        return symbol.Family.Name;
                    }
                    if (e is FamilyInstance inst1)
                    {
                        return inst1.Symbol.Family.Name;
                    }
                    if (e is Family fam)
                    {
                        return fam.Name;
                    }
                    if (e is ElementType type)
                    {
                        if (!string.IsNullOrEmpty(type.FamilyName))
                        {
                            return type.FamilyName;
                        }
                        return type.Category?.Name;
                    }
                    ElementType type1 = e.Document.GetElement(e.GetTypeId()) as ElementType;
                    if (type1 == null)
                    {
                        return string.Empty;
                    }

                    if (!string.IsNullOrEmpty(type1.FamilyName))
                    {
                        return type1.FamilyName;
                    }
                    return type1.Category?.Name;
                case NameFields.ElementUniqueID:
                    return e.UniqueId;
                case NameFields.Level:
                    // GetLevel tries several sources. Elements with no level from any of them get
                    // an empty string here.
                    Level lvl = GetLevel(e);
                    if (lvl == null)
                    {
                        return string.Empty;
                    }

                    return lvl.Name;
                case NameFields.Text:
                    return field.FieldText;
                case NameFields.SpaceDescription:
                    // This field reads the built-in mark parameter of the element.
                    Parameter descParam = e.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
                    if (descParam == null)
                    {
                        return string.Empty;
                    }

                    return descParam.AsString();
                case NameFields.SpaceName:
                    if (!(e is Room) && !(e is Space))
                    {
                        return string.Empty;
                    }
                    SpatialElement roomSpace = (SpatialElement)e;
                    // Every occurrence of the number is removed from the name, and the rest is
                    // trimmed. Name "Office 101" with number "101" gives "Office".
                    if (!string.IsNullOrEmpty(roomSpace.Name))
                    {
                        if (!string.IsNullOrEmpty(roomSpace.Number))
                        {
                            return roomSpace.Name.Replace(roomSpace.Number, string.Empty).Trim();
                        }
                        return roomSpace.Name;
                    }
                    return string.Empty;

                case NameFields.SpaceNumber:
                    if (!(e is Room) && !(e is Space))
                    {
                        return string.Empty;
                    }
                    return ((SpatialElement)e).Number;

                case NameFields.CategoryName:
                    if (e.Category != null)
                    {
                        return e.Category.Name;
                    }
                    return string.Empty;

                case NameFields.SystemClassification:
                    if (!(e is MEPSystem))
                    {
                        return string.Empty;
                    }

                    return e.get_Parameter(BuiltInParameter.RBS_SYSTEM_CLASSIFICATION_PARAM).AsString();
                case NameFields.SystemName:
                    if (!(e is MEPSystem))
                    {
                        return string.Empty;
                    }

                    return e.Name;
                case NameFields.SystemType:
                    // The system's type element must be an MEPSystemType; any other type gives an
                    // empty string.
                    if (!(e is MEPSystem sys1))
                    {
                        return string.Empty;
                    }

                    MEPSystemType mType = e.Document.GetElement(sys1.GetTypeId()) as MEPSystemType;
                    if (mType == null)
                    {
                        return string.Empty;
                    }
                    return mType.Name;

                case NameFields.TypeName:

                    // Types return their own name, family instances their symbol's name, and other
                    // elements the name of their type element, if one exists.
                    if (e is FamilySymbol || e is ElementType)
                    {
                        return e.Name;
                    }

                    if (e is FamilyInstance inst2)
                    {
                        return inst2.Symbol.Name;
                    }

                    Element typeElement = e.Document.GetElement(e.GetTypeId());
                    if (typeElement == null)
                    {
                        return string.Empty;
                    }

                    return typeElement.Name;

                case NameFields.TypeDescription:
                    Parameter descr = e.get_Parameter(BuiltInParameter.ALL_MODEL_DESCRIPTION);
                    if (descr == null)
                    {
                        return string.Empty;
                    }

                    return descr.AsString();

                // The assembly code is read from the type: directly for type elements, from the
                // symbol for family instances, and from the resolved type element otherwise.
                case NameFields.TypeClassification:

                    if (e is FamilySymbol || e is ElementType)
                    {
                        Parameter paramSys = e.get_Parameter(BuiltInParameter.UNIFORMAT_CODE);
                        if (paramSys == null)
                        {
                            return string.Empty;
                        }

                        return paramSys.AsString();
                    }

                    if (e is FamilyInstance inst3)
                    {
                        return inst3.Symbol.get_Parameter(BuiltInParameter.UNIFORMAT_CODE).AsString();
                    }

                    Element typeness = e.Document.GetElement(e.GetTypeId());
                    Parameter typeParam = typeness?.get_Parameter(BuiltInParameter.UNIFORMAT_CODE);
                    if (typeParam != null)
                    {
                        return typeParam.AsString();
                    }

                    return string.Empty;
                case NameFields.ByParameter:
                    // The parameter is looked for on the element first and then on its type, one
                    // level up only. An empty value on the element does not trigger the type
                    // lookup; only a missing parameter does.
                    Parameter byParam = e.LookupParameter(field.FieldText);
                    if (byParam == null)
                    {
                        byParam = e.Document.GetElement(e.GetTypeId())?.LookupParameter(field.FieldText);
                    }
                    if (byParam == null)
                    {
                        return string.Empty;
                    }

                    // A local list takes any errors from GetParamValue, so naming problems never
                    // reach the caller's error list. The zero and negative overrides are both off.
                    List<string> checkParams = new List<string>();
                    return UtilityRevit.GetParamValue(settings, byParam, false, false, string.Empty, ref checkParams);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Tries level sources in a fixed order and returns the first that gives a result. The
        /// order is the element's LevelId, then a level name parsed from the family level
        /// parameter, then the base, top, schedule-only, MEP start and wall base level parameters.
        /// It returns null when none of them applies.
        /// </summary>
        private static Level GetLevel(Element e)
        {
            // A valid LevelId is returned directly. If that element is not a Level, the result is
            // null and the later sources are not tried.
            if (e.LevelId != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(e.LevelId) as Level;
            }

            Parameter para = e.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM);
            if (!string.IsNullOrEmpty(para?.AsString()))
            {
                // The parameter text starts with the CommonResources level label followed by " :
                // ". That prefix is removed, and the rest is matched exactly against the names of
                // all levels in the document. With no match, the search moves on to the next
                // source.
                string lvlName = para.AsString().Replace($"{CommonResources.Label_Level} : ", string.Empty).Trim();
                Level foundLevel = Enumerable.Cast<Level>(new FilteredElementCollector(e.Document).OfClass(typeof(Level))).FirstOrDefault(
                    x => x != null && x.Name == lvlName);
                if (foundLevel != null)
                {
                    return foundLevel;
                }
            }

            para = e.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
            if (para != null && para.AsElementId() != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(para.AsElementId()) as Level;
            }

            para = e.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
            if (para != null && para.AsElementId() != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(para.AsElementId()) as Level;
            }

            para = e.get_Parameter(BuiltInParameter.INSTANCE_SCHEDULE_ONLY_LEVEL_PARAM);
            if (para != null && para.AsElementId() != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(para.AsElementId()) as Level;
            }

            para = e.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM);
            if (para != null && para.AsElementId() != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(para.AsElementId()) as Level;
            }

            para = e.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
            if (para != null && para.AsElementId() != ElementId.InvalidElementId)
            {
                return e.Document.GetElement(para.AsElementId()) as Level;
            }

            return null;
        }

        /// <summary>
        /// Works like GetSettingValue for a family document: same options and formatting, but
        /// parameters come from the FamilyManager and values are read for the given FamilyType. A
        /// parameter that the family lacks leaves param null, which gives an empty string.
        /// </summary>
        private static string GetSettingValue(FamilyType e, PriorityOptions opt, Document famDoc)
        {
            FamilyParameter param = null;
            switch (opt)
            {
                case PriorityOptions.AssemblyCode_Uniformat:
                    param = famDoc.FamilyManager.get_Parameter(BuiltInParameter.UNIFORMAT_CODE);
                    break;
                case PriorityOptions.StandardizedDataMasterformat:
                    return GetCmValue(e, "Classification.MasterFormat.Number", "Classification.MasterFormat.Description", famDoc);
                case PriorityOptions.StandardizedDataOC21:
                    return GetCmValue(e, "Classification.OmniClass.21.Number", "Classification.OmniClass.21.Description", famDoc);
                case PriorityOptions.StandardizedDataOC22:
                    return GetCmValue(e, "Classification.OmniClass.22.Number", "Classification.OmniClass.22.Description", famDoc);
                case PriorityOptions.StandardizedDataOC23:
                    return GetCmValue(e, "Classification.OmniClass.23.Number", "Classification.OmniClass.23.Description", famDoc);
                case PriorityOptions.StandardizedDataUniformat:
                    return GetCmValue(e, "Classification.UniFormat.II.Number", "Classification.UniFormat.II.Description", famDoc);
                case PriorityOptions.Keynote:
                    param = famDoc.FamilyManager.get_Parameter(BuiltInParameter.KEYNOTE_PARAM);
                    break;
                case PriorityOptions.NA:
                    return CobieResources.DefaultText_NA;
                case PriorityOptions.OmniClass:
                    {
                        FamilyParameter number = famDoc.FamilyManager.get_Parameter(BuiltInParameter.OMNICLASS_CODE);
                        FamilyParameter title = famDoc.FamilyManager.get_Parameter(BuiltInParameter.OMNICLASS_DESCRIPTION);
                        if (number != null && title != null)
                        {
                            try
                            {
                                string num = e.AsString(number);
                                string descr = e.AsString(title);
                                if (string.IsNullOrEmpty(num))
                                {
                                    return string.Empty;
                                }

                                // This uses the same reformatting as the Element overload: the
                                // first dot becomes a hyphen and the later dots become spaces
                                // before the title is appended.
                                string[] split = num.Split('.');
                                string v = string.Empty;
                                for (int i = 0; i < split.Length; i++)
                                {
                                    v += split[i] + (i == 0 ? "-" : " ");
                                }

                                v = v.Trim();
                                return v + " : " + descr;
                            }
                            catch
                            {
                                break;
                            }
                        }
                        break;
                    }
                case PriorityOptions.UniclassPr:
                    return GetCmValue(e, "Classification.Uniclass.Pr.Number", "Classification.Uniclass.Pr.Description", famDoc);
                case PriorityOptions.UniclassEf:
                    return GetCmValue(e, "Classification.Uniclass.EF.Number", "Classification.Uniclass.EF.Description", famDoc);
                default:
                    throw new ArgumentOutOfRangeException(nameof(opt), opt, null);
            }

            // Only the assembly code and keynote cases arrive here with a parameter. Its value is
            // read as the string stored for this FamilyType.
            if (param != null)
            {
                return e.AsString(param);
            }

            return string.Empty;
        }
    }
}
