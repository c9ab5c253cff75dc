namespace WeltaDor
{
    partial class ShowExternalBillForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Button buttonInsert;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonImportExecl;
        private System.Windows.Forms.DataGridView dataGridViewExtenalBill;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnIndex;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnTrait;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnUnit;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExBill;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemInsert;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonInsert = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonImportExecl = new System.Windows.Forms.Button();
            this.dataGridViewExtenalBill = new System.Windows.Forms.DataGridView();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrait = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripExBill = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExtenalBill)).BeginInit();
            this.contextMenuStripExBill.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonInsert
            // 
            this.buttonInsert.FlatAppearance.BorderSize = 0;
            this.buttonInsert.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonInsert.Image = global::WeltaDor.Properties.Resources.@add;
            this.buttonInsert.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonInsert.Location = new System.Drawing.Point(3, 9);
            this.buttonInsert.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonInsert.Name = "buttonInsert";
            this.buttonInsert.Size = new System.Drawing.Size(60, 27);
            this.buttonInsert.TabIndex = 0;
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
            this.buttonDelete.Location = new System.Drawing.Point(70, 9);
            this.buttonDelete.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(60, 27);
            this.buttonDelete.TabIndex = 1;
            this.buttonDelete.Text = "删除";
            this.buttonDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonImportExecl
            // 
            this.buttonImportExecl.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonImportExecl.Location = new System.Drawing.Point(643, 9);
            this.buttonImportExecl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonImportExecl.Name = "buttonImportExecl";
            this.buttonImportExecl.Size = new System.Drawing.Size(76, 27);
            this.buttonImportExecl.TabIndex = 2;
            this.buttonImportExecl.Text = "导入Excel";
            this.buttonImportExecl.UseVisualStyleBackColor = true;
            this.buttonImportExecl.Click += new System.EventHandler(this.buttonImportExecl_Click);
            // 
            // dataGridViewExtenalBill
            // 
            this.dataGridViewExtenalBill.AllowUserToAddRows = false;
            this.dataGridViewExtenalBill.AllowUserToDeleteRows = false;
            this.dataGridViewExtenalBill.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewExtenalBill.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dataGridViewExtenalBill.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewExtenalBill.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.ColumnCode,
            this.ColumnName,
            this.ColumnTrait,
            this.ColumnUnit});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewExtenalBill.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewExtenalBill.Location = new System.Drawing.Point(3, 43);
            this.dataGridViewExtenalBill.Name = "dataGridViewExtenalBill";
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewExtenalBill.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewExtenalBill.RowTemplate.Height = 23;
            this.dataGridViewExtenalBill.Size = new System.Drawing.Size(716, 318);
            this.dataGridViewExtenalBill.TabIndex = 3;
            this.dataGridViewExtenalBill.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewExtenalBill_CellBeginEdit);
            this.dataGridViewExtenalBill.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewExtenalBill_CellDoubleClick);
            this.dataGridViewExtenalBill.CellMouseDown += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewExtenalBill_CellMouseDown);
            this.dataGridViewExtenalBill.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewExtenalBill_CellValueChanged);
            this.dataGridViewExtenalBill.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dataGridViewExtenalBill_SortCompare);
            // 
            // ColumnIndex
            // 
            this.ColumnIndex.HeaderText = "序号";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            this.ColumnIndex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnIndex.Width = 60;
            // 
            // ColumnCode
            // 
            this.ColumnCode.HeaderText = "项目编码";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.Width = 160;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "项目名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.Width = 160;
            // 
            // ColumnTrait
            // 
            this.ColumnTrait.HeaderText = "项目特征";
            this.ColumnTrait.Name = "ColumnTrait";
            this.ColumnTrait.Width = 220;
            // 
            // ColumnUnit
            // 
            this.ColumnUnit.HeaderText = "单位";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.Width = 70;
            // 
            // contextMenuStripExBill
            // 
            this.contextMenuStripExBill.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemInsert,
            this.ToolStripMenuItemDelete});
            this.contextMenuStripExBill.Name = "contextMenuStripExBill";
            this.contextMenuStripExBill.Size = new System.Drawing.Size(101, 48);
            // 
            // ToolStripMenuItemInsert
            // 
            this.ToolStripMenuItemInsert.Name = "ToolStripMenuItemInsert";
            this.ToolStripMenuItemInsert.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemInsert.Text = "插入";
            this.ToolStripMenuItemInsert.Click += new System.EventHandler(this.buttonInsert_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Size = new System.Drawing.Size(100, 22);
            this.ToolStripMenuItemDelete.Text = "删除";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // ShowExternalBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 362);
            this.Controls.Add(this.dataGridViewExtenalBill);
            this.Controls.Add(this.buttonImportExecl);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonInsert);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "ShowExternalBillForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "外部清单";
            this.Load += new System.EventHandler(this.ShowExternalBillForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewExtenalBill)).EndInit();
            this.contextMenuStripExBill.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
