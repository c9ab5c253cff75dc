/*
 * Lets the user browse and edit the rule libraries held in
 * CMappingRuleMgr.Instance.LocalRartRuleLib. The left tree lists libraries by name, and selecting
 * one builds treeListViewPart from that library's LBPartNode hierarchy, with each item's Tag
 * pointing back at its node. Add, delete, move, rename and keyword edits change the LBPartNode
 * model first. The affected part of the list is then rebuilt from the model, through
 * RefreshSelectedPartRuleLib for top-level items or RefreshPartNode for a parent item. Inline
 * edits rely on MouseClick recording m_ClickPt and m_curItem before DoubleClick reuses them.
 * Typing in the search box swaps the part list for treeListViewSearchResult, which is built from
 * the library's flattened level paths.
 */
using DorneRa.c3d;
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Windows.Forms;

namespace DorneRa
{
    public partial class MappingRuleForm : Form
    {
        /// <summary>
        /// Client coordinates of the last mouse click on treeListViewPart. DoubleClick replays this
        /// point, because its EventArgs carries no position.
        /// </summary>
        private Point m_ClickPt = Point.Empty;
        /// <summary>
        /// Name of the library last selected in treeViewRule. AfterLabelEdit uses this old value to
        /// find the library before renaming it.
        /// </summary>
        String m_CurSelectedRuleName;
        /// <summary>
        /// Root node of the selected library. Its SubPartNodes are the top-level items of
        /// treeListViewPart, and it serves as the model parent of any item whose Parent is null. It
        /// stays null until a library with a name and a non-null SubPartNodes list is selected.
        /// </summary>
        LBPartNode m_CurSelectedRuleLib;
        /// <summary>
        /// Item under the last click, or null when the click hit no item. The double-click editors
        /// and the part-name text box handlers all share it.
        /// </summary>
        TreeListViewItem m_curItem = null;
        /// <summary>
        /// Becomes true once the search box is left holding user text, so that Enter keeps that
        /// text instead of clearing it as the placeholder.
        /// </summary>
        Boolean m_textboxHasText = false;
        public MappingRuleForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the item tree for one node recursively. A node with a keyword becomes a leaf that
        /// shows the keyword in column 2, even if it has children. A node without children gets an
        /// empty second column. Any other node gets its children as sub-items and a grey
        /// background. Each item's Tag holds its LBPartNode, which every edit handler reads back.
        /// </summary>
        TreeListViewItem CreateTreeListViewItem(LBPartNode partNode)
        {
            TreeListViewItem pItem = new TreeListViewItem(partNode.Name);
            pItem.Tag = partNode;
            // 如果保存了关键字，作为叶子节点返回
            if (!string.IsNullOrEmpty(partNode.KeyWord))
            {
                pItem.SubItems.Add(partNode.KeyWord);
                return pItem;
            }

            // Leaf with no keyword: the empty sub-item makes sure SubItems[1] exists, so
            // ClickKeyword and RefreshPartNode can index it.
            if (false == partNode.HasChildPartNode)
            {
                pItem.SubItems.Add("");
                return pItem;
            }

            foreach (var subNode in partNode.SubPartNodes)
            {
                TreeListViewItem item = CreateTreeListViewItem(subNode);
                pItem.Items.Add(item);
                // This is set inside the loop, so grey marks only nodes that actually produced at
                // least one child item.
                pItem.BackColor = Color.FromArgb(242, 242, 242);
            }
            return pItem;
        }

