// Stand-in for the parts of the Revit API that the export (001) reads: detail levels, edge loops of faces,
// compound structures, curtain grids, meshes, MEP and structural element kinds. Plain in-memory objects the host
// (tests, example) fills in.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Mechanical { internal static class NamespaceAnchor { } }
namespace Autodesk.Revit.DB.Electrical { internal static class NamespaceAnchor { } }
namespace Autodesk.Revit.DB.Plumbing { internal static class NamespaceAnchor { } }


namespace Autodesk.Revit.DB
{
    using System.Linq;

    public enum ViewDetailLevel { Undefined = 0, Coarse = 1, Medium = 2, Fine = 3 }

    public partial class Options
    {
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Undefined;
    }

    public partial class Element
    {
        private readonly Dictionary<ViewDetailLevel, Solid> m_hostSolids = new Dictionary<ViewDetailLevel, Solid>();

        /// <summary>The host gives the element its body, for one detail level or (Undefined) for all.</summary>
        public void SetSolid(Solid solid, ViewDetailLevel level = ViewDetailLevel.Undefined) { m_hostSolids[level] = solid; }

        private IList<GeometryObject> GetHostGeometry(Options options)
        {
            Solid solid;
            ViewDetailLevel level = options == null ? ViewDetailLevel.Undefined : options.DetailLevel;
            if (!m_hostSolids.TryGetValue(level, out solid) && !m_hostSolids.TryGetValue(ViewDetailLevel.Undefined, out solid))
                return null;
            return new List<GeometryObject> { options != null && options.ComputeReferences ? solid.WithOwner(this) : solid };
        }

        /// <summary>
        /// returnPaintMaterials is ignored in this stub, which always gives the host-set
        /// MaterialIds; in Revit the flag chooses between the body's own materials and paint
        /// materials applied to faces.
        /// </summary>
        public ICollection<ElementId> GetMaterialIds(bool returnPaintMaterials)
        {
            return MaterialIds.ToList();
        }

        /// <summary>The materials of the element's body; the host sets them.</summary>
        public List<ElementId> MaterialIds { get; } = new List<ElementId>();

        /// <summary>
        /// This stub always gives null, unlike Revit, which returns the geometry object (face, edge
        /// and so on) that the reference points to.
        /// </summary>
        public GeometryObject GetGeometryObjectFromReference(Reference reference) { return null; }
    }

    public partial class Face
    {
        internal List<List<Curve>> m_edgeLoops = new List<List<Curve>>();

        public EdgeArrayArray EdgeLoops
        {
            get
            {
                EdgeArrayArray loops = new EdgeArrayArray();
                foreach (List<Curve> loop in m_edgeLoops)
                {
                    EdgeArray edges = new EdgeArray();
                    foreach (Curve curve in loop)
                        edges.Append(new Edge(curve));
                    loops.Append(edges);
                }
                return loops;
            }
        }
    }

    public class Edge : GeometryObject
    {
        private readonly Curve m_curve;

        internal Edge(Curve curve) { m_curve = curve; }

        public Curve AsCurve() { return m_curve; }
        public double ApproximateLength { get { return m_curve.Length; } }
    }

    public class EdgeArray : APIObject, IEnumerable
    {
        private readonly List<Edge> m_edges = new List<Edge>();

        public void Append(Edge edge) { m_edges.Add(edge); }
        public int Size { get { return m_edges.Count; } }
        public Edge this[int index] { get { return m_edges[index]; } }
        public IEnumerator GetEnumerator() { return m_edges.GetEnumerator(); }
    }

    public class EdgeArrayArray : APIObject, IEnumerable
    {
        private readonly List<EdgeArray> m_loops = new List<EdgeArray>();

        public void Append(EdgeArray loop) { m_loops.Add(loop); }
        public int Size { get { return m_loops.Count; } }
        public EdgeArray this[int index] { get { return m_loops[index]; } }
        public IEnumerator GetEnumerator() { return m_loops.GetEnumerator(); }
    }

