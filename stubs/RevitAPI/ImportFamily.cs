// Stand-in for Revit's family editing API (Autodesk.Revit.DB, Autodesk.Revit.Creation) that the LBIM import's
// family builder uses: editing, loading and closing family documents, the family manager, sketch and reference
// planes, extrusions, sweeps, alignments and dimensions. Part of the plain in-memory host in stubs/RevitAPI, not
// Revit: a family document is an in-memory document; family files (.rfa, .rft) cannot be read, so loading one
// gives a family with an empty document; forms keep their profile and give the solid it sweeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.Creation;

namespace Autodesk.Revit.DB
{
    public enum BuiltInParameterGroup { INVALID = -1, PG_GEOMETRY = -5000107, PG_MATERIALS = -5000108, PG_DATA = -5000100 }

    public enum ParameterType { Invalid = 0, Text = 1, Integer = 2, Number = 3, Length = 4, Material = 12, YesNo = 10 }

    public enum ProfilePlaneLocation { Start = 0, End = 1 }

    public partial class Family
    {
        /// <summary>The family's own document (what EditFamily opens).</summary>
        internal Document FamilyDocument { get; set; }
    }

    public partial class Document
    {
        private FamilyManager m_familyManager;
        private FamilyItemFactory m_familyCreate;
        private Family m_ownerFamily;

        public FamilyManager FamilyManager { get { return IsFamilyDocument ? (m_familyManager ?? (m_familyManager = new FamilyManager())) : null; } }

        public FamilyItemFactory FamilyCreate { get { return IsFamilyDocument ? (m_familyCreate ?? (m_familyCreate = new FamilyItemFactory(this))) : null; } }

        public Family OwnerFamily { get { return IsFamilyDocument ? (m_ownerFamily ?? (m_ownerFamily = new Family(null) { Name = Title })) : null; } }

        public bool IsOpen { get; private set; } = true;

        public Document EditFamily(Family loadedFamily)
        {
            // A family document edits the families nested in it; a project the families loaded in it.
            if (loadedFamily == null || loadedFamily.Document != this)
                throw new ArgumentException("The family is not loaded in this document.");
            // Where the family has no document or its document was closed, the stub gives a new
            // empty family document, with no category, types or forms. Revit opens the loaded
            // family's own content instead.
            if (loadedFamily.FamilyDocument == null || !loadedFamily.FamilyDocument.IsOpen)
                loadedFamily.FamilyDocument = new Document(loadedFamily.Name) { IsFamilyDocument = true };
            return loadedFamily.FamilyDocument;
        }

        /// <summary>Loads this family document into the project: the family with one symbol per family type.</summary>
        public Family LoadFamily(Document projectDocument)
        {
            if (!IsFamilyDocument)
                throw new InvalidOperationException("This is not a family document.");
            Family family = new Family(projectDocument) { Name = Title, FamilyCategory = OwnerFamily.FamilyCategory };
            family.FamilyDocument = this;
            foreach (FamilyType type in FamilyManager.Types)
                new FamilySymbol(projectDocument, family) { Name = type.Name };
            return family;
        }

        /// <summary>
        /// Unlike Revit, which saves a modified document first when saveModified is true, this stub
        /// ignores the argument and writes nothing. It only marks the document closed, so a later
        /// EditFamily on its family hands out a new empty document.
        /// </summary>
        public bool Close(bool saveModified)
        {
            IsOpen = false;
            return true;
        }
    }

    public class FamilyType : APIObject
    {
        internal readonly Dictionary<FamilyParameter, object> m_values = new Dictionary<FamilyParameter, object>();

        internal FamilyType(string name) { Name = name; }

        public string Name { get; private set; }

        public double? AsDouble(FamilyParameter parameter) { object v; return m_values.TryGetValue(parameter, out v) ? v as double? : null; }
        public ElementId AsElementId(FamilyParameter parameter) { object v; return m_values.TryGetValue(parameter, out v) ? v as ElementId : null; }
    }

    public class FamilyParameter : APIObject
    {
        internal FamilyParameter(string name, bool isInstance, BuiltInParameter builtIn)
        {
            Definition = new Definition(name);
            IsInstance = isInstance;
            BuiltIn = builtIn;
            AssociatedParameters = new List<Parameter>();
        }

