/*
 * Shows an export settings dialog over a Revit document and collects what the user picks. The
 * constructor builds the designer controls and, when bLBNode is true, removes the tab page at
 * index 1 (tabPage2, the second one added). It then fills the MEP grid with fixed rows and default
 * texts and builds a three-level tree from RVTElementTypeHandler data. Leaf rows are edited
 * through a single combo box that is moved over the clicked cell; m_curItem and m_SelTreeType link
 * the click handlers to the combo's change handler. Ok_Click copies checked tree leaves, checked
 * grid rows and the detail-level texts into fields, and FormClosing turns m_bExport into the
 * DialogResult. The caller reads the results through the getters after the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

////////////////////////////////////////////////////////////
// 导出参数设置界面：构件分为土建构件和机电构件两页。
//  土建构件以树形列表显示（Revit类别、族、类型），
//  可下拉修改构件大类、小类及混凝土等级；
//  机电构件以表格显示，可勾选是否导出。
////////////////////////////////////////////////////////////

namespace WeltaDor
{
    public partial class ExportUI : Form
    {
        //机电构件选中类型映射表
        private Dictionary<int, string> m_MapMEPSelType;
        //土建构件选中类型映射表
        private Dictionary<int, List<RVTMapping.sRvtConvertInfo>> m_MapTJConvertInfo;
        /// <summary>
        /// Stays null until Ok_Click copies the GeometryDL text; m_GraphlibDL below works the same
        /// way with GraphlibDL.
        /// </summary>
        private string m_GeometryDL;
        private string m_GraphlibDL;
        private bool m_bExport;//用于区分是否点击导出按钮退出
        private bool m_bBackStep;//是否从土建导出界面返回到模式选择界面
        /// <summary>
        /// The leaf row under the last tree click. ClickLBIMDL/XL/CG read it, and
        /// comboBoxLBCate_SelectedIndexChanged writes the chosen value back into its SubItems.
        /// </summary>
        private TreeListViewItem m_curItem;
        /// <summary>
        /// Tells the combo's change handler which column the combo is editing. The tree click
        /// handler resets it to EType_LBIMOther, and only a column hit sets it to DaLei, XiaoLei or
        /// ConcreteGrade.
        /// </summary>
        private eTreeListColType m_SelTreeType;
        /// <summary>
        /// Holds the designer texts ("100" for wall, "50" for slab), which the thickness getters
        /// use when the box does not parse.
        /// </summary>
        private string m_strDefaultQH;//墙厚初始值
        private string m_strDefaultBH;//板厚初始值

        //构造函数
        public ExportUI(Autodesk.Revit.DB.Document doc, bool bLBNode)
        {
            m_bBackStep = false;
            // Must run before the next two lines, which read textBoxQH and textBoxBH; the controls
            // do not exist until InitializeComponent creates them.
            InitializeComponent();
            m_strDefaultQH = textBoxQH.Text;
            m_strDefaultBH = textBoxBH.Text;
            //如果是安装模式的话就移除土建构件
            if (bLBNode)
            {
                // TabControl adds tabPage1 first and tabPage2 second, so index 1 is tabPage2; 上一步
                // is hidden along with it.
                TabControl.TabPages.RemoveAt(1);
                上一步.Visible = false;
            }
            // Fills the MEP grid and sets the default texts before the maps and the tree are
            // created.
            InitData();
            m_MapMEPSelType = new Dictionary<int, string>();
            m_MapTJConvertInfo = new Dictionary<int, List<RVTMapping.sRvtConvertInfo>>();
            m_curItem = null;
            // Built last, so the tree is filled after the maps exist.
            AddTreeListViewItems(doc);
        }
        //土建构件选中类型映射表
        public Dictionary<int, List<RVTMapping.sRvtConvertInfo>> GetARCSelectedMap()
        {
            // Returns the live dictionary itself. It stays empty until Ok_Click fills it.
            return m_MapTJConvertInfo;
        }
        //机电构件选中类型映射表
        public Dictionary<int, string> GetSelectedMEPMap()
        {
            // Keys are grid row indexes and values are the first-column text of each checked row,
            // as Ok_Click builds them.
            return m_MapMEPSelType;
        }

        //获取几何精细度
        public string GetGeometryDetailLevel()
        {
            return m_GeometryDL;
        }
        //获取图库精细度
        public string GetGraphlibDetailLevel()
        {
            return m_GraphlibDL;
        }
        //获取构件专业匹配文本框内容
        public string GetCompDomainMep()
        {
            string txt = CompDomainMep.Text;
            return txt;
        }
        //获取构件类型匹配文本框内容
        public string GetCompTypeMep()
        {
            string txt = CompTypeMep.Text;
            return txt;
        }
        //获取系统编号1匹配文本框内容
        public string GetSystemNumberOne()
        {
            string txt = SystemNumber1.Text;
            return txt;
        }
        //获取系统编号2匹配文本框内容
        public string GetSystemNumberTwo()
        {
            string txt = SystemNumber2.Text;
            return txt;
        }
        //获取系统编号3匹配文本框内容
        public string GetSystemNumberThree()
        {
            string txt = SystemNumber3.Text;
            return txt;
        }
        //获取土建构件类型匹配内容（固定为空）
        public string GetCompTypeArc()
        {
            // Always returns an empty string; no control feeds it.
            string txt = "";
            return txt;
        }
        //获取勾选的优化开关状态
        public bool GetGraphOptimizeState()
        {
            // Reads only the civil checkbox. The two CheckedChanged handlers keep GraphOptimizeArc
            // and GraphOptimizeMep equal, so either one gives the same state.
            return GraphOptimizeArc.Checked;
        }

        public bool GetBackStep()
        {
            // True only after 上一步 was clicked. Cancel and form Load set it back to false.
            return m_bBackStep;
        }
        //获取墙转化厚度
        public double GetWallCriticalThick()
        {
            double dThick;
            // KeyPress allows only digits, but the box can still be empty. An empty box fails to
            // parse and gives the value captured in the constructor, e.g. "" becomes 100.
            if (!double.TryParse(this.textBoxQH.Text, out dThick))
            {
                dThick = Convert.ToDouble(m_strDefaultQH);
            }
            return dThick;
        }
        //获取板转化厚度
        public double GetSlabCriticalThick()
        {
            // Millimetres, default 50. Slabs thinner than this convert to floor or ceiling
            // finishes. An empty box gives the initial value, as in GetWallCriticalThick.
            double dThick;
            if (!double.TryParse(this.textBoxBH.Text, out dThick))
            {
                dThick = Convert.ToDouble(m_strDefaultBH);
            }
            return dThick;
        }
        //添加并显示树形列表内容
        private void AddTreeListViewItems(Autodesk.Revit.DB.Document doc)
        {
            // Builds category > family > type rows. Each category item's Tag holds a
            // CFamilyClassInfo, each family item's Tag a CElementTypeClassInfo, and each leaf's
            // Tag a CLBIMCompTypeInfo; Ok_Click and the click handlers cast these Tags by level.
            List<CFamilyClassInfo> allFamilyClassInfo = RVTElementTypeHandler.GetInstance().GetRVTElementType(doc);
            if (allFamilyClassInfo == null)
            {
                // A null result leaves the tree empty; the grid and the Ok button still work.
                return;
            }
            foreach (CFamilyClassInfo family in allFamilyClassInfo)
            {
                TreeListViewItem item = new TreeListViewItem(family.RVTCategoryName);
                item.Tag = family;
                foreach (CElementTypeClassInfo fmyName in family.FamilyClassInfo)
                {
                    TreeListViewItem subItem = new TreeListViewItem(fmyName.RVTFamilyName);
                    subItem.Tag = fmyName;
                    item.Items.Add(subItem);
                    foreach (KeyValuePair<string, List<CLBIMCompTypeInfo>> kvp in fmyName.ElementTypeClassInfo)
                    {
                        foreach (CLBIMCompTypeInfo value in kvp.Value)
                        {
                            // Adds one leaf per CLBIMCompTypeInfo, so a type name that maps to two
                            // infos appears as two leaves with the same text. SubItems 1 to 4 fill
                            // the material, DaLei, XiaoLei and concrete grade columns, the same
                            // indexes the rest of the class reads.
                            TreeListViewItem instItem = new TreeListViewItem(kvp.Key);
                            instItem.SubItems.Add(value.StructuralMatName);
                            instItem.SubItems.Add(value.LBIMDaLeiName);
                            instItem.SubItems.Add(value.LBIMXiaoLeiName);
                            instItem.SubItems.Add(value.ConcreteGrade);
                            instItem.Tag = value;
                            subItem.Items.Add(instItem);
                        }
                    }
                }
                // Expanded so every leaf is visible and clickable at once.
                item.ExpandAll();
                treeListViewTJCP.Items.Add(item);
            }
            // Called with true, the same call the Select All button makes, before the dialog is
            // first shown.
            treeListViewTJCP.setCheckStatus(true);
        }

        //初始化机电构件列表及默认参数
        private void InitData()
        {
            //每三项一组：Revit构件、LBIM构件、是否默认导出
            string[] mepTypes = new string[] {
                "水管系统", "水管/水管配件", "1",
                "风管系统", "风管/风管配件", "1",
                "桥架系统", "桥架/桥架配件", "1",
                "软水管", "水管", "1",
                "软风管", "风管", "1",
                "导管", "导管", "1",
                "导线", "导线", "1",
                "水管附件", "水管附件", "1",
                "风管附件", "风管附件", "1",
                "风管末端", "风口", "1",
                "卫浴装置", "卫生器具", "1",
                "照明设备", "照明器具", "1",
                "喷头", "消防喷头", "1",
                "机械设备", "消防暖通设备", "1",
                "电气设备", "电气弱电设备", "1",
                "电气装置", "电气装置", "1",
                "通讯设备", "弱电设备", "1",
                "数据设备", "弱电设备", "1",
                "火警设备", "弱电设备", "1",
                "灯具", "弱电设备", "1",
                "护理呼叫设备", "弱电设备", "1",
                "电话设备", "弱电设备", "1",
                "安全设备", "弱电设备", "1" };
            // The array holds 69 strings, so 69 / 3 gives 23 rows. Row i reads indexes 3i, 3i+1
            // and 3i+2; for example row 1 reads 3, 4 and 5. The row index later becomes the key in
            // m_MapMEPSelType, so the array order sets those keys.
            int nMepCount = mepTypes.Length / 3;
            for (int i = 0; i < nMepCount; i++)
            {
                int nRowIndex = ExportGridMEP.Rows.Add();
                DataGridViewRow newRow = ExportGridMEP.Rows[nRowIndex];
                newRow.Cells[0].Value = mepTypes[i * 3];
                newRow.Cells[1].Value = mepTypes[i * 3 + 1];
                // Any flag other than "1" leaves the export box unchecked.
                if (mepTypes[i * 3 + 2] == "1")
                {
                    newRow.Cells[2].Value = true;
                }
                else
                {
                    newRow.Cells[2].Value = false;
                }
            }
            //默认精细度及匹配属性
            GeometryDL.Text = "0.5";
            // Setting Text raises the TextChanged handlers. "0.5" parses and is in range, so the
            // text is kept.
            GraphlibDL.Text = "0.5";
            CompDomainMep.Text = "构件专业";
            CompTypeMep.Text = "构件类型";
            SystemNumber1.Text = "系统分类";
            SystemNumber2.Text = "系统类型";
            SystemNumber3.Text = "系统名称";
        }

        //创建生成Dialog时
        private void ImportUI_Load(object sender, EventArgs e)
        {
            // Resets the flag each time the form loads, so an earlier 上一步 does not carry over.
            this.m_bBackStep = false;
            //生成时需要隐藏下拉框
            this.comboBoxLBCate.Visible = false;
        }
        //“全选”按钮回调
        private void btnSelAll_Click(object sender, EventArgs e)
        {
            treeListViewTJCP.setCheckStatus(true);
            Ok.Enabled = true;
        }
        //“全不选”按钮回调
        private void btnUnselAll_Click(object sender, EventArgs e)
        {
            //点击旁边的全不选
            treeListViewTJCP.setCheckStatus(false);
            //设置Export按钮的开关状态
            bool bIsAllChecked = true;
            // bIsAllChecked ends up true only when no grid row is checked. Ok is then disabled,
            // because the tree was just cleared as well.
            int nRows = ExportGridMEP.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                // The cast assumes every check cell holds a bool, which InitData and the MEP
                // buttons always set.
                bool bSel = (bool)(this.ExportGridMEP.Rows[i].Cells[2].Value);
                if (bSel)
                {
                    bIsAllChecked = false;
                    break;
                }
            }
            if (true == bIsAllChecked)
            {
                Ok.Enabled = false;
            }
            else
            {
                Ok.Enabled = true;
            }
        }

        //构件导出的“全选”按钮回调
        private void btnSelMEPAll_Click(object sender, EventArgs e)
        {
            int nRows = this.ExportGridMEP.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                // Each assignment raises CellValueChanged, and that handler also enables Ok.
                this.ExportGridMEP.Rows[i].Cells[2].Value = true;
            }
            Ok.Enabled = true;
        }
        //构件导出的“全不选”按钮回调
        private void btnUnselMEPAll_Click(object sender, EventArgs e)
        {
            int nRows = this.ExportGridMEP.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                this.ExportGridMEP.Rows[i].Cells[2].Value = false;
            }
            //设置Export按钮的开关状态
            //土建构件是否也都未选中
            bool bUnselOtherViews = true;
            // Looks only at top-level category items. If any category stays checked, Ok stays
            // enabled.
            foreach (TreeListViewItem citem in treeListViewTJCP.Items)
            {
                if (citem.Checked)
                {
                    bUnselOtherViews = false;
                    break;
                }
            }
            //都没选设置不能点击导出
            if (true == bUnselOtherViews)
            {
                Ok.Enabled = false;
            }
            else
            {
                Ok.Enabled = true;
            }
        }

        //点击“导出”收集需要导出的构件
        private void Ok_Click(object sender, EventArgs e)
        {
            //加入土建选中构件
            foreach (TreeListViewItem item1 in treeListViewTJCP.Items)
            {
                // Walks exactly three levels, so only leaves (type rows) are collected; checked
                // category or family items add nothing themselves.
                foreach (TreeListViewItem item2 in item1.Items)
                {
                    foreach (TreeListViewItem item3 in item2.Items)
                    {
                        if (item3.Checked)
                        {
                            CLBIMCompTypeInfo curTypeInfo = item3.Tag as CLBIMCompTypeInfo;
                            RVTMapping.sRvtConvertInfo tjTypeInfo = new RVTMapping.sRvtConvertInfo();
                            tjTypeInfo.m_strRvtMatName = item3.SubItems[1].Text;
                            tjTypeInfo.m_strDaLeiName = item3.SubItems[2].Text;
                            // The XiaoLei column passes through GetLBIMXLName, while material,
                            // DaLei and grade are stored as shown.
                            tjTypeInfo.m_strXiaoLeiName = RVTElementTypeHandler.GetInstance().GetLBIMXLName(item3.SubItems[3].Text);
                            tjTypeInfo.m_strConcreteGrade = item3.SubItems[4].Text;

                            List<RVTMapping.sRvtConvertInfo> cvtInfo;

                            // Groups leaves by nElementID. Two checked leaves with the same ID end
                            // up as one key holding a list of two entries.
                            if (m_MapTJConvertInfo.TryGetValue(curTypeInfo.nElementID, out cvtInfo))
                            {
                                cvtInfo.Add(tjTypeInfo);
                            }
                            else
                            {
                                cvtInfo = new List<RVTMapping.sRvtConvertInfo>();
                                cvtInfo.Add(tjTypeInfo);
                                m_MapTJConvertInfo.Add(curTypeInfo.nElementID, cvtInfo);
                            }
                        }
                    }
                }
            }
            //加入MEP选中构件
            int nRows = ExportGridMEP.Rows.Count;
            // Cleared before filling, so each click rebuilds the MEP map from the current grid.
            m_MapMEPSelType.Clear();
            for (int i = 0; i < nRows; i++)
            {
                DataGridViewRow nextRow = this.ExportGridMEP.Rows[i];
                if ((bool)(nextRow.Cells[2].Value))
                {
                    // Keyed by row index; for example, row 0 checked gives {0: "水管系统"}.
                    m_MapMEPSelType.Add(i, nextRow.Cells[0].Value.ToString());
                }
            }
            //设置几何模型及图库精细度
            this.m_GeometryDL = GeometryDL.Text;
            this.m_GraphlibDL = GraphlibDL.Text;
            // Ok's DialogResult closes the form after this handler returns. ExportUI_FormClosing
            // then reads this flag.
            this.m_bExport = true;
        }

        //取消
        private void OnCancelClick(object sender, EventArgs e)
        {
            m_bBackStep = false;
            // Closing without m_bExport makes FormClosing set the result to Cancel.
            Close();
        }

        //上一步
        private void On_BackStep(object sender, EventArgs e)
        {
            // Also closes with a Cancel result; the caller tells "back" from "cancel" only through
            // GetBackStep.
            m_bBackStep = true;
            Close();
        }

        //MEP表格checkbox状态改变回调1
        private void ExportGridMEP_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a checkbox edit at once, so CellValueChanged fires on the click itself
            // rather than when the cell loses focus.
            if (ExportGridMEP.CurrentCell.ColumnIndex == 2)
            {
                ExportGridMEP.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void ExportGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {

        }
        private void ExportGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {

        }
        //MEP表格checkbox状态改变回调2
        private void ExportGridMEP_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Enables Ok as soon as any row is checked and disables it only when every row is
            // false. Tree checks are not looked at here.
            this.ExportGridMEP.EndEdit();
            int nRows = this.ExportGridMEP.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                var nextRow = this.ExportGridMEP.Rows[i];
                // A null check cell, as in a row just added and not yet filled, ends the scan
                // without changing Ok.
                if (nextRow.Cells[2].Value == null)
                {
                    return;
                }
                if ((bool)nextRow.Cells[2].Value)
                {
                    Ok.Enabled = true;
                    return;
                }
            }
            Ok.Enabled = false;
        }
        //几何精细度回调
        private void GeometryDL_TextChanged(object sender, EventArgs e)
        {
            // Keeps the text within 0 to 1: "-1" becomes "0", "2" becomes "1", and "abc" or an
            // empty box becomes "0.5". Each assignment raises this handler again, and the new
            // value is in range, so it stops there.
            string ds = GeometryDL.Text;
            double nds = 0;
            if (double.TryParse(ds, out nds))
            {
                if (nds < 0)
                {
                    GeometryDL.Text = "0";
                    // Selecting the corrected text lets the next key replace it.
                    GeometryDL.SelectAll();
                    return;
                }
                if (nds > 1)
                {
                    GeometryDL.Text = "1";
                    GeometryDL.SelectAll();
                    return;
                }
            }
            else
            {
                GeometryDL.Text = "0.5";
                GeometryDL.SelectAll();
                return;
            }
        }
        //图库精细度回调
        private void GraphlibDL_TextChanged(object sender, EventArgs e)
        {
            // Same clamping as GeometryDL_TextChanged, applied to the graph-library level.
            string ds = GraphlibDL.Text;
            double nds = 0;
            if (double.TryParse(ds, out nds))
            {
                if (nds < 0)
                {
                    GraphlibDL.Text = "0";
                    GraphlibDL.SelectAll();
                    return;
                }
                if (nds > 1)
                {
                    GraphlibDL.Text = "1";
                    GraphlibDL.SelectAll();
                    return;
                }
            }
            else
            {
                GraphlibDL.Text = "0.5";
                GraphlibDL.SelectAll();
                return;
            }
        }
        //“土建“优化状态改变联动安装“几何图形优化”复选框
        private void GraphOptimizeArc_CheckedChanged(object sender, EventArgs e)
        {
            // Setting Checked to the value it already has raises no event, so the two handlers
            // mirroring each other do not loop.
            GraphOptimizeMep.Checked = GraphOptimizeArc.Checked;
        }
        //“安装“优化状态改变联动”土建“"几何图形优化"复选框
        private void GraphOptimizeMep_CheckedChanged(object sender, EventArgs e)
        {
            GraphOptimizeArc.Checked = GraphOptimizeMep.Checked;
        }
        //界面关闭回调
        private void ExportUI_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every close path, including the title-bar close button. Only a close after
            // Ok_Click returns OK.
            if (this.m_bExport)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }

        private void treeListViewTJCP_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Hides the combo and resets the column type first. A click outside the editable
                // columns then leaves the combo hidden, and its change handler does nothing.
                comboBoxLBCate.Visible = false;
                m_SelTreeType = eTreeListColType.EType_LBIMOther;

                m_curItem = treeListViewTJCP.GetItemAt(new Point(e.X, e.Y));
                if (m_curItem != null)
                {
                    // Only leaf rows (no children) are editable. Each Click* call checks its own
                    // column span and returns when the click is outside it.
                    if (m_curItem.ChildrenCount == 0)
                    {
                        //根据当前鼠标点击坐标定位当前项LBIM大类列的子项3
                        ClickLBIMDL(e);
                        //根据当前鼠标点击坐标定位当前项LBIM小类列的子项4
                        ClickLBIMXL(e);
                        //根据当前鼠标点击坐标定位当前项混凝土等级列的子项5
                        ClickLBIMCG(e);
                    }
                }
            }
            catch (Exception)
            {
                // Any exception, such as a missing lookup list, ends the click quietly. The combo
                // was hidden above and is shown only after its list is filled.
                return;
            }
        }

        private void treeListViewTJCP_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // A double click is handled exactly like a single click.
            treeListViewTJCP_MouseClick(sender, e);
        }
        private void ClickLBIMDL(MouseEventArgs e)
        {
            // With the designer widths, the combo's X is the item's X + 230 + 120 - 22 and its
            // width is 90 (column 2). The rectangle is then mapped through screen coordinates into
            // form client coordinates.
            Rectangle rc = m_curItem.Bounds;//获取当前节点的边界矩形
            //获取树型图整体宽度
            int nTreeWidth = treeListViewTJCP.Size.Width;
            //计算坐标定位偏移值
            //第1列宽+ 第2列宽
            int nOffset = treeListViewTJCP.Columns[0].Width
                + treeListViewTJCP.Columns[1].Width;
            //根据范围重新定位x、y位置
            //x位置定位到主界面的下拉框列上
            rc.X = rc.X + nOffset - 22;
            //y略微上移，因为默认的相对y坐标比实际绝对坐标高
            rc.Y -= 47;
            //宽度取下拉列的宽度
            rc.Width = treeListViewTJCP.Columns[2].Width;
            //rc现在是相对于Tree-view左上角的局部坐标
            rc = treeListViewTJCP.RectangleToScreen(rc);
            rc = this.RectangleToClient(rc);
            //防止下拉框长度超出绝对树的右边界
            if (rc.X + rc.Width > nTreeWidth - 8)
            {
                // Shrinks the combo to stay inside the tree. For example, a tree width of 695 with
                // X 650 and width 90 gives 740 > 687, so the width becomes 695 - 6 - 650 = 39.
                rc.Width = nTreeWidth - 6 - rc.X;
            }
            //点击的不是第三列，直接返回
            if (e.X < rc.X || e.X > rc.X + rc.Width)
            {
                return;
            }
            // The click's X is compared with the span above; only a hit reaches this point.
            string strLBIMDaLei = m_curItem.SubItems[2].Text;//当前LBIM大类
            CLBIMCompTypeInfo ctypeinfo = m_curItem.Tag as CLBIMCompTypeInfo;
            CElementTypeClassInfo curClass = m_curItem.Parent.Tag as CElementTypeClassInfo;
            //从当前类（族）的可选择的LBIM构件中获取LBIM大类
            Dictionary<string, List<string>>.KeyCollection LBIMTypes = curClass.CanbeLBIMType.Keys;
            //在下拉框中列出这个用户可选择的LBIM大类
            comboBoxLBCate.Items.Clear();
            foreach (string curLBIMType in LBIMTypes)
            {
                comboBoxLBCate.Items.Add(curLBIMType);
            }
            // Filling and selecting here raises SelectedIndexChanged while m_SelTreeType is still
            // EType_LBIMOther, so the row is not rewritten. Only a later pick by the user, after
            // the type is set below, edits the row. An unknown DaLei falls back to the first key.
            if (curClass.CanbeLBIMType.ContainsKey(strLBIMDaLei))
            {
                comboBoxLBCate.SelectedItem = strLBIMDaLei;
            }
            else
            {
                comboBoxLBCate.SelectedIndex = 0;
            }
            // Placed over the cell and focused, so LostFocus hides it again when the user leaves
            // it.
            comboBoxLBCate.Bounds = rc;
            comboBoxLBCate.Visible = true;
            comboBoxLBCate.BringToFront();
            comboBoxLBCate.Focus();
            //设置当前类型为LBIMDaLei列处理
            m_SelTreeType = eTreeListColType.EType_LBIMDaLei;
        }
        //LBIMXiaoLei
        private void ClickLBIMXL(MouseEventArgs e)
        {
            // Same placement as ClickLBIMDL, moved one column over: offset 230 + 120 + 90 = 440
            // and width 90 (column 3).
            Rectangle rc = m_curItem.Bounds;//获取当前节点的边界矩形
            //获取树型图整体宽度
            int nTreeWidth = treeListViewTJCP.Size.Width;
            //计算坐标定位偏移值
            //第1列宽+ 第2列宽 + 第3列宽
            int nOffset = treeListViewTJCP.Columns[0].Width
                + treeListViewTJCP.Columns[1].Width
                + treeListViewTJCP.Columns[2].Width;
            //根据范围重新定位x、y位置
            //x位置定位到主界面的下拉框列上
            rc.X = rc.X + nOffset - 22;
            //y略微上移，因为默认的相对y坐标比实际绝对坐标高
            rc.Y -= 47;
            //宽度取下拉列的宽度
            rc.Width = treeListViewTJCP.Columns[3].Width;
            //rc现在是相对于Tree-view左上角的局部坐标
            rc = treeListViewTJCP.RectangleToScreen(rc);
            rc = this.RectangleToClient(rc);
            //防止下拉框长度超出绝对树的右边界
            if (rc.X + rc.Width > nTreeWidth - 8)
            {
                rc.Width = nTreeWidth - 6 - rc.X;
            }
            //点击的不是第四列，直接返回
            if (e.X < rc.X || e.X > rc.X + rc.Width)
            {
                return;
            }
            string strLBIMDaLei = m_curItem.SubItems[2].Text;//当前LBIM大类
            string strLBIMXiaoLei = m_curItem.SubItems[3].Text;//当前LBIM小类
            CLBIMCompTypeInfo ctypeinfo = m_curItem.Tag as CLBIMCompTypeInfo;
            CElementTypeClassInfo curClass = m_curItem.Parent.Tag as CElementTypeClassInfo;
            //获取当前LBIM大类下可选择的LBIM小类
            List<string> LBIMXiaoLeis = null;

            // When the row's DaLei is not a key, the list stays null, the foreach below throws,
            // and the click handler's catch swallows it.
            curClass.CanbeLBIMType.TryGetValue(strLBIMDaLei, out LBIMXiaoLeis);
            //在下拉框中列出这个用户可选择的LBIM小类
            comboBoxLBCate.Items.Clear();
            foreach (string curLBIMType in LBIMXiaoLeis)
            {
                comboBoxLBCate.Items.Add(curLBIMType);
            }
            // As in ClickLBIMDL, this selection happens while the type is still EType_LBIMOther,
            // so it does not write to the row.
            if (LBIMXiaoLeis.Contains(strLBIMXiaoLei))
            {
                comboBoxLBCate.SelectedItem = strLBIMXiaoLei;
            }
            else
            {
                comboBoxLBCate.SelectedIndex = 0;
            }
            comboBoxLBCate.Bounds = rc;
            comboBoxLBCate.Visible = true;
            comboBoxLBCate.BringToFront();
            comboBoxLBCate.Focus();
            //设置当前类型为LBIMXiaoLei列处理
            m_SelTreeType = eTreeListColType.EType_LBIMXiaoLei;
        }
        //根据当前鼠标点击坐标定位当前项的LBIMConcreteGrade列
        private void ClickLBIMCG(MouseEventArgs e)
        {
            // Offset 230 + 120 + 90 + 90 = 530 and width 90 (column 4), using the designer widths.
            Rectangle rc = m_curItem.Bounds;//获取当前节点的边界矩形
            //获取树型图整体宽度
            int nTreeWidth = treeListViewTJCP.Size.Width;
            //计算坐标定位偏移值
            //第1列宽+ 第2列宽 + 第3列宽 + 第4列宽
            int nOffset = treeListViewTJCP.Columns[0].Width
                + treeListViewTJCP.Columns[1].Width
                + treeListViewTJCP.Columns[2].Width
                + treeListViewTJCP.Columns[3].Width;
            //根据范围重新定位x、y位置
            //x位置定位到主界面的下拉框列上
            rc.X = rc.X + nOffset - 22;
            //y略微上移，因为默认的相对y坐标比实际绝对坐标高
            rc.Y -= 47;
            //宽度取下拉列的宽度
            rc.Width = treeListViewTJCP.Columns[4].Width;
            //rc现在是相对于Tree-view左上角的局部坐标
            rc = treeListViewTJCP.RectangleToScreen(rc);
            rc = this.RectangleToClient(rc);
            //防止下拉框长度超出绝对树的右边界
            if (rc.X + rc.Width > nTreeWidth - 8)
            {
                rc.Width = nTreeWidth - 6 - rc.X;
            }
            //点击的不是第五列，直接返回
            if (e.X < rc.X || e.X > rc.X + rc.Width)
            {
                return;
            }
            string strConcreteGrade = m_curItem.SubItems[4].Text;//当前混凝土等级
            string strLBIMXiaoLei = m_curItem.SubItems[3].Text;//当前LBIM小类
            // The key is type name + material + family text. comboBoxLBCate_SelectedIndexChanged
            // builds the same key, and both must match for the grade lookups to agree.
            string key = m_curItem.SubItems[0].Text
                + m_curItem.SubItems[1].Text + m_curItem.Parent.Text;
            string getConcrete = RVTElementTypeHandler.GetInstance().GetTJXLConcreteGrade(strLBIMXiaoLei, key);
            // An empty lookup result means this XiaoLei has no concrete grade. No combo is shown,
            // though the column type is still set below.
            if (!string.IsNullOrEmpty(getConcrete))
            {
                List<string> allConcrete = RVTElementTypeHandler.GetInstance().GetAllConcreteGrade();
                //从下拉框中列出这个用户可选择的LBIMConcreteGrade
                comboBoxLBCate.Items.Clear();
                // Clears any earlier selection before the grade list is loaded.
                comboBoxLBCate.SelectedIndex = -1;
                foreach (string curConcrete in allConcrete)
                {
                    comboBoxLBCate.Items.Add(curConcrete);
                }
                if (allConcrete.Contains(strConcreteGrade))
                {
                    comboBoxLBCate.SelectedItem = strConcreteGrade;
                }
                else
                {
                    comboBoxLBCate.SelectedIndex = 0;
                }
                comboBoxLBCate.Bounds = rc;
                comboBoxLBCate.Visible = true;
                comboBoxLBCate.BringToFront();
                comboBoxLBCate.Focus();
            }
            //设置当前类型为LBIMConcreteGrade列处理
            m_SelTreeType = eTreeListColType.EType_LBIMConcreteGrade;
        }
        //下拉框内容变化响应
        private void comboBoxLBCate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Dispatches on the column chosen by the last click. EType_LBIMOther covers the
            // selections made while the list is being filled.
            if (eTreeListColType.EType_LBIMOther == m_SelTreeType)
            {
                //什么都不做
                return;
            }
            else if (eTreeListColType.EType_LBIMConcreteGrade == m_SelTreeType)
            {
                //仅修改混凝土等级
                m_curItem.SubItems[4].Text = comboBoxLBCate.Text;
            }
            else
            {
                //联动2、3、4列
                string key = m_curItem.SubItems[0].Text
                            + m_curItem.SubItems[1].Text + m_curItem.Parent.Text;
                // Changing XiaoLei resets the grade to the looked-up value, which may be an empty
                // string.
                if (eTreeListColType.EType_LBIMXiaoLei == m_SelTreeType)
                {
                    //修改混凝土等级的初始化值
                    string newLBIMXL = comboBoxLBCate.Text;
                    m_curItem.SubItems[3].Text = newLBIMXL;
                    m_curItem.SubItems[4].Text = RVTElementTypeHandler.GetInstance().GetTJXLConcreteGrade(newLBIMXL, key);
                }
                // Changing DaLei picks the first XiaoLei of the new DaLei; for example, a list
                // ["A", "B"] sets XiaoLei to "A" and the grade to the lookup result for "A".
                if (eTreeListColType.EType_LBIMDaLei == m_SelTreeType)
                {
                    //修改LBIM小类+混凝土等级的初始化值
                    CElementTypeClassInfo curClass = m_curItem.Parent.Tag as CElementTypeClassInfo;
                    string newLBIMDL = comboBoxLBCate.Text;
                    m_curItem.SubItems[2].Text = newLBIMDL;
                    List<string> getLBIMXL = null;
                    curClass.CanbeLBIMType.TryGetValue(newLBIMDL, out getLBIMXL);
                    if (null != getLBIMXL)
                    {
                        string newLBIMXL = getLBIMXL[0];
                        m_curItem.SubItems[3].Text = newLBIMXL;
                        m_curItem.SubItems[4].Text = RVTElementTypeHandler.GetInstance().GetTJXLConcreteGrade(newLBIMXL, key);
                    }
                    else
                    {
                        // A DaLei with no XiaoLei list blanks both dependent columns.
                        m_curItem.SubItems[3].Text = "";
                        m_curItem.SubItems[4].Text = "";
                    }
                }
            }
        }

        private void comboBoxLBCate_SelectedValueChanged(object sender, EventArgs e)
        {

        }
        //下拉框失去焦点回调
        private void ComboBoxLBCate_LostFocus(object sender, EventArgs e)
        {
            // Hides the floating editor whenever it loses focus, whether from a click elsewhere or
            // a tab.
            comboBoxLBCate.Visible = false;
        }
        //树型图开始Drag回调
        private void treeListViewTJCP_BeginDrag(object sender)
        {
            //隐藏下来列表框
            comboBoxLBCate.Visible = false;
        }

        //树型图开始滚动回调 
        private void treeListViewTJCP_BeginScroll(object sender)
        {
            //隐藏下来列表框
            comboBoxLBCate.Visible = false;
        }
        //输入墙厚回调
        private void textBoxQH_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Backspace is passed through before the digit filter below rejects it.
            if (e.KeyChar == '\b')//允许输入退格键
            {
                return;
            }
            // Blocks a 0 typed into an empty box, so the value cannot start at zero.
            if (textBoxQH.Text.Length < 1 && e.KeyChar == '0')//第一个不能输入0
            {
                e.Handled = true;
                return;
            }
            // Codes 48 to 57 are '0' to '9'. '.', '-' and letters are rejected, which keeps the
            // value a positive whole number of millimetres.
            if (e.KeyChar < 48 || e.KeyChar > 57)//只允许输入数字
            {
                e.Handled = true;
            }
        }
        //输入板厚回调
        private void textBoxBH_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Same filter as textBoxQH_KeyPress, applied to the slab thickness box.
            if (e.KeyChar == '\b')//允许输入退格键
            {
                return;
            }
            if (textBoxBH.Text.Length < 1 && e.KeyChar == '0')//第一个不能输入0
            {
                e.Handled = true;
                return;
            }
            if (e.KeyChar < 48 || e.KeyChar > 57)//只允许输入数字
            {
                e.Handled = true;
            }
        }
        //按钮"构件映射规则说明"回调
        private void buttonMappingRelation_Click(object sender, EventArgs e)
        {
            // Fetches the keyword list, hands it to a new ShowKeywordForm and shows that form
            // modally, so this dialog waits until it closes.
            List<sLBIMTypeKeywords> keyWords = RVTElementTypeHandler.GetInstance().GetLBIMTypeKeywords();
            ShowKeywordForm keyForm = new ShowKeywordForm();
            keyForm.SetKeywordsConfig(keyWords);
            keyForm.ShowDialog();
        }
    }
}
