using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    partial class MappingRuleForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer2 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonDelRule = new System.Windows.Forms.Button();
            this.buttonAddRule = new System.Windows.Forms.Button();
            this.buttonExport = new System.Windows.Forms.Button();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonRENRule = new System.Windows.Forms.Button();
            this.treeViewRule = new System.Windows.Forms.TreeView();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeListViewSearchResult = new System.Windows.Forms.TreeListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.treeListViewPart = new System.Windows.Forms.TreeListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.textBoxRearch = new System.Windows.Forms.TextBox();
            this.buttonMovedown = new System.Windows.Forms.Button();
            this.buttonMoveup = new System.Windows.Forms.Button();
            this.buttonDelNode = new System.Windows.Forms.Button();
            this.buttonAddSubNode = new System.Windows.Forms.Button();
            this.buttonAddNode = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxPartName = new System.Windows.Forms.TextBox();
            this.buttonExpandAll = new System.Windows.Forms.Button();
            this.buttonShrinkAll = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonDelRule);
            this.groupBox1.Controls.Add(this.buttonAddRule);
            this.groupBox1.Controls.Add(this.buttonExport);
            this.groupBox1.Controls.Add(this.buttonImport);
            this.groupBox1.Controls.Add(this.buttonRENRule);
            this.groupBox1.Controls.Add(this.treeViewRule);
            this.groupBox1.Location = new System.Drawing.Point(1, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(248, 612);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // buttonDelRule
            // 
            this.buttonDelRule.Location = new System.Drawing.Point(136, 538);
            this.buttonDelRule.Name = "buttonDelRule";
            this.buttonDelRule.Size = new System.Drawing.Size(106, 30);
            this.buttonDelRule.TabIndex = 2;
            this.buttonDelRule.Text = "删除规则";
            this.buttonDelRule.UseVisualStyleBackColor = true;
            this.buttonDelRule.Click += new System.EventHandler(this.buttonDelRule_Click);
            // 
            // buttonAddRule
            // 
            this.buttonAddRule.Location = new System.Drawing.Point(7, 538);
            this.buttonAddRule.Name = "buttonAddRule";
            this.buttonAddRule.Size = new System.Drawing.Size(106, 30);
            this.buttonAddRule.TabIndex = 1;
            this.buttonAddRule.Text = "新增规则";
            this.buttonAddRule.UseVisualStyleBackColor = true;
            this.buttonAddRule.Click += new System.EventHandler(this.buttonAddRule_Click);
            // 
            // buttonExport
            // 
            this.buttonExport.Location = new System.Drawing.Point(167, 574);
            this.buttonExport.Name = "buttonExport";
            this.buttonExport.Size = new System.Drawing.Size(75, 30);
            this.buttonExport.TabIndex = 5;
            this.buttonExport.Text = "导出";
            this.buttonExport.UseVisualStyleBackColor = true;
            this.buttonExport.Click += new System.EventHandler(this.buttonExport_Click);
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(87, 574);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(75, 30);
            this.buttonImport.TabIndex = 4;
            this.buttonImport.Text = "导入";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonRENRule
            // 
            this.buttonRENRule.Location = new System.Drawing.Point(7, 574);
            this.buttonRENRule.Name = "buttonRENRule";
            this.buttonRENRule.Size = new System.Drawing.Size(75, 30);
            this.buttonRENRule.TabIndex = 3;
            this.buttonRENRule.Text = "重命名";
            this.buttonRENRule.UseVisualStyleBackColor = true;
            this.buttonRENRule.Click += new System.EventHandler(this.buttonRENRule_Click);
            // 
            // treeViewRule
            // 
            this.treeViewRule.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeViewRule.HideSelection = false;
            this.treeViewRule.LabelEdit = true;
            this.treeViewRule.Location = new System.Drawing.Point(8, 11);
            this.treeViewRule.Name = "treeViewRule";
            this.treeViewRule.Size = new System.Drawing.Size(234, 521);
            this.treeViewRule.TabIndex = 0;
            this.treeViewRule.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewRule_AfterLabelEdit);
            this.treeViewRule.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeViewRule_DrawNode);
            this.treeViewRule.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewRule_AfterSelect);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.treeListViewSearchResult);
            this.groupBox2.Controls.Add(this.treeListViewPart);
            this.groupBox2.Controls.Add(this.textBoxRearch);
            this.groupBox2.Controls.Add(this.buttonMovedown);
            this.groupBox2.Controls.Add(this.buttonMoveup);
            this.groupBox2.Controls.Add(this.buttonDelNode);
            this.groupBox2.Controls.Add(this.buttonAddSubNode);
            this.groupBox2.Controls.Add(this.buttonAddNode);
            this.groupBox2.Location = new System.Drawing.Point(255, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(881, 612);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // treeListViewSearchResult
            // 
            this.treeListViewSearchResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4});
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListViewSearchResult.Comparer = treeListViewItemCollectionComparer1;
            this.treeListViewSearchResult.ExpandMethod = System.Windows.Forms.TreeListViewExpandMethod.None;
            this.treeListViewSearchResult.GridLines = true;
            this.treeListViewSearchResult.LargeImageList = this.imageList1;
            this.treeListViewSearchResult.Location = new System.Drawing.Point(8, 52);
            this.treeListViewSearchResult.Name = "treeListViewSearchResult";
            this.treeListViewSearchResult.Size = new System.Drawing.Size(868, 551);
            this.treeListViewSearchResult.SmallImageList = this.imageList1;
            this.treeListViewSearchResult.TabIndex = 16;
            this.treeListViewSearchResult.UseCompatibleStateImageBehavior = false;
            this.treeListViewSearchResult.Visible = false;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "部位名称";
            this.columnHeader3.Width = 430;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "关键字";
            this.columnHeader4.Width = 430;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // treeListViewPart
            // 
            this.treeListViewPart.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            treeListViewItemCollectionComparer2.Column = 0;
            treeListViewItemCollectionComparer2.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.treeListViewPart.Comparer = treeListViewItemCollectionComparer2;
            this.treeListViewPart.ExpandMethod = System.Windows.Forms.TreeListViewExpandMethod.None;
            this.treeListViewPart.GridLines = true;
            this.treeListViewPart.LargeImageList = this.imageList1;
            this.treeListViewPart.Location = new System.Drawing.Point(8, 52);
            this.treeListViewPart.Name = "treeListViewPart";
            this.treeListViewPart.Size = new System.Drawing.Size(868, 551);
            this.treeListViewPart.SmallImageList = this.imageList1;
            this.treeListViewPart.TabIndex = 15;
            this.treeListViewPart.UseCompatibleStateImageBehavior = false;
            this.treeListViewPart.BeginDrag += new System.Windows.Forms.TreeListViewBeginDragEventHandler(this.treeListViewPart_BeginDrag);
            this.treeListViewPart.BeginScroll += new System.Windows.Forms.TreeListViewBeginScrollEventHandler(this.treeListViewPart_BeginScroll);
            this.treeListViewPart.BeforeExpand += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListViewPart_BeforeExpand);
            this.treeListViewPart.BeforeCollapse += new System.Windows.Forms.TreeListViewCancelEventHandler(this.treeListViewPart_BeforeCollapse);
            this.treeListViewPart.SelectedIndexChanged += new System.EventHandler(this.treeListViewPart_SelectedIndexChanged);
            this.treeListViewPart.DoubleClick += new System.EventHandler(this.treeListViewPart_DoubleClick);
            this.treeListViewPart.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeListViewPart_MouseClick);
            this.treeListViewPart.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.treeListViewPart_MouseWheel);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "部位名称";
            this.columnHeader1.Width = 430;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "关键字";
            this.columnHeader2.Width = 430;
            // 
            // textBoxRearch
            // 
            this.textBoxRearch.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxRearch.Location = new System.Drawing.Point(678, 20);
            this.textBoxRearch.Name = "textBoxRearch";
            this.textBoxRearch.Size = new System.Drawing.Size(197, 23);
            this.textBoxRearch.TabIndex = 5;
            this.textBoxRearch.TextChanged += new System.EventHandler(this.textBoxRearch_TextChanged);
            this.textBoxRearch.Enter += new System.EventHandler(this.textBoxRearch_Enter);
            this.textBoxRearch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxRearch_KeyDown);
            this.textBoxRearch.Leave += new System.EventHandler(this.textBoxRearch_Leave);
            // 
            // buttonMovedown
            // 
            this.buttonMovedown.Location = new System.Drawing.Point(319, 16);
            this.buttonMovedown.Name = "buttonMovedown";
            this.buttonMovedown.Size = new System.Drawing.Size(65, 30);
            this.buttonMovedown.TabIndex = 4;
            this.buttonMovedown.Text = "下移";
            this.buttonMovedown.UseVisualStyleBackColor = true;
            this.buttonMovedown.Click += new System.EventHandler(this.buttonMovedown_Click);
            // 
            // buttonMoveup
            // 
            this.buttonMoveup.Location = new System.Drawing.Point(248, 16);
            this.buttonMoveup.Name = "buttonMoveup";
            this.buttonMoveup.Size = new System.Drawing.Size(65, 30);
            this.buttonMoveup.TabIndex = 3;
            this.buttonMoveup.Text = "上移";
            this.buttonMoveup.UseVisualStyleBackColor = true;
            this.buttonMoveup.Click += new System.EventHandler(this.buttonMoveup_Click);
            // 
            // buttonDelNode
            // 
            this.buttonDelNode.Location = new System.Drawing.Point(390, 16);
            this.buttonDelNode.Name = "buttonDelNode";
            this.buttonDelNode.Size = new System.Drawing.Size(65, 30);
            this.buttonDelNode.TabIndex = 2;
            this.buttonDelNode.Text = "删除";
            this.buttonDelNode.UseVisualStyleBackColor = true;
            this.buttonDelNode.Click += new System.EventHandler(this.buttonDelNode_Click);
            // 
            // buttonAddSubNode
            // 
            this.buttonAddSubNode.Enabled = false;
            this.buttonAddSubNode.Location = new System.Drawing.Point(100, 16);
            this.buttonAddSubNode.Name = "buttonAddSubNode";
            this.buttonAddSubNode.Size = new System.Drawing.Size(88, 30);
            this.buttonAddSubNode.TabIndex = 1;
            this.buttonAddSubNode.Text = "新增子节点";
            this.buttonAddSubNode.UseVisualStyleBackColor = true;
            this.buttonAddSubNode.Click += new System.EventHandler(this.buttonAddSubNode_Click);
            // 
            // buttonAddNode
            // 
            this.buttonAddNode.Enabled = false;
            this.buttonAddNode.Location = new System.Drawing.Point(6, 16);
            this.buttonAddNode.Name = "buttonAddNode";
            this.buttonAddNode.Size = new System.Drawing.Size(88, 30);
            this.buttonAddNode.TabIndex = 0;
            this.buttonAddNode.Text = "新增节点";
            this.buttonAddNode.UseVisualStyleBackColor = true;
            this.buttonAddNode.Click += new System.EventHandler(this.buttonAddNode_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Location = new System.Drawing.Point(961, 619);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 30);
            this.buttonOk.TabIndex = 2;
            this.buttonOk.Text = "确定";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(1061, 619);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 30);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // textBoxPartName
            // 
            this.textBoxPartName.Location = new System.Drawing.Point(602, 621);
            this.textBoxPartName.Name = "textBoxPartName";
            this.textBoxPartName.Size = new System.Drawing.Size(108, 23);
            this.textBoxPartName.TabIndex = 4;
            this.textBoxPartName.TextChanged += new System.EventHandler(this.textBoxPartName_TextChanged);
            this.textBoxPartName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBoxPartName_KeyDown);
            this.textBoxPartName.LostFocus += new System.EventHandler(this.textBoxPartName_LostFocus);
            // 
            // buttonExpandAll
            // 
            this.buttonExpandAll.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonExpandAll.Location = new System.Drawing.Point(263, 621);
            this.buttonExpandAll.Name = "buttonExpandAll";
            this.buttonExpandAll.Size = new System.Drawing.Size(28, 28);
            this.buttonExpandAll.TabIndex = 5;
            this.buttonExpandAll.Text = "+";
            this.buttonExpandAll.UseVisualStyleBackColor = true;
            this.buttonExpandAll.Click += new System.EventHandler(this.buttonExpandAll_Click);
            // 
            // buttonShrinkAll
            // 
            this.buttonShrinkAll.Font = new System.Drawing.Font("微软雅黑", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.buttonShrinkAll.Location = new System.Drawing.Point(299, 621);
            this.buttonShrinkAll.Name = "buttonShrinkAll";
            this.buttonShrinkAll.Size = new System.Drawing.Size(28, 28);
            this.buttonShrinkAll.TabIndex = 6;
            this.buttonShrinkAll.Text = "-";
            this.buttonShrinkAll.UseVisualStyleBackColor = true;
            this.buttonShrinkAll.Click += new System.EventHandler(this.buttonShrinkAll_Click);
            // 
            // MappingRuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1143, 657);
            this.Controls.Add(this.buttonShrinkAll);
            this.Controls.Add(this.buttonExpandAll);
            this.Controls.Add(this.textBoxPartName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "MappingRuleForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "映射规则库";
            this.Load += new System.EventHandler(this.MappingRuleForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        private TreeView treeViewRule;
        private System.Windows.Forms.Button buttonDelRule;
        private System.Windows.Forms.Button buttonAddRule;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonRENRule;
        private Button buttonMovedown;
        private Button buttonMoveup;
        private Button buttonDelNode;
        private Button buttonAddSubNode;
        private Button buttonAddNode;
        private TextBox textBoxRearch;
        private TreeListView treeListViewPart;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private ImageList imageList1;
        private TextBox textBoxPartName;
        private TreeListView treeListViewSearchResult;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Button buttonExpandAll;
        private Button buttonShrinkAll;
    }
}
