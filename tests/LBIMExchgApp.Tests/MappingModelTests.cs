/*
 * Tests model mapping. InitData builds one RVTCategoryMappedData for each type placed in the
 * active document and matches its family and type names against the leaf keywords of the current
 * rule library. SaveModelMappedData stores the choices, so a later InitData reads them back
 * instead of re-matching. Both managers are shared instances, so each test first deletes the
 * custom-rule and model-mapping files and reloads the library. The Mapping collection stops xUnit
 * from running these tests in parallel with the rule tests.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DorneRa;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>Model mapping of 006 (模型映射): placed types of a stand-in model against the rule template.</summary>
    [Collection("Mapping")]
    public class MappingModelTests : System.IDisposable
    {
        /// <summary>
        /// This runs before every test, so no saved mapping or custom rule from an earlier test
        /// reaches LoadPartRuleLib or InitData.
        /// </summary>
        public MappingModelTests()
        {
            MappingFiles.Clear();
            CMappingRuleMgr.Instance.LoadPartRuleLib();
        }

        /// <summary>
        /// The files are deleted again so that a mapping saved here is not read back by the next
        /// test class.
        /// </summary>
        public void Dispose()
        {
            MappingFiles.Clear();
        }

        /// <summary>A model with one instance of each given "category/family/type" and the application showing it.</summary>
        private static UIApplication Model(string title, params string[] types)
        {
            Document doc = new Document(title);
            foreach (string type in types)
            {
                // Each spec splits on '/' into the category name, family name and type name; for
                // example "墙/基本墙/外墙-200mm" gives category 墙, family 基本墙 and symbol 外墙-200mm. Every
                // category shares the generic-model built-in value, so only the display name tells
                // them apart.
                string[] names = type.Split('/');
                Family family = new Family(doc) { Name = names[1], FamilyCategory = new Category(BuiltInCategory.OST_GenericModel, names[0]) };
                FamilySymbol symbol = new FamilySymbol(doc, family) { Name = names[2] };
                new FamilyInstance(doc, symbol);
            }
            // Only the active document is set on this application; nothing else about it is used
            // by the mapping calls.
            return new UIApplication(null) { ActiveUIDocument = new UIDocument(doc) };
        }

        private static RVTCategoryMappedData Mapped(string typeName)
        {
            // Find returns null when no entry has that type name, so a misspelt name fails at the
            // caller's property access rather than in the assertion.
            return LBMappingCompMgr.Instance.MappedPartDataList.Find(s => s.ElementTypeName == typeName);
        }

        [Fact]
        public void EachPlacedTypeMapsToTheLeafWhoseKeywordItsNameHoldsAndTheSavedChoiceReadsBack()
        {
            // LBIMMappingModelCmd: InitData → MappingCompForm → SaveModelMappedData
            UIApplication app = Model("模型A", "墙/基本墙/外墙-200mm", "结构柱/Concrete-Rectangular-Column/450 x 600mm",
                "家具/桌/1200x600", "结构柱/Exterior Column/300");
            // This symbol has no family and no instance, and the count of 4 below shows that
            // InitData takes only types with a placed instance.
            new FamilySymbol(app.ActiveUIDocument.Document, null) { Name = "未放置的类型" };

            Assert.True(LBMappingCompMgr.Instance.InitData(app));

            Assert.Equal("默认规则", LBMappingCompMgr.Instance.CurPartRuleLibName);
            Assert.Equal(4, LBMappingCompMgr.Instance.MappedPartDataList.Count);
            Assert.Equal("墙/外墙", Mapped("外墙-200mm").SelectedPartNode);
            Assert.Equal("柱", Mapped("450 x 600mm").SelectedPartNode);
            Assert.Equal("", Mapped("1200x600").SelectedPartNode);
            // The family name "Exterior Column" holds Exterior, which is one of the keywords of
            // the template's 墙/外墙 leaf, so this column type maps to a wall leaf.
            Assert.Equal("墙/外墙", Mapped("300").SelectedPartNode);
            // The keyword pick is overridden by hand and saved. The second InitData must return 柱
            // from the saved file, while the untouched 外墙-200mm keeps its keyword result.
            Mapped("300").SelectedPartNode = "柱";
            LBMappingCompMgr.Instance.SaveModelMappedData();

            Assert.True(LBMappingCompMgr.Instance.InitData(app));
            Assert.Equal("柱", Mapped("300").SelectedPartNode);
            Assert.NotNull(Mapped("300").SelectedPartNodeID);
            Assert.Equal("墙/外墙", Mapped("外墙-200mm").SelectedPartNode);
        }

        [Fact]
        public void KeywordsMatchLeavesOnlyAgainstFamilyOrTypeNameCaseSensitively()
        {
            Assert.True(LBMappingCompMgr.Instance.InitData(Model("模型B",
                "柱/矩形/C1", "梁/Rect/column-1", "墙/Wall/W1", "板/Floor/S1")));
            // The leaves are given as "path=keyword" strings, and a keyword string holds
            // ';'-separated entries. "墙/外墙=;;Wall" therefore carries two empty entries before
            // Wall.
            LBPartNode lib = MappingFiles.Lib("规则", "柱=柱", "梁=Column", "墙/外墙=;;Wall", "板=Slab;Floor");
            // Index 2 is the 墙 parent. W occurs in both the family name Wall and the type name W1,
            // so a single spare for W1 shows that this keyword was not matched.
            lib.SubPartNodes[2].KeyWord = "W";  // a keyword on a parent is not used

            LBMappingCompMgr.Instance.CurPartRuleLib = lib;
            // Setting CurPartRuleLib and calling MappingKeyword re-runs matching on the existing
            // mapped data without another InitData.
            LBMappingCompMgr.Instance.MappingKeyword();

            // Keyword 柱 appears only in the category 柱, not in the family 矩形 or the type C1.
            Assert.Empty(Mapped("C1").SparePartNodes);        // the category is not compared
            Assert.Empty(Mapped("column-1").SparePartNodes);  // case-sensitive
            Assert.Equal("墙/外墙", Assert.Single(Mapped("W1").SparePartNodes).Key);  // empty entries skipped
            // Floor is the second keyword of 板 and appears in the family name, and the match also
            // becomes the selected part.
            Assert.Equal("板", Mapped("S1").SelectedPartNode);
        }

        [Fact]
        public void APartPickedByHandIsStoredWhenTheTypeAlreadyHadCandidates()
        {
            Assert.True(LBMappingCompMgr.Instance.InitData(Model("模型C", "结构柱/Exterior Column/300")));
            RVTCategoryMappedData data = Mapped("300");

            using (MappingCompForm form = new MappingCompForm())
            {
                form.Show();
                // The form's tree and current item are private fields, so they are read and set by
                // reflection before the click handler is called directly.
                TreeListView tree = MappingFiles.Field<TreeListView>(form, "treeListViewMappedModel");
                // The nested loops go category, family, type and keep the last type row; with one
                // placed type that row is 300.
                TreeListViewItem typeItem = null;
                foreach (TreeListViewItem category in tree.Items)
                    foreach (TreeListViewItem family in category.Items)
                        foreach (TreeListViewItem type in family.Items)
                            typeItem = type;
                MappingFiles.SetField(form, "m_curItem", typeItem);
                // The callback must be armed before the click, because the handler opens
                // PartNameForm modally and does not return until the callback presses OK.
                MappingFiles.WhenShown<PartNameForm>(dlg =>
                {
                    TreeView parts = MappingFiles.Field<TreeView>(dlg, "treeViewPart");
                    parts.SelectedNode = parts.Nodes[4].Nodes[1];  // 门窗/窗
                    MappingFiles.Call(dlg, "buttonOK_Click");
                });
                MappingFiles.Call(form, "buttonSelectedPart_Click");

                // Column 1 of the type row shows the chosen part path.
                Assert.Equal("门窗/窗", typeItem.SubItems[1].Text);
                form.Close();
            }
            // data was fetched before the form opened, so these checks show that the form wrote
            // into that same mapped entry.
            Assert.Equal("门窗/窗", data.SelectedPartNode);
            Assert.NotNull(data.SelectedPartNodeID);
        }
    }
}
