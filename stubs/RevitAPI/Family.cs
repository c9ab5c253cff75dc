// Stand-in for Revit's family files, family instances and the project-side creation that the LBIM import's
// handlers use (Autodesk.Revit.DB, .Structure, .Creation): reading a family file or template, placing family
// instances, floors, wall types with their layers. Part of the plain in-memory host in stubs/RevitAPI, not Revit:
// an instance keeps the point or curve, level and host it is given; its geometry is its family's solids placed by
// its transform (location, hand, facing, up), so flips mirror it; nothing flexes with the family's levels or planes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType { NonStructural = 0, Beam = 1, Brace = 2, Column = 3, Footing = 4, UnknownFraming = 5 }
}

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The stand-in's family file (.rfa) or template (.rft): plain text, the first line the family's built-in
    /// category, then one element a line: "Level name elevation-mm", "ReferencePlane name x-mm" (a plane square to
    /// X), "ViewSection name", "Parameter name" (a length type parameter).
    /// </summary>
    internal static class FamilyFile
    {
        private const double Ft = 0.0032808398950131;

        internal static Document Read(string path, string title)
        {
            Document doc = new Document(title) { IsFamilyDocument = true };
            string[] lines = File.ReadAllLines(path);
            BuiltInCategory category;
            if (lines.Length > 0 && Enum.TryParse(lines[0].Trim(), out category))
                doc.OwnerFamily.FamilyCategory = new Category(category, category.ToString());
            foreach (string line in lines.Skip(1))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length < 2)
                    continue;
                double mm = f.Length > 2 ? double.Parse(f[2], CultureInfo.InvariantCulture) * Ft : 0;
                if (f[0] == "Level")
                    new Level(doc) { Name = f[1], Elevation = mm };
                else if (f[0] == "ReferencePlane")
                    new ReferencePlane(doc, new XYZ(mm, 0, 0), new XYZ(mm, 1, 0), XYZ.BasisZ) { Name = f[1] };
                else if (f[0] == "ViewSection")
                    new ViewSection(doc) { Name = f[1] };
                else if (f[0] == "Parameter")
                    doc.FamilyManager.AddParameter(f[1], BuiltInParameterGroup.PG_GEOMETRY, ParameterType.Length, false);
            }
            return doc;
        }
    }

    public partial class Solid
    {
        internal Solid Transformed(Transform t)
        {
            return new Solid(m_loops.Select(l => l.Select(c => c.CreateTransformed(t))), t.OfVector(m_sweep), m_owner);
        }
    }

    public static class SolidUtils
    {
        public static Solid CreateTransformed(Solid solid, Transform transform) { return solid.Transformed(transform); }
    }

    public partial class FamilyInstance
    {
        private XYZ m_up = XYZ.BasisZ;

        public StructuralType StructuralType { get; internal set; }

        /// <summary>Origin the location point (or the location curve's start); basis hand, facing and up.</summary>
        public Transform GetTransform()
        {
            LocationPoint point = Location as LocationPoint;
            LocationCurve curve = Location as LocationCurve;
            XYZ origin = point != null ? point.Point : curve != null ? curve.Curve.GetEndPoint(0) : XYZ.Zero;
            return new Transform { Origin = origin, BasisX = m_hand, BasisY = m_facing, BasisZ = m_up };
        }

        internal void Orient(XYZ hand)
        {
            m_hand = hand.Normalize();
            XYZ facing = XYZ.BasisZ.CrossProduct(m_hand);
            m_facing = facing.GetLength() < 1e-9 ? XYZ.BasisY : facing.Normalize();
            m_up = m_hand.CrossProduct(m_facing);
        }

        /// <summary>The solids of the family's forms, placed by the instance's transform.</summary>
        internal override IList<GeometryObject> GetGeometryObjects()
        {
            Document familyDoc = Symbol == null || Symbol.Family == null ? null : Symbol.Family.FamilyDocument;
            if (familyDoc == null)
                return null;
            Transform t = GetTransform();
            return familyDoc.Elements.OfType<GenericForm>().SelectMany(f => f.GetGeometryObjects()).OfType<Solid>()
                .Select(s => (GeometryObject)s.Transformed(t)).ToList();
        }
    }

    public partial class Floor
    {
        public CurveArray Profile { get; internal set; }
    }

    /// <summary>A wall type keeps its layers; its width is theirs.</summary>
    public partial class WallType
    {
        public double Width { get { return CompoundStructure == null ? 0 : CompoundStructure.GetWidth(); } }

        public void SetCompoundStructure(CompoundStructure structure) { CompoundStructure = structure; }

        public ElementType Duplicate(string name)
        {
            if (Document.Elements.OfType<WallType>().Any(t => t.Name == name))
                throw new ArgumentException("A wall type named " + name + " exists already.");
            return new WallType(Document) { Name = name, Category = Category, CompoundStructure = CompoundStructure };
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public partial class Document
    {
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return Place(new LocationPoint(location), symbol, level, structuralType, XYZ.BasisX);
        }

        /// <summary>A curve-driven instance (a beam): the family's x runs along the curve from its start.</summary>
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            return Place(new LocationCurve(curve), symbol, level, structuralType, curve.GetEndPoint(1) - curve.GetEndPoint(0));
        }

        /// <summary>An instance in a wall: its hand runs along the wall (the first level line of the wall's profile).</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level, StructuralType structuralType)
        {
            Wall wall = host as Wall;
            Line along = wall == null || wall.Profile == null ? null : wall.Profile.OfType<Line>().FirstOrDefault(l => Math.Abs(l.Direction.Z) < 1e-9);
            if (along == null)
                throw new ArgumentException("The host is not a wall.");
            FamilyInstance instance = Place(new LocationPoint(location), symbol, level, structuralType, along.Direction);
            instance.Host = host;
            return instance;
        }

        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural)
        {
            if (profile == null || profile.IsEmpty || floorType == null || level == null)
                throw new ArgumentException("The profile, the floor type or the level is not valid.");
            Floor floor = new Floor(m_document) { Profile = profile, LevelId = level.Id, TypeId = floorType.Id };
            floor.Category = m_document.Settings.Categories.get_Item(BuiltInCategory.OST_Floors);
            return floor;
        }

        // The instance gets the family's instance parameters with its type's values; a column also gets its levels.
        private FamilyInstance Place(Location location, FamilySymbol symbol, Level level, StructuralType structuralType, XYZ hand)
        {
            if (symbol == null || !symbol.IsActive || level == null)
                throw new ArgumentException("The symbol is not active or the level is missing.");
            FamilyInstance instance = new FamilyInstance(m_document, symbol) { Location = location, LevelId = level.Id, StructuralType = structuralType };
            instance.Orient(hand);
            Autodesk.Revit.DB.Document familyDoc = symbol.Family == null ? null : symbol.Family.FamilyDocument;
            if (familyDoc != null)
            {
                FamilyType type = familyDoc.FamilyManager.Types.FirstOrDefault(t => t.Name == symbol.Name);
                foreach (FamilyParameter parameter in familyDoc.FamilyManager.Parameters.Where(p => p.IsInstance))
                    instance.AddParameter(parameter.Definition.Name, StorageType.Double).Set((type == null ? null : type.AsDouble(parameter)) ?? 0);
            }
            if (structuralType == StructuralType.Column)
            {
                instance.AddParameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM, StorageType.ElementId).Set(level.Id);
                instance.AddParameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM, StorageType.Double).Set(0.0);
                instance.AddParameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM, StorageType.ElementId).Set(level.Id);
                instance.AddParameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM, StorageType.Double).Set(0.0);
            }
            List<BoundingBoxXYZ> boxes = instance.get_Geometry(null).OfType<Solid>().Select(s => s.GetBoundingBox()).ToList();
            if (boxes.Count > 0)
                instance.BoundingBox = new BoundingBoxXYZ
                {
                    Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                    Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z)),
                };
            return instance;
        }
    }
}