        /// <summary>
        /// Moves the single selected item one place among its siblings by swapping it with its
        /// neighbour in the parent's SubPartNodes, then rebuilds the view. Example: siblings A,B,C
        /// with B selected and bUpper true give index 1, so the neighbour at index 0 is A and
        /// SwapNode("B","A") runs. At either end swapNodeName stays empty and nothing happens.
        /// </summary>
        void MovePartNode(bool bUpper)
        {
            int selCount = treeListViewPart.SelectedItems.Count;
            if (selCount != 1)
                return;

            TreeListViewItem curItem = treeListViewPart.SelectedItems[0];
            // Siblings are matched by name, so this relies on names being unique under one parent,
            // which the part-name handlers check.
            string curNodeName = curItem.Text as string;

            /* 交换nodename. 其他的自适应 */
            string swapNodeName = "";
            Boolean bNodeIsTopLevel = false;
            LBPartNode pParentNode = null;
            // A top-level item has no parent item, and its model parent is the library root.
            if (null == curItem.Parent)
            {
                pParentNode = m_CurSelectedRuleLib;
                bNodeIsTopLevel = true;
            }
            else
            {
                pParentNode = curItem.Parent.Tag as LBPartNode;
            }

            int nCurIndex = pParentNode.SubPartNodes.FindIndex(delegate (LBPartNode s) { return s.Name.Equals(curNodeName); });
            if (bUpper)
            {
                if (nCurIndex - 1 >= 0)
                    swapNodeName = pParentNode.SubPartNodes[nCurIndex - 1].Name;
            }
            else
            {
                if (nCurIndex + 1 <= pParentNode.SubPartNodes.Count - 1)
                    swapNodeName = pParentNode.SubPartNodes[nCurIndex + 1].Name;
            }

            if (string.IsNullOrEmpty(swapNodeName))
                return;

            pParentNode.SwapNode(curNodeName, swapNodeName);

            // A top-level move rebuilds the whole list, while a nested move rebuilds only the
            // parent's children.
            if (bNodeIsTopLevel)
                RefreshSelectedPartRuleLib();
            else
                RefreshPartNode(curItem.Parent);
        }

        /// <summary>
        /// Rebuilds one item's children from its node and expands them. Because the node now has
        /// children, any keyword on it is cleared both in the model and in column 2, so a node
        /// never keeps a keyword and sub-nodes at once. As a result, adding a sub-node to a keyword
        /// leaf drops its keyword.
        /// </summary>
        void RefreshPartNode(TreeListViewItem parentItem)
        {
            parentItem.Items.Clear();
            parentItem.BackColor = Color.FromArgb(242, 242, 242);
            LBPartNode curNode = parentItem.Tag as LBPartNode;
            if (false == string.IsNullOrEmpty(curNode.KeyWord))
            {
                // SubItems[1] exists here because CreateTreeListViewItem added the keyword as the
                // second column.
                parentItem.SubItems[1].Text = "";
                curNode.KeyWord = "";
            }

            foreach (var subNode in curNode.SubPartNodes)
            {
                TreeListViewItem item = CreateTreeListViewItem(subNode);
                item.ExpandAll();
                parentItem.Items.Add(item);
            }
        }

        /// <summary>
        /// Clears and repopulates the whole part list from the selected library root, expanding
        /// each top-level item fully. BeginUpdate/EndUpdate suppress repainting during the rebuild.
        /// m_CurSelectedRuleLib must be non-null.
        /// </summary>
        void RefreshSelectedPartRuleLib()
        {
            treeListViewPart.Items.Clear();
            treeListViewPart.BeginUpdate();
            foreach (var subNode in m_CurSelectedRuleLib.SubPartNodes)
            {
                TreeListViewItem item = CreateTreeListViewItem(subNode);
                item.ExpandAll();
                treeListViewPart.Items.Add(item);
            }
            treeListViewPart.EndUpdate();
        }

        // 修改部位关键字
        void ClickKeyword(MouseEventArgs e)
        {
            try
            {
                // Only items without children have an editable keyword.
                if (m_curItem.ChildrenCount <= 0)
                {
                    Rectangle rect = m_curItem.Bounds;
                    int widthOfTreeListView = treeListViewPart.Size.Width;
                    int firstColWidth = treeListViewPart.Columns[0].Width;
                    // The keyword column starts right after column 0, so it begins at the item's X
                    // plus the first column's width and is as wide as column 1.
                    rect.X += firstColWidth;
                    rect.Width = treeListViewPart.Columns[1].Width;

                    // Clips the column to the control width minus a margin. Example: width 868,
                    // columns 430 each and item X 0 give rect.X 430 and a right edge of 860, which
                    // is not above 868-8=860, so no clipping occurs.
                    if ((rect.X + rect.Width) > (widthOfTreeListView - 8))
                    {
                        rect.Width = (widthOfTreeListView - 6 - rect.X);
                    }

                    // DoubleClick calls both editors with the same point, so this column test and
                    // the one in ClickPart decide which editor acts.
                    if ((e.X < rect.X) || (e.X > (rect.X + rect.Width)))
                        return; // 不是当前部位的第二列

                    KeywordEditForm DistDlg = new KeywordEditForm();
                    DistDlg.CurSelectedRuleLib = m_CurSelectedRuleLib;
                    DistDlg.CurPartName = m_curItem.Text;
                    DistDlg.CurPartKeywrod = m_curItem.SubItems[1].Text;

                    // Modal keyword dialog. On OK the new keyword is written to both column 2 and
                    // the node.
                    DistDlg.ShowDialog();
                    if (System.Windows.Forms.DialogResult.OK == DistDlg.DialogResult)
                    {
                        m_curItem.SubItems[1].Text = DistDlg.CurPartKeywrod;

                        LBPartNode curNode = m_curItem.Tag as LBPartNode;
                        curNode.KeyWord = DistDlg.CurPartKeywrod;
                    }
                }
            }
            catch (Exception exp)
            {
            }

        }