    /// <summary>A placed family's geometry: the host gives it.</summary>
    public class GeometryInstance : GeometryObject
    {
        private readonly GeometryElement m_geometry;

        public GeometryInstance(IEnumerable<GeometryObject> objects) { m_geometry = new GeometryElement(objects); }

        public GeometryElement GetInstanceGeometry() { return m_geometry; }
    }

    public class MeshTriangle : APIObject
    {
    }

    public class Mesh : GeometryObject
    {
        /// <summary>
        /// This stub has no triangles: the count is fixed at 0 and get_Triangle throws for any
        /// index, whereas a Revit mesh reports and returns its real triangles.
        /// </summary>
        public int NumTriangles { get { return 0; } }
        public MeshTriangle get_Triangle(int index) { throw new ArgumentOutOfRangeException("index"); }
    }

    public class LocationCurve : Location
    {
        public LocationCurve(Curve curve) { Curve = curve; }

        public Curve Curve { get; set; }
    }

    public enum MaterialFunctionAssignment { None = 0, Structure = 1, Substrate = 2, Insulation = 3, Finish1 = 4, Finish2 = 5, Membrane = 100, StructuralDeck = 200 }

    public class CompoundStructureLayer
    {
        public CompoundStructureLayer(double width, MaterialFunctionAssignment function, ElementId materialId) { Width = width; Function = function; MaterialId = materialId; }

        public double Width { get; set; }
        public MaterialFunctionAssignment Function { get; set; }
        public ElementId MaterialId { get; set; }
    }

    /// <summary>Layers from the exterior (top) side; the core runs from the first to the last core index.</summary>
    public class CompoundStructure
    {
        private readonly List<CompoundStructureLayer> m_layers;
        private readonly int m_firstCore;
        private readonly int m_lastCore;

        public CompoundStructure(IList<CompoundStructureLayer> layers, int firstCore, int lastCore) { m_layers = layers.ToList(); m_firstCore = firstCore; m_lastCore = lastCore; }

        public static CompoundStructure CreateSingleLayerCompoundStructure(MaterialFunctionAssignment layerFunction, double width, ElementId materialId)
        {
            return new CompoundStructure(new[] { new CompoundStructureLayer(width, layerFunction, materialId) }, 0, 0);
        }

        public IList<CompoundStructureLayer> GetLayers() { return m_layers.ToList(); }
        public double GetWidth() { return m_layers.Sum(l => l.Width); }

        public int LayerCount { get { return m_layers.Count; } }
        public int GetFirstCoreLayerIndex() { return m_firstCore; }
        public int GetLastCoreLayerIndex() { return m_lastCore; }
        public double GetLayerWidth(int index) { return m_layers[index].Width; }
        public MaterialFunctionAssignment GetLayerFunction(int index) { return m_layers[index].Function; }
        public ElementId GetMaterialId(int index) { return m_layers[index].MaterialId; }
    }

    public class HostObjAttributes : ElementType
    {
        public HostObjAttributes(Document document) : base(document) { }

        public CompoundStructure CompoundStructure { get; set; }
        public CompoundStructure GetCompoundStructure() { return CompoundStructure; }
    }

    public partial class CurtainGrid : APIObject
    {
    }

    public partial class CurtainGridSet : APIObject, IEnumerable
    {
        private readonly List<CurtainGrid> m_grids = new List<CurtainGrid>();

        public int Size { get { return m_grids.Count; } }
        public IEnumerator GetEnumerator() { return m_grids.GetEnumerator(); }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    using System.Linq;

    public enum DistributionType { Uniform = 0, VaryingLength = 1 }

    public enum MultiplanarOption { IncludeOnlyPlanarCurves = 0, IncludeAllMultiplanarCurves = 1 }

    public class RebarShapeDrivenAccessor
    {
        internal RebarShapeDrivenAccessor(XYZ normal) { Normal = normal; }

        public XYZ Normal { get; private set; }
    }

