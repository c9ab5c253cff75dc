/*
 * Builds small LBIM project models in code, saves each to a temporary file, imports it through
 * CAppDataMappingMgr into a fresh project and checks the Revit elements that result. Model
 * supplies two floors and the component types, Add appends a component with its own template, and
 * Import runs InitData, SetFloor with every floor, then RunAppDataMapping. Model lengths are
 * millimetres; the assertions convert them to feet with Ft and add the floor bottom, since
 * component heights count from their floor.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppDataMapToRevit.MappedEntry;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBIMKernel;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The LBIM import (003) of walls, columns, beams, foundations, openings and pits, behind the licence check.</summary>
    public class ImportComponentTests
    {
        /// <summary>
        /// Millimetres to feet, 1/304.8: the 500 mm bottom of F1 becomes about 1.6404 ft.
        /// </summary>
        private const double Ft = 0.0032808398950131;

        private static List<double[]> Poly(params double[][] vertices) { return vertices.ToList(); }

        /// <summary>
        /// Corners go (x0,y0), (x1,y0), (x1,y1), (x0,y1), counter-clockwise when x1 &gt; x0 and y1
        /// &gt; y0; swapping the corners reverses the winding. The fourth value of each vertex is
        /// its bulge, 0 here so every edge is straight.
        /// </summary>
        private static List<double[]> Rect(double x0, double y0, double x1, double y1, double z)
        {
            return Poly(new[] { x0, y0, z, 0 }, new[] { x1, y0, z, 0 }, new[] { x1, y1, z, 0 }, new[] { x0, y1, z, 0 });
        }

        /// <summary>
        /// Each component gets its own template with Id "T" + guid, so a test can set template
        /// parameters through model.Templates.Last() right after the call. Host holds the guid of
        /// the component it sits in, as d1 names w1.
        /// </summary>
        private static LbimComponent Add(LbimProjectModel model, string guid, int code, string floor, string family, string type, List<double[]> polyline, double[] extrusion, string host = "")
        {
            model.Templates.Add(new LbimTemplate { Id = "T" + guid, Family = family, Type = type });
            LbimComponent c = new LbimComponent { Guid = guid, Code = code, Floor = floor, Template = "T" + guid, Extrusion = extrusion, Host = host };
            c.Polylines.Add(polyline);
            model.Components.Add(c);
            return c;
        }

        /// <summary>Floors F1 (500 mm) and F2 (3500 mm), one big type per handler.</summary>
        private static LbimProjectModel Model()
        {
            LbimProjectModel model = new LbimProjectModel();
            model.Floors.Add(new LbimFloor { Id = "F1", Number = 1, Name = "1", OriginalName = "1", Property = "首层", Bottom = 500, Height = 3000 });
            model.Floors.Add(new LbimFloor { Id = "F2", Number = 2, Name = "2", OriginalName = "2", Property = "标准层", Bottom = 3500, Height = 3000 });
            int[] codes = { 800, 700, 900, 200, 1802, 1000, 306 };
            // Each code becomes a big type numbered code / 100 by integer division (1802 gives 18,
            // 306 gives 3) holding one sub-type with the full code, so the codes the tests pass to
            // Add are all listed.
            foreach (int code in codes)
                model.ComponentTypes.Add(new LbimComponentType { Code = code / 100, Name = "类" + code, SubTypes = { new LbimComponentType { Code = code, Name = "型" + code } } });
            return model;
        }

        /// <summary>Imports the model into a project whose template has a wall type and a floor type.</summary>
        internal static Document Import(LbimProjectModel model)
        {
            UIApplication app = ImportTests.NewHost();
            Document doc = app.ActiveUIDocument.Document;
            // Seeds the project with one wall type and one floor type, as the template in the
            // summary would.
            new WallType(doc) { Name = "基本墙" };
            new FloorType(doc) { Name = "常规 - 150mm" };
            string path = ImportTests.Write(model);
            using (CAppDataMappingMgr mgr = new CAppDataMappingMgr())
            {
                Assert.True(mgr.InitData(app, path));
                // Hands back every floor GetFloor lists, so components on all floors are imported.
                mgr.SetFloor(mgr.GetFloor().ToList());
                Assert.True(mgr.RunAppDataMapping(false));
            }
            File.Delete(path);
            return doc;
        }

        internal static FamilyInstance Instance(Document doc, BuiltInCategory category)
        {
            // Fails unless exactly one family instance of the category exists.
            return Assert.Single(doc.Elements.OfType<FamilyInstance>().Where(i => i.Category.Id.IntegerValue == (int)category));
        }

        internal static BoundingBoxXYZ Box(Element element)
        {
            // Expects the element's geometry to be a single solid; the cast throws otherwise.
            return ((Solid)element.get_Geometry(new Options()).Single()).GetBoundingBox();
        }

        internal static void Near(XYZ expected, XYZ actual) { Assert.True(expected.IsAlmostEqualTo(actual, 1e-9), expected + " != " + actual); }

        [Fact]
        public void WallColumnBeamFoundationDoorSlabOpeningAndPitReachTheModel()
        {
            LbimProjectModel model = Model();
            Add(model, "w1", 800, "F1", "砼墙", "Q200", Poly(new double[] { 0, 0, 0, 0 }, new double[] { 6000, 0, 0, 0 }), new double[] { 0, 0, 3000 });
            model.Templates.Last().Params["厚度"] = "200";
            Add(model, "c1", 700, "F1", "矩形柱", "KZ1", Rect(1000, 1000, 1400, 1400, 100), new double[] { 0, 0, 3000 });
            // The beam section lies in the plane x = 0, y from -100 to 100 and z from 2500 to
            // 3000, swept 6000 along x, so its axis starts at the section centre, (0, 0, (2500 +
            // 3000) / 2 = 2750) above the floor.
            Add(model, "b1", 900, "F1", "矩形梁", "KL1", Poly(new double[] { 0, -100, 2500, 0 }, new double[] { 0, 100, 2500, 0 }, new double[] { 0, 100, 3000, 0 }, new double[] { 0, -100, 3000, 0 }), new double[] { 6000, 0, 0 });
            // Footing runs from -600 up to 0, so its top sits on the floor level z1.
            Add(model, "f1", 200, "F1", "独立基础", "J1", Rect(3000, 3000, 4000, 4000, -600), new double[] { 0, 0, 600 });
            // The door outline spans y -100 to 100, the 200 mm thickness of w1, which hosts it.
            Add(model, "d1", 1802, "F1", "门联窗", "MLC1", Rect(1000, -100, 2000, 100, 0), new double[] { 0, 0, 2400 }, "w1");
            Add(model, "s1", 1000, "F1", "现浇板", "B120", Rect(0, 0, 6000, 6000, 3000), new double[] { 0, 0, -120 });
            // The slab hole and the pit, code 306, both name s1 as host and both come back as slab
            // openings, in the order added.
            Add(model, "o1", 1000, "F1", "板洞", "D1", Rect(500, 500, 1000, 1000, 3000), new double[] { 0, 0, -120 }, "s1");
            Add(model, "p1", 306, "F1", "井坑", "JK1", Rect(4500, 4500, 5500, 5500, 3000), new double[] { 0, 0, -120 }, "s1");
            Document doc = Import(model);
            Level l1 = doc.Elements.OfType<Level>().Single(l => l.Name == "1(首层)");
            Level l2 = doc.Elements.OfType<Level>().Single(l => l.Name == "2(标准层)");
            // Component heights count from their floor's bottom, so F1's 500 mm is added to each
            // expected z.
            double z1 = 500 * Ft;

            Wall wall = Assert.Single(doc.Elements.OfType<Wall>());
            WallType wallType = (WallType)doc.GetElement(wall.GetTypeId());
            // The new wall type is named family, underscore, type; its width comes from the
            // template's 厚度 value.
            Assert.Equal("砼墙_Q200", wallType.Name);
            Assert.Equal(200 * Ft, wallType.Width, 9);
            Assert.Equal(l1.Id, wall.LevelId);
            Assert.Equal(0, wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), 9);
            // Profile edge 0 starts at the wall's foot, and edge 1 runs along its top from x 0 to
            // 6000, 3000 mm above the floor.
            Near(new XYZ(0, 0, z1), wall.Profile[0].GetEndPoint(0));
            Near(new XYZ(0, 0, z1 + 3000 * Ft), wall.Profile[1].GetEndPoint(0));
            Near(new XYZ(6000 * Ft, 0, z1 + 3000 * Ft), wall.Profile[1].GetEndPoint(1));
            Assert.Equal(4, wall.Profile.Count);

            FamilyInstance column = Instance(doc, BuiltInCategory.OST_StructuralColumns);
            Assert.Equal("KZ1(4边)", column.Symbol.Name);
            Assert.Equal("矩形柱_KZ1(4边)", column.Symbol.Family.Name);
            Assert.Equal(l1.Id, column.LevelId);
            // Column base is 100 mm above F1; its top, 500 + 100 + 3000 = 3600 mm, lies 100 mm
            // above F2's 3500 mm bottom, so the top level is F2 with offset 100.
            Assert.Equal(l2.Id, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId());
            Assert.Equal(100 * Ft, column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).AsDouble(), 9);
            Assert.Equal(100 * Ft, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).AsDouble(), 9);
            Near(new XYZ(1000 * Ft, 1000 * Ft, z1 + 100 * Ft), Box(column).Min);
            Assert.Equal(400 * Ft, Box(column).Max.X - Box(column).Min.X, 9);

            FamilyInstance beam = Instance(doc, BuiltInCategory.OST_StructuralFraming);
            Assert.Equal("KL1(4边)", beam.Symbol.Name);
            Curve axis = ((LocationCurve)beam.Location).Curve;
            Assert.Equal(6000 * Ft, axis.Length, 9);
            Near(new XYZ(0, 0, z1 + 2750 * Ft), axis.GetEndPoint(0));
            Near(new XYZ(0, -100 * Ft, z1 + 2500 * Ft), Box(beam).Min);
            Assert.Equal(100 * Ft, Box(beam).Max.Y, 9);
            Assert.Equal(z1 + 3000 * Ft, Box(beam).Max.Z, 9);

            FamilyInstance footing = Instance(doc, BuiltInCategory.OST_StructuralFoundation);
            Assert.Equal("J1(4边)", footing.Symbol.Name);
            Assert.Equal(l1.Id, footing.LevelId);
            // 基础厚度 takes the 600 mm extrusion height.
            Assert.Equal(600 * Ft, footing.LookupParameter("基础厚度").AsDouble(), 9);
            Near(new XYZ(3000 * Ft, 3000 * Ft, z1 - 1), Box(footing).Min);
            Near(new XYZ(4000 * Ft, 4000 * Ft, z1), Box(footing).Max);

            FamilyInstance door = Instance(doc, BuiltInCategory.OST_Doors);
            Assert.Equal("MLC1(4边)", door.Symbol.Name);
            Assert.Same(wall, door.Host);
            Assert.Equal(l1.Id, door.LevelId);
            Assert.False(door.HandFlipped || door.FacingFlipped);
            Near(new XYZ(1000 * Ft, -100 * Ft, z1), Box(door).Min);
            Assert.Equal(2000 * Ft, Box(door).Max.X, 9);
            Assert.Equal(100 * Ft, Box(door).Max.Y, 9);
            // The door, code 1802, is the only void instance cutting the wall.
            Assert.Equal(new[] { door.Id }, InstanceVoidCutUtils.GetCuttingVoidInstances(wall));

            Floor slab = Assert.Single(doc.Elements.OfType<Floor>());
            Assert.Equal(l1.Id, slab.LevelId);
            Opening[] openings = doc.Elements.OfType<Opening>().ToArray();
            Assert.Equal(2, openings.Length);
            Assert.All(openings, o => Assert.Same(slab, o.Host));
            // Each opening's first boundary curve starts at its outline's first corner, on the
            // slab top 3000 mm above the floor.
            Near(new XYZ(500 * Ft, 500 * Ft, z1 + 3000 * Ft), openings[0].BoundaryCurves[0].GetEndPoint(0));
            Near(new XYZ(4500 * Ft, 4500 * Ft, z1 + 3000 * Ft), openings[1].BoundaryCurves[0].GetEndPoint(0));
        }
        /// <summary>
        /// Imports an L-shaped beam along +x, +y and -x and checks that the section seen across the
        /// beam matches the drawn one point for point, which a mirrored section would not.
        /// </summary>
        [Theory]
        [InlineData(6000, 0)]
        [InlineData(0, 6000)]
        [InlineData(-6000, 0)]
        public void BeamSectionComesBackUnmirroredWhateverItsDirection(double dx, double dy)
        {
            // An L section (across, up) drawn square to the beam at its start, across being x or y by direction.
            double[][] section = { new double[] { 0, 0 }, new double[] { 300, 0 }, new double[] { 300, 100 }, new double[] { 100, 100 }, new double[] { 100, 500 }, new double[] { 0, 500 } };
            // For a beam along x the across value goes into y; along y it goes into x; the up
            // value always goes into z.
            List<double[]> polyline = section.Select(v => dx != 0 ? new[] { 0, v[0], v[1], 0 } : new[] { v[0], 0, v[1], 0 }).ToList();
            LbimProjectModel model = Model();
            Add(model, "b1", 900, "F1", "异形梁", "L1", polyline, new double[] { dx, dy, 0 });
            Document doc = Import(model);

            FamilyInstance beam = Instance(doc, BuiltInCategory.OST_StructuralFraming);
            XYZ dir = new XYZ(dx, dy, 0).Normalize();
            // Removes each point's component along the beam direction, then formats and sorts the
            // rest, so points compare whatever their place along the beam or their order; with dir
            // (1, 0, 0), (5, 0.3, 1.6) becomes (0, 0.3, 1.6).
            IEnumerable<string> Across(IEnumerable<XYZ> points) => points.Select(p => p - dir * p.DotProduct(dir)).Select(p => p.X.ToString("F6") + "," + p.Y.ToString("F6") + "," + p.Z.ToString("F6")).OrderBy(k => k);
            Solid solid = (Solid)beam.get_Geometry(new Options()).Single();
            // Side faces are the planar faces whose normal is square to the beam; the L section
            // has six edges, so six such faces.
            List<XYZ> sides = solid.Faces.Cast<Face>().OfType<PlanarFace>().Where(f => System.Math.Abs(f.FaceNormal.DotProduct(dir)) < 1e-9).Select(f => f.Origin).ToList();
            // Expected points are the polyline in feet, raised by F1's 500 mm bottom.
            Assert.Equal(Across(polyline.Select(v => new XYZ(v[0] * Ft, v[1] * Ft, v[2] * Ft + 500 * Ft))), Across(sides));
        }

        [Fact]
        public void OnTheTopFloorAColumnTopsOutOnItsOwnLevelAndAWallKeepsItsBaseOffset()
        {
            LbimProjectModel model = Model();
            // F2 is the highest floor, so no level lies above: the top level stays F2 with offset
            // -50 + 3000 = 2950 mm.
            Add(model, "c1", 700, "F2", "矩形柱", "KZ1", Rect(0, 0, 400, 400, -50), new double[] { 0, 0, 3000 });
            // The wall foot is 200 mm above F2: base offset 200, profile from 3500 + 200 = 3700 mm
            // up to 3700 + 2800 = 6500 mm.
            Add(model, "w1", 800, "F2", "砼墙", "Q200", Poly(new double[] { 0, 0, 200, 0 }, new double[] { 0, 5000, 200, 0 }), new double[] { 0, 0, 2800 });
            Document doc = Import(model);
            Level l2 = doc.Elements.OfType<Level>().Single(l => l.Name == "2(标准层)");

            FamilyInstance column = Instance(doc, BuiltInCategory.OST_StructuralColumns);
            Assert.Equal(l2.Id, column.LevelId);
            Assert.Equal(l2.Id, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).AsElementId());
            Assert.Equal(-50 * Ft, column.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).AsDouble(), 9);
            Assert.Equal(2950 * Ft, column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).AsDouble(), 9);
            Wall wall = Assert.Single(doc.Elements.OfType<Wall>());
            Assert.Equal(200 * Ft, wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).AsDouble(), 9);
            Near(new XYZ(0, 0, 3700 * Ft), wall.Profile[0].GetEndPoint(0));
            Near(new XYZ(0, 5000 * Ft, 6500 * Ft), wall.Profile[1].GetEndPoint(1));
        }

        [Theory]
        [InlineData(true, "1", 1800, true, true)]
        [InlineData(true, "3", 1802, true, false)]
        [InlineData(false, null, 1802, true, true)]
        [InlineData(false, "2", 1800, true, false)]
        public void DoorIsTurnedToItsOutlineThenFlippedByItsOpenDirection(bool alongWall, string openDirection, int code, bool handFlipped, bool facingFlipped)
        {
            LbimProjectModel model = Model();
            Add(model, "w1", 800, "F1", "砼墙", "Q200", Poly(new double[] { 0, 0, 0, 0 }, new double[] { 6000, 0, 0, 0 }), new double[] { 0, 0, 3000 });
            // The along-wall outline starts at (1000,-100) and runs toward +x; the other starts at
            // the opposite corner (2000,100) and runs toward -x, so the door must be turned to its
            // outline before any flip.
            List<double[]> outline = alongWall ? Rect(1000, -100, 2000, 100, 0) : Rect(2000, 100, 1000, -100, 0);
            LbimComponent door = Add(model, "d1", code, "F1", "门", "M1", outline, new double[] { 0, 0, 2100 }, "w1");
            if (openDirection != null)
                door.Params["开启方向"] = openDirection;
            // Code 1800 is not among Model's types, so big type 19 with sub-type 1800 is added for
            // it.
            model.ComponentTypes.Add(new LbimComponentType { Code = 19, Name = "门", SubTypes = { new LbimComponentType { Code = 1800, Name = "门" } } });
            Document doc = Import(model);

            FamilyInstance instance = Instance(doc, BuiltInCategory.OST_Doors);
            Assert.Equal(handFlipped, instance.HandFlipped);
            Assert.Equal(facingFlipped, instance.FacingFlipped);
            // Whatever the flips, the door's box keeps the outline's corner at F1's 500 mm bottom.
            Near(new XYZ(1000 * Ft, -100 * Ft, 500 * Ft), Box(instance).Min);
            // Only code 1802 brings a void that cuts the wall.
            Assert.Equal(code == 1802 ? 1 : 0, InstanceVoidCutUtils.GetCuttingVoidInstances(doc.Elements.OfType<Wall>().Single()).Count);
        }
    }
}
