/*
 * Read-only dialog showing a rule library's part tree. On load it fills a two-column tree list
 * (part name and keyword) recursively from SelectedRuleLib and expands it. The caller sets
 * SelectedRuleLib before showing the dialog; if it is left null, the dialog opens empty with its
 * default title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    /// <summary>
    /// 查看规则库（只读）
    /// </summary>
    public class CheckRuleLibForm : Form
    {
        private TreeListView treeListViewPart;
        private ColumnHeader columnHeaderName;
        private ColumnHeader columnHeaderKeyword;
        private Button buttonClose;

        public CheckRuleLibForm()
        {
            InitializeComponent();
        }

        public LBPartNode SelectedRuleLib { get; set; }

        private void InitializeComponent()
        {
            treeListViewPart = new TreeListView();
            columnHeaderName = new ColumnHeader();
            columnHeaderKeyword = new ColumnHeader();
            buttonClose = new Button();
            SuspendLayout();
            columnHeaderName.Text = "部位名称";
            columnHeaderName.Width = 300;
            columnHeaderKeyword.Text = "关键字";
            columnHeaderKeyword.Width = 300;
            treeListViewPart.Columns.AddRange(new ColumnHeader[] { columnHeaderName, columnHeaderKeyword });
            treeListViewPart.GridLines = true;
            treeListViewPart.Location = new Point(12, 12);
            treeListViewPart.Size = new Size(620, 420);
            buttonClose.Location = new Point(557, 442);
            buttonClose.Size = new Size(75, 26);
            buttonClose.Text = "关闭";
            buttonClose.DialogResult = DialogResult.Cancel;
            CancelButton = buttonClose;
            ClientSize = new Size(644, 480);
            Controls.Add(treeListViewPart);
            Controls.Add(buttonClose);
            CommonTools.SetDialogStyle(this);
            Text = "查看规则库";
            Load += new EventHandler(CheckRuleLibForm_Load);
            ResumeLayout(false);
        }

        /// <summary>
        /// Depth first: each sub-part's own children are added to its item before that item joins
        /// the collection. A node with no children adds nothing.
        /// </summary>
        private void AddPartItems(LBPartNode partNode, TreeListViewItemCollection items)
        {
            if (!partNode.HasChildPartNode)
                return;

            foreach (LBPartNode subNode in partNode.SubPartNodes)
            {
                TreeListViewItem item = new TreeListViewItem(subNode.Name);
                item.SubItems.Add(subNode.KeyWord);
                AddPartItems(subNode, item.Items);
                items.Add(item);
            }
        }

        private void CheckRuleLibForm_Load(object sender, EventArgs e)
        {
            if (null == SelectedRuleLib)
                return;

            Text = "查看规则库 - " + SelectedRuleLib.Name;
            // BeginUpdate and EndUpdate wrap the whole fill and expand, so the list redraws once.
            treeListViewPart.BeginUpdate();
            AddPartItems(SelectedRuleLib, treeListViewPart.Items);
            treeListViewPart.ExpandAll();
            treeListViewPart.EndUpdate();
        }
    }
}
