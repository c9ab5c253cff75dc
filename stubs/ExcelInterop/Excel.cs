// Stand-in for Excel reached through COM (Microsoft.Office.Interop.Excel): only the members the bill forms call.
// Workbooks are real .xlsx files, opened and saved through ClosedXML; cells, merges and formats are ClosedXML's.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlWBATemplate { xlWBATChart = -4109, xlWBATExcel4IntlMacroSheet = 4, xlWBATExcel4MacroSheet = 3, xlWBATWorksheet = -4167 }

    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }

    /// <summary>The part of Excel's application every object reaches it through (Application.Application).</summary>
    public class _Application
    {
        public Application Application { get { return (Application)this; } }
    }

    public class Application : _Application
    {
        public Application() { Workbooks = new Workbooks(); }

        public bool Visible { get; set; }
        public Workbooks Workbooks { get; private set; }

        /// <summary>
        /// This closes every open workbook without saving it; Excel's Quit ends the Excel
        /// application itself.
        /// </summary>
        public void Quit() { Workbooks.CloseAll(); }
    }

    public class Workbooks
    {
        private readonly List<Workbook> m_books = new List<Workbook>();

        /// <summary>
        /// Template is ignored here: every new workbook has one worksheet named Sheet1, whereas
        /// Excel builds the workbook from the given template kind.
        /// </summary>
        public Workbook Add(object Template)
        {
            XLWorkbook book = new XLWorkbook();
            book.AddWorksheet("Sheet1");
            return Keep(new Workbook(this, book));
        }

        /// <summary>
        /// Only Filename is used; ReadOnly, Password and the other options that Excel honours have
        /// no effect here.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            return Keep(new Workbook(this, new XLWorkbook(Filename)));
        }

        private Workbook Keep(Workbook book) { m_books.Add(book); return book; }

        internal void Remove(Workbook book) { m_books.Remove(book); }

        internal void CloseAll() { foreach (Workbook book in m_books.ToList()) book.Close(false, null, null); }
    }

    public class Workbook
    {
        private readonly Workbooks m_owner;
        private readonly XLWorkbook m_book;

        internal Workbook(Workbooks owner, XLWorkbook book)
        {
            m_owner = owner;
            m_book = book;
            Sheets = new Sheets(book);
        }

        public Sheets Sheets { get; private set; }
        public Sheets Worksheets { get { return Sheets; } }

        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended,
            object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage,
            object TextVisualLayout, object Local)
        {
            m_book.SaveAs((string)Filename);
        }

        /// <summary>
        /// SaveChanges is ignored and nothing is saved, whereas Excel saves the workbook first when
        /// SaveChanges is true.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            m_book.Dispose();
            m_owner.Remove(this);
        }
    }

    /// <summary>The sheets of a workbook, by 1-based position or by name.</summary>
    public class Sheets : IEnumerable
    {
        private readonly XLWorkbook m_book;

        internal Sheets(XLWorkbook book) { m_book = book; }

        public object this[object Index]
        {
            get { return new Worksheet(Index is string ? m_book.Worksheet((string)Index) : m_book.Worksheet(System.Convert.ToInt32(Index))); }
        }

        public int Count { get { return m_book.Worksheets.Count; } }

        public IEnumerator GetEnumerator() { return m_book.Worksheets.Select(s => new Worksheet(s)).GetEnumerator(); }
    }

    public class Worksheet
    {
        private readonly IXLWorksheet m_sheet;

        internal Worksheet(IXLWorksheet sheet) { m_sheet = sheet; }

        public string Name { get { return m_sheet.Name; } set { m_sheet.Name = value; } }

        /// <summary>The block from the first to the last cell holding a value (A1 alone on an empty sheet).</summary>
        public Range UsedRange
        {
            get
            {
                IXLRange used = m_sheet.RangeUsed();
                // On an empty sheet this range has zero rows and zero columns, so its Count is 0.
                // Excel's UsedRange on an empty sheet is the single cell A1, with a Count of 1.
                return used == null ? new Range(m_sheet, 1, 1, 0, 0) : new Range(m_sheet, used);
            }
        }

        public Range Cells { get { return new Range(m_sheet, 1, 1, XLHelper.MaxRowNumber, XLHelper.MaxColumnNumber); } }
        public Range Rows { get { return Cells.Rows; } }
        public Range Columns { get { return Cells.Columns; } }
    }

    /// <summary>A block of cells (first row and column, row and column count) on a sheet; Cells[r, c] are relative to its corner.</summary>
    public class Range
    {
        private readonly IXLWorksheet m_sheet;
        private readonly int m_row, m_col, m_rows, m_cols;
        private readonly int m_by; // 0 cells, 1 rows, 2 columns: what Count and a one-index indexer count

        internal Range(IXLWorksheet sheet, int row, int col, int rows, int cols, int by = 0)
        {
            m_sheet = sheet; m_row = row; m_col = col; m_rows = rows; m_cols = cols; m_by = by;
        }

        internal Range(IXLWorksheet sheet, IXLRange range)
            : this(sheet, range.RangeAddress.FirstAddress.RowNumber, range.RangeAddress.FirstAddress.ColumnNumber,
                range.RowCount(), range.ColumnCount())
        {
        }

        private IXLCell Cell { get { return m_sheet.Cell(m_row, m_col); } }

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return new Range(m_sheet, m_row + System.Convert.ToInt32(RowIndex) - 1, m_col + System.Convert.ToInt32(ColumnIndex) - 1, 1, 1); }
            set { m_sheet.Cell(m_row + System.Convert.ToInt32(RowIndex) - 1, m_col + System.Convert.ToInt32(ColumnIndex) - 1).Value = value; }
        }

        public dynamic this[object Index]
        {
            get
            {
                int i = System.Convert.ToInt32(Index) - 1;
                if (m_by == 1) return new Range(m_sheet, m_row + i, m_col, 1, m_cols, 1);
                if (m_by == 2) return new Range(m_sheet, m_row, m_col + i, m_rows, 1, 2);
                return new Range(m_sheet, m_row + i / m_cols, m_col + i % m_cols, 1, 1);
            }
        }

        public Range Rows { get { return new Range(m_sheet, m_row, m_col, m_rows, m_cols, 1); } }
        public Range Columns { get { return new Range(m_sheet, m_row, m_col, m_rows, m_cols, 2); } }
        public int Row { get { return m_row; } }
        public int Column { get { return m_col; } }
        public int Count { get { return m_by == 1 ? m_rows : m_by == 2 ? m_cols : m_rows * m_cols; } }

        /// <summary>
        /// This reads and writes only the first cell. Excel's Value2 on a multi-cell range gives an
        /// array of all the cells' values, and setting it sets every cell.
        /// </summary>
        public dynamic Value2 { get { return Cell.Value; } set { Cell.Value = value; } }

        /// <summary>The first cell's value as shown (its number format applied).</summary>
        public dynamic Text { get { return Cell.GetFormattedString(); } }

        public dynamic MergeCells { get { return Cell.IsMerged(); } }

        public Range MergeArea
        {
            get
            {
                IXLRange merged = Cell.MergedRange();
                return merged == null ? new Range(m_sheet, m_row, m_col, 1, 1) : new Range(m_sheet, merged);
            }
        }

        public dynamic NumberFormat
        {
            get { return Cell.Style.NumberFormat.Format; }
            set { m_sheet.Range(m_row, m_col, m_row + m_rows - 1, m_col + m_cols - 1).Style.NumberFormat.Format = (string)value; }
        }

        public dynamic ColumnWidth
        {
            get { return m_sheet.Column(m_col).Width; }
            set { for (int c = m_col; c < m_col + m_cols; c++) m_sheet.Column(c).Width = System.Convert.ToDouble(value); }
        }

        public dynamic RowHeight
        {
            get { return m_sheet.Row(m_row).Height; }
            set { for (int r = m_row; r < m_row + m_rows; r++) m_sheet.Row(r).Height = System.Convert.ToDouble(value); }
        }
    }

    /// <summary>An Excel window; the forms only name the type.</summary>
    public class Window
    {
    }
}
