/*
 * Lets the user copy bill items from one element type to others. Both trees are built from the
 * same family data, and each leaf node's Name holds a type unique ID that keys
 * m_EleTypeGuidToBill. Selecting a source leaf fills the list with that type's bills. Checking
 * list rows and target leaves, then pressing a copy button, appends new SCustomBillData entries to
 * each target's dictionary, or replaces them. RvtFamilyInfo must be set before the form loads, or
 * both trees stay empty; EleTypeGuidToBill must be set before a source is selected or a copy runs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RVTMappingPDS;

namespace WeltaDor
{
    public partial class CopyBillForm : Form
    {
        /// <summary>
        /// Tree source, keyed as type category → family name → family data, whose
        /// MapElementTypeData holds the leaf types.
        /// </summary>
        private Dictionary<string, Dictionary<string, SRVTFamilyData>> m_rvtFamilyInfo;
        /// <summary>
        /// Bill data per type unique ID; CopyBill edits the dictionaries held by these entries
        /// directly.
        /// </summary>
        private Dictionary<string, SElementTypeBillData> m_EleTypeGuidToBill;
        private SElementTypeBillData m_SelectedEleTypeBill;
        private string m_SourceSelectedTypeID = null;

        public CopyBillForm()
        {
            InitializeComponent();
        }

        public Dictionary<string, Dictionary<string, SRVTFamilyData>> RvtFamilyInfo
        {
            set { m_rvtFamilyInfo = value; }
        }

        public Dictionary<string, SElementTypeBillData> EleTypeGuidToBill
        {
            set { m_EleTypeGuidToBill = value; }
        }

        /// <summary>
        /// Builds three levels (category, family, type); only type nodes get a Name, and that Name
        /// is the lookup key used in the later handlers.
        /// </summary>
        private void InitTreeView(TreeView treeView)
        {
            List<TreeNode> listTreeNode = new List<TreeNode>();
            treeView.LabelEdit = true;
            //构件类型
            foreach (KeyValuePair<string, Dictionary<string, SRVTFamilyData>> familyTypeInfo in m_rvtFamilyInfo)
            {
                TreeNode familyTypeNode = new TreeNode();
                familyTypeNode.Text = familyTypeInfo.Key;
                treeView.Nodes.Add(familyTypeNode);

                //族类型名称
                foreach (KeyValuePair<string, SRVTFamilyData> familyInfo in familyTypeInfo.Value)
                {
                    TreeNode familyNode = new TreeNode();
                    familyNode.Text = familyInfo.Key;
                    familyTypeNode.Nodes.Add(familyNode);
                    
                    //族类型实例类型信息
                    foreach (KeyValuePair<string, SRvtElementTypeData> typeInfo in familyInfo.Value.MapElementTypeData)
                    {
                        TreeNode typeNode = new TreeNode();
                        String strTypeUniqueID = typeInfo.Value.strUniqueId;
                        typeNode.Text = typeInfo.Key;
                        typeNode.Name = strTypeUniqueID;
                        familyNode.Nodes.Add(typeNode);
                    }
                }
                listTreeNode.Add(familyTypeNode);
            }
            // Expands only the top-level category nodes; family nodes stay collapsed.
            for (int i = listTreeNode.Count - 1; i >= 0; i--)
            {
                listTreeNode[i].Expand();
            }
        }

        /// <summary>
        /// Sets the node and then every descendant depth-first, so a whole subtree ends up in one
        /// state.
        /// </summary>
        private void SetNodeCheckedStatus(TreeNode node, bool bChecked)
        {
            node.Checked = bChecked;
            foreach (TreeNode childNode in node.Nodes)
            {
                SetNodeCheckedStatus(childNode, bChecked);        
            }
        }

        /// <summary>
        /// Adds one list row per bill. The code comes from the dictionary key, so bills sharing a
        /// code appear as consecutive rows in the dictionary's enumeration order.
        /// </summary>
        private void InsertSelectedElementTypeBill()
        {
            Dictionary<string, List<SCustomBillData>> codeToBill = m_SelectedEleTypeBill.mapElementTypeGuidToBillData;
            // A type entry with no bill dictionary leaves the list empty.
            if (codeToBill == null)
            {
                return;
            }

            foreach (KeyValuePair<string, List<SCustomBillData>> kv in codeToBill)
            {
                foreach (SCustomBillData bill in kv.Value)
                {
                    stRowData row = new stRowData();
                    row.strIndex = bill.nIndex.ToString();
                    row.strCode = kv.Key;
                    row.strName = bill.strName;
                    row.strTrait = bill.strTrait;
                    row.strUnit = bill.strUnit;
                    row.strFormula = bill.strFormula;
                    AddRowData(ref row);
                }
            }
        }

        /// <summary>
        /// The empty first cell fills the blank checkbox column; the subitem order must match both
        /// the column headers and the indices read back in GetCheckedBill.
        /// </summary>
        private void AddRowData(ref stRowData stRow)
        {
            TreeListViewItem item = new TreeListViewItem("");
            item.SubItems.Add(stRow.strIndex);
            item.SubItems.Add(stRow.strCode);
            item.SubItems.Add(stRow.strName);
            item.SubItems.Add(stRow.strTrait);
            item.SubItems.Add(stRow.strUnit);
            item.SubItems.Add(stRow.strFormula);
            listViewBill.Items.Add(item);
        }

        /// <summary>
        /// Reads rows back by subitem position: 2 code, 3 name, 4 trait, 5 unit, 6 formula. The
        /// shown sequence number in subitem 1 is not kept, because CopyBill assigns new ones.
        /// </summary>
        private List<BillInfo> GetCheckedBill()
        {
            List<BillInfo> listBillInfo = new List<BillInfo>(); 
            foreach (ListViewItem item in listViewBill.Items)
            {
                if (item.Checked)
                {
                    BillInfo bilInfo = new BillInfo();
                    bilInfo.code = item.SubItems[2].Text;
                    bilInfo.projName = item.SubItems[3].Text;
                    bilInfo.projTrait = item.SubItems[4].Text;
                    bilInfo.unit = item.SubItems[5].Text;
                    bilInfo.formula = item.SubItems[6].Text;
                    listBillInfo.Add(bilInfo);
                }
            }

            return listBillInfo;
        }

        /// <summary>
        /// Collects only checked leaves. A checked branch node adds nothing itself; its children
        /// count only if they are checked too.
        /// </summary>
        private void GetCheckedNode(TreeNodeCollection nodes, List<TreeNode> selNodes)
        {
            foreach (TreeNode childNode in nodes)
            {
                if (childNode.Nodes.Count > 0)
                {
                    GetCheckedNode(childNode.Nodes, selNodes);
                }
                else
                {
                    if (childNode.Checked)
                    {
                        selNodes.Add(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// bOverride true clears each target's existing bills before inserting; false appends after
        /// them.
        /// </summary>
        private void CopyBill(bool bOverride)
        {
            //选中的清单项
            List<BillInfo> listBillInfo = GetCheckedBill();
            // With no checked rows, the targets are left untouched even in overwrite mode.
            if (listBillInfo.Count == 0)
            {
                return;
            }

            List<TreeNode> selTypeNode = new List<TreeNode>();
            GetCheckedNode(treeViewTarget.Nodes, selTypeNode);
            foreach (TreeNode singleNode in selTypeNode)
            {
                string guidStr = singleNode.Name;
                SElementTypeBillData typeBill;
                //单个实例对象，类型GUID
                if (m_EleTypeGuidToBill.TryGetValue(guidStr, out typeBill))
                {
                    if (bOverride)//覆盖，清空实例对象原有清单构件
                    {
                        typeBill.mapElementTypeGuidToBillData.Clear();
                    }
                    //统计编码数
                    int nIndex = 0;
                    foreach (KeyValuePair<string, List<SCustomBillData>> keyValuePair in typeBill.mapElementTypeGuidToBillData)
                    {
                        nIndex += keyValuePair.Value.Count;
                    }

                    //插入选中的清单数据
                    foreach (BillInfo bill in listBillInfo)
                    {
                        List<SCustomBillData> billList;
                        // A new code gets its own list. An existing code is appended to, so
                        // copying the same bill twice yields duplicate entries.
                        if (!typeBill.mapElementTypeGuidToBillData.TryGetValue(bill.code, out billList))
                        {
                            billList = new List<SCustomBillData>();
                            typeBill.mapElementTypeGuidToBillData.Add(bill.code, billList);
                        }
                        SCustomBillData customBill = new SCustomBillData();
                        customBill.strName = bill.projName;
                        customBill.strTrait = bill.projTrait;
                        customBill.strUnit = bill.unit;
                        customBill.strFormula = bill.formula;
                        nIndex += 1;
                        customBill.nIndex = nIndex;
                        billList.Add(customBill);
                    }
                }

            }
            
            return;
        }

        private void CopyBillForm_Load(object sender, EventArgs e)
        {
            // Without family data, neither tree is built.
            if (null == m_rvtFamilyInfo)
            {
                return;
            }
            InitTreeView(treeViewSource);
            InitTreeView(treeViewTarget);
        }

        /// <summary>
        /// Applies the header checkbox's state to every row currently in the list.
        /// </summary>
        private void CheckBoxAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listViewBill.Items)
            {
                item.Checked = (sender as CheckBox).Checked;
            }
        }

        /// <summary>
        /// Setting Checked on the children raises AfterCheck for each of them as well, so a check
        /// on a category or family propagates down to all its type leaves.
        /// </summary>
        private void treeViewTarget_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode newNode = e.Node;

            foreach (TreeNode singleNode in newNode.Nodes)
            {
                SetNodeCheckedStatus(singleNode, newNode.Checked);
            }
        }

        private void treeViewSource_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The list is cleared first, so selecting a branch node, or a type with no bill entry,
            // leaves it empty.
            listViewBill.Items.Clear();
            if (null == m_EleTypeGuidToBill)
            {
                return;
            }

            //非实例类型节点，不需要操作
            if (e.Node.Nodes.Count > 0)
            {
                return;
            }

            m_SourceSelectedTypeID = e.Node.Name;
            m_SelectedEleTypeBill = null;
            // The out argument resets m_SelectedEleTypeBill when there is no match, so a stale
            // selection is never displayed.
            if (m_EleTypeGuidToBill.TryGetValue(m_SourceSelectedTypeID, out m_SelectedEleTypeBill))
            {
                InsertSelectedElementTypeBill();
            }
        }

        private void buttonIncrementalCpy_Click(object sender, EventArgs e)
        {
            CopyBill(false);
        }

        private void buttonCoverCpy_Click(object sender, EventArgs e)
        {
            CopyBill(true);
        }

        /// <summary>
        /// Turns off label editing, which InitTreeView enabled, once the tree is clicked.
        /// </summary>
        private void treeViewSource_MouseClick(object sender, MouseEventArgs e)
        {
            treeViewSource.LabelEdit = false;
        }

        private void treeViewTarget_MouseClick(object sender, MouseEventArgs e)
        {
            treeViewTarget.LabelEdit = false;
        }
    }
}
