/*
 * These tests bring bills in from an xlsx workbook through the external bill form, then check the
 * grid and the reloaded bill manager. They check that a code already listed cannot be entered
 * again, and that covering the list with a sheet that has no table empties it. They check that the
 * quantity report sums quantities per merged bill and exports them, and which header rows
 * ParseSheet accepts. Each dialog's answer is registered before the click that opens it. All tests
 * share the directory owned by one BillAssociationTests instance, and both are disposed together.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using ClosedXML.Excel;
using ExternalAppCmd;
using RVTMappingPDS;
using WeltaDor;
using WeltaDor.ShowDialog.Bill;
using Xunit;
using static LBIMExchgApp.Tests.BillAssociationTests;
using static LBIMExchgApp.Tests.ImportFormTests;

namespace LBIMExchgApp.Tests
{
    /// <summary>外部清单 (bills imported from a workbook) and the quantity report (工程量计算 / 显示报表, 导出Excel).</summary>
    [Collection("Bill")]
    public class BillExcelTests : IDisposable
    {
        /// <summary>
        /// Created anew for each test, since xUnit makes one class instance per test; it provides
        /// Dir and is disposed in Dispose.
        /// </summary>
        private readonly BillAssociationTests m_files = new BillAssociationTests();

        private string Dir { get { return m_files.Dir; } }

        public void Dispose()
        {
            m_files.Dispose();
        }

        /// <summary>A workbook with a cover sheet and a sheet "清单" whose rows are given as cells split by '|'.</summary>
        private string Workbook(params string[] rows)
        {
            // The file name is fixed, so each call in a test overwrites the same workbook.
            string path = Path.Combine(Dir, "外部清单.xlsx");
            using (XLWorkbook book = new XLWorkbook())
            {
                // The cover sheet is added first, so "清单" is the second sheet and the sheet dialog
                // has to pick it.
                book.AddWorksheet("封面").Cell(1, 1).Value = "工程名称";
                IXLWorksheet sheet = book.AddWorksheet("清单");
                for (int r = 0; r < rows.Length; r++)
                {
                    // Cells are taken in order from the '|' split, so "2|WB-002|外部清单二||m3" gives
                    // five cells with an empty trait, and "" gives one empty cell. SetValue stores
                    // every cell as text, including the "1" in the 序号 column.
                    string[] cells = rows[r].Split('|');
                    for (int c = 0; c < cells.Length; c++)
                        sheet.Cell(r + 1, c + 1).SetValue(cells[c]);
                }
                // Merges the title row across the five table columns, so the table's header starts
                // on the row below.
                sheet.Range("A1:E1").Merge();
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>Lets the progress bar's thread end, the main thread still answering its messages.</summary>
        private static void WaitForBar()
        {
            // Reads the bar's worker thread from a private field of the singleton.
            System.Threading.Thread bar = (System.Threading.Thread)Field(ElvaVo.CScrollBarMgr.GetInstance(), "m_thread");
            // Waits for the bar thread in 50 ms joins, at most 200 of them (10 s), and pumps
            // messages between joins so a bar that waits on the UI thread can still finish.
            for (int i = 0; i < 200 && !bar.Join(50); i++)
                Application.DoEvents();
            Assert.False(bar.IsAlive);
        }

        [Fact]
        public void BillsImportedFromTheChosenSheetReachTheManagerAndAreSavedWithTheProject()
        {
            UIApplication app = Model(Dir);
            // The rows are a title row, a header row and two bills; the second bill has no trait.
            string path = Workbook("外部清单", "序号|项目编码|项目名称|项目特征|计量单位", "1|WB-001|外部清单示例|说明|m2", "2|WB-002|外部清单二||m3");

            RunWithForm<ShowExternalBillForm>(new LBIMExternalQinDanCmd(), app, form =>
            {
                // Registered before the click that opens the file dialog; the sheet dialog is
                // answered the same way.
                AnswerFileDialog(path);
                WhenShown<ShowSheetSelectForm>(sheets =>
                {
                    ((ComboBox)Field(sheets, "comboBoxSheet")).SelectedItem = "清单";
                    Call(sheets, "buttonOK_Click", EventArgs.Empty);
                });
                Call(form, "buttonImportExecl_Click", EventArgs.Empty);
                WaitForBar();
                // Row index 1 is the second bill, and its empty trait shows as "".
                Assert.Equal(new[] { "2", "WB-002", "外部清单二", "", "m3" }, Row(Grid(form, "dataGridViewExtenalBill"), 1));
            });

            // Dropping the singleton and initializing again forces the bills to be read from what
            // was saved with the project, not from memory.
            CRevitSetBillMgr.ReleaseInstance();
            CRevitSetBillMgr mgr = CRevitSetBillMgr.GetInstancePtr();
            Assert.True(mgr.Initialize(app, false));
            Assert.True(mgr.loadLocalBillInfo());
            // The keys are sorted because the dictionary's key order is not part of the check.
            Assert.Equal(new[] { "WB-001", "WB-002" }, mgr.GetExternalBillData().Keys.OrderBy(k => k));
            SRvtBillData bill = mgr.GetExternalBillData()["WB-001"];
            Assert.Equal(new[] { "外部清单示例", "说明", "m2" }, new[] { bill.m_strName, bill.m_strTrait, bill.m_strUnit });
            Assert.Equal(EBillType.PDSBILL_EXTERNAL, mgr.GetBillTypeByIndex("WB-002"));
        }

        /// <summary>A code already listed is refused when typed into another row; covering with a sheet of no bills empties the list.</summary>
        [Fact]
        public void TheListAndItsBillsStayInStep()
        {
            UIApplication app = Model(Dir);
            string path = Workbook("外部清单", "序号|项目编码|项目名称|项目特征|计量单位", "1|WB-001|外部清单示例|说明|m2", "2|WB-002|外部清单二||m3");
            // The lambda only queues the dialog answers; each use must be followed by the import
            // click.
            Action<string, bool> import = (sheet, cover) =>
            {
                AnswerFileDialog(path);
                WhenShown<ShowSheetSelectForm>(sheets =>
                {
                    ((ComboBox)Field(sheets, "comboBoxSheet")).SelectedItem = sheet;
                    ((CheckBox)Field(sheets, "checkBoxCover")).Checked = cover;
                    Call(sheets, "buttonOK_Click", EventArgs.Empty);
                });
            };

            RunWithForm<ShowExternalBillForm>(new LBIMExternalQinDanCmd(), app, form =>
            {
                DataGridView grid = Grid(form, "dataGridViewExtenalBill");
                import("清单", false);
                Call(form, "buttonImportExecl_Click", EventArgs.Empty);
                WaitForBar();

                // The close of the prompt is queued before the edit that is expected to raise it.
                WhenShown(f => f.Text == "万通-提示", f => f.Close());
                Call(form, "dataGridViewExtenalBill_CellBeginEdit", new DataGridViewCellCancelEventArgs(1, 1));
                grid.Rows[1].Cells[1].Value = "WB-001";
                // The typed duplicate was refused, so the cell keeps its old code and the manager
                // keeps WB-002.
                Assert.Equal("WB-002", grid.Rows[1].Cells[1].Value);
                Assert.Equal("WB-002", CRevitSetBillMgr.GetInstancePtr().GetExternalBillData()["WB-002"].m_strIndex);

                import("封面", true);
                Call(form, "buttonImportExecl_Click", EventArgs.Empty);
                WaitForBar();
                Assert.Equal(0, grid.RowCount);
                Assert.Empty(CRevitSetBillMgr.GetInstancePtr().GetExternalBillData());
            });
        }

        [Fact]
        public void QuantitiesAreSummedPerMergedBillShownInTheReportAndExportedToAWorkbook()
        {
            UIApplication app = Model(Dir);
            CRevitSetBillMgr mgr = CRevitSetBillMgr.GetInstancePtr();
            Assert.True(mgr.Initialize(app, false));
            Dictionary<string, SElementTypeBillData> bills = mgr.GetElementTypeBillData();
            // Every bill has the same name and unit; only the index, trait and formula differ, and
            // those decide how bills merge.
            Func<int, string, string, SCustomBillData> bill = (i, trait, formula) =>
                new SCustomBillData { nIndex = i, strName = "直形墙", strTrait = trait, strUnit = "m3", strFormula = formula };
            // With 010504001 on both types, trait C30 merges into entry 001 (6 + 3 = 9). C35 on
            // the inner wall, with formula 体积*2, becomes entry 002 (3 × 2 = 6).
            bills[TypeGuid(app, "外墙-200")].mapElementTypeGuidToBillData["010504001"] = new List<SCustomBillData> { bill(1, "C30", "体积") };
            bills[TypeGuid(app, "外墙-200")].mapElementTypeGuidToBillData["WB-001"] = new List<SCustomBillData> { bill(2, "", "面积") };
            bills[TypeGuid(app, "内墙-100")].mapElementTypeGuidToBillData["010504001"] = new List<SCustomBillData> { bill(1, "C30", "体积"), bill(2, "C35", "体积*2") };
            // Both WB-001 bills fall into one row despite their different traits (30 + 15 = 45).
            bills[TypeGuid(app, "内墙-100")].mapElementTypeGuidToBillData["WB-001"] = new List<SCustomBillData> { bill(3, "另一特征", "面积") };
            // Registers WB-001 as an external bill so the report lists it under its own code.
            mgr.GetExternalBillData()["WB-001"] = new SRvtBillData { m_strIndex = "WB-001", m_strName = "直形墙", m_strUnit = "m3" };
            // The bills are saved before the command opens its form.
            Assert.True(mgr.SaveBillInfo());
            string report = Path.Combine(Dir, "报表.xlsx");
            string[][] expected =
            {
                new[] { "1", "010504001001", "直形墙", "C30", "m3", "9.000" },   // 外墙 6 + 内墙 3
                new[] { "2", "010504001002", "直形墙", "C35", "m3", "6.000" },
                new[] { "3", "WB-001", "直形墙", "", "m3", "45.000" },           // 30 + 15, one entry per external code
            };

            RunWithForm<ShowBillForm>(new LBIMQinDanAssociationCmd(), app, form =>
            {
                // Before any calculation, the quantity column (index 5) of the report reads 未计算.
                WhenShown<CalculationReportForm>(r => Assert.Equal("未计算", Row(Grid(r, "dataGridViewReport"), 0)[5]));
                Call(form, "buttonShowReport_Click", EventArgs.Empty);

                // Both handlers are queued before the calculate click below: first the done dialog
                // is confirmed, then the second report is checked and exported.
                WhenShown<CalculatedFishForm>(done => Call(done, "buttonOK_Click", EventArgs.Empty));
                WhenShown<CalculationReportForm>(r =>
                {
                    DataGridView grid = Grid(r, "dataGridViewReport");
                    Assert.Equal(expected, Enumerable.Range(0, grid.RowCount).Select(i => Row(grid, i)));
                    AnswerFileDialog(report);
                    Call(r, "buttonExportExcel_Click", EventArgs.Empty);
                    WaitForBar();
                });
                Call(form, "buttonCalQuantities_Click", EventArgs.Empty);
            });

            using (XLWorkbook book = new XLWorkbook(report))
            {
                IXLWorksheet sheet = book.Worksheet(1);
                Assert.Equal(new[] { "序号", "编码", "项目名称", "项目特征", "单位", "工程量" }, Enumerable.Range(1, 6).Select(c => sheet.Cell(1, c).GetString()));
                // The code stays text (format @); the quantity text becomes a number, as Excel takes it.
                Assert.Equal(expected.Select(r => string.Join("|", r.Take(5)) + "|" + double.Parse(r[5], CultureInfo.InvariantCulture)),
                    Enumerable.Range(2, 3).Select(r => string.Join("|", Enumerable.Range(1, 5).Select(c => sheet.Cell(r, c).GetString())) + "|" + sheet.Cell(r, 6).GetDouble()));
                // Only three data rows follow the header.
                Assert.True(sheet.Cell(5, 1).IsEmpty());
            }
        }

        /// <summary>The header row (any row of the table, the first that names code, name and unit) and which rows are bills.</summary>
        [Theory]
        [InlineData("项目编码|项目名称|项目特征|计量单位", "WB-001 WB-002")]
        [InlineData("子目号|细目名称||单位", "WB-001 WB-002")]           // the trait column may be missing
        [InlineData(" 清单 编码 |项目\n名称|项目特征|计量\n单位", "WB-001 WB-002")]
        [InlineData("编号|项目名称|项目特征|计量单位", "")]              // no code column: no table
        [InlineData("项目编码|项目名称|项目特征|", "")]                  // no unit column
        public void ATableStartsAtAHeaderNamingCodeNameAndUnitAndEndsAtABlankRow(string header, string codes)
        {
            // The header sits on row 4, after a title, a blank row and a note. WB-00X has no unit
            // and is not a bill. The blank row ends the first table, and a second header then
            // starts a table holding WB-003.
            string path = Workbook("外部清单", "", "编制说明", header, "WB-001|甲|说明|m2", "WB-00X|无单位||", "WB-002|乙||m3",
                "", "项目编码|项目名称|项目特征|计量单位", "WB-003|丙||个");
            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.Application();
            // Opened read-only through Excel interop, since ParseSheet takes an interop sheet.
            Microsoft.Office.Interop.Excel.Workbook book = excel.Workbooks.Open(path, null, true, null, null, null, null, null, null, null, null, null, null, null, null);
            Dictionary<string, SRvtBillData> read = null;
            // The dictionary is ParseSheet's by-reference argument, so it is read back from
            // args[1] after Invoke.
            object[] args = { book.Sheets["清单"], read };
            using (ShowExternalBillForm form = new ShowExternalBillForm())
                form.GetType().GetMethod("ParseSheet", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, args);
            // Parsing runs the progress bar, whose thread must end before Excel quits.
            WaitForBar();
            excel.Quit();

            read = (Dictionary<string, SRvtBillData>)args[1];
            // When the header is rejected only the second table's WB-003 is read, and Trim removes
            // the leading space from " WB-003".
            Assert.Equal((codes + " WB-003").Trim(), string.Join(" ", read.Keys));
        }
    }
}
