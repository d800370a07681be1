/*
 * Decides whether two Revit elements are duplicates by where they are placed rather than by
 * identity, for use as a set or dictionary comparer. Equals sends rooms and spaces to CheckRoom.
 * It compares curve-based elements by curve length and overlap, and point-based elements by the
 * strings that GetLocationHash builds. GetHashCode hashes that same string, so all curve-based
 * elements share one bucket and Equals alone tells them apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;

namespace DALTATRO.Common.RevitAPI
{
    public class ElementComparerLocation : IEqualityComparer<Element>
    {
        public bool Equals(Element x, Element y)
        {
            if (x == null && y == null)
                return true;

            if (x == null || y == null)
                return false;

            // Two rooms or two spaces go to CheckRoom, and any other pair that includes a room or
            // space is rejected just below.
            if (x is Room && y is Room || x is Space && y is Space)
                return CheckRoom(x, y);

            if (x is Room || y is Room || x is Space || y is Space)
                return false;

            // From here on, both elements need a location, the same view-specific flag, the same
            // category and the same type.
            if (x.Location == null || y.Location == null || x.ViewSpecific != y.ViewSpecific)
                return false;

            if (x.Category?.Id.GetIdNumericValue() != y.Category?.Id.GetIdNumericValue())
                return false;

            if (x.GetTypeId()?.GetIdNumericValue() != y.GetTypeId().GetIdNumericValue())
                return false;

            if (x.Location is LocationCurve locA && y.Location is LocationCurve locB)
            {
                // Curves match when their lengths differ by less than 0.01 and Intersect reports
                // them Equal; lengths of 10.000 and 10.005 pass the first test.
                if (!(Math.Abs(locA.Curve.Length - locB.Curve.Length) < .01) ||
                    locA.Curve.Intersect(locB.Curve, CurveIntersectResultOption.Simple).Result != SetComparisonResult.Equal)
                    return false;

                return true;
            }

            if (x.Location is LocationPoint && y.Location is LocationPoint)
            {
                return GetLocationHash(x) == GetLocationHash(y);
            }

            // Mixed location kinds, or locations that are neither curve nor point, are never
            // equal.
            return false;
        }

        public int GetHashCode(Element obj)
        {
            return StringComparer.Ordinal.GetHashCode(GetLocationHash(obj));
        }

        /// <summary>
        /// Counts two rooms as the same only when they are distinct elements on one level and at
        /// least one has an area of 0.00001 or less. In addition, every segment in the first
        /// boundary loop of rmX must coincide with some segment in the first loop of rmY.
        /// </summary>
        public static bool CheckRoom(Element rmX, Element rmY)
        {
            if (rmX == null)
                throw new ArgumentNullException(nameof(rmX));
            if (rmY == null)
                throw new ArgumentNullException(nameof(rmY));

            // An element compared with itself gives false here.
            if (rmX.Id.GetIdNumericValue() == rmY.Id.GetIdNumericValue())
                return false;

            if (rmX.LevelId.GetIdNumericValue() != rmY.LevelId.GetIdNumericValue())
                return false;

            var roomA = (SpatialElement)rmX;
            var roomB = (SpatialElement)rmY;

            if (Math.Abs(roomA.Area) > 0.00001 && Math.Abs(roomB.Area) > 0.00001)
                return false;

            var bSo = new SpatialElementBoundaryOptions();
            var loopsA = roomA.GetBoundarySegments(bSo);
            var loopsB = roomB.GetBoundarySegments(bSo);
            // With no boundary loop there is nothing to compare, so the pair is not equal.
            if (loopsA.Count == 0 || loopsB.Count == 0)
                return false;
            var boundariesA = loopsA[0];
            var boundariesB = loopsB[0];

            foreach (var segA in boundariesA)
            {
                // Segments of rmY with no partner in rmX are never checked, so the match runs one
                // way only.
                if (boundariesB.Any(segB =>
                        segA.GetCurve().Intersect(segB.GetCurve(), CurveIntersectResultOption.Simple).Result == SetComparisonResult.Equal) == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the key used by GetHashCode, and by Equals for point-based elements. Rooms and
        /// spaces give category id plus level id, point-based elements give their placement data
        /// joined together, and curve-based elements give one fixed text.
        /// </summary>
        [SuppressMessage("Globalization", "CA1307:Specify StringComparison for clarity", Justification = "Hash value")]
        [SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "Hash value")]
        [SuppressMessage("Globalization", "CA1309:Use ordinal string comparison", Justification = "Hash value")]
        [Localizable(false)]
        public static string GetLocationHash(Element e)
        {
            if (e == null)
                throw new ArgumentNullException(nameof(e));

            if (e is Room || e is Space)
            {
                // A room or space with no valid level is keyed as Skip, like elements of other
                // kinds that have no point or curve location.
                if (e.LevelId.GetIdNumericValue() != ElementId.InvalidElementId.GetIdNumericValue())
                    return e.Category.Id.GetIdStringValue() + e.LevelId.GetIdStringValue();
                return "Skip";
            }

            if (e.Location is LocationPoint locP)
            {
                var idCategory = e.Category?.Id.GetIdStringValue() ?? string.Empty;
                // The view id and level id join the key only for view-specific elements and for
                // columns or structural columns; for other elements they add nothing.
                var idView = e.ViewSpecific ? e.OwnerViewId.GetIdStringValue() : string.Empty;
                var idLevel = e.Category != null
                              && (e.Category.Id.GetIdNumericValue() ==
                                  BuiltInCategory.OST_StructuralColumns.GetBicNumericValue() ||
                                  e.Category.Id.GetIdNumericValue() ==
                                  BuiltInCategory.OST_Columns.GetBicNumericValue())
                    ? e.LevelId.GetIdStringValue()
                    : string.Empty;
                // Parts are joined with no separator, and coordinates are written in the invariant
                // culture, so a point at 1.5, 2, 0 adds 1.520.
                var data = idView + idCategory + idLevel + e.GetTypeId().GetIdStringValue();
                if (locP.Point != null)
                {
                    data += locP.Point.X.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    data += locP.Point.Y.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    data += locP.Point.Z.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                // Groups leave out rotation, and family instances then add one digit for Mirrored
                // and one for each flip the family allows.
                if (!(e is Group))
                    data += locP.Rotation.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (e is not FamilyInstance fi)
                    return data;
                data += fi.Mirrored ? "1" : "0";
                if (fi.CanFlipFacing)
                    data += fi.FacingFlipped ? "1" : "0";
                if (fi.CanFlipHand)
                    data += fi.HandFlipped ? "1" : "0";
                if (fi.CanFlipWorkPlane)
                    data += fi.IsWorkPlaneFlipped ? "1" : "0";
                return data;
            }

            if (e.Location is LocationCurve)
                return "Curve Based";
            return "Skip";
        }
    }
}
