/*
 * Treats two Revit elements as equal when they occupy the same placement, not when they share an
 * id. Equals first settles nulls and sends room and space pairs to CheckRoom for a boundary
 * comparison. Other pairs are then filtered by location presence, view ownership, category and
 * type before their curve geometry or GetLocationHash strings are compared. GetHashCode uses only
 * the category, so hashed collections group elements by category and leave the finer test to
 * Equals. GetLocationHash builds a text key from category, owner view, level, type, point,
 * rotation and flip flags, and can also be called on its own.
 */
using System;
using System.Globalization;
using System.Linq;

#pragma warning disable SA1401

namespace JALRANIX.DALTATRO.ModelChecker.Revit.API
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Mechanical;

    using DALTATRO.Common.RevitAPI;

    using Level = Autodesk.Revit.DB.Level;

    /// <summary>
    /// Element comparer overriding the default equals behaviour.
    /// </summary>
    internal class ElementComparerLocation : IEqualityComparer<Element>
    {
        public bool Equals(Element x, Element y)
        {
            // Two nulls are equal and a null never equals an element, as IEqualityComparer callers
            // expect.
            if (x == null && y == null)
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Rooms match only rooms and spaces match only spaces. A room paired with a space or
            // any other element, or a space paired with a non-space, is unequal before any
            // location test runs.
            if ((x is Room && y is Room) || (x is Space && y is Space))
            {
                return CheckRoom(x, y);
            } else if (x is Room || y is Room || x is Space || y is Space)
            {
                return false;
            }

            //The following block eliminates false positives in the case of DirectShapes, which we don't need in many cases.
            if (x.Location is null || y.Location is null || x.ViewSpecific != y.ViewSpecific) return false;

            // Null categories compare as null, so two uncategorised elements pass this test, while
            // one with a category and one without fail it.
            if (x.Category?.Id.GetIdNumericValue() != y.Category?.Id.GetIdNumericValue())
            {
                return false;
            }

            // Sharing a category is not enough: two different type ids within one category make
            // the pair unequal.
            if (x.GetTypeId()?.GetIdNumericValue() != y.GetTypeId().GetIdNumericValue())
            {
                return false;
            }

            // Curve-based elements match when Revit reports their curves as equal and their
            // lengths differ by less than 0.01 in internal units. For lengths 10.000 and 10.005
            // the length test passes.
            if (x.Location is LocationCurve xCrv && y.Location is LocationCurve yCrv)
            {
                bool bEqual = xCrv.Curve.Intersect(yCrv.Curve) == SetComparisonResult.Equal;

                return   ( Math.Abs(xCrv.Curve.Length - yCrv.Curve.Length) < 0.01 && bEqual);
            }

            // Point-based elements match when their location strings agree, so position, rotation
            // and flip state must coincide exactly as formatted text.
            if (x.Location is LocationPoint && y.Location is LocationPoint)
            {
                return GetLocationHash(x) == GetLocationHash(y);
            }

            // A curve paired with a point, or any other kind of location, is unequal.
            return false;
        }

        /// <summary>
        ///     Gets the hash code
        /// </summary>
        /// <param name="obj"> Gets the hashcode</param>
        /// <returns>The hash code for the element</returns>
        public int GetHashCode(Element obj)
        {
            // The hash is the category id, which every pair of equal elements shares.
            return obj?.Category?.Id.GetIdNumericValue().GetHashCode() ?? 0;
        }

        /// <summary>
        /// Returns true only for two distinct elements on the same level where at least one has
        /// near-zero area and every segment of rmX's first boundary loop equals some segment of
        /// rmY's first loop.
        /// </summary>
        public static bool CheckRoom(Element rmX, Element rmY)
        {

            if (rmX == null)
            {
                throw new ArgumentNullException(nameof(rmX));
            }

            if (rmY == null)
            {
                throw new ArgumentNullException(nameof(rmY));
            }
            
            // An element is never reported as matching itself.
            if (rmX.Id.GetIdNumericValue() == rmY.Id.GetIdNumericValue()) return false;
            
            if (rmX.LevelId.GetIdNumericValue() != rmY.LevelId.GetIdNumericValue()) return false;

            SpatialElement re1 = (SpatialElement)rmX;
            SpatialElement re2 = (SpatialElement)rmY;
            // Pairs where both areas exceed 0.00001 are treated as distinct. Only when one or both
            // are essentially zero, for example areas 120 and 0, does the boundary comparison run.
            if (Math.Abs(re1.Area) > 0.00001 && Math.Abs(re2.Area) > 0.00001) return false;

            // The same default options are used for both elements, so their segments are computed
            // the same way.
            var boundaryOpt = new SpatialElementBoundaryOptions();

            // Only the first boundary loop is compared; an element with no loops never matches.
            var loops1 = re1.GetBoundarySegments(boundaryOpt);
            var loops2 = re2.GetBoundarySegments(boundaryOpt);
            if ((loops1?.Count ?? 0) == 0 || (loops2?.Count ?? 0) == 0) return false;
            var rSegs1 = loops1[0];
            var rSegs2 = loops2[0];

            // The test runs one way: each curve in rmX's loop must equal some curve in rmY's loop,
            // so rmY may hold extra segments and still match. One unmatched segment ends the
            // search with false.
            foreach (var segA in rSegs1)
            {
                if (!rSegs2.Any(segB => segA.GetCurve().Intersect(segB.GetCurve()) == SetComparisonResult.Equal))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Generates a "Location Hash" for the passed element, which is used as a means to determine
        /// if multiple elements are at the same location.
        /// </summary>
        /// <param name="e">The Revit element for which to generate a "Location Hash".</param>
        /// <returns>The created hash.</returns>
        /// <exception cref="ArgumentNullException">
        /// Thrown when <paramref name="e"/> is <see langword="null"/>.
        /// </exception>
        [Localizable(false)]
        public static string GetLocationHash(Element e)
        {
            if (e == null)
            {
                throw new ArgumentNullException(nameof(e));
            }

            // Rooms and spaces get a key of category id plus level id, so all of them on one level
            // share a key. Without a valid level they get the fixed key Skip.
            if (e is Room || e is Space)
            {
                if (e.LevelId.GetIdNumericValue() != ElementId.InvalidElementId.GetIdNumericValue())
                {
                    return e.Category.Id.GetIdStringValue() + e.LevelId.GetIdStringValue();
                }
                return "Skip";
            }

            string strCat;
            string strViewValue;
            string strLevelId;
            string testingRowdata;

            // Points get a detailed key, every curve-based element gets one shared literal, and
            // elements with no location or another kind of location get Skip.
            switch (e.Location)
            {
                case LocationPoint _:

                    strCat = e.Category?.Id.GetIdStringValue() ?? string.Empty;
                    // Only view-specific elements include their owner view id, so identical
                    // annotations in different views stay distinct.
                    strViewValue = e.ViewSpecific
                                       ? e.OwnerViewId.GetIdStringValue() // Using BuiltInParameter.VIEW_NAME gives too specific strings
                                       : string.Empty;
                    // Level id is part of the key only for structural and architectural columns;
                    // other categories ignore level.
                    strLevelId = e.Category != null && (e.Category.Id.GetIdNumericValue() == ElementIdExtensions.GetBicNumericValue(BuiltInCategory.OST_StructuralColumns) ||
                                                        e.Category.Id.GetIdNumericValue() == ElementIdExtensions.GetBicNumericValue(BuiltInCategory.OST_Columns))
                                     ? e.LevelId.GetIdStringValue()
                                     : string.Empty;

                    // The ids are joined with no separator, in the order view, category, level,
                    // type.
                    testingRowdata = Convert.ToString(strViewValue + strCat + strLevelId + e.GetTypeId().GetIdStringValue());

                    LocationPoint lp = e.Location as LocationPoint;

                    // Coordinates use the invariant culture, so X = 1.5 is written as 1.5 on any
                    // locale rather than 1,5 under a comma-decimal setting.
                    if (lp.Point != null)
                    {
                        testingRowdata = testingRowdata
                                         + lp.Point.X.ToString(CultureInfo.InvariantCulture);
                        testingRowdata = testingRowdata
                                         + lp.Point.Y.ToString(CultureInfo.InvariantCulture);
                        testingRowdata = testingRowdata
                                         + lp.Point.Z.ToString(CultureInfo.InvariantCulture);
                    }

                    // Groups leave rotation out of the key; all other point elements include it.
                    if (!(e is Group))
                    {
                        testingRowdata = testingRowdata
                                         + lp.Rotation.ToString(CultureInfo.InvariantCulture);
                    }

                    // Elements that are not family instances stop here; family instances go on to
                    // add their flip state.
                    if (!(e is FamilyInstance fi))
                    {
                        return testingRowdata;
                    }

                    // Mirrored is always appended as 1 or 0. Each facing, hand and work-plane flag
                    // is appended only when the instance can flip that way, so a mirrored instance
                    // that can flip only its facing, and is unflipped, adds 10.
                    testingRowdata = testingRowdata + (fi.Mirrored ? "1" : "0");

                    if (fi.CanFlipFacing)
                    {
                        testingRowdata = testingRowdata + (fi.FacingFlipped ? "1" : "0");
                    }

                    if (fi.CanFlipHand)
                    {
                        testingRowdata = testingRowdata + (fi.HandFlipped ? "1" : "0");
                    }

                    if (fi.CanFlipWorkPlane)
                    {
                        testingRowdata = testingRowdata + (fi.IsWorkPlaneFlipped ? "1" : "0");
                    }

                    return testingRowdata;
                // All curve-based elements share this key, so it cannot tell them apart; Equals
                // compares their curves directly instead.
                case LocationCurve _:
                    return "Curve Based";

                default:
                    return "Skip";
            }
        }
    }
}
