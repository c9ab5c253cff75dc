// Stand-in for Revit's custom export (Autodesk.Revit.DB.CustomExporter, IExportContext and the render nodes) that
// 002's PDS export drives. Part of the plain in-memory host in stubs/RevitAPI, not Revit: Export walks the view's
// visible elements in document order (Start, the view, each element with its instance, its category's material,
// each face of its solids as a triangle mesh, Finish). A solid's ends are fanned from the outer loop's first point
// (right for convex profiles); its sides are strips along each curve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum RenderNodeAction { Proceed = 0, Skip = 1 }

    public class RenderNode : APIObject { }

    public class ViewNode : RenderNode
    {
        internal ViewNode(View view) { ViewId = view.Id; }

        public ElementId ViewId { get; private set; }
    }

    public class InstanceNode : RenderNode
    {
        private readonly Transform m_transform;
        private readonly ElementId m_symbolId;

        internal InstanceNode(Transform transform, ElementId symbolId) { m_transform = transform; m_symbolId = symbolId; }

        public Transform GetTransform() { return m_transform; }
        public ElementId GetSymbolId() { return m_symbolId; }
    }

    public class LinkNode : InstanceNode
    {
        private readonly Document m_document;

        internal LinkNode(Document document, Transform transform, ElementId symbolId) : base(transform, symbolId) { m_document = document; }

        public Document GetDocument() { return m_document; }
    }

    public class FaceNode : RenderNode
    {
        private readonly Face m_face;

        internal FaceNode(Face face) { m_face = face; }

        public Face GetFace() { return m_face; }
    }

    public class RPCNode : RenderNode { }

    public class LightNode : RenderNode { }

    public class MaterialNode : RenderNode
    {
        internal MaterialNode(Material material)
        {
            MaterialId = material == null ? ElementId.InvalidElementId : material.Id;
            Color = material == null ? Color.InvalidColorValue : material.Color;
            ThumbnailFile = "";
        }

        public ElementId MaterialId { get; private set; }
        public Color Color { get; private set; }
        public double Transparency { get; set; }
        public string ThumbnailFile { get; private set; }
    }

    public class PolymeshFacet : APIObject
    {
        internal PolymeshFacet(int v1, int v2, int v3) { V1 = v1; V2 = v2; V3 = v3; }

        public int V1 { get; private set; }
        public int V2 { get; private set; }
        public int V3 { get; private set; }
    }

    public class PolymeshTopology : APIObject
    {
        private readonly List<XYZ> m_points = new List<XYZ>();
        private readonly List<PolymeshFacet> m_facets = new List<PolymeshFacet>();

        internal PolymeshTopology(IEnumerable<XYZ[]> triangles)
        {
            foreach (XYZ[] t in triangles)
            {
                m_facets.Add(new PolymeshFacet(m_points.Count, m_points.Count + 1, m_points.Count + 2));
                m_points.AddRange(t);
            }
        }

        public int NumberOfPoints { get { return m_points.Count; } }
        public int NumberOfFacets { get { return m_facets.Count; } }
        public IList<XYZ> GetPoints() { return m_points.ToList(); }
        public IList<PolymeshFacet> GetFacets() { return m_facets.ToList(); }
    }

    public interface IExportContext
    {
        bool Start();
        void Finish();
        bool IsCanceled();
        RenderNodeAction OnViewBegin(ViewNode node);
        void OnViewEnd(ElementId elementId);
        RenderNodeAction OnElementBegin(ElementId elementId);
        void OnElementEnd(ElementId elementId);
        RenderNodeAction OnInstanceBegin(InstanceNode node);
        void OnInstanceEnd(InstanceNode node);
        RenderNodeAction OnLinkBegin(LinkNode node);
        void OnLinkEnd(LinkNode node);
        RenderNodeAction OnFaceBegin(FaceNode node);
        void OnFaceEnd(FaceNode node);
        void OnRPC(RPCNode node);
        void OnLight(LightNode node);
        void OnMaterial(MaterialNode node);
        void OnPolymesh(PolymeshTopology node);
    }

    public class CustomExporter : IDisposable
    {
        private readonly Document m_document;
        private readonly IExportContext m_context;

        public CustomExporter(Document document, IExportContext context) { m_document = document; m_context = context; }

        public bool IncludeGeometricObjects { get; set; }
        public bool ShouldStopOnError { get; set; } = true;

        public void Export(View3D view)
        {
            if (view == null)
                throw new ArgumentNullException("view");
            if (!m_context.Start())
                return;
            try
            {
                if (m_context.OnViewBegin(new ViewNode(view)) == RenderNodeAction.Proceed)
                {
                    Options options = new Options { View = view, DetailLevel = view.DetailLevel };
                    foreach (Element element in m_document.Elements.ToList())
                    {
                        if (m_context.IsCanceled())
                            break;
                        GeometryElement geometry = IsShown(element, view) ? element.get_Geometry(options) : null;
                        if (geometry == null)
                            continue;
                        try
                        {
                            ExportElement(element, geometry);
                        }
                        catch (Exception)
                        {
                            if (ShouldStopOnError)
                                throw;
                        }
                    }
                }
                m_context.OnViewEnd(view.Id);
            }
            finally
            {
                m_context.Finish();
            }
        }

        private static bool IsShown(Element element, View view)
        {
            if (element is ElementType || element is View || element.Category == null || view.GetCategoryHidden(element.Category.Id))
                return false;
            return !(view.AreModelCategoriesHidden && element.Category.CategoryType == CategoryType.Model);
        }

        private void ExportElement(Element element, GeometryElement geometry)
        {
            if (m_context.OnElementBegin(element.Id) != RenderNodeAction.Proceed)
                return;
            InstanceNode instance = element is FamilyInstance ? new InstanceNode(Transform.Identity, element.GetTypeId()) : null;
            if (instance == null || m_context.OnInstanceBegin(instance) == RenderNodeAction.Proceed)
            {
                m_context.OnMaterial(new MaterialNode(element.Category.Material));
                foreach (Solid solid in geometry.OfType<Solid>())
                {
                    FaceArray faces = solid.Faces;
                    List<List<XYZ[]>> meshes = solid.TriangulateFaces();
                    for (int i = 0; i < faces.Size; i++)
                    {
                        FaceNode node = new FaceNode(faces[i]);
                        if (m_context.OnFaceBegin(node) == RenderNodeAction.Proceed)
                            m_context.OnPolymesh(new PolymeshTopology(meshes[i]));
                        m_context.OnFaceEnd(node);
                    }
                }
            }
            if (instance != null)
                m_context.OnInstanceEnd(instance);
            m_context.OnElementEnd(element.Id);
        }

        public void Dispose() { }
    }

    public partial class Solid
    {
        /// <summary>Triangles of each face, in the order of Faces: the two ends, then one side per curve of each loop.</summary>
        internal List<List<XYZ[]>> TriangulateFaces()
        {
            List<List<XYZ[]>> faces = new List<List<XYZ[]>>();
            if (m_loops.Count == 0)
                return faces;
            List<XYZ> outer = m_loops[0].SelectMany(c => c.Tessellate().Take(c.Tessellate().Count - 1)).ToList();
            List<XYZ[]> bottom = new List<XYZ[]>(), top = new List<XYZ[]>();
            for (int i = 1; i + 1 < outer.Count; i++)
            {
                bottom.Add(new[] { outer[0], outer[i + 1], outer[i] });
                top.Add(new[] { outer[0] + m_sweep, outer[i] + m_sweep, outer[i + 1] + m_sweep });
            }
            faces.Add(bottom);
            faces.Add(top);
            foreach (Curve curve in m_loops.SelectMany(l => l))
            {
                IList<XYZ> p = curve.Tessellate();
                List<XYZ[]> side = new List<XYZ[]>();
                for (int i = 0; i + 1 < p.Count; i++)
                {
                    side.Add(new[] { p[i], p[i + 1], p[i + 1] + m_sweep });
                    side.Add(new[] { p[i], p[i + 1] + m_sweep, p[i] + m_sweep });
                }
                faces.Add(side);
            }
            return faces;
        }
    }
}
