/*
 * Tests that drive the export through CAppDataMappingMgr on a host document that Model builds: a
 * wall, a column and a beam on a 0–3000 mm floor, each with its type ticked. Model.Export makes
 * the setter calls in a fixed order, lets a test run one more setter call through a callback, runs
 * the mapping to a temporary file, and then loads and deletes that file. The tests check the
 * codes, floors, outlines and heights of the written components. The first test also imports the
 * model again and checks the wall and beam that come back. Box and Loop turn coordinates in mm
 * into solids in host units.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBIMKernel;
using RVTMapping;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The node/LBIM export (001) through CAppDataMappingMgr, with the calls RVTRebarExportNdg makes after its dialogs.</summary>
    public class ExportTests
    {
        /// <summary>
        /// Converts millimetres to the host's length unit: every mm value is multiplied by this
        /// before it reaches the document, e.g. 3000 * Ft is about 9.8425.
        /// </summary>
        private const double Ft = 0.0032808398950131;

        /// <summary>Two levels (0 and 3000 mm); a 200 mm wall on y = 100 and a 400 mm column from 0 up to 3000, a 250×500 beam along x under level 2.</summary>
        internal class Model
        {
            public readonly UIApplication App = ImportTests.NewHost();
            public Document Doc { get { return App.ActiveUIDocument.Document; } }
            /// <summary>
            /// Keyed by the type id's integer value and handed to SetARCElementTypeEx, so removing
            /// an entry unticks that type and its elements are not written, as the third selection
            /// case checks.
            /// </summary>
            public readonly Dictionary<int, List<sRvtConvertInfo>> Ticked = new Dictionary<int, List<sRvtConvertInfo>>();
            public Element Wall, Column, Beam;

            public Model()
            {
                Level.Create(Doc, 0);
                Level.Create(Doc, 3000 * Ft);
                Material concrete = new Material(Doc) { Name = "混凝土C30" };
                // A single 200 mm structural layer, the thickness that the import test later reads
                // back as the wall type's width.
                WallType wallType = new WallType(Doc) { Name = "墙200", CompoundStructure = CompoundStructure.CreateSingleLayerCompoundStructure(MaterialFunctionAssignment.Structure, 200 * Ft, concrete.Id) };
                Wall = new Wall(Doc) { Category = Cat(BuiltInCategory.OST_Walls), TypeId = wallType.Id, Location = new LocationCurve(Line.CreateBound(new XYZ(0, 100, 0) * Ft, new XYZ(5000, 100, 0) * Ft)) };
                // The body spans y 0..200, so the location line on y = 100 runs through its
                // middle, and it spans z 0..3000, the 3000 mm height checked after import.
                Wall.SetSolid(Box(0, 0, 0, 5000, 200, 3000));
                Tick(wallType, "");
                // A 400 mm square body from 0 to 3000, whose outline and 3000 extrusion the first
                // test asserts.
                Column = Instance(BuiltInCategory.OST_StructuralColumns, "柱400", concrete, Box(0, 0, 0, 400, 400, 3000));
                // The beam's section (in x = 0) swept along x, its axis along its top.
                CurveLoop section = Loop(new XYZ(0, -125, 2500), new XYZ(0, 125, 2500), new XYZ(0, 125, 3000), new XYZ(0, -125, 3000));
                // Extruding the x = 0 section 5000 mm along +X gives a body spanning x 0..5000, y
                // -125..125 and z 2500..3000; the location line lies on the top face at z = 3000.
                Beam = Instance(BuiltInCategory.OST_StructuralFraming, "梁250x500", concrete,
                    GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { section }, XYZ.BasisX, 5000 * Ft));
                Beam.Location = new LocationCurve(Line.CreateBound(new XYZ(0, 0, 3000) * Ft, new XYZ(5000, 0, 3000) * Ft));
            }

            public Category Cat(BuiltInCategory bic) { return Doc.Settings.Categories.get_Item(bic); }

            public FamilyInstance Instance(BuiltInCategory bic, string typeName, Material material, Solid solid)
            {
                Family family = new Family(Doc) { Name = typeName, FamilyCategory = Cat(bic) };
                FamilySymbol symbol = new FamilySymbol(Doc, family) { Name = typeName };
                // The structural material is stored on the symbol as an ElementId parameter, and
                // Tick also records it by name beside the ticked type.
                symbol.AddParameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, StorageType.ElementId).Set(material.Id);
                FamilyInstance instance = new FamilyInstance(Doc, symbol);
                instance.SetSolid(solid);
                Tick(symbol, material.Name);
                return instance;
            }

            /// <summary>The type ticked in the export settings, with the structural material shown beside it.</summary>
            public void Tick(Element type, string material)
            {
                // Overwrites any earlier entry for the same type; only the material name carries a
                // value, and the other fields are empty strings.
                Ticked[type.Id.IntegerValue] = new List<sRvtConvertInfo> { new sRvtConvertInfo { m_strRvtMatName = material, m_strDaLeiName = "", m_strXiaoLeiName = "", m_strConcreteGrade = "" } };
            }

            /// <summary>RVTRebarExportNdg's setter calls (its GetFlrInfo: one floor from the lowest to the highest level), the run and FreeMyself.</summary>
            public LbimProjectModel Export(ICollection<ElementId> selection, Action<IAppDataMappingMgr> settings = null)
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rndg");
                IAppDataMappingMgr mgr = new CAppDataMappingMgr();
                // With the two levels 0 and 3000 mm, this yields one floor, id 1, from 0 to 3000 *
                // Ft.
                List<double> levels = mgr.GetLevelElevation(App);
                Dictionary<int, KeyValuePair<double, double>> floors = new Dictionary<int, KeyValuePair<double, double>> { { 1, new KeyValuePair<double, double>(levels.Min(), levels.Max()) } };
                mgr.SetExportFileType("RNDG");
                mgr.SetSelectedElementId(selection);
                mgr.SetARCDetailLevel(0.5);
                mgr.SetMEPDetailLevel(0);
                mgr.SetARCElementTypeEx(Ticked);
                mgr.SetMEPElementType(new Dictionary<int, string>());
                mgr.SetRVTFloorInfo(0.0, floors);
                mgr.SetARCMatchField("");
                mgr.SetOptimizeState(true);
                // The callback runs after every default setter, so a test's own call, such as
                // SetRVTFloorInfo or SetARCDetailLevel, comes last; the floor and detail tests
                // depend on it taking effect.
                if (settings != null)
                    settings(mgr);
                // The run must report success. FreeMyself is called only after the file is
                // written, and the file is loaded only after FreeMyself.
                Assert.True(mgr.RunAppDataMapping(App, path));
                mgr.FreeMyself();
                LbimProjectModel model = LbimProjectModel.Load(path);
                File.Delete(path);
                return model;
            }
        }

        /// <summary>
        /// The rectangle at z0 is extruded straight up by z1 - z0 mm, e.g. Box(0, 0, 0, 400, 400,
        /// 3000) gives a 400 mm square prism 3000 mm tall.
        /// </summary>
        internal static Solid Box(double x0, double y0, double z0, double x1, double y1, double z1)
        {
            CurveLoop loop = Loop(new XYZ(x0, y0, z0), new XYZ(x1, y0, z0), new XYZ(x1, y1, z0), new XYZ(x0, y1, z0));
            return GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, (z1 - z0) * Ft);
        }

        // A closed loop through the points (mm).
        private static CurveLoop Loop(params XYZ[] mm)
        {
            CurveLoop loop = new CurveLoop();
            for (int i = 0; i < mm.Length; i++)
                loop.Append(Line.CreateBound(mm[i] * Ft, mm[(i + 1) % mm.Length] * Ft));
            return loop;
        }

        private static LbimComponent Of(LbimProjectModel model, Element element)
        {
            // Returns null when the element was not written, which the selection test counts on,
            // and throws if the element was written more than once.
            return model.Components.SingleOrDefault(c => c.Guid == element.UniqueId);
        }

        // The component's plan outline as (x, y) pairs in mm, rounded.
        private static IEnumerable<Tuple<double, double>> Outline(LbimComponent component)
        {
            // Single() requires exactly one polyline. z is dropped, and x and y are rounded to 6
            // places so that exact mm values compare equal.
            return component.Polylines.Single().Select(v => Tuple.Create(Math.Round(v[0], 6), Math.Round(v[1], 6)));
        }

        [Fact]
        public void ExportWritesWallColumnAndBeamOnTheirFloorAndTheImportReadsThem()
        {
            Model m = new Model();
            LbimProjectModel model = m.Export(new List<ElementId> { m.Wall.Id, m.Column.Id, m.Beam.Id });

            LbimFloor floor = Assert.Single(model.Floors);
            Assert.Equal(0, floor.Bottom, 6);
            Assert.Equal(3000, floor.Height, 6);
            LbimComponent wall = Of(model, m.Wall), column = Of(model, m.Column), beam = Of(model, m.Beam);
            // The wall, column and beam must carry the codes 800, 700 and 900 respectively.
            Assert.Equal(new[] { 800, 700, 900 }, new[] { wall.Code, column.Code, beam.Code });
            Assert.All(new[] { wall, column, beam }, c => Assert.Equal(floor.Id, c.Floor));
            Assert.Equal(new[] { Tuple.Create(0.0, 0.0), Tuple.Create(400.0, 0.0), Tuple.Create(400.0, 400.0), Tuple.Create(0.0, 400.0) }, Outline(column));
            Assert.Equal(3000, column.Extrusion[2], 6);
            Assert.Equal("梁250x500", model.FindTemplate(beam.Template).Type);

            // The import (003) makes the wall again along its path, 3000 high and 200 thick, and the beam along its axis
            // (through its section's centre) with its 250×500 section.
            Document doc = ImportComponentTests.Import(model);
            Wall wallBack = Assert.Single(doc.Elements.OfType<Wall>());
            Curve path = ((LocationCurve)wallBack.Location).Curve;
            ImportComponentTests.Near(new XYZ(0, 100, 0) * Ft, path.GetEndPoint(0));
            ImportComponentTests.Near(new XYZ(5000, 100, 0) * Ft, path.GetEndPoint(1));
            // The height is the spread between the highest and lowest profile start points, which
            // should be 3000 mm.
            Assert.Equal(3000 * Ft, wallBack.Profile.Max(c => c.GetEndPoint(0).Z) - wallBack.Profile.Min(c => c.GetEndPoint(0).Z), 9);
            Assert.Equal(200 * Ft, ((WallType)doc.GetElement(wallBack.GetTypeId())).Width, 9);
            FamilyInstance beamBack = ImportComponentTests.Instance(doc, BuiltInCategory.OST_StructuralFraming);
            Curve axis = ((LocationCurve)beamBack.Location).Curve;
            // The axis comes back at z = 2750, the middle of the 2500..3000 section, not on the
            // exported location line at 3000.
            ImportComponentTests.Near(new XYZ(0, 0, 2750) * Ft, axis.GetEndPoint(0));
            ImportComponentTests.Near(new XYZ(5000, 0, 2750) * Ft, axis.GetEndPoint(1));
            ImportComponentTests.Near(new XYZ(0, -125, 2500) * Ft, ImportComponentTests.Box(beamBack).Min);
            Assert.Equal(125 * Ft, ImportComponentTests.Box(beamBack).Max.Y, 9);
            Assert.Equal(3000 * Ft, ImportComponentTests.Box(beamBack).Max.Z, 9);
        }

        /// <summary>The selection keeps its elements only (none given: all); the settings keep ticked types only.</summary>
        [Theory]
        [InlineData("column", new[] { "column" })]
        [InlineData("none", new[] { "wall", "column", "beam" })]
        [InlineData("all, wall type unticked", new[] { "column", "beam" })]
        public void SelectionAndTickedTypesDecideWhatIsWritten(string selection, string[] written)
        {
            Model m = new Model();
            Dictionary<string, Element> byName = new Dictionary<string, Element> { { "wall", m.Wall }, { "column", m.Column }, { "beam", m.Beam } };
            // "none" passes null to SetSelectedElementId, and every element is still written; the
            // third case selects all three explicitly and instead unticks the wall's type.
            List<ElementId> ids = selection == "column" ? new List<ElementId> { m.Column.Id } : selection == "none" ? null : byName.Values.Select(e => e.Id).ToList();
            if (selection.EndsWith("unticked"))
                m.Ticked.Remove(m.Wall.GetTypeId().IntegerValue);
            LbimProjectModel model = m.Export(ids);
            Assert.Equal(written.OrderBy(n => n), byName.Where(p => Of(model, p.Value) != null).Select(p => p.Key).OrderBy(n => n));
        }

        /// <summary>With floors 0–3000 and 3000–6000: a bottom on a floor's bottom belongs to that floor, one inside a floor to it, one below all floors to the lowest; heights count from the floor.</summary>
        [Fact]
        public void ComponentGoesToTheFloorItsBottomStandsOn()
        {
            Model m = new Model();
            // The column's bottom now sits exactly on floor 2's bottom at 3000, and the wall lies
            // entirely below 0, under every floor.
            m.Column.SetSolid(Box(0, 0, 3000, 400, 400, 6000));
            m.Wall.SetSolid(Box(0, 0, -500, 5000, 200, 0));
            // Floor 2 is listed first, yet the written floors come out as "1" then "2", and
            // model.Floors[1] is the floor that starts at 3000.
            Dictionary<int, KeyValuePair<double, double>> floors = new Dictionary<int, KeyValuePair<double, double>>
            {
                { 2, new KeyValuePair<double, double>(3000 * Ft, 6000 * Ft) },
                { 1, new KeyValuePair<double, double>(0, 3000 * Ft) },
            };
            LbimProjectModel model = m.Export(null, mgr => mgr.SetRVTFloorInfo(0.0, floors));

            Assert.Equal(new[] { "1", "2" }, model.Floors.Select(f => f.Id));
            Assert.Equal(3000, model.Floors[1].Bottom, 6);
            Assert.Equal("2", Of(model, m.Column).Floor);
            // The column's vertices are at z = 0 because heights count from its floor's 3000
            // bottom; the wall, on floor 1 with bottom 0, keeps z = -500.
            Assert.All(Of(model, m.Column).Polylines.Single(), v => Assert.Equal(0, v[2], 6));
            Assert.Equal("1", Of(model, m.Beam).Floor);
            Assert.Equal("1", Of(model, m.Wall).Floor);
            Assert.All(Of(model, m.Wall).Polylines.Single(), v => Assert.Equal(-500, v[2], 6));
        }

        /// <summary>The 0–1 fineness picks the body the element shows at coarse (below 1/3), medium (below 2/3) or fine detail.</summary>
        [Theory]
        [InlineData(0.0, 100)]
        [InlineData(0.5, 200)]
        [InlineData(2.0 / 3, 300)]
        public void DetailLevelPicksTheBodyOfThatLevel(double fineness, double width)
        {
            Model m = new Model();
            // Three bodies of different widths mark which detail level was used: 100 coarse, 200
            // medium, 300 fine.
            m.Column.SetSolid(Box(0, 0, 0, 100, 100, 3000), ViewDetailLevel.Coarse);
            m.Column.SetSolid(Box(0, 0, 0, 200, 200, 3000), ViewDetailLevel.Medium);
            m.Column.SetSolid(Box(0, 0, 0, 300, 300, 3000), ViewDetailLevel.Fine);
            // Fineness 0.0 picks coarse, 0.5 picks medium, and exactly 2/3 already picks fine,
            // because medium applies only below 2/3.
            LbimProjectModel model = m.Export(null, mgr => mgr.SetARCDetailLevel(fineness));

            // The outline starts at x = 0, so its largest x equals the width of the body that was
            // chosen.
            Assert.Equal(width, Outline(Of(model, m.Column)).Max(p => p.Item1), 6);
        }

        /// <summary>Only "RNDG" exactly gives the node file type; any other text the KEYCON type; no call leaves the LBD type.</summary>
        [Theory]
        [InlineData("RNDG", EExportFileType.E_EXPORT_TYPE_RNDG)]
        [InlineData("rndg", EExportFileType.E_EXPORT_TYPE_KEYCON)]
        [InlineData("", EExportFileType.E_EXPORT_TYPE_KEYCON)]
        [InlineData(null, EExportFileType.EPT_LBD)]
        public void ExportFileTypeChoice(string fileType, EExportFileType expected)
        {
            IAppDataMappingMgr mgr = new CAppDataMappingMgr();
            if (fileType != null)
                mgr.SetExportFileType(fileType);
            // The value is read back from CRVTDataManager.GetInstancePtr() rather than from mgr,
            // so the setter's choice must land in that shared instance.
            Assert.Equal(expected, CRVTDataManager.GetInstancePtr().GetExportFileType());
            mgr.FreeMyself();
        }
    }
}
