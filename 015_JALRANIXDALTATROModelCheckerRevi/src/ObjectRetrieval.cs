using System;
using System.Collections.Generic;
using System.Linq;
using DALTATRO.Common.RevitAPI;
using Autodesk.Revit.DB;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using Autodesk.Revit.DB.Structure;

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
    /// <summary>
    /// Some static methods for retrieving BIM Objects.
    /// Interactive state queries and FilteredElementCollector stuffs
    /// </summary>
    internal static class ObjectRetrieval
    {
        public enum ObjectHeirarchy { TypeOnly, InstanceOnly, TypeOrInstance };
        public enum ViewOption { ViewIndependent, Any };
        public enum CurveOption { Curves, Points, Any }

        /// <summary>
        /// Get all of the BIM Objects by category in the document.
        /// </summary>
        /// <param name="cat">Category of interest</param>
        /// <param name="hierarchy">Whether instance, type, or both are needed</param>
        /// <param name="doc">Model document</param>
        /// <param name="invert">Whether to invert the collector</param>
        /// <param name="includeGrouped">indicates whether grouped items will be included</param>
        /// <param name="viewOpt">View Independent filter?</param>
        /// <returns>The list of elements</returns>
        public static List<Element> GetAllByCategory(BuiltInCategory cat, ObjectHeirarchy hierarchy, Document doc,
                                                     bool invert = false, bool includeGrouped = true, ViewOption viewOpt = ViewOption.Any)
        {
            if(doc == null) { throw new ArgumentNullException("doc"); }
            // With invert set, the collector keeps every element outside cat, and the type,
            // instance and view filters then apply to that complement.
            var fec = new FilteredElementCollector(doc).WherePasses(new ElementCategoryFilter(cat, invert));
            switch(hierarchy)
            {
                case ObjectHeirarchy.TypeOnly: fec = fec.WhereElementIsElementType(); break;
                case ObjectHeirarchy.InstanceOnly: fec = fec.WhereElementIsNotElementType(); break;
                case ObjectHeirarchy.TypeOrInstance: break;
            }
            switch(viewOpt)
            {
                case ObjectRetrieval.ViewOption.ViewIndependent: fec = fec.WhereElementIsViewIndependent(); break;
                case ObjectRetrieval.ViewOption.Any: break;
            }
            // The grouped-member rule runs in memory after the collector; with includeGrouped
            // false, only elements whose GroupId is InvalidElementId are kept.
            return fec.Where(x => includeGrouped || x.GroupId == ElementId.InvalidElementId).ToList();
        }

        /// <summary>
        /// Get all of the family instances
        /// </summary>
        /// <param name="fam">Family of interest</param>
        /// <param name="doc">Model document</param>
        /// <returns>The family instances</returns>
        public static List<Element> GetAllInstances(Family fam, Document doc)
        {
            if(fam == null) { throw new ArgumentNullException("fam"); }
            if(doc == null) { throw new ArgumentNullException("doc"); }
            var result = new List<Element>();
            // A family with no symbols yields an empty list, not null.
            foreach(FamilySymbol sym in new FilteredElementCollector(doc).WherePasses(new FamilySymbolFilter(fam.Id)).OfType<FamilySymbol>())
            {
                // Each symbol triggers a separate scan of all non-type elements in its category,
                // and instances are matched by comparing numeric type ids with the symbol id.
                var insts = new FilteredElementCollector(doc).WhereElementIsNotElementType().OfCategoryId(sym.Category.Id)
                    .Where(x => x.GetTypeId() != null && x.GetTypeId().GetIdNumericValue() == sym.Id.GetIdNumericValue()).ToList();
                if(insts.Count > 0) { result.AddRange(insts); }
            }
            return result;
        }

        /// <summary>
        /// Gets all the placed instances in the model, including those in a group.
        /// If viewSpecific == true, it returns all the placed elements from the current view.
        /// </summary>
        /// <param name="doc">Model document</param>
        /// <param name="curves">Returning curvebases or piblocks</param>
        /// <param name="includeGroupedElems">controls whether elements within groups are included</param>
        /// <param name="includeGroups">controls whether Revit groups are included</param>
        /// <param name="includeLines">PI Blocks - indicates whether to include lines without family instances</param>
        /// <param name="viewIndependent">Whether to filter for only view-indep objects</param>
        /// <returns>
        /// The list of elements.
        /// </returns>
        public static List<Element> GetAllPlacedInstances(Document doc, CurveOption curves, bool includeGroupedElems,
                                                          bool includeGroups, bool includeLines, bool viewIndependent)
        {
            if(doc == null) { throw new ArgumentNullException("doc"); }
            //  get all non-type instances !!WARNING!! Collector doesn't have IsValidObject as a filter!!!
            var fec = new FilteredElementCollector(doc).WhereElementIsNotElementType();
            if(viewIndependent) { fec = fec.WhereElementIsViewIndependent(); }
            ICollection<Element> allElements;
            switch(curves)
            {
                case ObjectRetrieval.CurveOption.Any: allElements = fec.ToElements(); break;
                case ObjectRetrieval.CurveOption.Curves: allElements = fec.WhereElementIsCurveDriven().ToElements(); break;
                case ObjectRetrieval.CurveOption.Points:
                    // The inverted curve-driven filter keeps only elements that are not curve
                    // driven, so Points mode works from the complement of the Curves mode.
                    var isc = new ElementIsCurveDrivenFilter(true);
                    allElements = fec.WherePasses(isc).ToElements();
                    break;
                default: throw new ArgumentOutOfRangeException("curves", MCResources.Warning_InvalidCurveOption);
            }
            // Elements without a Location are never returned in any mode; groups added below are
            // the only exception.
            var candidateElements = allElements.Where(x => x.Location != null);
            var resultSet = new List<Element>();
            //  additional filtering rules
            foreach(var e in candidateElements)
            {
                // if point-based, return if location point
                if(curves == CurveOption.Points)
                {
                    // In Points mode only LocationPoint elements are kept, and includeLines has no
                    // effect.
                    if(e.Location is LocationPoint && (includeGroupedElems || e.GroupId == ElementId.InvalidElementId))
                    { resultSet.Add(e); }
                    continue;
                }
                // caveat - will not return instances
                if(includeLines)
                {
                    // With includeLines set, every candidate is kept, model lines included,
                    // subject only to the grouped-member rule.
                    if(includeGroupedElems || e.GroupId == ElementId.InvalidElementId)
                    { resultSet.Add(e); }
                    continue;
                }
                // criteria: unmatched line, unmatched with grouped elements
                if(e is ModelLine || e is ModelArc || e is ModelNurbSpline || e is ModelEllipse) { continue; }
                if(includeGroupedElems || e.GroupId == ElementId.InvalidElementId)
                { resultSet.Add(e); }
            }
            // Add Groups
            if(includeGroups)
            {
                // Groups are appended without the view-independence, curve option, Location or
                // grouped-member rules.
                var grps = new FilteredElementCollector(doc).OfClass(typeof(Group)).ToList();
                resultSet.AddRange(grps);
            }
            return resultSet;
        }

        /// <summary>
        /// Get all type instances
        /// </summary>
        /// <param name="doc">Model document</param>
        /// <param name="placeableOnly">Indicator whether all views should be returned, counting schedules and sheets, or just placeable views</param>
        /// <returns>
        /// The list of views
        /// </returns>
        public static List<View> GetAllViews(Document doc, bool placeableOnly)
        {
            if(doc == null) { throw new ArgumentNullException("doc"); }
            var viewList = new List<View>();

            if(!placeableOnly)
            {
                viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(View)).Cast<View>().ToList());
                viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<View>().ToList());
            }

            // These four classes are added in both modes, so placeable-only results still include
            // schedules.
            viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View>().ToList());
            viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(ViewPlan)).Cast<View>().ToList());
            viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(ViewSchedule)).Cast<View>().ToList());
            viewList.AddRange(new FilteredElementCollector(doc).OfClass(typeof(ViewSection)).Cast<View>().ToList());

            // The broad View pass overlaps every class-specific pass, so duplicates are removed by
            // numeric id, keeping the first occurrence in insertion order.
            return viewList.GroupBy(v => v.Id.GetIdNumericValue()).Select(g => g.First()).ToList();
        }
    }
}
