// Stand-in for the parts of Revit's model API (Autodesk.Revit.DB, Autodesk.Revit.Creation) that the LBIM import
// uses: levels, grids, direct shapes, materials, walls, openings, void cuts, door/window flips, the document's
// categories and MEP routing preferences. Part of the plain in-memory host in stubs/RevitAPI, not Revit:
// each element keeps what it is given; nothing is regenerated.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Autodesk.Revit.DB
{
    public partial class Level
    {
        public static Level Create(Document document, double elevation)
        {
            Level level = new Level(document);
            level.Elevation = elevation;
            level.Name = "Level " + document.Elements.OfType<Level>().Count();
            return level;
        }

        public Reference GetPlaneReference() { return new Reference(this); }
    }

    public class Grid : Element
    {
        private Grid(Document document, Curve curve) : base(document)
        {
            Curve = curve;
            Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Grids);
        }

        public static Grid Create(Document document, Line line) { return new Grid(document, line); }

        public Curve Curve { get; private set; }
    }

    /// <summary>Keeps the shape it is set; its extent is that of the shape.</summary>
    public class DirectShape : Element
    {
        private List<GeometryObject> m_shape = new List<GeometryObject>();

        private DirectShape(Document document, ElementId categoryId) : base(document)
        {
            // Any category of the document is accepted here. Revit throws unless
            // DirectShape.IsValidCategoryId allows that category for direct shapes.
            Category = document.Settings.Categories.Cast<Category>().FirstOrDefault(c => c.Id == categoryId);
            if (Category == null)
                throw new ArgumentException("No category " + categoryId + ".");
        }

        public static DirectShape CreateElement(Document document, ElementId categoryId) { return new DirectShape(document, categoryId); }

        public string ApplicationId { get; set; }
        public string ApplicationDataId { get; set; }

        public void SetShape(IList<GeometryObject> shape)
        {
            // The shape is kept as given, with no check. Revit's SetShape validates the geometry
            // and throws on what a direct shape cannot hold.
            m_shape = shape.ToList();
            List<BoundingBoxXYZ> boxes = m_shape.OfType<Solid>().Select(s => s.GetBoundingBox()).ToList();
            BoundingBox = boxes.Count == 0 ? null : new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z)),
            };
        }

        public void SetName(string name) { Name = name; }

        internal override IList<GeometryObject> GetGeometryObjects() { return m_shape; }
    }

    public partial class Material
    {
        public static ElementId Create(Document document, string name)
        {
            if (document.Elements.OfType<Material>().Any(m => m.Name == name))
                throw new ArgumentException("A material named " + name + " exists already.");
            Material material = new Material(document);
            material.Name = name;
            material.Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Materials);
            return material.Id;
        }
    }

    public partial class WallType : HostObjAttributes
    {
        public WallType(Document document) : base(document) { }
    }

    public partial class Wall
    {
        /// <summary>
        /// A wall from its elevation profile (one closed chain of curves, each starting where the one before ends), on
        /// the level, with a base offset parameter; its location is the profile's lowest curve, run the other way.
        /// </summary>
        public static Wall Create(Document document, IList<Curve> profile, ElementId wallTypeId, ElementId levelId, bool structural)
        {
            if (!(document.GetElement(wallTypeId) is WallType) || !(document.GetElement(levelId) is Level))
                throw new ArgumentException("The wall type or the level is not valid.");
            for (int i = 0; i < profile.Count; i++)
                if (!profile[i].GetEndPoint(1).IsAlmostEqualTo(profile[(i + 1) % profile.Count].GetEndPoint(0), 0.0005233))
                    throw new ArgumentException("The profile is not one closed loop.");
            Wall wall = new Wall(document);
            wall.TypeId = wallTypeId;
            wall.LevelId = levelId;
            wall.Profile = profile.ToList();
            wall.Location = new LocationCurve(profile.OrderBy(c => c.GetEndPoint(0).Z + c.GetEndPoint(1).Z).First().CreateReversed());
            wall.Structural = structural;
            wall.Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Walls);
            // Only this one parameter is added, whereas a wall made in Revit carries its full set
            // of built-in parameters.
            wall.AddParameter(BuiltInParameter.WALL_BASE_OFFSET, StorageType.Double).Set(0.0);
            return wall;
        }

        public IList<Curve> Profile { get; private set; }
        public bool Structural { get; private set; }
    }

    /// <summary>Keeps which instances cut which host.</summary>
    public static class InstanceVoidCutUtils
    {
        private static readonly ConditionalWeakTable<Element, List<ElementId>> s_cuts = new ConditionalWeakTable<Element, List<ElementId>>();

        public static bool CanBeCutWithVoid(Element element) { return element is HostObject; }

        public static void AddInstanceVoidCut(Document document, Element element, Element cuttingInstance)
        {
            // Only the kinds of the two elements are checked here. Revit also requires the cutting
            // instance to be one whose voids can cut other elements.
            if (!CanBeCutWithVoid(element) || !(cuttingInstance is FamilyInstance))
                throw new ArgumentException("The element cannot be cut by this instance.");
            List<ElementId> cuts = s_cuts.GetOrCreateValue(element);
            if (!cuts.Contains(cuttingInstance.Id))
                cuts.Add(cuttingInstance.Id);
        }

        public static ICollection<ElementId> GetCuttingVoidInstances(Element element)
        {
            List<ElementId> cuts;
            return s_cuts.TryGetValue(element, out cuts) ? new List<ElementId>(cuts) : new List<ElementId>();
        }
    }

    public partial class FamilyInstance
    {
        private XYZ m_hand = XYZ.BasisX;
        private XYZ m_facing = XYZ.BasisY;

        public XYZ HandOrientation { get { return m_hand; } }
        public XYZ FacingOrientation { get { return m_facing; } }
        /// <summary>
        /// Both are always true here, whereas in Revit they depend on whether the family allows
        /// flipping.
        /// </summary>
        public bool CanFlipHand { get { return true; } }
        public bool CanFlipFacing { get { return true; } }
        public bool HandFlipped { get; private set; }
        public bool FacingFlipped { get; private set; }

        public bool flipHand() { m_hand = m_hand.Negate(); HandFlipped = !HandFlipped; return true; }
        public bool flipFacing() { m_facing = m_facing.Negate(); FacingFlipped = !FacingFlipped; return true; }
    }

    /// <summary>An opening cut into a host along a boundary.</summary>
    public partial class Opening : Element
    {
        internal Opening(Document document, Element host, CurveArray boundary) : this(document)
        {
            Host = host;
            BoundaryCurves = boundary;
        }

        public CurveArray BoundaryCurves { get; private set; }
    }

    /// <summary>The document's categories: one per built-in category, named after it.</summary>
    public class Categories : APIObject, IEnumerable
    {
        private readonly Dictionary<BuiltInCategory, Category> m_categories = new Dictionary<BuiltInCategory, Category>();

        internal Categories()
        {
            // Every enum value gets a category, named by its enum name minus the first four
            // characters. A Revit document holds only its own categories, under their display
            // names.
            foreach (BuiltInCategory bic in Enum.GetValues(typeof(BuiltInCategory)))
                if (bic != BuiltInCategory.INVALID && !m_categories.ContainsKey(bic))
                    m_categories[bic] = new Category(bic, bic.ToString().Substring(4));
        }

        public int Size { get { return m_categories.Count; } }
        public Category get_Item(BuiltInCategory category) { return m_categories[category]; }
        public IEnumerator GetEnumerator() { return m_categories.Values.GetEnumerator(); }
    }

    public class Settings : APIObject
    {
        internal Settings() { Categories = new Categories(); }

        public Categories Categories { get; private set; }
    }

    public partial class Document
    {
        private Settings m_settings;
        private Autodesk.Revit.Creation.Document m_create;

        public Settings Settings { get { return m_settings ?? (m_settings = new Settings()); } }

        public Autodesk.Revit.Creation.Document Create { get { return m_create ?? (m_create = new Autodesk.Revit.Creation.Document(this)); } }
    }

    public enum RoutingPreferenceRuleGroupType { Undefined = -1, Segments = 0, Elbows = 1, Junctions = 2, Crosses = 3, Transitions = 4, Unions = 5, MechanicalJoints = 6, TransitionsRectangularToRound = 7, TransitionsRectangularToOval = 8, TransitionsOvalToRound = 9 }

    public class RoutingPreferenceRule
    {
        public RoutingPreferenceRule(ElementId partId, string description) { PartId = partId; Description = description; }

        public ElementId PartId { get; private set; }
        public string Description { get; private set; }
    }

    /// <summary>Keeps the rules of each group in order.</summary>
    public class RoutingPreferenceManager
    {
        private readonly Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>> m_rules = new Dictionary<RoutingPreferenceRuleGroupType, List<RoutingPreferenceRule>>();

        public void AddRule(RoutingPreferenceRuleGroupType groupType, RoutingPreferenceRule rule)
        {
            List<RoutingPreferenceRule> rules;
            if (!m_rules.TryGetValue(groupType, out rules))
                m_rules[groupType] = rules = new List<RoutingPreferenceRule>();
            rules.Add(rule);
        }

        public int GetNumberOfRules(RoutingPreferenceRuleGroupType groupType)
        {
            List<RoutingPreferenceRule> rules;
            return m_rules.TryGetValue(groupType, out rules) ? rules.Count : 0;
        }

        public RoutingPreferenceRule GetRule(RoutingPreferenceRuleGroupType groupType, int index) { return m_rules[groupType][index]; }
    }

    public class MEPCurveType : ElementType
    {
        public MEPCurveType(Document document) : base(document) { RoutingPreferenceManager = new RoutingPreferenceManager(); }

        public RoutingPreferenceManager RoutingPreferenceManager { get; private set; }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    /// <summary>Document-level creation of a project document.</summary>
    public partial class Document : ItemFactoryBase
    {
        internal Document(Autodesk.Revit.DB.Document document) : base(document) { }

        public Opening NewOpening(Element host, CurveArray profile, bool pierceHost)
        {
            if (host == null || profile == null || profile.IsEmpty)
                throw new ArgumentException("The host or the profile is not valid.");
            // The pierceHost argument is ignored, and nothing is cut from the host.
            return new Opening(m_document, host, profile);
        }
    }
}
