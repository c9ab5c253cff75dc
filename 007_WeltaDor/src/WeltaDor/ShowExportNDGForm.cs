/*
 * A modal settings dialog for choosing which component categories to export, a geometry detail
 * value and a type-matching property. InitData fills a three-column grid: the Revit name, the
 * mapped LBIM name and an export checkbox. The rows come from a fixed table of 28 entries,
 * followed by entries read from an XML file. Ok_Click captures the checked rows and the detail
 * text and raises an export flag, and FormClosing turns that flag into the DialogResult. Callers
 * read the getters after the dialog returns OK, because the map and the detail level are filled
 * only by Ok_Click.
 */
#region 引用命名空间
using System;
using System.Windows.Forms;
using LBIM.Data.PDS4;
using LBIM.NetProxyServer;
using System.Xml;
using System.IO;
using System.Collections.Generic;
#endregion

namespace WeltaDor
{
    public class ShowExportNDGForm : Form
    {
        #region Member

        /// <summary>
        /// Only Ok_Click sets this. FormClosing reads it, so closing by Cancel or the title bar
        /// leaves it false and yields Cancel.
        /// </summary>
        private bool m_bExport;
        /// <summary>
        /// Holds the GeometryDL text captured by Ok_Click and stays null until Ok is clicked.
        /// </summary>
        private string m_GeometryDL;
        /// <summary>
        /// Maps a grid row index to that row's Revit column text, for checked rows only.
        /// </summary>
        private Dictionary<int, string> m_MapSelType;

        #endregion

        #region 控件

        private System.ComponentModel.IContainer components = null;
        private TabControl TabControl;
        private TabPage tabPage1;
        private GroupBox groupBox3;
        private Label label11;
        private TextBox CompTypeArc;
        private Label label13;
        private Label label10;
        private Label label2;
        private GroupBox ComponentList;
        private CheckBox GraphOptimizeArc;
        private Button btnUnselAll;
        private DataGridView ExportGrid;
        private DataGridViewTextBoxColumn Revit构件;
        private DataGridViewTextBoxColumn 鲁班LBIM构件;
        private DataGridViewCheckBoxColumn 导出;
        private Button btnSelAll;
        private TextBox GeometryDL;
        private Button Cancel;
        private Button Ok;

        #endregion

        #region 构造函数

        /// <summary>
        /// ShowExportNDGForm的构造函数
        /// </summary>
        public ShowExportNDGForm()
        {
            // InitializeComponent must run first because InitData writes into the grid and text
            // boxes it creates.
            InitializeComponent();
            InitData();
            m_MapSelType = new Dictionary<int, string>();
        }

        #endregion
        
        #region 公共成员函数

        /// <summary>
        /// 获取已选构件类型
        /// </summary>
        /// <returns>构件类型节点</returns>
        public Dictionary<int, string> GetSelectedMap()
        {
            // Returns the dictionary the form keeps, which is empty unless Ok was clicked.
            return m_MapSelType;
        }

        /// <summary>
        /// 获取用户选择的几何详细度的值
        /// </summary>
        /// <returns>几何详细度</returns>
        public string GetGeometryDetailLevel()
        {
            return m_GeometryDL;
        }

        /// <summary>
        /// 获取优化图形选项的值
        /// </summary>
        /// <returns>是否优化图形</returns>
        public bool GetGraphOptimizeState()
        {
            // Reads the checkbox directly rather than a value captured at Ok time, so it reflects
            // the state at the moment of the call.
            return GraphOptimizeArc.Checked;
        }

        /// <summary>
        /// 获取构件类型的值
        /// </summary>
        /// <returns>构件类型</returns>
        public string GetCompTypeArc()
        {
            return CompTypeArc.Text;
        }

        #endregion

        #region 事件响应函数

        /// <summary>
        /// 当用户点击全选按钮时做相应操作
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void btnSelAll_Click(object sender, EventArgs e)
        {
            int iRowCount = ExportGrid.Rows.Count;
            for (int i = 0; i < iRowCount; i++)
            {
                // Column 2 is the export checkbox. Each assignment raises CellValueChanged, which
                // re-evaluates whether Ok is enabled.
                ExportGrid.Rows[i].Cells[2].Value = true;
            }
        }

