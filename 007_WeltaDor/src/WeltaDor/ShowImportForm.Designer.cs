namespace WeltaDor
{
    partial class ShowImportForm
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dgvSelFloor;
        private System.Windows.Forms.Button SelNoneCategories;
        private System.Windows.Forms.Button SelAllCategories;
        private System.Windows.Forms.DataGridView dGVSelComps;
        private System.Windows.Forms.Button ImportBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.DataGridViewTextBoxColumn DaLei;
        private System.Windows.Forms.DataGridViewTextBoxColumn XiaoLei;
        private System.Windows.Forms.DataGridViewTextBoxColumn Remark;
        private System.Windows.Forms.DataGridViewCheckBoxColumn 选择;
        private System.Windows.Forms.DataGridViewTextBoxColumn FloorName;
        private System.Windows.Forms.DataGridViewTextBoxColumn BottomLevel;
        private System.Windows.Forms.DataGridViewTextBoxColumn TopLevel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.dgvSelFloor = new System.Windows.Forms.DataGridView();
            this.选择 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.FloorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BottomLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TopLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.SelNoneCategories = new System.Windows.Forms.Button();
            this.SelAllCategories = new System.Windows.Forms.Button();
            this.dGVSelComps = new System.Windows.Forms.DataGridView();
            this.DaLei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.XiaoLei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Remark = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ImportBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelFloor)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVSelComps)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 13);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(664, 535);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.White;
            this.tabPage1.Controls.Add(this.splitContainer1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(656, 509);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "楼层选择";
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel1.Controls.Add(this.dgvSelFloor);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.Click += new System.EventHandler(this.splitContainer1_Panel2_Click);
            this.splitContainer1.Panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer1_Panel2_Paint);
            this.splitContainer1.Size = new System.Drawing.Size(650, 503);
            this.splitContainer1.SplitterDistance = 313;
            this.splitContainer1.TabIndex = 5;
            // 
            // dgvSelFloor
            // 
            this.dgvSelFloor.AllowUserToAddRows = false;
            this.dgvSelFloor.AllowUserToDeleteRows = false;
            this.dgvSelFloor.AllowUserToResizeColumns = false;
            this.dgvSelFloor.AllowUserToResizeRows = false;
            this.dgvSelFloor.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvSelFloor.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvSelFloor.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.选择,
            this.FloorName,
            this.BottomLevel,
            this.TopLevel});
            this.dgvSelFloor.Location = new System.Drawing.Point(0, 0);
            this.dgvSelFloor.Name = "dgvSelFloor";
            this.dgvSelFloor.RowHeadersVisible = false;
            this.dgvSelFloor.RowTemplate.Height = 23;
            this.dgvSelFloor.Size = new System.Drawing.Size(310, 503);
            this.dgvSelFloor.TabIndex = 2;
            this.dgvSelFloor.Paint += new System.Windows.Forms.PaintEventHandler(this.dgvSelFloor_Paint);
            this.dgvSelFloor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dgvSelFloor_MouseUp);
            // 
            // 选择
            // 
            this.选择.HeaderText = "";
            this.选择.MinimumWidth = 30;
            this.选择.Name = "选择";
            this.选择.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.选择.Width = 34;
            // 
            // FloorName
            // 
            this.FloorName.HeaderText = "楼层";
            this.FloorName.MinimumWidth = 50;
            this.FloorName.Name = "FloorName";
            this.FloorName.ReadOnly = true;
            this.FloorName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.FloorName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.FloorName.Width = 70;
            // 
            // BottomLevel
            // 
            this.BottomLevel.HeaderText = "楼层底标高";
            this.BottomLevel.MinimumWidth = 80;
            this.BottomLevel.Name = "BottomLevel";
            this.BottomLevel.ReadOnly = true;
            this.BottomLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.BottomLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TopLevel
            // 
            this.TopLevel.HeaderText = "楼层顶标高";
            this.TopLevel.MinimumWidth = 80;
            this.TopLevel.Name = "TopLevel";
            this.TopLevel.ReadOnly = true;
            this.TopLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TopLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.SelNoneCategories);
            this.tabPage2.Controls.Add(this.SelAllCategories);
            this.tabPage2.Controls.Add(this.dGVSelComps);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(656, 509);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "构件选择";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // SelNoneCategories
            // 
            this.SelNoneCategories.Location = new System.Drawing.Point(566, 480);
            this.SelNoneCategories.Name = "SelNoneCategories";
            this.SelNoneCategories.Size = new System.Drawing.Size(75, 23);
            this.SelNoneCategories.TabIndex = 2;
            this.SelNoneCategories.Text = "全不选";
            this.SelNoneCategories.UseVisualStyleBackColor = true;
            this.SelNoneCategories.Click += new System.EventHandler(this.SelNoneCategories_Click);
            // 
            // SelAllCategories
            // 
            this.SelAllCategories.Location = new System.Drawing.Point(483, 480);
            this.SelAllCategories.Name = "SelAllCategories";
            this.SelAllCategories.Size = new System.Drawing.Size(75, 23);
            this.SelAllCategories.TabIndex = 1;
            this.SelAllCategories.Text = "全选";
            this.SelAllCategories.UseVisualStyleBackColor = true;
            this.SelAllCategories.Click += new System.EventHandler(this.SelAllCategories_Click);
            // 
            // dGVSelComps
            // 
            this.dGVSelComps.AllowUserToAddRows = false;
            this.dGVSelComps.AllowUserToDeleteRows = false;
            this.dGVSelComps.AllowUserToResizeColumns = false;
            this.dGVSelComps.AllowUserToResizeRows = false;
            this.dGVSelComps.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dGVSelComps.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DaLei,
            this.XiaoLei,
            this.Remark});
            this.dGVSelComps.Location = new System.Drawing.Point(4, 7);
            this.dGVSelComps.Name = "dGVSelComps";
            this.dGVSelComps.ReadOnly = true;
            this.dGVSelComps.RowHeadersVisible = false;
            this.dGVSelComps.RowTemplate.Height = 23;
            this.dGVSelComps.Size = new System.Drawing.Size(647, 448);
            this.dGVSelComps.TabIndex = 0;
            this.dGVSelComps.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dGVSelComps_CellPainting);
            this.dGVSelComps.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dGVSelComps_MouseUp);
            // 
            // DaLei
            // 
            this.DaLei.HeaderText = "鲁班构件大类";
            this.DaLei.MinimumWidth = 100;
            this.DaLei.Name = "DaLei";
            this.DaLei.ReadOnly = true;
            // 
            // XiaoLei
            // 
            this.XiaoLei.HeaderText = "鲁班构件小类";
            this.XiaoLei.MinimumWidth = 100;
            this.XiaoLei.Name = "XiaoLei";
            this.XiaoLei.ReadOnly = true;
            this.XiaoLei.Width = 150;
            // 
            // Remark
            // 
            this.Remark.HeaderText = "备注";
            this.Remark.Name = "Remark";
            this.Remark.ReadOnly = true;
            this.Remark.Width = 500;
            // 
            // ImportBtn
            // 
            this.ImportBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ImportBtn.Location = new System.Drawing.Point(501, 555);
            this.ImportBtn.Name = "ImportBtn";
            this.ImportBtn.Size = new System.Drawing.Size(75, 23);
            this.ImportBtn.TabIndex = 1;
            this.ImportBtn.Text = "导入";
            this.ImportBtn.UseVisualStyleBackColor = true;
            this.ImportBtn.Click += new System.EventHandler(this.ImportBtn_Click);
            // 
            // CancelBtn
            // 
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(583, 554);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 2;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // ShowImportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(686, 589);
            this.Controls.Add(this.CancelBtn);
            this.Controls.Add(this.ImportBtn);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ShowImportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "导入设置";
            this.Load += new System.EventHandler(this.ShowImportForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelFloor)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGVSelComps)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