        // 点击部位名称
        void ClickPart(MouseEventArgs e)
        {
            try
            {
                // The first-column rectangle is the item bounds trimmed to column 0's width and
                // clipped the same way as in ClickKeyword.
                Rectangle rect = m_curItem.Bounds;
                int widthOfTreeListView = treeListViewPart.Size.Width;
                rect.Width = treeListViewPart.Columns[0].Width;

                if ((rect.X + rect.Width) > (widthOfTreeListView - 8))
                {
                    rect.Width = (widthOfTreeListView - 6 - rect.X);
                }

                if ((e.X < rect.X) || (e.X > (rect.X + rect.Width)))
                    return; // 不是当前部位的第一列

                // The rectangle is converted from list to form coordinates because textBoxPartName
                // belongs to the form, not the list.
                rect = treeListViewPart.RectangleToScreen(rect);
                rect = this.RectangleToClient(rect);
                // Shifts right past the indentation and icon by 16 pixels per Level plus 38. For
                // Level 2 that is 2*16+38=70, so the box starts 70 pixels in and is 70 narrower.
                int indent = m_curItem.Level * 16 + 38;
                rect.X += indent;
                rect.Width -= indent;
                textBoxPartName.Bounds = rect;
                textBoxPartName.Visible = true;
                // BringToFront keeps the box above groupBox2 and the list it overlays.
                textBoxPartName.BringToFront();
                textBoxPartName.Text = m_curItem.Text;
                // Focus matters here, because textBoxPartName_LostFocus runs the duplicate-name
                // check when focus leaves the box.
                textBoxPartName.Focus();
            }
            catch (Exception exp)
            {

            }

        }

        /// <summary>
        /// Passing true shows search results and hides the part list. The two lists share location
        /// and size, so exactly one is visible.
        /// </summary>
        void SetTreeListViewState(Boolean bVisible)
        {
            treeListViewPart.Visible = !bVisible;
            treeListViewSearchResult.Visible = bVisible;
        }

        /// <summary>
        /// Returns the child of parentItems whose text is nodeName, adding a new item if none
        /// exists. This lets search paths with a shared prefix merge into one branch.
        /// </summary>
        TreeListViewItem AddChildItem(String nodeName, TreeListViewItemCollection parentItems)
        {
            TreeListViewItem pNode = null;
            foreach (TreeListViewItem item in parentItems)
            {
                if (item.Text.Equals(nodeName))
                {
                    pNode = item;
                    break;
                }
            }

            if (pNode == null)
            {
                pNode = new TreeListViewItem(nodeName);
                parentItems.Add(pNode);
            }

            return pNode;
        }

        /// <summary>
        /// Keeps the selected library's flattened entries whose PartLevel path or Keyword contains
        /// the search text, then rebuilds the result tree by splitting each path on '/'. Example:
        /// "A/B" gives item A with child B, and B shows the keyword. Empty text, the placeholder or
        /// no selected library stop the search early.
        /// </summary>
        void SearchKeyword()
        {
            String KeyAttrCname = this.textBoxRearch.Text;
            if (string.IsNullOrEmpty(KeyAttrCname) || KeyAttrCname.Equals("输入关键字搜索") || null == m_CurSelectedRuleLib)
                return;

            List<KeyValuePair<String, String>> searchResult = new List<KeyValuePair<string, string>>();
            List<PartLevelData> allPartLevelInfo = m_CurSelectedRuleLib.GetSubPartNodeLevelInfo();
            foreach (var ppInfo in allPartLevelInfo)
            {
                if (ppInfo.PartLevel.Contains(KeyAttrCname) || ppInfo.Keyword.Contains(KeyAttrCname))
                {
                    searchResult.Add(new KeyValuePair<string, string>(ppInfo.PartLevel, ppInfo.Keyword));
                }
            }

            // All matches are collected before the view is cleared and rebuilt, so the list is
            // touched only once.
            treeListViewSearchResult.Items.Clear();
            treeListViewSearchResult.BeginUpdate();
            foreach (var pair in searchResult)
            {
                string[] nodeNames = pair.Key.Split('/');
                TreeListViewItem pTreeListViewItem = null;
                TreeListViewItemCollection pItems = treeListViewSearchResult.Items;
                foreach (var name in nodeNames)
                {
                    pTreeListViewItem = AddChildItem(name, pItems);
                    pItems = pTreeListViewItem.Items;
                    pTreeListViewItem.BackColor = Color.FromArgb(242, 242, 242);
                }
                if (pTreeListViewItem != null)
                {
                    // Only the last path segment gets the keyword column and the lighter colour.
                    // Earlier segments stay grey as group rows.
                    pTreeListViewItem.SubItems.Add(pair.Value);
                    pTreeListViewItem.BackColor = Color.FromArgb(252, 252, 252);
                }
            }

            foreach (TreeListViewItem pItem in treeListViewSearchResult.Items)
            {
                pItem.ExpandAll();

            }
            treeListViewSearchResult.EndUpdate();
        }

