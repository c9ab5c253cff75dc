namespace WeltaDor
{
    partial class ExportUI
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.components = new System.ComponentModel.Container();
            this.Ok = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.上一步 = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.ComponentMEPList = new System.Windows.Forms.GroupBox();
            this.GraphOptimizeMep = new System.Windows.Forms.CheckBox();
            this.btnUnselMEPAll = new System.Windows.Forms.Button();
            this.ExportGridMEP = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.btnSelMEPAll = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.SystemNumber3 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.SystemNumber2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.SystemNumber1 = new System.Windows.Forms.TextBox();
            this.GraphlibDL = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CompTypeMep = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.CompDomainMep = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.label22 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxBH = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.textBoxQH = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ComponentList = new System.Windows.Forms.GroupBox();
            this.comboBoxLBCate = new System.Windows.Forms.ComboBox();
            this.treeListViewTJCP = new System.Windows.Forms.TreeListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.GraphOptimizeArc = new System.Windows.Forms.CheckBox();
            this.btnUnselAll = new System.Windows.Forms.Button();
            this.btnSelAll = new System.Windows.Forms.Button();
            this.GeometryDL = new System.Windows.Forms.TextBox();
            this.buttonMappingRelation = new System.Windows.Forms.Button();
            this.tabPage2.SuspendLayout();
            this.ComponentMEPList.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportGridMEP)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.TabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.ComponentList.SuspendLayout();
            this.SuspendLayout();
            // 
            // Ok
            // 
            this.Ok.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Ok.Location = new System.Drawing.Point(752, 580);
            this.Ok.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(75, 25);
            this.Ok.TabIndex = 1;
            this.Ok.Text = "导出";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // Cancel
            // 
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point(860, 580);
            this.Cancel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Cancel.Name = "Cancel";
            this.Cancel.Size = new System.Drawing.Size(75, 25);
            this.Cancel.TabIndex = 2;
            this.Cancel.Text = "取消";
            this.Cancel.UseVisualStyleBackColor = true;
            this.Cancel.Click += new System.EventHandler(this.OnCancelClick);
            // 
            // 上一步
            // 
            this.上一步.Location = new System.Drawing.Point(644, 580);
            this.上一步.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.上一步.Name = "上一步";
            this.上一步.Size = new System.Drawing.Size(75, 25);
            this.上一步.TabIndex = 5;
            this.上一步.Text = "上一步";
            this.上一步.UseVisualStyleBackColor = true;
            this.上一步.Click += new System.EventHandler(this.On_BackStep);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.ComponentMEPList);
            this.tabPage2.Controls.Add(this.groupBox2);
            this.tabPage2.Controls.Add(this.GraphlibDL);
            this.tabPage2.Controls.Add(this.groupBox1);
            this.tabPage2.Controls.Add(this.label1);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage2.Size = new System.Drawing.Size(921, 529);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "安装";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.Location = new System.Drawing.Point(721, 57);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(201, 55);
            this.label9.TabIndex = 19;
            this.label9.Text = "说明：从Revit导出的图库会根据用户所选的图库精度范围来调整图库图形的精细度。";
            // 
            // label8
            // 
            this.label8.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label8.Location = new System.Drawing.Point(723, 408);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(187, 96);
            this.label8.TabIndex = 19;
            this.label8.Text = "说明：Revit导出的构件会根据用户所选属性去匹配构件专业类型和系统编号，如果没有输入属性或不存在此条属性则会根据默认规则匹配。";
            // 
            // ComponentMEPList
            // 
            this.ComponentMEPList.Controls.Add(this.GraphOptimizeMep);
            this.ComponentMEPList.Controls.Add(this.btnUnselMEPAll);
            this.ComponentMEPList.Controls.Add(this.ExportGridMEP);
            this.ComponentMEPList.Controls.Add(this.btnSelMEPAll);
            this.ComponentMEPList.Location = new System.Drawing.Point(6, 6);
            this.ComponentMEPList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentMEPList.Name = "ComponentMEPList";
            this.ComponentMEPList.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentMEPList.Size = new System.Drawing.Size(709, 519);
            this.ComponentMEPList.TabIndex = 5;
            this.ComponentMEPList.TabStop = false;
            this.ComponentMEPList.Text = "构件列表";
            // 
            // GraphOptimizeMep
            // 
            this.GraphOptimizeMep.AutoSize = true;
            this.GraphOptimizeMep.Checked = true;
            this.GraphOptimizeMep.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GraphOptimizeMep.Location = new System.Drawing.Point(7, 490);
            this.GraphOptimizeMep.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GraphOptimizeMep.Name = "GraphOptimizeMep";
            this.GraphOptimizeMep.Size = new System.Drawing.Size(99, 21);
            this.GraphOptimizeMep.TabIndex = 5;
            this.GraphOptimizeMep.Text = "几何图形优化";
            this.GraphOptimizeMep.UseVisualStyleBackColor = true;
            this.GraphOptimizeMep.CheckedChanged += new System.EventHandler(this.GraphOptimizeMep_CheckedChanged);
            // 
            // btnUnselMEPAll
            // 
            this.btnUnselMEPAll.Location = new System.Drawing.Point(628, 485);
            this.btnUnselMEPAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUnselMEPAll.Name = "btnUnselMEPAll";
            this.btnUnselMEPAll.Size = new System.Drawing.Size(75, 25);
            this.btnUnselMEPAll.TabIndex = 4;
            this.btnUnselMEPAll.Text = "全不选";
            this.btnUnselMEPAll.UseVisualStyleBackColor = true;
            this.btnUnselMEPAll.Click += new System.EventHandler(this.btnUnselMEPAll_Click);
            // 
            // ExportGridMEP
            // 
            this.ExportGridMEP.AllowUserToAddRows = false;
            this.ExportGridMEP.AllowUserToDeleteRows = false;
            this.ExportGridMEP.AllowUserToResizeColumns = false;
            this.ExportGridMEP.AllowUserToResizeRows = false;
            this.ExportGridMEP.BackgroundColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ExportGridMEP.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.ExportGridMEP.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewCheckBoxColumn1});
            this.ExportGridMEP.Location = new System.Drawing.Point(7, 23);
            this.ExportGridMEP.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ExportGridMEP.MultiSelect = false;
            this.ExportGridMEP.Name = "ExportGridMEP";
            this.ExportGridMEP.RowHeadersVisible = false;
            this.ExportGridMEP.RowTemplate.Height = 23;
            this.ExportGridMEP.Size = new System.Drawing.Size(696, 454);
            this.ExportGridMEP.TabIndex = 0;
            this.ExportGridMEP.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.ExportGridMEP_CellValueChanged);
            this.ExportGridMEP.CurrentCellDirtyStateChanged += new System.EventHandler(this.ExportGridMEP_CurrentCellDirtyStateChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Revit构件";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 135;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "鲁班LBIM构件";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 220;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.HeaderText = "导出";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Width = 50;
            // 
            // btnSelMEPAll
            // 
            this.btnSelMEPAll.Location = new System.Drawing.Point(547, 485);
            this.btnSelMEPAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelMEPAll.Name = "btnSelMEPAll";
            this.btnSelMEPAll.Size = new System.Drawing.Size(75, 25);
            this.btnSelMEPAll.TabIndex = 3;
            this.btnSelMEPAll.Text = "全选";
            this.btnSelMEPAll.UseVisualStyleBackColor = true;
            this.btnSelMEPAll.Click += new System.EventHandler(this.btnSelMEPAll_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.SystemNumber3);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.SystemNumber2);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.SystemNumber1);
            this.groupBox2.Location = new System.Drawing.Point(716, 241);
            this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox2.Size = new System.Drawing.Size(199, 163);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "系统编号匹配";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(7, 120);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 17);
            this.label7.TabIndex = 16;
            this.label7.Text = "三级系统编号";
            // 
            // SystemNumber3
            // 
            this.SystemNumber3.Location = new System.Drawing.Point(87, 118);
            this.SystemNumber3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.SystemNumber3.Name = "SystemNumber3";
            this.SystemNumber3.Size = new System.Drawing.Size(101, 23);
            this.SystemNumber3.TabIndex = 15;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 17);
            this.label6.TabIndex = 14;
            this.label6.Text = "二级系统编号";
            // 
            // SystemNumber2
            // 
            this.SystemNumber2.Location = new System.Drawing.Point(87, 78);
            this.SystemNumber2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.SystemNumber2.Name = "SystemNumber2";
            this.SystemNumber2.Size = new System.Drawing.Size(101, 23);
            this.SystemNumber2.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 17);
            this.label5.TabIndex = 12;
            this.label5.Text = "一级系统编号";
            // 
            // SystemNumber1
            // 
            this.SystemNumber1.Location = new System.Drawing.Point(87, 38);
            this.SystemNumber1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.SystemNumber1.Name = "SystemNumber1";
            this.SystemNumber1.Size = new System.Drawing.Size(101, 23);
            this.SystemNumber1.TabIndex = 11;
            // 
            // GraphlibDL
            // 
            this.GraphlibDL.Location = new System.Drawing.Point(823, 26);
            this.GraphlibDL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GraphlibDL.Name = "GraphlibDL";
            this.GraphlibDL.Size = new System.Drawing.Size(87, 23);
            this.GraphlibDL.TabIndex = 5;
            this.GraphlibDL.TextChanged += new System.EventHandler(this.GraphlibDL_TextChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.CompTypeMep);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.CompDomainMep);
            this.groupBox1.Location = new System.Drawing.Point(716, 116);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.groupBox1.Size = new System.Drawing.Size(199, 117);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "专业类型匹配";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 71);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 17);
            this.label4.TabIndex = 10;
            this.label4.Text = "构件类型";
            // 
            // CompTypeMep
            // 
            this.CompTypeMep.Location = new System.Drawing.Point(74, 69);
            this.CompTypeMep.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CompTypeMep.Name = "CompTypeMep";
            this.CompTypeMep.Size = new System.Drawing.Size(100, 23);
            this.CompTypeMep.TabIndex = 9;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "构件专业";
            // 
            // CompDomainMep
            // 
            this.CompDomainMep.Location = new System.Drawing.Point(74, 32);
            this.CompDomainMep.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.CompDomainMep.Name = "CompDomainMep";
            this.CompDomainMep.Size = new System.Drawing.Size(100, 23);
            this.CompDomainMep.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(721, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 17);
            this.label1.TabIndex = 6;
            this.label1.Text = "图库精细度(0-1)";
            // 
            // TabControl
            // 
            this.TabControl.AccessibleName = "";
            this.TabControl.Controls.Add(this.tabPage1);
            this.TabControl.Controls.Add(this.tabPage2);
            this.TabControl.Location = new System.Drawing.Point(12, 13);
            this.TabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabControl.Name = "TabControl";
            this.TabControl.SelectedIndex = 0;
            this.TabControl.Size = new System.Drawing.Size(929, 559);
            this.TabControl.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label22);
            this.tabPage1.Controls.Add(this.label19);
            this.tabPage1.Controls.Add(this.label20);
            this.tabPage1.Controls.Add(this.textBoxBH);
            this.tabPage1.Controls.Add(this.label21);
            this.tabPage1.Controls.Add(this.label18);
            this.tabPage1.Controls.Add(this.label17);
            this.tabPage1.Controls.Add(this.textBoxQH);
            this.tabPage1.Controls.Add(this.label16);
            this.tabPage1.Controls.Add(this.label15);
            this.tabPage1.Controls.Add(this.label14);
            this.tabPage1.Controls.Add(this.label13);
            this.tabPage1.Controls.Add(this.label12);
            this.tabPage1.Controls.Add(this.label11);
            this.tabPage1.Controls.Add(this.label10);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.ComponentList);
            this.tabPage1.Controls.Add(this.GeometryDL);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabPage1.Size = new System.Drawing.Size(921, 529);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "土建";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // label22
            // 
            this.label22.Location = new System.Drawing.Point(722, 423);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(190, 54);
            this.label22.TabIndex = 34;
            this.label22.Text = "7、构件转化关键字详见构件映射规则说明。";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(722, 398);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(121, 17);
            this.label19.TabIndex = 33;
            this.label19.Text = "为楼地面/天棚装饰。";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(836, 383);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(78, 17);
            this.label20.TabIndex = 32;
            this.label20.Text = "mm时，转化";
            // 
            // textBoxBH
            // 
            this.textBoxBH.Location = new System.Drawing.Point(780, 375);
            this.textBoxBH.Name = "textBoxBH";
            this.textBoxBH.Size = new System.Drawing.Size(52, 23);
            this.textBoxBH.TabIndex = 31;
            this.textBoxBH.Text = "50";
            this.textBoxBH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxBH_KeyPress);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(722, 378);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(60, 17);
            this.label21.TabIndex = 30;
            this.label21.Text = "6、板厚<";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(722, 351);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(80, 17);
            this.label18.TabIndex = 29;
            this.label18.Text = "为墙面装饰。";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(836, 331);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(78, 17);
            this.label17.TabIndex = 28;
            this.label17.Text = "mm时，转化";
            // 
            // textBoxQH
            // 
            this.textBoxQH.Location = new System.Drawing.Point(780, 328);
            this.textBoxQH.Name = "textBoxQH";
            this.textBoxQH.Size = new System.Drawing.Size(52, 23);
            this.textBoxQH.TabIndex = 27;
            this.textBoxQH.Text = "100";
            this.textBoxQH.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxQH_KeyPress);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(722, 331);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(60, 17);
            this.label16.TabIndex = 26;
            this.label16.Text = "5、墙厚<";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label15.Location = new System.Drawing.Point(722, 115);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(68, 17);
            this.label15.TabIndex = 25;
            this.label15.Text = "对应说明：";
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(722, 273);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(190, 54);
            this.label14.TabIndex = 24;
            this.label14.Text = "4、墙、板只转化结构部分厚度，面层根据其名称转化为对应的装饰构件。";
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(722, 232);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(190, 37);
            this.label13.TabIndex = 23;
            this.label13.Text = "3、构件小类及混凝土等级支持下拉选择。";
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(722, 177);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(190, 51);
            this.label12.TabIndex = 22;
            this.label12.Text = "2、根据revit族类型参数名称关键字及材质匹配对应鲁班土建中的构件小类。";
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(722, 135);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(190, 37);
            this.label11.TabIndex = 21;
            this.label11.Text = "1、根据Revit族类别匹配对应鲁班土建中的构件大类。\r\n";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label10.Location = new System.Drawing.Point(722, 57);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(190, 59);
            this.label10.TabIndex = 20;
            this.label10.Text = "说明：从Revit导出的几何会根据用户所选的几何精度范围来调整几何图形的精细度。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(722, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(95, 17);
            this.label2.TabIndex = 8;
            this.label2.Text = "几何精细度(0-1)";
            // 
            // ComponentList
            // 
            this.ComponentList.Controls.Add(this.comboBoxLBCate);
            this.ComponentList.Controls.Add(this.treeListViewTJCP);
            this.ComponentList.Controls.Add(this.GraphOptimizeArc);
            this.ComponentList.Controls.Add(this.btnUnselAll);
            this.ComponentList.Controls.Add(this.btnSelAll);
            this.ComponentList.Location = new System.Drawing.Point(6, 6);
            this.ComponentList.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentList.Name = "ComponentList";
            this.ComponentList.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ComponentList.Size = new System.Drawing.Size(710, 519);
            this.ComponentList.TabIndex = 4;
            this.ComponentList.TabStop = false;
            this.ComponentList.Text = "构件列表";
            // 
            // comboBoxLBCate
            // 
            this.comboBoxLBCate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLBCate.FormattingEnabled = true;
            this.comboBoxLBCate.Location = new System.Drawing.Point(443, 485);
            this.comboBoxLBCate.Name = "comboBoxLBCate";
            this.comboBoxLBCate.Size = new System.Drawing.Size(82, 25);
            this.comboBoxLBCate.TabIndex = 7;
            this.comboBoxLBCate.SelectedIndexChanged += new System.EventHandler(this.comboBoxLBCate_SelectedIndexChanged);
            this.comboBoxLBCate.SelectedValueChanged += new System.EventHandler(this.comboBoxLBCate_SelectedValueChanged);
            this.comboBoxLBCate.LostFocus += new System.EventHandler(this.ComboBoxLBCate_LostFocus);
            // 
            // treeListViewTJCP
            // 
            this.treeListViewTJCP.CheckBoxes = System.Windows.Forms.CheckBoxesTypes.Recursive;
            this.treeListViewTJCP.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListViewTJCP.Comparer = treeListViewItemCollectionComparer1;
            this.treeListViewTJCP.GridLines = true;
            this.treeListViewTJCP.LargeImageList = this.imageList1;
            this.treeListViewTJCP.Location = new System.Drawing.Point(9, 22);
            this.treeListViewTJCP.Name = "treeListViewTJCP";
            this.treeListViewTJCP.PlusMinusLineColor = System.Drawing.Color.Maroon;
            this.treeListViewTJCP.Size = new System.Drawing.Size(695, 454);
            this.treeListViewTJCP.SmallImageList = this.imageList1;
            this.treeListViewTJCP.TabIndex = 6;
            this.treeListViewTJCP.UseCompatibleStateImageBehavior = false;
            this.treeListViewTJCP.BeginDrag += new System.Windows.Forms.TreeListViewBeginDragEventHandler(this.treeListViewTJCP_BeginDrag);
            this.treeListViewTJCP.BeginScroll += new System.Windows.Forms.TreeListViewBeginScrollEventHandler(this.treeListViewTJCP_BeginScroll);
            this.treeListViewTJCP.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListViewTJCP_MouseClick);
            this.treeListViewTJCP.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.treeListViewTJCP_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Revit族名称";
            this.columnHeader1.Width = 230;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Revit构件材质";
            this.columnHeader2.Width = 120;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "构件大类";
            this.columnHeader3.Width = 90;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "构件小类";
            this.columnHeader4.Width = 90;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "混凝土等级";
            this.columnHeader5.Width = 90;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // GraphOptimizeArc
            // 
            this.GraphOptimizeArc.AutoSize = true;
            this.GraphOptimizeArc.Checked = true;
            this.GraphOptimizeArc.CheckState = System.Windows.Forms.CheckState.Checked;
            this.GraphOptimizeArc.Location = new System.Drawing.Point(7, 490);
            this.GraphOptimizeArc.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GraphOptimizeArc.Name = "GraphOptimizeArc";
            this.GraphOptimizeArc.Size = new System.Drawing.Size(99, 21);
            this.GraphOptimizeArc.TabIndex = 5;
            this.GraphOptimizeArc.Text = "几何图形优化";
            this.GraphOptimizeArc.UseVisualStyleBackColor = true;
            this.GraphOptimizeArc.CheckedChanged += new System.EventHandler(this.GraphOptimizeArc_CheckedChanged);
            // 
            // btnUnselAll
            // 
            this.btnUnselAll.Location = new System.Drawing.Point(628, 485);
            this.btnUnselAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnUnselAll.Name = "btnUnselAll";
            this.btnUnselAll.Size = new System.Drawing.Size(75, 25);
            this.btnUnselAll.TabIndex = 4;
            this.btnUnselAll.Text = "全不选";
            this.btnUnselAll.UseVisualStyleBackColor = true;
            this.btnUnselAll.Click += new System.EventHandler(this.btnUnselAll_Click);
            // 
            // btnSelAll
            // 
            this.btnSelAll.Location = new System.Drawing.Point(547, 485);
            this.btnSelAll.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnSelAll.Name = "btnSelAll";
            this.btnSelAll.Size = new System.Drawing.Size(75, 25);
            this.btnSelAll.TabIndex = 3;
            this.btnSelAll.Text = "全选";
            this.btnSelAll.UseVisualStyleBackColor = true;
            this.btnSelAll.Click += new System.EventHandler(this.btnSelAll_Click);
            // 
            // GeometryDL
            // 
            this.GeometryDL.Location = new System.Drawing.Point(824, 26);
            this.GeometryDL.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GeometryDL.Name = "GeometryDL";
            this.GeometryDL.Size = new System.Drawing.Size(87, 23);
            this.GeometryDL.TabIndex = 7;
            this.GeometryDL.TextChanged += new System.EventHandler(this.GeometryDL_TextChanged);
            // 
            // buttonMappingRelation
            // 
            this.buttonMappingRelation.Location = new System.Drawing.Point(12, 580);
            this.buttonMappingRelation.Name = "buttonMappingRelation";
            this.buttonMappingRelation.Size = new System.Drawing.Size(116, 25);
            this.buttonMappingRelation.TabIndex = 7;
            this.buttonMappingRelation.Text = "构件映射规则说明";
            this.buttonMappingRelation.UseVisualStyleBackColor = true;
            this.buttonMappingRelation.Click += new System.EventHandler(this.buttonMappingRelation_Click);
            // 
            // ExportUI
            // 
            this.AcceptButton = this.Ok;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Cancel;
            this.ClientSize = new System.Drawing.Size(944, 611);
            this.Controls.Add(this.buttonMappingRelation);
            this.Controls.Add(this.TabControl);
            this.Controls.Add(this.上一步);
            this.Controls.Add(this.Cancel);
            this.Controls.Add(this.Ok);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportUI";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导出设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportUI_FormClosing);
            this.Load += new System.EventHandler(this.ImportUI_Load);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ComponentMEPList.ResumeLayout(false);
            this.ComponentMEPList.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ExportGridMEP)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.TabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ComponentList.ResumeLayout(false);
            this.ComponentList.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.Button Cancel;
        private System.Windows.Forms.Button 上一步;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabControl TabControl;
        private System.Windows.Forms.GroupBox ComponentMEPList;
        private System.Windows.Forms.Button btnUnselMEPAll;
        private System.Windows.Forms.DataGridView ExportGridMEP;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.Button btnSelMEPAll;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox GraphlibDL;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox SystemNumber3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox SystemNumber2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox SystemNumber1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox CompTypeMep;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox CompDomainMep;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox ComponentList;
        private System.Windows.Forms.Button btnUnselAll;
        private System.Windows.Forms.Button btnSelAll;
        private System.Windows.Forms.TextBox GeometryDL;
        private System.Windows.Forms.CheckBox GraphOptimizeMep;
        private System.Windows.Forms.CheckBox GraphOptimizeArc;
        private System.Windows.Forms.TreeListView treeListViewTJCP;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ComboBox comboBoxLBCate;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Button buttonMappingRelation;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox textBoxQH;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.TextBox textBoxBH;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
    }
}