    /// <summary>A rebar set: its centreline curves and the normal of their plane; the host sets them.</summary>
    public partial class Rebar : Element
    {
        public Rebar(Document document) : base(document) { }

        public bool FreeForm { get; set; }
        public DistributionType DistributionType { get; set; }
        public XYZ Normal { get; set; } = XYZ.BasisZ;
        public List<Curve> CenterlineCurves { get; } = new List<Curve>();

        public bool IsRebarFreeForm() { return FreeForm; }
        public RebarShapeDrivenAccessor GetShapeDrivenAccessor() { return new RebarShapeDrivenAccessor(Normal); }

        /// <summary>
        /// The four shaping arguments are ignored in this stub, which returns the plain curves for
        /// the bar position; in Revit they decide whether hooks and bend radii are dropped, whether
        /// self-intersection is adjusted, and whether out-of-plane curves are included.
        /// </summary>
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius, MultiplanarOption multiplanarOption, int barPositionIndex)
        {
            return GetBarPositionCurves(barPositionIndex);
        }
    }

    public partial class RebarInSystem : Element
    {
        public RebarInSystem(Document document) : base(document) { }

        public XYZ Normal { get; set; } = XYZ.BasisZ;
        public List<Curve> CenterlineCurves { get; } = new List<Curve>();

        /// <summary>
        /// All three flags are ignored in this stub, which returns a copy of the host-set curves;
        /// in Revit they control hook and bend-radius suppression and self-intersection adjustment.
        /// </summary>
        public IList<Curve> GetCenterlineCurves(bool adjustForSelfIntersection, bool suppressHooks, bool suppressBendRadius)
        {
            return CenterlineCurves.ToList();
        }
    }

    /// <summary>An element's analytical model: its curve; the host sets it.</summary>
    public class AnalyticalModel : Element
    {
        public AnalyticalModel(Document document) : base(document) { }

        public Curve Curve { get; set; }
        public Curve GetCurve() { return Curve; }
    }
}

namespace Autodesk.Revit.DB
{
    using System.Linq;

    public class FamilyTypeSet : IEnumerable<FamilyType>
    {
        private readonly List<FamilyType> m_types;

        internal FamilyTypeSet(IEnumerable<FamilyType> types) { m_types = types.ToList(); }

