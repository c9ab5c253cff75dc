/*
 * Lets the user attach bill items from a bill library to Revit element types and edit them in a
 * grid. On load it builds the family tree from the manager singleton (category, then family, then
 * type, where each type node is named by its unique id), loads the internal library's chapter
 * tree, and starts a thread that loads the internal bill data. Selecting a type node binds
 * m_SelectedElementType, reads its geometry parameters and rebuilds the grid from its
 * mapElementTypeGuidToBillData. That map is keyed by bill code, and each entry's nIndex ties it to
 * the number in the grid's first column. Inserts, deletes and code edits write into the map, and
 * insert and delete then clear the grid, rebuild it from the map and sort it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RVTMappingPDS;
using WeltaDor.ShowDialog.Bill;


namespace WeltaDor
{
    public partial class ShowBillForm : Form
    {
        /// <summary>
        /// Category name → family name → family data, whose MapElementTypeData maps type names to
        /// entries carrying strUniqueId and listFamilyInstace. Fetched once from the manager,
        /// reused by every tree walk, and handed to the copy dialog.
        /// </summary>
        private Dictionary<string, Dictionary<string, SRVTFamilyData>> m_CateNameToFamilyDataDic;
        /// <summary>
        /// Root of the internal library's chapter tree. Each treeViewBillLib node's Name holds a
        /// chapter id as text, and GetChapterById resolves it against this root.
        /// </summary>
        private CBillDirectory m_BilRootlDir;
        private CBillDirectory m_curSelBillDir;
        /// <summary>
        /// Bill data of the type chosen in the family tree. Its map goes from bill code to the
        /// custom bills using that code, and the empty-string key holds the one row inserted
        /// without a code. Null until a type node is selected.
        /// </summary>
        private SElementTypeBillData m_SelectedElementType;
        /// <summary>
        /// Unique id of the selected type, matched by FindCurSelEleTypeIns; set to empty when a
        /// category or family node is selected.
        /// </summary>
        private string m_strCurSelEleTypeGuid;
        /// <summary>
        /// Bills currently listed in listViewBillInfo, keyed by code; the double-click handler
        /// looks items up here by their text. Each chapter click and each search replaces it.
        /// </summary>
        private Dictionary<string, SRvtBillData> m_mapCurSelBillDir;
        /// <summary>
        /// External bills, fetched during library setup; the combo only offers the external entry
        /// when this is non-empty.
        /// </summary>
        private Dictionary<string, SRvtBillData> m_mapExternalBill;
        /// <summary>
        /// Type unique id → type bill data. A family tree node counts as a selectable type only if
        /// its Name is a key here.
        /// </summary>
        private Dictionary<string, SElementTypeBillData> m_mapGuidToEleTypeBill;
        /// <summary>
        /// Geometry parameters of one instance of the selected type; GetFormula and the formula
        /// checker accept names from this list and from m_listSelEleTypeParam.
        /// </summary>
        private List<Parameter> m_listInstanceParam;
        private List<Parameter> m_listSelEleTypeParam;
        /// <summary>
        /// Created on first use and then kept, so the HasCalculated flag and the quantities set by
        /// the calculate button are still there when the report button is pressed.
        /// </summary>
        private WeltaDor.ShowDialog.Bill.CalculationReportForm m_CalReportForm = null;
        /// <summary>
        /// 公式检查类
        /// </summary>
        private CheckBillFormula m_CheckBillFormula;
        
        /// <summary>
        /// Only builds the controls and the formula checker; all data loading waits for the Load
        /// event.
        /// </summary>
        public ShowBillForm()
        {
            InitializeComponent();
            m_CheckBillFormula = new CheckBillFormula();
        }

        /// <summary>
        /// Fills treeViewFamily in three levels. Only the type nodes get a Name (the type's unique
        /// id), which is how treeViewFamily_AfterSelect tells types from category and family nodes.
        /// Returns false when there is no family data; otherwise it returns the result of
        /// loadLocalBillInfo, and the last selected node is restored only when that call succeeds.
        /// </summary>
        private bool InitializeFamilyTreeView()
        {
            if (null == m_CateNameToFamilyDataDic)
            {
                // Fetched only once; later calls reuse the cached dictionary.
                m_CateNameToFamilyDataDic = CRevitSetBillMgr.GetInstancePtr().GetRvtInstance();
            }
            if (null == m_CateNameToFamilyDataDic)
            {
                return false;
            }
            // Read before loadLocalBillInfo runs, so the selection restored below is checked
            // against the map returned here.
            m_mapGuidToEleTypeBill = CRevitSetBillMgr.GetInstancePtr().GetElementTypeBillData();
            List<TreeNode> treeLevelNodes = new List<TreeNode>();
            treeViewFamily.LabelEdit = true;
            foreach (var entry in m_CateNameToFamilyDataDic)
            {
                TreeNode categoryNodes = new TreeNode();
                categoryNodes.Text = entry.Key;
                treeViewFamily.Nodes.Add(categoryNodes);
                foreach (var secondEntry in entry.Value)
                {
                    TreeNode instanceNode = new TreeNode();
                    instanceNode.Text = secondEntry.Key;
                    categoryNodes.Nodes.Add(instanceNode);
                    foreach (var thirdEntry in secondEntry.Value.MapElementTypeData)
                    {
                        TreeNode secondLevelNode = new TreeNode();
                        string guid = thirdEntry.Value.strUniqueId;
                        secondLevelNode.Text = thirdEntry.Key;
                        secondLevelNode.Name = guid;
                        instanceNode.Nodes.Add(secondLevelNode);
                    }
                }
                treeLevelNodes.Add(categoryNodes);
            }
            // Expands each category node, starting from the last one; family nodes stay collapsed
            // unless prenode opens them.
            for (int i = treeLevelNodes.Count - 1; i >= 0; i--)
            {
                treeLevelNodes[i].Expand();
            }
            //设置最近记录的节点
            bool flag = CRevitSetBillMgr.GetInstancePtr().loadLocalBillInfo();
            // SetLastRecordedNode selects a node, which raises AfterSelect and loads that type's
            // bills into the grid before the library is set up.
            if (flag)
                SetLastRecordedNode();
            return flag;
        }

        /// <summary>
        /// Loads the internal library file once, then fills the chapter tree and the library combo.
        /// If the path cannot be built, the library does not load or the root is null, it returns
        /// early and leaves both the tree and the combo empty.
        /// </summary>
        private void InitializeBillLibTreeView()
        {
            //加载清单库
            if (null == m_BilRootlDir)
            {
                String strFilePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                // Trims the assembly file name from the path, e.g. "X\Y\plugin.dll" gives "X\Y",
                // and then the library file is looked for in "X\Y\..", the parent folder.
                int index = strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                String strDirPath;
                if (-1 != index)
                {
                    strDirPath = strFilePath.Remove(index, strFilePath.Length - index);
                }
                else
                {
                    return;
                }
                strDirPath = System.IO.Path.Combine(strDirPath, "..", "全国2013建设工程工程量计算规范.qdk");
                bool bRtn = CRevitSetBillMgr.GetInstancePtr().LoadInternalBillLib(strDirPath, false);
                if (!bRtn)
                {
                    return;
                }
                m_BilRootlDir = CRevitSetBillMgr.GetInstancePtr().GetBillDirectory();
                if (null == m_BilRootlDir)
                {
                    return;
                }
            }
            
            // The tree is built here before the combo has any items. Setting SelectedIndex to 0
            // below raises SelectedIndexChanged, which clears the tree and calls AddCharapterDir
            // again, so the tree is built twice.
            AddCharapterDir();
            comboBoxBillLibs.Items.Add("全国2013建设工程工程量清单");
            m_mapExternalBill = CRevitSetBillMgr.GetInstancePtr().GetExternalBillData();
            // The external entry is added only when external data exists, so index 0 is always the
            // internal library.
            if (m_mapExternalBill.Count > 0)
            {
                comboBoxBillLibs.Items.Add("外部导入清单");
            }
            comboBoxBillLibs.SelectedIndex = 0;
        }


        /// <summary>
        /// 添加章目录
        /// </summary>
        private void AddCharapterDir()
        {
            // Rebuilds the chapter tree from m_BilRootlDir. Each node's Name is the chapter id as
            // text, which treeViewBillLib_NodeMouseClick parses back with int.Parse, and child
            // chapters are added recursively. Only the top-level nodes are expanded.
            treeViewBillLib.LabelEdit = true;

            List<TreeNode> treeLevelNodes = new List<TreeNode>();
            foreach (CBillDirectory billDir in m_BilRootlDir.GetChildChapter())
            {
                TreeNode node = new TreeNode();
                node.Name = billDir.GetChapterDirId().ToString();
                node.Text = billDir.GetChapterInfo().strChapterName;
                treeViewBillLib.Nodes.Add(node);
                LoadChildBillLibToTreeView(node, billDir.GetChildChapter());
                treeLevelNodes.Add(node);
            }
            for (int i = treeLevelNodes.Count - 1; i >= 0; i--)
            {
                treeLevelNodes[i].Expand();
            }
            treeViewBillLib.LabelEdit = false;
        }

        /// <summary>
        /// Walks a chapter recursively. Only chapters without children add their bills, so clicking
        /// a top-level chapter lists every bill under it. The callers must reset m_mapCurSelBillDir
        /// first, because a code already in it is skipped: two sub-chapters that share a code add
        /// only one list item.
        /// </summary>
        private void InitializeBillLibListView(CBillDirectory billDir)
        {
            List<CBillDirectory> childChapters = billDir.GetChildChapter();
            if (childChapters.Count > 0)
            {
                foreach (CBillDirectory billDirChild in childChapters)
                {
                    InitializeBillLibListView(billDirChild);
                }
            }
            else
            {
                List<SRvtBillData> billDatas = billDir.GetQuota();
                foreach (SRvtBillData billData in billDatas)
                {
                    if (!m_mapCurSelBillDir.ContainsKey(billData.m_strIndex))
                    {
                        ListViewItem item = new ListViewItem();
                        item.Text = billData.m_strIndex;
                        item.SubItems.Add(billData.m_strName);
                        item.SubItems.Add(billData.m_strUnit);
                        listViewBillInfo.Items.Add(item);
                        m_mapCurSelBillDir.Add(billData.m_strIndex, billData);
                    }
                }
            }
        }

        /// <summary>
        /// Thread body: fills the manager's internal bill data in the background.
        /// </summary>
        private void ThreadLoadBillDataProc()
        {
            CRevitSetBillMgr.GetInstancePtr().LoadInternalBillData();
        }

        /// <summary>
        /// Adds one tree node per child chapter with the same Name/Text scheme as AddCharapterDir
        /// and recurses to any depth; these nodes are not expanded.
        /// </summary>
        private void LoadChildBillLibToTreeView(TreeNode node, List<CBillDirectory> childChapter)
        {
            foreach (CBillDirectory billDir in childChapter)
            {
                TreeNode childNode = new TreeNode();
                childNode.Name = billDir.GetChapterDirId().ToString();
                childNode.Text = billDir.GetChapterInfo().strChapterName;
                node.Nodes.Add(childNode);
                LoadChildBillLibToTreeView(childNode, billDir.GetChildChapter());
            }
        }

        private void LoadBillDataBySubThread()
        {
            // The thread is started and never joined, so the Load handler returns without waiting
            // for the load to finish.
            Thread thread = new Thread(ThreadLoadBillDataProc);
            thread.Start();
        }

        /// <summary>
        /// Appends a library bill as a new last row and records it in the selected type's map under
        /// the bill's code. Its number is RowCount + 1, e.g. 3 rows gives index 4. The trait comes
        /// from GetProjectTrait. The formula is the unit's dimension, kept only if GetFormula finds
        /// a matching parameter name. Does nothing when no type is selected.
        /// </summary>
        private void AddSelQDKRowToDataGridRow(SRvtBillData billData)
        {
            if (null == m_SelectedElementType)
            {
                return;
            }
            List<SCustomBillData> listSelBillData = null;
            Dictionary<string, List<SCustomBillData>> mapBillData = m_SelectedElementType.mapElementTypeGuidToBillData;
            // A code already in use keeps one key, and its list gains one more entry, so the same
            // bill can appear on several rows.
            if (mapBillData.ContainsKey(billData.m_strIndex))
            {
                listSelBillData = mapBillData[billData.m_strIndex];
            }
            else
            {
                listSelBillData = new List<SCustomBillData>();
                mapBillData.Add(billData.m_strIndex, listSelBillData);
            }
            SCustomBillData newBillData = new SCustomBillData();
            stRowData stRow = new stRowData();
            int nCount = dataGridViewSelectedBill.RowCount + 1;
            stRow.strIndex = nCount.ToString();
            newBillData.nIndex = nCount;
            stRow.strCode = billData.m_strIndex;
            stRow.strName = billData.m_strName;
            newBillData.strName = billData.m_strName;
            stRow.strTrait = GetProjectTrait(ref billData); 
            newBillData.strTrait = stRow.strTrait;
            stRow.strUnit = billData.m_strUnit;
            newBillData.strUnit = billData.m_strUnit;
            string strDimension = CRevitSetBillMgr.GetInstancePtr().GetRvtDimension(billData.m_strUnit);
            stRow.strFormula = GetFormula(strDimension);
            newBillData.strFormula = stRow.strFormula;
            listSelBillData.Add(newBillData);
            // The row is appended directly instead of rebuilding the grid, and its number matches
            // newBillData.nIndex.
            AddDataGridViewData(ref stRow);
        }

        /// <summary>
        /// Prefers the joined characteristic names from m_vItem. It falls back to m_strTrait only
        /// when that list is empty, since a non-empty list always yields at least one ":".
        /// </summary>
        private string GetProjectTrait(ref SRvtBillData billData)
        {
            string strTrait = string.Empty;
            strTrait = GetBillCharacteristic(billData.m_vItem);
            if ("" == strTrait)
            {
                strTrait = billData.m_strTrait;
            }        
            return strTrait;
        }

        /// <summary>
        /// Keeps a candidate formula only if it is "1" or the name of a geometry parameter,
        /// checking the type's parameters before the instance's; anything else becomes "". For
        /// example, a dimension "Length" survives only if a parameter named "Length" exists.
        /// </summary>
        private string GetFormula(string strOldFormula)
        {
            if ("1" == strOldFormula)
            {
                return strOldFormula;
            }
            foreach (Parameter param in m_listSelEleTypeParam)
            {
                if (param.Definition.Name == strOldFormula)
                {
                    return strOldFormula;
                }
            }
            foreach (Parameter param in m_listInstanceParam)
            {
                if (param.Definition.Name == strOldFormula)
                {
                    return strOldFormula;
                }
            }
            return "";
        }

        /// <summary>
        /// 获取选中族类型的参数列表
        /// </summary>
        private void GetSelectedElementTypeParamers()
        {
            // Takes the first instance of the selected type, so m_SelectedElementType and
            // m_strCurSelEleTypeGuid must already be set.
            ElementId IntancelId = FindCurSelEleTypeIns();
            Element eleInstance = CRevitSetBillMgr.GetInstancePtr().GetElement(IntancelId);
            Element eleTypeIns = CRevitSetBillMgr.GetInstancePtr().GetElement(m_SelectedElementType.ElementTypeId);
            m_listInstanceParam
                 = CRevitSetBillMgr.GetInstancePtr().GetGeometryParams(eleInstance);
            m_listSelEleTypeParam
                = CRevitSetBillMgr.GetInstancePtr().GetGeometryParams(eleTypeIns);
        }

        /// <summary>
        /// 找到当前选中族类型下的某个族ID
        /// </summary>
        /// <returns></returns>
        private ElementId FindCurSelEleTypeIns()
        {
            // Linear search over all three levels for the entry whose strUniqueId equals the
            // selected id; returns that entry's first instance id, or null when no entry matches.
            foreach (var entry in m_CateNameToFamilyDataDic)
            {
                foreach (var secondEntry in entry.Value)
                {
                    foreach (var thirdEntry in secondEntry.Value.MapElementTypeData)
                    {
                        if (thirdEntry.Value.strUniqueId == m_strCurSelEleTypeGuid)
                        {
                            return thirdEntry.Value.listFamilyInstace[0];
                        }
                    }
                }
            }
            return null;
        }



        /// <summary>
        /// Joins characteristic names, each followed by ":", with CRLF between them. Names A and B
        /// give "A:\r\nB:", and an empty list gives "".
        /// </summary>
        private string GetBillCharacteristic(List<SBillItemCharacteristic> listChar)
        {
            string strChar = "";
            int nCount = listChar.Count;
            for (int i = 0; i < nCount; i++)
            {
                SBillItemCharacteristic item = listChar[i];
                if (i == nCount - 1)
                {
                    strChar += item.m_strName + ":";
                }
                else
                {
                    strChar += item.m_strName + ":\r\n";
                }
            }
            return strChar;
        }

        // 在树状结构中选择空的节点的时候控件的隐藏
        private void ShowControls(bool bHide)
        {
            // true enables all of these controls, false disables them; buttonCpyBill is not in the
            // list, so it keeps its state.
            treeViewBillLib.Enabled = bHide;
            listViewBillInfo.Enabled = bHide;
            dataGridViewSelectedBill.Enabled = bHide;
            buttonDelete.Enabled = bHide;
            buttonInsert.Enabled = bHide;
            comboBoxBillLibs.Enabled = bHide;
            textBoxSearch.Enabled = bHide;
            buttonSearch.Enabled = bHide;
            buttonCalQuantities.Enabled = bHide;
            buttonShowReport.Enabled = bHide;
        }
        //判断单元格是否是编辑公式的单元格
        private bool IsANonHeaderFormulaCell(DataGridViewCellEventArgs cellEvent)
        {
            // Row -1 is the column header row, so header clicks on the formula column do not
            // count.
            if(cellEvent.ColumnIndex == (int) CBillColumns.CFormula && cellEvent.RowIndex != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 插入清单数据到所选族类型
        /// </summary>
        private void InsertBillsIntoSelectedElemnetType()
        {
            // Rebuilds grid rows from the selected type's map, one row per custom bill. The code
            // column comes from the map key, so the empty-string key shows a blank code. A stored
            // formula that the checker rejects is shown empty, but the stored value itself is not
            // changed. Rows come out in dictionary order, so callers sort afterwards to restore
            // number order.
            Dictionary<string, List<SCustomBillData>> mapBillData = m_SelectedElementType.mapElementTypeGuidToBillData;
            if (null == mapBillData)
                return;
            foreach (var entry in mapBillData)
            {
                foreach (SCustomBillData billData in entry.Value)
                {
                    stRowData stRow = new stRowData();
                    stRow.strIndex = billData.nIndex.ToString();
                    stRow.strCode = entry.Key;
                    stRow.strName = billData.strName;
                    stRow.strTrait = billData.strTrait;
                    stRow.strUnit = billData.strUnit;
                    // Re-initialized for every row with the same two parameter lists before each
                    // check.
                    m_CheckBillFormula.InitializeDimension(m_listInstanceParam, m_listSelEleTypeParam);
                    if (m_CheckBillFormula.CheckData(billData.strFormula))
                    {
                        stRow.strFormula = billData.strFormula;
                    }
                    else
                    {
                        stRow.strFormula = "";
                    }
                    AddDataGridViewData(ref stRow);
                }
            }
        }

        /// <summary>
        /// Builds a row of six text cells in this order: index, code, name, trait, unit and
        /// formula. Cells are positional, so this order is what reads such as Cells[0] in the
        /// insert and delete handlers see.
        /// </summary>
        private void AddDataGridViewData(ref stRowData stRow)
        {
            DataGridViewRow row = new DataGridViewRow();
            //index
            DataGridViewTextBoxCell indexCell = new DataGridViewTextBoxCell();
            indexCell.Value = stRow.strIndex;
            row.Cells.Add(indexCell);
            //code
            DataGridViewTextBoxCell codeCell = new DataGridViewTextBoxCell();
            codeCell.Value = stRow.strCode;
            row.Cells.Add(codeCell);
            //name
            DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
            nameCell.Value = stRow.strName;
            row.Cells.Add(nameCell);
            //trait
            DataGridViewTextBoxCell  traitCell = new DataGridViewTextBoxCell();
            traitCell.Value = stRow.strTrait;
            row.Cells.Add(traitCell);
            //unit
            DataGridViewTextBoxCell  unitCell = new DataGridViewTextBoxCell();
            unitCell.Value = stRow.strUnit;
            row.Cells.Add(unitCell);
            //formula
            DataGridViewTextBoxCell  formulaCell = new DataGridViewTextBoxCell();
            formulaCell.Value = stRow.strFormula;
            row.Cells.Add(formulaCell);
            
           
            dataGridViewSelectedBill.Rows.Add(row);
        }

        /// <summary>
        /// Same six cells as AddDataGridViewData, but inserted at position nRow - 1. Callers pass
        /// the 1-based number, e.g. nRow 3 goes to row 2.
        /// </summary>
        private void InsetDataGridViewData(int nRow, ref stRowData stRow)
        {
            DataGridViewRow row = new DataGridViewRow();
            //index
            DataGridViewTextBoxCell indexCell = new DataGridViewTextBoxCell();
            indexCell.Value = stRow.strIndex;
            row.Cells.Add(indexCell);
            //code
            DataGridViewTextBoxCell codeCell = new DataGridViewTextBoxCell();
            codeCell.Value = stRow.strCode;
            row.Cells.Add(codeCell);
            //name
            DataGridViewTextBoxCell nameCell = new DataGridViewTextBoxCell();
            nameCell.Value = stRow.strName;
            row.Cells.Add(nameCell);
            //trait
            DataGridViewTextBoxCell traitCell = new DataGridViewTextBoxCell();
            traitCell.Value = stRow.strTrait;
            row.Cells.Add(traitCell);
            //unit
            DataGridViewTextBoxCell unitCell = new DataGridViewTextBoxCell();
            unitCell.Value = stRow.strUnit;
            row.Cells.Add(unitCell);
            //formula
            DataGridViewTextBoxCell formulaCell = new DataGridViewTextBoxCell();
            formulaCell.Value = stRow.strFormula;
            row.Cells.Add(formulaCell);

            dataGridViewSelectedBill.Rows.Insert(nRow - 1, row);
        }

        /// <summary>
        /// Sorts ascending on the current cell's column and does nothing when there is no current
        /// cell. The SortCompare handler compares the index column numerically.
        /// </summary>
        private void SortIndexColumn()
        {
            if (null == dataGridViewSelectedBill.CurrentCell)
                return;
            DataGridViewColumn column = dataGridViewSelectedBill.CurrentCell.OwningColumn;
            ListSortDirection order = ListSortDirection.Ascending;
            dataGridViewSelectedBill.Sort(column, order);
        }

        /// <summary>
        /// Case-sensitive substring search over the library chosen in the combo, matching code,
        /// then name, then unit. The continue statements make sure an entry whose code and name
        /// both match is added only once. For example, "0101" matches code "010101001". The result
        /// replaces m_mapCurSelBillDir, so double-clicking a result inserts it. An empty search
        /// text leaves the list as it is.
        /// </summary>
        private void SeachBill()
        {
            listViewBillInfo.Focus();
            string strSeach = textBoxSearch.Text;
            if ("" == strSeach)
                return;
            Dictionary<string, SRvtBillData> mapBillData = new Dictionary<string, SRvtBillData>();
            Dictionary<string, SRvtBillData> mapBillInstallation = null;

            // Any combo item other than the external label searches the internal bill data.
            string strItem = comboBoxBillLibs.SelectedItem.ToString();
            if ("外部导入清单" == strItem)
            {
                mapBillInstallation = CRevitSetBillMgr.GetInstancePtr().GetExternalBillData();
            }
            else
            {
                mapBillInstallation = CRevitSetBillMgr.GetInstancePtr().GetInternalBillData();
            }

            foreach (var entry in mapBillInstallation)
            {
                SRvtBillData billData = entry.Value;
               
                int nIndex = billData.m_strIndex.IndexOf(strSeach);
                if (-1 != nIndex)
                {
                    mapBillData.Add(entry.Key, entry.Value);
                    continue;
                }
                nIndex = billData.m_strName.IndexOf(strSeach);
                if (-1 != nIndex)
                {
                    mapBillData.Add(entry.Key, entry.Value);
                    continue;
                }
                nIndex = billData.m_strUnit.IndexOf(strSeach);
                if (-1 != nIndex)
                {
                    mapBillData.Add(entry.Key, entry.Value);
                }
                
            }
            // From here on, the double-click insert resolves items against the search result, not
            // the chapter that was clicked before.
            m_mapCurSelBillDir = mapBillData;
            listViewBillInfo.Items.Clear();
            listViewBillInfo.BeginUpdate();
            foreach (var entry in mapBillData)
            {
                SRvtBillData billData = entry.Value;
                ListViewItem item = new ListViewItem();
                item.Text = billData.m_strIndex;
                item.SubItems.Add(billData.m_strName);
                item.SubItems.Add(billData.m_strUnit);
                listViewBillInfo.Items.Add(item);
            }
            listViewBillInfo.EndUpdate();
        }

        /// <summary>
        /// Restores the type selected last time, as stored in the manager, but only if its id is
        /// still a known type; every root is walked.
        /// </summary>
        private void SetLastRecordedNode()
        {
            if (null == this.m_mapGuidToEleTypeBill)
            {
                return;
            }
            string strLastNode = null;
            strLastNode = CRevitSetBillMgr.GetInstancePtr().GetCurSelectedElementTypeGuid();
            if (strLastNode != null && this.m_mapGuidToEleTypeBill.ContainsKey(strLastNode))
            {
                foreach (TreeNode tn in this.treeViewFamily.Nodes)
                {
                    ErgodicTreeView(tn, strLastNode);
                }
            }
        }

        /// <summary>
        /// Depth-first walk. A node whose Name equals the id has its ancestors expanded and becomes
        /// the selection, which raises AfterSelect. The walk carries on after a match, so if two
        /// nodes shared a name the last one would stay selected.
        /// </summary>
        private void ErgodicTreeView(TreeNode tn, string strName)
        {
            if (null == tn)
            {
                return;
            }
            if (tn.Name.Equals(strName))
            {
                prenode(tn);
                this.treeViewFamily.SelectedNode = tn;
            }
            foreach (TreeNode ttn in tn.Nodes)
            {
                ErgodicTreeView(ttn, strName);
            }
        }
        /// <summary>
        /// Expands the chain of parents up to the level-0 root. For a type node at level 2, its
        /// family (level 1) is expanded first and then its category (level 0).
        /// </summary>
        private void prenode(TreeNode m)
        {
            //遍历添加节点的父节点，从它的根节点到叶子节点，一级一级的展开节点
            if (m.Parent.Text != null)
            {
                m.Parent.Expand();
                //判断是否遍历添加到了根节点，若是，退出循环，终结递归
                if (m.Parent.Level == 0)
                {
                    m.Parent.Expand();
                    return;
                }
                else
                {
                    //若添加节点的父节点非根节点，继续入栈，
                    //在出栈的时候一级一级的展开节点直至所在节点
                    prenode(m.Parent);
                }
            }
        }

        /// <summary>
        /// Puts a "..." button inside the editing panel, docked right, only while a Trait cell is
        /// being edited. Any button left from an earlier edit is removed first, because the grid
        /// reuses the same editing panel for each edit. The editing control fills the space that is
        /// left.
        /// </summary>
        private void DGV_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            Control[] cons = dataGridViewSelectedBill.EditingPanel.Controls.Find("__BUTTON__", true);
            if (cons.Length != 0)
                dataGridViewSelectedBill.EditingPanel.Controls.Remove(cons[0]);//找到已存在，直接删除
            if (dataGridViewSelectedBill.CurrentCell.ColumnIndex != (int)CBillColumns.CTrait) return;
            Button btn = new Button();
            btn.Name = "__BUTTON__";
            btn.BackColor = System.Drawing.SystemColors.Control;
            btn.Text = "...";
            btn.Width = 24;
            btn.Height = e.Control.Height;
            btn.Parent = this.dataGridViewSelectedBill.EditingPanel;
            btn.Dock = DockStyle.Right;

            e.Control.Dock = DockStyle.Fill;
            // A new handler goes on each new button, and the old button is removed along with its
            // handler.
            btn.Click += B_Click;
        }
        //点击按钮，弹出编辑特征的窗口
        private void B_Click(object sender, EventArgs e)
        {
            // Opens the trait editor with the text currently in the edit box. On OK the text is
            // written back into the editing control, so it is committed by the grid's normal
            // end-of-edit and then stored by CellValueChanged.
            string strContent = dataGridViewSelectedBill.EditingControl.Text;
            ShowTraitEditForm traitForm = new ShowTraitEditForm();
            traitForm.SetRichTextViewValue(strContent);
            traitForm.ShowDialog();
            if (DialogResult.OK == traitForm.DialogResult)
            {
                string strValue = traitForm.GetRichTextViewValue();
                dataGridViewSelectedBill.EditingControl.Text = strValue;
            }
        }

        /// <summary>
        /// Tries the internal library first; only if the code is not found there does it try the
        /// external library.
        /// </summary>
        private bool GetBillDataByIndex(string strIndex, ref SRvtBillData data)
        {
            bool bRes = false;
            bRes = CRevitSetBillMgr.GetInstancePtr().GetBillDataByIndex(strIndex, ref data);
            if (!bRes)
            {
                bRes = CRevitSetBillMgr.GetInstancePtr().GetExBillDataByIndex(strIndex, ref data);
            }
            return bRes;
        }

        /// <summary>
        /// Reloads the grid from the selected type's map, for example after the copy dialog,
        /// re-reading the geometry parameters first. Does nothing when no type is selected.
        /// </summary>
        private void RefreshSelectedElementTypeNode()
        {
            if (null == m_SelectedElementType)
            {
                return;
            }
            dataGridViewSelectedBill.Rows.Clear();
            GetSelectedElementTypeParamers();
            InsertBillsIntoSelectedElemnetType();
            SortIndexColumn();
        }
        #region event

        /// <summary>
        /// The family tree is built first, and it may already select a node; then the library is
        /// set up and the background load is started.
        /// </summary>
        private void ShowBillForm_Load(object sender, EventArgs e)
        {
            InitializeFamilyTreeView();
            InitializeBillLibTreeView();
            LoadBillDataBySubThread();
        }

        /// <summary>
        /// If no whole rows are selected, the rows of the selected cells are selected instead, and
        /// the user is asked to confirm. The grid rows are removed and their numbers collected;
        /// each number is then taken out of the map and every larger nIndex is lowered by one, so
        /// numbers stay gapless. Keys left with an empty list are dropped, and the grid is rebuilt.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (0 == dataGridViewSelectedBill.RowCount)
            {
                return;
            }
            int selectedCellsCount = 0;
            int selectedRowsCount = 0;
            selectedRowsCount = dataGridViewSelectedBill.SelectedRows.Count;
            if (0 == selectedRowsCount)
            {
                selectedCellsCount = dataGridViewSelectedBill.SelectedCells.Count;
                if (0 != selectedCellsCount)
                {
                    List<int> rowsIndexSet = new List<int>();
                    for (int index = 0; index < selectedCellsCount; index++)
                    {
                        int rowIndex = dataGridViewSelectedBill.SelectedCells[index].RowIndex;
                        if (!rowsIndexSet.Contains(rowIndex))
                        {
                            rowsIndexSet.Add(rowIndex);
                        }
                    }
                    foreach (var index in rowsIndexSet)
                    {
                        // Selecting the rows turns a cell selection into a row selection, so the
                        // removal loop below can work from SelectedRows alone.
                        dataGridViewSelectedBill.Rows[index].Selected = true;
                    }
                    selectedRowsCount = dataGridViewSelectedBill.SelectedRows.Count;
                }
                else
                {
                    TaskDialog.Show("提示", "请选择需要删除的行数据!");
                    return;
                }
            }

            TaskDialog delTaskDialog = new TaskDialog("提示")
            {
                MainContent = "是否继续删除所选行数据？"
            };
            delTaskDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "是");
            delTaskDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "否");
            TaskDialogResult res = delTaskDialog.Show();
            // Only the "是" link continues; closing the dialog or choosing "否" cancels the delete.
            if ((int)TaskDialogCommandLinkId.CommandLink1 != (int)res)
            {
                return;
            }
            //这里的搜索次数，计算了插入的次数，但是没有去除掉重复的删除，所以维度可能会过大
            List<int> listDelIndex = new List<int>();
            //首先移除dataGridView的数据
            for (int i = selectedRowsCount; i > 0; i--)
            {
                // Works from the last selected row backwards, reading the number before RemoveAt,
                // because each removal shrinks SelectedRows.
                int nIndex = System.Convert.ToInt32(dataGridViewSelectedBill.SelectedRows[i - 1].Cells[0].Value);
                dataGridViewSelectedBill.Rows.RemoveAt(dataGridViewSelectedBill.SelectedRows[i - 1].Index);
                listDelIndex.Add(nIndex);
            }
            // Sorted largest first so each renumbering touches only numbers above the one just
            // removed. Numbers 1–5 with 2 and 4 deleted: removing 4 turns 5 into 4; removing 2
            // then turns 3 and 4 into 2 and 3, leaving 1, 2, 3.
            listDelIndex.Sort((x, y) => { return -x.CompareTo(y); });

            List<string> listDelKey = new List<string>();
            foreach (var delIndex in listDelIndex)
            {
                foreach (var entry in m_SelectedElementType.mapElementTypeGuidToBillData)
                {
                    SCustomBillData selBillData = null;
                    foreach (SCustomBillData billData in entry.Value)
                    {
                        if (delIndex == billData.nIndex)
                        {
                            selBillData = billData;
                        }
                        else if (delIndex < billData.nIndex)
                        {
                            billData.nIndex--;
                        }
                    }
                    // When this code's list has no matching bill, selBillData is null and Remove
                    // returns false, so the key is not marked for removal.
                    bool bRtn = entry.Value.Remove(selBillData);
                    if (bRtn && 0 == entry.Value.Count)
                    {
                        listDelKey.Add(entry.Key);
                    }
                }
                foreach (var key in listDelKey)
                {
                    m_SelectedElementType.mapElementTypeGuidToBillData.Remove(key);
                }
            }
            dataGridViewSelectedBill.Rows.Clear();
            InsertBillsIntoSelectedElemnetType();
            SortIndexColumn();   
        }

        /// <summary>
        /// Adds an empty row under the empty-string key. It is refused while such a row already
        /// exists, so there is at most one. With a selection, the new row goes just below the
        /// selected row and takes the next number, and the bills after it move up. Without a
        /// selection it is appended as RowCount + 1. The grid is then rebuilt from the map.
        /// </summary>
        private void buttonInsert_Click(object sender, EventArgs e)
        {
            if (null == m_SelectedElementType)
            {
                return;
            }
            if (m_SelectedElementType.mapElementTypeGuidToBillData.ContainsKey(""))
            {
                MessageBox.Show("当前存在编码为空！", "建模助手-提示");
                return;
            }
            int nRow = -1;
            int nInsertIndex = -1;
            SCustomBillData newData = new SCustomBillData();
            if (dataGridViewSelectedBill.SelectedRows.Count > 0)
            {
                // nRow is the 0-based position and nInsertIndex the number shown in the index
                // column; after a sort, the row at position r shows number r + 1.
                nRow = dataGridViewSelectedBill.SelectedRows[0].Cells[0].RowIndex;
                nInsertIndex = System.Convert.ToInt32(dataGridViewSelectedBill.SelectedRows[0].Cells[0].Value);
            }
            else if (dataGridViewSelectedBill.SelectedCells.Count > 0)
            {
                nRow = dataGridViewSelectedBill.SelectedCells[0].RowIndex;
                nInsertIndex =System.Convert.ToInt32(dataGridViewSelectedBill.Rows[nRow].Cells[0].Value);
            }
            if (-1 != nRow)
            {
                // Selecting row 1 (number 2) gives nin 3, so the new row shows 3 and the bills
                // numbered 3 and 4 become 4 and 5.
                int nin = nRow + 2;
                stRowData data = new stRowData(nin.ToString());
                newData.nIndex = nin;
                InsetDataGridViewData(nin, ref data);
                //插入章节分类后，相应的章节信息也要后移，第 x+1章后移，应当放到插入数据箭头的上方
                foreach (var entry in m_SelectedElementType.mapElementTypeGuidToBillData)
                {
                    foreach (var billData in entry.Value)
                    {
                        if (nInsertIndex < billData.nIndex)
                        {
                            billData.nIndex++;
                        }
                    }
                }
            }
            else
            {
                // With nothing selected, the new row is numbered one past the current row count.
                int nCount = dataGridViewSelectedBill.RowCount + 1;
                string strIndex = nCount.ToString();
                stRowData data = new stRowData(strIndex);
                newData.nIndex = nCount;
                AddDataGridViewData(ref data);
            }
            List<SCustomBillData> NullBillData = new List<SCustomBillData>();
            NullBillData.Add(newData);
            // The empty-string key marks a row with no code yet; CellValueChanged moves its bill
            // under the real code and drops this key once a code is typed.
            m_SelectedElementType.mapElementTypeGuidToBillData.Add("", NullBillData);
            //重新加载一次，编码为空是由于在这里不能定位编码
            dataGridViewSelectedBill.Rows.Clear();
            InsertBillsIntoSelectedElemnetType();
            SortIndexColumn();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            SeachBill();
        }

        /// <summary>
        /// The grid is always cleared. Only a node whose Name is a known type id loads bills and
        /// enables the controls. Category and family nodes store an empty id in the manager and
        /// disable the controls. Nothing happens before the type map exists.
        /// </summary>
        private void treeViewFamily_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (null == m_mapGuidToEleTypeBill)
            {
                return;
            }
            dataGridViewSelectedBill.Rows.Clear();
            TreeNode tn = e.Node;
            if (m_mapGuidToEleTypeBill.ContainsKey(tn.Name))
            {
                m_strCurSelEleTypeGuid = tn.Name;
                CRevitSetBillMgr.GetInstancePtr().SetCurSelectedElementTypeGuid(tn.Name);
                m_SelectedElementType = m_mapGuidToEleTypeBill[tn.Name];
                GetSelectedElementTypeParamers();
                InsertBillsIntoSelectedElemnetType();
                SortIndexColumn();
                ShowControls(true);
            }
            else
            {
                m_strCurSelEleTypeGuid = "";
                CRevitSetBillMgr.GetInstancePtr().SetCurSelectedElementTypeGuid("");
                ShowControls(false);
            }
        }

        /// <summary>
        /// The focused item's text is its code, resolved against the current list (chapter,
        /// external or search result) and appended to the grid.
        /// </summary>
        private void listViewBillInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewBillInfo.FocusedItem;
            if (null == item)
            {
                return;
            }
            if (null == m_mapCurSelBillDir)
            {
                return;
            }
            if (m_mapCurSelBillDir.ContainsKey(item.Text))
            {
                SRvtBillData data = m_mapCurSelBillDir[item.Text];
                AddSelQDKRowToDataGridRow(data);
            }

        }

        private void textBoxSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SeachBill();
            }
        }

        /// <summary>
        /// Switching library clears both views. The external library is shown as a single node
        /// named by its label, which treeViewBillLib_NodeMouseClick checks for; any other choice
        /// rebuilds the chapter tree.
        /// </summary>
        private void comboBoxBillLibs_SelectedIndexChanged(object sender, EventArgs e)
        {
            listViewBillInfo.Items.Clear();
            treeViewBillLib.Nodes.Clear();
            if ("外部导入清单" == comboBoxBillLibs.SelectedItem.ToString())
            {
                TreeNode treeNode = new TreeNode();
                treeNode.Name = "外部导入清单";
                treeNode.Text = "外部导入清单";
                treeViewBillLib.Nodes.Add(treeNode);
                return;
            }
            AddCharapterDir();
        }

        //编辑工程量计算式的功能
        private void dataGridViewSelectedBill_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //判断单元格的选择
            if (-1 == e.ColumnIndex || -1 == e.RowIndex)
            {
                // Ignores header-row and row-header clicks.
                return;
            }
            // A single click on a formula cell opens the formula dialog, using the checker
            // prepared with the current parameters. The formula column is read-only, so this
            // dialog is the only way to edit it. On OK the new text goes into the cell, which
            // raises CellValueChanged and stores it in the map.
            if (IsANonHeaderFormulaCell(e))
            {
                // 进入工程量计算式的界面
                ShowBillFormulaForm FormulaTipForm = new ShowBillFormulaForm();
                m_CheckBillFormula.InitializeDimension(m_listInstanceParam, m_listSelEleTypeParam);
                FormulaTipForm.SetCheckBillFormula(m_CheckBillFormula);
                FormulaTipForm.SetRichTextBoxValue(dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString());
                if (DialogResult.OK == FormulaTipForm.ShowDialog())
                {
                    string strFormula = FormulaTipForm.GetFormulaExpressions();
                    dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = strFormula;
                }
            }
        }

        private void dataGridViewSelectedBill_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            // The index column is compared numerically, so 2 vs 10 gives -8 and a result of -1,
            // and "10" sorts after "9". Other columns fall back to string.Compare.
            if (e.Column.Name == "ColumnIndex")
            {
                e.SortResult = Convert.ToDouble(e.CellValue1) - Convert.ToDouble(e.CellValue2) > 0 ? 1 : (Convert.ToDouble(e.CellValue1) - Convert.ToDouble(e.CellValue2) < 0 ? -1 : 0);
            }
            else
                e.SortResult = string.Compare(Convert.ToString(e.CellValue1), Convert.ToString(e.CellValue2));
            // Handled tells the grid to use SortResult instead of its default comparison.
            e.Handled = true;
        }

        /// <summary>
        /// Writes an edited cell back to the custom bill whose nIndex equals the row's number.
        /// Name, trait, unit and formula edits just copy the text. A code edit looks the new code
        /// up in the internal and then the external library, copies its name, unit and trait, moves
        /// the bill under the new code's key, and writes the new values back into the row.
        /// </summary>
        private void dataGridViewSelectedBill_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (-1 == e.RowIndex)
            {
                return;
            }
            if (e.ColumnIndex < 0)
            {
                return;
            }
            string strCurVal = null;
            object val = dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            // A cleared cell is stored as an empty string.
            if (null == val)
            {
                strCurVal = string.Empty;
            }
            else
            {
                strCurVal = val.ToString();
            }
            int nIndex = System.Convert.ToInt32(dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CIndex].Value.ToString());
            int nSelCol = e.ColumnIndex;
            Dictionary<string, List<SCustomBillData>> temp = m_SelectedElementType.mapElementTypeGuidToBillData;
            foreach (var entry in temp)
            {
                foreach (SCustomBillData billData in entry.Value)
                {
                    if (nIndex == billData.nIndex)
                    {
                        if ((int)CBillColumns.CCode == nSelCol)
                        {
                            // This is the current formula cell text, compared below with the
                            // dimension of the old code's unit.
                            string val1 = dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CFormula].Value.ToString();
                            int nType = (int)CRevitSetBillMgr.GetInstancePtr().GetBillTypeByIndex(strCurVal);
                            CRevitSetBillMgr.GetInstancePtr().GetBillTypeByIndex(entry.Key);
                            string dsaf = null;
                            SRvtBillData data = new SRvtBillData();
                            if (GetBillDataByIndex(entry.Key, ref data))
                            {
                                
                                string strDimension = CRevitSetBillMgr.GetInstancePtr().GetRvtDimension(data.m_strUnit);
                                // A formula that differs from the old unit's dimension counts as
                                // user-written and is kept; one equal to it (dsaf stays null) is
                                // replaced by the new unit's dimension.
                                if (val1 != strDimension)
                                {
                                    dsaf = val1;
                                }
                            }
                            SRvtBillData data2 = new SRvtBillData();
                            if (GetBillDataByIndex(strCurVal, ref data2))
                            {
                         
                                billData.strName = data2.m_strName;
                                billData.strUnit = data2.m_strUnit;
                                //如果是土建的清单，这个为项目特征，是一条信息，但是安装清单为一条一条的项目特征信息
                                if (1 == nType)//CAN_QDII
                                {
                                    billData.strTrait = GetBillCharacteristic(data2.m_vItem);
                                }
                                else
                                {
                                    billData.strTrait = data2.m_strTrait;
                                }
                                if (dsaf == null)
                                {
                                    billData.strFormula = CRevitSetBillMgr.GetInstancePtr().GetRvtDimension(data2.m_strUnit);
                                }
                    
                            }
                            // The bill moves from the old code's list to the new code's list,
                            // which is created if needed; a code already used by other rows shares
                            // one list.
                            if (m_SelectedElementType.mapElementTypeGuidToBillData.ContainsKey(strCurVal))
                            {
                                m_SelectedElementType.mapElementTypeGuidToBillData[strCurVal].Add(billData);
                                entry.Value.Remove(billData);

                            }
                            else
                            {
                                List<SCustomBillData> list = new List<SCustomBillData>();
                                list.Add(billData);
                                m_SelectedElementType.mapElementTypeGuidToBillData.Add(strCurVal, list);
                                entry.Value.Remove(billData);
                            }
                            // When the row had no code, the empty key is dropped, which lets the
                            // insert button work again.
                            if ("" == entry.Key)
                            {
                                m_SelectedElementType.mapElementTypeGuidToBillData.Remove("");
                            }
                            // Setting these cells raises CellValueChanged again for each column,
                            // and each of those calls just stores the same value back on this
                            // bill.
                            dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CName].Value = billData.strName;
                            dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CTrait].Value = billData.strTrait;
                            dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CUnit].Value = billData.strUnit;
                            dataGridViewSelectedBill.Rows[e.RowIndex].Cells[(int)CBillColumns.CFormula].Value = billData.strFormula;
                        }
                        else if ((int)CBillColumns.CName == nSelCol)
                        {
                            billData.strName = strCurVal;
                        }
                        else if ((int)CBillColumns.CTrait == nSelCol)
                        {
                            billData.strTrait = strCurVal;
                        }
                        else if ((int)CBillColumns.CUnit == nSelCol)
                        {
                            billData.strUnit = strCurVal;
                        }
                        else if ((int)CBillColumns.CFormula == nSelCol)
                        {
                            billData.strFormula = strCurVal;
                        }
                        // Must return right after the first match: the dictionary and lists may
                        // have been changed above, and carrying on with either foreach would
                        // throw.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// A right-click on a cell selects its row, unless that row is already part of the
        /// selection, so a multi-row selection survives for delete. It sets the current cell only
        /// when exactly one row is selected, then shows the menu at the cursor. The menu's items
        /// call the same insert and delete handlers as the buttons.
        /// </summary>
        private void dataGridViewSelectedBill_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex == -1) return;
            //这句话绑定DataGridView的右键事件,如果没有绑定过,这个事件是不会触发的.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                //选择存在的一行
                if (!dataGridViewSelectedBill.Rows[e.RowIndex].Selected)
                {
                    dataGridViewSelectedBill.ClearSelection();
                    dataGridViewSelectedBill.Rows[e.RowIndex].Selected = true;
                }
                if(dataGridViewSelectedBill.SelectedRows.Count == 1)
                {
                    // 根据选择的那一个单元格进行右键菜单
                    //这个语句可以将鼠标显示在同一列上面
                    dataGridViewSelectedBill.CurrentCell = dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex]; //只选中一行时设置活动单元格
                }
                //等于就是将当前选中的单元格变成活动单元格，目前在删除操作之前都选中了一行！
                contextMenuStripDataGrid.Show(MousePosition.X, MousePosition.Y);

            }
        }

        private void dataGridViewSelectedBill_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }
            // The index and formula columns are read-only, so double-clicking them does nothing
            // here; formulas are edited through CellClick instead.
            if (dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly)
            {
                return;
            }
            dataGridViewSelectedBill.CurrentCell = dataGridViewSelectedBill.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // true selects all of the cell's text when editing starts.
            dataGridViewSelectedBill.BeginEdit(true);
        }

        private void treeViewBillLib_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Reset on every click so InitializeBillLibListView's duplicate check starts empty.
            m_mapCurSelBillDir = new Dictionary<string, SRvtBillData>();
            listViewBillInfo.BeginUpdate();
            listViewBillInfo.Items.Clear();
            TreeNode tn = e.Node;
            if(tn.Name == "外部导入清单")
            {
                // For the external node, the current list becomes the external dictionary itself,
                // and every external bill is listed.
                m_mapCurSelBillDir = m_mapExternalBill;
                foreach (var entry in m_mapExternalBill)
                {
                    SRvtBillData billData = entry.Value;
                    ListViewItem item = new ListViewItem();
                    item.Text = billData.m_strIndex;
                    item.SubItems.Add(billData.m_strName);
                    item.SubItems.Add(billData.m_strUnit);
                    listViewBillInfo.Items.Add(item);
                }
            }
            else
            {
                // Any other node's Name is a chapter id as text; a chapter that is not found
                // leaves the list empty.
                m_curSelBillDir = m_BilRootlDir.GetChapterById(int.Parse(tn.Name));
                if (null != m_curSelBillDir)
                {
                    InitializeBillLibListView(m_curSelBillDir);
                }
            }
            listViewBillInfo.EndUpdate();
        }

        //工程量计算功能模块
        private void buttonCalQuantities_Click(object sender, EventArgs e)
        {
            // Calculates quantities with both flags set, sorts the result by code key, and asks
            // for confirmation. Only on OK does it mark the shared report form as calculated, pass
            // it the result and show it. A null result ends the click before any dialog.
            Dictionary<string, List<SMergedBillQuantity>> dicBillMap = CRevitSetBillMgr.GetInstancePtr().CalculateBillQuantities(true, true);
            if (null == dicBillMap)
            {
                return;
            }
            //结果排序
            var queryResult = dicBillMap.OrderBy(p => p.Key)
                .ToDictionary(p => p.Key, o => o.Value);

            WeltaDor.ShowDialog.Bill.CalculatedFishForm calForm = new CalculatedFishForm();
            calForm.ShowDialog();
            if (DialogResult.OK != calForm.DialogResult)
            {
                return;
            }
            if (null == m_CalReportForm)
            {
                m_CalReportForm = new ShowDialog.Bill.CalculationReportForm();
            }
            m_CalReportForm.HasCalculated = true;
            m_CalReportForm.SetCalculatedQuantities(ref queryResult);
            m_CalReportForm.ShowDialog();
        }

        //显示报表
        private void buttonShowReport_Click(object sender, EventArgs e)
        {
            if (null == m_CalReportForm)
            {
                m_CalReportForm = new ShowDialog.Bill.CalculationReportForm();
            }
            // Before any full calculation, each press recalculates with both flags cleared and
            // does not set HasCalculated, so the quick result is redone every time. After the
            // calculate button, the stored result is shown again.
            if(!m_CalReportForm.HasCalculated)
            {
                Dictionary<string, List<SMergedBillQuantity>> dicBillMap = CRevitSetBillMgr.GetInstancePtr().CalculateBillQuantities(false, false);
                if (null == dicBillMap)
                {
                    return;
                }
                //结果排序
                var queryResult = dicBillMap.OrderBy(p => p.Key)
                    .ToDictionary(p => p.Key, o => o.Value);
                m_CalReportForm.SetCalculatedQuantities(ref queryResult);
            }
            m_CalReportForm.ShowDialog();
        }
        #endregion
        //弹出复制界面
        private void ButtonCpyBill_Click(object sender, EventArgs e)
        {
            // Hides this form while the copy dialog runs modally, and hands it the family and
            // type-bill dictionaries. Afterwards the grid is reloaded from the selected type's
            // map, since the dialog may have changed it.
            this.Visible = false;
            CopyBillForm CopyBillDlg = new CopyBillForm();
            CopyBillDlg.RvtFamilyInfo = this.m_CateNameToFamilyDataDic;
            CopyBillDlg.EleTypeGuidToBill = this.m_mapGuidToEleTypeBill;
            CopyBillDlg.ShowDialog();
            RefreshSelectedElementTypeNode();
            this.Visible = true;
        }
    }
}
