/*
 * Lets the user pick which floors and which component categories and subcategories to import,
 * showing its warnings through Revit's TaskDialog. The caller calls SetData before showing the
 * dialog: it copies the floor entries, keeps the caller's component list and flattens it into
 * parallel working lists. Load then fills both grids, lays out the elevation diagram and adds the
 * header check box. On the floor tab, check box edits update m_bImport and the diagram in Panel2
 * is redrawn from those flags. On the component tab, check boxes are painted by hand: category
 * states (0 off, 1 on, 2 mixed) live in m_listDaLei and subcategory bools in m_listXiaoLei, linked
 * by m_dicXiaoLeiToDaLei and by dependency rules that can refuse a click. Import writes the
 * choices back into the shared objects and keeps the dialog open while no floor or no subcategory
 * is chosen.
 */
using AppDataMapToPDS;
using AppDataMapToRevit;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeltaDor
{
    /// <summary>
    /// 导入对话框界面
    /// </summary>
    public partial class ShowImportForm : System.Windows.Forms.Form 
    {
        /// <summary>
        /// Copies of the caller's floor entries in order, index i matching row i of dgvSelFloor;
        /// UpdateRvtLevel and ImportBtn_Click write their m_bImport flags, and DrawLevel picks each
        /// floor's colour from them.
        /// </summary>
        private List<MappingAppData.stFloorSetting> m_listFloorSet = null;
        /// <summary>
        /// The caller's own list, stored by SetData; ImportBtn_Click writes the chosen import
        /// states into its category and subcategory entries.
        /// </summary>
        private IList<UtilityTool.stComponentType> m_listCompTypes;  
        /// <summary>
        /// Area of the header check box inside dgvSelFloor, set by AddFullSelect and invalidated
        /// when the box changes state.
        /// </summary>
        private Rectangle m_rtAllFloorCheck;
  

        /// <summary>
        /// Side flags for drawGridCell's mask: top, bottom, left and right are single bits, so
        /// bitALL (1|2|4|8 = 15) selects all four edges.
        /// </summary>
        private int bitT = 1;
        private int bitB = 2;
        private int bitL = 4;
        private int bitR = 8;
        private int bitALL = 15;


        /// <summary>
        /// 所有楼层标高对象
        /// </summary>
        private Dictionary<String, int>  m_dicLevelYPos = new Dictionary<String, int>();

        /// <summary>
        /// 楼层绘制区域
        /// </summary>
        private int m_nStartDrawX = 10;
        /// <summary>
        /// Added to each floor's offset from m_dicLevelYPos, so the top floor's line sits 50 pixels
        /// below the panel's scrolled origin.
        /// </summary>
        private int m_nStartDrawY = 50;

        /// <summary>
        /// 绘制用字体
        /// </summary>
        private Font m_fontB = new Font("", 8, FontStyle.Bold);
        private Font m_fontR = new Font("", 8, FontStyle.Regular);

        /// <summary>
        /// 鲁班小类到鲁班大类的镜像
        /// </summary>
        private Dictionary<int, int> m_dicXiaoLeiToDaLei = new Dictionary<int, int>();
        /// <summary>
        /// One entry per category, in the order of m_listCompTypes: the name plus state 0 (off), 1
        /// (on) or 2 (mixed, drawn with a filled square).
        /// </summary>
        private List<KeyValuePair<String, int>> m_listDaLei = new List<KeyValuePair<string, int>>();
        /// <summary>
        /// One entry per row of dGVSelComps, flattened across all categories by InitComponentsData;
        /// the bool is whether that subcategory is selected.
        /// </summary>
        private List<KeyValuePair<String, bool>> m_listXiaoLei = new List<KeyValuePair<string, bool>>();

        /// <summary>
        /// 鲁班大类与小类选择框，矩形区域缓存
        /// </summary>
        private Dictionary<int, Rectangle> m_dicDaLeiRts = new Dictionary<int, Rectangle>();
        /// <summary>
        /// Subcategory box origins cached per row index by GetXiaoLeiRt; like m_dicDaLeiRts they
        /// are stored with scroll offsets folded in and are never cleared.
        /// </summary>
        private Dictionary<int, Rectangle> m_dicXiaoLeiRts = new Dictionary<int, Rectangle>();
        /// <summary>
        /// Remark text per subcategory row, parallel to m_listXiaoLei; UpdateCompsSelForm takes its
        /// count as the number of grid rows.
        /// </summary>
        private List<String> m_listRemark = new List<string>();

        /// <summary>
        /// 用于导入全选的CellBox
        /// </summary>
        private CheckBox m_ckBox = new CheckBox();

        public ShowImportForm()
        {
            InitializeComponent();

            // Wheel events arrive at the form rather than at the scrollable panel;
            // PnlRightMouseWheel filters them by pointer position.
            this.MouseWheel += new MouseEventHandler(PnlRightMouseWheel);
        }


        /// <summary>
        /// Import has DialogResult OK in the designer, so the dialog closes after this handler
        /// unless the handler resets DialogResult to None.
        /// </summary>
        private void ImportBtn_Click(object sender, EventArgs e)
        {
            bool bNoFloorSel = true;
            #region 将导入选项设置给算法
            //导入楼层
            for (int i = 0; i < dgvSelFloor.Rows.Count; i++)
            {
                DataGridViewRow editRow = dgvSelFloor.Rows[i];
                // Reads the committed cell value; relies on grid rows and m_listFloorSet lining up
                // one for one, as UpdateImportForm builds them.
                this.m_listFloorSet[i].m_bImport = (bool)editRow.Cells[0].Value;

                if (bNoFloorSel)
                {
                    if (this.m_listFloorSet[i].m_bImport)
                    {
                        bNoFloorSel = false;
                    }
                }
            }


            //是否没选构件
            bool bNoCompsSel = true;
            // Running index into the flattened m_listXiaoLei; walking categories and their
            // subtypes in the same order InitComponentsData used keeps each subtype matched to its
            // own row.
            int iIndextName = 0;
            for (int i = 0; i < m_listCompTypes.Count; i++)
            {
                UtilityTool.stComponentType stEditType = m_listCompTypes[i];
                // m_listDaLei[i] holds the state for m_listCompTypes[i]; the int, including a
                // mixed 2, is cast into the enum as it is.
                stEditType.m_pstBigType.m_eImportState = (UtilityTool.EIMPORTSTATE)m_listDaLei[i].Value;
                for (int j = 0; j < stEditType.m_plistXiaoType.Count; j++)
                {
                    // Stops the walk if the caller's lists hold more subtypes than the grid was
                    // built with; surplus subtypes keep their previous state.
                    if (iIndextName < m_listXiaoLei.Count)
                    {
                        // The bool selection becomes 1 or 0 before the cast to the import-state
                        // enum.
                        int iState = m_listXiaoLei[iIndextName++].Value ? 1 : 0;
                        stEditType.m_plistXiaoType[j].m_eImportState = (UtilityTool.EIMPORTSTATE)iState;

                        if (bNoCompsSel)
                        {
                            if (1 == iState)
                            {
                                bNoCompsSel = false;
                            }
                        }
                    }
                }
            }

            // With no floor or no subtype checked, the message is shown and DialogResult None
            // keeps the dialog open so the user can change the choice; the states written above
            // remain in the caller's objects.
            if (bNoFloorSel || bNoCompsSel)
            {
                Autodesk.Revit.UI.TaskDialog.Show("提示", "请选择楼层和构件!");
                this.DialogResult = System.Windows.Forms.DialogResult.None;
            }
            #endregion
        }

        private void CancelBtn_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult Cancel in the designer; setting it here closes
            // the dialog with that result.
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(ref IList<MappingAppData.stFloorSetting> listFloorSet, ref IList<UtilityTool.stComponentType> listCompType)
        {

            // Floors are appended, and InitComponentsData appends too with dictionary keys
            // restarting at 0, so a second SetData call on one form throws ArgumentException on
            // the duplicate key.
            if (this.m_listFloorSet == null)
            {
                this.m_listFloorSet = new List<MappingAppData.stFloorSetting>();
            }

            foreach (MappingAppData.stFloorSetting strFloor in listFloorSet)
            {
                m_listFloorSet.Add(strFloor);
            }
            // Kept by reference, not copied, so the import choices written in ImportBtn_Click
            // reach the caller.
            m_listCompTypes = listCompType; 

            // Must run before the form loads, because Load sizes the component grid from
            // m_listRemark and draws from the category lists.
            InitComponentsData();
        }
        /// <summary>
        /// Hands the caller the floor entries with their current m_bImport flags, creating the
        /// caller's list when it is null and replacing its contents otherwise.
        /// </summary>
        public void GetFloorData(ref List<MappingAppData.stFloorSetting> listFloorSet)
        {

            if (listFloorSet == null)
            {
                listFloorSet = new List<MappingAppData.stFloorSetting>();
            }

            listFloorSet.Clear();
            foreach (MappingAppData.stFloorSetting strFloor in m_listFloorSet)
            {
                listFloorSet.Add(strFloor);
            }
        }
        /// <summary>
        /// 取得选中构件的类别
        /// </summary>
        /// <param name="dicFloor">
        /// Key:PDS枚举类型
        /// Value:Bool是否选中
        /// </param>
        public void GetCpCategory(ref Dictionary<int, bool> dicFloor)
        {

        }

        /// <summary>
        /// Order matters: grid rows must exist before AddFullSelect, which does nothing on an empty
        /// grid, and level positions must be known before the scroll height and the first drawing.
        /// </summary>
        private void ShowImportForm_Load(object sender, EventArgs e)
        {

            UpdateImportForm();
            UpdateCompsSelForm();

            InitDrawLevelData();

            //设置可滚动大小
            int nDrawTotalHeight = 0;
            // The largest offset belongs to the lowest floor, since InitDrawLevelData assigns
            // offsets that grow downward.
            foreach (KeyValuePair<String, int> strFloor in m_dicLevelYPos)
            {
                nDrawTotalHeight = Math.Max(strFloor.Value, nDrawTotalHeight);
            }
            // The extra 80 covers m_nStartDrawY (50) plus room for the lowest floor's line and
            // label, so the bottom floor can be scrolled into view.
            splitContainer1.Panel2.AutoScrollMinSize = new Size(0, nDrawTotalHeight + 80);
            AddFullSelect();
            DrawRvtAllLevel();
        }

        /// <summary>
        /// 更新构件选择对话框
        /// </summary>
        private void UpdateImportForm()
        {
            // Rows are added only when missing, so a repeated call rewrites existing rows instead
            // of duplicating them.
            for (int i = 0; i < m_listFloorSet.Count; i++)
            {
                MappingAppData.stFloorSetting stFloor = m_listFloorSet[i];
                if (dgvSelFloor.Rows.Count <= i)
                {
                    dgvSelFloor.Rows.Add();
                }
                DataGridViewRow row = dgvSelFloor.Rows[i];

                (row.Cells[0] as DataGridViewCheckBoxCell).Value = true;
                // Every row starts checked whatever the entry's m_bImport says; m_bImport is
                // overwritten from these cells on the next mouse-up, header toggle or Import.
                row.Cells[1].Value = stFloor.m_strFlrName;
                // Elevations are divided by 1000 and shown with three decimals; the top is bottom
                // plus height, so bottom 3000 and height 3300 display as 3.000 and 6.300.
                row.Cells[2].Value = (stFloor.m_dBottomElevation / 1000).ToString("f3");
                row.Cells[3].Value = ((stFloor.m_dBottomElevation + stFloor.m_dHeight) / 1000).ToString("f3");
            }
        }
        private void UpdateCompsSelForm()
        {
            // One row per subcategory; only the remark column gets a value, because columns 0 and
            // 1 are painted by dGVSelComps_CellPainting from m_listDaLei and m_listXiaoLei.
            for (int i = 0; i < m_listRemark.Count; i++)
            {
                if (dGVSelComps.Rows.Count <= i)
                {
                    dGVSelComps.Rows.Add();
                }

                dGVSelComps.Rows[i].Cells[2].Value = m_listRemark[i];
            }
        }

        /// <summary>
        /// 初始化绘图数据
        /// </summary>
        private void InitDrawLevelData()
        {
            // Floors are read as ordered bottom to top: the last entry's bottom elevation is the
            // reference for offset 0 and the loop walks down from it.
            int nFloorCount = m_listFloorSet.Count;
            if (nFloorCount < 1)
            {
                return;
            }

            int nYOffset = 0;                                                   //Y偏移
            double dElevationTop = m_listFloorSet[nFloorCount - 1].m_dBottomElevation;               //顶标高
            double dElevationBottom = m_listFloorSet[0].m_dBottomElevation;     //底标高
            int nLastY = 0;                                                     //上一层Y
            int nTempYPos = nYOffset;
            for (int i = nFloorCount - 1; i >= 0; i--)
            {
                MappingAppData.stFloorSetting stFloor = m_listFloorSet[i];

                // The elevation difference scaled 1:40 into pixels and truncated.
                int nYPos = (int)((dElevationTop - stFloor.m_dBottomElevation) / 40);

                //判断是否绘图格式挤压在一起
                if (nFloorCount - 1 != i)
                {
                    // A floor less than 20 pixels below the one drawn above is pushed 20 below
                    // that floor's drawn position, and the push accumulates in nYOffset so every
                    // lower floor shifts too. Example: bottom elevations 0, 3000, 3300 give raw
                    // positions 82, 7 and 0; the 3000 floor is only 7 below the top, so it is
                    // drawn at 20 with offset 20, and the 0 floor, 75 below it, is drawn at 20 +
                    // 82 = 102.
                    if ((nYPos - nLastY) < 20)
                    {
                        nTempYPos = nTempYPos + 20;
                        nYOffset = nYOffset + 20;
                    }
                    else
                    {
                        nTempYPos = nYOffset + nYPos;
                    }
                }
                // The next comparison uses this floor's raw position, not its adjusted one.
                nLastY = nYPos;

                // Keyed by floor name; two floors with the same name make Add throw.
                m_dicLevelYPos.Add(stFloor.m_strFlrName, nTempYPos);
            }
        }

        /// <summary>
        /// 绘制单楼层
        /// </summary>
        private void DrawLevel(Graphics g,MappingAppData.stFloorSetting stFlrSet)
        {

            int nYPos = 0;
            // Floors without a computed position are not drawn.
            if (!m_dicLevelYPos.TryGetValue(stFlrSet.m_strFlrName, out nYPos))
            {
                return;
            }

            //画笔和画刷
            Pen p = null;
            SolidBrush b = null;

            // Floors chosen for import are drawn in black, the others in gray.
            if (stFlrSet.m_bImport)
            {
                p = new Pen(Color.Black, 1);
                b = new System.Drawing.SolidBrush(Color.Black);
            }
            else
            {
                p = new Pen(Color.Gray, 1);
                b = new System.Drawing.SolidBrush(Color.Gray);
            }
            //绘制楼层横线
            int x10 = m_nStartDrawX;
            // Offsets from m_dicLevelYPos are relative to this start point, so the top floor's
            // line lies at y = 50 before scrolling.
            int y10 = m_nStartDrawY + nYPos;

            int x11 = x10 + 100;
            int y11 = y10;

            g.DrawLine(p, x10, y10, x11, y11);

            //绘制底标高对象
            g.DrawLine(p, x10 + 75, y10 - 5, x10 + 80, y10);
            // With x10 = 10 the marker is a V from (85, y-5) down to (90, y) and up to (95, y-5),
            // under a ledge reaching x = 130; the elevation text goes above it, 3300 showing as
            // 3.300.
            g.DrawLine(p, x10 + 80, y10, x10 + 85, y10 - 5);
            g.DrawLine(p, x10 + 75, y10 - 5, x10 + 120, y10 - 5);
            String stBottomLvl = (stFlrSet.m_dBottomElevation / 1000).ToString("0.000");

            g.DrawString(stBottomLvl, m_fontB, b, x10 + 80, y10 - 17);

            //绘制顶层标高对象
            g.DrawLine(p, x10 + 120, y10, x10 + 250, y11);
            // A second line continues from x 130 to 260 at the same height, followed by the floor
            // name plus " F".
            String stFloorName = stFlrSet.m_strFlrName + " F";

            g.DrawString(stFloorName, m_fontB, b, x10 + 255, y10 - 17);

            //释放资源
            p.Dispose();
            b.Dispose();
        }
        /// <summary>
        /// 重绘所有楼层
        /// </summary>
        private void DrawRvtAllLevel()
        {
            Rectangle rt = splitContainer1.Panel2.ClientRectangle;        //绘图区域

            BufferedGraphicsContext ctx = BufferedGraphicsManager.Current;       //当前图形上下文
            // Uses a Graphics from CreateGraphics instead of a PaintEventArgs, so the same routine
            // serves the Paint handler and direct redraws after a selection change; the off-screen
            // buffer avoids flicker.
            Graphics g = splitContainer1.Panel2.CreateGraphics();

            BufferedGraphics bufg = ctx.Allocate(g, rt);
            Graphics gDraw = bufg.Graphics;
            gDraw.Clear(Color.White);

            //滚动调整
            gDraw.TranslateTransform(splitContainer1.Panel2.AutoScrollPosition.X,
                    splitContainer1.Panel2.AutoScrollPosition.Y);

            // AutoScrollPosition is negative once scrolled, so the translation moves the diagram
            // up by the scrolled amount while DrawLevel works in unscrolled content coordinates.
            foreach (MappingAppData.stFloorSetting strFloor in m_listFloorSet)
            {
                DrawLevel(gDraw, strFloor);
            }

            // Copies the finished buffer to the panel in one step.
            bufg.Render(g);
            gDraw.Dispose();
            bufg.Dispose();
        }

        private void splitContainer1_Panel2_Paint(object sender, PaintEventArgs e)
        {
            // Each paint redraws the whole diagram, not only the clip rectangle.
            DrawRvtAllLevel();
        }

        private void splitContainer1_Panel2_Click(object sender, EventArgs e)
        {
            splitContainer1.Panel2.Focus();
        }

        private void PnlRightMouseWheel(object sender, MouseEventArgs e)
        {

            Rectangle rt = splitContainer1.Panel2.ClientRectangle;
            // Panel2's client rectangle is shifted by Panel2.Location, and wheel events whose
            // location falls outside it are ignored.
            rt.Offset(splitContainer1.Panel2.Location);         //换算为屏幕坐标

            if (!rt.Contains(e.Location))
            {
                return;
            }

            // A negative Delta moves the view 50 pixels down, a positive one 50 up; the getter
            // reports negative offsets while the setter takes positive ones, hence the sign flips.
            if (e.Delta < 0)           //向下滚动
            {
                splitContainer1.Panel2.AutoScrollPosition = new Point(-splitContainer1.Panel2.AutoScrollPosition.X,
                    -splitContainer1.Panel2.AutoScrollPosition.Y + 50);
            }
            else
            {
                splitContainer1.Panel2.AutoScrollPosition = new Point(-splitContainer1.Panel2.AutoScrollPosition.X,
                    -splitContainer1.Panel2.AutoScrollPosition.Y - 50);
            }
        }
        

        private void dgvSelFloor_MouseUp(object sender, MouseEventArgs e)
        {

            //生成全选图元
            CheckState originalState = m_ckBox.CheckState;
            // With no rows both flags stay true, which yields Checked.
            Boolean bAll = true;
            Boolean bNone = true;
            for (int i = 0; i < dgvSelFloor.Rows.Count; i++)
            {
                // EditedFormattedValue gives the state the user just clicked even while the cell
                // is still in edit mode and its Value is not committed.
                if ((bool)dgvSelFloor.Rows[i].Cells[0].EditedFormattedValue)
                {
                    bNone = false;
                }
                else
                {
                    bAll = false;
                }
            }
            if (bAll)
            {
                m_ckBox.CheckState = CheckState.Checked;

            }
            else if (bNone)
            {
                m_ckBox.CheckState = CheckState.Unchecked;
            }
            else
            {
                // Moving from Unchecked to Indeterminate flips Checked and raises CheckedChanged,
                // but that handler ignores the Indeterminate state, so the rows are not
                // overwritten.
                m_ckBox.CheckState = CheckState.Indeterminate;
            }

            // The header box is repainted only when its state actually changed.
            if (m_ckBox.CheckState != originalState)
            {
                this.Invalidate(m_rtAllFloorCheck);
            }

            //更新高度图
            UpdateRvtLevel();
        }
        /// <summary>
        /// 只更新相应改变的图片
        /// </summary>
        private void UpdateRvtLevel()
        {

            //更新数据
            for (int i = 0; i < dgvSelFloor.Rows.Count; i++)
            {

                DataGridViewRow row = dgvSelFloor.Rows[i];
                // Reads each row's pending edited value, so the diagram follows a click before the
                // grid commits it; rows and m_listFloorSet share indices.
                if (this.m_listFloorSet[i].m_bImport != (bool)row.Cells[0].EditedFormattedValue)
                {
                    this.m_listFloorSet[i].m_bImport = (bool)row.Cells[0].EditedFormattedValue;
                }
            }

            DrawRvtAllLevel();
        }

        /// <summary>
        /// 点击“构件选择列”，判定是否更新字段
        /// </summary>
        private void dGVSelComps_MouseUp(object sender, MouseEventArgs e)
        {
            // Categories are tested first and each hit returns at once, so one click changes at
            // most one box.
            Point pt = new Point(e.X, e.Y);
            //先找大类单击
            foreach (KeyValuePair<int, Rectangle> strRt in m_dicDaLeiRts)
            {
                // Only boxes already cached by painting are in m_dicDaLeiRts, so a category whose
                // box was never painted cannot be clicked.
                Rectangle rtDaLei;
                if (GetDaLeiRt(strRt.Key, out rtDaLei))
                {
                    if (rtDaLei.Contains(pt))
                    {
                        int iCheckDaLei = 0;
                        // Toggle rule: off goes to on, on to off, and mixed (2) to on.
                        if (m_listDaLei[strRt.Key].Value == 0)
                        {
                            iCheckDaLei = 1;
                        }
                        else if (m_listDaLei[strRt.Key].Value == 1)
                        {
                            iCheckDaLei = 0;
                        }
                        else if (m_listDaLei[strRt.Key].Value == 2)
                        {
                            iCheckDaLei = 1;
                        }

                        String stName = m_listDaLei[strRt.Key].Key;
                        // The dependency rules may refuse the change, in which case nothing is
                        // stored or repainted.
                        if (!UpdateAssociatedState(true, stName, iCheckDaLei))
                        {
                            return;
                        }

                        // Stored after UpdateAssociatedState runs, so that method's scans still
                        // see the clicked item's old state; children then follow the new category
                        // state.
                        m_listDaLei[strRt.Key] = new KeyValuePair<string, int>(stName, iCheckDaLei);

                        //刷新背景
                        dGVSelComps.Invalidate(rtDaLei);

                        //刷新场景
                        UpdateXiaoLeiBaseDaLei(strRt.Key);

                        return;
                    }
                }
            }

            //找小类
            foreach (KeyValuePair<int, Rectangle> strRt in m_dicXiaoLeiRts)
            {
                Rectangle rtXiaoLei;
                if (GetXiaoLeiRt(strRt.Key, out rtXiaoLei))
                {
                    if (rtXiaoLei.Contains(pt))
                    {
                        // Plain toggle of the subcategory's bool.
                        bool bCheckXiaoLei = (m_listXiaoLei[strRt.Key].Value) ? false : true;

                        String stName = m_listXiaoLei[strRt.Key].Key;
                        if (!UpdateAssociatedState(false, stName, bCheckXiaoLei ? 1 : 0))
                        {
                            return;
                        }
                        // Same order: the new value is stored only after the rules accept it, and
                        // then the parent category is recomputed from all its children.
                        m_listXiaoLei[strRt.Key] = new KeyValuePair<string, bool>(stName, bCheckXiaoLei);

                        //刷新背景
                        dGVSelComps.Invalidate(rtXiaoLei);

                        //刷新大类
                        UpdateDaLeiBaseXiaoLei(strRt.Key);

                        return;
                    }
                }
            }
        }
        private void dGVSelComps_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {

            // Only the two check box columns are drawn by hand; the remark column keeps default
            // painting.
            if (e.ColumnIndex > 1)
            {
                return;
            }
            Rectangle rt = e.CellBounds;   //定义绘图缓冲区域
            //本地数据
            BufferedGraphicsContext ctx = BufferedGraphicsManager.Current;       //当前图形上下文
            Graphics g = e.Graphics;

            // The buffer covers just this cell, so drawing that spills outside the cell is not
            // rendered. A category box straddling several rows is therefore drawn piecewise by
            // each cell it intersects.
            // The buffer, brushes and pens are released when the handler leaves, early returns
            // included.
            using BufferedGraphics mBufferedGraphics = ctx.Allocate(g, rt);
            Graphics mGraphics = mBufferedGraphics.Graphics;

            using SolidBrush solidBrushBk = new SolidBrush(this.dGVSelComps.GridColor);
            using SolidBrush solidBrush = new SolidBrush(e.CellStyle.BackColor);
            using SolidBrush solidBrushTxt = new SolidBrush(e.CellStyle.ForeColor);
            using Pen mBorderPen = new Pen(solidBrushBk);
            using Pen checkPen = new Pen(solidBrushTxt);

            // The header row (index -1) ends here and keeps its default drawing.
            if (e.RowIndex < 0 || e.RowIndex > this.dGVSelComps.Rows.Count - 1)
            {
                return;
            }

            // Selected rows use the selection colours for fill and text.
            if (dGVSelComps.Rows[e.RowIndex].Selected)
            {
                solidBrush.Color = e.CellStyle.SelectionBackColor;
                solidBrushTxt.Color = e.CellStyle.SelectionForeColor;
            }

            mGraphics.FillRectangle(solidBrush, e.CellBounds);
            // In column 0, horizontal borders between rows of the same category are left out, so
            // each category reads as one tall cell.
            drawGridCell(mGraphics, mBorderPen, e.CellBounds, e.ColumnIndex, e.RowIndex);
            if (e.ColumnIndex == 0)
            {
                // Every category is tested against this cell, because its box is centred on its
                // row span and may lie in any of those rows.
                for (int i = 0; i < m_listDaLei.Count; ++i)
                {

                    KeyValuePair<String, Int32> den = m_listDaLei[i];
                    Rectangle rtDaLei;
                    if (GetDaLeiRt(i, out rtDaLei))
                    {
                        if (e.CellBounds.IntersectsWith(rtDaLei))
                        {
                            drawCheckBox(mGraphics, checkPen, rtDaLei, den.Value);

                            mGraphics.DrawString(den.Key, m_fontR, solidBrushTxt,
                                rtDaLei.Left + 14, rtDaLei.Bottom - 13);
                        }
                    }
                }
            }
            else if (e.ColumnIndex == 1)
            {

                // Column 1 holds one box per row, indexed by row number in m_listXiaoLei.
                KeyValuePair<String, bool> den = m_listXiaoLei[e.RowIndex];
                Int32 nCheck = (den.Value == true) ? 1 : 0;

                Rectangle rtXiaoLei;
                // Returning here leaves e.Handled false, so the grid paints this cell in its
                // default way.
                if (!GetXiaoLeiRt(e.RowIndex, out rtXiaoLei))
                {
                    return;
                }
                drawCheckBox(mGraphics, checkPen, rtXiaoLei, nCheck);

                mGraphics.DrawString(den.Key, this.m_fontR, solidBrushTxt,
                    e.CellBounds.Left + 15, e.CellBounds.Bottom - 19);
            }

            // Handled stops the grid from painting the cell over the buffered result.
            e.Handled = true;
            mBufferedGraphics.Render(g);

            mGraphics.Dispose();
            mBufferedGraphics.Dispose();

            //自动改变宽度，以适配窗口
            if (dGVSelComps.DisplayedColumnCount(false) > 0 && dGVSelComps.DisplayedColumnCount(false) != dGVSelComps.ColumnCount)
            {
                // When some column does not fit, the remark column is first set to the grid width
                // less the other two, then narrowed one pixel at a time until all three columns
                // are displayed.
                int tickle = dGVSelComps.Width;
                dGVSelComps.Columns[2].Width = tickle - dGVSelComps.Columns[0].Width - dGVSelComps.Columns[1].Width;
                while (dGVSelComps.DisplayedColumnCount(false) != dGVSelComps.ColumnCount)
                    dGVSelComps.Columns[2].Width = dGVSelComps.Columns[2].Width - 1;         //动态改变整体显示宽度         
            }
        }

        /// <summary>
        /// 取得大类的绘图区域
        /// </summary>
        /// <param name="iIndex">大类下标</param>
        /// <param name="rt">若找到则有效</param>
        /// <returns>是否找到矩形区域</returns>
        public bool GetDaLeiRt(Int32 iIndex, out Rectangle rt)
        {

            Rectangle rtDaLei;
            // Each category's box is cached on first request, in content coordinates with the
            // vertical scroll offset added, so later calls only subtract the current offsets.
            if (!m_dicDaLeiRts.TryGetValue(iIndex, out rtDaLei))
            {
                Int32 nMin = Int32.MaxValue;
                Int32 nMax = 0;
                //寻找大类对应的小类片段
                foreach (KeyValuePair<int, int> strKey in m_dicXiaoLeiToDaLei)
                {
                    // Finds the first and last row of the category; its rows are contiguous
                    // because InitComponentsData numbers them in order.
                    if (strKey.Value == iIndex)
                    {
                        nMin = Math.Min(nMin, strKey.Key);
                        nMax = Math.Max(nMax, strKey.Key);
                    }
                }

                // The first displayed row of the span supplies the row height and a reference top;
                // for a category with no subcategory nMin stays above nMax and the loop does not
                // run.
                for (int i = nMin; i <= nMax; i++)
                {
                    Rectangle rowRt = this.dGVSelComps.GetCellDisplayRectangle(0, i, false);
                    if (!rowRt.IsEmpty)
                    {
                        // The box top is the span's middle minus 7, measured from row i. Example:
                        // rows 0 to 2 of height 23, row 0 displayed at top 24 with no scroll: (3 /
                        // 2.0 - 0) * 23 - 7 = 27.5, truncated to 27, so the box covers y 51 to 64,
                        // near the span's middle at 58.5.
                        rtDaLei = new Rectangle(rowRt.Left + 2, (Int32)(((nMax + 1 + nMin) / 2.0 - i) * rowRt.Height - 7) + rowRt.Top + dGVSelComps.VerticalScrollingOffset, 13, 13);
                        m_dicDaLeiRts.Add(iIndex, rtDaLei);
                        break;
                    }
                }
            }
            // Returns true in every path; when nothing was cached, the rectangle is built from a
            // default Rectangle.
            rt = new Rectangle(rtDaLei.X - dGVSelComps.HorizontalScrollingOffset, rtDaLei.Y - dGVSelComps.VerticalScrollingOffset, rtDaLei.Width, rtDaLei.Height);
            return true;
        }
        /// <summary>
        /// 取得小类的绘图区域
        /// </summary>
        /// <param name="iIndex">小类下标</param>
        /// <param name="rt">若找到则有效</param>
        /// <returns>是否找到矩形区域</returns>
        public bool GetXiaoLeiRt(Int32 iIndex, out Rectangle rt)
        {

            Rectangle rtXiaoLei;
            if (!m_dicXiaoLeiRts.TryGetValue(iIndex, out rtXiaoLei))
            {
                // An empty rectangle means this row's column 1 cell is not on screen, and then
                // nothing is cached.
                Rectangle rowRt = this.dGVSelComps.GetCellDisplayRectangle(1, iIndex, false);
                if (rowRt.IsEmpty)
                {
                    rt = new Rectangle(rowRt.X - dGVSelComps.HorizontalScrollingOffset, rowRt.Y + dGVSelComps.VerticalScrollingOffset, 13, 13);
                    return false;
                }
                rtXiaoLei = new Rectangle(rowRt.X - dGVSelComps.HorizontalScrollingOffset, rowRt.Y + dGVSelComps.VerticalScrollingOffset, 13, 13);
                m_dicXiaoLeiRts.Add(iIndex, rtXiaoLei);
            }
            // The cached origin gets a 2 pixel inset from the left and 5 from the top, and the
            // current scroll offsets are removed to give grid client coordinates.
            rt = new Rectangle(rtXiaoLei.X + 2 - dGVSelComps.HorizontalScrollingOffset, rtXiaoLei.Y + 5 - dGVSelComps.VerticalScrollingOffset, 13, 13);
            return true;
        }
        private void drawGridCell(Graphics g, Pen p, Rectangle rt, Int32 iColumnIndex, Int32 iRowIndex)
        {
            // Out-of-range cells, header cells included, get no border.
            if (iColumnIndex < 0 || iColumnIndex > dGVSelComps.ColumnCount - 1 ||
                iRowIndex < 0 || iRowIndex > dGVSelComps.RowCount - 1)
            {
                return;
            }
            // Every cell gets left and right edges; column 1 cells also always get top and bottom.
            Int32 iTint = bitL | bitR;

            if (iColumnIndex == 0)
            {
                Int32 iCur = 0;
                Int32 iCmp = 0;
                Int32 iTmp = 0;
                // Rows without a category mapping get no border at all.
                if (!m_dicXiaoLeiToDaLei.TryGetValue(iRowIndex, out iCur))
                {
                    return;
                }
                // A top edge is drawn only where the previous row belongs to another category or
                // is absent, a bottom edge only where the next row does. Example: rows 0 to 2 in
                // category 0 and row 3 in category 1 give row 0 a top, row 2 a bottom, row 1
                // neither and row 3 both.
                if (m_dicXiaoLeiToDaLei.TryGetValue(iRowIndex - 1, out iCmp) && iCur == iCmp)
                {
                }
                else
                {
                    iTint = iTint | bitT;
                }
                if (m_dicXiaoLeiToDaLei.TryGetValue(iRowIndex + 1, out iTmp) && iCur == iTmp)
                {
                }
                else
                {
                    iTint = iTint | bitB;
                }
            }
            else
            {
                iTint = iTint | bitT | bitB;
            }
            drawGridCell(g, p, rt, iTint);
        }
        private void drawCheckBox(Graphics g, Pen p, Rectangle rt, Int32 iFlag)
        {
            System.Windows.Forms.ControlPaint.DrawCheckBox(g, rt, System.Windows.Forms.ButtonState.Checked);

            // Flag 1 draws a checked box and 0 an empty one; any other value (the mixed state 2)
            // draws an empty box with a filled 5x5 mark from five vertical lines spanning x+4 to
            // x+8 and y+4 to y+8.
            if (1 == iFlag)
            {
                System.Windows.Forms.ControlPaint.DrawCheckBox(g, rt, System.Windows.Forms.ButtonState.Checked);
            }
            else if (0 == iFlag)
            {
                System.Windows.Forms.ControlPaint.DrawCheckBox(g, rt, System.Windows.Forms.ButtonState.Normal);
            }
            else
            {
                System.Windows.Forms.ControlPaint.DrawCheckBox(g, rt, System.Windows.Forms.ButtonState.Normal);
                g.DrawLine(p, rt.X + 4, rt.Y + 4, rt.X + 4, rt.Y + 8);
                g.DrawLine(p, rt.X + 5, rt.Y + 4, rt.X + 5, rt.Y + 8);
                g.DrawLine(p, rt.X + 6, rt.Y + 4, rt.X + 6, rt.Y + 8);
                g.DrawLine(p, rt.X + 7, rt.Y + 4, rt.X + 7, rt.Y + 8);
                g.DrawLine(p, rt.X + 8, rt.Y + 4, rt.X + 8, rt.Y + 8);
            }
        }
        /// <summary>
        /// 绘制单元格边线
        /// </summary>
        /// <param name="rt">绘制矩形</param>
        /// <param name="iGridSide">绘制方向</param>
        private void drawGridCell(Graphics g, Pen p, Rectangle rt, Int32 iGridSide)
        {
            // Top and left lines lie one pixel outside rt, bottom and right lines one pixel inside
            // it.
            if ((iGridSide & bitT) != 0)
            {
                g.DrawLine(p, rt.Left, rt.Top - 1, rt.Right, rt.Top - 1);
            }
            if ((iGridSide & bitB) != 0)
            {
                g.DrawLine(p, rt.Left, rt.Bottom - 1, rt.Right, rt.Bottom - 1);
            }
            if ((iGridSide & bitL) != 0)
            {
                g.DrawLine(p, rt.Left - 1, rt.Top, rt.Left - 1, rt.Bottom);
            }
            if ((iGridSide & bitR) != 0)
            {
                g.DrawLine(p, rt.Right - 1, rt.Top, rt.Right - 1, rt.Bottom);
            }
        }
        private void InitComponentsData()
        {
            // nCounter numbers subcategories across all categories, so each key of
            // m_dicXiaoLeiToDaLei is a row of dGVSelComps and its value the owning category's
            // index.
            int nCounter = 0;
            for (int i = 0; i < m_listCompTypes.Count; i++)
            {
                UtilityTool.stComponentType stBigType = m_listCompTypes[i];
                // The category's import-state enum is kept as its int value, which the toggle and
                // drawing code read as 0, 1 or 2.
                m_listDaLei.Add(new KeyValuePair<string, Int32>(stBigType.m_pstBigType.m_sTypeName, (Int32)(stBigType.m_pstBigType.m_eImportState)));

                foreach (UtilityTool.stCompType stCompType in stBigType.m_plistXiaoType)
                {
                    m_dicXiaoLeiToDaLei.Add(nCounter++, i);
                    // Only EIS_ON counts as selected; any other state starts unchecked.
                    m_listXiaoLei.Add(new KeyValuePair<string, bool>(stCompType.m_sTypeName, stCompType.m_eImportState == UtilityTool.EIMPORTSTATE.EIS_ON));
                    m_listRemark.Add(stCompType.m_sRemark);
                }
            }
        }


        /// <summary>
        /// Sets every category to EIS_ON as int and every subcategory to true without running the
        /// dependency rules; one Invalidate repaints the whole grid.
        /// </summary>
        private void SelAllCategories_Click(object sender, EventArgs e)
        {
            string stName;
            for (int i = 0; i < m_listDaLei.Count; i++)
            {
                stName = m_listDaLei[i].Key;
                m_listDaLei[i] = new KeyValuePair<string, Int32>(stName, (Int32)UtilityTool.EIMPORTSTATE.EIS_ON);
            }
            for (int i = 0; i < m_listXiaoLei.Count; i++)
            {
                stName = m_listXiaoLei[i].Key;
                m_listXiaoLei[i] = new KeyValuePair<string, bool>(stName, true);
            }
            dGVSelComps.Invalidate();
        }

        /// <summary>
        /// Clears every category to EIS_OFF and every subcategory to false, again without the
        /// dependency rules.
        /// </summary>
        private void SelNoneCategories_Click(object sender, EventArgs e)
        {
            string stName;
            for (int i = 0; i < m_listDaLei.Count; i++)
            {
                stName = m_listDaLei[i].Key;
                m_listDaLei[i] = new KeyValuePair<string, Int32>(stName, (Int32)UtilityTool.EIMPORTSTATE.EIS_OFF);
            }
            for (int i = 0; i < m_listXiaoLei.Count; i++)
            {
                stName = m_listXiaoLei[i].Key;
                m_listXiaoLei[i] = new KeyValuePair<string, bool>(stName, false);
            }
            dGVSelComps.Invalidate();
        }

        #region 更新选中状态
        /// <summary>
        /// 更新大类关联状态
        /// </summary>
        /// <param name="iXiaoLeiIndex">被修改的小类下标</param>
        private void UpdateDaLeiBaseXiaoLei(Int32 iXiaoLeiIndex)
        {

            //求所属大类下标
            Int32 iIndexDaLei = 0;
            // Reads the owner from the row mapping; an index with no mapping falls back to
            // category 0.
            foreach (KeyValuePair<int, int> strKey in m_dicXiaoLeiToDaLei)
            {
                if (strKey.Key == iXiaoLeiIndex)
                {
                    iIndexDaLei = strKey.Value;
                    break;
                }
            }

            //对应大类下的小类情况
            bool bTrue = false;
            bool bFalse = false;
            // Scans all children of that category and notes whether any is on and any is off.
            foreach (KeyValuePair<int, int> strKey in m_dicXiaoLeiToDaLei)
            {
                if (strKey.Value == iIndexDaLei)
                {
                    if (m_listXiaoLei[strKey.Key].Value)
                    {
                        bTrue = true;
                    }
                    else
                    {
                        bFalse = true;
                    }
                }
            }

            //根据大类统计结果更新搜寻大类小类选中状态
            Int32 iResult = 0;
            // Both seen gives 2, only on gives 1, otherwise 0; a category whose children are all
            // off, or which has none, ends at 0.
            if (bTrue)
            {
                if (bFalse)
                {

                    iResult = 2;        //待定
                }
                else
                {
                    iResult = 1;        //选中
                }
            }
            else
            {
                iResult = 0;
            }

            String stName = m_listDaLei[iIndexDaLei].Key;
            m_listDaLei[iIndexDaLei] = new KeyValuePair<String, Int32>(stName, (Int32)iResult);

            //立即更新
            Rectangle rtDaLei;
            // Only the category box is repainted here.
            if (GetDaLeiRt(iIndexDaLei, out rtDaLei))
            {
                dGVSelComps.Invalidate(rtDaLei);
            }
        }
        private void UpdateXiaoLeiBaseDaLei(Int32 iDaLeiIndex)
        {
            Int32 iDaLeiState = (Int32)m_listDaLei[iDaLeiIndex].Value;

            // A mixed state leaves the children as they are; on or off is pushed to every child
            // and each visible child box is repainted.
            if (2 == iDaLeiState)
            {
                return;
            }
            foreach (KeyValuePair<int, int> strKey in m_dicXiaoLeiToDaLei)
            {
                if (strKey.Value == iDaLeiIndex)
                {
                    String stName = m_listXiaoLei[strKey.Key].Key;
                    m_listXiaoLei[strKey.Key] = new KeyValuePair<String, bool>(stName, (1 == iDaLeiState));

                    Rectangle rtXiaoLei;
                    if (GetXiaoLeiRt(strKey.Key, out rtXiaoLei))
                    {
                        dGVSelComps.Invalidate(rtXiaoLei);
                    }
                }
            }
        }
        /// <summary>
        /// 鲁班中同时更新“墙、门管洞口”。其他的只需更新其父级
        /// </summary>
        private bool UpdateAssociatedState(bool bDaLei, String sName, Int32 iCheck)
        {

            // Returns false to refuse a change; it may also switch other items itself, which
            // happens before the caller stores the clicked item.
            if (bDaLei)
            {
                // Turning "墙" off also turns "门窗洞口" off together with all its subcategories.
                if ("墙" == sName && 0 == iCheck)
                {
                    for (int i = 0; i < m_listDaLei.Count; i++)
                    {
                        if (m_listDaLei[i].Key == "门窗洞口")
                        {
                            m_listDaLei[i] = new KeyValuePair<string, int>("门窗洞口", iCheck);
                            UpdateXiaoLeiBaseDaLei(i);
                            return true;
                        }
                    }
                }
                else if ("门窗洞口" == sName && 1 == iCheck)
                {
                    // Turning "门窗洞口" on is refused while "墙" is fully off; a mixed "墙" (2) allows
                    // it.
                    for (int i = 0; i < m_listDaLei.Count; i++)
                    {
                        if (m_listDaLei[i].Key == "墙")
                        {

                            if (m_listDaLei[i].Value == 0)
                            {
                                Autodesk.Revit.UI.TaskDialog.Show("提示", "请选中至少一种墙!");
                                return false;
                            }
                            return true;
                        }
                    }
                }
            }
            else
            {

                // Finds the parent by matching names; if several rows share the name the last one
                // wins, and if none matches the parent name stays empty and none of the parent
                // rules apply.
                String stParentName = "";
                int iParentIndex = 0;
                //寻找父类
                for (int i = 0; i < m_listXiaoLei.Count; i++)
                {
                    if (m_listXiaoLei[i].Key == sName)
                    {
                        iParentIndex = m_dicXiaoLeiToDaLei[i];
                        stParentName = m_listDaLei[iParentIndex].Key;
                    }
                }

                // Unchecking a subcategory under "墙": if no other one under that category is
                // checked, "门窗洞口" is switched off with its children.
                if ("墙" == stParentName && 0 == iCheck)
                {

                    //判断是否存在其他选项
                    Boolean bOtherActvie = false;
                    for (int i = 0; i < m_listXiaoLei.Count; i++)
                    {
                        if (m_dicXiaoLeiToDaLei[i] == iParentIndex)
                        {
                            // The clicked item is skipped because its new state is not stored yet.
                            if (m_listXiaoLei[i].Key != sName)
                            {
                                if (m_listXiaoLei[i].Value)
                                {
                                    bOtherActvie = true;
                                    break;
                                }
                            }
                        }
                    }

                    if (!bOtherActvie)
                    {
                        //同步关联
                        for (int i = 0; i < m_listDaLei.Count; i++)
                        {
                            if (m_listDaLei[i].Key == "门窗洞口")
                            {
                                m_listDaLei[i] = new KeyValuePair<string, int>("门窗洞口", 0);
                                UpdateXiaoLeiBaseDaLei(i);
                                return true;
                            }
                        }
                    }
                }
                else if ("门窗洞口" == stParentName && 1 == iCheck)
                {
                    // Checking a subcategory of "门窗洞口" is refused unless at least one subcategory
                    // under "墙" is checked.
                    for (int i = 0; i < m_listDaLei.Count; i++)
                    {
                        if (m_listDaLei[i].Key == "墙")
                        {

                            Boolean bOtherActvie = false;
                            //判断是否存在其他选项
                            foreach (KeyValuePair<int, int> strKey in m_dicXiaoLeiToDaLei)
                            {
                                if (strKey.Value == i)
                                {
                                    if (m_listXiaoLei[strKey.Key].Value)
                                    {
                                        bOtherActvie = true;
                                    }
                                }
                            }
                            if (!bOtherActvie)
                            {
                                Autodesk.Revit.UI.TaskDialog.Show("提示", "请选中至少一种墙!");
                                return false;
                            }

                            return true;
                        }
                    }
                }
                //更新板洞状态 
                else if ((0 == iCheck && ((sName == "现浇板") || (sName == "预制板") || (sName == "拱形板"))) ||
                    (1 == iCheck && sName == "板洞"))
                {
                    // Covers unchecking one of "现浇板", "预制板" or "拱形板" and checking "板洞"; the scan
                    // looks for another checked slab kind besides the clicked one.
                    bool bActive = false;
                    for (int i = 0; i < m_listXiaoLei.Count; i++)
                    {
                        if (((m_listXiaoLei[i].Key == "现浇板") || (m_listXiaoLei[i].Key == "预制板") || (m_listXiaoLei[i].Key == "拱形板")) &&
                            m_listXiaoLei[i].Key != sName)
                        {
                            if (m_listXiaoLei[i].Value == true)
                            {
                                bActive = true;
                                break;
                            }
                        }
                    }

                    // Checking "板洞" with no slab kind checked only warns; the change still goes
                    // through via the final return true.
                    if (1 == iCheck && sName == "板洞")      //添加警告信息
                    {
                        if (!bActive)
                        {
                            Autodesk.Revit.UI.TaskDialog.Show("提示", "请选中现浇板、预制板或拱形板!");
                        }
                    }
                    else                                            //关闭板洞
                    {
                        // Unchecking the last checked slab kind also unchecks "板洞" and repaints
                        // its box.
                        if (!bActive)
                        {
                            for (int i = 0; i < m_listXiaoLei.Count; i++)
                            {
                                if (m_listXiaoLei[i].Key == "板洞")
                                {
                                    m_listXiaoLei[i] = new KeyValuePair<string, bool>("板洞", false);

                                    Rectangle rtXiaoLei;
                                    if (GetXiaoLeiRt(i, out rtXiaoLei))
                                    {
                                        dGVSelComps.Invalidate(rtXiaoLei);
                                    }
                                    return true;
                                }
                            }
                        }
                    }
                }
                //更新井坑状态
                else if (1 == iCheck && sName == "井坑")
                {
                    // Checking "井坑" is refused while "满堂基" is unchecked.
                    for (int i = 0; i < m_listXiaoLei.Count; i++)
                    {
                        if (m_listXiaoLei[i].Key == "满堂基")
                        {
                            if (!m_listXiaoLei[i].Value)
                            {
                                Autodesk.Revit.UI.TaskDialog.Show("提示", "请选中满堂基!");
                                return false;
                            }
                        }
                    }
                }
                else if ((0 == iCheck) && sName == "满堂基")
                {
                    // Unchecking "满堂基" also unchecks "井坑" if it was checked.
                    for (int i = 0; i < m_listXiaoLei.Count; i++)
                    {
                        if (m_listXiaoLei[i].Key == "井坑")
                        {
                            //关闭相应关联选项
                            if (m_listXiaoLei[i].Value)
                            {
                                m_listXiaoLei[i] = new KeyValuePair<string, bool>("井坑", false);

                                Rectangle rtXiaoLei;
                                if (GetXiaoLeiRt(i, out rtXiaoLei))
                                {
                                    dGVSelComps.Invalidate(rtXiaoLei);
                                }
                                return true;
                            }
                        }
                    }
                }
            }

            // Any change not covered by the rules above is accepted.
            return true;
        }
        #endregion


        /// <summary>
        /// 添加全选效果
        /// </summary>
        private void AddFullSelect()
        {
            // No header box is added to an empty floor grid.
            if (dgvSelFloor.Rows.Count < 1)
            {
                return;
            }

            m_ckBox.Text = "";
            // Set before the handler is attached, so it raises no CheckedChanged and the rows stay
            // as UpdateImportForm left them.
            m_ckBox.Checked = true;

            // At (12, 6) inside the grid, the 13x13 box sits over the header of the 34 pixel wide
            // check column, whose header text is empty.
            m_rtAllFloorCheck = new Rectangle(12, 6, 13, 13);
            m_ckBox.Size = new System.Drawing.Size(13, 13);
            m_ckBox.Location = m_rtAllFloorCheck.Location;
            m_ckBox.CheckedChanged += new EventHandler(ckBox_CheckedChanged);

            // Added as a child of the grid, so its location is in grid coordinates.
            dgvSelFloor.Controls.Add(m_ckBox);
        }
        //全选状态改变时，同步所有楼层的选中状态（不确定状态时不处理）
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Indeterminate only mirrors a mixed selection set by dgvSelFloor_MouseUp, so it must
            // not change any row.
            if (CheckState.Indeterminate == (sender as CheckBox).CheckState)
            {
                return;
            }
            bool bRedo = false;
            do
            {
                //设置全选
                for (int i = 0; i < dgvSelFloor.Rows.Count; i++)
                {
                    dgvSelFloor.Rows[i].Cells[0].Value = (sender as CheckBox).Checked;
                }

                //同步界面状态
                dgvSelFloor.EndEdit();

                //判断是否反复操作了状态框
                bRedo = false;
                // EndEdit commits the cell under edit; the loop repeats until every row's edited
                // value matches the box, so a cell still holding a pending user edit cannot stay
                // out of step.
                for (int i = 0; i < dgvSelFloor.Rows.Count; i++)
                {
                    if ((Boolean)dgvSelFloor.Rows[i].Cells[0].EditedFormattedValue != (sender as CheckBox).Checked)
                    {
                        bRedo = true;
                        break;
                    }
                }
            } while (bRedo);

            // Copies the new states into m_listFloorSet and redraws the diagram.
            UpdateRvtLevel();
        }

        /// <summary>
        /// 自动改变宽度，以适配窗口
        /// </summary>
        private void dgvSelFloor_Paint(object sender, PaintEventArgs e)
        {
            // As in the component grid: column 1 takes the width the others leave, then columns 2
            // and 3 shrink one pixel each until all four columns are displayed.
            if (dgvSelFloor.DisplayedColumnCount(false) > 0 && dgvSelFloor.DisplayedColumnCount(false) != dgvSelFloor.ColumnCount)
            {
                int tickle = dgvSelFloor.Width;
                dgvSelFloor.Columns[1].Width = tickle - dgvSelFloor.Columns[0].Width
                    - dgvSelFloor.Columns[2].Width - dgvSelFloor.Columns[3].Width;
                while (dgvSelFloor.DisplayedColumnCount(false) != dgvSelFloor.ColumnCount)
                {
                    //动态改变整体显示宽度         
                    dgvSelFloor.Columns[2].Width = dgvSelFloor.Columns[2].Width - 1;
                    dgvSelFloor.Columns[3].Width = dgvSelFloor.Columns[3].Width - 1;
                }
            }
        }
    }
}
