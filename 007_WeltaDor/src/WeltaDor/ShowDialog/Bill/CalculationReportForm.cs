/*
 * Shows merged bill quantities, grouped by code, in a read-only grid and exports them to an .xlsx
 * workbook through Excel interop. The caller passes the dictionary through SetCalculatedQuantities
 * and sets HasCalculated. Load, or SetCalculatedQuantities once the handle exists, flattens each
 * code's list into numbered rows. The export button requires HasCalculated and asks for a save
 * path. It then starts a new Excel instance, writes a header row and one row per quantity under a
 * cancellable progress bar, saves, and in every case closes the workbook and quits Excel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Microsoft.Office.Interop.Excel;
using Application = Microsoft.Office.Interop.Excel.Application;
using DataTable = System.Data.DataTable;
using Window = Microsoft.Office.Interop.Excel.Window;

namespace WeltaDor.ShowDialog.Bill
{
    public class CalculationReportForm:System.Windows.Forms.Form
    {
        /// <summary>
        /// Path picked in the save dialog, written by ShowUIForUserSelected and read by the export
        /// handler.
        /// </summary>
        private string m_strExcelFilePath;
        private Application _Excel;
        /// <summary>
        /// Set by InsertBillData when the user cancels the progress bar, so the export handler
        /// skips saving.
        /// </summary>
        private bool m_bExportAborted = false;

        /// <summary>
        /// Load reads this value, so set it before showing the form or before calling
        /// SetCalculatedQuantities. Changing it later does not refresh the grid. While false, the
        /// export button refuses to run.
        /// </summary>
        public bool HasCalculated
        {
            get { return m_bHasCalculated; } 
            set { m_bHasCalculated = value; }
        }

        public CalculationReportForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores the caller's dictionary as given. A form already loaded (it is reused) is filled
        /// again here, since Load runs only once.
        /// </summary>
        public void SetCalculatedQuantities(ref Dictionary<string, List<RVTMappingPDS.SMergedBillQuantity>> dicCalculateQuan)
        {
            m_mapCodeToBillQuantity = dicCalculateQuan;
            if (IsHandleCreated)
            {
                CalculationReportForm_Load(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds one row of six text cells in the grid's column order (index, code, name, trait,
        /// unit, quantity), so the cell count must match the six columns.
        /// </summary>
        private void AddDataGridViewData(ref stRowData stRow)
        {
            DataGridViewRow dataGridViewRow = new DataGridViewRow();

            DataGridViewTextBoxCell textBoxCell0 = new DataGridViewTextBoxCell();
            textBoxCell0.Value = stRow.strIndex;
            dataGridViewRow.Cells.Add(textBoxCell0);

            DataGridViewTextBoxCell textBoxCell1 =new DataGridViewTextBoxCell();
            textBoxCell1.Value = stRow.strCode;
            dataGridViewRow.Cells.Add(textBoxCell1);

            DataGridViewTextBoxCell textBoxCell2 = new DataGridViewTextBoxCell();
            textBoxCell2.Value = stRow.strName;
            dataGridViewRow.Cells.Add(textBoxCell2);

            DataGridViewTextBoxCell textBoxCell3 = new DataGridViewTextBoxCell();
            textBoxCell3.Value = stRow.strTrait;
            dataGridViewRow.Cells.Add(textBoxCell3);

            DataGridViewTextBoxCell textBoxCell4 = new DataGridViewTextBoxCell();
            textBoxCell4.Value = stRow.strUnit;
            dataGridViewRow.Cells.Add(textBoxCell4);

            DataGridViewTextBoxCell textBoxCell5 = new DataGridViewTextBoxCell();
            textBoxCell5.Value = stRow.strFormula;
            dataGridViewRow.Cells.Add(textBoxCell5);

            dataGridViewReport.Rows.Add(dataGridViewRow);
        }

        private void InitailExcel()
        {
            //判断Excel是否已经打开  
            bool isOpen = false;
            // Excel counts as open if any process is named exactly EXCEL.
            Process[] excelPross = Process.GetProcesses();
            foreach(Process pro in excelPross)
            {
                if (pro.ProcessName=="EXCEL")
                {
                    isOpen = true;
                    break;
                }
            }
            if (!isOpen)
            {
                // No Excel is running, so a new instance is created from its COM class id.
                _Excel = (Application)Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
            }
            else
            {
                // Attaches to the running instance instead of starting a second one.
                object xlApp = Marshal.GetActiveObject("Excel.Application");       
                _Excel = (xlApp as Application);      
            }
            _Excel.Visible = false;
        }

        private void AddColumns(Worksheet sheet)
        {
            // Row 1 holds the headers, which is why InsertBillData starts writing at row 2.
            sheet.Cells[1, 1] = "序号";
            sheet.Cells[1, 2] = "编码";
            sheet.Cells[1, 3] = "项目名称";
            sheet.Cells[1, 4] = "项目特征";
            sheet.Cells[1, 5] = "单位";
            sheet.Cells[1, 6] = "工程量";

            sheet.Columns[1].ColumnWidth = 5;
            sheet.Columns[2].ColumnWidth = 18;
            sheet.Columns[3].ColumnWidth = 30;
            sheet.Columns[4].ColumnWidth = 30;
            sheet.Columns[5].ColumnWidth = 8;
            sheet.Columns[6].ColumnWidth = 10;
        }

        /// <summary>
        /// Writes data from row 2 down, with serial number nIndex - 1 and progress (nIndex - 1) /
        /// total. With 4 items, progress goes 0.25, 0.5, 0.75, 1.0. An empty dictionary skips the
        /// loop, so the zero total is never used as a divisor.
        /// </summary>
        private void InsertBillData(Worksheet sheet)
        {
            ElvaVo.CScrollBarMgr.GetInstance().StartScrollBar("正在进行清单导出......", "是否终止清单导出？");
            m_bExportAborted = false;

            int nIndex = 2;
            var nTotalCountMegBill = CalculateMegBillCount(m_mapCodeToBillQuantity);
            foreach (var pItem in m_mapCodeToBillQuantity)
            {
                string strCode = pItem.Key;
                foreach (var item in pItem.Value)
                {
                    // A false return means the user asked to stop. The bar is closed, the flag is
                    // raised and the partly filled sheet is left for the caller to discard.
                    if (!ElvaVo.CScrollBarMgr.GetInstance().SetProcessValue(((double)(nIndex - 1)) / ((double)nTotalCountMegBill)))
                    {
                        ElvaVo.CScrollBarMgr.GetInstance().CloseScrollBar();
                        m_bExportAborted = true;
                        return;
                    }

                    sheet.Cells[nIndex, 1] = (nIndex-1).ToString();            //序号
                    // Sets text format before the value is written, so Excel keeps the code as
                    // typed rather than converting it to a number.
                    sheet.Cells[nIndex, 2].NumberFormat = "@";
                    if (item.nExtendCode!=0)
                    {
                        // The extension is appended zero-padded to at least three digits: key "A"
                        // with 5 gives "A005", and with 1234 gives "A1234".
                        sheet.Cells[nIndex, 2] = strCode + string.Format("{0:D3}", item.nExtendCode);
                    }
                    else
                    {
                        sheet.Cells[nIndex, 2] = strCode;            //编码
                    }
                    
                    sheet.Cells[nIndex, 3] = item.strName;             //名称
                    sheet.Cells[nIndex, 4] = item.strTrait;            //特征
                    sheet.Cells[nIndex, 5] = item.strUnit;          //单位
                    // Stored as a formatted string with three decimals, so 1234.5 becomes
                    // "1,234.500" under a culture that groups with commas.
                    sheet.Cells[nIndex, 6] = string.Format("{0:N3}",item.dQuantities);        //工程量
                    sheet.Rows[nIndex].RowHeight = 30;       //行高
                    nIndex++;
                }
            }

            ElvaVo.CScrollBarMgr.GetInstance().SetProcessValue(1.0);
            ElvaVo.CScrollBarMgr.GetInstance().CloseScrollBar();
        }

        /// <summary>
        /// Sums the list lengths, which equals the number of data rows written and is used as the
        /// progress denominator.
        /// </summary>
        private int CalculateMegBillCount(Dictionary<string, List<RVTMappingPDS.SMergedBillQuantity>> mapCodeToBillQuantity)
        {
            int nTotalCount = 0;
            foreach (var pItem in mapCodeToBillQuantity)
            {
                nTotalCount = nTotalCount + pItem.Value.Count;
            }

            return nTotalCount;
        }

        private bool ShowUIForUserSelected()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            saveFileDialog.Filter = "Excel文件(*.xlsx)|*.xlsx";
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.RestoreDirectory = true;
            saveFileDialog.DefaultExt = ".xlsx";
            // Proposes the project name as the default file name.
            saveFileDialog.FileName = RVTMappingPDS.CRevitSetBillMgr.GetInstancePtr().GetProjectName();;
            saveFileDialog.CreatePrompt = false;
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog.Title = "保存Excel文件路径";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            m_strExcelFilePath = saveFileDialog.FileName;

            return true;

        }

        /// <summary>
        /// Runs these steps in order: check HasCalculated, pick the path, create the workbook,
        /// write headers, write data, save. The finally block releases Excel even on abort or
        /// error.
        /// </summary>
        private void buttonExportExcel_Click(object sender, EventArgs e)
        {
            // Excel object references.
            if (!m_bHasCalculated)
            {
                TaskDialog.Show("提示", " 请先计算工程量！");
                return;
            }
            if (!ShowUIForUserSelected())
            {
                return;
            }

            Workbook wBook = null;
            Worksheet wSheet = null;

            Application excelApp = null;

            try
            {
                // Each export starts its own Excel instance, which the finally block quits.
                excelApp = new Application();

                excelApp.Visible = false;

                wBook = excelApp.Workbooks.Add(XlWBATemplate.xlWBATWorksheet);

                wSheet = (Worksheet)wBook.Worksheets[1];

                // 如果已存在相同文件先删除
                if (File.Exists(m_strExcelFilePath))
                {
                    // The user already confirmed replacing the file in the dialog. Once it is
                    // deleted, an abort or error before SaveAs leaves no file at that path.
                    File.Delete(m_strExcelFilePath);
                }

                AddColumns(wSheet);

                InsertBillData(wSheet);
                if (m_bExportAborted)
                {
                    // Returning here still runs finally, which closes the workbook unsaved and
                    // quits Excel.
                    return;
                }

                wBook.SaveAs(m_strExcelFilePath, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, XlSaveAsAccessMode.xlNoChange, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);

                TaskDialog.Show("提示", "导出完成");
            }
            catch (Exception er)
            {
                // Any failure while creating, writing or saving gets the same generic message, and
                // the exception details are not shown.
                TaskDialog.Show("Error", " 操作无法完成！");
            }
            finally
            {
                if (wBook != null)
                {
                    // Passing false closes without saving, so nothing is written after an abort or
                    // error.
                    wBook.Close(false, Type.Missing, Type.Missing);
                }
                wBook = null;
                if (excelApp != null)
                {
                    excelApp.Quit();
                }
                excelApp = null;
                GC.Collect(); // 强制对用的内存清理, 
            }


        }

        /// <summary>
        /// Returns silently when no data has been set. Otherwise it clears existing rows first so a
        /// repeated call does not append duplicates, and numbers rows from 1 across all codes in
        /// dictionary order.
        /// </summary>
        private void CalculationReportForm_Load(object sender, EventArgs e)
        {
            if (m_mapCodeToBillQuantity == null)
            {
                return;
            }

            dataGridViewReport.Rows.Clear();
            int nIndex = 1;
            foreach (var pItem in m_mapCodeToBillQuantity)
            {
                string strCode = pItem.Key;
                foreach (var item in pItem.Value)
                {
                    stRowData val = new stRowData(nIndex.ToString());
                    if (item.nExtendCode != 0)
                    {
                        val.strCode = strCode + string.Format("{0:D3}", item.nExtendCode);
                    }
                    else
                    {
                        val.strCode = strCode;
                    }
                    
                    val.strName = item.strName;
                    val.strTrait = item.strTrait;
                    val.strUnit = item.strUnit;
                    // Before calculation a placeholder replaces the quantity.
                    if (!m_bHasCalculated)
                    {
                        val.strFormula = "未计算";
                    }
                    else
                    {
                        val.strFormula = string.Format("{0:N3}", item.dQuantities);
                    }

                    AddDataGridViewData(ref val);

                    nIndex++;
                }
            }

            if (m_bHasCalculated)
            {
                // Column 5 is ColumnQuantities: left-aligned for numbers, right-aligned for the
                // placeholder.
                dataGridViewReport.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            }
            else
            {
                dataGridViewReport.Columns[5].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            }
        }

        /// <summary>
        /// 所有计算出来的工程量已经合并统一
        /// </summary>
        private Dictionary<string, List<RVTMappingPDS.SMergedBillQuantity>> m_mapCodeToBillQuantity = null;

        /// <summary>
        /// 是否已经完成工程量计算
        /// </summary>
        private bool m_bHasCalculated = false;

        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the grid as read-only with user add, delete, clipboard copy and column sorting
        /// disabled, so rows stay in dictionary order. It also wires the Load and export click
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle columnHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridViewReport = new System.Windows.Forms.DataGridView();
            this.buttonExportExcel = new System.Windows.Forms.Button();
            this.ColumnIndex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnTrait = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnQuantities = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewReport
            // 
            this.dataGridViewReport.AllowUserToAddRows = false;
            this.dataGridViewReport.AllowUserToDeleteRows = false;
            this.dataGridViewReport.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewReport.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewReport.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            columnHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            columnHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            columnHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            columnHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewReport.ColumnHeadersDefaultCellStyle = columnHeaderStyle;
            this.dataGridViewReport.ColumnHeadersHeight = 25;
            this.dataGridViewReport.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnIndex,
            this.ColumnCode,
            this.ColumnName,
            this.ColumnTrait,
            this.ColumnUnit,
            this.ColumnQuantities});
            this.dataGridViewReport.Location = new System.Drawing.Point(6, 40);
            this.dataGridViewReport.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.dataGridViewReport.Name = "dataGridViewReport";
            this.dataGridViewReport.ReadOnly = true;
            rowHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeaderStyle.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            rowHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            rowHeaderStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeaderStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.dataGridViewReport.RowHeadersDefaultCellStyle = rowHeaderStyle;
            cellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewReport.RowsDefaultCellStyle = cellStyle;
            this.dataGridViewReport.RowTemplate.Height = 23;
            this.dataGridViewReport.Size = new System.Drawing.Size(866, 591);
            this.dataGridViewReport.TabIndex = 0;
            // 
            // buttonExportExcel
            // 
            this.buttonExportExcel.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonExportExcel.Location = new System.Drawing.Point(789, 5);
            this.buttonExportExcel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonExportExcel.Name = "buttonExportExcel";
            this.buttonExportExcel.Size = new System.Drawing.Size(79, 30);
            this.buttonExportExcel.TabIndex = 1;
            this.buttonExportExcel.Text = "导出Excel";
            this.buttonExportExcel.UseVisualStyleBackColor = true;
            this.buttonExportExcel.Click += new System.EventHandler(this.buttonExportExcel_Click);
            // 
            // ColumnIndex
            // 
            this.ColumnIndex.HeaderText = "序号";
            this.ColumnIndex.Name = "ColumnIndex";
            this.ColumnIndex.ReadOnly = true;
            this.ColumnIndex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnIndex.Width = 80;
            // 
            // ColumnCode
            // 
            this.ColumnCode.HeaderText = "编码";
            this.ColumnCode.Name = "ColumnCode";
            this.ColumnCode.ReadOnly = true;
            this.ColumnCode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnCode.Width = 160;
            // 
            // ColumnName
            // 
            this.ColumnName.HeaderText = "项目名称";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            this.ColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnName.Width = 160;
            // 
            // ColumnTrait
            // 
            this.ColumnTrait.HeaderText = "项目特征";
            this.ColumnTrait.Name = "ColumnTrait";
            this.ColumnTrait.ReadOnly = true;
            this.ColumnTrait.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnTrait.Width = 200;
            // 
            // ColumnUnit
            // 
            this.ColumnUnit.HeaderText = "单位";
            this.ColumnUnit.Name = "ColumnUnit";
            this.ColumnUnit.ReadOnly = true;
            this.ColumnUnit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnQuantities
            // 
            this.ColumnQuantities.HeaderText = "工程量";
            this.ColumnQuantities.Name = "ColumnQuantities";
            this.ColumnQuantities.ReadOnly = true;
            this.ColumnQuantities.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnQuantities.Width = 120;
            // 
            // CalculationReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(876, 638);
            this.Controls.Add(this.buttonExportExcel);
            this.Controls.Add(this.dataGridViewReport);
            this.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.Name = "CalculationReportForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "计算报表";
            this.Load += new System.EventHandler(this.CalculationReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReport)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Controls created in InitializeComponent. Column order here matches the cell order in
        /// AddDataGridViewData.
        /// </summary>
        private DataGridView dataGridViewReport;
        private System.Windows.Forms.Button buttonExportExcel;
        private DataGridViewTextBoxColumn ColumnIndex;
        private DataGridViewTextBoxColumn ColumnCode;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnTrait;
        private DataGridViewTextBoxColumn ColumnUnit;
        private DataGridViewTextBoxColumn ColumnQuantities;
    }
}
