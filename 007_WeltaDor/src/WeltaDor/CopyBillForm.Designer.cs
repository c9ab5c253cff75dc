namespace WeltaDor
{
    partial class CopyBillForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeViewSource;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TreeView treeViewTarget;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button buttonIncrementalCpy;
        private System.Windows.Forms.Button buttonCoverCpy;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ListView listViewBill;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.CheckBox checkBoxAll;
        private System.Windows.Forms.ColumnHeader columnHeader7;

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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.treeViewSource = new System.Windows.Forms.TreeView();
            this.label1 = new System.Windows.Forms.Label();
            this.treeViewTarget = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.buttonIncrementalCpy = new System.Windows.Forms.Button();
            this.buttonCoverCpy = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.listViewBill = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxAll = new System.Windows.Forms.CheckBox();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // treeViewSource
            // 
            this.treeViewSource.Location = new System.Drawing.Point(3, 24);
            this.treeViewSource.Name = "treeViewSource";
            this.treeViewSource.Size = new System.Drawing.Size(217, 610);
            this.treeViewSource.TabIndex = 0;
            this.treeViewSource.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewSource_AfterSelect);
            this.treeViewSource.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewSource_MouseClick);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(-1, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 1;
            this.label1.Text = "源构件";
            // 
            // treeViewTarget
            // 
            this.treeViewTarget.CheckBoxes = true;
            this.treeViewTarget.Location = new System.Drawing.Point(934, 24);
            this.treeViewTarget.Name = "treeViewTarget";
            this.treeViewTarget.Size = new System.Drawing.Size(242, 572);
            this.treeViewTarget.TabIndex = 2;
            this.treeViewTarget.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTarget_AfterCheck);
            this.treeViewTarget.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeViewTarget_MouseClick);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(932, 3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 17);
            this.label2.TabIndex = 3;
            this.label2.Text = "目标构件";
            // 
            // buttonIncrementalCpy
            // 
            this.buttonIncrementalCpy.Location = new System.Drawing.Point(933, 602);
            this.buttonIncrementalCpy.Name = "buttonIncrementalCpy";
            this.buttonIncrementalCpy.Size = new System.Drawing.Size(75, 30);
            this.buttonIncrementalCpy.TabIndex = 4;
            this.buttonIncrementalCpy.Text = "增量复制";
            this.buttonIncrementalCpy.UseVisualStyleBackColor = true;
            this.buttonIncrementalCpy.Click += new System.EventHandler(this.buttonIncrementalCpy_Click);
            // 
            // buttonCoverCpy
            // 
            this.buttonCoverCpy.Location = new System.Drawing.Point(1017, 602);
            this.buttonCoverCpy.Name = "buttonCoverCpy";
            this.buttonCoverCpy.Size = new System.Drawing.Size(75, 30);
            this.buttonCoverCpy.TabIndex = 5;
            this.buttonCoverCpy.Text = "覆盖复制";
            this.buttonCoverCpy.UseVisualStyleBackColor = true;
            this.buttonCoverCpy.Click += new System.EventHandler(this.buttonCoverCpy_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(1101, 602);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 30);
            this.buttonClose.TabIndex = 6;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // listViewBill
            // 
            this.listViewBill.CheckBoxes = true;
            this.listViewBill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
            this.listViewBill.GridLines = true;
            this.listViewBill.HideSelection = false;
            this.listViewBill.Location = new System.Drawing.Point(226, 24);
            this.listViewBill.Name = "listViewBill";
            this.listViewBill.Size = new System.Drawing.Size(704, 610);
            this.listViewBill.TabIndex = 7;
            this.listViewBill.UseCompatibleStateImageBehavior = false;
            this.listViewBill.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 25;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "序号";
            this.columnHeader2.Width = 56;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "编码";
            this.columnHeader3.Width = 143;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "项目名称";
            this.columnHeader4.Width = 162;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "项目特征";
            this.columnHeader5.Width = 157;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "单位";
            this.columnHeader6.Width = 81;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(223, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 17);
            this.label3.TabIndex = 8;
            this.label3.Text = "清单项目";
            // 
            // checkBoxAll
            // 
            this.checkBoxAll.AutoSize = true;
            this.checkBoxAll.Location = new System.Drawing.Point(232, 31);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Size = new System.Drawing.Size(15, 14);
            this.checkBoxAll.TabIndex = 9;
            this.checkBoxAll.UseVisualStyleBackColor = true;
            this.checkBoxAll.CheckedChanged += new System.EventHandler(this.CheckBoxAll_CheckedChanged);
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "公式";
            this.columnHeader7.Width = 73;
            // 
            // CopyBillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1181, 638);
            this.Controls.Add(this.checkBoxAll);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.listViewBill);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonCoverCpy);
            this.Controls.Add(this.buttonIncrementalCpy);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.treeViewTarget);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.treeViewSource);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "CopyBillForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "复制清单";
            this.Load += new System.EventHandler(this.CopyBillForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
