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

        /// <summary>In ExportUI, unticks the type rows named and presses 导出.</summary>
        private static void Export(params string[] untick)
        {
            WhenShown(f => f is ExportUI, f =>
            {
                foreach (TreeListViewItem row in Rows((ExportUI)f).Where(r => untick.Contains(r.Text)))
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
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".rndg");
            SaveAs(path);
            Export("梁250x500");

            Assert.Equal(Result.Succeeded, new RVTRebarExportNdg().ExecuteLBIMExport(new ExternalCommandData(m.App), ELBIMExportStyle.Enum_ExportRNDG));
            Assert.Equal(new[] { "wall", "column" }, Written(LbimProjectModel.Load(path), m));
            Assert.EndsWith("Project1+LBTrans_Revit.rvt", m.Doc.PathName);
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
            WhenShown(f => f is ExportUI, f => pages = ((TabControl)ImportFormTests.Field(f, "TabControl")).TabPages.Count);
            Export("墙200");

            Assert.Equal(Result.Succeeded, LBIMExportLbimCmd.ExportLbim(m.App));
            Assert.Equal(2, pages);
            Assert.Equal(new[] { "column", "beam" }, Written(LbimProjectModel.Load(path), m));
            File.Delete(path);
        }
    }
}