        /// <summary>
        /// 当用户点击全不选按钮时做相应操作
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void btnUnselAll_Click(object sender, EventArgs e)
        {
            int iRowCount = ExportGrid.Rows.Count;
            for (int i = 0; i < iRowCount; i++)
            {
                // Once every row is false, ExportGrid_CellValueChanged disables the Ok button.
                ExportGrid.Rows[i].Cells[2].Value = false;
            }
        }

        /// <summary>
        /// 当用户点击确定按钮时做相应操作
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void Ok_Click(object sender, EventArgs e)
        {
            int iRowCount = ExportGrid.Rows.Count;
            // Clearing first stops Dictionary.Add from throwing on a row index added by an earlier
            // click.
            m_MapSelType.Clear();
            for (int i = 0; i < iRowCount; i++)
            {
                DataGridViewRow row = ExportGrid.Rows[i];
                // The cast relies on every export cell holding a bool, which InitData sets for
                // each row it adds.
                if ((bool)row.Cells[2].Value)
                {
                    // The key is the row position. For example, if only the third row is checked
                    // the map is {2: "幕墙系统"}.
                    m_MapSelType.Add(i, row.Cells[0].Value.ToString());
                }
            }
            m_GeometryDL = GeometryDL.Text;
            m_bExport = true;
        }

        /// <summary>
        /// 当用户点击取消按钮时做相应操作
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void Cancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, which picks Cancel because m_bExport is still false.
            Close();
        }

