/*
 * Writes a list of tables to a formatter in two passes over the same list. The first pass
 * refreshes each table's bounds, builds its logical pages and, through BuildDocumentIndex, gives
 * it a starting page number and page count while filling one shared document index. If index
 * printing is on, that index is written before any page. The second pass sizes printer pages to
 * the formatter's page and writes each one as an optional page header, a table of vertical-header
 * rows (WriteVHeader) and horizontal-header rows (WriteHHeader, DrawLineContent, then DrawData or
 * DrawMean into DrawContent), and an optional page footer. The methods share the current page, the
 * leaf list built by BuildVCells, and one mutable cell style whose borders and background are set
 * just before each formatter call, so the order of those assignments decides what is drawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Drawing;
using System.Linq;
using Sytaria.Models;
using Sytaria.Presentation.Data;
using Sytaria.Requests;
using Sytaria.Utils;
using SyneTia.Core;
using SyneTia.Formatters;
using Sytaria.Presentation.TableCells;
using Sytaria.Presentation.Expressions;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.Exports
{
    /// <summary>
    /// Keeps per-export state in fields. Export resets the index, style and formatter at its start,
    /// so an instance can run another export later. Two exports that overlap on one instance would
    /// share these fields.
    /// </summary>
    public class SDBTableExportWriter
    {
        /// <summary>
        /// The printer page being written. Export sets it before calling the header writers, which
        /// read hPart, vPart and pageIndex from it.
        /// </summary>
        private SDBPrinterPage _currentPage;
        /// <summary>
        /// Visible leaf cells of the vertical header for the current page, left to right.
        /// BuildVCells rebuilds this list for every page, and DrawLineContent writes one data block
        /// per entry.
        /// </summary>
        private ArrayList _vCells;
        /// <summary>
        /// Holds one entry per grid column, each entry being the colspan of the leaf that covers
        /// it. A leaf spanning 3 columns adds 3, 3, 3. The list is passed to NewTable.
        /// </summary>
        private IList<int> _vColspans;
        /// <summary>
        /// Width string used for each indent column. It starts as "5" for the whole export, then
        /// takes the horizontal header's indent of each table in the second pass.
        /// </summary>
        private string _indentWidth;

        /// <summary>
        /// The formatter given to Export. All output goes through it.
        /// </summary>
        private SDBTableExportFormatter _writer;
        /// <summary>
        /// Config that DrawContent uses for fonts and back colors of mean cells. Both passes of
        /// Export assign it from the table being handled.
        /// </summary>
        SDBCellContentCfgData _MD;
        /// <summary>
        /// Config that DrawContent uses for fonts and back colors of non-mean cells. It is assigned
        /// together with _MD.
        /// </summary>
        SDBCellContentCfgData _ND;

        /// <summary>
        /// Rebuilt from each table's header data in the second pass, then read by WritePageHeader.
        /// </summary>
        private SDBHeaderFooter m_pageHeader;
        /// <summary>
        /// Rebuilt from each table's footer data in the second pass, then read by WritePageFooter.
        /// </summary>
        private SDBHeaderFooter m_pageFooter;


        /// <summary>
        /// One style object reused for every cell. A value stays until something overwrites it, so
        /// each writer step sets the borders it needs before calling the formatter. WriteVHeader
        /// resets it at the start of each row.
        /// </summary>
        private SDBTableCellStyle _currentStyle;

        /// <summary>
        /// Set to true by the constructor. While it is true, BuildDocumentIndex adds entries and
        /// Export writes the index before the pages.
        /// </summary>
        private bool _printIndex;

        public bool PrintIndex
        {
            get
            {
                return _printIndex;
            }
        }

        /// <summary>
        /// Set to null at the start of each Export and created by the first BuildDocumentIndex
        /// call. It is also passed to BuildPrinterPages for every table.
        /// </summary>
        private SDBDocumentIndex _documentIndex;

        public SDBTableExportWriter()
        {
            _printIndex = true;
        }

        /// <summary>
        /// Adds the index entries for one table and returns how many pages it will print. Levels
        /// are 0 study, 1 folder, 2 request, 3 page-header cell, and then the outer and inner
        /// header parts one and two levels below the current level. For example, the first table
        /// starting at page 1 adds study, folder and request entries, all pointing to page 1.
        /// </summary>
        private int BuildDocumentIndex(SDBTableSettings table, SDBRequestFolder lastFolder, int pageNumber)
        {
            // When the index is on, a page counts if its horizontal part has cells. When the index
            // is off, a page counts only if both parts have cells.
            int pageCount = 0;
            if (_printIndex)
            {
                // Only the first table of an export creates the index and adds the study entry.
                // Later tables add a folder entry only when their folder object is a different
                // reference from the previous table's folder.
                if (_documentIndex == null)
                {
                    _documentIndex = new SDBDocumentIndex(table.data.indexStyles);
                    _documentIndex.Add(0, table.data.request.study.title, pageNumber);
                    _documentIndex.Add(1, table.data.request.folder.title, pageNumber);
                }
                else if (table.data.request.folder != lastFolder)
                {
                    _documentIndex.Add(1, table.data.request.folder.title, pageNumber);
                }
                _documentIndex.Add(2, table.data.request.title, pageNumber);

                // Reassigned for each table, so the styles of the most recent table are the ones
                // set on the index.
                _documentIndex.Styles = table.data.indexStyles;

                // MinValue differs from any real page index, so the first logical page always adds
                // a page-header entry when the page header has blocks.
                int lastIndex = Int32.MinValue;
                // With no page-header blocks, part entries go to levels 3 and 4. After a
                // page-header entry has been added, level becomes 3, so parts go to levels 4 and 5
                // for the rest of this table.
                int level = 2;

                // In DownRight order the horizontal part is the outer grouping: it gets an entry
                // only when it changes, and each vertical part gets one entry per page. The else
                // branch swaps the roles and also attaches the header path values.
                if (table.data.direction == ETableSplitDirection.DownRight)
                {
                    SDBTableHHeader lastHPart = null;

                    foreach (SDBPrinterPage printerPage in table.logicalPages)
                    {
                        if (lastIndex != printerPage.pageIndex)
                        {
                            if (table.data.pHeader.blocks.Count > 0)
                            {
                                lastIndex = printerPage.pageIndex;

                                // The page header's cells are indexed by logical page index, so
                                // the cell at pageIndex names this page.
                                SDBTableCell cell = table.pHeader.allCells[lastIndex] as SDBTableCell;
                                _documentIndex.Add(3, cell.ToString(), pageNumber);
                                level = 3;
                            }
                        }
                        if (printerPage.hPart.allCells.Count > 0)
                        {
                            if (printerPage.hPart != lastHPart)
                            {
                                lastHPart = printerPage.hPart;
                                _documentIndex.Add(level + 1, GetIndexTitle(printerPage.hPart), pageNumber);
                            }
                            if (printerPage.vPart.allCells.Count > 0)
                            {
                                // The post-increment gives this entry the current page number and
                                // then moves the counter. Only these inner entries advance the
                                // page number.
                                _documentIndex.Add(level + 2, GetIndexTitle(printerPage.vPart), pageNumber++);
                            }
                            pageCount++;
                        }
                    }
                }
                else
                {
                    // Same walk as above, with the vertical part as the outer grouping. Each entry
                    // also carries the first-child path of its part from GetIndexValues.
                    SDBTableVHeader lastVPart = null;

                    foreach (SDBPrinterPage printerPage in table.logicalPages)
                    {
                        if (lastIndex != printerPage.pageIndex)
                        {
                            if (table.data.pHeader.blocks.Count > 0)
                            {
                                lastIndex = printerPage.pageIndex;

                                SDBTableCell cell = table.pHeader.allCells[lastIndex] as SDBTableCell;
                                _documentIndex.Add(3, cell.ToString(), pageNumber);
                                level = 3;
                            }
                        }
                        if (printerPage.vPart.allCells.Count > 0)
                        {
                            if (printerPage.vPart != lastVPart)
                            {
                                lastVPart = printerPage.vPart;
                                _documentIndex.Add(level + 1, GetIndexTitle(printerPage.vPart), pageNumber, GetIndexValues(printerPage.vPart));
                            }

                            if (printerPage.hPart.allCells.Count > 0)
                            {
                                _documentIndex.Add(level + 2, GetIndexTitle(printerPage.hPart), pageNumber++, GetIndexValues(printerPage.hPart));
                            }
                            pageCount++;
                        }
                    }
                }
            }
            else
            {
                // With the index off, only pages are counted, with no entries added.
                foreach (SDBPrinterPage printerPage in table.logicalPages)
                {
                    if (printerPage.hPart.allCells.Count > 0 && printerPage.vPart.allCells.Count > 0)
                    {
                        pageCount++;
                    }
                }
            }

            // Export stores this as the table's printingTotalPages and adds it to the running page
            // number.
            return pageCount;
        }

        /// <summary>
        /// Follows the chain of first children from the first block downwards and appends each
        /// cell's text. For blocks A with child B with child C, the result is "A", "B", "C". The
        /// recursion stops at an empty list.
        /// </summary>
        private void GetPath(ArrayList from, ArrayList path)
        {
            if (from.Count > 0)
            {
                SDBTableCell cell = from[0] as SDBTableCell;

                path.Add(cell.ToString());
                GetPath(cell.children, path);
            }
        }

        /// <summary>
        /// The part's own title labels its index entry.
        /// </summary>
        private string GetIndexTitle(SDBTableHeader header)
        {
            return header.title;
        }

        /// <summary>
        /// Converts the first-child path into a string array for the index entry.
        /// </summary>
        private string[] GetIndexValues(SDBTableHeader header)
        {
            ArrayList list = new ArrayList();
            GetPath(header.blocks, list);
            return list.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// printEmptyPages is passed unchanged to BuildPrinterPages for every table.
        /// </summary>
        public void Export(ArrayList tables, SDBTableExportFormatter writer, bool printEmptyPages = false)
        {
            _writer = writer;
            // A page header or footer is written only when the formatter reports that it supports
            // one.
            bool printPageHeader = _writer.SupportsHeader;
            bool printPageFooter = _writer.SupportsFooter;

            _indentWidth = "5";
            _writer.NewDocument();

            _currentStyle = new SDBTableCellStyle();

            // The second pass sets this to MinValue for each table, so the first printer page
            // always refreshes the per-page data.
            int lastIndex = 0;
            int pageNumber = 1;


            _documentIndex = null;

            SDBRequestFolder lastFolder = null;

            // Captured once, so every table in the export shows the same printing time.
            DateTime printingDate = DateTime.Now;

            foreach (SDBTableSettings table in tables)
            {
                table.data.printingDateTime = printingDate;
                // Bounds are refreshed before BuildLogicalPages, which the page count and index
                // entries depend on.
                table.data.MD.UpdateBounds();
                table.data.ND.UpdateBounds();
                this._MD = table.data.MD;
                this._ND = table.data.ND;

                table.BuildLogicalPages();

                // Page numbers run on across tables. A first table of 3 pages starts at 1, so the
                // next table starts at 4.
                int pageCount = BuildDocumentIndex(table, lastFolder, pageNumber);
                table.data.pageNumberStart = pageNumber;
                table.data.printingTotalPages = pageCount;

                pageNumber += pageCount;

                // Remembered so that the next BuildDocumentIndex call adds a folder entry only
                // when the folder changes.
                lastFolder = table.request.folder;
            }

            // The index is written after the numbering pass, so all of its page numbers are known,
            // and before any page.
            if (_printIndex)
            {
                _writer.WriteIndex(_documentIndex);
            }
            foreach (SDBTableSettings table in tables)
            {
                lastIndex = int.MinValue;

                this._indentWidth = table.data.hHeader.indent.ToString();

                pageNumber = table.data.pageNumberStart;
                // A start of 0 is treated as page 1.
                if (pageNumber == 0)
                {
                    pageNumber = 1;
                }


                // Border styles are registered once per table, before any of its pages are
                // written.
                _writer.RegisterBorderStyles(table.data.vHeader.externalBorder, table.data.vHeader.cellsSeparator, table.data.hHeader.externalBorder, table.data.hHeader.cellsSeparator);
                this.m_pageHeader = new SDBHeaderFooter(table.data.header);
                this.m_pageHeader.Build(table.data);

                this.m_pageFooter = new SDBHeaderFooter(table.data.footer);
                this.m_pageFooter.Build(table.data);

                this._MD = table.data.MD;
                this._ND = table.data.ND;

                // When the formatter has no page size, the page area is int.MaxValue in both
                // directions, so size limits do not split the pages.
                if (double.IsNaN(_writer.PageWidthInInch) || double.IsNaN(_writer.PageHeightInInch))
                {
                    table.BuildPrinterPages(null, 0, 0, int.MaxValue, int.MaxValue, _documentIndex, printEmptyPages);
                }
                else
                {

                    // Page size in inches is converted at 96 units per inch, then the margins are
                    // removed. For example, 8.5 inches gives 816, and with left and right margins
                    // of 50 the usable width is 716.
                    table.BuildPrinterPages(null, 0, 0, (int)((double)96 * _writer.PageWidthInInch) - table.data.marginLeft - table.marginRight, (int)((double)96 * _writer.PageHeightInInch) - table.data.marginTop - table.marginBottom, _documentIndex, printEmptyPages);
                }
                foreach (SDBPrinterPage printerPage in table.PrintPages)
                {
                    // Per-data-page state is refreshed only when pageIndex changes. Consecutive
                    // printer pages of the same data page reuse the element tables and bounds set
                    // for the first of them.
                    if (printerPage.pageIndex != lastIndex)
                    {
                        lastIndex = printerPage.pageIndex;
                        table.data.printingCurrentDataPage = lastIndex;
                        table.data.printingCurrentPrinterPage = printerPage;
                        table.data.vHeader.UpdateElementaryTables(lastIndex);
                        table.data.ND.UpdateBounds();
                        table.data.MD.UpdateBounds();
                    }
                    _currentPage = printerPage;
                    // Printer pages with no horizontal cells are skipped entirely and do not use
                    // up a page number.
                    if (_currentPage.hPart.allCells.Count > 0)
                    {
                        table.SetPage(_currentPage.pageIndex);
                        table.data.printingCurrentPrinterPage = printerPage;
                        // The post-increment stores the current number on the table and then
                        // advances it for the next printed page.
                        table.data.printingCurrentPage = pageNumber++;

                        // Spans are built before any row of this page is written.
                        printerPage.BuildSpans();
                        // The weighting title falls back to an empty string when the request has
                        // no default weighting. The page-header cell at this pageIndex supplies
                        // the page's own label.
                        _writer.NewPage(printerPage.table.request.study.title,
                            printerPage.table.request.folder.title,
                            printerPage.table.request.title,
                            printerPage.table.request.weighting,
                            printerPage.table.request.vDefaultWeighting != null ? printerPage.table.request.vDefaultWeighting.title : "",
                            printerPage.table.request.universe,
                            ((SDBTableCellData)printerPage.table.data.pHeader.allCells[printerPage.pageIndex]).ToString(),
                            printerPage.vPart.title, printerPage.hPart.title);

                        if (printPageHeader)
                        {
                            this.WritePageHeader();
                        }

                        // Must run before NewTable, which takes _vColspans, and before
                        // WriteHHeader, whose DrawLineContent reads _vCells.
                        int realWidth = BuildVCells();

                        // The column count is the data columns plus the horizontal header depth,
                        // which covers indent and label columns. For example, 6 data columns with
                        // depth 2 gives 8 columns.
                        _writer.NewTable(realWidth + this._currentPage.hPart.depth, this._currentPage.hPart.depth, _vColspans, "2", "0", "100%", _currentPage.vPart.tableHeaderData.uWidth.ToString(), table.data.hHeader.uWidth.ToString(), _indentWidth, table.data.marginLeft, table.data.marginRight, table.data.marginTop, table.data.marginBottom, table.data.centerH, table.data.centerV);

                        WriteVHeader();

                        // Without any data column there are no horizontal-header rows to write, so
                        // the table holds only the vertical header.
                        if (realWidth > 0)
                        {
                            WriteHHeader(realWidth);
                        }

                        _writer.EndTable();

                        if (printPageFooter)
                        {
                            this.WritePageFooter();
                        }

                        _writer.EndPage();
                    }
                }
            }

            _writer.EndDocument();
        }

        /// <summary>
        /// Writes one or more rows per horizontal-header cell, in order. Leaf cells produce rowspan
        /// data rows through DrawLineContent. Other cells produce a single label row across the
        /// whole table.
        /// </summary>
        private void WriteHHeader(int width)
        {
            SDBTableHHeader printerHHeader = _currentPage.hPart;
            int index = 0;
            bool firstLabel = true;

            foreach (SDBTableCell hCell in printerHHeader.allCells)
            {
                // Incremented before the skip checks, so index stays the 1-based position in
                // allCells, and allCells[index] is the next cell even when cells are skipped.
                index++;

                if (!hCell.visible)
                {
                    continue;
                }

                // Cells that are empty on this page are left out unless the header is set to
                // display empty cells.
                if (!printerHHeader.tableHeaderData.displayEmpty && hCell.data.empty[_currentPage.pageIndex])
                {
                    continue;
                }

                if (hCell.data.final)
                {
                    // cellule feuille
                    for (int i = 0; i < hCell.rowspan; i++)
                    {
                        // top
                        if (i == 0)
                        {
                            // The first leaf row written on the page gets an external top border,
                            // and later leaves get an internal one. Sub-rows after the first have
                            // no top border.
                            if (firstLabel)
                            {
                                this._currentStyle.BorderTop = ESDBTableCellBorder.EXTERNAL;
                                firstLabel = false;
                            }
                            else
                            {
                                this._currentStyle.BorderTop = ESDBTableCellBorder.INTERNAL;
                            }
                        }
                        else
                        {
                            this._currentStyle.BorderTop = ESDBTableCellBorder.NONE;
                        }

                        // bottom
                        if (i + 1 == hCell.rowspan && index == printerHHeader.allCells.Count)
                        {
                            // Only the last sub-row of the last cell in allCells closes the grid
                            // with an external bottom border.
                            this._currentStyle.BorderBottom = ESDBTableCellBorder.EXTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderBottom = ESDBTableCellBorder.NONE;
                        }
                        // lastLine is true when this is the last cell, or when the next cell has a
                        // different parent, meaning this is the last leaf of its group.
                        // DrawLineContent then gives the label an external bottom border instead
                        // of an internal one.
                        DrawLineContent(hCell, i, hCell.rowspan, (index == printerHHeader.allCells.Count || (index < printerHHeader.allCells.Count && (printerHHeader.allCells[index] as SDBTableCell).data.parent != hCell.data.parent)));
                    }
                }
                else
                {
                    // Label rows whose stage is hidden in this header are skipped.
                    if (!printerHHeader.visible(hCell.data.stage))
                    {
                        continue;
                    }
                    // autre
                    int indent = hCell.data.stage;
                    int hRest = printerHHeader.depth;
                    // The row height comes from the heights of the cell's stage.
                    int lign_width = this._currentPage.hPart.tableHeaderData.heights[hCell.data.stage];
                    _writer.NewRow(lign_width.ToString());

                    this._currentStyle.BorderTop = ESDBTableCellBorder.EXTERNAL;
                    this._currentStyle.BorderBottom = ESDBTableCellBorder.NONE;
                    this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
                    this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;

                    this._currentStyle.Background = hCell.GetBackground(printerHHeader);

                    if (indent > 0)
                    {
                        // One indent column per stage level is spanned before the label. The
                        // label's left border is then cleared so the grid edge is not drawn twice.
                        _writer.SpanCols(indent, this._indentWidth, lign_width.ToString(), this._currentStyle);

                        this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
                    }

                    this._currentStyle.BorderRight = ESDBTableCellBorder.EXTERNAL;

                    // The label spans the rest of the table. For example, width 6, depth 3 and
                    // stage 1 give 8 columns, which together with 1 indent column fill the
                    // 9-column table.
                    _writer.NewCell(hCell.GetDisplayText(), width + hRest - indent, lign_width.ToString(), this._currentStyle, this.GetFontStyle(hCell, printerHHeader));

                    _writer.EndRow();
                }
            }
        }

        /// <summary>
        /// Copies the horizontal and vertical alignment from the cell's format into its font's
        /// string format. This changes the font object returned by GetFont. A null font is returned
        /// as null.
        /// </summary>
        private SDBFontData GetFontStyle(SDBTableCell item, SDBTableHeader header)
        {
            SDBFontData data = item.GetFont(header);
            StringFormat strFormat = item.GetFormat(header);

            if (data != null)
            {
                data.stringFormat.Alignment = strFormat.Alignment;
                data.stringFormat.LineAlignment = strFormat.LineAlignment;
            }

            return data;
        }

        /// <summary>
        /// Recursively collects visible leaves and returns the number of grid columns they cover. A
        /// leaf with no empty-flags array contributes 0. An invisible node contributes 0 with its
        /// whole subtree. For example, a block whose leaves span 1 and 2 columns returns 3 and adds
        /// 1, 2, 2 to _vColspans.
        /// </summary>
        private int BuildVCells(SDBTableCell cell, bool displayEmpty)
        {
            int realWidth = 0;

            if (cell.children.Count == 0 && cell.data.empty == null)
            {
                return 0;
            }

            if ((cell.children.Count == 0) && cell.visible)
            {
                // An empty leaf is kept only when the header displays empty cells. The empty flag
                // is read for the current page's index.
                if (displayEmpty || (!cell.data.empty[_currentPage.pageIndex]))
                {
                    this._vCells.Add(cell);
                    // One colspan entry is added per covered column, so _vColspans has exactly as
                    // many entries as the table has data columns.
                    for (int i = 0; i < cell.colspan; i++)
                    {
                        this._vColspans.Add(cell.colspan);
                    }
                    return cell.colspan;
                }
            }
            if (cell.visible && (cell.children.Count > 0))
            {
                foreach (SDBTableCell cellB in cell.children)
                {
                    realWidth += BuildVCells(cellB, displayEmpty);
                }
            }

            return realWidth;
        }

        /// <summary>
        /// Starts fresh lists for the current page and sums the column counts of all visible
        /// top-level blocks.
        /// </summary>
        private int BuildVCells()
        {
            int realWidth = 0;

            this._vCells = new ArrayList();
            this._vColspans = new List<int>();
            SDBTableVHeader printerVHeader = _currentPage.vPart;
            foreach (SDBTableCell cell in printerVHeader.blocks)
            {
                if (cell.visible)
                {
                    realWidth += BuildVCells(cell, printerVHeader.tableHeaderData.displayEmpty);
                }
            }

            return realWidth;
        }
        /// <summary>
        /// Writes the vertical-header rows returned by GetLines for this page, one per header
        /// level. The width counter is the level index and reads heights at that position.
        /// </summary>
        private void WriteVHeader()
        {
            _writer.StartTableHeader();
            SDBTableVHeader printerVHeader = _currentPage.vPart;

            int width, hMargin = _currentPage.vPart.tableHeaderData.uWidth;
            string hMarginString = hMargin.ToString();

            ArrayList[] lines = printerVHeader.GetLines(_currentPage.pageIndex);
            width = 0;
            foreach (ArrayList line in lines)
            {
                // A hidden level still advances the counter, so the heights index stays aligned
                // with the level.
                if (!printerVHeader.visible(width))
                {
                    ++width;
                    continue;
                }
                if (line.Count > 0)
                {
                    string height = _currentPage.vPart.tableHeaderData.heights[width].ToString();
                    // début ligne
                    _writer.NewRow(height);

                    // Reset at each row so that borders and background from the previous row do
                    // not carry over.
                    this._currentStyle.Reset();
                    // bord décalage horizontal haut gauche
                    _writer.SpanCols(this._currentPage.hPart.depth - 1, _indentWidth, height, this._currentStyle);

                    // label 1er niveau
                    _writer.SpanCols(1, (this._currentPage.hPart.uWidth - 5 * (this._currentPage.hPart.depth - 1)).ToString(), height, this._currentStyle);

                    // Header cells get no bottom border. The next row's top borders draw the
                    // separating lines.
                    this._currentStyle.BorderBottom = ESDBTableCellBorder.NONE;

                    int i = 0;
                    foreach (SDBTableCell tCell in line)
                    {
                        i++;
                        this._currentStyle.Background = tCell.GetBackground(printerVHeader);

                        // Placeholder cells fill positions with no label. They are written as
                        // empty cells without a top border.
                        bool empty = (tCell is SDBTableCellPaceHolder);

                        if (tCell is SDBTableCellPaceHolder)
                        {
                            this._currentStyle.BorderTop = ESDBTableCellBorder.NONE;
                        }
                        else if (tCell is SDBTableTestLabelCell)
                        {
                            this._currentStyle.BorderTop = ESDBTableCellBorder.INTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderTop = ESDBTableCellBorder.EXTERNAL;
                        }

                        // The left edge is external for a group's first cell, or for a cell whose
                        // first child is not a test label cell. Cells under test labels get
                        // internal separators.
                        if (tCell.first)
                        {
                            this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
                        }
                        else if (tCell.children.Count > 0 && !(tCell.children[0] is SDBTableTestLabelCell))
                        {
                            this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderLeft = ESDBTableCellBorder.INTERNAL;
                        }

                        // Only the last cell of the row closes the right edge.
                        if (i == line.Count)
                        {
                            this._currentStyle.BorderRight = ESDBTableCellBorder.EXTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
                        }


                        if (empty)
                        {
                            _writer.NewEmptyCell(tCell.colspan, this._currentStyle);
                        }
                        else
                        {
                            _writer.NewCell(tCell.GetDisplayText(), tCell.colspan, height, this._currentStyle, this.GetFontStyle(tCell, printerVHeader));
                        }

                    }


                    // fin ligne
                    _writer.EndRow();
                }
                ++width;
            }

            _writer.EndTableHeader();
        }

        /// <summary>
        /// Passes the values on in a different order: the fourth argument becomes v1, then the
        /// first, third and second follow. In DrawLineContent, v1 is then the rounded field 2 of
        /// the cube, v2 is field 0, v3 is the test and v4 is field 1. mean is true and noBase is
        /// false.
        /// </summary>
        public void DrawMean(int index, SDBCellContentCfgData cfg, int decimalsC, int decimalsH, int decimalsV, int rowspan, int colspan, double v1, double v2, double v3, double v4)
        {
            DrawContent(false, true, index, cfg, decimalsC, decimalsH, decimalsV, rowspan, colspan, v4, v1, v3, v2);
        }

        /// <summary>
        /// Passes straight through to DrawContent as a non-mean cell, with the values in the same
        /// order.
        /// </summary>
        public void DrawData(bool noBase, int index, SDBCellContentCfgData cfg, int decimalsC, int decimalsH, int decimalsV, int rowspan, int colspan, double v1, double v2, double v3, double v4)
        {
            DrawContent(noBase, false, index, cfg, decimalsC, decimalsH, decimalsV, rowspan, colspan, v1, v2, v3, v4);
        }

        /// <summary>
        /// Writes one sub-line, the one at index, of a data cell. For each of
        /// cfgData.actualColumnsNumber layout columns, grid[column, index] chooses the field drawn
        /// there: 0 to 4, or anything else for blank. cfgData gives layout and visibility, while
        /// _MD or _ND gives fonts and colors.
        /// </summary>
        public void DrawContent(bool noBase, bool mean, int index, SDBCellContentCfgData cfgData, int decimalsC, int decimalsH, int decimalsV, int rowspan, int colspan, double v1, double v2, double v3, double v4)
        {
            // Decimal counts become numeric format strings. For example, 1 gives "N1", which shows
            // 12.345 as 12.3.
            string formatC = string.Format("N{0}", decimalsC);
            string formatH = string.Format("N{0}", decimalsH);
            string formatV = string.Format("N{0}", decimalsV);

            // The percent sign is appended to the formats of fields 1 and 3 and is passed to the
            // test formatter. It is never used on mean cells.
            string percentSign = cfgData.table.DisplayPercentSign && !mean ? "%" : "";

            SDBCellContentCfgData config;
            if (mean)
            {
                config = this._MD;
            }
            else
            {
                config = this._ND;
            }

            // Keeps the caller's right border, so it can be put back on the column that closes the
            // cell.
            ESDBTableCellBorder save = this._currentStyle.BorderRight;

            // Base-only layout. When the count field is hidden, the cell is non-mean with a
            // positive count, and noBase is set (both headers have lbase 0), only the count is
            // written. It goes on the sub-line that holds the first field, and all other sub-lines
            // get one blank span as wide as the grid. The & here is the non-short-circuit AND,
            // which gives the same result as && for these bools.
            if (!cfgData.visible[0]
                && (v1 > 0 && !mean) & noBase)
            {

                _currentStyle.Background = null;

                int firstField = cfgData.FirstFieldColumn;
                int firstLine = cfgData.FirstFieldLine;

                // For example, 3 layout columns with the first field in column 1 give one blank
                // column followed by the count spanning 2 columns. When no columns remain after
                // the first field, the count takes a single column.
                if (firstField >= 0 && firstLine >= 0 && firstLine == index)
                {
                    if (firstField > 0)
                    {
                        this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
                        this._writer.SpanCols(firstField, _currentStyle);

                        this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
                    }

                    int spans = cfgData.actualColumnsNumber - firstField;

                    if (spans > 0)
                    {
                        this._writer.NewCell(v1, formatC, spans, this._currentStyle, config.fontData[0]);
                        this._currentStyle.BorderRight = save;
                    }
                    else
                    {
                        this._currentStyle.BorderRight = save;

                        this._writer.NewCell(v1, formatC, this._currentStyle, config.fontData[0]);
                    }
                }
                else
                {
                    this._currentStyle.BorderRight = save;
                    this._writer.SpanCols(cfgData.actualColumnsNumber, this._currentStyle);
                }
            }
            else if (!double.IsNaN(v1))
            {
                // A chi-square color is used only for non-mean cells, when the table enables it, a
                // test value exists and the table's ND test is CHI2. The test value is truncated
                // to int to pick the color.
                if (!mean && cfgData.table.UseBackColorsForChi2 && !double.IsNaN(v3) && cfgData.table.ND.test == SDBElementaryTestFactory.CHI2)
                {
                    _currentStyle.Background = cfgData.GetBackColorFromChi2((int)v3);
                }
                else
                {
                    this._currentStyle.Background = config.backColorData[(int)SDBCellContentData.EColorField.BACK];
                }


                // One formatter cell is written per layout column of this sub-line, except where
                // case 4 skips it.
                for (int i = 0; i < cfgData.actualColumnsNumber; i++)
                {
                    int columnType = cfgData.grid[i, index];

                    // Only the first column keeps the caller's left border.
                    if (i != 0)
                    {
                        this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
                    }

                    // The saved right border goes on column colspan - 1. For example, with colspan
                    // 3 and 3 layout columns, the third column gets it.
                    if (i + 1 == colspan)
                    {
                        this._currentStyle.BorderRight = save;
                    }
                    else
                    {
                        this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
                    }

                    switch (columnType)
                    {
                        case 0: // v1
                            // A hidden count still gets an empty cell, so the grid keeps its
                            // shape.
                            if (cfgData.visible[0])
                            {
                                this._writer.NewCell(v1, formatC, this._currentStyle, config.fontData[columnType]);
                            }
                            else
                            {
                                _writer.NewEmptyCell(this._currentStyle);
                            }
                            break;
                        case 1: // v2
                            if (!double.IsNaN(v2) && cfgData.visible[1])
                            {
                                this._writer.NewCell(v2, formatH + percentSign, this._currentStyle, config.fontData[columnType]);
                            }
                            else
                            {
                                _writer.NewEmptyCell(this._currentStyle);
                            }
                            break;
                        case 2: // v3
                            // The test is written as a formatted number or as a preformatted
                            // string, depending on the test's configuration and on whether this is
                            // a mean cell.
                            if (!double.IsNaN(v3) && cfgData.visible[(int)SDBCellContentData.EStringField.TEST])
                            {
                                if (SDBTableCell.IsTestNumeric(cfgData, mean))
                                {
                                    this._writer.NewCell(v3, SDBTableCell.GetTestFormat(cfgData, formatH, formatV, percentSign, mean), this._currentStyle, config.fontData[columnType]);
                                }
                                else
                                {
                                    this._writer.NewCell(SDBTableCell.GetTestValueString(cfgData, v3, formatH, formatV, percentSign, mean, SDBConfiguration.ci), this._currentStyle, config.fontData[columnType]);
                                }
                            }
                            else
                            {
                                _writer.NewEmptyCell(this._currentStyle);
                            }
                            break;
                        case 3: // v4
                            if (!double.IsNaN(v4) && cfgData.visible[3])
                            {
                                _writer.NewCell(v4, formatV + percentSign, this._currentStyle, config.fontData[columnType]);
                            }
                            else
                            {
                                _writer.NewEmptyCell(this._currentStyle);
                            }
                            break;
                        case 4: // ec
                            // With fewer than 5 fields or a hidden field 4, continue moves to the
                            // next column without writing any cell for this one.
                            if (cfgData.nbFields < 5 || !cfgData.visible[4])
                            {
                                continue;
                            }
                            // Computed from the count and the fourth value. NaN gives an empty
                            // cell.
                            double ec = SDBRequest.StandardError(v1, v4);
                            if (!double.IsNaN(ec))
                            {
                                _writer.NewCell(ec, formatV, this._currentStyle, config.fontData[columnType]);
                            }
                            else
                            {
                                _writer.NewEmptyCell(this._currentStyle);
                            }
                            break;
                        default:
                            _writer.NewEmptyCell(this._currentStyle);
                            break;
                    }
                }
            }
            else
            {
                // v1 est NaN
                this._currentStyle.Background = config.backColorData[(int)SDBCellContentData.EColorField.BACK];

                // When v1 is NaN, field 0 shows the table's empty-cell character and every other
                // column is blank, with the same border rules.
                for (int i = 0; i < cfgData.actualColumnsNumber; i++)
                {
                    if (i != 0)
                    {
                        this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
                    }

                    if (i + 1 == colspan)
                    {
                        this._currentStyle.BorderRight = save;
                    }
                    else
                    {
                        this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
                    }

                    int columnType = cfgData.grid[i, index];

                    switch (columnType)
                    {
                        case 0: // empty
                            this._writer.NewCell(cfgData.table.characterForEmptyCells.ToString(), this._currentStyle, config.fontData[columnType]);
                            break;
                        default:
                            _writer.NewEmptyCell(this._currentStyle);
                            break;
                    }
                }
            }

            // When the cell spans more grid columns than the layout has, the rest is filled with
            // one blank span. For example, colspan 4 with 3 layout columns adds a 1-column span
            // carrying the saved right border.
            if (colspan > cfgData.actualColumnsNumber)
            {
                this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
                this._currentStyle.BorderRight = save;
                _writer.SpanCols(colspan - cfgData.actualColumnsNumber, this._currentStyle);
            }
        }

        /// <summary>
        /// Writes one physical row, sub-row index of nbRows, for a leaf of the horizontal header:
        /// indent, label, then one data block per vertical leaf. The row height is the stage height
        /// divided by nbRows, so 60 over 3 rows gives 20.
        /// </summary>
        private void DrawLineContent(SDBTableCell hCell, int index, int nbRows, bool lastLine)
        {

            SDBTableHHeader printerHHeader = _currentPage.hPart;
            SDBTableVHeader printerVHeader = _currentPage.vPart;

            int xat = hCell.data.stage;
            int hRest = printerHHeader.depth;

            int lign_width = printerHHeader.tableHeaderData.heights[hCell.data.stage] / nbRows;

            // début ligne
            _writer.NewRow(lign_width.ToString());

            this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
            this._currentStyle.Background = hCell.GetBackground(printerHHeader);

            // Stage-many indent columns open the row with an external left edge. The label after
            // them then has no left border.
            if (xat > 0)
            {
                this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
                _writer.SpanCols(xat, this._indentWidth, lign_width.ToString(), this._currentStyle);
                this._currentStyle.BorderLeft = ESDBTableCellBorder.NONE;
            }
            else
            {
                this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
            }


            // The label is written only on the first sub-row. With rowspan support it covers all
            // sub-rows, and later rows write nothing in its place. Without rowspan support, later
            // rows get a blank span of the same width.
            if (index == 0)
            {
                if (_writer.SupportsRowSpan)
                {
                    ESDBTableCellBorder save = this._currentStyle.BorderBottom;
                    if (lastLine)
                    {
                        this._currentStyle.BorderBottom = ESDBTableCellBorder.EXTERNAL;
                    }
                    else
                    {
                        this._currentStyle.BorderBottom = ESDBTableCellBorder.INTERNAL;
                    }
                    _writer.NewCell(hCell.GetDisplayText(), (hRest - xat), hCell.rowspan, lign_width.ToString(), this._currentStyle, this.GetFontStyle(hCell, printerHHeader));
                    this._currentStyle.BorderBottom = save;
                }
                else
                {
                    _writer.NewCell(hCell.GetDisplayText(), (hRest - xat), lign_width.ToString(), this._currentStyle, this.GetFontStyle(hCell, printerHHeader));
                }
            }
            else
            {
                _writer.SpanCols((hRest - xat), this._currentStyle);
            }

            // The cube is indexed as [page-header cell, vertical cell, horizontal cell, field].
            // Tests and dynamic cells use the first three indices.
            double[,,,] data = this._currentPage.table.request.cube;
            double[,,] tests = this._currentPage.table.data.tests;
            double[,,] vDyna = this._currentPage.table.data.vDynaCells;
            double[,,] hDyna = this._currentPage.table.data.hDynaCells;

            if (data != null)
            {

                // The page-header cell for this page supplies the first cube index and the model
                // item passed to the mean and min/max checks.
                SDBTableCellData vCellData = (SDBTableCellData)this._currentPage.table.data.pHeader.allCells[this._currentPage.pageIndex];
                SDBModelItem miV = vCellData.MI;
                int table = vCellData.cellIndex;

                // An exception from any data cell is logged. The remaining data cells of the row
                // are not written, and the row is still ended below.
                try
                {


                    int i = 0;

                    foreach (SDBTableCell vCell in this._vCells)
                    {
                        i++;
                        // Each vertical group's first leaf starts with an external left edge. Only
                        // the last leaf closes the right edge.
                        if (vCell.first)
                        {
                            this._currentStyle.BorderLeft = ESDBTableCellBorder.EXTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderLeft = ESDBTableCellBorder.INTERNAL;
                        }

                        if (i == this._vCells.Count)
                        {
                            this._currentStyle.BorderRight = ESDBTableCellBorder.EXTERNAL;
                        }
                        else
                        {
                            this._currentStyle.BorderRight = ESDBTableCellBorder.NONE;
                        }



                        #region Cartesian cell display
                        if ((!vCell.data.dynamic) && (!hCell.data.dynamic))
                        {
                            // A non-null result means the pair is drawn as a mean cell through
                            // DrawMean with the _MD config.
                            SDBModelItem isMNB = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, miV);

                            if (isMNB != null)
                            {
                                double ec = data[table, vCell.data.cellIndex, hCell.data.cellIndex, 2];
                                // Field 2 is rounded to a whole number. 0 becomes NaN, so that
                                // value shows as empty.
                                ec = ec == 0 ? double.NaN : Math.Round(ec);

                                this.DrawMean(index, this._currentPage.table.data.MD, 0, isMNB.decimals, isMNB.decimals, hCell.rowspan, vCell.colspan, data[table, vCell.data.cellIndex, hCell.data.cellIndex, 0], data[table, vCell.data.cellIndex, hCell.data.cellIndex, 1], tests == null ? double.NaN : tests[table, vCell.data.cellIndex, hCell.data.cellIndex], ec);
                            }
                            else
                            {
                                SDBModelItem isCMiMaMd = SDBRequest.isCMiMaMd(vCell.data.MI, hCell.data.MI, miV);
                                SDBModelItem isMiMaMd = SDBRequest.isMiMaMd(vCell.data.MI, hCell.data.MI, miV);

                                double v1 = data[table, vCell.data.cellIndex, hCell.data.cellIndex, 0];
                                // A zero count becomes NaN, which sends DrawContent to its
                                // empty-cell-character branch.
                                v1 = v1 == 0 ? double.NaN : v1;

                                // noBase is true only when both cells have an LMI with lbase 0.
                                // Field 1 is passed only when the vertical lbase is positive and
                                // the pair is not min/max, and field 2 only when the horizontal
                                // lbase is positive.
                                DrawData(
                                    vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0,
                                    index,
                                    this._currentPage.table.data.ND,
                                    isCMiMaMd != null ? isCMiMaMd.decimals : 0,
                                    vCell.data.LMI != null ? vCell.data.LMI.decimals : 0,
                                    hCell.data.LMI != null ? hCell.data.LMI.decimals : 0,
                                    hCell.rowspan,
                                    vCell.colspan,
                                    v1,
                                    vCell.data.LMI != null && vCell.data.LMI.lbase > 0 && isMiMaMd == null ? data[table, vCell.data.cellIndex, hCell.data.cellIndex, 1] : double.NaN,
                                    tests == null ? double.NaN : tests[table, vCell.data.cellIndex, hCell.data.cellIndex],
                                    hCell.data.LMI != null && hCell.data.LMI.lbase > 0 && isMiMaMd == null ? data[table, vCell.data.cellIndex, hCell.data.cellIndex, 2] : double.NaN);
                            }
                        }

                        else if (hCell.data.dynamic)
                        {
                            // Horizontal dynamic cells are checked first, so when both cells are
                            // dynamic the value comes from hDyna. Only the count is given, and the
                            // other fields are NaN.
                            DrawData(
                                vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0,
                                index,
                                this._currentPage.table.data.ND,
                                hCell.data.LMI.decimals,
                                0,
                                0,
                                hCell.rowspan,
                                vCell.colspan,
                                hDyna[table, vCell.data.cellIndex, hCell.data.cellIndex],
                                double.NaN,
                                double.NaN,
                                double.NaN);
                        }
                        else if (vCell.data.dynamic)
                        {
                            // A dynamic vertical cell reads its count from vDyna and uses its own
                            // decimals for it.
                            DrawData(
                                vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0,
                                index,
                                this._currentPage.table.data.ND,
                                vCell.data.LMI.decimals,
                                0,
                                0,
                                hCell.rowspan,
                                vCell.colspan,
                                vDyna[table, vCell.data.cellIndex, hCell.data.cellIndex],
                                double.NaN,
                                double.NaN,
                                double.NaN);
                        }

                        #endregion Cartesian cell display
                    }

                }
                catch (Exception fuckingException)
                {
                    Logger.Error(fuckingException.ToString());
                }
            }
            else
            {
                // Without a cube, each vertical leaf gets one empty cell covering its colspan.
                foreach (SDBTableCell vCell in this._vCells)
                {
                    _writer.NewEmptyCell(vCell.colspan);
                }
            }

            _writer.EndRow();
        }

        /// <summary>
        /// Maps a line width to a border kind: 0 none, 1 internal, 2 external, anything else none.
        /// </summary>
        private ESDBTableCellBorder BorderFromWidth(SDBLineData line)
        {
            switch (line.width)
            {
                case 0:
                    return ESDBTableCellBorder.NONE;
                case 1:
                    return ESDBTableCellBorder.INTERNAL;
                case 2:
                    return ESDBTableCellBorder.EXTERNAL;
                default:
                    return ESDBTableCellBorder.NONE;
            }
        }

        /// <summary>
        /// Writes one header or footer field. Text goes out as text, an image goes through
        /// ProcessLogo and a data legend through ProcessLegend. Other field types write nothing.
        /// </summary>
        private void NewField(SDBField field)
        {
            switch (field.fieldType)
            {
                case ESDBFieldType.TEXT:
                    _writer.NewField(new SDBText(field.ToString()));
                    break;
                case ESDBFieldType.IMAGE:
                    this.ProcessLogo(field as SDBFieldLogo);
                    break;
                case ESDBFieldType.DATALEGEND:
                    this.ProcessLegend(field as SDBFieldDataLegend);
                    break;
            }
        }

        private void ProcessLogo(SDBFieldLogo field)
        {
            _writer.NewField(new SDBImage(field.fileName));
        }

        /// <summary>
        /// Builds a small table that shows the content layout of a data cell. A null legend or
        /// config writes nothing.
        /// </summary>
        private void ProcessLegend(SDBFieldDataLegend legend)
        {
            if (legend == null)
            {
                return;
            }

            SDBCellContentCfgData data = legend.Cfg;
            if (data == null)
            {
                return;
            }

            SDBTableCellStyle style = new SDBTableCellStyle();
            style.BorderTop = ESDBTableCellBorder.INTERNAL;
            style.BorderLeft = ESDBTableCellBorder.INTERNAL;
            style.Background = data.backColorData[(int)SDBCellContentData.EColorField.BACK];

            SDBTable sdbtable = new SDBTable(data.actualLinesNumber, data.actualColumnsNumber);

            // Each column gets an equal percentage, rounded up. For example, 3 columns give "34%".
            string width = string.Format("{0}%", (int)Math.Ceiling((double)100 / data.actualColumnsNumber));
            for (int i = 0; i < data.actualLinesNumber; i++)
            {
                // Top and left borders are internal on every cell. Bottom and right are internal
                // only on the last line and last column, which closes the box.
                style.BorderBottom = (i + 1 == data.actualLinesNumber) ? ESDBTableCellBorder.INTERNAL : ESDBTableCellBorder.NONE;
                for (int j = 0; j < data.actualColumnsNumber; j++)
                {
                    style.BorderRight = (j + 1 == data.actualColumnsNumber) ? ESDBTableCellBorder.INTERNAL : ESDBTableCellBorder.NONE;

                    bool found = true;
                    // Each position takes the first visible field whose X and Y match it. Field 2
                    // shows its test text, and other fields show their strings. A position with no
                    // match gets an empty cell.
                    for (int k = 0; k < data.nbFields; k++)
                    {
                        if (data.visible[k] && data.X[k] == j && data.Y[k] == i)
                        {
                            if (k != 2)
                            {
                                sdbtable.Cells[i, j] = new SDBCell(data.strings[k], width, style, data.fontData[k]);
                            }
                            else
                            {
                                sdbtable.Cells[i, j] = new SDBCell(data.tests[k], width, style, data.fontData[k]);
                            }

                            found = false;
                            break;
                        }
                    }
                    if (found)
                    {
                        sdbtable.Cells[i, j] = new SDBCell((string)null, width, style, (SDBFontData)null);
                    }
                }
            }
            _writer.NewField(sdbtable);
        }

        /// <summary>
        /// Writes the page header as a 3-column table with each column 33% wide. Cells that have
        /// fields are opened, filled field by field in order and then closed. Cells without fields
        /// become empty cells.
        /// </summary>
        private void WritePageHeader()
        {
            SDBTableCellStyle style = new SDBTableCellStyle();
            style.Background = m_pageHeader.data.backColor;

            _writer.NewPageHeader(this.m_pageHeader.height, m_pageHeader.data.backColor, m_pageHeader.data.separator);
            _writer.NewTable(3, 0, null, "0", "0", "100%", "33%", null, this._indentWidth, 0, 0, 0, 0, false, false);
            string width = "33%";

            foreach (SDBHeaderFooterLine line in m_pageHeader.lines)
            {
                _writer.NewRow(null);
                foreach (SDBHeaderFooterCell cell in line.columns)
                {
                    if (cell.fields.Count > 0)
                    {
                        _writer.OpenCell(width, style, cell.GetFont());
                        foreach (SDBField field in cell.fields)
                        {
                            NewField(field);
                        }
                        _writer.CloseCell();
                    }
                    else
                    {
                        _writer.NewEmptyCell(width, style);
                    }
                }
                _writer.EndRow();
            }
            _writer.EndTable();
            // The header's spacing is passed when the header closes.
            _writer.EndPageHeader(m_pageHeader.data.space);

            // Clears the shared style's background after the header.
            this._currentStyle.Background = null;
        }

        /// <summary>
        /// Same layout as the page header. Here the spacing is passed when the footer opens rather
        /// than when it closes.
        /// </summary>
        private void WritePageFooter()
        {
            SDBTableCellStyle style = new SDBTableCellStyle();
            style.Background = m_pageFooter.data.backColor;

            _writer.NewPageFooter(this.m_pageFooter.height, m_pageFooter.data.space, m_pageFooter.data.backColor, m_pageFooter.data.separator);
            _writer.NewTable(3, 0, null, "0", "0", "100%", "33%", null, this._indentWidth, 0, 0, 0, 0, false, false);

            string width = "33%";
            foreach (SDBHeaderFooterLine line in m_pageFooter.lines)
            {
                _writer.NewRow(null);
                foreach (SDBHeaderFooterCell cell in line.columns)
                {
                    if (cell.fields.Count > 0)
                    {
                        _writer.OpenCell(width, style, cell.GetFont());
                        foreach (SDBField field in cell.fields)
                        {
                            NewField(field);
                        }
                        _writer.CloseCell();
                    }
                    else
                    {
                        _writer.NewEmptyCell(width, style);
                    }
                }
                _writer.EndRow();
            }
            _writer.EndTable();
            _writer.EndPageFooter();

            // Clears the shared style's background after the footer.
            this._currentStyle.Background = null;
        }
    }
}