        /// <summary>
        /// Hides the inline editor, lists every library by name and selects the first, which fires
        /// AfterSelect and fills the part list. With no libraries, the method returns before the
        /// search-box placeholder is set.
        /// </summary>
        private void MappingRuleForm_Load(object sender, EventArgs e)
        {
            textBoxPartName.Visible = false;
            if (CMappingRuleMgr.Instance.LocalRartRuleLib.Count < 1)
                return;

            foreach (var ruleLib in CMappingRuleMgr.Instance.LocalRartRuleLib)
            {
                treeViewRule.Nodes.Add(ruleLib.Name);
            }
            treeViewRule.SelectedNode = treeViewRule.Nodes[0];
            textBoxRearch.Text = "输入关键字搜索";
            textBoxRearch.ForeColor = Color.LightGray;
            m_textboxHasText = false;
        }

        /// <summary>
        /// Starts in-place label editing. The new name is validated in treeViewRule_AfterLabelEdit.
        /// </summary>
        private void buttonRENRule_Click(object sender, EventArgs e)
        {
            if (null == treeViewRule.SelectedNode)
                return;

            treeViewRule.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// After confirmation, removes from the manager list the first library whose name matches
        /// the selected node, then clears the part list and removes the tree node.
        /// </summary>
        private void buttonDelRule_Click(object sender, EventArgs e)
        {
            if (null == treeViewRule.SelectedNode)
                return;

            DialogResult dialogRst = System.Windows.Forms.MessageBox.Show("删除规则库后将不可再恢复，是否确认删除？", "albeno-提示", MessageBoxButtons.OKCancel);
            if (dialogRst == System.Windows.Forms.DialogResult.OK)
            {
                foreach (var ruleLib in CMappingRuleMgr.Instance.LocalRartRuleLib)
                {
                    if (ruleLib.Name == treeViewRule.SelectedNode.Text)
                    {
                        CMappingRuleMgr.Instance.LocalRartRuleLib.Remove(ruleLib);
                        // Breaking right after Remove stops enumerating the list that was just
                        // modified.
                        break;
                    }
                }

                treeListViewPart.Items.Clear();
                treeViewRule.SelectedNode.Remove();
            }
        }

        /// <summary>
        /// Shows NewRuleForm, and on OK asks the manager to create a library from the new name and
        /// the chosen reference libraries. A tree node is added and selected only if the manager
        /// reports success, and selecting it fires AfterSelect.
        /// </summary>
        private void buttonAddRule_Click(object sender, EventArgs e)
        {
            NewRuleForm DistDlg = new NewRuleForm();
            DistDlg.ShowDialog();
            if (System.Windows.Forms.DialogResult.OK != DistDlg.DialogResult)
            {
                return;
            }
            String ruleNewName = DistDlg.GetNewRuleName();
            List<String> refRule = DistDlg.GetSelectedRefRule();
            if (CMappingRuleMgr.Instance.AddRefPartRuleLib(ruleNewName, refRule))
            {
                TreeNode newNode = treeViewRule.Nodes.Add(ruleNewName);
                treeViewRule.SelectedNode = newNode;
            }
        }

        /// <summary>
        /// Deletes every selected item after one confirmation, removing each from its model parent
        /// by name and from the view. With nothing selected there is no prompt and the loop does
        /// nothing.
        /// </summary>
        private void buttonDelNode_Click(object sender, EventArgs e)
        {
            SelectedTreeListViewItemCollection curSelTreeListItems = treeListViewPart.SelectedItems;
            if (curSelTreeListItems.Count > 0)
            {
                DialogResult dialogRst = System.Windows.Forms.MessageBox.Show("将删除当前选中节点及子节点，是否确认操作？", "albeno-提示", MessageBoxButtons.OKCancel);
                if (dialogRst != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            for (int i = curSelTreeListItems.Count - 1; i >= 0; i--)
            {
                LBPartNode parnetNode = null;
                TreeListViewItem curItem = curSelTreeListItems[i];
                string curName = curItem.Text;
                TreeListViewItem parentItem = curItem.Parent;
                if (null == parentItem)
                {
                    parnetNode = m_CurSelectedRuleLib;
                }
                else
                {
                    parnetNode = parentItem.Tag as LBPartNode;
                }

                if (null != parnetNode)
                {
                    parnetNode.RemoveSubNode(curName);
                }
                curItem.Remove();//treeviewItem;
                if (null != parentItem)
                {
                    // A parent that lost its last child is whitened and given a second column if
                    // it lacks one, so it looks like a leaf and its keyword can be edited.
                    if (0 == parnetNode.SubPartNodes.Count)
                    {
                        parentItem.BackColor = Color.FromArgb(255, 255, 255);
                        if (parentItem.SubItems.Count < 2)
                            parentItem.SubItems.Add("");
                    }
                }
            }
        }

        private void buttonMoveup_Click(object sender, EventArgs e)
        {
            MovePartNode(true);
        }

        private void buttonMovedown_Click(object sender, EventArgs e)
        {
            MovePartNode(false);
        }

        /// <summary>
        /// Asks for a .bwgz path, defaulting to the desktop and the library's name. It then finds
        /// the library by the selected node's text and passes it to SavePartRuleLib.
        /// </summary>
        private void buttonExport_Click(object sender, EventArgs e)
        {
            if (null == treeViewRule.SelectedNode)
            {
                System.Windows.Forms.MessageBox.Show("导出失败！", "albeno-提示");
                return;
            }
            String expFilePath = "";
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Filter = "BWGZ files (*.bwgz)|*.bwgz";
            saveFileDlg.FilterIndex = 2;
            saveFileDlg.RestoreDirectory = true;
            saveFileDlg.DefaultExt = ".bwgz";
            saveFileDlg.FileName = treeViewRule.SelectedNode.Text;
            saveFileDlg.CreatePrompt = false;
            saveFileDlg.OverwritePrompt = true;
            saveFileDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDlg.Title = "保存部位规则文件路径";
            if (saveFileDlg.ShowDialog() != DialogResult.OK)
                return;

            expFilePath = saveFileDlg.FileName;
            LBPartNode currentRule = CMappingRuleMgr.Instance.LocalRartRuleLib.Find(delegate (LBPartNode s) { return s.Name.Equals(treeViewRule.SelectedNode.Text); });

            CMappingRuleMgr.Instance.SavePartRuleLib(currentRule, expFilePath);
            System.Windows.Forms.MessageBox.Show("导出成功！", "albeno-提示");

        }

        /// <summary>
        /// After LoadBWGZFile, the tree is rebuilt from the whole manager list. The last library is
        /// selected, which fires AfterSelect. If the list is empty after loading, a failure message
        /// is shown.
        /// </summary>
        private void buttonImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.Filter = "BWGZ files (*.bwgz)|*.bwgz";
            openFile.FilterIndex = 2;
            openFile.RestoreDirectory = true;
            openFile.DefaultExt = ".bwgz";
            openFile.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            openFile.Title = "打开部位规则文件路径";
            if (DialogResult.OK != openFile.ShowDialog())
            {
                return;
            }
            String szFilePath = openFile.FileName;
            CMappingRuleMgr.Instance.LoadBWGZFile(szFilePath);
            treeViewRule.Nodes.Clear();
            textBoxPartName.Visible = false;

            int curRuleLibCount = CMappingRuleMgr.Instance.LocalRartRuleLib.Count;
            if (curRuleLibCount < 1)
            {
                System.Windows.Forms.MessageBox.Show("导入失败！", "albeno-提示");
                return;
            }
            foreach (var ruleLib in CMappingRuleMgr.Instance.LocalRartRuleLib)
            {
                treeViewRule.Nodes.Add(ruleLib.Name);
            }
            treeViewRule.SelectedNode = treeViewRule.Nodes[curRuleLibCount - 1];
            System.Windows.Forms.MessageBox.Show("导入成功！", "albeno-提示");
        }

        //新增节点
        private void buttonAddNode_Click(object sender, EventArgs e)
        {
            // An empty library first gets one default-named node and a rebuilt list, so there is
            // something to add next to.
            if (false == m_CurSelectedRuleLib.HasChildPartNode)
            {
                m_CurSelectedRuleLib.AddSubPartNode("新节点", true);
                RefreshSelectedPartRuleLib();
            }

            int selCount = treeListViewPart.SelectedItems.Count;
            if (1 != selCount)
                return;

            TreeListViewItem curSelItem = treeListViewPart.SelectedItems[0];
            string curNodeName = curSelItem.Text;

            LBPartNode pParentNode = null;
            Boolean bNodeIsTopLevel = false;
            TreeListViewItem parentItem = curSelItem.Parent;
            if (null == parentItem)
            {
                pParentNode = m_CurSelectedRuleLib;
                bNodeIsTopLevel = true;
            }
            else
            {
                pParentNode = parentItem.Tag as LBPartNode;
            }

            // For exactly one selected item, a default-named node is added to that item's model
            // parent, passing the selected item's name with it. The parent's level is then
            // rebuilt.
            pParentNode.AddSubPartNode(curNodeName, "新节点");
            if (bNodeIsTopLevel)
                RefreshSelectedPartRuleLib();
            else
                RefreshPartNode(parentItem);
        }

        //新增子节点
        private void buttonAddSubNode_Click(object sender, EventArgs e)
        {
            // Adds a default-named child under the single selected item and rebuilds its children.
            // RefreshPartNode then clears that item's keyword, since it now has children.
            int selCount = treeListViewPart.SelectedItems.Count;
            if (1 != selCount)
                return;

            TreeListViewItem curSelItem = treeListViewPart.SelectedItems[0];
            LBPartNode curSelNode = curSelItem.Tag as LBPartNode;
            curSelNode.AddSubPartNode("新节点", true);
            RefreshPartNode(curSelItem);
        }

        /// <summary>
        /// Owner-draw for library names: a node whose state equals Selected alone is painted
        /// CornflowerBlue with white text. HideSelection is false, so this happens even without
        /// focus. Every other state, including combined flags, falls to default drawing.
        /// </summary>
        private void treeViewRule_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, e.Node.Bounds);
            if ((e.State == TreeNodeStates.Selected))
            {
                // Draw a highlighted background around the node.
                e.Graphics.FillRectangle(Brushes.CornflowerBlue, new Rectangle(e.Node.Bounds.Left, e.Node.Bounds.Top, e.Node.Bounds.Width, e.Node.Bounds.Height));
                // The text rectangle is 10 pixels wider than the node bounds so the label is not
                // clipped.
                RectangleF nodeText = new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width + 10, e.Bounds.Height);
                e.Graphics.DrawString(e.Node.Text, treeViewRule.Font, Brushes.White, nodeText);
            }
            else
            {
                e.DrawDefault = true;
            }
        }