        /// <summary>
        /// 当Value改变时做相应操作
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void ExportGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // EndEdit commits any pending edit before the scan. Ok ends enabled if any row is
            // checked and disabled if none is.
            ExportGrid.EndEdit();
            int iRowCount = ExportGrid.Rows.Count;
            for (int i = 0; i < iRowCount; i++)
            {
                DataGridViewRow row = ExportGrid.Rows[i];
                // While InitData adds rows, this event fires before the row's checkbox cell is
                // set. Returning early leaves Ok unchanged during that fill.
                if (null == row.Cells[2].Value)
                {
                    return;
                }
                if ((bool)row.Cells[2].Value)
                {
                    Ok.Enabled = true;
                    return;
                }
            }
            Ok.Enabled = false;
        }

        /// <summary>
        /// 当CurrentCell改变时做相应更新
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void ExportGrid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A checkbox edit normally commits only when the cell loses focus. Committing on the
            // dirty state makes CellValueChanged fire on the click itself.
            if (ExportGrid.CurrentCell.ColumnIndex == 2)
            {
                ExportGrid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// 当TextBox中的文本改变时做相应更新
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">事件</param>
        private void GeometryDL_TextChanged(object sender, EventArgs e)
        {
            string strVal = GeometryDL.Text;
            double dInputValue = 0;
            // Clamps the value to 0..1. For example, "1.5" becomes "1", "-2" becomes "0", and
            // "abc" or an empty box becomes "0.5". Setting Text re-enters this handler, but the
            // new text is in range, so it stops there. SelectAll lets the next keystroke replace
            // the corrected value.
            if (double.TryParse(strVal, out dInputValue))
            {
                if (dInputValue < 0)
                {
                    GeometryDL.Text = "0";
                    GeometryDL.SelectAll();
                }
                else if (dInputValue > 1)
                {
                    GeometryDL.Text = "1";
                    GeometryDL.SelectAll();
                }
            }
            else
            {
                GeometryDL.Text = "0.5";
                GeometryDL.SelectAll();
            }
        }

        /// <summary>
        /// 当窗口关闭时做相应更新
        /// </summary>
        /// <param name="sender">事件的触发者</param>
        /// <param name="e">FormClosingEventArgs</param>
        private void ShowExportNDGForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The Ok button's DialogResult property closes the form after Ok_Click runs. This
            // handler then sets the final result from the flag.
            if (m_bExport)
            {
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                this.DialogResult = DialogResult.Cancel;
            }
        }

        #endregion

        #region 私有成员函数

        /// <summary>
        /// 初始化加载界面数据
        /// </summary>
        private void InitData()
        {
            // The table holds 28 triples of Revit name, LBIM name and default flag, 84 strings in
            // all. The count must equal the array length divided by 3.
            int iCategoryCount = 28;
            string[] strCategoryInfoList = new string[]
            { "墙/墙洞", "砼外墙/砖外墙/墙洞", "1", "幕墙", "几何构件", "1",
                "幕墙系统", "几何构件", "1", "柱", "砼柱/砖柱", "1", 
                "梁", "框架梁", "1", "楼板/板洞", "现浇板/板洞", "1", 
                "基础楼板/板洞", "满堂基础/井坑", "1", "独立基础", "柱状独立基", "1", 
                "条形基础", "条形基础", "1", "屋顶", "现浇板", "1", 
                "门", "门", "1", "窗", "窗", "1", 
                "轴网", "轴网", "1", "楼梯", "几何构件", "1", 
                "扶手", "几何构件", "1", "坡道", "几何构件", "1", 
                "檐沟", "几何构件", "1", "封檐带", "几何构件", "1", 
                "楼板边缘", "几何构件", "1", "屋檐底板", "几何构件", "1", 
                "家具", "几何构件", "1", "天花板", "几何构件", "1", 
                "专业设备", "几何构件", "1", "植物", "几何构件", "1", 
                "场地", "几何构件", "1", "环境", "几何构件", "1", 
                "体量", "几何构件", "1", "常规模型", "几何构件", "1" };

            for (int i = 0; i < iCategoryCount; i++)
            {
                int iRowIndex = ExportGrid.Rows.Add();
                DataGridViewRow row = ExportGrid.Rows[iRowIndex];
                // For row i the triple starts at i * 3. For example, row 1 reads entries 3, 4 and
                // 5: "幕墙", "几何构件", "1".
                row.Cells[0].Value = strCategoryInfoList[i * 3];
                row.Cells[1].Value = strCategoryInfoList[i * 3 + 1];
                // The flag "1" checks the export box by default, and any other value leaves it
                // unchecked.
                if (strCategoryInfoList[i * 3 + 2] == "1")
                {
                    row.Cells[2].Value = true;
                }
                else
                {
                    row.Cells[2].Value = false;
                }
            }
            // XML rows are appended after the fixed rows. If the file is missing, the
            // FileNotFoundException is swallowed and only the fixed rows remain.
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.IgnoreComments = true;
                string dllPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // The file is looked for in the parent of the folder holding the executing
                // assembly.
                dllPath = Path.Combine(Path.GetDirectoryName(dllPath), "..");
                XmlReader reader = System.Xml.XmlReader.Create(Path.Combine(dllPath, "RevitComponent.xml"), settings);
                xmldoc.Load(reader);
                // Expects a root element ComponentList whose child elements carry a Type
                // attribute. Each grandchild element becomes one grid row.
                XmlNode xn1 = xmldoc.SelectSingleNode("ComponentList");
                XmlNodeList xn2 = xn1.ChildNodes;
                foreach (XmlNode xn3 in xn2)
                {
                    XmlElement xe1 = (XmlElement)xn3;
                    foreach (XmlNode xn4 in xe1.ChildNodes)
                    {
                        // Only children whose Type is "土建" add rows. The test is repeated for
                        // every grandchild, so other groups are skipped entry by entry.
                        if ("土建" == xe1.GetAttribute("Type").ToString())
                        {
                            DataGridViewRow row;
                            int iRowIndex = ExportGrid.Rows.Add();
                            row = ExportGrid.Rows[iRowIndex];
                            XmlElement xe2 = (XmlElement)xn4;
                            row.Cells[0].Value = xe2.GetAttribute("RevitCPName");
                            row.Cells[1].Value = xe2.GetAttribute("LBimCPName");
                            // A RevitDefShowFlag of 1 checks the export box, and any other number
                            // leaves it unchecked.
                            int valueDefShow = Convert.ToInt32(xe2.GetAttribute("RevitDefShowFlag"));
                            if (1 == valueDefShow)
                            {
                                row.Cells[2].Value = true;
                            }
                            else
                            {
                                row.Cells[2].Value = false;
                            }
                        }
                    }
                }
                reader.Close();
            }
            catch (FileNotFoundException)
            {

            }

            // 初始化几何精细度默认值
            GeometryDL.Text = "0.5";

            // GetCompTypeArc returns this default unless the user edits the box.
            CompTypeArc.Text = "构件类型";
        }

        #endregion

        #region 窗体设计器生成的代码

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            // components is null in this form because InitializeComponent never creates it, so
            // only the base disposal does work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化界面控件
        /// </summary>
        private void InitializeComponent()
        {
            this.TabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.CompTypeArc = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ComponentList = new System.Windows.Forms.GroupBox();
            this.GraphOptimizeArc = new System.Windows.Forms.CheckBox();
            this.btnUnselAll = new System.Windows.Forms.Button();
            this.ExportGrid = new System.Windows.Forms.DataGridView();
            this.Revit构件 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.鲁班LBIM构件 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.导出 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.GeometryDL = new System.Windows.Forms.TextBox();
            this.Cancel = new System.Windows.Forms.Button();
            this.Ok = new System.Windows.Forms.Button();
            this.TabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.ComponentList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.AccessibleName = "";
            this.TabControl.Controls.Add(this.tabPage1);
            this.TabControl.Location = new System.Drawing.Point(5, 3);
            this.TabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(693, 599);
            this.TabControl.TabIndex = 7;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.ComponentList);
            this.tabPage1.Controls.Add(this.GeometryDL);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(685, 569);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "土建";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.CompTypeArc);
            this.groupBox3.Location = new System.Drawing.Point(461, 191);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox3.Size = new System.Drawing.Size(212, 115);
            this.groupBox3.TabIndex = 23;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "类型匹配";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 55);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(56, 17);
            this.label11.TabIndex = 10;
            this.label11.Text = "构件类型";
            // 
            // CompTypeArc
            // 
            this.CompTypeArc.Location = new System.Drawing.Point(80, 51);
            this.CompTypeArc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CompTypeArc.Name = "CompTypeArc";
            this.CompTypeArc.Size = new System.Drawing.Size(116, 23);
            this.CompTypeArc.TabIndex = 9;
            // 
            // label13
            // 
            this.label13.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label13.Location = new System.Drawing.Point(459, 324);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(220, 114);
            this.label13.TabIndex = 22;
            this.label13.Text = "说明：Revit导出的构件会根据用户所选的构件属性去匹配构件类型，如果没有输入属性或不存在此条属性则会根据默认规则匹配。";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(458, 73);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(222, 79);
            this.label10.TabIndex = 20;
            this.label10.Text = "说明：从Revit导出的几何会根据用户所选的几何精度范围来调整几何图形的精细度。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(458, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "几何精细度(0-1)";
            // 
            // ComponentList
            // 
            this.ComponentList.Controls.Add(this.GraphOptimizeArc);
            this.ComponentList.Controls.Add(this.btnUnselAll);
            this.ComponentList.Controls.Add(this.ExportGrid);
            this.ComponentList.Controls.Add(this.btnSelAll);
            this.ComponentList.Location = new System.Drawing.Point(7, 10);
            this.ComponentList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentList.Name = "ComponentList";
            this.ComponentList.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentList.Size = new System.Drawing.Size(445, 547);
            this.ComponentList.TabIndex = 4;
            this.ComponentList.TabStop = false;
            this.ComponentList.Text = "构件列表";
            // 
            // GraphOptimizeArc
            // 
            this.GraphOptimizeArc.AutoSize = true;
            this.GraphOptimizeArc.Checked = true;
            this.GraphOptimizeArc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GraphOptimizeArc.Location = new System.Drawing.Point(7, 515);
            this.GraphOptimizeArc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GraphOptimizeArc.Name = "GraphOptimizeArc";
            this.GraphOptimizeArc.Size = new System.Drawing.Size(99, 21);
            this.GraphOptimizeArc.TabIndex = 5;
            this.GraphOptimizeArc.Text = "几何图形优化";
            this.GraphOptimizeArc.UseVisualStyleBackColor = true;
            // 
            // btnUnselAll
            // 
            this.btnUnselAll.Location = new System.Drawing.Point(351, 511);
            this.btnUnselAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUnselAll.Name = "btnUnselAll";
            this.btnUnselAll.Size = new System.Drawing.Size(86, 30);
            this.btnUnselAll.TabIndex = 4;
            this.btnUnselAll.Text = "全不选";
            this.btnUnselAll.UseVisualStyleBackColor = true;
            this.btnUnselAll.Click += new System.EventHandler(this.btnUnselAll_Click);
            // 
            // ExportGrid
            // 
            this.ExportGrid.AllowUserToAddRows = false;
            this.ExportGrid.AllowUserToDeleteRows = false;
            this.ExportGrid.AllowUserToResizeColumns = false;
            this.ExportGrid.AllowUserToResizeRows = false;
            this.ExportGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.ExportGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ExportGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Revit构件,
            this.鲁班LBIM构件,
            this.导出});
            this.ExportGrid.Location = new System.Drawing.Point(7, 28);
            this.ExportGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ExportGrid.MultiSelect = false;
            this.ExportGrid.Name = "ExportGrid";
            this.ExportGrid.RowHeadersVisible = false;
            this.ExportGrid.RowTemplate.Height = 23;
            this.ExportGrid.Size = new System.Drawing.Size(432, 479);
            this.ExportGrid.TabIndex = 0;
            this.ExportGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExportGrid_CellValueChanged);
            this.ExportGrid.CurrentCellDirtyStateChanged += new System.EventHandler(this.ExportGrid_CurrentCellDirtyStateChanged);
            // 
            // Revit构件
            // 
            this.Revit构件.HeaderText = "Revit构件";
            this.Revit构件.Name = "Revit构件";
            this.Revit构件.ReadOnly = true;
            this.Revit构件.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Revit构件.Width = 135;
            // 
            // 鲁班LBIM构件
            // 
            this.鲁班LBIM构件.HeaderText = "鲁班LBIM构件";
            this.鲁班LBIM构件.Name = "鲁班LBIM构件";
            this.鲁班LBIM构件.ReadOnly = true;
            this.鲁班LBIM构件.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.鲁班LBIM构件.Width = 220;
            // 
            // 导出
            // 
            this.导出.HeaderText = "导出";
            this.导出.Name = "导出";
            this.导出.Width = 50;
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point(240, 511);
            this.btnSelAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(86, 30);
            this.btnSelAll.TabIndex = 3;
            this.btnSelAll.Text = "全选";
            this.btnSelAll.UseVisualStyleBackColor = true;
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // GeometryDL
            // 
            this.GeometryDL.Location = new System.Drawing.Point(572, 35);
            this.GeometryDL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GeometryDL.Name = "GeometryDL";
            this.GeometryDL.Size = new System.Drawing.Size(101, 23);
            this.GeometryDL.TabIndex = 7;
            this.GeometryDL.TextChanged += new System.EventHandler(this.GeometryDL_TextChanged);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(586, 606);
            this.Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(87, 33);
            this.Cancel.TabIndex = 9;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
            // 
            // Ok
            // 
            this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Ok.Location = new System.Drawing.Point(465, 606);
            this.Ok.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(87, 33);
            this.Ok.TabIndex = 8;
            this.Ok.Text = "导出";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // ShowExportNDGForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 644);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Controls.Add(this.TabControl);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowExportNDGForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出节点设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ShowExportNDGForm_FormClosing);
            this.TabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ComponentList.ResumeLayout(false);
            this.ComponentList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportGrid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
