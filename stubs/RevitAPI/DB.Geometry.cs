// Stand-in for the Revit API (the host can't be had): the few geometry and display types of Autodesk.Revit.DB the code uses (straight lines only, no geometry kernel).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class XYZ
    {
        public static XYZ Zero { get; } = new XYZ(0, 0, 0);
        public XYZ() : this(0, 0, 0) { }
        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double this[int idx] => idx switch { 0 => X, 1 => Y, 2 => Z, _ => throw new ArgumentOutOfRangeException(nameof(idx)) };
        public double DistanceTo(XYZ source) => Math.Sqrt(Math.Pow(X - source.X, 2) + Math.Pow(Y - source.Y, 2) + Math.Pow(Z - source.Z, 2));
        public bool IsAlmostEqualTo(XYZ source) => DistanceTo(source) < 1e-9;
        public XYZ Add(XYZ source) => new XYZ(X + source.X, Y + source.Y, Z + source.Z);
        public XYZ Subtract(XYZ source) => new XYZ(X - source.X, Y - source.Y, Z - source.Z);
        public XYZ Multiply(double value) => new XYZ(X * value, Y * value, Z * value);
        public double DotProduct(XYZ source) => X * source.X + Y * source.Y + Z * source.Z;
        public static XYZ operator +(XYZ a, XYZ b) => a.Add(b);
        public static XYZ operator -(XYZ a, XYZ b) => a.Subtract(b);
        public static XYZ operator *(XYZ a, double d) => a.Multiply(d);
        public override string ToString() => $"({X:0.######}, {Y:0.######}, {Z:0.######})";
    }

    public partial class BoundingBoxXYZ
    {
        public XYZ Min { get; set; } = XYZ.Zero;
        public XYZ Max { get; set; } = XYZ.Zero;
        public bool Enabled { get; set; } = true;
        public Transform Transform { get; set; } = Transform.Identity;
    }

    public partial class Transform
    {
        public static Transform Identity { get; } = new Transform();
    }

    public abstract partial class Location { }

    public partial class LocationPoint : Location
    {
        public LocationPoint(XYZ point, double rotation = 0) { Point = point; Rotation = rotation; }
        public XYZ Point { get; set; }
        public double Rotation { get; set; }
    }

    public partial class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }
        public Curve Curve { get; set; }
    }

    public abstract partial class GeometryObject { }

    /// <summary>Straight segments between two end points.</summary>
    public abstract partial class Curve : GeometryObject
    {
        protected Curve(XYZ start, XYZ end) { Start = start; End = end; }
        internal XYZ Start { get; }
        internal XYZ End { get; }
        public virtual double Length => Start.DistanceTo(End);
        public XYZ GetEndPoint(int index) => index switch { 0 => Start, 1 => End, _ => throw new Exceptions.ArgumentOutOfRangeException(nameof(index)) };

        public SetComparisonResult Intersect(Curve curve) => Intersect(curve, CurveIntersectResultOption.Simple).Result;

        public CurveIntersectResult Intersect(Curve curve, CurveIntersectResultOption resultOption)
        {
            if ((Start.IsAlmostEqualTo(curve.Start) && End.IsAlmostEqualTo(curve.End)) || (Start.IsAlmostEqualTo(curve.End) && End.IsAlmostEqualTo(curve.Start)))
                return new CurveIntersectResult(SetComparisonResult.Equal);
            return new CurveIntersectResult(SegmentDistance(curve) < 1e-9 ? SetComparisonResult.Overlap : SetComparisonResult.Disjoint);
        }

        // Closest distance between the two segments.
        private double SegmentDistance(Curve other)
        {
            XYZ d1 = End - Start, d2 = other.End - other.Start, r = Start - other.Start;
            double a = d1.DotProduct(d1), e = d2.DotProduct(d2), f = d2.DotProduct(r), s, t;
            if (a < 1e-12 && e < 1e-12) return Start.DistanceTo(other.Start);
            if (a < 1e-12) { s = 0; t = Math.Clamp(f / e, 0, 1); }
            else
            {
                var c = d1.DotProduct(r);
                if (e < 1e-12) { t = 0; s = Math.Clamp(-c / a, 0, 1); }
                else
                {
                    var b = d1.DotProduct(d2);
                    var denom = a * e - b * b;
                    s = denom > 1e-12 ? Math.Clamp((b * f - c * e) / denom, 0, 1) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Math.Clamp(-c / a, 0, 1); }
                    else if (t > 1) { t = 1; s = Math.Clamp((b - c) / a, 0, 1); }
                }
            }
            return (Start + d1 * s).DistanceTo(other.Start + d2 * t);
        }
    }

    public partial class Line : Curve
    {
        private Line(XYZ start, XYZ end) : base(start, end) { }
        public XYZ Direction => (End - Start) * (1 / Length);
    }

    public partial class CurveIntersectResult
    {
        internal CurveIntersectResult(SetComparisonResult result) { Result = result; }
        public SetComparisonResult Result { get; }
    }

    public partial class CurveArray : IEnumerable<Curve>
    {
        private readonly List<Curve> _items = new();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public void Append(Curve curve) => _items.Add(curve);
        public Curve get_Item(int index) => _items[index];
        public IEnumerator<Curve> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> _items = new();
        /// <summary>
        /// The curves are kept as given, with no check, whereas the Revit API throws when they do
        /// not join end to end; IsOpen below then compares only the first curve's start with the
        /// last curve's end.
        /// </summary>
        public static CurveLoop Create(IList<Curve> curves) { var loop = new CurveLoop(); loop._items.AddRange(curves); return loop; }
        public void Append(Curve curve) => _items.Add(curve);
        public bool IsOpen() => _items.Count == 0 || !_items[0].GetEndPoint(0).IsAlmostEqualTo(_items[^1].GetEndPoint(1));
        public IEnumerator<Curve> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class BoundarySegment
    {
        private readonly Curve _curve;
        /// <summary>Stand-in: a boundary piece along a curve, bounded by an element.</summary>
        public BoundarySegment(Curve curve, ElementId elementId = null) { _curve = curve; ElementId = elementId ?? ElementId.InvalidElementId; }
        public ElementId ElementId { get; }
        public Curve GetCurve() => _curve;
    }

    public partial class SpatialElementBoundaryOptions { }

    public partial class OverrideGraphicSettings
    {
        public ViewDetailLevel DetailLevel { get; private set; }
        public bool Halftone { get; private set; }
        public int Transparency { get; private set; }
        public OverrideGraphicSettings SetDetailLevel(ViewDetailLevel detailLevel) { DetailLevel = detailLevel; return this; }
        public OverrideGraphicSettings SetHalftone(bool halftone) { Halftone = halftone; return this; }
        /// <summary>
        /// Any integer is kept here, while the Revit API accepts only 0 to 100 and throws for other
        /// values.
        /// </summary>
        public OverrideGraphicSettings SetSurfaceTransparency(int transparency) { Transparency = transparency; return this; }
    }

    public partial class ViewDisplayBackground
    {
        private ViewDisplayBackground() { }
        /// <summary>
        /// The three colours are dropped, so the background returned carries none of them, unlike
        /// the Revit API's gradient background, which keeps them.
        /// </summary>
        public static ViewDisplayBackground CreateGradient(Color skyColor, Color horizonColor, Color groundColor) => new ViewDisplayBackground();
    }
}