        /// <summary>
        /// Resolves the selected name to a library. A missing or malformed match leaves
        /// m_CurSelectedRuleLib null and the part list unchanged. For an empty library only Add
        /// Node is enabled, since there is no item to add a sub-node under.
        /// </summary>
        private void treeViewRule_AfterSelect(object sender, TreeViewEventArgs e)
        {
            m_CurSelectedRuleName = e.Node.Text;
            m_CurSelectedRuleLib = null; //级部位库;
            LBPartNode findedNode = CMappingRuleMgr.Instance.LocalRartRuleLib.Find(delegate (LBPartNode s) { return s.Name.Equals(m_CurSelectedRuleName); });
            if (null != findedNode && false == String.IsNullOrEmpty(findedNode.Name) && null != findedNode.SubPartNodes)
            {
                m_CurSelectedRuleLib = findedNode;
                RefreshSelectedPartRuleLib();
                if (false == m_CurSelectedRuleLib.HasChildPartNode)
                {
                    buttonAddSubNode.Enabled = false;
                    buttonAddNode.Enabled = true;
                }
            }
        }

        /// <summary>
        /// A null label (edit cancelled) and an unchanged name exit silently. A name that is empty,
        /// contains a space, already exists or is longer than 20 characters cancels the edit with a
        /// message. Example: a 21-character name without spaces passes the earlier checks and fails
        /// only the length check.
        /// </summary>
        private void treeViewRule_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Label == null)
            {
                return;
            }

            String tmpName = e.Label;
            if (tmpName.Equals(e.Node.Text))
            {
                return;
            }

            if (string.IsNullOrEmpty(tmpName))
            {
                System.Windows.Forms.MessageBox.Show("规则名称不为空！", "albeno-提示");
                e.CancelEdit = true;
                return;
            }

            if (tmpName.Contains(" "))
            {
                System.Windows.Forms.MessageBox.Show("规则名称包含空格！", "albeno-提示");
                e.CancelEdit = true;
                return;
            }

            Int32 idx = CMappingRuleMgr.Instance.LocalRartRuleLib.FindIndex(delegate (LBPartNode s) { return s.Name.Equals(tmpName); });
            if (-1 != idx)
            {
                System.Windows.Forms.MessageBox.Show("规则名称已存在！", "albeno-提示");
                e.CancelEdit = true;
                return;
            }

            String finalName = tmpName;
            if (tmpName.Length > 20)
            {
                System.Windows.Forms.MessageBox.Show("规则名称超过20字符！", "albeno-提示");
                e.CancelEdit = true;
                return;
            }

            LBPartNode findedNode;
            // The library is found by its old name before m_CurSelectedRuleName takes the new one.
            findedNode = CMappingRuleMgr.Instance.LocalRartRuleLib.Find(delegate (LBPartNode s) { return s.Name.Equals(m_CurSelectedRuleName); });
            m_CurSelectedRuleName = finalName;
            findedNode.Name = m_CurSelectedRuleName;
        }

        /// <summary>
        /// Refreshes button state from the selection. An empty library enables only Add Node.
        /// Otherwise both add buttons need exactly one selected item.
        /// </summary>
        private void treeListViewPart_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (false == m_CurSelectedRuleLib.HasChildPartNode)
            {
                buttonAddNode.Enabled = true;
                buttonAddSubNode.Enabled = false;
                buttonMovedown.Enabled = false;
                buttonMoveup.Enabled = false;
                return;
            }
            Boolean bItemSelected = (treeListViewPart.SelectedItems.Count != 1) ? false : true;
            buttonAddNode.Enabled = bItemSelected;
            buttonAddSubNode.Enabled = bItemSelected;
            if (bItemSelected)
            {
                TreeListViewItem selItem = treeListViewPart.SelectedItems[0];
                // An item with 6 or more ancestors in ParentsInHierarch cannot get sub-nodes,
                // which caps the depth.
                if (6 <= selItem.ParentsInHierarch.Length)
                {
                    buttonAddSubNode.Enabled = false;
                }

                Boolean canMoveDown = true;
                Boolean canMoveUp = true;

                LBPartNode pParentNode = null;
                if (null != selItem.Parent)
                    pParentNode = selItem.Parent.Tag as LBPartNode;
                else
                    pParentNode = m_CurSelectedRuleLib;

                int nCurIndex = pParentNode.SubPartNodes.FindIndex(delegate (LBPartNode s) { return s.Name.Equals(selItem.Text); });
                // The first sibling disables Move Up and the last disables Move Down. A single
                // child has index 0, so only Up is disabled, and MovePartNode then finds no
                // neighbour and does nothing.
                if (0 == nCurIndex)
                    canMoveUp = false;
                else if (pParentNode.SubPartNodes.Count == (nCurIndex + 1))
                    canMoveDown = false;

                buttonMovedown.Enabled = canMoveDown;
                buttonMoveup.Enabled = canMoveUp;
            }
            else
            {
                buttonMovedown.Enabled = false;
                buttonMoveup.Enabled = false;
            }
        }

        /// <summary>
        /// Every click hides the inline editor and records the point and item that DoubleClick
        /// reuses.
        /// </summary>
        private void treeListViewPart_MouseClick(object sender, MouseEventArgs e)
        {
            textBoxPartName.Visible = false;

            m_ClickPt = new Point(e.X, e.Y);
            m_curItem = treeListViewPart.GetItemAt(m_ClickPt);
        }

        private void treeListViewPart_DoubleClick(object sender, EventArgs e)
        {
            if (null == m_curItem)
                return;

            // Replays the stored click as a left double-click. Each editor tests the x coordinate
            // against its own column, so at most one of them acts.
            MouseEventArgs e1 = new MouseEventArgs(MouseButtons.Left, 2, m_ClickPt.X, m_ClickPt.Y, 0);

            ClickPart(e1);    // 修改部位名称

            ClickKeyword(e1); // 修改部位关键字
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The inline editor has fixed bounds, so dragging, scrolling, expanding, collapsing or
        /// wheeling the list hides it rather than leave it misaligned.
        /// </summary>
        private void treeListViewPart_BeginDrag(object sender)
        {
            textBoxPartName.Visible = false;
        }

        private void treeListViewPart_BeginScroll(object sender)
        {
            textBoxPartName.Visible = false;
        }

        private void treeListViewPart_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            textBoxPartName.Visible = false;
        }

        private void treeListViewPart_BeforeCollapse(object sender, TreeListViewCancelEventArgs e)
        {
            textBoxPartName.Visible = false;
        }

        private void treeListViewPart_MouseWheel(object sender, MouseEventArgs e)
        {
            textBoxPartName.Visible = false;
        }

        /// <summary>
        /// If another sibling already has the typed name, the message is shown and the box stays
        /// visible. Otherwise it is hidden. The name itself is applied as the user types, in
        /// TextChanged.
        /// </summary>
        private void textBoxPartName_LostFocus(object sender, EventArgs e)
        {
            String curValue = textBoxPartName.Text;
            LBPartNode curNode = null;
            if (null == m_curItem.Parent)
                curNode = m_CurSelectedRuleLib;
            else
                curNode = m_curItem.Parent.Tag as LBPartNode;

            int findIndex = curNode.SubPartNodes.FindIndex(delegate (LBPartNode s) { return s.Name.Equals(curValue); });
            if (-1 != findIndex && (!curValue.Equals(m_curItem.Text)))
            {
                System.Windows.Forms.MessageBox.Show("当前部位名称已存在！", "albeno-提示");
                return;
            }
            textBoxPartName.Visible = false;
        }

        /// <summary>
        /// Applies each keystroke when no sibling has the text. Example: with siblings "A" and
        /// "AB", deleting B from "AB" gives "A", which exists, so the item keeps "AB" until the
        /// text differs again. The initial text set in ClickPart matches the item itself and is
        /// skipped.
        /// </summary>
        private void textBoxPartName_TextChanged(object sender, EventArgs e)
        {
            String curValue = textBoxPartName.Text;
            LBPartNode curNode = null;
            if (null == m_curItem.Parent)
                curNode = m_CurSelectedRuleLib;
            else
                curNode = m_curItem.Parent.Tag as LBPartNode;

            int findIndex = curNode.SubPartNodes.FindIndex(delegate (LBPartNode s) { return s.Name.Equals(curValue); });
            if (-1 != findIndex)
            {
                return;
            }

            m_curItem.Text = curValue;

            LBPartNode findedNode = m_curItem.Tag as LBPartNode;
            findedNode.Name = m_curItem.Text;
        }

        private void textBoxPartName_KeyDown(object sender, KeyEventArgs e)
        {
            // Return only hides the box. TextChanged has already written the name to the item and
            // node.
            if (e.KeyCode == Keys.Return)
            {
                textBoxPartName.Visible = false;
            }
        }

        /// <summary>
        /// Any real text shows search results. Empty text or the placeholder brings back the part
        /// list, so when Leave restores the placeholder the part list returns too.
        /// </summary>
        private void textBoxRearch_TextChanged(object sender, EventArgs e)
        {
            Boolean bVisible = true;
            String KeyAttrCname = this.textBoxRearch.Text;
            if (string.IsNullOrEmpty(KeyAttrCname) || KeyAttrCname.Equals("输入关键字搜索"))
                bVisible = false;

            this.SetTreeListViewState(bVisible);
            if (bVisible)
                SearchKeyword();
        }

        private void textBoxRearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Return re-runs the search without changing the text.
            if (e.KeyCode == Keys.Return)
            {
                SearchKeyword();
            }
        }

        private void buttonExpandAll_Click(object sender, EventArgs e)
        {
            this.treeListViewPart.ExpandAll();
        }

        private void buttonShrinkAll_Click(object sender, EventArgs e)
        {
            this.treeListViewPart.CollapseAll();
        }

        private void textBoxRearch_Enter(object sender, EventArgs e)
        {
            // Clears the placeholder on entry unless real text was left there last time. Clearing
            // it fires TextChanged, which shows the part list.
            if (!m_textboxHasText)
                textBoxRearch.Text = "";
            textBoxRearch.ForeColor = Color.Black;
        }

        private void textBoxRearch_Leave(object sender, EventArgs e)
        {
            // An emptied box gets the grey placeholder back and is marked as holding no text.
            if (textBoxRearch.Text == "")
            {
                textBoxRearch.Text = "输入关键字搜索";
                textBoxRearch.ForeColor = Color.LightGray;
                m_textboxHasText = false;
            }
            else
                m_textboxHasText = true;
        }
    }
}
