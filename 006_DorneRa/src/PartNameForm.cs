/*
 * A modal dialog that shows a rule library's part tree and returns one leaf part. The caller sets
 * CurPartNodeLib before showing it. On Load the library's child nodes are added recursively, and
 * each tree node's Tag holds its LBPartNode. OK or a double-click accepts only a leaf, then fills
 * the path and node ID properties.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    /// <summary>
    /// 从规则库中选择一个末端部位
    /// </summary>
    public class PartNameForm : Form
    {
        private TreeView treeViewPart;
        private Button buttonOK;
        private Button buttonCancel;

        public PartNameForm()
        {
            InitializeComponent();
        }

        public LBPartNode CurPartNodeLib { get; set; }

        /// <summary>
        /// 选中部位的路径，如 墙/外墙
        /// </summary>
        public string SelectedTreeNodeValue { get; private set; }

        public string SelectedTreeNodeID { get; private set; }

        /// <summary>
        /// HideSelection is off so the chosen node stays highlighted while a button has focus.
        /// </summary>
        private void InitializeComponent()
        {
            treeViewPart = new TreeView();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            treeViewPart.HideSelection = false;
            treeViewPart.Location = new Point(12, 12);
            treeViewPart.PathSeparator = "/";
            treeViewPart.Size = new Size(360, 360);
            treeViewPart.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(treeViewPart_NodeMouseDoubleClick);
            ClientSize = new Size(384, 420);
            Controls.Add(treeViewPart);
            CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(216, 382), new EventHandler(buttonOK_Click));
            CommonTools.SetDialogStyle(this);
            Text = "选择部位";
            Load += new EventHandler(PartNameForm_Load);
            ResumeLayout(false);
        }

        private void AddPartNodes(LBPartNode partNode, TreeNodeCollection nodes)
        {
            if (!partNode.HasChildPartNode)
                return;

            foreach (LBPartNode subNode in partNode.SubPartNodes)
            {
                TreeNode node = nodes.Add(subNode.Name);
                node.Tag = subNode;
                AddPartNodes(subNode, node.Nodes);
            }
        }

        private void PartNameForm_Load(object sender, EventArgs e)
        {
            if (null == CurPartNodeLib)
                return;

            // The library node itself is not added, so FullPath starts at its first child level,
            // for example 墙/外墙 with the "/" separator.
            AddPartNodes(CurPartNodeLib, treeViewPart.Nodes);
            treeViewPart.ExpandAll();
        }

        private void treeViewPart_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewPart.SelectedNode = e.Node;
            buttonOK_Click(sender, e);
        }

        /// <summary>
        /// 只接受末端部位；路径与GetSubPartNodeLevelInfo的格式相同
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewPart.SelectedNode;
            LBPartNode partNode = node == null ? null : node.Tag as LBPartNode;
            // No selection, an untagged node and a node with children all give the same prompt,
            // and the dialog stays open.
            if (null == partNode || partNode.HasChildPartNode)
            {
                MessageBox.Show("请选择末端部位！", "模型助手-提示");
                return;
            }
            SelectedTreeNodeValue = node.FullPath;
            SelectedTreeNodeID = partNode.NodeID;
            DialogResult = DialogResult.OK;
        }
    }
}
