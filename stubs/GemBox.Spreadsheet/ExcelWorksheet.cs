// Stand-in for the GemBox.Spreadsheet library, written over NPOI: worksheets, rows, cells and
// cell ranges held in memory; ExcelFile loads them from and saves them to NPOI workbooks.
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelCell
    {
        private object _value;
        internal CellStyle StyleOrNull;
        /// <summary>True once Value is set, so a saved template keeps the cells nobody wrote.</summary>
        internal bool Changed;

        public object Value
        {
            get { return _value; }
            set { _value = value; Changed = true; }
        }

        public CellStyle Style
        {
            get { return StyleOrNull ?? (StyleOrNull = new CellStyle()); }
        }

        internal void Load(object value)
        {
            _value = value;
        }
    }

    public sealed class ExcelRow
    {
        internal readonly List<ExcelCell> Cells = new List<ExcelCell>();

        /// <summary>Cells from the first column to the last allocated one, empty ones included.</summary>
        public IEnumerable<ExcelCell> AllocatedCells
        {
            get { return Cells; }
        }

        internal ExcelCell GetCell(int col)
        {
            while (Cells.Count <= col)
            {
                Cells.Add(new ExcelCell());
            }
            return Cells[col];
        }
    }

    public sealed class CellRange
    {
        private readonly ExcelWorksheet _sheet;
        private readonly int _firstRow, _firstCol, _lastRow, _lastCol;

        internal CellRange(ExcelWorksheet sheet, int firstRow, int firstCol, int lastRow, int lastCol)
        {
            _sheet    = sheet;
            _firstRow = firstRow;
            _firstCol = firstCol;
            _lastRow  = lastRow;
            _lastCol  = lastCol;
        }

        public ExcelCell this[int row, int col]
        {
            get { return _sheet.GetCell(_firstRow + row, _firstCol + col); }
        }

        public CellRange GetSubrangeAbsolute(int firstRow, int firstCol, int lastRow, int lastCol)
        {
            return new CellRange(_sheet, firstRow, firstCol, lastRow, lastCol);
        }

        /// <summary>Merging one cell alone changes nothing.</summary>
        public bool Merged
        {
            get { return _sheet.Merges.Exists(m => m[0] == _firstRow && m[1] == _firstCol && m[2] == _lastRow && m[3] == _lastCol); }
            set
            {
                if (value && !Merged && (_lastRow > _firstRow || _lastCol > _firstCol))
                {
                    _sheet.Merges.Add(new[] { _firstRow, _firstCol, _lastRow, _lastCol });
                }
            }
        }

        /// <summary>The value of the first cell, the one a merged range shows.</summary>
        public object Value
        {
            get { return this[0, 0].Value; }
            set { this[0, 0].Value = value; }
        }

        /// <summary>One style shared by every cell of the range, so borders reach its edges.</summary>
        public CellStyle Style
        {
            get
            {
                CellStyle style = this[0, 0].Style;
                for (int r = _firstRow; r <= _lastRow; r++)
                {
                    for (int c = _firstCol; c <= _lastCol; c++)
                    {
                        _sheet.GetCell(r, c).StyleOrNull = style;
                    }
                }
                return style;
            }
        }
    }

    public sealed class ExcelWorksheet
    {
        private readonly ExcelFile _file;
        internal readonly List<ExcelRow> RowList = new List<ExcelRow>();
        /// <summary>Regions merged since the load: first row, first column, last row, last column.</summary>
        internal readonly List<int[]> Merges = new List<int[]>();
        /// <summary>The NPOI sheet this one was loaded from; null for a new sheet.</summary>
        internal ISheet Sheet;

        internal ExcelWorksheet(ExcelFile file, string name)
        {
            _file = file;
            Name  = name;
            Cells = new CellRange(this, 0, 0, int.MaxValue, int.MaxValue);
        }

        public string Name { get; }
        public CellRange Cells { get; }
        public SheetVisibility Visibility { get; set; }

        public int Index
        {
            get { return _file.Worksheets.IndexOf(this); }
        }

        /// <summary>Rows from the first to the last allocated one, empty ones included.</summary>
        public IEnumerable<ExcelRow> Rows
        {
            get { return RowList; }
        }

        internal ExcelCell GetCell(int row, int col)
        {
            while (RowList.Count <= row)
            {
                RowList.Add(new ExcelRow());
            }
            return RowList[row].GetCell(col);
        }
    }
}
