namespace DorneRa
{
    partial class MappingCompForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TreeListView treeListViewMappedModel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonSelectedRuleLib;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelCurrentRuleName;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox textBoxRearch;
        private System.Windows.Forms.ComboBox comboBoxSelectedSparePart;
        private System.Windows.Forms.Button buttonSelectedPart;
        private System.Windows.Forms.TreeListView treeListViewRearchResult;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Button buttonShrinkAll;
        private System.Windows.Forms.Button buttonExpandAll;
        private System.Windows.Forms.Button buttonShowUnmatch;
        private System.Windows.Forms.Button buttonShowAll;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.treeListViewMappedModel = new System.Windows.Forms.TreeListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonSelectedRuleLib = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelCurrentRuleName = new System.Windows.Forms.Label();
            this.textBoxRearch = new System.Windows.Forms.TextBox();
            this.comboBoxSelectedSparePart = new System.Windows.Forms.ComboBox();
            this.buttonSelectedPart = new System.Windows.Forms.Button();
            this.treeListViewRearchResult = new System.Windows.Forms.TreeListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.buttonShrinkAll = new System.Windows.Forms.Button();
            this.buttonExpandAll = new System.Windows.Forms.Button();
            this.buttonShowAll = new System.Windows.Forms.Button();
            this.buttonShowUnmatch = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeListViewMappedModel
            // 
            this.treeListViewMappedModel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListViewMappedModel.Comparer = treeListViewItemCollectionComparer1;
            this.treeListViewMappedModel.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeListViewMappedModel.GridLines = true;
            this.treeListViewMappedModel.HideSelection = false;
            this.treeListViewMappedModel.LargeImageList = this.imageList1;
            this.treeListViewMappedModel.Location = new System.Drawing.Point(6, 39);
            this.treeListViewMappedModel.Name = "treeListViewMappedModel";
            this.treeListViewMappedModel.Size = new System.Drawing.Size(868, 577);
            this.treeListViewMappedModel.SmallImageList = this.imageList1;
            this.treeListViewMappedModel.TabIndex = 0;
            this.treeListViewMappedModel.UseCompatibleStateImageBehavior = false;
            this.treeListViewMappedModel.BeginDrag += new System.Windows.Forms.TreeListViewBeginDragEventHandler(this.treeListViewMappedModel_BeginDrag);
            this.treeListViewMappedModel.BeginScroll += new System.Windows.Forms.TreeListViewBeginScrollEventHandler(this.treeListViewMappedModel_BeginScroll);
            this.treeListViewMappedModel.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListViewMappedModel_BeforeExpand);
            this.treeListViewMappedModel.BeforeCollapse += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListViewMappedModel_BeforeCollapse);
            this.treeListViewMappedModel.DoubleClick += new System.EventHandler(this.treeListViewMappedModel_DoubleClick);
            this.treeListViewMappedModel.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListViewMappedModel_MouseClick);
            this.treeListViewMappedModel.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.treeListViewMappedModel_MouseWheel);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Revit模型构件";
            this.columnHeader1.Width = 430;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "部位名称";
            this.columnHeader2.Width = 430;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(711, 622);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 30);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(798, 622);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 30);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(327, 5);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(79, 30);
            this.buttonReset.TabIndex = 3;
            this.buttonReset.Text = "恢复默认";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonSelectedRuleLib
            // 
            this.buttonSelectedRuleLib.Location = new System.Drawing.Point(412, 5);
            this.buttonSelectedRuleLib.Name = "buttonSelectedRuleLib";
            this.buttonSelectedRuleLib.Size = new System.Drawing.Size(79, 30);
            this.buttonSelectedRuleLib.TabIndex = 4;
            this.buttonSelectedRuleLib.Text = "选择规则库";
            this.buttonSelectedRuleLib.UseVisualStyleBackColor = true;
            this.buttonSelectedRuleLib.Click += new System.EventHandler(this.buttonSelectedRuleLib_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(1, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 20);
            this.label1.TabIndex = 5;
            this.label1.Text = "当前规则库：";
            // 
            // labelCurrentRuleName
            // 
            this.labelCurrentRuleName.AutoSize = true;
            this.labelCurrentRuleName.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labelCurrentRuleName.Location = new System.Drawing.Point(85, 9);
            this.labelCurrentRuleName.Name = "labelCurrentRuleName";
            this.labelCurrentRuleName.Size = new System.Drawing.Size(50, 20);
            this.labelCurrentRuleName.TabIndex = 6;
            this.labelCurrentRuleName.Text = "lable2";
            this.labelCurrentRuleName.TextChanged += new System.EventHandler(this.labelCurrentRuleName_TextChanged);
            this.labelCurrentRuleName.Click += new System.EventHandler(this.labelCurrentRuleName_Click);
            // 
            // textBoxRearch
            // 
            this.textBoxRearch.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxRearch.Location = new System.Drawing.Point(677, 9);
            this.textBoxRearch.Name = "textBoxRearch";
            this.textBoxRearch.Size = new System.Drawing.Size(197, 23);
            this.textBoxRearch.TabIndex = 15;
            this.textBoxRearch.TextChanged += new System.EventHandler(this.textBoxRearch_TextChanged);
            this.textBoxRearch.Enter += new System.EventHandler(this.textBoxRearch_Enter);
            this.textBoxRearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRearch_KeyDown);
            this.textBoxRearch.Leave += new System.EventHandler(this.textBoxRearch_Leave);
            // 
            // comboBoxSelectedSparePart
            // 
            this.comboBoxSelectedSparePart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSelectedSparePart.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.comboBoxSelectedSparePart.FormattingEnabled = true;
            this.comboBoxSelectedSparePart.ItemHeight = 17;
            this.comboBoxSelectedSparePart.Location = new System.Drawing.Point(430, 627);
            this.comboBoxSelectedSparePart.Name = "comboBoxSelectedSparePart";
            this.comboBoxSelectedSparePart.Size = new System.Drawing.Size(121, 25);
            this.comboBoxSelectedSparePart.TabIndex = 17;
            this.comboBoxSelectedSparePart.Visible = false;
            this.comboBoxSelectedSparePart.SelectedIndexChanged += new System.EventHandler(this.comboBoxSelectedSparePart_SelectedIndexChanged);
            this.comboBoxSelectedSparePart.LostFocus += new System.EventHandler(this.comboBoxSelectedSparePart_LostFocus);
            // 
            // buttonSelectedPart
            // 
            this.buttonSelectedPart.Location = new System.Drawing.Point(557, 627);
            this.buttonSelectedPart.Name = "buttonSelectedPart";
            this.buttonSelectedPart.Size = new System.Drawing.Size(52, 25);
            this.buttonSelectedPart.TabIndex = 18;
            this.buttonSelectedPart.Text = "...";
            this.buttonSelectedPart.UseVisualStyleBackColor = true;
            this.buttonSelectedPart.Visible = false;
            this.buttonSelectedPart.Click += new System.EventHandler(this.buttonSelectedPart_Click);
            // 
            // treeListViewRearchResult
            // 
            this.treeListViewRearchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListViewRearchResult.Comparer = treeListViewItemCollectionComparer2;
            this.treeListViewRearchResult.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.treeListViewRearchResult.GridLines = true;
            this.treeListViewRearchResult.HideSelection = false;
            this.treeListViewRearchResult.LargeImageList = this.imageList1;
            this.treeListViewRearchResult.Location = new System.Drawing.Point(5, 39);
            this.treeListViewRearchResult.Name = "treeListViewRearchResult";
            this.treeListViewRearchResult.Size = new System.Drawing.Size(869, 577);
            this.treeListViewRearchResult.SmallImageList = this.imageList1;
            this.treeListViewRearchResult.TabIndex = 19;
            this.treeListViewRearchResult.UseCompatibleStateImageBehavior = false;
            this.treeListViewRearchResult.Visible = false;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Revit模型构件";
            this.columnHeader3.Width = 481;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "部位名称";
            this.columnHeader4.Width = 493;
            // 
            // buttonShrinkAll
            // 
            this.buttonShrinkAll.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonShrinkAll.Location = new System.Drawing.Point(41, 622);
            this.buttonShrinkAll.Name = "buttonShrinkAll";
            this.buttonShrinkAll.Size = new System.Drawing.Size(28, 28);
            this.buttonShrinkAll.TabIndex = 21;
            this.buttonShrinkAll.Text = "-";
            this.buttonShrinkAll.UseVisualStyleBackColor = true;
            this.buttonShrinkAll.Click += new System.EventHandler(this.buttonShrinkAll_Click);
            // 
            // buttonExpandAll
            // 
            this.buttonExpandAll.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonExpandAll.Location = new System.Drawing.Point(5, 622);
            this.buttonExpandAll.Name = "buttonExpandAll";
            this.buttonExpandAll.Size = new System.Drawing.Size(28, 28);
            this.buttonExpandAll.TabIndex = 20;
            this.buttonExpandAll.Text = "+";
            this.buttonExpandAll.UseVisualStyleBackColor = true;
            this.buttonExpandAll.Click += new System.EventHandler(this.buttonExpandAll_Click);
            // 
            // buttonShowAll
            // 
            this.buttonShowAll.FlatAppearance.BorderSize = 0;
            this.buttonShowAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShowAll.Image = global::DorneRa.Properties.Resources.ShowAll;
            this.buttonShowAll.Location = new System.Drawing.Point(637, 9);
            this.buttonShowAll.Name = "buttonShowAll";
            this.buttonShowAll.Size = new System.Drawing.Size(34, 23);
            this.buttonShowAll.TabIndex = 23;
            this.buttonShowAll.UseVisualStyleBackColor = true;
            this.buttonShowAll.Click += new System.EventHandler(this.buttonShowAll_Click);
            this.buttonShowAll.MouseEnter += new System.EventHandler(this.buttonShowAll_MouseEnter);
            // 
            // buttonShowUnmatch
            // 
            this.buttonShowUnmatch.FlatAppearance.BorderSize = 0;
            this.buttonShowUnmatch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShowUnmatch.Image = global::DorneRa.Properties.Resources.ShowUnmatch;
            this.buttonShowUnmatch.Location = new System.Drawing.Point(637, 9);
            this.buttonShowUnmatch.Name = "buttonShowUnmatch";
            this.buttonShowUnmatch.Size = new System.Drawing.Size(34, 23);
            this.buttonShowUnmatch.TabIndex = 22;
            this.buttonShowUnmatch.UseVisualStyleBackColor = true;
            this.buttonShowUnmatch.Click += new System.EventHandler(this.buttonShowUnmatch_Click);
            this.buttonShowUnmatch.MouseEnter += new System.EventHandler(this.buttonShowUnmatch_MouseEnter);
            // 
            // MappingCompForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(877, 657);
            this.Controls.Add(this.buttonShowAll);
            this.Controls.Add(this.buttonShowUnmatch);
            this.Controls.Add(this.buttonShrinkAll);
            this.Controls.Add(this.buttonExpandAll);
            this.Controls.Add(this.treeListViewRearchResult);
            this.Controls.Add(this.buttonSelectedPart);
            this.Controls.Add(this.comboBoxSelectedSparePart);
            this.Controls.Add(this.buttonSelectedRuleLib);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.textBoxRearch);
            this.Controls.Add(this.labelCurrentRuleName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.treeListViewMappedModel);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MappingCompForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "模型构件映射";
            this.Load += new System.EventHandler(this.MappingCompForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }
}
