/*
 * Extension helpers for Revit elements. They evaluate a filter's condition against an element's
 * parameter, or against its host's parameter, and turn parameter values into strings. They also
 * build display names and map category names to built-in categories, and they find or open
 * documents. CheckConditionMatch resolves the parameter through GetParameter and reads it through
 * GetParamValue, which uses GetElementDisplayName for ElementId values. GetParameter searches the
 * element first, then its type, then, for a family symbol, its family. FindRevitDoc reports
 * through closeFile whether it opened the document, so the caller knows to close it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using static JALRANIX.DALTATRO.ModelChecker.API.Enums;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
    internal static class UtilityRevit
    {
        public const string XsNameConfigPath = "ConfigPath";
        public const string XsNameLastReport = "LastReport";
        public const string XsNameCheckData = "CheckData";

        /// <summary>
        /// Returns whether the element satisfies the filter. With hostParameter, the parameter is
        /// read from the host of a hosted FamilyInstance, and any other element yields false before
        /// any comparison. A missing parameter leaves p null and csParml empty.
        /// </summary>
        public static bool CheckConditionMatch(this Element e, Filter flt, Document doc, bool hostParameter = false)
        {
            if(e == null) { throw new ArgumentNullException("e"); }
            if(flt == null) { throw new ArgumentNullException("flt"); }
            if(doc == null) { throw new ArgumentNullException("doc"); }

            Parameter p;

            if(hostParameter)
            {
                if(e is FamilyInstance fi && fi.Host != null)
                { p = GetParameter(flt.Property, fi.Host); }
                else
                { return false; }
            }
            else
            { p = GetParameter(flt.Property, e); }
            

            // These lists let a Yes/No parameter stored as integer 1 or 0 match a filter written
            // as a localized Yes/No or True/False. For example, a stored 1 with the filter value
            // "yes" sets yn to true.
            var yesVariations = new List<string> { CommonResources.Label_Yes.ToLower(), MCResources.Label_True.ToLower(), "1" };
            var noVariations = new List<string> { CommonResources.Label_No.ToLower(), MCResources.Label_False.ToLower(), "0" };

            // Doubles come back as raw invariant-culture numbers so the double.Parse calls below
            // can read them, and ElementId values come back as the referenced element's display
            // name.
            string csParml = GetParamValue(p, true, false, doc);

            // check for Yes/No/1/0
            bool yn = ((csParml == "1" && yesVariations.Contains(flt.Value.ToLower()))
                || (csParml == "0" && noVariations.Contains(flt.Value.ToLower())));


            switch(flt.Condition)
            {
                case Conditions.Equals:
                    if(p != null)
                    {
                        // Both sides are rounded to five decimals and compared within 1e-05. For
                        // example, 2.000004 rounds to 2.0 and equals a filter value of "2". A
                        // double outside the tolerance falls through to the final false.
                        if(p.StorageType == StorageType.Double
                           && Math.Abs( Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) - Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5))  < 1e-05)
                        { return true; }
                        // Text, integer and id values match by exact or case-insensitive string
                        // equality, or by the Yes/No equivalence in yn.
                        if(p.StorageType != StorageType.Double)
                        {
                            //filter out multi entries
                            return (flt.CaseInsensitive ? csParml.Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase) : csParml == flt.Value) || yn;
                        }
                        return false;
                    }
                    return false;
                case Conditions.NotEquals:
                    if(p != null)
                    {
                        // Doubles differing by more than the tolerance are unequal. Doubles within
                        // it reach the next check and return false there, because the storage type
                        // is Double.
                        if(p.StorageType == StorageType.Double
                           && Math.Abs(Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) - Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5))  > 1e-05)
                        { return true; }
                        // filter out multi entries
                        if(p.StorageType == StorageType.Double || !flt.CaseInsensitive)
                        {
                            return p.StorageType != StorageType.Double && csParml != flt.Value && yn == false;
                        }
                        // Case-insensitive inequality for non-double values; a Yes/No equivalence
                        // still counts as equal.
                        return !csParml.Equals(flt.Value, StringComparison.CurrentCultureIgnoreCase) && yn == false;
                    }
                    return false;
                case Conditions.GreaterThan:
                    // Both strings must parse as invariant-culture numbers and are rounded to five
                    // decimals. The p != null check comes first, so a missing parameter returns
                    // false without parsing the empty string.
                    return p != null && Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) > Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5);
                case Conditions.LessThan:
                    return p != null && Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) < Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5);
                case Conditions.GreaterThanOrEqual:
                    return p != null && Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) >= Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5);
                case Conditions.LessThanOrEqual:
                    return p != null && Math.Round(double.Parse(csParml, CultureInfo.InvariantCulture), 5) <= Math.Round(double.Parse(flt.Value, CultureInfo.InvariantCulture), 5);
                // The case-insensitive search uses the current UI culture. A missing parameter
                // skips that branch and tests the empty string, which contains only an empty
                // filter value.
                case Conditions.Contains:
                    if(p != null && flt.CaseInsensitive)
                    {
                        return CultureInfo.CurrentUICulture.CompareInfo.IndexOf(csParml, flt.Value, CompareOptions.IgnoreCase) >= 0;
                    }
                    return csParml.Contains(flt.Value);
                // Mirrors Contains, so a missing parameter counts as not containing any non-empty
                // value.
                case Conditions.NotContains:
                    if(p != null && flt.CaseInsensitive)
                    {
                        return CultureInfo.CurrentUICulture.CompareInfo.IndexOf(csParml, flt.Value, CompareOptions.IgnoreCase) < 0;
                    }
                    return !csParml.Contains(flt.Value);
                // The filter value "True" or "False" chooses whether presence or absence of the
                // parameter matches. Any other value makes both defined-ness conditions return
                // false.
                case Conditions.IsDefined:
                    return (p != null && string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase))
                        || (p == null && string.Equals(flt.Value, "False", StringComparison.CurrentCultureIgnoreCase));
                case Conditions.IsNotDefined:
                    return (p == null && string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase))
                        || (p != null && string.Equals(flt.Value, "False", StringComparison.CurrentCultureIgnoreCase));
                // Reads the raw value without element-name lookup, so an ElementId parameter
                // holding an invalid id reads as empty. A filter value other than "True" returns
                // the opposite test.
                case Conditions.IsNotNullOrEmpty:
                    if(string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase))
                    { return p != null && p.HasValue && !string.IsNullOrEmpty(GetParamValue(p, false, false, doc)); }
                    return p == null || p.HasValue == false || string.IsNullOrEmpty(GetParamValue(p, false, false, doc));
                // The inverse of IsNotNullOrEmpty, with the same handling of the filter value.
                case Conditions.IsNullOrEmpty:
                    if(string.Equals(flt.Value, "True", StringComparison.CurrentCultureIgnoreCase))
                    { return p == null || p.HasValue == false || string.IsNullOrEmpty(GetParamValue(p, false, false, doc)); }
                    return p != null && p.HasValue && !string.IsNullOrEmpty(GetParamValue(p, false, false, doc));
                case Conditions.Matches:
                case Conditions.NotMatches:
                    // The pattern is the filter value itself and is compiled on every call.
                    var regex = new Regex(flt.Value);
                    if(flt.Condition == Conditions.Matches)
                    {
                        return p != null && regex.IsMatch(csParml);
                    }
                    // NotMatches tests csParml even when the parameter is missing. A missing
                    // parameter then counts as not matching unless the pattern matches the empty
                    // string.
                    return regex.IsMatch(csParml) == false;
                case Conditions.AreEqual:

                    // The filter value names a second parameter read from e itself, never the
                    // host. The two raw strings are compared, so ids compare as id strings and
                    // doubles as invariant numbers.
                    var checkP = GetParameter(flt.Value, e);
                    

                    return p != null && checkP != null && GetParamValue(p, false, false, doc) == GetParamValue(checkP, false, false, doc);
                case Conditions.AreUnequal:
                    var checkP2 = GetParameter(flt.Value, e);

                    return p != null && checkP2 != null && GetParamValue(p, false, false, doc) != GetParamValue(checkP2, false, false, doc);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Reads a public property of the element's runtime type by name through reflection. A
        /// lookup that throws, such as an ambiguous name, gives an empty string, while a missing
        /// property or a null value gives null, so callers can tell the cases apart.
        /// </summary>
        public static string GetApiParameterValue(this Element e, string apiProperty)
        {
            if(e == null) { throw new ArgumentNullException("e"); }
            if(apiProperty == null) { throw new ArgumentNullException("apiProperty"); }
            PropertyInfo pi;
            try
            {
                pi = e.GetType().GetProperty(apiProperty);
            }
            catch(NullReferenceException)
            {
                return String.Empty;
            }
            catch
            {
                return String.Empty;
            }
            if(pi == null) { return null; }
            // Null index arguments mean only non-indexed properties can be read here.
            var parml = pi.GetValue(e, null);
            if(parml == null) { return null; }
            return parml.ToString();
        }
        
        /// <summary>
        /// Accepts either a BuiltInCategory enum name or a category name from the document's
        /// category map. Any lookup failure, including an unknown name, yields
        /// BuiltInCategory.INVALID.
        /// </summary>
        public static BuiltInCategory GetBic(string filterValue, Document revDoc)
        {
            if(filterValue is null) { throw new ArgumentNullException("filterValue"); }
            if(revDoc == null) { throw new ArgumentNullException("revDoc"); }
            if(Enum.IsDefined(typeof(BuiltInCategory), filterValue))
            { return (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), filterValue); }
            try
            {
                var categoryId = revDoc.Settings.Categories[filterValue].Id;
                return categoryId.GetIdNumericValue().GetBuiltInCategoryObject();
            }
            catch
            {
                return BuiltInCategory.INVALID;
            }
        }

        /// <summary>
        /// A missing parameter and an empty value both return an empty string.
        /// </summary>
        public static string GetParamValue(this Element e, string paramName, bool getElemNameForIdParams, bool returnValueStringIfAvailable, Document doc = null)
        {
            if(e == null) { throw new ArgumentNullException("e"); }
            if(paramName == null) { throw new ArgumentNullException("paramName"); }
            var param = GetParameter(paramName, e);
            return param != null ? GetParamValue(param, getElemNameForIdParams, returnValueStringIfAvailable, doc) : string.Empty;
        }

        /// <summary>
        /// Converts a parameter to text by storage type. A null parameter, StorageType.None and
        /// unknown storage types give an empty string.
        /// </summary>
        public static string GetParamValue(Parameter p, bool getElemNameForIdParams, bool returnValueStringIfAvailable, Document doc = null)
        {
            if(p == null) { return string.Empty; }
            switch(p.StorageType)
            {
                case StorageType.Double:
                    // The formatted value string is used only when requested and non-empty;
                    // otherwise the internal double is printed in invariant culture.
                    if(returnValueStringIfAvailable && string.IsNullOrEmpty(p.AsValueString()) == false)
                    { return p.AsValueString(); }
                    return p.AsDouble().ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    if(getElemNameForIdParams)
                    {
                        // Resolving the referenced element needs a document, so a name request
                        // without one throws.
                        if(doc == null)
                        { throw new InvalidOperationException(MCResources.Warning_NoDocument); }
                        var elem = doc.GetElement(p.AsElementId());
                        return elem != null ? GetElementDisplayName(elem) : string.Empty;
                    }
                    // Without a name lookup, an invalid id reads as empty rather than as an id
                    // string.
                    return p.AsElementId() != ElementId.InvalidElementId ? p.AsElementId().GetIdStringValue() : string.Empty;

                case StorageType.Integer:
                    // Integers are formatted with the current culture.
                    return p.AsInteger().ToString();

                case StorageType.None:
                    return string.Empty;

                case StorageType.String:
                    return p.AsString() ?? string.Empty;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Maps the category's numeric id back to a BuiltInCategory and compares the two.
        /// </summary>
        public static bool CompareCategory(Category c, BuiltInCategory bic)
        {
            if(c == null) { throw new ArgumentNullException("c"); }
            return c.Id.GetIdNumericValue().GetBuiltInCategoryObject() == bic;
        }

        /// <summary>
        /// Builds "Category : [Type : ] Family : Symbol" or "Category : Name". For example, a door
        /// family symbol gives "Doors : Type : FamilyName : SymbolName". An instance shows its
        /// type's family and symbol when the type is a FamilySymbol, and the type's name otherwise.
        /// </summary>
        public static string GetElementDisplayName(this Element e)
        {
            if(e == null) { throw new ArgumentNullException("e"); }
            if(e.Category == null) { return e.Name; } // special case for subelements
            var sb = $"{e.Category.Name} : ";
            if(e is ElementType)
            { sb += $"{CommonResources.Label_Type} : "; }
            if(e is FamilySymbol fs)
            { sb += $"{fs.Family.Name} : {fs.Name}"; }
            else
            {
                // An element with no type, detected by the invalid type id, shows its own name.
                if(e.GetTypeId().GetIdNumericValue() == ElementId.InvalidElementId.GetIdNumericValue())
                { sb += e.Name; }
                else
                {
                    var t = e.Document.GetElement(e.GetTypeId());
                    sb += t is FamilySymbol fst ? $"{fst.Family.Name} : {fst.Name}" : t.Name;
                }
            }
            return sb;
        }

        public static string GetViewName(View view)
        {
            if(view == null) { throw new ArgumentNullException("view"); }
            // Non-3D views prefix the view type enum name passed through Utility.ExpandByCapitals,
            // while 3D views use the localized 3D label.
            return view.ViewType != ViewType.ThreeD ? $"{Utility.ExpandByCapitals(view.ViewType.ToString())} - {view.Name}" : $"{MCResources.Label_3DView} - {view.Name}";
        }

        /// <summary>
        /// Matches open documents by exact, case-sensitive PathName. closeFile is true only when
        /// the document is opened here, and the caller is then responsible for closing it.
        /// </summary>
        public static Document FindRevitDoc(Application revitApp, string filePath, out bool closeFile)
        {
            if(revitApp == null) { throw new ArgumentNullException("revitApp"); }
            if(filePath == null) { throw new ArgumentNullException("filePath"); }
            closeFile = false;
            foreach(Document doc in revitApp.Documents)
            {
                if(doc.PathName != filePath)
                { continue; }
                closeFile = false;
                return doc;
            }
            // if document is not already loaded in Revit, open it and remember to close it after we are done
            closeFile = true;
            return revitApp.OpenDocumentFile(filePath);
        }

        /// <summary>
        /// Resolves a parameter name as a BuiltInParameter enum name, or else through
        /// LookupParameter. On a miss it recurses into the element's type, and for a FamilySymbol
        /// into its Family, so an instance can reach its type's parameters. The name must be
        /// non-null, because Enum.IsDefined rejects null.
        /// </summary>
        private static Parameter GetParameter(string filterValue, Element e)
        {
            Parameter p;
            if(Enum.IsDefined(typeof(BuiltInParameter), filterValue))
            {
                // parse for BuiltIn
                p = e.get_Parameter((BuiltInParameter)Enum.Parse(typeof(BuiltInParameter), filterValue));
            }
            else
            {
                // iterate for matching, note, revit API can return multiple version of parameter - will return only the first (2017-06-28)
                p = e.LookupParameter(filterValue);
            }
            if(p != null) { return p; }
            // this is for old version Revit that didn't have GetElementType(), might be unnecessary (2017-06-28)
            var t = e.Document.GetElement(e.GetTypeId());
            if(t != null)
            { return GetParameter(filterValue, t); }
            // For family symbols, check the family itself
            return e is FamilySymbol ? GetParameter(filterValue, ((FamilySymbol)e).Family) : null;
        }
    }
}
