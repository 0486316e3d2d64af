/*
 * Writes a paged table report into a GemBox workbook, with one worksheet per page plus an optional
 * index sheet. The caller drives it as a stream of calls. NewDocument creates the workbook, and
 * NewPage adds a sheet and writes the page description lines. NewRow, NewCell, NewEmptyCell and
 * SpanCols then place values at a shared row and column cursor, and EndDocument saves the file.
 * Everything between the start and end of a page header or footer is dropped through the shared
 * _ignore flag. Borders come from the line styles given to RegisterBorderStyles, and numeric
 * formats are parsed once and cached by their format code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using GemBox.Spreadsheet;
using Sytaria.SDBGraphics;
using SyneTia.Core;

namespace SyneTia.Formatters
{
    public class SDBXlsFormatter : SDBTableExportFormatter
    {
        /// <summary>
        /// Excel number format built from a format code such as "N2%", with the percent flag and
        /// the rounding factor that Round uses.
        /// </summary>
        private class ExcelFormat
        {
            public string Format;

            public bool IsPercent;
            /// <summary>
            /// Ten to the power of the decimal count, for example 100 for two decimals.
            /// ParseNumberFormat sets it after construction, so it stays zero until then.
            /// </summary>
            public int Precision;


            public ExcelFormat(string format, bool isPercent)
            {
                Format    = format;
                IsPercent = isPercent;
            }
        }

        /// <summary>
        /// Border line styles keyed by ESDBTableCellBorder, with vertical sides (left and right)
        /// kept apart from horizontal sides (top and bottom). NONE maps to null, which leaves a
        /// border untouched.
        /// </summary>
        private readonly Hashtable _hBorderStyles = new Hashtable();
        private readonly Hashtable _vBorderStyles = new Hashtable();

        /// <summary>
        /// ExcelFormat objects keyed by the original format code, filled by ParseNumberFormat.
        /// </summary>
        private readonly Hashtable _cachedFormats = new Hashtable();


        /// <summary>
        /// Highest zero-based column index that may be written. Cells and spans that start past it
        /// are skipped, and spans that reach past it are cut. Subclasses raise it.
        /// </summary>
        protected int _excelMaxCols;
        protected string _fileName;
        protected ExcelFile _excelFile;
        protected ExcelWorksheet _currentWorksheet;
        /// <summary>
        /// True while a page header or footer is open. Row, cell and span calls then return at
        /// once, so that content never reaches the sheet.
        /// </summary>
        private bool _ignore;
        /// <summary>
        /// Zero-based cursor. NewRow advances the row before anything is written, so after a reset
        /// to 0 followed by NewRow the first write lands on row 1.
        /// </summary>
        private int _currentRow;
        private int _currentCol;

        protected int CurrentRow
        {
            get { return _currentRow; }
        }

        protected int CurrentCol
        {
            get { return _currentCol; }
        }


        public SDBXlsFormatter(string fileName)
        {
            _excelMaxCols = 255;
            _fileName     = fileName;
        }

        /// <summary>
        /// Until this runs, every border lookup misses and returns null, so cell borders are left
        /// as they are. Calling it again replaces all six entries.
        /// </summary>
        public override void RegisterBorderStyles(
                SDBLineData vExternal, SDBLineData vInternal, SDBLineData hExternal, SDBLineData hInternal)
        {
            _vBorderStyles.Clear();
            _vBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, vExternal);
            _vBorderStyles.Add(ESDBTableCellBorder.INTERNAL, vInternal);
            _vBorderStyles.Add(ESDBTableCellBorder.NONE, null);
            _hBorderStyles.Clear();
            _hBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, hExternal);
            _hBorderStyles.Add(ESDBTableCellBorder.INTERNAL, hInternal);
            _hBorderStyles.Add(ESDBTableCellBorder.NONE, null);
        }

        public override void NewDocument()
        {
            // Cell writes still need a current worksheet, which WriteIndex or NewPage provides.
            _excelFile = new ExcelFile();
        }

        /// <summary>
        /// Builds the "index" sheet with its own row counter rather than the cursor. Entries with
        /// no title are skipped unless they are Final. Each kept entry is indented by its level and
        /// styled with that level's font, and Final entries also get their page as "P&lt;page&gt;"
        /// in column B. The index sheet stays current until NewPage replaces it.
        /// </summary>
        public override void WriteIndex(SDBDocumentIndex index)
        {
            _currentWorksheet = _excelFile.Worksheets.Add("index");
            int rowIndex                                    = 0;
            foreach (SDBDocumentIndex.SDBDocumentIndexEntry item in index.Lines)
            {
                if (!string.IsNullOrEmpty(item.Title) || item.Final)
                {
                    var      cell     = _currentWorksheet.Cells[rowIndex, 0];
                    SDBFontData font = ((index.Styles[item.Level] as SDBTextWithStyle).fontData);
                    cell.Value = item.Title;
                    if (item.Final)
                    {
                        _currentWorksheet.Cells[rowIndex, 1].Value = String.Format("P{0}", item.Page);
                        ApplyStyle(font, _currentWorksheet.Cells[rowIndex, 1].Style);
                    }

                    ApplyStyle(font, cell.Style);
                    cell.Style.Indent = item.Level;
                    rowIndex++;
                }
            }
        }


        /// <summary>
        /// Writes the value as its own row in column A. A null or empty value writes no row at all,
        /// so the number of description rows on a page varies.
        /// </summary>
        protected void AddPageDescription(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                NewRow(null);
                NewCell(value);
                EndRow();
            }
        }

        /// <summary>
        /// Puts the title in column B next to the value. The title is dropped when it is empty, and
        /// the whole row is dropped when the value is empty.
        /// </summary>
        protected void AddPageDescription(string value, string title)
        {
            if (!string.IsNullOrEmpty(value))
            {
                NewRow(null);
                NewCell(value);
                if (!string.IsNullOrEmpty(title))
                {
                    NewCell(title);
                }
                EndRow();
            }
        }

        public override void NewPage(
                string studyTitle, string folderTitle, string requestTitle,
                string  weighting, string  weightingTitle, string universe,
                string  page     , string  vPage          , string hPage)
        {
            // The sheet name uses the sheet count from before the add: with an index sheet first,
            // the first page becomes "P1", and without one it becomes "P0". Resetting the row to 0
            // and then calling NewRow inside AddPageDescription leaves row 0 empty, so
            // descriptions start at row 1.
            _currentWorksheet = _excelFile.Worksheets.Add(String.Format("P{0}", _excelFile.Worksheets.Count));
            _currentRow       = 0;
            AddPageDescription(studyTitle);
            AddPageDescription(weighting, weightingTitle);
            AddPageDescription(universe);
            AddPageDescription(page);
            AddPageDescription(vPage);
            AddPageDescription(hPage);
        }

        public override void NewPageHeader(int height, SDBColorData color, SDBLineData separator)
        {
            _ignore = true;
        }

        public override void NewField(SDBFormatterObject field)
        {
        }

        public override void EndPageHeader(int spaceAfter)
        {
            _ignore = false;
        }

        /// <summary>
        /// Only the column is reset, so a new table continues below the rows already written on the
        /// page.
        /// </summary>
        private void NewTable()
        {
            _currentCol = 0;
        }

        public override void NewTable(string uWidth)
        {
            NewTable();
        }

        public override void NewTable(
                int  nbcols    , int nbhcols, IList<int> colspans, string  cellpadding, string cellspacing, string width,
                string uWidth  , string hWidth, string  indent   , int     marginLeft, int    marginRight, int    marginTop,
                int    marginBottom           , bool    centerH  , bool    centerV)
        {
            NewTable();
        }

        public override void NewRow(string height)
        {
            if (_ignore)
            {
                return;
            }
            // The row advances before writing, so this row's cells go to the new index; EndRow
            // does nothing.
            _currentRow++;
            _currentCol = 0;
        }

        /// <summary>
        /// Returns true when the first column lies past _excelMaxCols. Otherwise it trims colspan
        /// in place so the span ends on the limit. Example with a limit of 255: firstCol 250 and
        /// colspan 10 would end at 259, so colspan becomes 255 - 250 + 1 = 6, covering columns 250
        /// to 255.
        /// </summary>
        private bool IsRangeOutOfBounds(int firstCol, ref int colspan)
        {
            if (firstCol > _excelMaxCols)
            {
                return true;
            }
            if (firstCol + colspan - 1 > _excelMaxCols)
                colspan = _excelMaxCols - firstCol + 1;
            return false;
        }

        private bool IsColOutOfBounds(int currentCol)
        {
            return currentCol > _excelMaxCols;
        }

        /// <summary>
        /// Merges colspan cells on the current row starting at the cursor, writes no value, and
        /// moves the cursor past them. When the start is out of bounds, the cursor stays where it
        /// is.
        /// </summary>
        public override void SpanCols(int colspan)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1).Merged = true;
            _currentCol += colspan;
        }

        /// <summary>
        /// Same merge, with the borders and background of the cell style applied to the whole
        /// range.
        /// </summary>
        public override void SpanCols(int colspan, SDBTableCellStyle style)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            ApplyStyle(style, range.Style);
            _currentCol += colspan;
        }

        public override void SpanCols(int colspan, string width, SDBTableCellStyle style)
        {
            SpanCols(colspan, style);
        }

        /// <summary>
        /// Behaves like SpanCols(colspan, style).
        /// </summary>
        public override void SpanCols(int colspan, string width, string height, SDBTableCellStyle style)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            ApplyStyle(style, range.Style);
            _currentCol += colspan;
        }

        /// <summary>
        /// Styling is applied by the NewCell overloads; these hooks write nothing.
        /// </summary>
        public override void OpenCell(string width, SDBTableCellStyle style, SDBFontData font)
        {
        }

        public override void CloseCell()
        {
        }

        /// <summary>
        /// Writes text at the cursor and moves one column right. Past the column limit the call
        /// does nothing and the cursor stays.
        /// </summary>
        public override void NewCell(string s)
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
                return;
            _currentWorksheet.Cells[_currentRow, _currentCol++].Value = s;
        }

        public override void NewCell(string s, int colspan)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void NewCell(string s, SDBTableCellStyle style, SDBFontData font)
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
            {
                return;
            }
            // The font goes on first, then borders and fill; the two set different parts of the
            // style.
            var cell = _currentWorksheet.Cells[_currentRow, _currentCol++];
            cell.Value = s;
            ApplyStyle(font,  cell.Style);
            ApplyStyle(style, cell.Style);
        }

        public override void NewCell(string s, string width, SDBTableCellStyle style, SDBFontData font)
        {
            NewCell(s, style, font);
        }

        /// <summary>
        /// Merges the span, writes the text into the merged range and styles the whole range.
        /// </summary>
        public override void NewCell(string s, int colspan, SDBTableCellStyle style, SDBFontData font)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            range.Value  = s;
            ApplyStyle(font,  range.Style);
            ApplyStyle(style, range.Style);
            _currentCol += colspan;
        }

        /// <summary>
        /// A null font leaves the style as it is, and a null color keeps the existing font color.
        /// Example: a 10-point font gets size 200.
        /// </summary>
        private void ApplyStyle(SDBFontData font, CellStyle style)
        {
            if (font != null)
            {
                style.Font.Name   = font.family;
                style.Font.Italic = font.italic;
                style.Font.Weight = font.bold ? ExcelFont.BoldWeight : ExcelFont.NormalWeight;
                // Font size is set in twentieths of a point.
                style.Font.Size   = font.size * 20;
                if (font.color != null)
                {
                    style.Font.Color = Color.FromArgb(font.color.R, font.color.G, font.color.B);
                }
            }
        }

        /// <summary>
        /// Maps a line width to an Excel border: 0 gives none, 1 gives thin, and any other value,
        /// including 2 or more and negatives, gives medium.
        /// </summary>
        private LineStyle EncodeLineWidth(int width)
        {
            switch (width)
            {
                case 0:
                    return LineStyle.None;
                case 1:
                    return LineStyle.Thin;
                default:
                    return LineStyle.Medium;
            }
        }

        /// <summary>
        /// A null line, as registered for NONE, leaves the border unchanged instead of clearing it.
        /// </summary>
        private void ApplyLineStyle(SDBLineData line, CellBorder cellBorder)
        {
            if (line != null)
            {
                cellBorder.LineStyle = EncodeLineWidth(line.width);
                cellBorder.LineColor = Color.FromArgb(line.color.R, line.color.G, line.color.B);
            }
        }

        /// <summary>
        /// Left and right sides are read from _vBorderStyles and top and bottom from
        /// _hBorderStyles, keyed by the cell's border kind. A null background clears the fill, so
        /// restyling a cell also removes an earlier fill.
        /// </summary>
        private void ApplyStyle(SDBTableCellStyle borders, CellStyle style)
        {
            ApplyLineStyle(_vBorderStyles[borders.BorderLeft]   as SDBLineData, style.Borders[IndividualBorder.Left]);
            ApplyLineStyle(_vBorderStyles[borders.BorderRight]  as SDBLineData, style.Borders[IndividualBorder.Right]);
            ApplyLineStyle(_hBorderStyles[borders.BorderTop]    as SDBLineData, style.Borders[IndividualBorder.Top]);
            ApplyLineStyle(_hBorderStyles[borders.BorderBottom] as SDBLineData, style.Borders[IndividualBorder.Bottom]);
            if (borders.Background != null)
            {
                style.FillPattern.SetSolid(
                        Color.FromArgb(borders.Background.R, borders.Background.G, borders.Background.B));
            }
            else
            {
                style.FillPattern.PatternStyle = FillPatternStyle.None;
            }
        }


        /// <summary>
        /// Rounds to the format's decimal count by scaling. With Precision 100, 3.14159 becomes
        /// 314.159, rounds to 314 and comes back as 3.14. Math.Round sends exact midpoints to the
        /// even neighbour.
        /// </summary>
        private double Round(double value, ExcelFormat format)
        {
            return Math.Round(value * format.Precision) / format.Precision;
        }

        /// <summary>
        /// Expects one leading character, a decimal count and an optional trailing '%'; the leading
        /// character is not checked. For "N2%", isPercent is true and the count is "2". The Excel
        /// format is zero formatted with "N2" in the current culture, with commas turned into
        /// periods and "%" appended, giving a string such as "0.00%"; Precision becomes 100. An
        /// empty code or a non-numeric count throws.
        /// </summary>
        private ExcelFormat ParseNumberFormat(string netNumberFormat)
        {
            int  len       = netNumberFormat.Length;
            bool isPercent = netNumberFormat[len - 1] == '%';
            // trunc the ending '%'
            string precision = netNumberFormat.Substring(1, len - (isPercent ? 2 : 1));
            double d = 0;
            var format = new ExcelFormat(
                    d.ToString("N" + precision).Replace(',', '.') + (isPercent ? "%" : ""), isPercent);

            format.Precision                      = (int) Math.Pow(10.0, Convert.ToInt32(precision));
            _cachedFormats[netNumberFormat] = format;
            return format;
        }

        /// <summary>
        /// Returns the parsed format so the caller can round and scale the value to match it. A
        /// null code throws in the Hashtable lookup.
        /// </summary>
        private ExcelFormat ApplyStyle(SDBTableCellStyle borders, CellStyle style, string numberFormat)
        {
            ApplyStyle(borders, style);
            ExcelFormat format;
            if (_cachedFormats.ContainsKey(numberFormat))
            {
                format = _cachedFormats[numberFormat] as ExcelFormat;
            }
            else
            {
                format = ParseNumberFormat(numberFormat);
            }
            style.NumberFormat = format.Format;
            return format;
        }

        /// <summary>
        /// Behaves like the merged four-argument overload; the cursor moves before styling, which
        /// does not change the result.
        /// </summary>
        public override void NewCell(string s, int colspan, string height, SDBTableCellStyle style, SDBFontData font)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            range.Value  = s;
            _currentCol += colspan;
            ApplyStyle(font,  range.Style);
            ApplyStyle(style, range.Style);
        }

        /// <summary>
        /// Leaves the cell untouched and only moves the cursor.
        /// </summary>
        public override void NewEmptyCell()
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
                return;
            _currentCol++;
        }

        /// <summary>
        /// Applies borders and fill only, with no value.
        /// </summary>
        public override void NewEmptyCell(SDBTableCellStyle style)
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
                return;
            ApplyStyle(style, _currentWorksheet.Cells[_currentRow, _currentCol].Style);
            _currentCol++;
        }


        public override void NewEmptyCell(string width, SDBTableCellStyle style)
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
                return;
            ApplyStyle(style, _currentWorksheet.Cells[_currentRow, _currentCol].Style);
            _currentCol++;
        }

        /// <summary>
        /// Skips colspan columns without merging them; a span that is cut at the limit moves the
        /// cursor only up to the limit.
        /// </summary>
        public override void NewEmptyCell(int colspan)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            _currentCol += colspan;
        }

        /// <summary>
        /// Merges and styles an empty range.
        /// </summary>
        public override void NewEmptyCell(int colspan, SDBTableCellStyle style)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            ApplyStyle(style, range.Style);
            _currentCol += colspan;
        }

        public override void EndRow()
        {
        }

        public override void EndTable()
        {
        }

        public override void NewPageFooter(int height, int spaceBefore, SDBColorData color, SDBLineData separator)
        {
            _ignore = true;
        }

        public override void EndPageFooter()
        {
            _ignore = false;
        }

        /// <summary>
        /// Clears the current sheet, so a cell write made before the next NewPage has no worksheet
        /// to write to.
        /// </summary>
        public override void EndPage()
        {
            _currentWorksheet = null;
        }

        public override void EndDocument()
        {
            // Writes the whole workbook to the path given to the constructor.
            _excelFile.Save(_fileName);
        }

        /// <summary>
        /// Rounds to the format's decimals before storing. Percent formats store the value divided
        /// by 100, since Excel multiplies by 100 when it displays a percent. Example: 42.36 with
        /// "N1%" rounds to 42.4, is stored as 0.424 and shows as 42.4%.
        /// </summary>
        public override void NewCell(double value, string format, SDBTableCellStyle style, SDBFontData font)
        {
            if (_ignore)
            {
                return;
            }
            if (IsColOutOfBounds(_currentCol))
                return;
            var        cell = _currentWorksheet.Cells[_currentRow, _currentCol++];
            ExcelFormat excelFormat;
            ApplyStyle(font, cell.Style);
            excelFormat = ApplyStyle(style, cell.Style, format);
            value       = Round(value, excelFormat);
            cell.Value  = excelFormat.IsPercent ? 0.01 * value : value;
        }

        /// <summary>
        /// The value is stored unrounded, so the number format alone limits the digits shown.
        /// Percent values are still divided by 100.
        /// </summary>
        public override void NewCell(
                double value, string format, int colspan, SDBTableCellStyle style, SDBFontData font)
        {
            if (_ignore)
            {
                return;
            }
            if (IsRangeOutOfBounds(_currentCol, ref colspan))
            {
                return;
            }
            var range = _currentWorksheet.Cells.GetSubrangeAbsolute(
                    _currentRow, _currentCol, _currentRow, _currentCol + colspan - 1);
            range.Merged = true;
            ApplyStyle(font, range.Style);
            ExcelFormat excelFormat = ApplyStyle(style, range.Style, format);
            range.Value = excelFormat.IsPercent ? 0.01 * value : value;
            _currentCol += colspan;
        }

        /// <summary>
        /// Writes a raw integer at the cursor. It is not an override; SDBXltFormatter uses it for
        /// the map sheet.
        /// </summary>
        public void NewCell(int value)
        {
            if (_ignore)
                return;
            if (IsColOutOfBounds(_currentCol))
                return;
            _currentWorksheet.Cells[_currentRow, _currentCol++].Value = value;
        }

        /// <summary>
        /// Moves the cursor to A1 without a NewRow, so the next NewCell writes on row 0 and a later
        /// NewRow moves on to row 1.
        /// </summary>
        protected void GotoTop()
        {
            _currentRow = 0;
            _currentCol = 0;
        }
    }
}
