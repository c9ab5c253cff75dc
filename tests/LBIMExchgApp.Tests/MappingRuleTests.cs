/*
 * Tests the rule library manager. It covers loading the template, saving a dialog edit to the
 * custom file, refusing or numbering duplicate names, building a library as a deep-copied union of
 * others, and exporting and re-importing .bwgz files. MappingFiles holds helpers shared with the
 * model-mapping tests: deleting the two files these tests write, reaching private form members by
 * reflection, building small libraries from strings, and acting on modal dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DorneRa;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The rule libraries of 006 (映射规则): the template, the custom file, and the rules on names and unions.</summary>
    [Collection("Mapping")]
    public class MappingRuleTests : IDisposable
    {
        /// <summary>
        /// Each test starts with no custom-rule or model-mapping file and a freshly loaded library
        /// list.
        /// </summary>
        public MappingRuleTests()
        {
            MappingFiles.Clear();
            CMappingRuleMgr.Instance.LoadPartRuleLib();
        }

        public void Dispose()
        {
            MappingFiles.Clear();
        }

        [Fact]
        public void RulesLoadFromTheTemplateAndAnEditInTheDialogIsSavedToTheCustomFile()
        {
            // LBIMMappingRuleCmd: InitData → MappingRuleForm → SaveCustomPartRule
            LBPartNode lib = Assert.Single(CMappingRuleMgr.Instance.LocalRartRuleLib);
            Assert.Equal("默认规则", lib.Name);
            // GetSubPartNodeLevelInfo flattens the leaves into a slash-joined path plus the leaf's
            // keyword string, e.g. 墙/外墙 with "外墙;Exterior".
            Assert.Contains(lib.GetSubPartNodeLevelInfo(), s => s.PartLevel == "墙/外墙" && s.Keyword == "外墙;Exterior");

            using (MappingRuleForm form = new MappingRuleForm())
            {
                form.Show();
                TreeListView parts = MappingFiles.Field<TreeListView>(form, "treeListViewPart");
                TreeListViewItem column = null;
                foreach (TreeListViewItem item in parts.Items)
                    if (item.Text == "柱")
                        column = item;
                // The add handler works on the selected row, so Selected is set before the call,
                // and the new child appears under 柱.
                column.Selected = true;
                MappingFiles.Call(form, "buttonAddSubNode_Click");
                Assert.Equal(1, column.ChildrenCount);
                form.Close();
            }
            // SaveCustomPartRule writes the in-memory edit. Reloading then checks that the child
            // reads back from the file as 新节点 and that the 柱 node's own keyword reads back empty.
            CMappingRuleMgr.Instance.SaveCustomPartRule();

            CMappingRuleMgr.Instance.LoadPartRuleLib();
            LBPartNode reread = CMappingRuleMgr.Instance.LocalRartRuleLib[0];
            LBPartNode columnNode = reread.SubPartNodes.Find(s => s.Name == "柱");
            Assert.Equal("新节点", Assert.Single(columnNode.SubPartNodes).Name);
            Assert.Equal("", columnNode.KeyWord);
        }

        [Fact]
        public void DuplicateNamesAreRefusedOrNumbered()
        {
            // A library whose name is already in the list is refused with false.
            Assert.False(CMappingRuleMgr.Instance.AddPartRuleLib(new LBPartNode("默认规则", new List<LBPartNode>())));

            LBPartNode parent = new LBPartNode("墙", new List<LBPartNode>());
            // With true, each clashing name is numbered: the second add becomes 新节点1 and the third
            // becomes 新节点2.
            parent.AddSubPartNode("新节点", true);
            parent.AddSubPartNode("新节点", true);
            parent.AddSubPartNode("新节点", true);
            Assert.Equal(new[] { "新节点", "新节点1", "新节点2" }, parent.SubPartNodes.ConvertAll(s => s.Name));

            // an imported library whose file name is taken is dropped
            string path = Path.Combine(CommonTools.GetInstallationPath(), "默认规则.bwgz");
            // The library inside is called x, but the file is named like the existing 默认规则
            // library, and the single-library assertion below shows the import is dropped.
            CMappingRuleMgr.Instance.SavePartRuleLib(new LBPartNode("x", new List<LBPartNode> { new LBPartNode("梁", null) }), path);
            CMappingRuleMgr.Instance.LoadBWGZFile(path);
            // The file in the installation folder is deleted right after loading so it cannot be
            // picked up by later tests.
            File.Delete(path);
            Assert.Single(CMappingRuleMgr.Instance.LocalRartRuleLib);
        }

        [Fact]
        public void ANewLibraryIsTheUnionOfDeepCopiesOfItsReferences()
        {
            LBPartNode a = MappingFiles.Lib("A", "墙/外墙=Exterior", "柱=Column");
            LBPartNode b = MappingFiles.Lib("B", "墙/内墙=Interior", "梁=Beam", "柱=Pillar");
            CMappingRuleMgr.Instance.LocalRartRuleLib.Add(a);
            CMappingRuleMgr.Instance.LocalRartRuleLib.Add(b);

            // The references are merged in the order A, B. 柱=Column from A is kept over B's
            // 柱=Pillar, both walls end up under one 墙, and 梁 from B is appended.
            Assert.True(CMappingRuleMgr.Instance.AddRefPartRuleLib("AB", new List<string> { "A", "B" }));

            LBPartNode ab = CMappingRuleMgr.Instance.LocalRartRuleLib.Find(s => s.Name == "AB");
            List<string> leaves = ab.GetSubPartNodeLevelInfo().ConvertAll(s => s.PartLevel + "=" + s.Keyword);
            Assert.Equal(new[] { "墙/外墙=Exterior", "墙/内墙=Interior", "柱=Column", "梁=Beam" }, leaves);
            // Clearing the union's 墙 children leaves one child under each of A's and B's 墙 nodes,
            // so the union holds copies rather than the referenced nodes.
            ab.SubPartNodes[0].SubPartNodes.Clear();
            Assert.Single(a.SubPartNodes[0].SubPartNodes);
            Assert.Single(b.SubPartNodes[0].SubPartNodes);
        }

        [Fact]
        public void AnExportedLibraryImportsUnderItsFileName()
        {
            string path = Path.Combine(CommonTools.GetInstallationPath(), "导出规则.bwgz");
            // The template library is exported under the file name 导出规则. On import it is listed by
            // that file name, not by its own name 默认规则, and its leaves come through unchanged.
            CMappingRuleMgr.Instance.SavePartRuleLib(CMappingRuleMgr.Instance.LocalRartRuleLib[0], path);
            CMappingRuleMgr.Instance.LoadBWGZFile(path);
            File.Delete(path);

            LBPartNode imported = CMappingRuleMgr.Instance.LocalRartRuleLib.Find(s => s.Name == "导出规则");
            Assert.NotNull(imported);
            Assert.Contains(imported.GetSubPartNodeLevelInfo(), s => s.PartLevel == "墙/内墙" && s.Keyword == "内墙;Interior");
        }
    }

    /// <summary>Shared by the mapping tests: the files they write, forms' private members, small libraries.</summary>
    internal static class MappingFiles
    {
        public static void Clear()
        {
            // The names are appended to GetInstallationPath without a separator. File.Delete does
            // nothing when a file is absent, so Clear can run before either file exists.
            foreach (string name in new[] { "PartRule_Custom.xml", "PartMapping_Model.xml" })
                File.Delete(CommonTools.GetInstallationPath() + name);
        }

        public static T Field<T>(object form, string name)
        {
            // GetField returns null for a missing or public name, so a renamed form field shows up
            // here as a NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static void SetField(object form, string name, object value)
        {
            form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, value);
        }

        public static void Call(object form, string handler)
        {
            // Handlers receive a null sender and EventArgs.Empty, so only handlers that ignore
            // both can be driven this way.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>A library from "path=keyword" leaves, e.g. "墙/外墙=Exterior".</summary>
        public static LBPartNode Lib(string name, params string[] leaves)
        {
            LBPartNode lib = new LBPartNode(name, new List<LBPartNode>());
            foreach (string leaf in leaves)
            {
                // For "墙/外墙=Exterior", 墙 and then 外墙 are added without numbering, and the last
                // node gets keyword Exterior with its child list set to null. A spec without '='
                // throws because pathKey[1] is missing.
                string[] pathKey = leaf.Split('=');
                LBPartNode node = lib;
                foreach (string part in pathKey[0].Split('/'))
                    node = node.AddSubPartNode(part, false);
                node.KeyWord = pathKey[1];
                node.SubPartNodes = null;
            }
            return lib;
        }

        /// <summary>Acts on the dialog of type T once ShowDialog has opened it.</summary>
        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            // The WinForms timer ticks on the UI thread through the message loop that ShowDialog
            // keeps running, so the callback can reach the modal dialog. It polls every 50 ms and
            // stops on the first open form of type T.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T)
                    {
                        timer.Stop();
                        act((T)form);
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