        public Definition Definition { get; private set; }
        public bool IsInstance { get; private set; }
        internal BuiltInParameter BuiltIn { get; private set; }
        public IList<Parameter> AssociatedParameters { get; private set; }
    }

    /// <summary>The family's parameters and types; values are set on the current type.</summary>
    public class FamilyManager : APIObject
    {
        private readonly List<FamilyParameter> m_parameters = new List<FamilyParameter>();
        private readonly List<FamilyType> m_types = new List<FamilyType>();

        internal FamilyManager()
        {
            m_parameters.Add(new FamilyParameter("族与类型", false, BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM));
        }

        public IList<FamilyParameter> Parameters { get { return m_parameters; } }
        public FamilyTypeSet Types { get { return new FamilyTypeSet(m_types); } }
        public FamilyType CurrentType { get; set; }

        public FamilyParameter get_Parameter(string name) { return m_parameters.FirstOrDefault(p => p.Definition.Name == name); }

        public FamilyParameter get_Parameter(BuiltInParameter parameterId) { return m_parameters.FirstOrDefault(p => p.BuiltIn == parameterId); }

        public FamilyParameter AddParameter(string parameterName, BuiltInParameterGroup parameterGroup, ParameterType parameterType, bool isInstance)
        {
            if (get_Parameter(parameterName) != null)
                throw new ArgumentException("The family has a parameter " + parameterName + " already.");
            FamilyParameter parameter = new FamilyParameter(parameterName, isInstance, BuiltInParameter.INVALID);
            m_parameters.Add(parameter);
            return parameter;
        }

        public void RemoveParameter(FamilyParameter familyParameter) { m_parameters.Remove(familyParameter); }

        public FamilyType NewType(string typeName)
        {
            if (m_types.Any(t => t.Name == typeName))
                throw new ArgumentException("The family has a type " + typeName + " already.");
            FamilyType type = new FamilyType(typeName);
            m_types.Add(type);
            CurrentType = type;
            return type;
        }

        public void Set(FamilyParameter familyParameter, double value) { Store(familyParameter, value); }

        public void Set(FamilyParameter familyParameter, ElementId value) { Store(familyParameter, value); }

        private void Store(FamilyParameter familyParameter, object value)
        {
            if (CurrentType == null)
                throw new InvalidOperationException("The family has no current type.");
            CurrentType.m_values[familyParameter] = value;
        }

        public bool CanElementParameterBeAssociated(Parameter elementParameter) { return elementParameter != null && !elementParameter.IsReadOnly; }

        public void AssociateElementParameterToFamilyParameter(Parameter elementParameter, FamilyParameter familyParameter)
        {
            if (familyParameter != null && !familyParameter.AssociatedParameters.Contains(elementParameter))
                familyParameter.AssociatedParameters.Add(elementParameter);
        }
    }

    public class SketchPlane : Element
    {
        private readonly Plane m_plane;

        private SketchPlane(Document document, Plane plane) : base(document) { m_plane = plane; }

        public static SketchPlane Create(Document document, Plane plane) { return new SketchPlane(document, plane); }

        public Plane GetPlane() { return m_plane; }
    }

    public class ReferencePlane : Element
    {
        internal ReferencePlane(Document document, XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec) : base(document)
        {
            BubbleEnd = bubbleEnd;
            FreeEnd = freeEnd;
            Normal = (freeEnd - bubbleEnd).CrossProduct(cutVec).Normalize();
        }

        public XYZ BubbleEnd { get; private set; }
        public XYZ FreeEnd { get; private set; }
        public XYZ Normal { get; private set; }

        public Plane GetPlane() { return Plane.CreateByNormalAndOrigin(Normal, BubbleEnd); }

        public Reference GetReference() { return new Reference(this); }
    }

    public class Dimension : Element
    {
        internal Dimension(Document document, IEnumerable<Reference> references) : base(document) { References = references.ToList(); }

        public IList<Reference> References { get; private set; }
        public FamilyParameter FamilyLabel { get; set; }
    }

