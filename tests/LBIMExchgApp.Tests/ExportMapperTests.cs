using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using LBIMKernel;
using RVTMapping;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The category mappers of the node/LBIM export (001), through CAppDataMappingMgr as RVTRebarExportNdg calls it.</summary>
    public class ExportMapperTests
    {
        private const double Ft = 0.0032808398950131;

        /// <summary>One floor 0–3000 mm; the elements each test adds; every type ticked, pipes, plumbing fixtures and electrical fixtures ticked as MEP.</summary>
        private class Scene
        {
            public readonly UIApplication App = ImportTests.NewHost();
            public Document Doc { get { return App.ActiveUIDocument.Document; } }
            private readonly Dictionary<int, List<sRvtConvertInfo>> m_ticked = new Dictionary<int, List<sRvtConvertInfo>>();

            public Scene()
            {
                Level.Create(Doc, 0);
                Level.Create(Doc, 3000 * Ft);
            }

            /// <summary>The element in the category with a new ticked type; its body, when given, the box (x0, y0, z0, x1, y1, z1 in mm).</summary>
            public T Add<T>(T element, BuiltInCategory bic, ElementType type, double[] box = null) where T : Element
            {
                element.Category = Doc.Settings.Categories.get_Item(bic);
                if (type != null)
                {
                    element.TypeId = type.Id;
                    if (type.Name == "")
                        type.Name = bic.ToString();
                    Parameter material = type.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM);
                    m_ticked[type.Id.IntegerValue] = new List<sRvtConvertInfo> { new sRvtConvertInfo { m_strRvtMatName = material == null ? "" : Doc.GetElement(material.AsElementId()).Name } };
                }
                if (box != null)
                    element.SetSolid(ExportTests.Box(box[0], box[1], box[2], box[3], box[4], box[5]));
                return element;
            }

            public ElementId Material(string name) { return new Material(Doc) { Name = name }.Id; }

            public CompoundStructure Layers(params object[] widthFunctionMaterial)
            {
                List<CompoundStructureLayer> layers = new List<CompoundStructureLayer>();
                for (int i = 0; i < widthFunctionMaterial.Length; i += 3)
                    layers.Add(new CompoundStructureLayer((double)widthFunctionMaterial[i] * Ft, (MaterialFunctionAssignment)widthFunctionMaterial[i + 1], Material((string)widthFunctionMaterial[i + 2])));
                int core = layers.FindIndex(l => l.Function == MaterialFunctionAssignment.Structure);
                return new CompoundStructure(layers, core, core);
            }

            public LbimProjectModel Export()
            {
                string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rndg");
                IAppDataMappingMgr mgr = new CAppDataMappingMgr();
                mgr.SetExportFileType("RNDG");
                mgr.SetSelectedElementId(new List<ElementId>());
                mgr.SetARCDetailLevel(0.5);
                mgr.SetMEPDetailLevel(0);
                mgr.SetARCElementTypeEx(m_ticked);
                mgr.SetMEPElementType(new Dictionary<int, string> { { (int)EMEPType.MEP_TYPE_PIPE, "管道" }, { (int)EMEPType.MEP_TYPE_PLUMBING_FIXTURE, "卫生器具" }, { (int)EMEPType.MEP_TYPE_ELETRICAL_DEVICE, "电气装置" } });
                mgr.SetRVTFloorInfo(0.0, new Dictionary<int, KeyValuePair<double, double>> { { 1, new KeyValuePair<double, double>(0, 3000 * Ft) } });
                mgr.SetARCMatchField("");
                mgr.SetOptimizeState(true);
                Assert.True(mgr.RunAppDataMapping(App, path));
                mgr.FreeMyself();
                LbimProjectModel model = LbimProjectModel.Load(path);
                File.Delete(path);
                return model;
            }

            /// <summary>A pipe between the points (mm) with a connector at each end.</summary>
            public Pipe Pipe(XYZ from, XYZ to)
            {
                Pipe pipe = Add(new Pipe(Doc), BuiltInCategory.OST_PipeCurves, new ElementType(Doc));
                pipe.Location = new LocationCurve(Line.CreateBound(from * Ft, to * Ft));
                pipe.ConnectorManager.Connectors.Insert(new Connector(pipe, from * Ft));
                pipe.ConnectorManager.Connectors.Insert(new Connector(pipe, to * Ft));
                return pipe;
            }

            /// <summary>A pipe fitting of that part type at the point (mm), a 100 mm box, each of its ends joined to the given pipe end.</summary>
            public FamilyInstance Fitting(PartType part, XYZ at, params Connector[] pipeEnds)
            {
                FamilySymbol symbol = new FamilySymbol(Doc, new Family(Doc) { Name = part.ToString(), FamilyCategory = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeFitting) });
                FamilyInstance fitting = Add(new FamilyInstance(Doc, symbol), BuiltInCategory.OST_PipeFitting, symbol, new[] { at.X - 50, at.Y - 50, at.Z - 50, at.X + 50, at.Y + 50, at.Z + 50 });
                fitting.Location = new LocationPoint(at * Ft);
                fitting.MEPModel = new MechanicalFitting { PartType = part };
                foreach (Connector end in pipeEnds)
                {
                    Connector own = new Connector(fitting, end.Origin);
                    fitting.MEPModel.ConnectorManager.Connectors.Insert(own);
                    own.ConnectTo(end);
                }
                return fitting;
            }
        }

        private static Connector End(MEPCurve curve, int index) { return curve.ConnectorManager.Connectors.Cast<Connector>().ElementAt(index); }

        // Rounded (x, y, z) of a polyline's vertices.
        private static IEnumerable<Tuple<double, double, double>> Points(List<double[]> polyline)
        {
            return polyline.Select(v => Tuple.Create(Math.Round(v[0], 6), Math.Round(v[1], 6), Math.Round(v[2], 6)));
        }

        private static Tuple<double, double, double> P(double x, double y, double z) { return Tuple.Create(x, y, z); }

        [Fact]
        public void CategoryMappersWriteTheirComponents()
        {
            Scene s = new Scene();
            // Slab: 20 mm screed over a 120 mm core over a 10 mm ceiling board; a rebar set and a free-form bar in it.
            FloorType floorType = new FloorType(s.Doc);
            floorType.CompoundStructure = s.Layers(20.0, MaterialFunctionAssignment.Finish1, "水泥砂浆", 120.0, MaterialFunctionAssignment.Structure, "混凝土C30", 10.0, MaterialFunctionAssignment.Finish2, "石膏板");
            Floor slab = s.Add(new Floor(s.Doc), BuiltInCategory.OST_Floors, floorType, new[] { 0, 0, 0, 4000, 3000, 150.0 });
            RebarBarType barType = new RebarBarType(s.Doc) { Name = "HRB400 12", BarDiameter = 12 * Ft };
            Rebar rebar = s.Add(new Rebar(s.Doc) { HostId = slab.Id, DistributionType = DistributionType.Uniform, NumberOfBarPositions = 5, MaxSpacing = 200 * Ft, Normal = XYZ.BasisY }, BuiltInCategory.OST_Rebar, barType);
            rebar.CenterlineCurves.Add(Line.CreateBound(new XYZ(100, 100, 75) * Ft, new XYZ(3900, 100, 75) * Ft));
            Rebar freeForm = s.Add(new Rebar(s.Doc) { HostId = slab.Id, FreeForm = true, NumberOfBarPositions = 2, Normal = XYZ.BasisY }, BuiltInCategory.OST_Rebar, barType);
            freeForm.BarPositionCurves.Add(new List<Curve> { Line.CreateBound(new XYZ(100, 500, 75) * Ft, new XYZ(1100, 500, 75) * Ft) });
            freeForm.BarPositionCurves.Add(new List<Curve> { Line.CreateBound(new XYZ(100, 700, 75) * Ft, new XYZ(2100, 700, 75) * Ft) });
            // Foundation slab: one 500 mm layer.
            FloorType raftType = new FloorType(s.Doc) { IsFoundationSlab = true, CompoundStructure = s.Layers(500.0, MaterialFunctionAssignment.Structure, "混凝土C30") };
            Floor raft = s.Add(new Floor(s.Doc), BuiltInCategory.OST_StructuralFoundation, raftType, new[] { 0, 0, -500, 4000, 3000, 0.0 });
            // Wall on y = -1000: 50 mm rock wool outside a 200 mm brick core, 20 mm plaster inside.
            WallType wallType = new WallType(s.Doc) { CompoundStructure = s.Layers(50.0, MaterialFunctionAssignment.Insulation, "岩棉", 200.0, MaterialFunctionAssignment.Structure, "砖", 20.0, MaterialFunctionAssignment.Finish1, "抹灰") };
            Wall wall = s.Add(new Wall(s.Doc), BuiltInCategory.OST_Walls, wallType, new[] { 0, -1150, 0, 5000, -880, 3000.0 });
            wall.Location = new LocationCurve(Line.CreateBound(new XYZ(0, -1000, 0) * Ft, new XYZ(5000, -1000, 0) * Ft));
            // Curtain system with one grid: a panel and a mullion.
            CurtainSystem curtain = s.Add(new CurtainSystem(s.Doc), BuiltInCategory.OST_CurtaSystem, new ElementType(s.Doc), new[] { 0, 5000, 0, 3000, 5100, 3000.0 });
            Element panel = s.Add(new Element(s.Doc), BuiltInCategory.OST_CurtainWallPanels, new ElementType(s.Doc), new[] { 0, 5000, 0, 3000, 5020, 3000.0 });
            Element mullion = s.Add(new Element(s.Doc), BuiltInCategory.OST_CurtainWallMullions, new ElementType(s.Doc), new[] { 0, 5000, 0, 50, 5100, 3000.0 });
            CurtainGrid grid = new CurtainGrid();
            grid.PanelIds.Add(panel.Id);
            grid.MullionIds.Add(mullion.Id);
            curtain.CurtainGrids = new CurtainGridSet();
            curtain.CurtainGrids.Insert(grid);
            // Curtain wall with a mullion on its grid.
            Wall curtainWall = s.Add(new Wall(s.Doc) { CurtainGrid = new CurtainGrid() }, BuiltInCategory.OST_Walls, new WallType(s.Doc) { Kind = WallKind.Curtain }, new[] { 0, 5500, 0, 3000, 5600, 3000.0 });
            Element wallMullion = s.Add(new Element(s.Doc), BuiltInCategory.OST_CurtainWallMullions, new ElementType(s.Doc), new[] { 0, 5500, 0, 50, 5600, 3000.0 });
            curtainWall.CurtainGrid.MullionIds.Add(wallMullion.Id);
            // Railing along two lines, its top rail 1100 mm up.
            Railing railing = s.Add(new Railing(s.Doc) { TopRail = new TopRail(s.Doc).Id }, BuiltInCategory.OST_StairsRailing, new RailingType(s.Doc) { TopRailHeight = 1100 * Ft });
            railing.Path.Add(Line.CreateBound(new XYZ(0, 6000, 0) * Ft, new XYZ(3000, 6000, 0) * Ft));
            railing.Path.Add(Line.CreateBound(new XYZ(3000, 6000, 0) * Ft, new XYZ(3000, 8000, 0) * Ft));
            // Two pipes at 2000 mm joined by an elbow, a perpendicular tap on the second pipe's far end.
            Pipe pipe = s.Pipe(new XYZ(0, 10000, 2000), new XYZ(3900, 10000, 2000));
            Pipe pipe2 = s.Pipe(new XYZ(4000, 10100, 2000), new XYZ(4000, 13000, 2000));
            pipe.AddParameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, StorageType.ElementId).Set(new ElementType(s.Doc) { Name = "家用冷水" }.Id);
            FamilyInstance elbow = s.Fitting(PartType.Elbow, new XYZ(4000, 10000, 2000), End(pipe, 1), End(pipe2, 0));
            FamilyInstance tap = s.Fitting(PartType.TapPerpendicular, new XYZ(4000, 13000, 2000), End(pipe2, 1));
            // A shower tray (淋浴盆), whose family name holds the bathtub's 浴盆.
            FamilySymbol trayType = new FamilySymbol(s.Doc, new Family(s.Doc) { Name = "淋浴盆" });
            FamilyInstance tray = s.Add(new FamilyInstance(s.Doc, trayType), BuiltInCategory.OST_PlumbingFixtures, trayType, new[] { 0, 15000, 0, 900, 15900, 100.0 });
            // A motor (电动机) among the electrical fixtures; a pipe of the other fire protection system (其他消防系统).
            FamilySymbol motorType = new FamilySymbol(s.Doc, new Family(s.Doc) { Name = "电动机" });
            FamilyInstance motor = s.Add(new FamilyInstance(s.Doc, motorType), BuiltInCategory.OST_ElectricalFixtures, motorType, new[] { 0, 17000, 0, 500, 17500, 500.0 });
            Pipe firePipe = s.Pipe(new XYZ(0, 19000, 2000), new XYZ(3000, 19000, 2000));
            firePipe.AddParameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM, StorageType.ElementId).Set(new ElementType(s.Doc) { Name = "其他消防系统" }.Id);

            LbimProjectModel model = s.Export();
            Func<Element, string, LbimComponent> of = (e, suffix) => model.Components.Single(c => c.Guid == e.UniqueId + suffix);

            // Slab: the core (code 1000) from 10 mm up 120 mm; the screed (1100) at 130 and the board (1101) at 0 as surfaces in it.
            LbimComponent core = of(slab, "");
            Assert.Equal(1000, core.Code);
            Assert.Equal(new[] { P(0, 0, 10), P(4000, 0, 10), P(4000, 3000, 10), P(0, 3000, 10) }, Points(core.Polylines.Single()));
            Assert.Equal(120, core.Extrusion[2], 6);
            LbimComponent screed = of(slab, "-1100"), board = of(slab, "-1101");
            Assert.Equal(new[] { "水泥砂浆", "石膏板" }, new[] { screed.Params["名称"], board.Params["名称"] });
            Assert.All(screed.Polylines.Single(), v => Assert.Equal(130, v[2], 6));
            Assert.All(board.Polylines.Single(), v => Assert.Equal(0, v[2], 6));
            Assert.All(new[] { screed, board }, c => Assert.Equal(slab.UniqueId, c.Host));
            // Rebar in the slab: the uniform set as one bar in its frame, 5 bars 200 apart; the free-form one bar by bar.
            LbimRebar set = core.Rebars.Single(r => r.Guid == rebar.UniqueId), free = core.Rebars.Single(r => r.Guid == freeForm.UniqueId);
            Assert.Equal(Tuple.Create("3", 12.0, 5, 200.0), Tuple.Create(set.Level, Math.Round(set.Diameter, 6), set.Count, Math.Round(set.Spacing, 6)));
            Assert.Equal(new[] { 100.0, 100, 75 }, set.Origin.Select(v => Math.Round(v, 6)));
            Assert.Equal(new[] { 0.0, 1, 0 }, set.Axes[2]);
            Assert.Equal(new[] { P(0, 0, 0), P(3800, 0, 0) }, Points(set.Shapes.Single()));
            Assert.Equal(new[] { 1000.0, 2000 }, free.Shapes.Select(shape => Math.Round(shape[1][0] - shape[0][0], 6)));
            // Foundation slab through the slab mapping.
            Assert.Equal(Tuple.Create(1000, 500.0), Tuple.Create(of(raft, "").Code, Math.Round(of(raft, "").Extrusion[2], 6)));
            // Wall: the insulation (1103, 50 thick) on the outer (+y) side of the core, the plaster (1102) on the inner side, each 3000 high.
            LbimComponent wool = model.Components.Single(c => c.Code == 1103), plaster = model.Components.Single(c => c.Code == 1102);
            Assert.Equal(new[] { P(0, -900, 0), P(5000, -900, 0) }, Points(wool.Polylines.Single()));
            Assert.Equal(new[] { P(0, -1100, 0), P(5000, -1100, 0) }, Points(plaster.Polylines.Single()));
            Assert.Equal(new[] { "岩棉", "50", "抹灰", "内" }, new[] { wool.Params["名称"], wool.Params["厚度"], plaster.Params["名称"], plaster.Params["内外"] });
            Assert.All(new[] { wool, plaster }, c => Assert.Equal(3000, c.Extrusion[2], 6));
            // Curtain system: panel and mullion once each, in the system's component, by their bodies.
            LbimComponent panelComponent = of(panel, ""), mullionComponent = of(mullion, "");
            Assert.All(new[] { panelComponent, mullionComponent }, c => Assert.Equal(curtain.UniqueId, c.Host));
            Assert.Equal(20, panelComponent.Polylines.Single().Max(v => v[1]) - 5000, 6);
            // Curtain wall: the wall, and its grid's mullion once, on its own in the later mullion pass (a single grid writes nothing).
            Assert.Equal(Tuple.Create(800, ""), Tuple.Create(of(curtainWall, "").Code, of(wallMullion, "").Host));
            // Railing (1601): its path swept up to the top rail.
            LbimComponent rail = of(railing, "");
            Assert.Equal(1601, rail.Code);
            Assert.Equal(new[] { P(0, 6000, 0), P(3000, 6000, 0), P(3000, 8000, 0) }, Points(rail.Polylines.Single()));
            Assert.Equal(1100, rail.Extrusion[2], 6);
            // Pipes by their centrelines, typed by the name of their system type (家用冷水: 2617; none: 2621); the elbow (3100) as a
            // node: its two legs; the tap, which the fitting check rejects, by its body.
            Assert.Equal(new[] { 2617, 2621 }, new[] { of(pipe, "").Code, of(pipe2, "").Code });
            Assert.Equal(new[] { P(0, 10000, 2000), P(3900, 10000, 2000) }, Points(of(pipe, "").Polylines.Single()));
            LbimComponent elbowNode = of(elbow, "");
            Assert.Equal(Tuple.Create(3100, "Elbow"), Tuple.Create(elbowNode.Code, elbowNode.Params["管件类型"]));
            Assert.Equal(new[] { P(3900, 10000, 2000), P(4000, 10100, 2000) }, elbowNode.Polylines.Select(leg => Points(leg).Last()));
            Assert.Equal(3100, of(tap, "").Code);
            Assert.Equal(100, of(tap, "").Extrusion[2], 6);
            // The shower tray is a shower (4009), not a bathtub (4006).
            Assert.Equal(4009, of(tray, "").Code);
            // The motor is a motor (3017), not transformer equipment (3006); the fire pipe a fire protection pipe (2619), not another pipe (2621).
            Assert.Equal(new[] { 3017, 2619 }, new[] { of(motor, "").Code, of(firePipe, "").Code });
        }

        /// <summary>A pipe fitting is a node only when its part type has as many ends as it joins, and those are all runs.</summary>
        [Theory]
        [InlineData(PartType.Elbow, "pipe", true)]
        [InlineData(PartType.Cap, "none", true)]
        [InlineData(PartType.Tee, "pipe", false)]
        [InlineData(PartType.Elbow, "accessory", false)]
        public void FittingCheckDecidesNodeOrBody(PartType part, string secondEnd, bool node)
        {
            Scene s = new Scene();
            Pipe pipe = s.Pipe(new XYZ(0, 0, 2000), new XYZ(1000, 0, 2000));
            List<Connector> ends = new List<Connector> { End(pipe, 1) };
            if (secondEnd == "pipe")
                ends.Add(End(s.Pipe(new XYZ(1100, 100, 2000), new XYZ(1100, 1000, 2000)), 0));
            if (secondEnd == "accessory")
                ends.Add(new Connector(s.Add(new Element(s.Doc), BuiltInCategory.OST_PipeAccessory, null), new XYZ(1100, 100, 2000) * Ft));
            FamilyInstance fitting = s.Fitting(part, new XYZ(1100, 0, 2000), ends.ToArray());

            LbimComponent written = s.Export().Components.Single(c => c.Guid == fitting.UniqueId);
            Assert.Equal(node ? ends.Count : 1, written.Polylines.Count);
            Assert.Equal(node ? 0 : 100, written.Extrusion[2], 6);
        }

        /// <summary>A slab whose structural material is steel, but not reinforced concrete (钢筋混凝土), is written as a steel slab by its body.</summary>
        [Theory]
        [InlineData("Q345钢", 1006, 150)]
        [InlineData("钢筋混凝土C30", 1000, 120)]
        public void StructuralMaterialMakesSteelSlab(string material, int code, double height)
        {
            Scene s = new Scene();
            FloorType floorType = new FloorType(s.Doc) { CompoundStructure = s.Layers(30.0, MaterialFunctionAssignment.Finish1, "面层", 120.0, MaterialFunctionAssignment.Structure, material) };
            floorType.AddParameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, StorageType.ElementId).Set(s.Material(material));
            Floor slab = s.Add(new Floor(s.Doc), BuiltInCategory.OST_Floors, floorType, new[] { 0, 0, 0, 4000, 3000, 150.0 });

            LbimComponent written = s.Export().Components.Single(c => c.Guid == slab.UniqueId);
            Assert.Equal(code, written.Code);
            Assert.Equal(height, written.Extrusion[2], 6);
        }

        /// <summary>Two directions are perpendicular only when their dot product is near zero on either side (an obtuse corner is not).</summary>
        [Theory]
        [InlineData(0.0, 1.0, true)]
        [InlineData(-1.0, 1.0, false)]
        [InlineData(1.0, 1.0, false)]
        public void PerpendicularTestOfOpeningProfiles(double x, double y, bool perpendicular)
        {
            System.Reflection.MethodInfo test = typeof(CAppDataMappingMgr).Assembly.GetType("RVTMapping.DoorWindowProfileTools").GetMethod("IsRerpendicular");
            Assert.Equal(perpendicular, test.Invoke(null, new object[] { XYZ.BasisX, new XYZ(x, y, 0).Normalize() }));
        }
    }
}
