// Stand-in for the GemBox.Spreadsheet library, written over NPOI: ExcelFile loads and saves
// workbooks through NPOI, HSSF for .xls/.xlt and XSSF for .xlsx, chosen by the load options or
// the file's extension. A loaded workbook is saved back over its own NPOI copy, so the sheets
// and cells nobody changed (formulas, formats) stay as they were.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        /// <summary>Accepts any key; the stand-in needs none.</summary>
        public static void SetLicense(string serialKey)
        {
        }
    }

    public sealed class LoadOptions
    {
        internal readonly bool Xls;

        private LoadOptions(bool xls)
        {
            Xls = xls;
        }

        public static LoadOptions XlsDefault { get; } = new LoadOptions(true);
        public static LoadOptions XlsxDefault { get; } = new LoadOptions(false);

        internal static bool IsXls(string path)
        {
            string ext = Path.GetExtension(path);
            return ".xls".Equals(ext, StringComparison.OrdinalIgnoreCase) || ".xlt".Equals(ext, StringComparison.OrdinalIgnoreCase);
        }
    }

    public sealed class ExcelWorksheetCollection : IEnumerable<ExcelWorksheet>
    {
        private readonly ExcelFile _file;
        private readonly List<ExcelWorksheet> _sheets = new List<ExcelWorksheet>();

        internal ExcelWorksheetCollection(ExcelFile file)
        {
            _file = file;
        }

        public int Count
        {
            get { return _sheets.Count; }
        }

        public ExcelWorksheet this[int index]
        {
            get { return _sheets[index]; }
        }

        public ExcelWorksheet Add(string name)
        {
            var sheet = new ExcelWorksheet(_file, name);
            _sheets.Add(sheet);
            return sheet;
        }

        public void Remove(int index)
        {
            _sheets.RemoveAt(index);
        }

        internal bool Holds(ISheet sheet)
        {
            return _sheets.Exists(w => w.Sheet == sheet);
        }

        internal int IndexOf(ExcelWorksheet sheet)
        {
            return _sheets.IndexOf(sheet);
        }

        public IEnumerator<ExcelWorksheet> GetEnumerator()
        {
            return _sheets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public sealed class ExcelFile
    {
        /// <summary>The NPOI workbook loaded or last saved; null for a new file.</summary>
        private IWorkbook _workbook;
        /// <summary>Palette entries the styles of the current save use, and the next one to set.</summary>
        private HashSet<short> _usedColors;
        private short _freeColor;

        public ExcelFile()
        {
            Worksheets = new ExcelWorksheetCollection(this);
        }

        public ExcelWorksheetCollection Worksheets { get; }

        public static ExcelFile Load(string fileName)
        {
            // Any name other than .xls or .xlt is read as xlsx through XSSF here, whereas GemBox
            // picks the reader from the extension and also reads formats such as CSV and ODS.
            return Load(fileName, LoadOptions.IsXls(fileName) ? LoadOptions.XlsDefault : LoadOptions.XlsxDefault);
        }

        public static ExcelFile Load(string fileName, LoadOptions options)
        {
            var file = new ExcelFile();
            // Read whole into memory so the file is closed and can be saved over.
            using (var stream = new MemoryStream(File.ReadAllBytes(fileName)))
            {
                file._workbook = options.Xls ? (IWorkbook) new HSSFWorkbook(stream) : new XSSFWorkbook(stream);
            }
            for (int i = 0; i < file._workbook.NumberOfSheets; i++)
            {
                ISheet sheet     = file._workbook.GetSheetAt(i);
                var    worksheet = file.Worksheets.Add(sheet.SheetName);
                worksheet.Sheet      = sheet;
                worksheet.Visibility = file._workbook.IsSheetHidden(i) ? SheetVisibility.Hidden : SheetVisibility.Visible;
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    foreach (ICell cell in row.Cells)
                    {
                        worksheet.GetCell(r, cell.ColumnIndex).Load(ReadValue(cell));
                    }
                }
            }
            return file;
        }

        private static object ReadValue(ICell cell)
        {
            // A formula cell is loaded as its cached result only; GemBox also reads the formula
            // text into the cell.
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell) ? (object) cell.DateCellValue : cell.NumericCellValue;
                case CellType.String:
                    return cell.StringCellValue;
                case CellType.Boolean:
                    return cell.BooleanCellValue;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Writes an xls workbook for .xls/.xlt, an xlsx one otherwise. A workbook loaded in that
        /// format is updated in place: removed sheets are dropped and only the cells set since
        /// the load are written; otherwise a new workbook gets every cell.
        /// </summary>
        public void Save(string fileName)
        {
            // Likewise any extension but .xls or .xlt gets an xlsx workbook here, even .csv or
            // .pdf, which GemBox would write in that format.
            bool      xls      = LoadOptions.IsXls(fileName);
            IWorkbook workbook = _workbook != null && _workbook is HSSFWorkbook == xls
                    ? _workbook
                    : xls ? (IWorkbook) new HSSFWorkbook() : new XSSFWorkbook();
            bool all = workbook != _workbook;
            if (!all)
            {
                for (int i = workbook.NumberOfSheets - 1; i >= 0; i--)
                {
                    ISheet sheet = workbook.GetSheetAt(i);
                    if (!Worksheets.Holds(sheet))
                    {
                        workbook.RemoveSheetAt(i);
                    }
                }
            }
            var styles = new Dictionary<string, ICellStyle>();
            _usedColors = new HashSet<short>();
            _freeColor  = 0x3F;
            for (int i = 0; i < Worksheets.Count; i++)
            {
                ExcelWorksheet worksheet = Worksheets[i];
                ISheet sheet = all || worksheet.Sheet == null ? workbook.CreateSheet(worksheet.Name) : worksheet.Sheet;
                workbook.SetSheetOrder(sheet.SheetName, i);
                for (int r = 0; r < worksheet.RowList.Count; r++)
                {
                    List<ExcelCell> cells = worksheet.RowList[r].Cells;
                    for (int c = 0; c < cells.Count; c++)
                    {
                        ExcelCell cell = cells[c];
                        if (cell.StyleOrNull == null && (all ? cell.Value == null : !cell.Changed))
                        {
                            continue;
                        }
                        IRow  row     = sheet.GetRow(r) ?? sheet.CreateRow(r);
                        ICell npoiCell = row.GetCell(c) ?? row.CreateCell(c);
                        if (all || cell.Changed)
                        {
                            WriteValue(npoiCell, cell.Value);
                        }
                        if (cell.StyleOrNull != null)
                        {
                            string key = cell.StyleOrNull.Key;
                            if (!styles.ContainsKey(key))
                            {
                                styles[key] = CreateStyle(workbook, cell.StyleOrNull);
                            }
                            npoiCell.CellStyle = styles[key];
                        }
                    }
                }
                foreach (int[] m in worksheet.Merges)
                {
                    sheet.AddMergedRegion(new CellRangeAddress(m[0], m[2], m[1], m[3]));
                }
                worksheet.Merges.Clear();
                worksheet.Sheet = sheet;
            }
            for (int i = 0; i < Worksheets.Count; i++)
            {
                workbook.SetSheetHidden(i, Worksheets[i].Visibility == SheetVisibility.Hidden ? SheetState.Hidden : SheetState.Visible);
            }
            _workbook = workbook;
            using (var stream = File.Create(fileName))
            {
                workbook.Write(stream);
            }
        }

        private static void WriteValue(ICell cell, object value)
        {
            if (value == null)
            {
                cell.SetBlank();
            }
            else if (value is string)
            {
                cell.SetCellValue((string) value);
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool) value);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime) value);
            }
            else
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
        }

        private static BorderStyle ToNpoi(LineStyle lineStyle)
        {
            switch (lineStyle)
            {
                case LineStyle.Thin:
                    return BorderStyle.Thin;
                case LineStyle.Medium:
                    return BorderStyle.Medium;
                default:
                    return BorderStyle.None;
            }
        }

        private ICellStyle CreateStyle(IWorkbook workbook, CellStyle style)
        {
            ICellStyle npoiStyle = workbook.CreateCellStyle();
            IFont      font      = workbook.CreateFont();
            font.FontName   = style.Font.Name;
            font.IsItalic   = style.Font.Italic;
            font.IsBold     = style.Font.Weight >= ExcelFont.BoldWeight;
            font.FontHeight = style.Font.Size;
            npoiStyle.SetFont(font);
            npoiStyle.Indention = (short) style.Indent;
            if (style.NumberFormat != null)
            {
                npoiStyle.DataFormat = workbook.CreateDataFormat().GetFormat(style.NumberFormat);
            }
            CellBorder left   = style.Borders[IndividualBorder.Left];
            CellBorder right  = style.Borders[IndividualBorder.Right];
            CellBorder top    = style.Borders[IndividualBorder.Top];
            CellBorder bottom = style.Borders[IndividualBorder.Bottom];
            npoiStyle.BorderLeft   = ToNpoi(left.LineStyle);
            npoiStyle.BorderRight  = ToNpoi(right.LineStyle);
            npoiStyle.BorderTop    = ToNpoi(top.LineStyle);
            npoiStyle.BorderBottom = ToNpoi(bottom.LineStyle);
            bool solid = style.FillPattern.PatternStyle == FillPatternStyle.Solid;
            if (solid)
            {
                npoiStyle.FillPattern = NPOI.SS.UserModel.FillPattern.SolidForeground;
            }
            var xssfStyle = npoiStyle as XSSFCellStyle;
            if (xssfStyle != null)
            {
                ((XSSFFont) font).SetColor(ToXssf(style.Font.Color));
                xssfStyle.SetLeftBorderColor(ToXssf(left.LineColor));
                xssfStyle.SetRightBorderColor(ToXssf(right.LineColor));
                xssfStyle.SetTopBorderColor(ToXssf(top.LineColor));
                xssfStyle.SetBottomBorderColor(ToXssf(bottom.LineColor));
                if (solid)
                {
                    xssfStyle.SetFillForegroundColor(ToXssf(style.FillPattern.PatternForegroundColor));
                }
            }
            else
            {
                var hssf = (HSSFWorkbook) workbook;
                font.Color                = ToHssf(hssf, style.Font.Color);
                npoiStyle.LeftBorderColor   = ToHssf(hssf, left.LineColor);
                npoiStyle.RightBorderColor  = ToHssf(hssf, right.LineColor);
                npoiStyle.TopBorderColor    = ToHssf(hssf, top.LineColor);
                npoiStyle.BottomBorderColor = ToHssf(hssf, bottom.LineColor);
                if (solid)
                {
                    npoiStyle.FillForegroundColor = ToHssf(hssf, style.FillPattern.PatternForegroundColor);
                }
            }
            return npoiStyle;
        }

        private static XSSFColor ToXssf(Color color)
        {
            return new XSSFColor(new[] { color.R, color.G, color.B });
        }

        /// <summary>
        /// The palette index of the colour: an exact entry, else an entry (from the last one down)
        /// that no style of this save uses, set to the colour, else the nearest entry.
        /// </summary>
        private short ToHssf(HSSFWorkbook workbook, Color color)
        {
            HSSFPalette palette = workbook.GetCustomPalette();
            NPOI.HSSF.Util.HSSFColor found = palette.FindColor(color.R, color.G, color.B);
            if (found == null)
            {
                while (_freeColor > 8 && _usedColors.Contains(_freeColor))
                {
                    _freeColor--;
                }
                if (_freeColor > 8)
                {
                    palette.SetColorAtIndex(_freeColor, color.R, color.G, color.B);
                    found = palette.GetColor(_freeColor);
                }
                else
                {
                    found = palette.FindSimilarColor(color.R, color.G, color.B);
                }
            }
            _usedColors.Add(found.Indexed);
            return found.Indexed;
        }
    }
}
