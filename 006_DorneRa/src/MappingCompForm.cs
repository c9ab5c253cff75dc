/*
 * Shows the shared list of mapped records held by LBMappingCompMgr as a tree of category, family
 * and element type, with the chosen part name in the second column, and lets the user change a
 * leaf's part name. A double-click positions a combo box and a "..." button over the leaf's second
 * column. Edits go straight into the RVTCategoryMappedData kept in the leaf's Tag, through the
 * item saved in m_curItem. Typing in the search box swaps in a second tree that lists only
 * matching records, and two buttons switch the main tree between all records and unmatched ones.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace DorneRa
{
    public partial class MappingCompForm : Form
    {
        // 鼠标点击的位置
        Point m_ClickPt = Point.Empty;

        // 选中的构件
        TreeListViewItem m_curItem;

        /// <summary>
        /// True once the search box has been left holding the user's own text, false while it shows
        /// the grey placeholder; Enter reads it to decide whether to clear the box.
        /// </summary>
        bool m_textboxHasText;
        public MappingCompForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting the label text raises labelCurrentRuleName_TextChanged, which enables or
        /// disables the reset button; the tree is then rebuilt with every record.
        /// </summary>
        private void LoadMappedModelData()
        {
            labelCurrentRuleName.Text = LBMappingCompMgr.Instance.CurPartRuleLibName;
            AddMappedPartItem(false);
        }

        /// <summary>
        /// Rebuilds the main tree from scratch; with bUnmatched true only records whose
        /// SparePartNodes is null or empty are added. Records sharing a category and family merge
        /// under the same nodes because AddChildItem reuses a node with equal text, so two records
        /// in category A and family F give one A node, one F node and two leaves.
        /// </summary>
        private void AddMappedPartItem(bool bUnmatched)
        {
            treeListViewMappedModel.Items.Clear();
            // **重要**
            // 禁用树执行任何布局，直到通过调用 EndUpdate() 方法启用为止
            treeListViewMappedModel.BeginUpdate();

            foreach (RVTCategoryMappedData data in LBMappingCompMgr.Instance.MappedPartDataList)
            {
                if (bUnmatched && data.SparePartNodes != null && data.SparePartNodes.Count > 0) 
                {
                    continue;
                }
                TreeListViewItem curRootItem = AddChildItem(data.CategoryName, treeListViewMappedModel.Items);
                curRootItem.BackColor = Color.FromArgb(242, 242, 242);

                TreeListViewItem curLevel1Item = AddChildItem(data.FamilyName, curRootItem.Items);
                curLevel1Item.BackColor = Color.FromArgb(242, 242, 242);

                // The leaf's second column, SubItems[1], is what ClickPart and the edit handlers
                // later read and overwrite, and its Tag record is the one they change.
                ListViewItem curLevel2Item = AddChildItem(data.ElementTypeName, curLevel1Item.Items);
                // 零件族名
                curLevel2Item.SubItems.Add(data.SelectedPartNode);

                // 需要用于鼠标选中时修改部位名称
                curLevel2Item.Tag = data;

                // Called once per record, so a root that is already expanded is simply expanded
                // again.
                curRootItem.ExpandAll();
            }
            // **重要**
            // 重新启用布局操作，并根据排序和所有项绘制列表控件
            treeListViewMappedModel.EndUpdate();
        }

        // 获取nodeName子节点的项
        private TreeListViewItem AddChildItem(string nodeName, TreeListViewItemCollection parentItems)
        {
            // Scans the siblings in order and returns the first one whose text equals nodeName
            // exactly (case-sensitive); a new node is created and appended only when none matches.
            TreeListViewItem curClassifiedItem = null;
            foreach (TreeListViewItem item in parentItems)
            {
                if (item.Text.Equals(nodeName))
                {
                    curClassifiedItem = item;
                    break;
                }
            }

            // 没有创建新项
            if (curClassifiedItem == null)
            {
                curClassifiedItem = new TreeListViewItem(nodeName);
                parentItems.Add(curClassifiedItem);
            }
            return curClassifiedItem;
        }

        /// <summary>
        /// Shows or hides the combo box and the "..." button together, since they are placed as one
        /// editor over a row.
        /// </summary>
        private void SetControlVisable(bool bVisable)
        {
            comboBoxSelectedSparePart.Visible = bVisable;
            buttonSelectedPart.Visible = bVisable;
        }
        /// <summary>
        /// Passing true shows the search result tree and hides the main tree; the two sit at nearly
        /// the same position, so only one is seen at a time.
        /// </summary>
        private void SetTreeListViewVisable(bool bVisable)
        {
            treeListViewMappedModel.Visible = !bVisable;
            treeListViewRearchResult.Visible = bVisable;
        }
        /// <summary>
        /// Hides any open editor first, so that an early return or an exception leaves it hidden.
        /// </summary>
        private void ClickPart(MouseEventArgs e)
        {
            try
            {
                SetControlVisable(false);

                //获取鼠标定位的树节点
                m_curItem = treeListViewMappedModel.GetItemAt(new Point(e.X, e.Y));
                // Only leaves (items with no children) carry a record in Tag and can be edited.
                if (m_curItem == null || m_curItem.ChildrenCount > 0)
                {
                    return;
                }
                // The item bounds start at the first column, so adding the first column's width
                // moves the rectangle onto the part-name column. For example, bounds X 0 and
                // column widths 430 and 430 in an 868-wide tree give X 430 and right edge 860,
                // which is not beyond 868 - 8, so no clamp applies.
                Rectangle curItemRect = (m_curItem as ListViewItem).Bounds;
                int gridWith = treeListViewMappedModel.Size.Width;
                int column0Width = treeListViewMappedModel.Columns[0].Width;
                curItemRect.X += column0Width;
                curItemRect.Width = treeListViewMappedModel.Columns[1].Width;
                if (curItemRect.X + curItemRect.Width > (gridWith - 8))
                {
                    curItemRect.Width = gridWith - 6 - curItemRect.X;
                }
                // A double-click outside the part-name column, such as on the element type text,
                // opens no editor.
                if (e.X < curItemRect.X || e.X > (curItemRect.X + curItemRect.Width))
                {
                    return;
                }
                // The editor controls belong to the form and not to the tree, so the rectangle is
                // converted from tree coordinates to screen coordinates and then to form client
                // coordinates.
                curItemRect = treeListViewMappedModel.RectangleToScreen(curItemRect);
                curItemRect = this.RectangleToClient(curItemRect);
                // Raises the combo box by 2 pixels and takes 30 pixels off its right side for the
                // "..." button, which is placed in that gap at the row's original top.
                curItemRect.Y -= 2;
                curItemRect.Width -= 30;
                comboBoxSelectedSparePart.Bounds = curItemRect;

                Rectangle btnRect = new Rectangle(curItemRect.X + curItemRect.Width, curItemRect.Y + 2, 30, curItemRect.Height);
                buttonSelectedPart.Bounds = btnRect;

                comboBoxSelectedSparePart.Items.Clear();
                comboBoxSelectedSparePart.SelectedIndex = -1;
                RVTCategoryMappedData data = (m_curItem as ListViewItem).Tag as RVTCategoryMappedData;
                // Only pairs with a non-null key and value are offered, and the key is the name
                // shown in the list.
                foreach (var lib in data.SparePartNodes)
                {
                    if (lib.Key != null && lib.Value != null)
                    {
                        comboBoxSelectedSparePart.Items.Add(lib.Key);
                    }
                }
                // Preselects the name the leaf currently shows.
                if (data.SparePartNodes.Count > 0)
                {
                    string curPartName = (m_curItem as ListViewItem).SubItems[1].Text;
                    int index = comboBoxSelectedSparePart.Items.IndexOf(curPartName);
                    // IndexOf gives -1 when the shown name is not a listed item, which leaves the
                    // combo box unselected. Setting the index raises SelectedIndexChanged, and
                    // that handler writes the name back into the data.
                    comboBoxSelectedSparePart.SelectedIndex = index;
                }
                // Both controls overlap the tree, so they are raised above it; focusing the combo
                // box lets its LostFocus handler hide the editor when the user clicks elsewhere.
                buttonSelectedPart.BringToFront();
                comboBoxSelectedSparePart.BringToFront();
                comboBoxSelectedSparePart.Focus();
                SetControlVisable(true);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// The grey placeholder counts as no keyword and leaves the result tree empty.
        /// </summary>
        private void SearchKeyword()
        {
            treeListViewRearchResult.Items.Clear();
            string keyWord = textBoxRearch.Text;
            if (string.IsNullOrEmpty(keyWord) || keyWord.Equals("输入关键字搜索"))
            {
                return;
            }
            List<RVTCategoryMappedData> searchResult = new List<RVTCategoryMappedData>();
            List<RVTCategoryMappedData> dataList = LBMappingCompMgr.Instance.MappedPartDataList;
            // Contains is an ordinal, case-sensitive substring test, so the keyword "Door" matches
            // "Single Door" but not "door"; a record matches when any of the four names contains
            // it.
            foreach (var data in dataList)
            {
                // 名称的模糊查询
                if (data.CategoryName.Contains(keyWord) ||
                    data.FamilyName.Contains(keyWord) ||
                    data.ElementTypeName.Contains(keyWord) ||
                    data.SelectedPartNode.Contains(keyWord))
                {
                    searchResult.Add(data);
                }
            }
            //添加匹配构件
            // *重要*
            // 尽量少运行**TreeListViewItem**的添加，那样会降低性能
            treeListViewRearchResult.BeginUpdate(); // 禁用树执行任何布局，直到通过调用 EndUpdate() 方法启用为止
            // Builds the same three levels as AddMappedPartItem, with the part name in the second
            // column and the record in Tag.
            foreach (var data in searchResult)
            {
                TreeListViewItem curRootItem = AddChildItem(data.CategoryName, treeListViewRearchResult.Items);
                curRootItem.BackColor = Color.FromArgb(242, 242, 242);

                TreeListViewItem curLevel1Item = AddChildItem(data.FamilyName, curRootItem.Items);
                curLevel1Item.BackColor = Color.FromArgb(242, 242, 242);

                ListViewItem curLevel2Item = (ListViewItem)AddChildItem(data.ElementTypeName, curLevel1Item.Items);
                // 零件族名
                curLevel2Item.SubItems.Add(data.SelectedPartNode);
                // 需要用于鼠标选中时修改部位名称
                curLevel2Item.Tag = data;
                curRootItem.ExpandAll();
            }
            treeListViewRearchResult.EndUpdate();// **重要**重新启用布局操作，并根据排序和所有项绘制列表控件
        }

        #region Events
        private void MappingCompForm_Load(object sender, EventArgs e)
        {
            // Loading the data before the placeholder is set matters: assigning the placeholder
            // raises TextChanged, which sees the placeholder and keeps the main tree visible.
            LoadMappedModelData();
            textBoxRearch.Text = "输入关键字搜索";
            textBoxRearch.ForeColor = Color.LightGray;
            m_textboxHasText = false;
            buttonShowAll.Visible = false;
            buttonShowUnmatch.Visible = true;
        }

        // 选择规则库
        private void buttonSelectedRuleLib_Click(object sender, EventArgs e)
        {
            // A cancelled dialog changes nothing.
            SelectedRuleForm selRuleForm= new SelectedRuleForm();
            selRuleForm.ShowDialog();
            if (DialogResult.OK != selRuleForm.DialogResult)
            {
                return;
            }
            string curRuleName = selRuleForm.SelectedRuleNameName;
            // The chosen library is stored even when no local library has that name, in which case
            // the current library becomes null and the tree is not remapped or reloaded.
            LBPartNode lib = CMappingRuleMgr.Instance.LocalRartRuleLib.Find((s) => s.Name.Equals(curRuleName));
            LBMappingCompMgr.Instance.CurPartRuleLib = lib;
            if (lib != null)
            {
                LBMappingCompMgr.Instance.MappingKeyword();
                LoadMappedModelData();
                MessageBox.Show("规则库应用成功！", "模型助手-提示");
            }
        }

        private void treeListViewMappedModel_MouseClick(object sender, MouseEventArgs e)
        {
            // Kept because the DoubleClick event carries no mouse position.
            m_ClickPt = new Point(e.X, e.Y);
        }

        private void treeListViewMappedModel_DoubleClick(object sender, EventArgs e)
        {
            // Builds left-button, two-click mouse arguments from the last recorded click so
            // ClickPart can work out which row and column were hit.
            MouseEventArgs eMouse = new MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 2, m_ClickPt.X, m_ClickPt.Y, 0);
            ClickPart(eMouse);
        }

        // 各种隐藏构件名下拉框
        private void treeListViewMappedModel_BeforeCollapse(object sender, TreeListViewCancelEventArgs e)
        {
            // The editor is placed in form coordinates over one row, so expanding, collapsing,
            // dragging, scrolling, the wheel or losing focus would leave it over the wrong row;
            // each of these handlers hides it.
            SetControlVisable(false);
        }
        private void treeListViewMappedModel_BeforeExpand(object sender, TreeListViewCancelEventArgs e)
        {
            SetControlVisable(false);
        }
        private void treeListViewMappedModel_BeginDrag(object sender)
        {
            SetControlVisable(false);
        }
        private void comboBoxSelectedSparePart_LostFocus(object sender, EventArgs e)
        {
            SetControlVisable(false);
        }
        private void treeListViewMappedModel_BeginScroll(object sender)
        {
            SetControlVisable(false);
        }
        private void treeListViewMappedModel_MouseWheel(object sender, MouseEventArgs e)
        {
            SetControlVisable(false);
        }

        private void buttonSelectedPart_Click(object sender, EventArgs e)
        {
            // Keeps the editor visible while the part dialog is open.
            SetControlVisable(true);
            PartNameForm partName = new PartNameForm();
            partName.CurPartNodeLib = LBMappingCompMgr.Instance.CurPartRuleLib;
            partName.ShowDialog();
            // Only an OK result with both a non-empty name and a non-empty ID changes anything.
            if (partName.DialogResult == DialogResult.OK && 
                !string.IsNullOrEmpty(partName.SelectedTreeNodeValue) &&
                !string.IsNullOrEmpty(partName.SelectedTreeNodeID))
            {
                // 部位名称
                (m_curItem as ListViewItem).SubItems[1].Text = partName.SelectedTreeNodeValue;
                KeyValuePair<string, string> part = new KeyValuePair<string, string>(partName.SelectedTreeNodeValue, partName.SelectedTreeNodeID);

                // 修改选中的部位名称
                RVTCategoryMappedData data = (m_curItem as ListViewItem).Tag as RVTCategoryMappedData;
                // The new name and ID pair is appended to the record's choices, so the combo box
                // lists it the next time this leaf is edited, and it also becomes the selected
                // part.
                data.SparePartNodes.Add(part);
                data.SelectedPartNode = partName.SelectedTreeNodeValue;
            }
            SetControlVisable(false);
        }

        /// <summary>
        /// Writes the combo box text to the leaf's second column and to the record found through
        /// m_curItem, the leaf chosen by the last ClickPart.
        /// </summary>
        private void comboBoxSelectedSparePart_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 部位名称
            (m_curItem as ListViewItem).SubItems[1].Text = comboBoxSelectedSparePart.Text;

            // 修改选中的部位名称
            RVTCategoryMappedData data = (m_curItem as ListViewItem).Tag as RVTCategoryMappedData;
            data.SelectedPartNode = comboBoxSelectedSparePart.Text;
        }

        /// <summary>
        /// The button's DialogResult is OK, so clicking it closes the dialog. Edits are already
        /// written into the shared records as they are made, and this form keeps no copy of them to
        /// restore.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Resetting discards part names chosen by hand, so it asks for a Yes first.
            var result = MessageBox.Show("恢复默认将清空当前已经修改的对应部位名称，是否继续？", "模型助手-提示", MessageBoxButtons.YesNo);
            if (result != DialogResult.Yes)
            {
                return;
            }
            // 重新匹配
            LBMappingCompMgr.Instance.MappingKeyword();
            LoadMappedModelData();
        }

        private void labelCurrentRuleName_Click(object sender, EventArgs e)
        {
            // No library name is shown, so there is nothing to inspect.
            if (string.IsNullOrEmpty(labelCurrentRuleName.Text))
            {
                return;
            }
            CheckRuleLibForm checkForm = new CheckRuleLibForm();
            checkForm.SelectedRuleLib = LBMappingCompMgr.Instance.CurPartRuleLib;
            checkForm.ShowDialog();
        }

        private void textBoxRearch_TextChanged(object sender, EventArgs e)
        {
            // Any real keyword shows the result tree and searches again on every change; an empty
            // box or the placeholder brings the main tree back.
            bool isVisible = true;
            string keyWord = textBoxRearch.Text;
            if (string.IsNullOrEmpty(keyWord) || keyWord.Equals("输入关键字搜索"))
            {
                isVisible = false;
            }
            SetTreeListViewVisable(isVisible);
            if (isVisible)
            {
                SearchKeyword();
            }
        }

        private void textBoxRearch_KeyDown(object sender, KeyEventArgs e)
        {
            // Return runs the search again without the text having changed.
            if (e.KeyCode == Keys.Return)
            {
                SearchKeyword();
            }
        }


        private void buttonExpandAll_Click(object sender, EventArgs e)
        {
            treeListViewMappedModel.ExpandAll();
        }

        private void buttonShrinkAll_Click(object sender, EventArgs e)
        {
            treeListViewMappedModel.CollapseAll();
        }

        private void labelCurrentRuleName_TextChanged(object sender, EventArgs e)
        {
            // Reset is offered only while a rule library name is shown.
            if (string.IsNullOrEmpty(labelCurrentRuleName.Text))
            {
                buttonReset.Enabled = false;
            }
            else
            {
                buttonReset.Enabled = true;
            }
        }

        private void textBoxRearch_Enter(object sender, EventArgs e)
        {
            // Clears the box only when it holds the placeholder, so text the user typed earlier is
            // kept; this clearing raises TextChanged, which shows the main tree.
            if (!m_textboxHasText)
            {
                textBoxRearch.Text = "";
            }
            textBoxRearch.ForeColor = Color.Black;
        }

        private void textBoxRearch_Leave(object sender, EventArgs e)
        {
            // An empty box gets the placeholder back, and the TextChanged it raises shows the main
            // tree again.
            if (textBoxRearch.Text == "")
            {
                textBoxRearch.Text = "输入关键字搜索";
                textBoxRearch.ForeColor = Color.LightGray;
                m_textboxHasText = false;
            }
            else
            {
                m_textboxHasText = true;
            }
        }
        private void buttonShowUnmatch_MouseEnter(object sender, EventArgs e)
        {
            // Sets the hover hint for the unmatched-only button.
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(buttonShowUnmatch, "显示未匹配");
        }

        private void buttonShowAll_MouseEnter(object sender, EventArgs e)
        {
            // Sets the hover hint for the show-all button.
            ToolTip toolTip = new ToolTip();
            toolTip.ShowAlways = true;
            toolTip.SetToolTip(buttonShowAll, "显示全部");
        }

        private void buttonShowUnmatch_Click(object sender, EventArgs e)
        {
            // Both buttons sit at the same spot, so hiding one and showing the other swaps them in
            // place; the main tree is rebuilt with only records that have no choices.
            buttonShowAll.Visible = true;
            buttonShowUnmatch.Visible = false;
            AddMappedPartItem(true);
        }

        private void buttonShowAll_Click(object sender, EventArgs e)
        {
            // Swaps the buttons back and rebuilds the main tree with every record.
            buttonShowAll.Visible = false;
            buttonShowUnmatch.Visible = true;
            AddMappedPartItem(false);
        }
        #endregion

    }
}
