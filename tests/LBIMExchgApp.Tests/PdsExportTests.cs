/*
 * Tests exporting a model to a package, both through the export command and through the mapping
 * manager, and tests the civil-mode part filter. Each test builds a document with Model, which
 * adds levels, a 3D view and one grid, then adds extruded boxes with Box. It exports into a
 * directory unique to the test instance and unzips the result with Read to check floor order, each
 * component's floor and the .lbg records. The constructor and Dispose both clear MappingFiles, so
 * its contents never carry over between tests in the "Mapping" collection.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorneRa;
using ExternalAppCmd;
using LBIMKernel;
using Newtonsoft.Json.Linq;
using RVTMappingPDS;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>导出PDS (002): a stand-in model exported to a package, read back from the zip.</summary>
    [Collection("Mapping")]
    public class PdsExportTests : System.IDisposable
    {
        /// <summary>
        /// The "N" Guid format has no hyphens, so each instance gets its own folder name, and
        /// Dispose deletes that folder recursively with every package in it.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "PdsExportTests" + System.Guid.NewGuid().ToString("N"));

        public PdsExportTests()
        {
            Directory.CreateDirectory(m_dir);
            MappingFiles.Clear();
        }

        public void Dispose()
        {
            Directory.Delete(m_dir, true);
            MappingFiles.Clear();
        }

        /// <summary>
        /// Levels are named F1, F2, … in the order the elevations are given, so Model(out doc, 0,
        /// 10) gives F1 at 0 and F2 at 10. The returned UIApplication's active document is what
        /// ExportPDS and InitData read.
        /// </summary>
        private UIApplication Model(out Document doc, params double[] elevations)
        {
            doc = new Document("塔楼") { PathName = Path.Combine(m_dir, "塔楼.rvt") };
            for (int i = 0; i < elevations.Length; i++)
                new Level(doc) { Name = "F" + (i + 1), Elevation = elevations[i] };
            doc.ActiveView = View3D.CreateIsometric(doc, new ViewFamilyType(doc, ViewFamily.ThreeDimensional).Id);
            Grid.Create(doc, Line.CreateBound(XYZ.Zero, new XYZ(30, 0, 0))).Name = "A";
            return new UIApplication(null) { ActiveUIDocument = new UIDocument(doc) };
        }

        /// <summary>A 1 ft box from z of type "category/family/type", with the level parameter 标高 when level is given.</summary>
        private static Element Box(Document doc, BuiltInCategory category, string type, double z, string level = null)
        {
            // The type string must split into at least three parts (category name, family, type),
            // or names[2] throws.
            string[] names = type.Split('/');
            Family family = new Family(doc) { Name = names[1], FamilyCategory = new Category(category, names[0]) };
            FamilySymbol symbol = new FamilySymbol(doc, family) { Name = names[2] };
            DirectShape shape = DirectShape.CreateElement(doc, new ElementId(category));
            shape.TypeId = symbol.Id;
            CurveLoop loop = new CurveLoop();
            // A 1×1 square at height z; (i + 1) % 4 closes the loop, so i = 3 joins p[3] back to
            // p[0].
            XYZ[] p = { new XYZ(0, 0, z), new XYZ(1, 0, z), new XYZ(1, 1, z), new XYZ(0, 1, z) };
            for (int i = 0; i < 4; i++)
                loop.Append(Line.CreateBound(p[i], p[(i + 1) % 4]));
            // The extrusion is 1 high along Z, so the box spans z to z + 1. A box at z = 11 lies
            // wholly above a level at 10.
            shape.SetShape(new List<GeometryObject> { GeometryCreationUtilities.CreateExtrusionGeometry(new List<CurveLoop> { loop }, XYZ.BasisZ, 1) });
            // Without the 标高 parameter, the element's floor can only come from its height.
            if (level != null)
                shape.AddParameter("标高", StorageType.String).Set(level);
            return shape;
        }

        /// <summary>
        /// Single throws unless exactly one level has the name. The UniqueId is the value Read's
        /// component map holds as the floor.
        /// </summary>
        private static string Floor(Document doc, string name) { return doc.Elements.OfType<Level>().Single(l => l.Name == name).UniqueId; }

        /// <summary>The package's project components as guid → floor, its levels' names, and its .lbg records (no axis records).</summary>
        private static (Dictionary<string, string> comps, List<string> levels, List<LbgComponent> lbg) Read(string package)
        {
            using (ZipArchive zip = ZipFile.OpenRead(package))
            {
                // GetEntry returns null for an absent entry, so a missing file fails the test at
                // Open.
                string Text(string name) { using (StreamReader r = new StreamReader(zip.GetEntry(name).Open())) return r.ReadToEnd(); }
                LbimProjectModel project = Newtonsoft.Json.JsonConvert.DeserializeObject<LbimProjectModel>(Text("project.lbim"));
                // The .lbg entry is named after the package, so all.pds is read from all.lbg.
                LbgStore store = Newtonsoft.Json.JsonConvert.DeserializeObject<LbgStore>(Text(Path.GetFileNameWithoutExtension(package) + ".lbg"));
                // levels.json must list the same floor names, in the same order, as project.lbim.
                Assert.Equal(project.Floors.Select(f => f.Name), JArray.Parse(Text("levels.json")).Select(l => (string)l["name"]));
                // ToDictionary throws on a repeated Guid, so this also checks one component per
                // element. Records named 轴网 are dropped so the grid does not appear in the guid
                // comparisons.
                return (project.Components.ToDictionary(c => c.Guid, c => c.Floor), project.Floors.Select(f => f.Name).ToList(),
                    store.Components.Where(c => c.Name != "轴网").ToList());
            }
        }

        [Fact]
        public void TheCommandExportsOneComponentPerElementOnItsFloorAndTheStoredOptionsChangeWhichAndWhere()
        {
            UIApplication app = Model(out Document doc, 0, 10);
            Element wall = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/外墙-200mm", 11, "F1");  // its level, not its height
            Element desk = Box(doc, BuiltInCategory.OST_Furniture, "家具/桌/1200x600", 1, "F1");
            // No level parameter and z = 11, so the column goes by height to F2, which is at 10.
            Element column = Box(doc, BuiltInCategory.OST_StructuralColumns, "结构柱/Concrete-Rectangular-Column/450 x 600mm", 11);
            // A pipe fitting whose two ends are in one system.
            Family fittings = new Family(doc) { Name = "弯头", FamilyCategory = new Category(BuiltInCategory.OST_PipeFitting, "管件") };
            FamilyInstance elbow = new FamilyInstance(doc, new FamilySymbol(doc, fittings) { Name = "标准" }) { Category = fittings.FamilyCategory, MEPModel = new MechanicalFitting() };
            elbow.SetSolid(ExportTests.Box(0, 0, 0, 100, 100, 100));
            MEPSystem system = new MEPSystem(doc) { Name = "HW-1" };
            foreach (XYZ end in new[] { XYZ.Zero, XYZ.BasisX })
                elbow.MEPModel.ConnectorManager.Connectors.Insert(new Connector(elbow, end) { MEPSystem = system });

            string package = Path.Combine(m_dir, "all.pds");
            // The lambda receives the document and returns where the package is written.
            Assert.Equal(Result.Succeeded, LBIMExportPDSCmd.ExportPDS(app, d => package));
            var all = Read(package);
            Assert.Equal(new[] { "F1", "F2" }, all.levels);
            Assert.Equal(Floor(doc, "F1"), all.comps[wall.UniqueId]);
            Assert.Equal(Floor(doc, "F1"), all.comps[desk.UniqueId]);
            Assert.Equal(Floor(doc, "F2"), all.comps[column.UniqueId]);
            // The sorted guids must match, so each exported component has exactly one .lbg record
            // and no .lbg record lacks a component.
            Assert.Equal(all.comps.Keys.OrderBy(g => g), all.lbg.Select(c => c.Guid).OrderBy(g => g));
            // A box has 6 faces of 2 triangles each, giving 12.
            Assert.Equal(12, all.lbg.Single(c => c.Guid == wall.UniqueId).Meshes.Sum(m => m.Triangles.Count));
            Assert.Equal("墙/外墙", all.lbg.Single(c => c.Guid == wall.UniqueId).Params["部品"]);
            Assert.Equal("HW-1", all.lbg.Single(c => c.Guid == elbow.UniqueId).Params["系统"]);

            // The options are stored on ProjectInformation and persist, so the next ExportPDS call
            // reads them. With these values the desk and the elbow drop out.
            WeltaDor.CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSCIVIL", "CIVIL", true);
            WeltaDor.CommonTools.SetElementBoolEntity(doc.ProjectInformation, "PDSLEVEL", "LEVEL", false);
            string civil = Path.Combine(m_dir, "civil.pds");
            Assert.Equal(Result.Succeeded, LBIMExportPDSCmd.ExportPDS(app, d => civil));
            Dictionary<string, string> comps = Read(civil).comps;
            Assert.Equal(new[] { wall.UniqueId, column.UniqueId }.OrderBy(g => g), comps.Keys.OrderBy(g => g));
            // With levels off, the wall's 标高 of F1 is ignored and its height of 11 puts it on F2.
            Assert.Equal(Floor(doc, "F2"), comps[wall.UniqueId]);  // by height without levels
        }

        [Fact]
        public void UnflaggedFloorsAndTheirElementsStayOutAndTheOrderIsTheFloorOrder()
        {
            UIApplication app = Model(out Document doc, 0, 0, 10, 20);  // F1 and F2 share one height: one floor, F1
            Element onStructLevel = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/W", 0, "F2");
            Element onUnflagged = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/W2", 0, "F3");
            // It sits at z = 25, above F4 at 20, the top level.
            Element betweenF3AndTop = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/W3", 25);
            // It sits at z = -5, below every level, and is expected on the lowest floor, F1.
            Element belowAll = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/W4", -5);
            CAppDataMappingExtMgr mgr = new CAppDataMappingExtMgr();
            Assert.True(mgr.InitData(app));
            IList<stFloorExportFlag> flags = mgr.GetFloorExportFlag();
            // F2 shares F1's height, so it has no flag of its own.
            Assert.Equal(new[] { "F1", "F3", "F4" }, flags.Select(f => f.m_sFloorName));
            // flags[1] is F3. Clearing it removes that floor and the element whose 标高 is F3.
            flags[1].m_bIsExport = false;
            mgr.SetFloorOrder(new List<string> { "F4", "F3" });  // F1 not named: after the named ones
            mgr.SetExportOption(false, true, false, true, false);
            string package = Path.Combine(m_dir, "floors.pds");
            Assert.True(mgr.RunAppDataMapping(package));
            // FreeMyself is called after the run and before the package is read.
            mgr.FreeMyself();

            var result = Read(package);
            // F3 is unflagged and gone, and F1 follows the named F4.
            Assert.Equal(new[] { "F4", "F1" }, result.levels);
            Assert.Equal(Floor(doc, "F1"), result.comps[onStructLevel.UniqueId]);
            Assert.False(result.comps.ContainsKey(onUnflagged.UniqueId));
            Assert.Equal(Floor(doc, "F4"), result.comps[betweenF3AndTop.UniqueId]);
            Assert.Equal(Floor(doc, "F1"), result.comps[belowAll.UniqueId]);
        }

        [Theory]
        [InlineData(false, "墙", false, true)]   // not civil: every element
        [InlineData(true, "墙", true, true)]     // civil: the mapped part is ticked
        [InlineData(true, "墙", false, false)]   // civil: the mapped part is not ticked
        [InlineData(true, "柱", true, false)]    // civil: same family and type under another category is not mapped
        public void CivilModeExportsAnElementOnlyWhenItsTypesPartIsTicked(bool civil, string mappedCategory, bool ticked, bool exported)
        {
            // Only the document is needed, because IsElementExport takes the element directly.
            Model(out Document doc, 0);
            Element wall = Box(doc, BuiltInCategory.OST_Walls, "墙/基本墙/W", 0);
            RVTCategoryMappedData data = new RVTCategoryMappedData(mappedCategory, "基本墙", "W");
            data.SparePartNodes.Add(new KeyValuePair<string, string>("墙/外墙", "1"));
            // CivilPartMgr is a shared instance, so it is released at the end of the test.
            CivilPartMgr parts = CivilPartMgr.GetInstancePtr();
            parts.SetExportOption(civil);
            parts.SetMappedPartInfo(new List<RVTCategoryMappedData> { data });
            parts.SetExportPartState(new Dictionary<string, bool> { { "墙/外墙", ticked } });

            // In the last case the mapping is for 柱 while the wall's category is 墙, so the mapping
            // never matches and the wall is not exported, even though 墙/外墙 is ticked.
            Assert.Equal(exported, parts.IsElementExport(wall));
            CivilPartMgr.ReleaseInstance();
        }
    }
}
