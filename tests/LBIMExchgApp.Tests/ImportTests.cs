/*
 * Saves a sample LBIM model to a temporary file and imports it through CAppDataMappingMgr in the
 * order InitData, GetFloor and GetCompTypes, SetFloor, RunAppDataMapping. ImportThroughForm puts
 * ShowImportForm between those steps, letting a test untick floors or sub-types before 导入 writes
 * the states back. The tests check levels, plans, grids and DirectShape geometry, how bulges and
 * floor heights shape the solids, and that an unreadable file stops the import.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AppDataMapToRevit;
using AppDataMapToRevit.MappedEntry;
using AppDataMapToRevit.MappingAppData;
using AppDataMapToRevit.UtilityTool;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Drawing;
using System.Windows.Forms;
using WeltaDor;
using LBIMKernel;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The LBIM import (003) behind the licence check, as LBIMImportCmd joins it.</summary>
    public class ImportTests
    {
        /// <summary>
        /// Millimetres to feet, 1/304.8.
        /// </summary>
        private const double Ft = 0.0032808398950131;

        /// <summary>Two floors (listed highest first), grid A, one geometry component (code 309) on floor F2.</summary>
        internal static LbimProjectModel SampleModel()
        {
            LbimProjectModel model = new LbimProjectModel();
            model.Project.Name = "示例";
            // Floors are listed highest first; GetFloor is expected to return them F1 then F2.
            model.Floors.Add(new LbimFloor { Id = "F2", Number = 2, Name = "2", OriginalName = "2", Property = "标准层", Bottom = 3000, Height = 3000 });
            model.Floors.Add(new LbimFloor { Id = "F1", Number = 1, Name = "1", OriginalName = "1", Property = "首层", Bottom = 0, Height = 3000 });
            model.Grids.Add(new LbimGrid { Name = "A", Start = new double[] { 0, 0 }, End = new double[] { 12000, 0 } });
            // Two big types, so GetCompTypes returns two; only 其它 has a sub-type, 309, which the
            // sample block uses.
            model.ComponentTypes.Add(new LbimComponentType { Code = 0, Name = "轴网" });
            LbimComponentType other = new LbimComponentType { Code = 3, Name = "其它" };
            other.SubTypes.Add(new LbimComponentType { Code = 309, Name = "自定义构件" });
            model.ComponentTypes.Add(other);
            model.Templates.Add(new LbimTemplate { Id = "T1", Family = "自定义构件", Type = "G500" });
            // A 500 by 400 mm block at F2's origin, extruded 1200 mm up.
            LbimComponent block = new LbimComponent { Guid = "g1", Code = 309, Floor = "F2", Template = "T1", Extrusion = new double[] { 0, 0, 1200 } };
            block.Polylines.Add(new List<double[]> { new double[] { 0, 0, 0, 0 }, new double[] { 500, 0, 0, 0 }, new double[] { 500, 400, 0, 0 }, new double[] { 0, 400, 0, 0 } });
            model.Components.Add(block);
            return model;
        }

        /// <summary>A project document with the view types of a template, open in a UI application.</summary>
        internal static UIApplication NewHost()
        {
            Document doc = new Document("Project1");
            // Gives the document the floor-plan and 3D view family types a project template
            // carries.
            new ViewFamilyType(doc, ViewFamily.FloorPlan);
            new ViewFamilyType(doc, ViewFamily.ThreeDimensional);
            return new UIApplication(null) { ActiveUIDocument = new UIDocument(doc) };
        }

        internal static string Write(LbimProjectModel model)
        {
            // A fresh GUID name keeps each test's file apart.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lbim");
            model.Save(path);
            return path;
        }

        [Fact]
        public void ImportBuildsLevelsPlansGridAndShapeOnItsLevel()
        {
            UIApplication app = NewHost();
            Document doc = app.ActiveUIDocument.Document;
            string path = Write(SampleModel());
            using (CAppDataMappingMgr mgr = new CAppDataMappingMgr())
            {
                IAppDataMappingMgr appDataMappingMgr = mgr;
                // The licence check returns false here, and the calls below still succeed.
                Assert.False(appDataMappingMgr.CheckAppLicense());

                Assert.True(appDataMappingMgr.InitData(app, path));
                IList<stFloorSetting> floors = appDataMappingMgr.GetFloor();
                IList<stComponentType> types = appDataMappingMgr.GetCompTypes();
                Assert.Equal(new[] { "F1", "F2" }, floors.Select(f => f.m_strFloorId));
                Assert.Equal(2, types.Count);
                // Every floor is handed back, so both are imported.
                appDataMappingMgr.SetFloor(floors.ToList());
                Assert.True(appDataMappingMgr.RunAppDataMapping(false));
            }
            File.Delete(path);

            List<Level> levels = doc.Elements.OfType<Level>().OrderBy(l => l.Elevation).ToList();
            // Each level is named after its floor plus the floor's property in parentheses and
            // sits at the floor's bottom: F2's 3000 mm gives 3000 × Ft ≈ 9.8425 ft.
            Assert.Equal(new[] { "1(首层)", "2(标准层)" }, levels.Select(l => l.Name));
            Assert.Equal(3000 * Ft, levels[1].Elevation, 9);
            // One plan per level, each with cut plane offset 0.
            Assert.Equal(levels, doc.Elements.OfType<ViewPlan>().Select(v => v.GenLevel).OrderBy(l => l.Elevation));
            Assert.All(doc.Elements.OfType<ViewPlan>(), v => Assert.Equal(0, v.GetViewRange().GetOffset(PlanViewPlane.CutPlane)));
            Assert.Equal("示例", doc.ProjectInformation.Name);

            Grid grid = Assert.Single(doc.Elements.OfType<Grid>());
            Assert.Equal("A", grid.Name);
            Assert.Equal(12000 * Ft, grid.Curve.Length, 9);

            DirectShape shape = Assert.Single(doc.Elements.OfType<DirectShape>());
            Assert.Equal("自定义构件_G500", shape.Name);
            Assert.Equal((int)BuiltInCategory.OST_GenericModel, shape.Category.Id.IntegerValue);
            BoundingBoxXYZ box = shape.get_BoundingBox(null);
            // The block's z 0 is F2's level, so its box runs from that elevation up 1200 mm.
            Assert.True(box.Min.IsAlmostEqualTo(new XYZ(0, 0, levels[1].Elevation), 1e-9));
            Assert.True(box.Max.IsAlmostEqualTo(new XYZ(500 * Ft, 400 * Ft, levels[1].Elevation + 1200 * Ft), 1e-9));
            Solid solid = (Solid)shape.get_Geometry(new Options()).Single();
            // 500 × 400 × 1200 mm³ in cubic feet.
            Assert.Equal(500 * 400 * 1200 * Ft * Ft * Ft, solid.Volume, 9);
        }
    
        /// <summary>Shows the form on the manager's lists, lets the user act, clicks 导入 and hands the floors back, as LBIMImportCmd does.</summary>
        private static Document ImportThroughForm(LbimProjectModel model, Action<ShowImportForm> user)
        {
            UIApplication app = NewHost();
            string path = Write(model);
            using (CAppDataMappingMgr mgr = new CAppDataMappingMgr())
            {
                Assert.True(mgr.InitData(app, path));
                IList<stFloorSetting> floors = mgr.GetFloor();
                IList<stComponentType> types = mgr.GetCompTypes();
                List<stFloorSetting> edited = new List<stFloorSetting>();
                using (ShowImportForm form = ImportFormTests.Open(floors, types))
                {
                    user(form);
                    ImportFormTests.Call(form, "ImportBtn_Click", EventArgs.Empty);
                    // GetFloorData is read after ImportBtn_Click, and this edited list, not the
                    // manager's own, goes to SetFloor.
                    form.GetFloorData(ref edited);
                }
                mgr.SetFloor(edited);
                Assert.True(mgr.RunAppDataMapping(false));
            }
            File.Delete(path);
            return app.ActiveUIDocument.Document;
        }

        [Fact]
        public void UntickedFloorGetsItsLevelButNoComponents()
        {
            // GetFloor lists F1 first, so row 1 is F2, home of the only component; cell 0 is its
            // tick.
            Document doc = ImportThroughForm(SampleModel(), form =>
                ((DataGridView)ImportFormTests.Field(form, "dgvSelFloor")).Rows[1].Cells[0].Value = false);

            // Unticked F2 still gets a level, but its block is not built.
            Assert.Equal(2, doc.Elements.OfType<Level>().Count());
            Assert.Empty(doc.Elements.OfType<DirectShape>());
        }

        [Fact]
        public void UntickedTypeIsNotImportedNorIsAnUnlistedOne()
        {
            LbimProjectModel model = SampleModel();
            LbimComponent unlisted = model.Components[0];
            // Code 1004 has no entry in the model's component types; the new component shares g1's
            // polylines and extrusion, on F1.
            model.Components.Add(new LbimComponent { Guid = "g2", Code = 1004, Floor = "F1", Template = "T1", Polylines = unlisted.Polylines, Extrusion = unlisted.Extrusion });
            Document doc = ImportThroughForm(model, form =>
            {
                Rectangle rt;
                // Sub-type row 0 is 309, the model's only sub-type, so the click unticks g1's
                // type.
                Assert.True(form.GetXiaoLeiRt(0, out rt));
                ImportFormTests.Call(form, "dGVSelComps_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, rt.X + 6, rt.Y + 6, 0));
            });

            Assert.Empty(doc.Elements.OfType<DirectShape>());
            // The grid type has no sub-type row and is still imported.
            Assert.Single(doc.Elements.OfType<Grid>());
        }

        [Fact]
        public void BulgeMakesAnArcAndHeightsCountFromTheFloor()
        {
            // A 1000 mm square whose right side bulges out as a half circle (bulge 1), 100 mm above floor F2, 300 mm high.
            LbimProjectModel model = SampleModel();
            LbimComponent block = model.Components[0];
            // The bulge 1 on (1000, 0) turns its edge to (1000, 1000) into a half circle of radius
            // 500 bulging toward +x, reaching x = 1500.
            block.Polylines[0] = new List<double[]> { new double[] { 0, 0, 100, 0 }, new double[] { 1000, 0, 100, 1 }, new double[] { 1000, 1000, 100, 0 }, new double[] { 0, 1000, 100, 0 } };
            block.Extrusion = new double[] { 0, 0, 300 };
            UIApplication app = NewHost();
            string path = Write(model);
            using (CAppDataMappingMgr mgr = new CAppDataMappingMgr())
            {
                Assert.True(mgr.InitData(app, path));
                // No SetFloor call is made, and the F2 block is imported all the same.
                Assert.True(mgr.RunAppDataMapping(false));
            }
            File.Delete(path);

            DirectShape shape = Assert.Single(app.ActiveUIDocument.Document.Elements.OfType<DirectShape>());
            BoundingBoxXYZ box = shape.get_BoundingBox(null);
            // Bottom at F2's 3000 mm plus 100 = 3100, top at 3100 + 300 = 3400 mm.
            Assert.True(box.Min.IsAlmostEqualTo(new XYZ(0, 0, 3100 * Ft), 1e-9));
            Assert.True(box.Max.IsAlmostEqualTo(new XYZ(1500 * Ft, 1000 * Ft, 3400 * Ft), 1e-9));
            Solid solid = (Solid)shape.get_Geometry(new Options()).Single();
            // Square plus half disc: 1,000,000 + π × 250,000 / 2 ≈ 1,392,699 mm².
            double area = 1000 * 1000 + Math.PI * 500 * 500 / 2;
            Assert.Equal(area * 300 * Ft * Ft * Ft, solid.Volume, 9);
        }

        [Fact]
        public void UnreadableFileStopsTheImport()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lbim");
            // A text file that is not a readable project: InitData returns false, and a later
            // RunAppDataMapping returns false too.
            File.WriteAllText(path, "PK not a project");
            using (CAppDataMappingMgr mgr = new CAppDataMappingMgr())
            {
                Assert.False(mgr.InitData(NewHost(), path));
                Assert.False(mgr.RunAppDataMapping(false));
            }
            File.Delete(path);
        }
    }
}
