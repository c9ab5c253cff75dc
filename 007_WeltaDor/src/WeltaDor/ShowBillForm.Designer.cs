namespace WeltaDor
{
    partial class ShowBillForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            this.treeViewFamily = new System.Windows.Forms.TreeView();
            this.buttonInsert = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.comboBoxBillLibs = new System.Windows.Forms.ComboBox();
            this.listViewBillInfo = new System.Windows.Forms.ListView();
            this.columnHeaderIndex = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderUnit = new System.Windows.Forms.ColumnHeader();
            this.treeViewBillLib = new System.Windows.Forms.TreeView();
            this.dataGridViewSelectedBill = new System.Windows.Forms.DataGridView();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrait = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFormula = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxSearch = new System.Windows.Forms.TextBox();
            this.buttonSearch = new System.Windows.Forms.Button();
            this.contextMenuStripDataGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCalQuantities = new System.Windows.Forms.Button();
            this.buttonShowReport = new System.Windows.Forms.Button();
            this.buttonCpyBill = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSelectedBill)).BeginInit();
            this.contextMenuStripDataGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeViewFamily
            // 
            this.treeViewFamily.HideSelection = false;
            this.treeViewFamily.Location = new System.Drawing.Point(5, 1);
            this.treeViewFamily.Name = "treeViewFamily";
            this.treeViewFamily.Size = new System.Drawing.Size(225, 630);
            this.treeViewFamily.TabIndex = 0;
            this.treeViewFamily.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFamily_AfterSelect);
            // 
            // buttonInsert
            // 
            this.buttonInsert.FlatAppearance.BorderSize = 0;
            this.buttonInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInsert.Image = global::WeltaDor.Properties.Resources.add;
            this.buttonInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonInsert.Location = new System.Drawing.Point(236, 8);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(62, 30);
            this.buttonInsert.TabIndex = 5;
            this.buttonInsert.Text = "插入";
            this.buttonInsert.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonInsert.UseVisualStyleBackColor = true;
            this.buttonInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.FlatAppearance.BorderSize = 0;
            this.buttonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonDelete.Image = global::WeltaDor.Properties.Resources.trash;
            this.buttonDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonDelete.Location = new System.Drawing.Point(305, 8);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(62, 30);
            this.buttonDelete.TabIndex = 6;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // comboBoxBillLibs
            // 
            this.comboBoxBillLibs.BackColor = System.Drawing.SystemColors.Window;
            this.comboBoxBillLibs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBillLibs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.comboBoxBillLibs.FormattingEnabled = true;
            this.comboBoxBillLibs.Location = new System.Drawing.Point(236, 372);
            this.comboBoxBillLibs.Name = "comboBoxBillLibs";
            this.comboBoxBillLibs.Size = new System.Drawing.Size(341, 25);
            this.comboBoxBillLibs.TabIndex = 7;
            this.comboBoxBillLibs.SelectedIndexChanged += new System.EventHandler(this.comboBoxBillLibs_SelectedIndexChanged);
            // 
            // listViewBillInfo
            // 
            this.listViewBillInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderIndex,
            this.columnHeaderName,
            this.columnHeaderUnit});
            this.listViewBillInfo.FullRowSelect = true;
            this.listViewBillInfo.GridLines = true;
            this.listViewBillInfo.HideSelection = false;
            this.listViewBillInfo.Location = new System.Drawing.Point(583, 397);
            this.listViewBillInfo.Name = "listViewBillInfo";
            this.listViewBillInfo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.listViewBillInfo.Size = new System.Drawing.Size(591, 234);
            this.listViewBillInfo.TabIndex = 9;
            this.listViewBillInfo.UseCompatibleStateImageBehavior = false;
            this.listViewBillInfo.View = System.Windows.Forms.View.Details;
            this.listViewBillInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewBillInfo_MouseDoubleClick);
            // 
            // columnHeaderIndex
            // 
            this.columnHeaderIndex.Text = "编号";
            this.columnHeaderIndex.Width = 148;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "项目名称";
            this.columnHeaderName.Width = 259;
            // 
            // columnHeaderUnit
            // 
            this.columnHeaderUnit.Text = "单位";
            this.columnHeaderUnit.Width = 99;
            // 
            // treeViewBillLib
            // 
            this.treeViewBillLib.HideSelection = false;
            this.treeViewBillLib.Location = new System.Drawing.Point(236, 397);
            this.treeViewBillLib.Name = "treeViewBillLib";
            this.treeViewBillLib.Size = new System.Drawing.Size(341, 234);
            this.treeViewBillLib.TabIndex = 2;
            this.treeViewBillLib.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewBillLib_NodeMouseClick);
            // 
            // dataGridViewSelectedBill
            // 
            this.dataGridViewSelectedBill.AllowUserToAddRows = false;
            this.dataGridViewSelectedBill.AllowUserToDeleteRows = false;
            this.dataGridViewSelectedBill.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSelectedBill.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewSelectedBill.BackgroundColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSelectedBill.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewSelectedBill.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewSelectedBill.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.ColumnCode,
            this.ColumnName,
            this.ColumnTrait,
            this.ColumnUnit,
            this.ColumnFormula});
            this.dataGridViewSelectedBill.Location = new System.Drawing.Point(236, 44);
            this.dataGridViewSelectedBill.Name = "dataGridViewSelectedBill";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewSelectedBill.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewSelectedBill.RowTemplate.Height = 23;
            this.dataGridViewSelectedBill.Size = new System.Drawing.Size(938, 322);
            this.dataGridViewSelectedBill.TabIndex = 10;
            this.dataGridViewSelectedBill.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSelectedBill_CellClick);
            this.dataGridViewSelectedBill.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSelectedBill_CellDoubleClick);
            this.dataGridViewSelectedBill.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewSelectedBill_CellMouseDown);
            this.dataGridViewSelectedBill.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewSelectedBill_CellValueChanged);
            this.dataGridViewSelectedBill.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DGV_EditingControlShowing);
            this.dataGridViewSelectedBill.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewSelectedBill_SortCompare);
            // 
            // ColumnIndex
            // 
            this.ColumnIndex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnIndex.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnIndex.HeaderText = "序号";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            this.ColumnIndex.Width = 57;
            // 
            // ColumnCode
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.ColumnCode.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnCode.HeaderText = "编码";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnName
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnName.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnName.HeaderText = "项目名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnTrait
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnTrait.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnTrait.HeaderText = "项目特征";
            this.ColumnTrait.Name = "ColumnTrait";
            this.ColumnTrait.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnUnit
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnUnit.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnUnit.HeaderText = "单位";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnFormula
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.ColumnFormula.DefaultCellStyle = dataGridViewCellStyle8;
            this.ColumnFormula.HeaderText = "工程量计算式";
            this.ColumnFormula.Name = "ColumnFormula";
            this.ColumnFormula.ReadOnly = true;
            this.ColumnFormula.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnFormula.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(583, 375);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "搜索：";
            // 
            // textBoxSearch
            // 
            this.textBoxSearch.Location = new System.Drawing.Point(623, 372);
            this.textBoxSearch.Name = "textBoxSearch";
            this.textBoxSearch.Size = new System.Drawing.Size(512, 23);
            this.textBoxSearch.TabIndex = 12;
            this.textBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxSearch_KeyDown);
            // 
            // buttonSearch
            // 
            this.buttonSearch.FlatAppearance.BorderSize = 0;
            this.buttonSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSearch.Image = global::WeltaDor.Properties.Resources.Search;
            this.buttonSearch.Location = new System.Drawing.Point(1140, 372);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(32, 23);
            this.buttonSearch.TabIndex = 13;
            this.buttonSearch.UseVisualStyleBackColor = true;
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            // 
            // contextMenuStripDataGrid
            // 
            this.contextMenuStripDataGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemInsert,
            this.ToolStripMenuItemDelete});
            this.contextMenuStripDataGrid.Name = "contextMenuStripDataGrid";
            this.contextMenuStripDataGrid.Size = new System.Drawing.Size(101, 48);
            // 
            // toolStripMenuItemInsert
            // 
            this.toolStripMenuItemInsert.Name = "toolStripMenuItemInsert";
            this.toolStripMenuItemInsert.Size = new System.Drawing.Size(100, 22);
            this.toolStripMenuItemInsert.Text = "插入";
            this.toolStripMenuItemInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonCalQuantities
            // 
            this.buttonCalQuantities.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCalQuantities.Location = new System.Drawing.Point(998, 10);
            this.buttonCalQuantities.Name = "buttonCalQuantities";
            this.buttonCalQuantities.Size = new System.Drawing.Size(79, 30);
            this.buttonCalQuantities.TabIndex = 14;
            this.buttonCalQuantities.Text = "工程量计算";
            this.buttonCalQuantities.UseVisualStyleBackColor = true;
            this.buttonCalQuantities.Click += new System.EventHandler(this.buttonCalQuantities_Click);
            // 
            // buttonShowReport
            // 
            this.buttonShowReport.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonShowReport.Location = new System.Drawing.Point(1095, 9);
            this.buttonShowReport.Name = "buttonShowReport";
            this.buttonShowReport.Size = new System.Drawing.Size(79, 30);
            this.buttonShowReport.TabIndex = 15;
            this.buttonShowReport.Text = "显示报表";
            this.buttonShowReport.UseVisualStyleBackColor = true;
            this.buttonShowReport.Click += new System.EventHandler(this.buttonShowReport_Click);
            // 
            // buttonCpyBill
            // 
            this.buttonCpyBill.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonCpyBill.Location = new System.Drawing.Point(901, 10);
            this.buttonCpyBill.Name = "buttonCpyBill";
            this.buttonCpyBill.Size = new System.Drawing.Size(79, 30);
            this.buttonCpyBill.TabIndex = 16;
            this.buttonCpyBill.Text = "复制清单";
            this.buttonCpyBill.UseVisualStyleBackColor = true;
            this.buttonCpyBill.Click += new System.EventHandler(this.ButtonCpyBill_Click);
            // 
            // ShowBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1181, 638);
            this.Controls.Add(this.buttonCpyBill);
            this.Controls.Add(this.buttonShowReport);
            this.Controls.Add(this.buttonCalQuantities);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.textBoxSearch);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridViewSelectedBill);
            this.Controls.Add(this.listViewBillInfo);
            this.Controls.Add(this.comboBoxBillLibs);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonInsert);
            this.Controls.Add(this.treeViewBillLib);
            this.Controls.Add(this.treeViewFamily);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "ShowBillForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "套取清单";
            this.Load += new System.EventHandler(this.ShowBillForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSelectedBill)).EndInit();
            this.contextMenuStripDataGrid.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeViewFamily;
        private System.Windows.Forms.Button buttonInsert;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.ComboBox comboBoxBillLibs;
        private System.Windows.Forms.ListView listViewBillInfo;
        private System.Windows.Forms.ColumnHeader columnHeaderIndex;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderUnit;
        private System.Windows.Forms.TreeView treeViewBillLib;
        private System.Windows.Forms.DataGridView dataGridViewSelectedBill;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxSearch;
        private System.Windows.Forms.Button buttonSearch;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTrait;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnit;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFormula;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDataGrid;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.Button buttonCalQuantities;
        private System.Windows.Forms.Button buttonShowReport;
        private System.Windows.Forms.Button buttonCpyBill;
    }
}
