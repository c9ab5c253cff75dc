/*
 * Shows external bill items (code, name, trait, unit) in a grid backed by a dictionary keyed by
 * code, and keeps the two in step through grid edits, inserts and deletes. On load, the dictionary
 * comes from the bill manager singleton and each entry becomes a row. Excel import opens the
 * workbook through interop and lets the user pick a sheet and whether to replace current data. It
 * then walks the rows: IsEnd skips blank runs, GetBillHead reads a header row through CTHead, and
 * GetBillData turns each later row into a bill keyed by its code. The first-column sequence
 * numbers are renumbered by hand on insert and delete. Code edits rely on CellBeginEdit saving the
 * old code before CellValueChanged moves the dictionary entry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using Autodesk.Revit.UI;
using ElvaVo;

namespace WeltaDor
{
    public partial class ShowExternalBillForm : Form
    {
        /// <summary>
        /// Number of consecutive blank rows IsEnd must find between bill tables before ParseSheet
        /// stops reading the sheet.
        /// </summary>
        const int g_CheckRowCountforSheet = 10;

        // 单条清单数据标准为1行
        const int g_CheckRowCountforBill = 1;

        // 规范中清单数据总共是8列
        const int g_BillColumnCount = 8;

        /// <summary>
        /// Bills keyed by their code (m_strIndex); rows are matched to entries through the code in
        /// grid column 1, not through row position.
        /// </summary>
        Dictionary <string, RVTMappingPDS.SRvtBillData> m_mapBillIndexToBillData;

        /// <summary>
        /// Code the code cell held when editing began, set by CellBeginEdit and null when another
        /// column is edited; CellValueChanged uses it as the old key.
        /// </summary>
        string m_strCurModCode;

        // 列头解析工具类
        private CTHead m_cTHead = new CTHead();

        public ShowExternalBillForm()
        {
            InitializeComponent();
            // Hooked here so the trait column's editor gets the "..." button each time editing
            // starts.
            dataGridViewExtenalBill.EditingControlShowing +=
                new DataGridViewEditingControlShowingEventHandler(DGV_EditingControlShowing);
        }

        /// <summary>
        /// Merges imported bills into the dictionary and grid; a code already present is skipped,
        /// so the existing entry wins. A null map arrives when the sheet dialog is cancelled,
        /// reading fails, or no valid bill row is found.
        /// </summary>
        private void AddExternalBillDataToListView(Dictionary <string, RVTMappingPDS.SRvtBillData> mapCurImportExBill)
        {
            if (mapCurImportExBill == null)
            {
                return;
            }

            // An empty dictionary means no row is backed by an entry, so any rows still shown are
            // dropped before the imported ones are appended.
            if (0 == m_mapBillIndexToBillData.Count)
            {
                dataGridViewExtenalBill.Rows.Clear();
            }

            foreach (KeyValuePair<string, RVTMappingPDS.SRvtBillData> oPair in mapCurImportExBill)
            {
                if (!m_mapBillIndexToBillData.ContainsKey(oPair.Key))
                {
                    m_mapBillIndexToBillData.Add(oPair.Key, oPair.Value);

                    AddData(oPair.Value);
                }
            }
        }

        private void LoadExistedExtenalBill()
        {
            // The manager loads its local data first so that GetExternalBillData has something to
            // return.
            RVTMappingPDS.CRevitSetBillMgr.GetInstancePtr().loadLocalBillInfo();
            // 获取清单排序号与清单的关系
            m_mapBillIndexToBillData = RVTMappingPDS.CRevitSetBillMgr.GetInstancePtr().GetExternalBillData();
            // 已经存在的关系做绑定
            if (0 == m_mapBillIndexToBillData.Count)
            {
                return;
            }
            
            // Rows are appended in the dictionary's enumeration order, and AddData numbers them 1
            // to n in that order.
            foreach (KeyValuePair<string, RVTMappingPDS.SRvtBillData> oPair in m_mapBillIndexToBillData)
            {
                AddData(oPair.Value);
            }
        }

        # region Excel导入处理

        /// <summary>
        /// Counts the columns mapped to each of the four bill types; each must occur exactly once.
        /// Example: two code columns and no unit column collect both reasons into one warning and
        /// return false. Other enum values are not counted.
        /// </summary>
        private bool CheckColumn(Dictionary<int, EBillColumnType> mapColumnToType)
        {
            int iCodeCount = 0;
            int iNameCount = 0;
            int iTraitCount = 0;
            int iUnitCount = 0;
            foreach (KeyValuePair<int, EBillColumnType> oPair in mapColumnToType)
            {
                switch(oPair.Value)
                {
                    case EBillColumnType.ECode:
                        ++iCodeCount;
                        break;
                    case EBillColumnType.EProjectName:
                        ++iNameCount;
                        break;
                    case EBillColumnType.EProjectTrait:
                        ++iTraitCount;
                        break;
                    case EBillColumnType.EUnit:
                        ++iUnitCount;
                        break;
                }
            }

            bool bRet = true;
            string sError = "导入Execl文件失败！\t\n原因：";
            if (0 == iCodeCount)
            {
                sError += "找不到编码列，";
                bRet = false;
            }
            else if (1 < iCodeCount)
            {
                sError += "找到多个编码列，";
                bRet = false;
            }

            if (0 == iNameCount)
            {
                sError += "找不项目名称列，";
                bRet = false;
            }
            else if (1 < iNameCount)
            {
                sError += "找到多个项目名称列，";
                bRet = false;
            }

            if (0 == iTraitCount)
            {
                sError += "找不项目特征列，";
                bRet = false;
            }
            else if (1 < iTraitCount)
            {
                sError += "找到多个项目特征列，";
                bRet = false;
            }

            if (0 == iUnitCount)
            {
                sError += "找不单位列。";
                bRet = false;
            }
            else if (1 < iUnitCount)
            {
                sError += "找到多个单位列。";
                bRet = false;
            }

            if (!bRet)
            {
                MessageBox.Show(sError, "万通-提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }

            return bRet;
        }

        private void AddData(RVTMappingPDS.SRvtBillData billData)
        {
            // 创建新行
            DataGridViewRow newRow = new DataGridViewRow();

            // The sequence number follows the current row count, so appended rows are numbered one
            // after another; with 3 rows the new one gets "4".
            int indexValue = dataGridViewExtenalBill.RowCount + 1;
            // 序号
            DataGridViewTextBoxCell cellIndex = new DataGridViewTextBoxCell();
            cellIndex.Value = indexValue.ToString();
            // Cells are added in the grid's column order: number, code, name, trait, unit.
            newRow.Cells.Add(cellIndex);

            // 项目编码
            DataGridViewTextBoxCell cellCode = new DataGridViewTextBoxCell();
            cellCode.Value = billData.m_strIndex;
            newRow.Cells.Add(cellCode);

            // 项目名称
            DataGridViewTextBoxCell cellName = new DataGridViewTextBoxCell();
            cellName.Value = billData.m_strName;
            newRow.Cells.Add(cellName);

            // 项目特征
            DataGridViewTextBoxCell cellTrait = new DataGridViewTextBoxCell();
            cellTrait.Value = billData.m_strTrait;
            newRow.Cells.Add(cellTrait);

            // 单位
            DataGridViewTextBoxCell cellUnit = new DataGridViewTextBoxCell();
            cellUnit.Value = billData.m_strUnit;
            newRow.Cells.Add(cellUnit);

            dataGridViewExtenalBill.Rows.Add(newRow);
        }

        /// <summary>
        /// Adds a blank bill under the empty key "" and a blank row at nRowIndex numbered nRowIndex
        /// + 1. buttonInsert_Click refuses to run while that key exists, so only one such row can
        /// be pending. The caller has already shifted the later numbers.
        /// </summary>
        private void InsertData(int nRowIndex)
        {
            // 创建新行
            RVTMappingPDS.SRvtBillData newData = new RVTMappingPDS.SRvtBillData();
            DataGridViewRow newRow = new DataGridViewRow();

            // 序号
            DataGridViewTextBoxCell newCellIndex = new DataGridViewTextBoxCell();
            newCellIndex.Value = (nRowIndex + 1).ToString();
            newRow.Cells.Add(newCellIndex);

            // 项目编码
            DataGridViewTextBoxCell newCellCode = new DataGridViewTextBoxCell();
            newCellCode.Value = "";
            newRow.Cells.Add(newCellCode);
            newData.m_strIndex = "";

            // 项目名称
            DataGridViewTextBoxCell newCellName = new DataGridViewTextBoxCell();
            newCellName.Value = "";
            newRow.Cells.Add(newCellName);
            newData.m_strName = "";

            // 项目特征
            DataGridViewTextBoxCell newCellTrait = new DataGridViewTextBoxCell();
            newCellTrait.Value = "";
            newRow.Cells.Add(newCellTrait);
            newData.m_strTrait = "";

            // 单位
            DataGridViewTextBoxCell newCellUnit = new DataGridViewTextBoxCell();
            newCellUnit.Value = "";
            newRow.Cells.Add(newCellUnit);
            newData.m_strUnit = "";

            // Add throws if "" is already a key, which is why the caller checks for it first.
            m_mapBillIndexToBillData.Add("", newData);
            dataGridViewExtenalBill.Rows.Insert(nRowIndex, newRow);
        }

        private void DGV_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The editing panel is reused across cells, so a button left from an earlier trait
            // edit is removed before deciding whether to add one.
            System.Windows.Forms.Control[] conts = dataGridViewExtenalBill.EditingPanel.Controls.Find("__BUTTON__", true);
            if (conts.Length > 0)
            {
                dataGridViewExtenalBill.EditingPanel.Controls.Remove(conts[0]);
            }

            // Column 3 is the trait column; the button docks right and the editor fills the
            // remaining space.
            if (dataGridViewExtenalBill.CurrentCell.ColumnIndex == 3)// 在项目特征列增加按钮
            {
                System.Windows.Forms.Button btn = new System.Windows.Forms.Button();
                btn.Name = "__BUTTON__";
                btn.BackColor = SystemColors.Control;
                btn.Text = "...";
                btn.Width = 24;
                btn.Height = e.Control.Height;
                btn.Parent = dataGridViewExtenalBill.EditingPanel;
                btn.Dock = DockStyle.Right;
                e.Control.Dock = DockStyle.Fill;

                btn.Click += B_Click;
            }
        }

        /// <summary>
        /// Passes the editor's current text to ShowTraitEditForm and writes the result back only on
        /// OK. The change is then committed like a typed edit, so CellValueChanged updates
        /// m_strTrait.
        /// </summary>
        private void B_Click(object sender, EventArgs e)
        {
            string strTraitInfo = dataGridViewExtenalBill.EditingControl.Text;
            ShowTraitEditForm oShowTraitEditForm = new ShowTraitEditForm();
            oShowTraitEditForm.SetRichTextViewValue(strTraitInfo);
            oShowTraitEditForm.ShowDialog();
            if (DialogResult.OK == oShowTraitEditForm.DialogResult)
            {
                string strTraitInfoUpadte = oShowTraitEditForm.GetRichTextViewValue();
                dataGridViewExtenalBill.EditingControl.Text = strTraitInfoUpadte;
            }
        }

        private void buttonImportExecl_Click(object sender, EventArgs e)
        {
            // 获取文件路径
            string sFileName = OpenExcelFile();
            // Null means the file dialog was not confirmed.
            if (sFileName == null)
            {
                return;
            }

            // 执行导入，弹出选择框
            Dictionary<string, RVTMappingPDS.SRvtBillData> dicData = ReadExcel(sFileName);
            AddExternalBillDataToListView(dicData);
        }

        /// <summary>
        /// Returns the chosen path, or null when the dialog is closed with anything but OK; the
        /// filter lists both .xls and .xlsx.
        /// </summary>
        private string OpenExcelFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "Microsoft Excel files(*.xls)|*.xls;*.xlsx";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            openFileDialog.AddExtension = true;
            openFileDialog.CheckFileExists = true;
            openFileDialog.CheckPathExists = true;
            openFileDialog.ShowHelp = false;

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                return openFileDialog.FileName;
            }

            return null;
        }

        /// <summary>
        /// Opens the workbook read-only (third argument true), collects the sheet names for the
        /// picker, and parses the chosen sheet. Returns null if the picker is cancelled, an
        /// exception is shown, or no valid bill row is found.
        /// </summary>
        private Dictionary<string, RVTMappingPDS.SRvtBillData> ReadExcel(string sFileName)
        {
            Microsoft.Office.Interop.Excel.Application excel
                = new Microsoft.Office.Interop.Excel.Application();
            excel.Visible = false;
            Workbook book = null;
            Dictionary<string, RVTMappingPDS.SRvtBillData> dicRtn = null;
            try
            {
                book = excel.Application.Workbooks.Open(sFileName, Type.Missing, true, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing);

                List<string> lisSheetName = new List<string>();
                foreach (Worksheet sheet in book.Sheets)
                {
                    lisSheetName.Add(sheet.Name);
                }

                ShowSheetSelectForm oShowSheetSelectForm = new ShowSheetSelectForm();
                oShowSheetSelectForm.InitializeCombobox(lisSheetName);
                oShowSheetSelectForm.ShowDialog();
                if (DialogResult.OK != oShowSheetSelectForm.DialogResult)
                {
                    // dicRtn is still null here, so the caller adds nothing.
                    return dicRtn;
                }

                if (oShowSheetSelectForm.IsCoverExistingData())
                {
                    // Map and grid are cleared together before parsing, so they stay in step even
                    // when the sheet gives no bills and the caller adds nothing.
                    m_mapBillIndexToBillData.Clear();
                    dataGridViewExtenalBill.Rows.Clear();
                }

                string strSheet = oShowSheetSelectForm.GetSelectedSheetName();
                // The sheet is looked up by the name picked in the dialog.
                Worksheet selectedSheet = (Worksheet)book.Sheets[strSheet];
                ParseSheet(selectedSheet, ref dicRtn);
            }
            catch(System.Exception ex)
            {
                // Parsing errors are only shown; the finally block still closes Excel, and
                // whatever dicRtn holds is returned.
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (book != null)
                {
                    // Closed without saving, then Excel is quit and a collection is forced so the
                    // interop wrappers are released.
                    book.Close(false, Type.Missing, Type.Missing);
                }
                book = null;

                excel.Quit();
                excel = null;

                GC.Collect();
            }

            return dicRtn;
        }

        /// <summary>
        /// Walks the sheet from row 1 to the last used row, reading one bill table per pass. A
        /// false return from SetProcessValue means the import was stopped, and the method returns
        /// with whatever bills dicRtn already holds.
        /// </summary>
        private void ParseSheet(Worksheet sheet, ref Dictionary<string, RVTMappingPDS.SRvtBillData> dicRtn)
        {
            if (null == sheet)
            {
                return;
            }

            // The last used row: the used range may start below row 1.
            int iMaxRowCount = sheet.UsedRange.Row + sheet.UsedRange.Rows.Count - 1;
            // Example: a used range starting at row 3 with 10 rows gives 3 + 10 - 1 = 12 as the
            // last row.
            if (0 == iMaxRowCount)
            {
                return;
            }

            CScrollBarMgr.GetInstance().StartScrollBar("正在进行外部清单导入......", "是否终止外部清单导入？");
            if(!CScrollBarMgr.GetInstance().SetProcessValue(0))
            {
                return;
            }
            for (int iCurRow = 1; iCurRow <= iMaxRowCount; ++iCurRow)
            {
                if (!CScrollBarMgr.GetInstance().SetProcessValue((double)(iCurRow) / iMaxRowCount))
                {
                    return;
                }

                // IsEnd either moves iCurRow to the next non-blank row or reports ten blank rows,
                // which ends the sheet.
                bool bBreak = IsEnd(sheet, ref iCurRow, g_CheckRowCountforSheet);
                if (bBreak)
                {
                    break;
                }

                // Consumes one table from its header to its first blank row; the loop's increment
                // then steps past that blank row.
                ParseBillList(sheet, iMaxRowCount, ref iCurRow, ref dicRtn);
            }
            CScrollBarMgr.GetInstance().SetProcessValue(1);
            CScrollBarMgr.GetInstance().CloseScrollBar();
        }

        /// <summary>
        /// Treats the first non-blank row it reaches as the table header and each later row as
        /// data, until a single blank row ends the table. If GetBillHead rejects a row, the next
        /// row is tried as the header. A duplicate code keeps the first row read.
        /// </summary>
        private void ParseBillList(Worksheet sheet, int iMaxRowCount, ref int iCurRow, 
            ref Dictionary<string, RVTMappingPDS.SRvtBillData> dicRtn)
        {
            Dictionary<int, EBillColumnType> dicColType = null;
            while (iCurRow <= iMaxRowCount)
            {
                if (!CScrollBarMgr.GetInstance().SetProcessValue((double)(iCurRow) / iMaxRowCount))
                {
                    return;
                }

                bool bBreak = IsEnd(sheet, ref iCurRow, g_CheckRowCountforBill);
                if (bBreak)
                {
                    break;
                }

                // 获取列关系
                if (null == dicColType)
                {
                    // GetBillHead may move iCurRow to the last row of a merged header so that the
                    // increment below lands on the first data row.
                    dicColType = GetBillHead(sheet, ref iCurRow);
                }
                else // 获取数据
                {
                    RVTMappingPDS.SRvtBillData oBillData = GetBillData(sheet, iCurRow, dicColType);
                    // Rows with empty or incomplete cells are filtered by IsDataValid; the
                    // dictionary is created only when the first valid bill appears.
                    if ((null != oBillData) && oBillData.IsDataValid())
                    {
                        if (null == dicRtn)
                        {
                            dicRtn = new Dictionary<string, RVTMappingPDS.SRvtBillData>();
                        }

                        if (!dicRtn.ContainsKey(oBillData.m_strIndex))
                        {
                            dicRtn.Add(oBillData.m_strIndex, oBillData);
                        }
                    }
                }
                ++iCurRow;
            }
        }

        /// <summary>
        /// Reads one data row using the column-to-type map from the header. Empty cells leave the
        /// matching field unset, and IsDataValid at the caller decides whether the row counts.
        /// </summary>
        private RVTMappingPDS.SRvtBillData GetBillData(Worksheet sheet, int iRow, Dictionary<int, EBillColumnType> dicColType)
        {
            if (null == dicColType)
            {
                return null;
            }

            RVTMappingPDS.SRvtBillData oData = new RVTMappingPDS.SRvtBillData();
            foreach (KeyValuePair<int, EBillColumnType> oPair in dicColType)
            {
                Range range = sheet.Cells[iRow, oPair.Key] as Range;
                // Range.Text is the cell's displayed text, so codes and numbers arrive formatted
                // as shown in Excel.
                string sValue = range.Text;

                if (string.Empty == sValue)
                {
                    continue;
                }

                switch(oPair.Value)
                {
                    case EBillColumnType.ECode:
                        oData.m_strIndex = sValue;
                        break;
                    case EBillColumnType.EProjectName:
                        oData.m_strName = sValue;
                        break;
                    case EBillColumnType.EProjectTrait:
                        oData.m_strTrait = sValue;
                        break;
                    case EBillColumnType.EUnit:
                        oData.m_strUnit = sValue;
                        break;
                }
            }

            return oData;
        }

        /// <summary>
        /// Scans columns 1 to 7 of iRow (the loop stops below g_BillColumnCount) and feeds each
        /// non-empty, cleaned cell to CTHead. It returns CTHead's column map, or null when CTHead
        /// does not accept the row as a header.
        /// </summary>
        private Dictionary<int, EBillColumnType> GetBillHead(Worksheet sheet, ref int iRow)
        {
            m_cTHead.InitHeadIndex();

            bool bValid = false;
            // Only read when bValid is set, so the int.MaxValue start never reaches iRow.
            int iMinMergeCount = int.MaxValue;
            for(int iColIndex = 1; iColIndex < g_BillColumnCount; ++iColIndex)
            {
                Range range = sheet.Cells[iRow, iColIndex] as Range;
                string sValue = range.Text;
                if (string.Empty == sValue)
                {
                    continue;
                }

                // Line breaks and spaces are removed so that wrapped or spaced header text still
                // matches in CTHead.
                sValue = sValue.Replace("\r", "");
                sValue = sValue.Replace("\n", "");
                sValue = sValue.Replace(" ", "");
                if (m_cTHead.AddHeadInfo(sValue, iColIndex) 
                    && (true == range.MergeCells))
                {
                    iMinMergeCount = Math.Min(range.MergeArea.Rows.Count, iMinMergeCount);
                    bValid = true;
                }
            }

            if (bValid)
            {
                // Example: header cells merged over rows 5 and 6 give a minimum merge height of 2,
                // so iRow goes from 5 to 6 and the caller's increment lands on row 7.
                iRow += iMinMergeCount - 1;
            }
            
            Dictionary<int, EBillColumnType> dicRtn = null;
            if (m_cTHead.IsValidHead())
            {
                dicRtn = m_cTHead.GetColumnTypes();
            }

            return dicRtn;
        }

        /// <summary>
        /// Looks at up to iCheckRowCount rows from iRow across every used column. At the first
        /// non-empty cell it moves iRow to that row and returns false; it returns true when every
        /// checked row is blank.
        /// </summary>
        private bool IsEnd(Worksheet sheet, ref int iRow, int iCheckRowCount)
        {
            for (int i = 0; i < iCheckRowCount; ++i)
            {
                int iMinMergeCount = int.MaxValue;
                bool bValid = false;

                int iColCount = sheet.UsedRange.Columns.Count;
                for (int iColIndex = 1; iColIndex <= iColCount; ++iColIndex)
                {
                    Range range = sheet.Cells[iRow + i, iColIndex] as Range;
                    if (true == range.MergeCells)
                    {
                        iMinMergeCount = Math.Min(range.MergeArea.Rows.Count, iMinMergeCount);
                        bValid = true;
                    }

                    string sValue = range.Text;
                    if (string.Empty != sValue)
                    {
                        // Leaves iRow on the first non-blank row so the caller resumes there.
                        iRow += i;
                        return false;
                    }
                }

                if (bValid)
                {
                    // Merged cells in a blank row push iRow down by the shortest merge height
                    // minus one, so a tall merged blank area counts as a single row.
                    iRow += iMinMergeCount - 1;
                }
            }
            
            return true;
        }

        # endregion

        private void ShowExternalBillForm_Load(object sender, EventArgs e)
        {
            // Fills the grid and the dictionary from the bill manager when the form opens.
            LoadExistedExtenalBill();
        }

        /// <summary>
        /// Deletes the selected rows after a Revit TaskDialog confirmation, renumbers the remaining
        /// rows, and removes the deleted codes from the dictionary. When no whole row is selected,
        /// each row holding a selected cell is selected instead.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            if (dataGridViewExtenalBill.RowCount == 0)
            {
                return;
            }

            int selectCellCount = 0;
            int selectRowCount = dataGridViewExtenalBill.SelectedRows.Count;
            if (selectRowCount == 0)
            {
                selectCellCount = dataGridViewExtenalBill.SelectedCells.Count;
                if (selectCellCount != 0)
                {
                    List<int> cellRowIndexList = new List<int>();
                    for (int i = 0; i < selectCellCount; ++i)
                    {
                        int cellRowIndex = dataGridViewExtenalBill.SelectedCells[i].RowIndex;
                        if (!cellRowIndexList.Contains(cellRowIndex))
                        {
                            cellRowIndexList.Add(cellRowIndex);
                        }
                    }

                    foreach (int cellRowIndex in cellRowIndexList)
                    {
                        dataGridViewExtenalBill.Rows[cellRowIndex].Selected = true;
                    }
                    selectRowCount = dataGridViewExtenalBill.SelectedRows.Count;
                }
                else
                {
                    Autodesk.Revit.UI.TaskDialog.Show("提示", "请选择需要删除的行数据!");
                    return;
                }
            }

            Autodesk.Revit.UI.TaskDialog mainDialog = new Autodesk.Revit.UI.TaskDialog("提示");
            mainDialog.MainContent = "是否继续删除所选行数据？";
            mainDialog.AddCommandLink(Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink1, "是");
            mainDialog.AddCommandLink(Autodesk.Revit.UI.TaskDialogCommandLinkId.CommandLink2, "否");
            Autodesk.Revit.UI.TaskDialogResult tResult = mainDialog.Show();
            if (Autodesk.Revit.UI.TaskDialogResult.CommandLink1 != tResult)
            {
                return;
            }

            List<int> lSelectRecord = new List<int>();
            List<string> lIndexList = new List<string>();
            for (int i = selectRowCount; i > 0; --i)
            {
                // Each deleted row's number and code are saved before its removal, working from
                // the last selected row back to the first.
                int nSeletedIndex = Convert.ToInt32(dataGridViewExtenalBill.SelectedRows[i - 1].Cells[0].Value);
                lIndexList.Add(dataGridViewExtenalBill.SelectedRows[i - 1].Cells[1].Value.ToString());
                dataGridViewExtenalBill.Rows.RemoveAt(dataGridViewExtenalBill.SelectedRows[i - 1].Index);
                lSelectRecord.Add(nSeletedIndex);
            }

            // Numbers are closed up largest first. Example: with rows 1 to 5, deleting 2 and 4
            // first handles 4 (5 becomes 4), then 2 (3 and 4 become 2 and 3), giving 1, 2, 3.
            // Working smallest first would leave 1, 2, 4.
            lSelectRecord.Sort((int x, int y) => { return -x.CompareTo(y); });
            int index = dataGridViewExtenalBill.RowCount;
            foreach (int tempSeletedIndex in lSelectRecord)
            {
                for (int i = 0; i < index; ++i)
                {
                    int indexValue = Convert.ToInt32(dataGridViewExtenalBill.Rows[i].Cells[0].Value);
                    if (indexValue > tempSeletedIndex)
                    {
                        dataGridViewExtenalBill.Rows[i].Cells[0].Value = (--indexValue).ToString();
                    }
                }
            }

            foreach (string tempIndex in lIndexList)
            {
                // Entries are removed by the code that was in column 1, which is how rows map to
                // the dictionary.
                m_mapBillIndexToBillData.Remove(tempIndex);
            }
        }

        /// <summary>
        /// Inserts a blank row below the first selected row (or at the end when nothing is
        /// selected) and shifts higher numbers up by one. It refuses while a blank-code entry
        /// exists, because the new row's key would be "" again.
        /// </summary>
        private void buttonInsert_Click(object sender, EventArgs e)
        {
            // 存在编码为空，提示
            if (m_mapBillIndexToBillData.ContainsKey(""))
            {
                MessageBox.Show("当前存在编码为空！", "万通-提示");
                return;
            }

            int nSeletedIndex = -1;
            int nSeletedRow = -1;
            int nBillCount = dataGridViewExtenalBill.RowCount;
            if (dataGridViewExtenalBill.SelectedRows.Count > 0)
            {
                nSeletedRow = dataGridViewExtenalBill.SelectedRows[0].Cells[0].RowIndex;
                nSeletedIndex = Convert.ToInt32(dataGridViewExtenalBill.SelectedRows[0].Cells[0].Value);
            }
            else if (dataGridViewExtenalBill.SelectedCells.Count > 0)
            {
                nSeletedRow = dataGridViewExtenalBill.SelectedCells[0].RowIndex;
                nSeletedIndex = Convert.ToInt32(dataGridViewExtenalBill.Rows[nSeletedRow].Cells[0].Value);
            }

            if (-1 != nSeletedRow)
            {
                for (int i = 0; i < nBillCount; ++i)
                {
                    int indexValue = Convert.ToInt32(dataGridViewExtenalBill.Rows[i].Cells[0].Value.ToString());
                    // Example: with 4 rows and the row numbered 2 selected at index 1, rows 3 and
                    // 4 become 4 and 5, and InsertData(2) places a row numbered "3" at index 2.
                    if (nSeletedIndex < indexValue)
                    {
                        dataGridViewExtenalBill.Rows[i].Cells[0].Value = (indexValue + 1);
                    }
                }
                int nIndex = nSeletedRow + 1;
                InsertData(nIndex);
            }
            else
            {
                InsertData(nBillCount);
            }
        }

        /// <summary>
        /// Copies an edited cell into the bill it belongs to. For the code column, strCurKey
        /// already holds the new code and the entry is re-keyed from m_strCurModCode; for other
        /// columns the bill is found by the row's code and the matching field is set.
        /// </summary>
        private void dataGridViewExtenalBill_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if ((-1 == e.ColumnIndex) || (-1 == e.RowIndex))
            {
                return;
            }

            RVTMappingPDS.SRvtBillData oRvtBillData;
            string strModValue = string.Empty;
            var varutputValue = dataGridViewExtenalBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (varutputValue != null)
            {
                strModValue = varutputValue.ToString();
            }
            // Column 1 holds the code, which is the dictionary key for this row.
            string strCurKey = dataGridViewExtenalBill.Rows[e.RowIndex].Cells[1].Value.ToString();

            // 调整编码
            if (1 == e.ColumnIndex)
            {
                // A code already in the list is refused: the cell gets its code back, which
                // raises this handler again with the row's own code, and nothing is moved.
                if (m_mapBillIndexToBillData.ContainsKey(strCurKey))
                {
                    if (strCurKey != m_strCurModCode)
                    {
                        MessageBox.Show("当前编码已存在！", "万通-提示");
                        dataGridViewExtenalBill.Rows[e.RowIndex].Cells[1].Value = m_strCurModCode;
                    }
                    return;
                }
                if (m_mapBillIndexToBillData.ContainsKey(m_strCurModCode))
                {
                    oRvtBillData = m_mapBillIndexToBillData[m_strCurModCode];
                    oRvtBillData.m_strIndex = strModValue;
                    // The entry moves from the code captured at edit start to the code now in the
                    // cell. The new key is added before the old one is removed.
                    m_mapBillIndexToBillData.Add(strCurKey, oRvtBillData);
                    m_mapBillIndexToBillData.Remove(m_strCurModCode);
                }

                return;
            }

            // 调整值
            if (!m_mapBillIndexToBillData.ContainsKey(strCurKey))
            {
                return;
            }
            oRvtBillData = m_mapBillIndexToBillData[strCurKey];
            // Columns 2, 3 and 4 are name, trait and unit; edits to other columns change no bill
            // field.
            switch(e.ColumnIndex)
            {
                case 2:
                    oRvtBillData.m_strName = strModValue; break;
                case 3:
                    oRvtBillData.m_strTrait = strModValue; break;
                case 4:
                    oRvtBillData.m_strUnit = strModValue; break;
            }
        }

        /// <summary>
        /// Saves the code before an edit of column 1 so CellValueChanged can find the entry under
        /// its old key.
        /// </summary>
        private void dataGridViewExtenalBill_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            if ((-1 == e.ColumnIndex) || (-1 == e.RowIndex))
            {
                return;
            }

            if (1 == e.ColumnIndex)
            {
                m_strCurModCode = dataGridViewExtenalBill.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
            }
            else
            {
                m_strCurModCode = null;
            }
        }

        private void dataGridViewExtenalBill_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if ((-1 == e.ColumnIndex) || (-1 == e.RowIndex))
            {
                return;
            }
            // The sequence column is read-only, so double-clicking it starts no edit.
            if (dataGridViewExtenalBill.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly == true)
            {
                return;
            }

            dataGridViewExtenalBill.CurrentCell = dataGridViewExtenalBill.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Starts editing with the cell's text selected.
            dataGridViewExtenalBill.BeginEdit(true);
        }

        /// <summary>
        /// On a right-click, a click on an unselected row replaces the selection with that row. A
        /// click inside an existing multi-row selection keeps it, so the menu's delete acts on all
        /// of those rows; the current cell moves only when a single row is selected.
        /// </summary>
        private void dataGridViewExtenalBill_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if ((-1 == e.ColumnIndex) || (-1 == e.RowIndex))
            {
                return;
            }

            // 右键显示
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0)
            {
                if (!dataGridViewExtenalBill.Rows[e.RowIndex].Selected)
                {
                    dataGridViewExtenalBill.ClearSelection();
                    dataGridViewExtenalBill.Rows[e.RowIndex].Selected = true;
                }

                if (dataGridViewExtenalBill.SelectedRows.Count == 1)
                {
                    dataGridViewExtenalBill.CurrentCell = dataGridViewExtenalBill.Rows[e.RowIndex].Cells[e.ColumnIndex];
                }

                //弹出操作菜单
                contextMenuStripExBill.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// The sequence column is compared as numbers so that "10" sorts after "9"; other columns
        /// use a culture-aware string comparison. Handled is set so the grid uses this result.
        /// </summary>
        private void dataGridViewExtenalBill_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Name == "ColumnIndex")
            {
                e.SortResult = Convert.ToDouble(e.CellValue1)
                    - Convert.ToDouble(e.CellValue2) > 0 ? 1 : Convert.ToDouble(e.CellValue1)
                    - Convert.ToDouble(e.CellValue2) < 0 ? -1 : 0;
            }
            else
            {
                e.SortResult = String.Compare(Convert.ToString(e.CellValue1), Convert.ToString(e.CellValue2));
            }

            e.Handled = true;
        }
    }
}
