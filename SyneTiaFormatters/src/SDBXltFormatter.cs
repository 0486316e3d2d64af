/*
 * Exports every page into a single "DATA" sheet, loading any workbook already at the target path
 * and saving back over it. NewDocument removes the old DATA sheet, and also the MAP sheet when a
 * map is wanted. Pages are then stacked down DATA with a blank row between them. Meanwhile _map
 * records each page's titles and the one-based rows and columns of its table body. EndDocument
 * writes the sorted map to MAP, hides both sheets if asked, and saves. Header and footer calls set
 * _currentSection, so that only main-body tables update the map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using GemBox.Spreadsheet;
using Sytaria.SDBGraphics;
using SyneTia.Core;


namespace SyneTia.Formatters
{
    public class SDBXltFormatter : SDBXlsxFormatter
    {
        /// <summary>
        /// One map row: the page titles plus one-based sheet rows and columns, filled in steps by
        /// NewPage, NewTable, EndTableHeader and EndPage.
        /// </summary>
        protected class TableCoords
        {
            public string StudyTitle;
            public string FolderTitle;
            public string RequestTitle;
            public string Page;
            public string VPage;
            public string HPage;
            public int StartRow;
            public int EndRow;
            public int StartDataRow;
            public int StartCol;
            public int StartDataCol;
            public int EndCol;

            /// <summary>
            /// Orders by folder, request, page, vertical page and horizontal page; the study title
            /// is not compared. The request title is compared ordinally and the others
            /// culture-aware, with nulls sorting first.
            /// </summary>
            public static int Compare(TableCoords x, TableCoords y)
            {
                var cmp = string.Compare(x.FolderTitle, y.FolderTitle);
                if (cmp != 0)
                {
                    return cmp;
                }
                cmp = string.CompareOrdinal(x.RequestTitle, y.RequestTitle);
                if (cmp != 0)
                {
                    return cmp;
                }
                cmp = string.Compare(x.Page, y.Page);
                if (cmp != 0)
                {
                    return cmp;
                }
                cmp = string.Compare(x.VPage, y.VPage);
                if (cmp != 0)
                {
                    return cmp;
                }
                cmp = string.Compare(x.HPage, y.HPage);
                if (cmp != 0)
                {
                    return cmp;
                }
                return 0;
            }
        }

        protected enum SectionEnum
        {
            Header = 0,
            Main,
            Footer
        }

        /// <summary>
        /// Tracks which part of the page is being written; only Main lets NewTable and
        /// EndTableHeader update the map.
        /// </summary>
        private SectionEnum _currentSection;

        /// <summary>
        /// One entry per NewPage; the last entry is the page in progress.
        /// </summary>
        private readonly List<TableCoords> _map = new List<TableCoords>();

        private readonly string _filterValue;
        private readonly string _filterVariable;
        private readonly bool _resetData;
        private readonly bool _buildMap;
        private readonly bool _hideSysWorksheets;
        /// <summary>
        /// Localized labels for the first three map headers, read from the executing assembly's
        /// resources.
        /// </summary>
        private static readonly ResourceManager m_headers = new ResourceManager("SyneTia.Formatters.headers", Assembly.GetExecutingAssembly());

        public SDBXltFormatter(
                string fileName    , string filterVariable , string filterValue, bool resetData,
                bool   buildMap    , bool   hideSysWorksheets)
            : base(fileName)
        {
            _filterVariable   = filterVariable;
            _filterValue      = filterValue;
            _resetData        = resetData;
            _buildMap         = buildMap;
            _hideSysWorksheets = hideSysWorksheets;
        }

        public override void NewDocument()
        {
            base.NewDocument();
            // A workbook found at the target path replaces the empty one from the base call and is
            // later saved over.
            if (File.Exists(_fileName))
            {
                _excelFile = ExcelFile.Load(_fileName);
            }
            // GotoDataSheet creates the sheet when it is missing, so either way the document
            // starts with no DATA sheet and no current sheet.
            DeleteDataSheet();
            if (_buildMap)
            {
                DeleteMapSheet();
            }
        }

        public override void WriteIndex(SDBDocumentIndex index)
        {
            // Write the data over the DATA sheet
            GotoDataSheet();
            // Writes the filter variable and value at the cursor, which on a fresh formatter is A1
            // and B1 of a new DATA sheet; no index sheet is built.
            NewCell(_filterVariable);
            NewCell(_filterValue);
        }

        /// <summary>
        /// Creates the "DATA" sheet if it doesn't exist (then moves to it) or
        /// moves to it otherwise
        /// </summary>
        private void GotoDataSheet()
        {
            // The scan is skipped when DATA is already current; the name match is case-sensitive.
            if (_currentWorksheet == null || _currentWorksheet.Name != "DATA")
            {
                _currentWorksheet = null;
                foreach (var worksheet in _excelFile.Worksheets)
                {
                    if (worksheet.Name == "DATA")
                    {
                        _currentWorksheet = worksheet;
                        break;
                    }
                }
                if (_currentWorksheet == null)
                {
                    _currentWorksheet = _excelFile.Worksheets.Add("DATA");
                }
            }
        }

        /// <summary>
        /// Deletes the "DATA" sheet it exists
        /// </summary>
        private void DeleteDataSheet()
        {
            GotoDataSheet();
            if (_currentWorksheet != null)
            {
                _excelFile.Worksheets.Remove(_currentWorksheet.Index);
                _currentWorksheet = null;
            }
        }

        /// <summary>
        /// Creates the "MAP" sheet if it doesn't exist (then moves to it) or
        /// moves to it otherwise
        /// </summary>
        private void GotoMapSheet()
        {
            if (_currentWorksheet == null || _currentWorksheet.Name != "MAP")
            {
                _currentWorksheet = null;
                foreach (var worksheet in _excelFile.Worksheets)
                {
                    if (worksheet.Name == "MAP")
                    {
                        _currentWorksheet = worksheet;
                        break;
                    }
                }
                if (_currentWorksheet == null)
                {
                    _currentWorksheet = _excelFile.Worksheets.Add("MAP");
                }
            }
        }

        /// <summary>
        /// Deletes the "MAP" sheet it exists
        /// </summary>
        private void DeleteMapSheet()
        {
            GotoMapSheet();
            if (_currentWorksheet != null)
            {
                _excelFile.Worksheets.Remove(_currentWorksheet.Index);
                _currentWorksheet = null;
            }
        }


        public override void NewPage(
                string studyTitle, string folderTitle, string requestTitle,
                string  weighting, string  weightingTitle, string universe,
                string  page     , string  vPage          , string hPage)
        {
            // Unlike the base NewPage, no sheet is added and the row is not reset, so pages follow
            // one another down DATA.
            _currentSection = SectionEnum.Main;
            GotoDataSheet();
            NewRow("");
            // Store title coords
            _map.Add(
                    new TableCoords
                    {
                            StudyTitle   = studyTitle,
                            FolderTitle  = folderTitle,
                            RequestTitle = requestTitle,
                            Page         = page,
                            VPage        = vPage,
                            HPage        = hPage,
                            StartRow     = CurrentRow + 2
                    });
            AddPageDescription(studyTitle);
            AddPageDescription(weighting, weightingTitle);
            AddPageDescription(universe);
            AddPageDescription(page);
            AddPageDescription(vPage);
            AddPageDescription(hPage);
        }

        public override void NewPageHeader(int height, SDBColorData color, SDBLineData separator)
        {
            _currentSection = SectionEnum.Header;
            // The base call still sets _ignore, so header content is dropped.
            base.NewPageHeader(height, color, separator);
        }

        public override void EndPageHeader(int spaceAfter)
        {
            _currentSection = SectionEnum.Main;
            base.EndPageHeader(spaceAfter);
        }

        public override void NewPageFooter(int height, int spaceBefore, SDBColorData color, SDBLineData separator)
        {
            _currentSection = SectionEnum.Footer;
            base.NewPageFooter(height, spaceBefore, color, separator);
        }

        public override void EndPageFooter()
        {
            _currentSection = SectionEnum.Main;
            base.EndPageFooter();
        }

        public override void NewTable(
                int  nbcols    , int nbhcols, IList<int> colspans, string  cellpadding, string cellspacing, string width,
                string uWidth  , string hWidth, string  indent   , int     marginLeft, int    marginRight, int    marginTop,
                int    marginBottom           , bool    centerH  , bool    centerV)
        {
            // Needs a NewPage first, or the last-entry lookup fails. Columns are one-based: header
            // columns fill 1 to nbhcols, so data starts at nbhcols + 1 and ends at nbcols. For
            // example, nbcols 5 and nbhcols 2 give 1, 3 and 5. A second main table on the same
            // page overwrites these values.
            if (_currentSection == SectionEnum.Main)
            {
                _map[_map.Count -1].StartCol     = 1;
                _map[_map.Count -1].StartDataCol = nbhcols + 1;
                _map[_map.Count -1].EndCol       = nbcols;
            }
            base.NewTable(nbcols, nbhcols, colspans, cellpadding, cellspacing, width, uWidth, hWidth, indent, marginLeft, marginRight, marginTop,
                    marginBottom, centerH, centerV);
        }

        public override void EndPage()
        {
            _currentSection = SectionEnum.Main;
            // EndRow is the one-based number of the last row written; zero-based index 14 becomes
            // row 15.
            if (_map.Count > 0)
            {
                _map[_map.Count - 1].EndRow = CurrentRow + 1;
            }
            // The base clears the current sheet; the next NewPage finds DATA again by name.
            base.EndPage();
        }

        // Hide sheets "DATA" and "MAP"
        private void HideSysWorksheets()
        {
            foreach (var worksheet in _excelFile.Worksheets)
            {
                if (worksheet.Name == "DATA" || worksheet.Name == "MAP")
                {
                    worksheet.Visibility = SheetVisibility.Hidden;
                }
            }
        }


        /// <summary>
        /// The column order must match the order in which BuildMap writes its values: StartRow,
        /// EndRow, StartCol, EndCol, then the two data starts.
        /// </summary>
        private void WriteMapHeader()
        {
            NewRow("");
            NewCell(m_headers.GetString("Study"));
            NewCell(m_headers.GetString("Folder"));
            NewCell(m_headers.GetString("Request"));
            NewCell("Page");
            NewCell("VPage");
            NewCell("HPage");
            NewCell("StartRow");
            NewCell("EndRow");
            NewCell("StartCol");
            NewCell("EndCol");
            NewCell("StartDataRow");
            NewCell("StartDataCol");
        }

        /// <summary>
        /// Null, empty or blank values become "-". Only Environment.NewLine sequences become spaces
        /// before trimming, so on Windows " A\r\nB " gives "A B".
        /// </summary>
        private string FilterString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "-";
            }
            value = value.Replace(Environment.NewLine, " ").Trim();
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            return "-";
        }

        private void BuildMap()
        {
            // Go to the MAP sheet
            GotoMapSheet();
            // Resets the cursor so the table count goes into A1 with no NewRow. The header then
            // starts on row 1 (sheet row 2), and each entry takes the next row.
            GotoTop();
            // Write the data over the MAP sheet
            // First the number of tables
            NewCell(_map.Count());
            // Then the grid
            WriteMapHeader();
            // Sorting reorders _map itself; List.Sort is not stable, so entries with equal keys
            // may change order.
            _map.Sort(TableCoords.Compare);
            foreach (TableCoords tableCoords in _map)
            {
                NewRow("");
                NewCell(FilterString(tableCoords.StudyTitle));
                NewCell(FilterString(tableCoords.FolderTitle));
                NewCell(FilterString(tableCoords.RequestTitle));
                NewCell(FilterString(tableCoords.Page));
                NewCell(FilterString(tableCoords.VPage));
                NewCell(FilterString(tableCoords.HPage));
                NewCell(tableCoords.StartRow);
                NewCell(tableCoords.EndRow);
                NewCell(tableCoords.StartCol);
                NewCell(tableCoords.EndCol);
                NewCell(tableCoords.StartDataRow);
                NewCell(tableCoords.StartDataCol);
            }
        }

        public override void EndDocument()
        {
            // Build MAP tables if necessary
            if (_buildMap)
            {
                // The map is written before hiding and saving because it adds the MAP sheet that
                // both steps act on.
                BuildMap();
            }
            if (_hideSysWorksheets)
            {
                HideSysWorksheets();
            }
            base.EndDocument();
        }

        public override void EndTableHeader()
        {
            // Like NewTable, this needs a NewPage first, and only main-body table headers set the
            // value.
            if (_currentSection == SectionEnum.Main)
            {
                // StartDataRow: one-based number of the first data row, the one after the header.
                _map[_map.Count - 1].StartDataRow = CurrentRow + 2;
            }
            base.EndTableHeader();
        }
    }
}