        public int Size { get { return m_types.Count; } }
        public FamilyTypeSetIterator ForwardIterator() { return new FamilyTypeSetIterator(m_types); }
        public IEnumerator<FamilyType> GetEnumerator() { return m_types.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class FamilyTypeSetIterator
    {
        private readonly List<FamilyType> m_types;
        private int m_index = -1;

        internal FamilyTypeSetIterator(List<FamilyType> types) { m_types = types; }

        public void Reset() { m_index = -1; }
        public bool MoveNext() { return ++m_index < m_types.Count; }
        public object Current { get { return m_types[m_index]; } }
    }

    public partial class FamilyInstance
    {
        /// <summary>The family's own (unplaced) geometry: its symbol's.</summary>
        public GeometryElement GetOriginalGeometry(Options options) { return Symbol == null ? null : Symbol.get_Geometry(options); }

        public MEPModel MEPModel { get; set; }
    }

    public enum PartType { Undefined = 0, Elbow = 5, Tee = 6, Transition = 7, Cross = 8, Cap = 9, TapPerpendicular = 10, TapAdjustable = 11, Offset = 12, Union = 13 }

    public class MEPModel : APIObject
    {
        public ConnectorManager ConnectorManager { get; } = new ConnectorManager();
    }

    public class MechanicalFitting : MEPModel
    {
        public PartType PartType { get; set; }
    }

    public class ConnectorManager : APIObject
    {
        public ConnectorSet Connectors { get; } = new ConnectorSet();
    }

    public partial class ConnectorSet : APIObject, IEnumerable
    {
        private readonly List<Connector> m_connectors = new List<Connector>();

        public bool Insert(Connector connector) { m_connectors.Add(connector); return true; }
        public int Size { get { return m_connectors.Count; } }
        public IEnumerator GetEnumerator() { return m_connectors.GetEnumerator(); }
    }

    /// <summary>A connector of its owner; connecting two links each to the other.</summary>
    public partial class Connector : APIObject
    {
        public Connector(Element owner, XYZ origin) { Owner = owner; Origin = origin; }

        public Element Owner { get; private set; }
        public XYZ Origin { get; private set; }
        public ConnectorSet AllRefs { get; } = new ConnectorSet();
        public bool IsConnected { get { return AllRefs.Size > 0; } }

        public void ConnectTo(Connector other) { AllRefs.Insert(other); other.AllRefs.Insert(this); }
    }

    public enum WallKind { Unknown = -1, Basic = 0, Curtain = 1, Stacked = 2 }

    public partial class WallType
    {
        public WallKind Kind { get; set; } = WallKind.Basic;
    }

    public partial class Wall
    {
        public WallType WallType { get { return Document.GetElement(GetTypeId()) as WallType; } }
        public CurtainGrid CurtainGrid { get; set; }
    }

    public class FloorType : HostObjAttributes
    {
        public FloorType(Document document) : base(document) { }

        public bool IsFoundationSlab { get; set; }
    }

    public partial class Floor
    {
        public FloorType FloorType { get { return Document.GetElement(GetTypeId()) as FloorType; } }
    }

    public class RoofType : HostObjAttributes
    {
        public RoofType(Document document) : base(document) { }
    }

    public class RoofBase : HostObject
    {
        public RoofBase(Document document) : base(document) { }

        public RoofType RoofType { get { return Document.GetElement(GetTypeId()) as RoofType; } }
        public CurtainGridSet CurtainGrids { get; set; }
    }

    public class FootPrintRoof : RoofBase
    {
        public FootPrintRoof(Document document) : base(document) { }
    }

    public class ExtrusionRoof : RoofBase
    {
        public ExtrusionRoof(Document document) : base(document) { }
    }

    public class CurtainSystem : HostObject
    {
        public CurtainSystem(Document document) : base(document) { }

        public CurtainGridSet CurtainGrids { get; set; }
    }

    public class WallFoundationType : ElementType
    {
        public WallFoundationType(Document document) : base(document) { }
    }

    public partial class WallFoundation
    {
        public Structure.AnalyticalModel AnalyticalModel { get; set; }
        public Structure.AnalyticalModel GetAnalyticalModel() { return AnalyticalModel; }
    }

    public static class HostObjectUtils
    {
        /// <summary>References to the upward faces of the host's body.</summary>
        public static IList<Reference> GetTopFaces(HostObject host)
        {
            GeometryElement geometry = host.get_Geometry(new Options { ComputeReferences = true });
            if (geometry == null)
                return new List<Reference>();
            // This stub counts only planar faces whose normal points almost straight up (Z above
            // 0.9999), so sloped roof tops give nothing. Revit's GetTopFaces also returns sloped
            // and curved top faces of the host.
            return geometry.OfType<Solid>().SelectMany(s => s.Faces.Cast<Face>()).OfType<PlanarFace>()
                .Where(f => f.FaceNormal.Z > 0.9999).Select(f => f.Reference).ToList();
        }
    }

    public enum SetComparisonResult { Disjoint = 2, Overlap = 4, Subset = 8, Superset = 16, Equal = 64 }

    public class IntersectionResult : APIObject
    {
        internal IntersectionResult(XYZ point) { XYZPoint = point; }

        public XYZ XYZPoint { get; private set; }
    }

    public class IntersectionResultArray : APIObject, IEnumerable
    {
        internal readonly List<IntersectionResult> m_results = new List<IntersectionResult>();

        public int Size { get { return m_results.Count; } }
        public IntersectionResult this[int index] { get { return m_results[index]; } }
        public IEnumerator GetEnumerator() { return m_results.GetEnumerator(); }
    }

    public partial class Curve
    {
        /// <summary>Point (Origin) and unit tangent (BasisX) at a parameter along the curve (0–1 when normalized).</summary>
        public Transform ComputeDerivatives(double parameter, bool normalized)
        {
            // This stub approximates the curve by its tessellation, taking a unit chord direction
            // as BasisX and leaving BasisY and BasisZ as identity. Revit returns exact
            // derivatives, with BasisX the unnormalised first derivative and BasisY the second.
            // With an unnormalised parameter the stub also treats the value as a length along the
            // curve.
            IList<XYZ> points = Tessellate();
            double t = normalized ? parameter : parameter / Length;
            int i = Math.Min(points.Count - 2, Math.Max(0, (int)(t * (points.Count - 1))));
            Transform frame = Transform.Identity;
            frame.BasisX = (points[i + 1] - points[i]).Normalize();
            frame.Origin = points[i] + (points[i + 1] - points[i]) * (t * (points.Count - 1) - i);
            return frame;
        }
    }

    public partial class Line
    {
        public XYZ Origin { get { return GetEndPoint(0); } }

        /// <summary>Two bounded lines: crossing or touching at one point (Overlap, with it), collinear and sharing a stretch (Equal), else Disjoint.</summary>
        public SetComparisonResult Intersect(Curve curve, out IntersectionResultArray results)
        {
            results = null;
            Line other = curve as Line;
            // This stub throws for any curve that is not a Line, unlike Revit, which intersects
            // lines with arcs and other curve kinds. For collinear lines that share a stretch it
            // returns Equal with results left null.
            if (other == null)
                throw new NotSupportedException("The stand-in intersects lines only.");
            XYZ p = GetEndPoint(0), d = GetEndPoint(1) - p, q = other.GetEndPoint(0), e = other.GetEndPoint(1) - q;
            XYZ n = d.CrossProduct(e);
            double n2 = n.DotProduct(n);
            if (n2 < 1e-18)
            {
                if ((q - p).CrossProduct(d).GetLength() > 1e-9)
                    return SetComparisonResult.Disjoint;
                double a = (q - p).DotProduct(d) / d.DotProduct(d), b = (q + e - p).DotProduct(d) / d.DotProduct(d);
                return Math.Max(a, b) < -1e-9 || Math.Min(a, b) > 1 + 1e-9 ? SetComparisonResult.Disjoint : SetComparisonResult.Equal;
            }
            double s = (q - p).CrossProduct(e).DotProduct(n) / n2, u = (q - p).CrossProduct(d).DotProduct(n) / n2;
            XYZ x = p + d * s;
            if (s < -1e-9 || s > 1 + 1e-9 || u < -1e-9 || u > 1 + 1e-9 || x.DistanceTo(q + e * u) > 1e-9)
                return SetComparisonResult.Disjoint;
            results = new IntersectionResultArray();
            results.m_results.Add(new IntersectionResult(x));
            return SetComparisonResult.Overlap;
        }
    }

    public partial class Transform
    {
        public void set_Basis(int index, XYZ basis)
        {
            if (index == 0) BasisX = basis;
            else if (index == 1) BasisY = basis;
            else BasisZ = basis;
        }

        /// <summary>The inverse of this (rotation part orthonormal) transform.</summary>
        public Transform Inverse
        {
            get
            {
                Transform inverse = new Transform();
                inverse.BasisX = new XYZ(BasisX.X, BasisY.X, BasisZ.X);
                inverse.BasisY = new XYZ(BasisX.Y, BasisY.Y, BasisZ.Y);
                inverse.BasisZ = new XYZ(BasisX.Z, BasisY.Z, BasisZ.Z);
                inverse.Origin = inverse.OfVector(Origin).Negate();
                return inverse;
            }
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class TopRail : Element
    {
        public TopRail(Document document) : base(document) { }
    }

    public partial class RailingType : ElementType
    {
        public RailingType(Document document) : base(document) { }
    }

    public partial class Railing : Element
    {
        public Railing(Document document) : base(document) { }

        public ElementId TopRail { get; set; }
    }
}
