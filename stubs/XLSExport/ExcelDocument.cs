// Stand-in for the third-party XLSExport library, which no package registry serves: only the
// members that Zpravy calls. It hands the work to NPOI, whose HSSF part writes a real .xls file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace XLSExport {
    /// <summary>Cell borders, one byte a side.</summary>
    [Flags]
    public enum BorderType {
        None = 0,
        Left = 0x1,
        Right = 0x100,
        Top = 0x10000,
        Bottom = 0x1000000
    }

    public sealed class ExcelCell {
        internal object Value;
        public Font Font { get; set; }
        public BorderType Border { get; set; }
    }

    /// <summary>A one-sheet workbook; rows and columns count from 1.</summary>
    public sealed class ExcelDocument {
        readonly SortedDictionary<Tuple<int, int>, ExcelCell> cells = new SortedDictionary<Tuple<int, int>, ExcelCell>();
        readonly Dictionary<int, float> widths = new Dictionary<int, float>();

        public ExcelCell this[int row, int col] {
            get {
                var key = Tuple.Create(row, col);
                if (!cells.TryGetValue(key, out ExcelCell cell))
                    cells[key] = cell = new ExcelCell();
                return cell;
            }
        }

        /// <summary>Width of a column in characters.</summary>
        public void ColumnWidth(int col, float width) {
            widths[col] = width;
        }

        public void WriteCell(int row, int col, object value) {
            this[row, col].Value = value;
        }

        public void Save(string fileName) {
            var workbook = new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet("List1");
            foreach (var w in widths)
                sheet.SetColumnWidth(w.Key - 1, (int)(w.Value * 256));
            var styles = new Dictionary<string, ICellStyle>();
            foreach (var c in cells) {
                IRow row = sheet.GetRow(c.Key.Item1 - 1) ?? sheet.CreateRow(c.Key.Item1 - 1);
                ICell cell = row.CreateCell(c.Key.Item2 - 1);
                cell.SetCellValue(Convert.ToString(c.Value.Value));
                string styleKey = (c.Value.Font == null ? "" : c.Value.Font.ToString()) + (int)c.Value.Border;
                if (!styles.TryGetValue(styleKey, out ICellStyle style)) {
                    styles[styleKey] = style = workbook.CreateCellStyle();
                    if (c.Value.Font != null) {
                        IFont font = workbook.CreateFont();
                        font.FontName = c.Value.Font.Name;
                        font.FontHeightInPoints = c.Value.Font.SizeInPoints;
                        font.IsBold = c.Value.Font.Bold;
                        style.SetFont(font);
                    }
                    if (c.Value.Border.HasFlag(BorderType.Left)) style.BorderLeft = BorderStyle.Thin;
                    if (c.Value.Border.HasFlag(BorderType.Right)) style.BorderRight = BorderStyle.Thin;
                    if (c.Value.Border.HasFlag(BorderType.Top)) style.BorderTop = BorderStyle.Thin;
                    if (c.Value.Border.HasFlag(BorderType.Bottom)) style.BorderBottom = BorderStyle.Thin;
                }
                cell.CellStyle = style;
            }
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                workbook.Write(stream);
        }
    }
}
