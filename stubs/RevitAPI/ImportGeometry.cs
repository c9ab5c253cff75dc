// Stand-in for Revit's geometry (Autodesk.Revit.DB): part of the plain in-memory host in stubs/RevitAPI, not
// Revit. Curves are lines and circular arcs; a solid is a planar profile swept along a straight vector, with
// its faces (planar ends and sides; arcs give curved sides), its bounding box and its volume computed from it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public abstract class GeometryObject : APIObject
    {
    }

    public abstract partial class Curve : GeometryObject
    {
        public abstract XYZ GetEndPoint(int index);

        public abstract double Length { get; }

        /// <summary>Points along the curve, ends included.</summary>
        public abstract IList<XYZ> Tessellate();

        public abstract Curve CreateTransformed(Transform transform);

        /// <summary>The same curve run from its end to its start.</summary>
        public abstract Curve CreateReversed();
    }

    public partial class Line : Curve
    {
        private readonly XYZ m_start;
        private readonly XYZ m_end;

        private Line(XYZ start, XYZ end) { m_start = start; m_end = end; }

        public static Line CreateBound(XYZ endpoint1, XYZ endpoint2)
        {
            if (endpoint1.IsAlmostEqualTo(endpoint2, 0.00256))
                throw new ArgumentException("The curve is too short.");
            return new Line(endpoint1, endpoint2);
        }

        public XYZ Direction { get { return (m_end - m_start).Normalize(); } }

        /// <summary>
        /// Any index other than 0 gives the end point here, whereas Revit throws for an index other
        /// than 0 or 1.
        /// </summary>
        public override XYZ GetEndPoint(int index) { return index == 0 ? m_start : m_end; }

        public override double Length { get { return m_start.DistanceTo(m_end); } }

        public override IList<XYZ> Tessellate() { return new List<XYZ> { m_start, m_end }; }

        public override Curve CreateTransformed(Transform transform)
        {
            return new Line(transform.OfPoint(m_start), transform.OfPoint(m_end));
        }

        public override Curve CreateReversed() { return new Line(m_end, m_start); }
    }

    /// <summary>A circular arc through three points.</summary>
    public class Arc : Curve
    {
        private readonly XYZ m_start;
        private readonly XYZ m_end;
        private readonly XYZ m_onArc;

        private Arc(XYZ start, XYZ end, XYZ pointOnArc)
        {
            m_start = start;
            m_end = end;
            m_onArc = pointOnArc;
            XYZ a = start - pointOnArc, b = end - pointOnArc;
            XYZ n = a.CrossProduct(b);
            double n2 = n.DotProduct(n);
            if (n2 < 1e-18)
                throw new ArgumentException("The points are collinear.");
            // Circumcentre of the three points.
            Center = pointOnArc + (b * a.DotProduct(a) - a * b.DotProduct(b)).CrossProduct(n) / (2 * n2);
            Normal = n.Normalize().Negate();
            Radius = Center.DistanceTo(start);
        }

        public static Arc Create(XYZ end0, XYZ end1, XYZ pointOnArc) { return new Arc(end0, end1, pointOnArc); }

        public XYZ Center { get; private set; }
        public double Radius { get; private set; }
        // The side of the arc's plane its angles are measured on (either; Tessellate follows the point on the arc).
        public XYZ Normal { get; private set; }

        internal XYZ PointOnArc { get { return m_onArc; } }

        /// <summary>Angle swept from the start to the end through the point on the arc.</summary>
        private double Sweep
        {
            get
            {
                double total = AngleAround(m_end);
                return AngleAround(m_onArc) <= total ? total : 2 * Math.PI - total;
            }
        }

        private XYZ U { get { return (m_start - Center).Normalize(); } }
        private XYZ V { get { return Normal.CrossProduct(U); } }

        private double AngleAround(XYZ p)
        {
            XYZ d = p - Center;
            double angle = Math.Atan2(d.DotProduct(V), d.DotProduct(U));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        public override XYZ GetEndPoint(int index) { return index == 0 ? m_start : m_end; }

        public override double Length { get { return Radius * Sweep; } }

        public override IList<XYZ> Tessellate()
        {
            double total = AngleAround(m_end);
            bool forward = AngleAround(m_onArc) <= total;
            double sweep = forward ? total : 2 * Math.PI - total;
            List<XYZ> points = new List<XYZ>();
            // Every arc gets 16 equal steps here, so 17 points, whatever its radius or sweep.
            // Revit instead picks the number of points itself from the curve and its tolerance.
            const int segments = 16;
            for (int i = 0; i <= segments; i++)
            {
                double t = (forward ? 1 : -1) * sweep * i / segments;
                points.Add(Center + U * (Radius * Math.Cos(t)) + V * (Radius * Math.Sin(t)));
            }
            return points;
        }

        public override Curve CreateTransformed(Transform transform)
        {
            return new Arc(transform.OfPoint(m_start), transform.OfPoint(m_end), transform.OfPoint(m_onArc));
        }

        public override Curve CreateReversed() { return new Arc(m_end, m_start, m_onArc); }
    }

    public class CurveArray : APIObject, IEnumerable
    {
        private readonly List<Curve> m_curves = new List<Curve>();

        public void Append(Curve curve) { m_curves.Add(curve); }
        public int Size { get { return m_curves.Count; } }
        public bool IsEmpty { get { return m_curves.Count == 0; } }
        public Curve this[int index] { get { return m_curves[index]; } }
        public IEnumerator GetEnumerator() { return m_curves.GetEnumerator(); }
    }

    public class CurveArrArray : APIObject, IEnumerable
    {
        private readonly List<CurveArray> m_arrays = new List<CurveArray>();

        public void Append(CurveArray array) { m_arrays.Add(array); }
        public int Size { get { return m_arrays.Count; } }
        public bool IsEmpty { get { return m_arrays.Count == 0; } }
        public CurveArray this[int index] { get { return m_arrays[index]; } }
        public IEnumerator GetEnumerator() { return m_arrays.GetEnumerator(); }
    }

    public class CurveLoop : IEnumerable<Curve>
    {
        private readonly List<Curve> m_curves = new List<Curve>();

        public void Append(Curve curve) { m_curves.Add(curve); }
        public int NumberOfCurves() { return m_curves.Count; }
        public IEnumerator<Curve> GetEnumerator() { return m_curves.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    /// <summary>A rigid move: origin plus three basis vectors.</summary>
    public partial class Transform : APIObject
    {
        public Transform() { Origin = XYZ.Zero; BasisX = XYZ.BasisX; BasisY = XYZ.BasisY; BasisZ = XYZ.BasisZ; }

        public static Transform Identity { get { return new Transform(); } }

        public static Transform CreateTranslation(XYZ vector) { return new Transform { Origin = vector }; }

        public XYZ Origin { get; set; }
        public XYZ BasisX { get; set; }
        public XYZ BasisY { get; set; }
        public XYZ BasisZ { get; set; }

        public XYZ OfVector(XYZ v) { return BasisX * v.X + BasisY * v.Y + BasisZ * v.Z; }
        public XYZ OfPoint(XYZ p) { return Origin + OfVector(p); }
    }

    public class Plane : GeometryObject
    {
        private Plane(XYZ normal, XYZ origin)
        {
            Normal = normal.Normalize();
            Origin = origin;
            XDirection = Math.Abs(Normal.Z) > 0.9 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(Normal).Normalize();
            YDirection = Normal.CrossProduct(XDirection);
        }

        public static Plane CreateByNormalAndOrigin(XYZ normal, XYZ origin) { return new Plane(normal, origin); }

        public XYZ Normal { get; private set; }
        public XYZ Origin { get; private set; }
        public XYZ XDirection { get; private set; }
        public XYZ YDirection { get; private set; }
    }

    /// <summary>Points at an element (and at a face of it when made from one).</summary>
    public class Reference : APIObject
    {
        public Reference(Element element) { ElementId = element == null ? ElementId.InvalidElementId : element.Id; }

        public ElementId ElementId { get; private set; }
    }

    public class ReferenceArray : APIObject, IEnumerable
    {
        private readonly List<Reference> m_items = new List<Reference>();

        public void Append(Reference reference) { m_items.Add(reference); }
        public int Size { get { return m_items.Count; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class Face : GeometryObject
    {
        internal Face(Element owner) { Reference = owner == null ? null : new Reference(owner); }

        /// <summary>Set when the geometry was asked for with ComputeReferences.</summary>
        public Reference Reference { get; internal set; }
    }

    public class PlanarFace : Face
    {
        internal PlanarFace(Element owner, XYZ normal, XYZ origin) : base(owner) { FaceNormal = normal; Origin = origin; }

        public XYZ FaceNormal { get; private set; }
        public XYZ Origin { get; private set; }
    }

    public class FaceArray : APIObject, IEnumerable
    {
        internal readonly List<Face> m_faces = new List<Face>();

        public int Size { get { return m_faces.Count; } }
        public Face this[int index] { get { return m_faces[index]; } }
        public IEnumerator GetEnumerator() { return m_faces.GetEnumerator(); }
    }

    /// <summary>A profile (closed loops, the first the outer one) swept along a straight vector.</summary>
    public partial class Solid : GeometryObject
    {
        private readonly List<List<Curve>> m_loops;
        private readonly XYZ m_sweep;
        private Element m_owner;

        internal Solid(IEnumerable<IEnumerable<Curve>> loops, XYZ sweep, Element owner)
        {
            m_loops = loops.Select(l => l.ToList()).ToList();
            m_sweep = sweep;
            m_owner = owner;
        }

        /// <summary>The same body, its faces pointing at another element.</summary>
        internal Solid WithOwner(Element owner) { return new Solid(m_loops, m_sweep, owner); }

        public FaceArray Faces
        {
            get
            {
                FaceArray faces = new FaceArray();
                if (m_loops.Count == 0)
                    return faces;
                XYZ dir = m_sweep.Normalize();
                XYZ start = m_loops[0][0].GetEndPoint(0);
                Transform up = Transform.CreateTranslation(m_sweep);
                faces.m_faces.Add(new PlanarFace(m_owner, dir.Negate(), start) { m_edgeLoops = m_loops });
                faces.m_faces.Add(new PlanarFace(m_owner, dir, start + m_sweep) { m_edgeLoops = m_loops.Select(l => l.Select(c => c.CreateTransformed(up)).ToList()).ToList() });
                foreach (List<Curve> loop in m_loops)
                {
                    // Outward side normals: tangent × sweep for a loop turning anticlockwise about the sweep.
                    double turn = SignedArea(loop, dir) >= 0 ? 1 : -1;
                    foreach (Curve curve in loop)
                    {
                        // A line gives a PlanarFace, but an arc gives a bare Face with no surface
                        // data. In Revit the side over an arc is a CylindricalFace.
                        Line line = curve as Line;
                        if (line != null)
                            faces.m_faces.Add(new PlanarFace(m_owner, line.Direction.CrossProduct(dir).Normalize() * turn, line.GetEndPoint(0)) { m_edgeLoops = SideLoop(line, m_sweep) });
                        else
                            faces.m_faces.Add(new Face(m_owner));
                    }
                }
                return faces;
            }
        }

        // The side face over a line: the line, up the sweep, the line back, down again.
        private static List<List<Curve>> SideLoop(Line line, XYZ sweep)
        {
            XYZ p = line.GetEndPoint(0), q = line.GetEndPoint(1);
            return new List<List<Curve>> { new List<Curve> { line, Line.CreateBound(q, q + sweep), Line.CreateBound(q + sweep, p + sweep), Line.CreateBound(p + sweep, p) } };
        }

        public double Volume
        {
            get
            {
                if (m_loops.Count == 0)
                    return 0;
                XYZ dir = m_sweep.Normalize();
                double outer = Math.Abs(SignedArea(m_loops[0], dir));
                double holes = m_loops.Skip(1).Sum(l => Math.Abs(SignedArea(l, dir)));
                return (outer - holes) * Math.Abs(m_sweep.GetLength());
            }
        }

        public BoundingBoxXYZ GetBoundingBox()
        {
            List<XYZ> points = m_loops.SelectMany(l => l).SelectMany(c => c.Tessellate()).ToList();
            points.AddRange(points.Select(p => p + m_sweep).ToList());
            BoundingBoxXYZ box = new BoundingBoxXYZ();
            if (points.Count == 0)
                return box;
            box.Min = new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z));
            box.Max = new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z));
            return box;
        }

        // Area of the loop seen along dir, positive when it turns anticlockwise about dir: the polygon of the
        // curves' ends plus, for each arc, its circular segment (R²/2·(θ − sin θ)) on the side it bulges.
        private static double SignedArea(List<Curve> loop, XYZ dir)
        {
            double area = 0;
            foreach (Curve curve in loop)
            {
                XYZ p = curve.GetEndPoint(0), q = curve.GetEndPoint(1);
                area += p.CrossProduct(q).DotProduct(dir) / 2;
                Arc arc = curve as Arc;
                if (arc != null)
                {
                    double theta = arc.Length / arc.Radius;
                    double segment = arc.Radius * arc.Radius / 2 * (theta - Math.Sin(theta));
                    XYZ on = arc.PointOnArc;
                    area += (on - p).CrossProduct(q - on).DotProduct(dir) > 0 ? segment : -segment;
                }
            }
            return area;
        }
    }

    public static class GeometryCreationUtilities
    {
        public static Solid CreateExtrusionGeometry(IList<CurveLoop> profileLoops, XYZ extrusionDir, double extrusionDist)
        {
            // Only null or empty loops and a non-positive distance are refused here. Revit also
            // requires each loop to be closed and planar, and throws otherwise.
            if (profileLoops == null || profileLoops.Count == 0 || extrusionDist <= 0)
                throw new ArgumentException("The profile or the extrusion distance is not valid.");
            return new Solid(profileLoops.Cast<IEnumerable<Curve>>(), extrusionDir.Normalize() * extrusionDist, null);
        }
    }

    public class GeometryElement : GeometryObject, IEnumerable<GeometryObject>
    {
        private readonly List<GeometryObject> m_objects;

        internal GeometryElement(IEnumerable<GeometryObject> objects) { m_objects = objects.ToList(); }

        public IEnumerator<GeometryObject> GetEnumerator() { return m_objects.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public partial class Element
    {
        /// <summary>The element's geometry, or null when it has none.</summary>
        public GeometryElement get_Geometry(Options options)
        {
            IList<GeometryObject> objects = GetGeometryObjects() ?? GetHostGeometry(options);
            if (objects == null)
                return null;
            if (options != null && options.ComputeReferences)
                objects = objects.Select(o => o is Solid ? ((Solid)o).WithOwner(this) : o).ToList();
            return new GeometryElement(objects);
        }

        internal virtual IList<GeometryObject> GetGeometryObjects() { return null; }
    }
}