    public class CurveElement : Element
    {
        public CurveElement(Document document) : base(document) { }
    }

    /// <summary>A solid form of a family: the solid it sweeps is its geometry.</summary>
    public class GenericForm : Element
    {
        private readonly Solid m_solid;

        internal GenericForm(Document document, Solid solid) : base(document)
        {
            m_solid = solid;
            AddParameter(BuiltInParameter.ELEM_PARTITION_PARAM, StorageType.ElementId);
        }

        internal override IList<GeometryObject> GetGeometryObjects() { return new List<GeometryObject> { m_solid }; }
    }

    public class Extrusion : GenericForm
    {
        internal Extrusion(Document document, Solid solid) : base(document, solid) { }
    }

    public class Sweep : GenericForm
    {
        internal Sweep(Document document, Solid solid) : base(document, solid) { }
    }

    public class SweepProfile : APIObject
    {
    }

    public class CurveLoopsProfile : SweepProfile
    {
        internal CurveLoopsProfile(CurveArrArray profile) { Profile = profile; }

        public CurveArrArray Profile { get; private set; }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class ItemFactoryBase
    {
        protected readonly Autodesk.Revit.DB.Document m_document;

        internal ItemFactoryBase(Autodesk.Revit.DB.Document document) { m_document = document; }

        /// <summary>
        /// The view and the line are ignored here, and only the references are kept. In Revit the
        /// dimension is drawn in that view along the line.
        /// </summary>
        public Dimension NewDimension(View view, Line line, ReferenceArray references)
        {
            return new Dimension(m_document, references.Cast<Reference>());
        }
    }

    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(Autodesk.Revit.DB.Document document) : base(document) { }

        /// <summary>The profile (drawn on the sketch plane) extruded along the plane's normal to the end offset.</summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            // isSolid is ignored, so a void extrusion comes out as a solid one. In Revit, false
            // makes a void form.
            if (profile == null || profile.IsEmpty || end == 0)
                throw new ArgumentException("The profile or the extrusion end is not valid.");
            XYZ normal = sketchPlane.GetPlane().Normal;
            Solid solid = new Solid(profile.Cast<CurveArray>().Select(a => a.Cast<Curve>()), normal * end, null);
            return new Extrusion(m_document, solid);
        }

        /// <summary>
        /// The profile's (x, y) set square to the path at its start (x across it horizontally, y the rest) and
        /// swept along the straight path.
        /// </summary>
        public Sweep NewSweep(bool isSolid, CurveArray path, SketchPlane pathPlane, SweepProfile profile, int profileLocationCurveIndex, ProfilePlaneLocation profilePlaneLocation)
        {
            // isSolid, pathPlane, profileLocationCurveIndex and profilePlaneLocation are all
            // ignored. Only a path of exactly one straight line is accepted, while Revit also
            // sweeps along arcs and paths of several curves.
            CurveLoopsProfile loops = profile as CurveLoopsProfile;
            Line line = path.Size == 1 ? path[0] as Line : null;
            if (loops == null || line == null)
                throw new ArgumentException("Only one straight path and a curve-loop profile are supported.");
            XYZ start = line.GetEndPoint(0);
            XYZ d = line.Direction;
            XYZ u = Math.Abs(d.Z) > 0.9 ? XYZ.BasisX : XYZ.BasisZ.CrossProduct(d).Normalize();
            Transform place = new Transform { Origin = start, BasisX = u, BasisY = d.CrossProduct(u), BasisZ = d };
            Solid solid = new Solid(loops.Profile.Cast<CurveArray>().Select(a => a.Cast<Curve>().Select(c => c.CreateTransformed(place))), d * line.Length, null);
            return new Sweep(m_document, solid);
        }

        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            if (reference1 == null || reference2 == null)
                throw new ArgumentException("Both references are needed.");
            // The view is ignored, and no check is made that the two references can be aligned.
            // Revit rejects references that cannot be aligned.
            return new Dimension(m_document, new[] { reference1, reference2 });
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            // pView is ignored, so the plane is not tied to any view as it would be in Revit.
            return new ReferencePlane(m_document, bubbleEnd, freeEnd, cutVec);
        }
    }
}
