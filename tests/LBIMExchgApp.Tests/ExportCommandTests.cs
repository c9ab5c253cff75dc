using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ExternalAppCmd;
using LBIMKernel;
using WeltaDor;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The export commands (导出rndg, 钢筋节点, 导出LBIM) behind their licence check, and the classification ExportUI shows.</summary>
    public class ExportCommandTests
    {
        /// <summary>Acts on the first open form that matches once it is shown.</summary>
        private static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(match);
                if (form == null)
                    return;
                timer.Stop();
                act(form);
            };
            timer.Start();
        }

        private static IEnumerable<Control> All(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Types the path into the save dialog and presses Save.</summary>
        private static void SaveAs(string path)
        {
            WhenShown(f => f.Text == "保存NDG文件路径", f =>
            {
                const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                object dialog = f.GetType().GetField("owner", flags).GetValue(f);
                typeof(FileDialog).GetMethod("SetFileAndDirectory", flags).Invoke(dialog, new object[] { path });
                All(f).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("(*.")).Text = path;
                All(f).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            });
        }

        /// <summary>The type rows of ExportUI's tree: (type name, material, 大类, 小类, grade).</summary>
        private static List<TreeListViewItem> Rows(ExportUI ui)
        {
            TreeListView tree = (TreeListView)ImportFormTests.Field(ui, "treeListViewTJCP");
            return tree.Items.Cast<TreeListViewItem>().SelectMany(c => c.Items.Cast<TreeListViewItem>()).SelectMany(f => f.Items.Cast<TreeListViewItem>()).ToList();
        }

        /// <summary>In ExportUI, looks at the dialog (if asked), unticks the type row named and presses 导出.</summary>
        private static void Export(string untick = null, Action<ExportUI> look = null)
        {
            WhenShown(f => f is ExportUI, f =>
            {
                look?.Invoke((ExportUI)f);
                foreach (TreeListViewItem row in Rows((ExportUI)f).Where(r => r.Text == untick))
                    row.Checked = false;
                // 导出 as on Windows: its Click handler, then the close. (Mono runs FormClosing as soon as the button
                // sets the form's DialogResult, before the Click handler, so PerformClick would end in Cancel.)
                ImportFormTests.Call(f, "Ok_Click", EventArgs.Empty);
                f.Close();
            });
        }

        private static ExportTests.Model NewModel()
        {
            ExportTests.Model m = new ExportTests.Model();
            ((ElementType)m.Doc.GetElement(m.Wall.GetTypeId())).FamilyName = "基本墙";
            return m;
        }

        private static string[] Written(LbimProjectModel model, ExportTests.Model m)
        {
            Dictionary<string, Element> byName = new Dictionary<string, Element> { { "wall", m.Wall }, { "column", m.Column }, { "beam", m.Beam } };
            return byName.Where(p => model.Components.Any(c => c.Guid == p.Value.UniqueId)).Select(p => p.Key).ToArray();
        }

        [Fact]
        public void NodeExportWritesTheSelectionWithTheTypesTickedInExportUI()
        {
            ExportTests.Model m = NewModel();
            m.App.ActiveUIDocument.Selection.SetElementIds(new List<ElementId> { m.Wall.Id, m.Column.Id, m.Beam.Id });
            string own = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rvt");
            m.Doc.SaveAs(own, new SaveAsOptions());
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rndg");
            SaveAs(path);
            Export("梁250x500");

            Assert.Equal(Result.Succeeded, new RVTRebarExportNdg().ExecuteLBIMExport(new ExternalCommandData(m.App), ELBIMExportStyle.Enum_ExportRNDG));
            Assert.Equal(new[] { "wall", "column" }, Written(LbimProjectModel.Load(path), m));
            // After the copy, the document is back on its own file.
            Assert.Equal(own, m.Doc.PathName);
            // The failure handler the export set is gone with it.
            Assert.False(m.App.Application.HasFailuresProcessingHandlers);
            File.Delete(path);
        }

        /// <summary>钢筋节点: the picked elements go to <temp>/<guid>/<title>.rndg; the node program is not installed here, so its message shows.</summary>
        [Fact]
        public void RebarNodeExportWritesTheTempFileAndAsksForTheNodeProgram()
        {
            ExportTests.Model m = NewModel();
            string title = Guid.NewGuid().ToString();
            m.Doc.SaveAs(Path.Combine(Path.GetTempPath(), title + ".rvt"), new SaveAsOptions());
            m.App.ActiveUIDocument.Selection.NextPick = new List<Element> { m.Column };
            Export();

            Assert.Equal(Result.Failed, new RVTRebarExportNdg().ExecuteLBIMExport(new ExternalCommandData(m.App), ELBIMExportStyle.Enum_OpenNode));
            Assert.StartsWith("请安装鲁班节点软件", TaskDialog.LastText);
            string path = Directory.GetDirectories(Path.GetTempPath()).Select(d => Path.Combine(d, title + ".rndg")).Single(File.Exists);
            Assert.Equal(new[] { "column" }, Written(LbimProjectModel.Load(path), m));
        }

        [Fact]
        public void LbimExportWritesTheWholeModelWithTheTypesTickedInExportUI()
        {
            ExportTests.Model m = NewModel();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".lbim");
            SaveAs(path);
            int pages = 0;
            // The wall thickness box cleared: the export takes its initial value.
            Export("墙200", f =>
            {
                pages = ((TabControl)ImportFormTests.Field(f, "TabControl")).TabPages.Count;
                ((TextBox)ImportFormTests.Field(f, "textBoxQH")).Text = "";
            });

            Assert.Equal(Result.Succeeded, LBIMExportLbimCmd.ExportLbim(m.App));
            Assert.Equal(2, pages);
            Assert.Equal(new[] { "column", "beam" }, Written(LbimProjectModel.Load(path), m));
            File.Delete(path);
        }
    
        /// <summary>One placed element of the kind, its type named typeName (its family too), with the structural material given.</summary>
        private static void Place(Document doc, string kind, string typeName, string material)
        {
            Func<BuiltInCategory, Category> cat = doc.Settings.Categories.get_Item;
            ElementType type;
            Element element;
            if (kind.StartsWith("wall") || kind == "curtain")
            {
                type = new WallType(doc) { Name = typeName, FamilyName = "基本墙", Kind = kind == "curtain" ? WallKind.Curtain : WallKind.Basic,
                    Function = kind == "wall, interior" ? WallFunction.Interior : WallFunction.Exterior };
                element = new Wall(doc) { Category = cat(BuiltInCategory.OST_Walls) };
            }
            else if (kind == "floor" || kind == "raft")
            {
                type = new FloorType(doc) { Name = typeName, FamilyName = "楼板" };
                element = new Floor(doc) { Category = cat(kind == "floor" ? BuiltInCategory.OST_Floors : BuiltInCategory.OST_StructuralFoundation) };
            }
            else
            {
                BuiltInCategory bic = kind == "door" ? BuiltInCategory.OST_Doors : kind == "column" ? BuiltInCategory.OST_StructuralColumns
                    : kind == "footing" ? BuiltInCategory.OST_StructuralFoundation : BuiltInCategory.OST_GenericModel;
                type = new FamilySymbol(doc, new Family(doc) { Name = typeName, FamilyCategory = cat(bic) }) { Name = typeName };
                element = new FamilyInstance(doc, (FamilySymbol)type);
            }
            element.TypeId = type.Id;
            if (material != "")
                type.AddParameter(BuiltInParameter.STRUCTURAL_MATERIAL_PARAM, StorageType.ElementId).Set(new Material(doc) { Name = material }.Id);
        }

        /// <summary>
        /// The row ExportUI shows for a type (material | 大类/小类/混凝土等级): walls by material and function, a keyword in
        /// the type name over both; curtain walls, non-structural columns and other categories as geometry; slabs and rafts
        /// with the default grade unless the material names one; doors without grade; footings by keyword.
        /// </summary>
        [Theory]
        [InlineData("wall", "外墙200", "混凝土C35", "混凝土C35|墙/砼外墙/C35")]
        [InlineData("wall, interior", "内墙200", "混凝土", "混凝土|墙/砼内墙/C30")]
        [InlineData("wall", "墙240", "砖MU10", "砖MU10|墙/砖外墙/")]
        [InlineData("wall, interior", "砖外墙240", "混凝土", "混凝土|墙/砖外墙/")]
        [InlineData("curtain", "幕墙", "", "|几何构件/几何墙/")]
        [InlineData("column", "柱400", "钢Q235", "钢Q235|几何构件/钢柱/")]
        [InlineData("floor", "楼板120", "", "|楼板楼梯/现浇板/C30")]
        [InlineData("raft", "筏板800", "混凝土C40", "混凝土C40|基础工程/满堂基/C40")]
        [InlineData("footing", "柱状独立基J1", "混凝土", "混凝土|基础工程/柱状独立基/C30")]
        [InlineData("door", "M0921", "", "|门窗洞口/门/")]
        [InlineData("generic", "设备基座", "", "|几何构件/其它构件/")]
        public void ExportUIClassifiesEachPlacedType(string kind, string typeName, string material, string row)
        {
            Document doc = new Document("Rules");
            Place(doc, kind, typeName, material);
            using (ExportUI ui = new ExportUI(doc, true))
            {
                ListViewItem.ListViewSubItemCollection cells = Assert.Single(Rows(ui)).SubItems;
                Assert.Equal(typeName, cells[0].Text);
                Assert.Equal(row, cells[1].Text + "|" + cells[2].Text + "/" + cells[3].Text + "/" + cells[4].Text);
            }
        }
    
        /// <summary>
        /// A column placed at a point whose family holds one nested family of two solids counts as built of several forms,
        /// so it is a concrete column (柱/砼柱), not a geometric one; the nested family is opened from the family holding it.
        /// </summary>
        [Fact]
        public void ColumnWithANestedFamilyOfSeveralSolidsIsAConcreteColumn()
        {
            Document doc = new Document("Nested");
            Place(doc, "column", "柱500", "混凝土");
            FamilyInstance column = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().Single();
            column.Location = new LocationPoint(XYZ.Zero);
            column.Symbol.Family.IsEditable = true;
            Document familyDoc = doc.EditFamily(column.Symbol.Family);
            Family nested = new Family(familyDoc) { Name = "柱身", IsEditable = true };
            new FamilyInstance(familyDoc, new FamilySymbol(familyDoc, nested));
            Document nestedDoc = familyDoc.EditFamily(nested);
            for (int i = 0; i < 2; i++)
                new FamilyInstance(nestedDoc, new FamilySymbol(nestedDoc, new Family(nestedDoc))).SetSolid(ExportTests.Box(0, 0, i * 1000, 500, 500, i * 1000 + 1000));
            using (ExportUI ui = new ExportUI(doc, true))
            {
                ListViewItem.ListViewSubItemCollection cells = Assert.Single(Rows(ui)).SubItems;
                Assert.Equal("柱/砼柱/C30", cells[2].Text + "/" + cells[3].Text + "/" + cells[4].Text);
            }
        }
    }
}
