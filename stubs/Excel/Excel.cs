// Stands in for Microsoft.Office.Interop.Excel (Excel driven through COM), which has no Excel
// behind it here. Only the members talviTra's grid calls exist. The cells written into a sheet
// are kept in memory; Workbook.SaveAs writes them as tab-separated Unicode text (what Excel
// itself writes as "Unicode Text"), one line per row, which Excel and LibreOffice open.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public void Quit()
        {
        }
    }

    public class Workbooks
    {
        public Workbook Add()
        {
            return new Workbook();
        }
    }

    public class Workbook
    {
        private readonly Worksheet sheet = new Worksheet();

        public object ActiveSheet
        {
            get { return sheet; }
        }

        public void SaveAs(object fileName)
        {
            int rows = 0, cols = 0;
            foreach (var key in sheet.Values.Keys)
            {
                if (key.Key > rows) rows = key.Key;
                if (key.Value > cols) cols = key.Value;
            }
            StringBuilder sb = new StringBuilder();
            for (int r = 1; r <= rows; r++)
            {
                for (int c = 1; c <= cols; c++)
                {
                    object value;
                    if (c > 1) sb.Append('\t');
                    if (sheet.Values.TryGetValue(new KeyValuePair<int, int>(r, c), out value)) sb.Append(value);
                }
                sb.Append("\r\n");
            }
            File.WriteAllText(fileName.ToString(), sb.ToString(), Encoding.Unicode);
        }

        public void Close()
        {
        }
    }

    public class Worksheet
    {
        internal readonly Dictionary<KeyValuePair<int, int>, object> Values = new Dictionary<KeyValuePair<int, int>, object>();

        public Range Cells
        {
            get { return new Range(this, 0, 0); }
        }
    }

    /// <summary>
    /// A cell (row and column from 1), a whole column (row 0), a whole row (column 0) or the whole
    /// sheet (both 0). Formatting is accepted and not kept: the saved text has none.
    /// </summary>
    public class Range
    {
        private readonly Worksheet sheet;
        private readonly int row, col;

        internal Range(Worksheet sheet, int row, int col)
        {
            this.sheet = sheet;
            this.row = row;
            this.col = col;
        }

        public object this[object rowIndex, object columnIndex]
        {
            get { return new Range(sheet, (int)rowIndex, (int)columnIndex); }
            set { sheet.Values[new KeyValuePair<int, int>((int)rowIndex, (int)columnIndex)] = value; }
        }

        public Range EntireColumn
        {
            get { return new Range(sheet, 0, col); }
        }

        public Range EntireRow
        {
            get { return new Range(sheet, row, 0); }
        }

        public Font Font { get; } = new Font();

        public object ColumnWidth { get; set; }

        public object AutoFit()
        {
            return true;
        }
    }

    public class Font
    {
        public object Bold { get; set; }
    }
}
