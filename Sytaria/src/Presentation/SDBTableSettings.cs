/*
 * Lays out and paints a cross-tabulated table. Column header cells run left to right across the
 * top, row header cells stack downward in a column at the left, and each body cell is read from
 * the request's four-dimensional cube. Init must run after a request is assigned: it takes the
 * settings data from the request, builds it, then creates the three header objects, the two
 * content configs, the page header and footer, and the pens. PaintToScreen paints the current page
 * at a scroll offset. BuildPrinterPages splits every visible page-header cell into SDBPrinterPage
 * objects, which PaintToPrinter draws by index as GetNextPage advances. Painting fills each
 * header's visibleCells and border lists, which DrawLineContent and DrawGrid then read.
 */
using System;
using System.Collections;
using System.Drawing;

using Sytaria.Presentation.Data;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Utils;
using Sytaria.Models;
using SyneTia.Core;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Every field except the two page lists stays null until Init runs with a request set, so the
	/// paint, split and pen members cannot be used before then.
	/// </summary>
	public class SDBTableSettings : IDisposable
    {
		/// <summary>
		/// Converts millimetres to hundredths of an inch and truncates the result: 25 mm gives 2500
		/// / 25.4 = 98.4, so 98; 10 mm gives 39.
		/// </summary>
		public static int MM_INCH(int MM) {return (int)((float)100 * MM / 25.4); }
		/// <summary>
		/// Converts millimetres to device pixels using the vertical resolution, truncating: at 96
		/// dpi, 10 mm gives 960 / 25.4 = 37.8, so 37.
		/// </summary>
		public static int MM_VPIXEL(Graphics g, int MM) {return (int)((float)g.DpiY * MM / 25.4); }
		/// <summary>
		/// Does the same as MM_VPIXEL but uses the horizontal resolution DpiX.
		/// </summary>
		public static int MM_HPIXEL(Graphics g, int MM) {return (int)((float)g.DpiX * MM / 25.4); }
        public static double HPIXEL_INCH(Graphics g, int pixels) { return (((double)g.DpiX) * pixels); }
        public static double VPIXEL_INCH(Graphics g, int pixels) { return (((double)g.DpiY) * pixels); }


        /// <summary>
        /// Taken from the request in Init, so it is null before Init and is shared with that
        /// request.
        /// </summary>
        SDBTableSettingsData m_tableSettingsData;
		/// <summary>
		/// Holds the SDBPrinterPage objects made by the last BuildPrinterPages call. PageCount,
		/// PrintPages, GetNextPage and PaintToPrinter all read this list.
		/// </summary>
		ArrayList m_printerPages = new ArrayList();
        /// <summary>
        /// Holds the SDBPrinterPage objects made by BuildLogicalPages. These are not limited by
        /// paper size.
        /// </summary>
        ArrayList m_logicalPages = new ArrayList();
        /// <summary>
        /// The four line wrappers are created by BuildPens and released by DisposePens. Vertical
        /// lines take their settings from the column header data, horizontal lines from the row
        /// header data.
        /// </summary>
        SDBLine m_vCellsSeparatorPen;
		SDBLine m_hCellsSeparatorPen;
		SDBLine m_vExternalBorderPen;
		SDBLine m_hExternalBorderPen;
        SDBRequest m_request;
		SDBTableVHeader m_vHeader;
		SDBTableHHeader m_hHeader;
		SDBTablePHeader m_pHeader;
		/// <summary>
		/// Content configs built from the settings' MD and ND entries. DrawLineContent paints mean
		/// cells with MD and ordinary data cells with ND.
		/// </summary>
		SDBCellContentCfg m_MD;
		SDBCellContentCfg m_ND;
        /// <summary>
        /// Used only by PaintToPrinter; screen painting draws no page header or footer.
        /// </summary>
        SDBHeaderFooter m_pageHeader;
		SDBHeaderFooter m_pageFooter;
        public SDBTableSettingsData data { get { return m_tableSettingsData; } }
        /// <summary>
        /// Must be assigned before Init. With no request, Init does nothing, and the top-level
        /// paint methods return 0 without drawing.
        /// </summary>
        public SDBRequest request { get { return (m_request); } set { m_request = value; } }
        public SDBTableVHeader vHeader { get { return (m_vHeader); } }
        public SDBTableHHeader hHeader { get { return (m_hHeader); } }
        public SDBTablePHeader pHeader { get { return (m_pHeader); } }

        /// <summary>
        /// Each pen getter dereferences its SDBLine, so reading one before Init, or after Dispose
        /// has set the field to null, throws NullReferenceException.
        /// </summary>
        public Pen vCellsSeparatorPen { get { return (m_vCellsSeparatorPen.pen); } }
        public Pen hCellsSeparatorPen { get { return (m_hCellsSeparatorPen.pen); } }
        public Pen hExternalBorderPen { get { return (m_hExternalBorderPen.pen); } }
        public Pen vExternalBorderPen { get { return (m_vExternalBorderPen.pen); } }
        /// <summary>
        /// Margins are stored in millimetres and converted to hundredths of an inch on every read.
        /// </summary>
        public int marginTop { get { return (MM_INCH(m_tableSettingsData.marginTop)); } }
        public int marginBottom { get { return (MM_INCH(m_tableSettingsData.marginBottom)); } }
        public int marginLeft { get { return (MM_INCH(m_tableSettingsData.marginLeft)); } }
        public int marginRight { get { return (MM_INCH(m_tableSettingsData.marginRight)); } }

        public ArrayList logicalPages { get { return (m_logicalPages); } }

        public SDBCellContentCfg MD { get { return (m_MD); } }
        public SDBCellContentCfg ND { get { return (m_ND); } }
        /// <summary>
        /// Counts only printer pages from the last BuildPrinterPages call, not logical pages.
        /// </summary>
        public int PageCount { get { return (m_printerPages.Count); } }
        /// <summary>
        /// Reads and writes the running printed page number. BuildPrinterPages starts numbering
        /// from this value when it is given a document index, and GetNextPage increments it.
        /// </summary>
        public int FirstPage 
        { 
            get { return (m_tableSettingsData.printingCurrentPage); } 
            set { m_tableSettingsData.printingCurrentPage = value; } 
        }
        public ArrayList PrintPages{ get { return (m_printerPages); } }

		/// <summary>
		/// Leaves every header, config and pen null; assign request and call Init before using the
		/// instance.
		/// </summary>
		public SDBTableSettings()
		{}
		/// <summary>
		/// Selects the current page from a page cell, then rebuilds the column header's elementary
		/// tables for the new currentPageIndex so the next paint uses that page's columns.
		/// </summary>
		public void SetPage(SDBTableCell page)
		{
			m_tableSettingsData.SetCurrentPage(page.data);
            m_vHeader.UpdateElementaryTables(m_tableSettingsData.currentPageIndex);
        }
		/// <summary>
		/// Changes only the settings data. Unlike the cell overload, it does not refresh the column
		/// header, so call UpdateVHeader after it when needed.
		/// </summary>
		public void SetPage(int page)
		{
			m_tableSettingsData.SetCurrentPage(page);
        }
        public void Init()
        {
            if (m_request != null)
            {			
                // The request is checked before its settings are read.
                m_request.Check();
                m_tableSettingsData = m_request.tableSettingsData;
                // The data is built, set to page 0 and sorted before any header object is created
                // from this instance.
                m_tableSettingsData.Build();
                m_tableSettingsData.SetCurrentPage(0);
                m_tableSettingsData.Sort();
                // Each header receives this instance, so it can reach the settings, the request
                // and the other headers through the public properties.
                m_vHeader = new SDBTableVHeader(this);
                m_vHeader.Init();
                m_hHeader = new SDBTableHHeader(this);
                m_hHeader.Init();
                m_pHeader = new SDBTablePHeader(this);
                m_pHeader.Init();
                m_MD = new SDBCellContentCfg(this, m_tableSettingsData.MD);
                m_MD.Init();
                m_ND = new SDBCellContentCfg(this, m_tableSettingsData.ND);
                m_ND.Init();				
                m_pageHeader = new SDBHeaderFooter(m_tableSettingsData.header);
                m_pageHeader.Build(m_tableSettingsData);
                m_pageFooter = new SDBHeaderFooter(m_tableSettingsData.footer);
                m_pageFooter.Build(m_tableSettingsData);
                // Pens come last because BuildPens reads border settings from the data taken
                // above. A repeated Init replaces the old pens instead of leaking them.
                BuildPens();
            }
        }

		/// <summary>
		/// The field is passed by ref so it is set to null after disposal; a second call on the
		/// same field finds null and does nothing.
		/// </summary>
		private void DisposePen(ref SDBLine pen)
		{
			if (pen != null)
			{
				pen.Dispose();
				pen = null;
			}
		}
		private void DisposePens()
		{
			DisposePen(ref m_vCellsSeparatorPen);
			DisposePen(ref m_hCellsSeparatorPen);
			DisposePen(ref m_vExternalBorderPen);
			DisposePen(ref m_hExternalBorderPen);
		}

		/// <summary>
		/// Disposes any existing pens first so rebuilding never leaves the earlier GDI pens
		/// undisposed.
		/// </summary>
		private void BuildPens()
		{
			DisposePens();
			m_vCellsSeparatorPen   = new SDBLine(m_tableSettingsData.vHeader.cellsSeparator);
			m_hCellsSeparatorPen   = new SDBLine(m_tableSettingsData.hHeader.cellsSeparator);
			m_vExternalBorderPen   = new SDBLine(m_tableSettingsData.vHeader.externalBorder);
			m_hExternalBorderPen   = new SDBLine(m_tableSettingsData.hHeader.externalBorder);
		}

        /// <summary>
        /// Paints one column header cell and its subtree, depth first, and returns the width it
        /// used. Children are drawn first, side by side, one stage lower. The parent is then drawn
        /// over the combined width of its children. Each drawable leaf takes the fixed width
        /// uWidth. The counter from is shared by the whole recursion and counts leaves still to
        /// skip (scrolling): every qualifying leaf decrements it, but only leaves reached once it
        /// is zero or below are drawn. With from = 2, the first two such leaves take no width and
        /// the third is drawn.
        /// </summary>
        public int PaintVHeaderWithSize(SDBTableVHeader header, SDBTableCell vCell, 
            Graphics g, int boundsX, int boundsY, int boundsW, 
            int uWidth, int page, ref int from)
        {
            int width = 0;

            int visibleChildWidth = 0;
            // When the header's total height is zero every cell gets height 0, and the leaf
            // extension below is skipped.
            int cellHeight = (header.tHeight == 0) ?
                0 : header.height(vCell.data.stage);
            foreach (SDBTableCell child in vCell.children)  // painting children first - PARENTS ON TOP
            {
                // Stops as soon as the used width reaches the bound. Children that are not reached
                // are neither drawn nor counted against from.
                if ((boundsW - visibleChildWidth) <= 0)
                    break;
                visibleChildWidth += PaintVHeaderWithSize(header, child, g,
                    boundsX + visibleChildWidth, boundsY + cellHeight, boundsW - visibleChildWidth, 
                    uWidth, page, ref from);
            }
            if (vCell.children.Count == 0)
            {
                // A leaf counts only if it is visible and either empty cells are shown or its
                // empty flag for this page is false. If empty is null and empty cells are hidden,
                // the leaf is ignored entirely.
                if (vCell.visible)
                    if (header.displayEmpty || (vCell.data.empty != null && !vCell.data.empty[page]))
                    {
                        // Stretches a shallow leaf down to the bottom of the header by adding
                        // every visible deeper stage. For a leaf at stage 0 with depth 3 and stage
                        // heights 20, 15 and 10, the height becomes 45.
                        if (cellHeight > 0)
                        {
                            for (int i = vCell.data.stage + 1; i < header.depth; i++)
                            {
                                if (header.visible(i))
                                    cellHeight += header.height(i);
                            }
                        }
                        if (from <= 0)
                        {

                            // Leaf width comes from the caller's uWidth, not from the cell itself,
                            // so every drawn leaf in a call has the same width.
                            visibleChildWidth = uWidth;
                            vCell.DrawCell(g, header, boundsX, boundsY,
                                        visibleChildWidth, cellHeight, 0);
                            // Records the drawn leaf. DrawLineContent draws one body column for
                            // each entry, using the cell's X and W.
                            header.visibleCells.Add(vCell);
                        }
                        from--;
                    }
            }
            else
            {
                // A parent is drawn only when at least one child was drawn and its own stage is
                // visible. A hidden stage leaves its children taller, because of the leaf
                // extension above.
                if (visibleChildWidth > 0)
                    if (header.visible(vCell.data.stage))
                    {
                        vCell.DrawCell(g, header, boundsX, boundsY,
                                    visibleChildWidth, cellHeight, 0);
                        // Stores the left edge of each drawn non-final parent. DrawGrid draws grid
                        // lines at these positions in the lowest header band and through final
                        // rows.
                        if (!vCell.data.final)
                            header.cellBorders.Add(boundsX);

                    }
            }
            width = visibleChildWidth;
            return (width);
        }
        /// <summary>
        /// Paints the whole column header for one page and rebuilds its border lists from scratch.
        /// blockBorders gets the left edge, the edge after the row header column, and the right
        /// edge after each block. With boundsX 0, a row header width of 200 and blocks 300 and 250
        /// wide, the list is 0, 200, 500, 750 and the method returns 550.
        /// </summary>
        public int PaintVHeaderWithSize(SDBTableVHeader header, Graphics g,
            int boundsX, int boundsY, int boundsW, int uWidth, int page, int from)
        {
			int width = 0;
			if (m_request != null)
			{
			    header.visibleCells.Clear();
			    header.blockBorders.Clear();
			    header.cellBorders.Clear();


                header.blockBorders.Add(boundsX);

                // Column cells start to the right of the row header column, whose width is the row
                // header's uWidth.
                boundsX += m_hHeader.uWidth;
                header.blockBorders.Add(boundsX);


				foreach (SDBTableCell vCell in header.blocks)  // painting children first - PARENTS ON TOP
				{
					if ((boundsW - width) <= 0)
                        break;
                    width += PaintVHeaderWithSize(header, vCell, g,
                            boundsX + width, boundsY, 
                            boundsW - width, uWidth, page, ref from);
                    header.blockBorders.Add(boundsX + width);

				}
			}
			return (width);
		}

        /// <summary>
        /// Paints one row header cell and then its children below it, returning the total height
        /// used. The counter from counts rows still to skip. A row is drawn only once from is zero
        /// or below, room remains and the cell is visible. Final rows use slot 3 of heights and get
        /// their body cells drawn by DrawLineContent. Non-final rows use the height for their stage
        /// and span the row header plus the full table width, so they appear as caption bands. Text
        /// is indented by stage times the configured indent; stage 2 with indent 10 gives 20.
        /// </summary>
        public int PaintHHeaderWithSize(SDBTableHHeader hHeader, SDBTableVHeader vHeader, SDBTableCell hCell,
            Graphics g, int boundsX, int boundsY, int boundsH, int uWidth, int[] heights,
            int[, ] contentX, int[, ] contentY, int[, ] contentW, int[, ] contentH,
            int page, ref int from)
        {
            int height      = 0;
            if ((from <= 0) && (boundsH > 0) && hCell.visible)
            {
                if (hHeader.displayEmpty || ((hCell.data.empty != null) && !hCell.data.empty[page]))
                {
                    // A non-final cell on a hidden stage is logged and skipped, but its children
                    // are still walked below.
                    if (hHeader.visible(hCell.data.stage) || hCell.data.final)
                    {
                        int indent = m_tableSettingsData.hHeader.indent;
                        if (hCell.data.final)
                        {
                            height = heights[3];
                            hCell.DrawCell(g, hHeader, boundsX, boundsY,
                                    hHeader.uWidth, height, hCell.data.stage * indent);
                            DrawLineContent(g, page, hCell, vHeader, contentX, contentY, contentW, contentH);
                        }
                        else
                        {
                            height = heights[hCell.data.stage];
                            hCell.DrawCell(g, hHeader, boundsX, boundsY,
                                    hHeader.uWidth + vHeader.tWidth, height, hCell.data.stage * indent);
                        }
                        // Records the drawn row. DrawGrid reads these cells' X, Y, W, H and final
                        // flag.
                        hHeader.visibleCells.Add(hCell);
                    }
                    else
                        Logger.Error("hideParents");
                }
            }
            // The skip counter drops for every visible qualifying row, whether or not it was
            // drawn, so rows before the scroll position and rows past the bottom are all counted.
            if (hCell.visible)
            {
                if (hHeader.displayEmpty || ((hCell.data.empty != null) && !hCell.data.empty[page]))
                {
                    from--;
                }
            }
            // Children start at the bottom of this row and get the remaining height. Once the
            // height is used up, the subtree is neither drawn nor counted.
            if (boundsH > 0)
            {
                foreach (SDBTableCell child in hCell.children)
                {
                    height += PaintHHeaderWithSize(hHeader, vHeader, child, g,
                        boundsX, boundsY + height, boundsH - height, uWidth, heights,
                        contentX, contentY, contentW, contentH, page, ref from);
                }
            }
            return (height);
        }
		/// <summary>
		/// Paints every row block in turn and returns their total height. PaintToPrinter and
		/// PaintToScreen draw the grid only when this result is positive.
		/// </summary>
		public int PaintHHeaderWithSize(SDBTableHHeader hHeader, SDBTableVHeader vHeader,
			Graphics g, int boundsX, int boundsY, int boundsH, int uWidth, int[] heights,
			int[, ] contentX, int[, ] contentY, int[, ] contentW, int[, ] contentH,
			int page, int from)
		{
            int height = 0;
			if (m_request != null)
			{

                hHeader.visibleCells.Clear();
                foreach (SDBTableCell hCell in hHeader.blocks)  // painting children first - PARENTS ON TOP
                {

                    height += PaintHHeaderWithSize(hHeader, vHeader, hCell, g,
                            boundsX, boundsY + height, 
                            boundsH - height, uWidth, heights,
                            contentX, contentY, contentW, contentH, page, ref from);

                    // Checks the caller's original bound, which this loop never changes. Running
                    // out of room is handled inside the per-cell overload through the remaining
                    // boundsH - height passed to it.
                    if (boundsH < 0)
                        break;

                }
			} return (height);
		}




        /// <summary>
        /// Does nothing without an index. BuildPrinterPages uses level 3 for data pages, level 4
        /// for the outer split parts and level 5 for the inner ones.
        /// </summary>
        private void UpdateDocumentIndex(SDBDocumentIndex documentIndex, int level, string title, int page)
        {
            if (documentIndex != null)
            {
                documentIndex.Add(level, title, page);
            }
        }
		/// <summary>
		/// Builds printer pages with no document index, so page numbering starts from
		/// pageNumberStart.
		/// </summary>
		public int BuildPrinterPages(Graphics g, int boundsX, int boundsY, int boundsW, int boundsH, bool printEmptyPages)
		{
            return (BuildPrinterPages(g, boundsX, boundsY, boundsW, boundsH, null, printEmptyPages));
        }

        /// <summary>
        /// Rebuilds the printer page list and returns its count. For each visible page-header cell,
        /// the column and row headers are first split with no size limit and given titles. The
        /// parts are then combined in the configured direction. Each pair becomes one or more
        /// printer pages: either the columns are fitted by AdjustBounds and only the rows are
        /// split, or both are split to the paper size. Pages must be built again whenever the
        /// bounds or the data change.
        /// </summary>
        public int BuildPrinterPages(Graphics g, int boundsX, int boundsY, int boundsW, int boundsH, 
            SDBDocumentIndex documentIndex, bool printEmptyPages)
        {
            m_tableSettingsData.Build();
            // Space reserved for the page header and its gap, in hundredths of an inch. A 15 mm
            // header with a 5 mm gap gives 59 + 19 = 78. PaintToPrinter subtracts the same terms.
            int header = MM_INCH(m_tableSettingsData.header.height) + MM_INCH(m_tableSettingsData.header.space);
            int footer = MM_INCH(m_tableSettingsData.footer.height) + MM_INCH(m_tableSettingsData.footer.space);
            boundsH -= header + footer;

            m_tableSettingsData.printingDateTime = DateTime.Now;
            // With a document index, numbering continues from the current FirstPage value, so
            // several tables can be numbered in sequence. Without one, it restarts at
            // pageNumberStart.
            m_tableSettingsData.printingCurrentPage = (documentIndex == null) ? 
                m_tableSettingsData.pageNumberStart : FirstPage;
            m_printerPages.Clear();
            m_tableSettingsData.printingTotalPages = 0;
            // W is the body width available to column cells on one sheet.
            int W = boundsW - m_hHeader.uWidth; // ширина страницы минус ширина шапки слева.
            // Content bounds are refreshed before any measuring or splitting below.
            m_MD.cfgData.UpdateBounds();
			m_ND.cfgData.UpdateBounds();

            ArrayList vPartsPages = new ArrayList();
            ArrayList hPartsPages = new ArrayList();
            ArrayList vParts = new ArrayList();
            ArrayList hParts = new ArrayList();


            // i is both the position in the page header's cell list and the page index handed to
            // the splits and printer pages.
            for (int i = 0; i < m_tableSettingsData.pHeader.allCells.Count; i++)
            {
                SDBTableCellData page_cd = (SDBTableCellData)m_tableSettingsData.pHeader.allCells[i];
                // Pages flagged empty in slot 0 are skipped unless empty pages are requested.
                if (page_cd.empty[0] && !printEmptyPages)
                    continue;
                SDBTableCell page = pHeader.allCells[i] as SDBTableCell;
                if (!page.visible)
                    continue;
                // The level-3 entry for a data page always records page 0.
                UpdateDocumentIndex(documentIndex, 3, page_cd.ToString(), 0);
                int firstVCell = i;
                
                vPartsPages.Clear();
                // A limit of int.MaxValue keeps paper size out of this first split. The parts are
                // then titled from the header data's logical-page titles.
                m_vHeader.SplitHeader(i, int.MaxValue, vPartsPages);
                UpdateLogicalPageTitles(vPartsPages, m_vHeader.tableHeaderData.GetLogicalPageTitles());
                
                hPartsPages.Clear();
                m_hHeader.SplitHeader(i, int.MaxValue, hPartsPages);
                UpdateLogicalPageTitles(hPartsPages, m_hHeader.tableHeaderData.GetLogicalPageTitles());
                // DownRight uses the column part as the outer loop, so consecutive sheets go
                // through all row parts of one column part before moving right.
                if (m_tableSettingsData.direction == ETableSplitDirection.DownRight)
                {
                    foreach (SDBTableVHeader vHeader in vPartsPages)
                    {
                        if (vHeader.allCells.Count > 0)
                        {
                            // Count plus the current number is the number the next added sheet
                            // will get: with 4 sheets built and numbering at 1, the entry points
                            // to 5.
                            UpdateDocumentIndex(documentIndex, 4, vHeader.title, m_printerPages.Count 
                                + m_tableSettingsData.printingCurrentPage);
                            foreach (SDBTableHHeader hHeader in hPartsPages)
                            {
                                if (hHeader.allCells.Count > 0)
                                {
                                    UpdateDocumentIndex(documentIndex, 5, hHeader.title, m_printerPages.Count 
                                        + m_tableSettingsData.printingCurrentPage);
                                    vParts.Clear();
                                    hParts.Clear();
                                    if (m_tableSettingsData.autoAdjust)
                                    {
                                        int uCount = 0;
                                        int[] hskeys = null;
                                        int[, ] contentX = null;
                                        int[, ] contentY = null;
                                        int[, ] contentW = null;
                                        int[, ] contentH = null;

                                        int W1 = 0;
                                        int H1 = 0;

                                        // AdjustBounds tries to fit this column part into width W
                                        // and the height left under the column header, filling the
                                        // count, keys, content arrays and size passed by ref. On
                                        // success only the rows are split, and every row part
                                        // keeps the whole column part at width W1.
                                        if (SDBTableHeader.AdjustBounds(g, firstVCell, m_request.cube, 
                                            this, vHeader, W, hHeader, boundsH - 
                                            vHeader.tHeight, ref uCount, ref hskeys, ref contentX, 
                                            ref contentY, ref contentW, ref contentH, ref W1, ref H1))
                                        {
                                            hHeader.SplitHeader(i, boundsH - vHeader.tHeight, hParts);
                                            // FirstPage and LastPage bracket this row part's
                                            // sheets as a half-open range of indexes into the
                                            // printer page list. They are set only in this
                                            // direction.
                                            hHeader.FirstPage = m_printerPages.Count;
                                            foreach (SDBTableHHeader lastHHeader in hParts)
                                            {
                                                if (lastHHeader.allCells.Count > 0)
                                                {
                                                    lastHHeader.title = hHeader.title;
                                                    m_printerPages.Add(
                                                        new SDBPrinterPage(
                                                        this, firstVCell, vHeader, lastHHeader, 
                                                        uCount, hskeys, contentX, null, 
                                                        contentW, null, W1, lastHHeader.tHeight));
                                                }
                                            }
                                            hHeader.LastPage = m_printerPages.Count;
                                            // Skips the fixed-size split below for this pair of
                                            // parts.
                                            continue;
                                        }
                                    }
                                    // Fallback: columns split by the sheet width, rows by the
                                    // height under the column header. Every non-empty pair of
                                    // pieces becomes one sheet.
                                    vHeader.SplitHeader(i, W, vParts);
                                    hHeader.SplitHeader(i, boundsH - vHeader.tHeight, hParts);


                                    foreach (SDBTableVHeader lastVHeader in vParts)
                                    {
                                        // The piece inherits the logical part's title, even when
                                        // it turns out empty.
                                        lastVHeader.title = vHeader.title;
                                        if (lastVHeader.allCells.Count > 0)
                                        {
                                            foreach (SDBTableHHeader lastHHeader in hParts)
                                            {
                                                if (lastHHeader.allCells.Count > 0)
                                                {
                                                    lastHHeader.title = hHeader.title;
                                                    m_printerPages.Add(new SDBPrinterPage(this, firstVCell, lastVHeader, lastHHeader));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Row parts are the outer loop here. The level-4 entry is added before the
                    // empty check, so an empty row part still gets an index entry.
                    foreach (SDBTableHHeader hHeader in hPartsPages)
                    {
                        
                        UpdateDocumentIndex(documentIndex, 4, hHeader.title, m_printerPages.Count 
                            + m_tableSettingsData.printingCurrentPage);
                        if (hHeader.allCells.Count > 0)
                        {
                            foreach (SDBTableVHeader vHeader in vPartsPages)
                            {
                                if (vHeader.allCells.Count > 0)
                                {
                                    UpdateDocumentIndex(documentIndex, 5, vHeader.title, m_printerPages.Count 
                                        + m_tableSettingsData.printingCurrentPage);
                                    vParts.Clear();
                                    hParts.Clear();
                                    if (m_tableSettingsData.autoAdjust)
                                    {
                                        int uCount = 0;
                                        int[] hskeys = null;
                                        int[, ] contentX = null;
                                        int[, ] contentY = null;
                                        int[, ] contentW = null;
                                        int[, ] contentH = null;
                                        int W1 = 0;
                                        int H1 = 0;

                                        if (SDBTableHeader.AdjustBounds(g, firstVCell, m_request.cube, this,
                                            vHeader, W, hHeader, boundsH - vHeader.tHeight, ref uCount,
                                            ref hskeys, ref contentX, ref contentY, ref contentW, 
                                            ref contentH, ref W1, ref H1))
                                        {
                                            // Unlike the DownRight branch, FirstPage and LastPage
                                            // are not set on the row part here.
                                            hHeader.SplitHeader(i, boundsH - vHeader.tHeight, hParts);
                                            foreach (SDBTableHHeader lastHHeader in hParts)
                                            {
                                                

                                                if (lastHHeader.allCells.Count > 0)
                                                {
                                                    lastHHeader.title = hHeader.title;
                                                    m_printerPages.Add(
                                                        new SDBPrinterPage(
                                                        this, firstVCell, vHeader, lastHHeader, 
                                                        uCount, hskeys, contentX, null, 
                                                        contentW, null, W1,lastHHeader.tHeight));
                                                }
                                            }
                                            continue;
                                        }
                                    }
                                    vHeader.SplitHeader(i, W, vParts);
                                    hHeader.SplitHeader(i, boundsH - vHeader.tHeight, hParts);
                                    // Rows outer, columns inner: each row piece is printed across
                                    // all column pieces before the next row piece.
                                    foreach (SDBTableHHeader lastHHeader in hParts)
                                    {
                                        if (lastHHeader.allCells.Count > 0)
                                        {
                                            lastHHeader.title = hHeader.title;
                                            foreach (SDBTableVHeader lastVHeader in vParts)
                                            {
                                                if (lastVHeader.allCells.Count > 0)
                                                {
                                                    lastVHeader.title = vHeader.title;
                                                    m_printerPages.Add(new SDBPrinterPage(this, firstVCell, lastVHeader, lastHHeader));
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The total is stored in the settings data as well as returned.
            m_tableSettingsData.printingTotalPages = m_printerPages.Count;
            return m_tableSettingsData.printingTotalPages;
		}

		/// <summary>
		/// Draws the outer border lines after both headers have been painted, using the borders and
		/// visible rows recorded during that painting. In the header area only lines at or right of
		/// the row header column are drawn, so the block border at the left edge X is skipped. Line
		/// ends are extended by half the border width so corners meet; with a width of 3 that is 1
		/// pixel, by integer division.
		/// </summary>
		public void DrawGrid(SDBTableHHeader hHeader, SDBTableVHeader vHeader, Graphics g, int X, int Y)
		{   // Y - +- vHeader.tHeight
			int W = m_tableSettingsData.vHeader.externalBorder.width / 2;
            int bl = 0;
            SDBTableCell lastHCell = null;

			foreach (int vB in vHeader.blockBorders)
            {
                if (vB >=X + hHeader.uWidth)
					SDBTableCell.DrawExternalBorderVerticalLine(g, this, vB, 
                        Y - W,  vHeader.tHeight + W);
            }
            // Inner grid lines go only through the bottom stage band of the column header, or
            // through the last two stages when the ND test is PROP or the MD test is MM.
            if (vHeader.depth >0)
            {
                int h1 = vHeader.height(vHeader.depth - 1);

                if (m_tableSettingsData.ND.test == SDBElementaryTestFactory.PROP || m_tableSettingsData.MD.test == SDBElementaryTestFactory.MM)
                    h1 += vHeader.height(vHeader.depth - 2);
                if (h1 > 0)
                {
                    // Y1 is the top of that band, raised by half the border width so the line
                    // meets the header's upper border.
                    int Y1 = Y - W + vHeader.tHeight - h1;
                    h1 += W;
                    foreach (int vB in vHeader.cellBorders)
                    {
                        if (vB >= X + hHeader.uWidth)
                            SDBTableCell.DrawExternalBorderVerticalLine(g, this, vB, Y1, h1);
                    }

                } 
            }
			// Draws the rule under the column header across the row header and the table width,
			// but only when at least one row was drawn.
			int H = m_tableSettingsData.hHeader.externalBorder.width / 2;
			if (hHeader.visibleCells.Count  > 0)
				SDBTableCell.DrawExternalBorderHorizontalLine(g, this, 
					X - H, Y + vHeader.tHeight, vHeader.tWidth + hHeader.uWidth + 2 * H );


            // Final rows get vertical lines at every block and cell border across their height.
            // Non-final caption rows get their own cell border instead.
            foreach(SDBTableCell hCell in hHeader.visibleCells)
            {
                // NOT PAINTING LINES IN BLANK AREA AROUND MEAN/RANKS ANY MORE
                if (hCell.data.final == true)
                {
                    foreach (int vB in vHeader.blockBorders)
                    {
                        SDBTableCell.DrawExternalBorderVerticalLine(g, this, vB, 
                            hCell.Y - H, hCell.H + H);
                    }
                    foreach (int vB in vHeader.cellBorders)
                    {
                        SDBTableCell.DrawExternalBorderVerticalLine(g, this, vB, 
                            hCell.Y - H, hCell.H + H);
                    }
                }
                else
				    hCell.DrawExternalCellBorder(g, this, hCell.X, hCell.Y, hCell.W, hCell.H);
                lastHCell = hCell;
            }

            // draw complementary row next to c mean c median c max:
            if(lastHCell != null)
            {
				// Closes the grid under the last drawn row, across the full table width.
				SDBTableCell.DrawExternalBorderHorizontalLine(g, this, 
                    lastHCell.X - H, lastHCell.Y + lastHCell.H, vHeader.tWidth + hHeader.uWidth + 2 * H );

            }
		}

        /// <summary>
        /// Draws one body row: for each drawn column it reads a value, an index, a rank and a test,
        /// then paints them. Static cells read slots 0, 1 and 2 of the cube at [page, column, row],
        /// and tests at the same position. Dynamic cells read the separate dynamic arrays.
        /// Mean-type cells use the MD config and data cells use the ND config. NaN marks a part
        /// that is not shown.
        /// </summary>
        public void DrawLineContent(Graphics g, int pageIndex, SDBTableCell hCell, SDBTableHeader vHeader, 
			int[, ] contentX, int[, ] contentY, int[, ] contentW, int[, ] contentH)
		{
            double[, , , ] values = m_request.cube;
            double[, , ] tests = m_tableSettingsData.tests;
            double[, , ] vDynaCells = m_tableSettingsData.vDynaCells;
            double[, , ] hDynaCells = m_tableSettingsData.hDynaCells;

            // The four values are reassigned in every branch for each column; a = -1 is only the
            // starting value.
            double v = 0, 
                i = 0, 
                t = 0, 
                a = -1;

            // Without a cube, only the internal cell borders are drawn for each column.
            if (values != null)
            {
                // pageIndex selects the page cell, and its cellIndex is the first cube coordinate.
                SDBTableCellData page_cd = (SDBTableCellData)m_tableSettingsData.pHeader.allCells[pageIndex];
                SDBModelItem pageModel = page_cd.MI;
                int paegCIndex = page_cd.cellIndex;

                // Any exception is logged and ends the rest of this row's columns; painting
                // continues with the next row.
                try
                {
                    foreach (SDBTableCell vCell in vHeader.visibleCells)
                    {
                        // The two SDBRequest checks on the column, row and page model items decide
                        // the cell kind. A non-null mnbModel switches to mean drawing, and
                        // cmiModel supplies decimals for data drawing.
                        SDBModelItem mnbModel = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, pageModel);
                        SDBModelItem cmiModel = SDBRequest.isCMiMaMd(vCell.data.MI, hCell.data.MI, pageModel);
                        if (!hCell.data.dynamic && !vCell.data.dynamic)
                        {
                            if (mnbModel != null)
                            {
                                v = values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0];
                                a = values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2];
                                i = values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1];
                                // In mean cells a rank of exactly 0 is shown as blank.
                                a = ((a == 0) ? double.NaN : a);
                            }
                            else
                            {
                                // data
                                v = values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 0];
                                // For this cell kind the value is blanked when slot 2 is NaN.
                                // Otherwise a value of exactly 0 is blanked.
                                if (SDBRequest.isCMiMaMd(vCell.data.MI, hCell.data.MI, pageModel) != null)
                                {
                                    v = ((double.IsNaN(values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2])) ?
                                        double.NaN : v);
                                }
                                else
                                    v = ((v == 0) ? double.NaN : v);
                                // index
                                i = (((vCell.data.LMI != null) && (vCell.data.LMI.lbase > 0) && 
                                    (SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, 
                                    pageModel) == null)) ?
                                    values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 1] : double.NaN);
                                // rank
                                a = (((hCell.data.LMI != null) && (hCell.data.LMI.lbase > 0) && 
                                    (SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, pageModel) == null)) ? 
                                    values[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex, 2] : double.NaN);
                            }
                            // test
                            t = ((tests == null) ? 
                                double.NaN : 
                                tests[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex]);
                        }
                        else if (hCell.data.dynamic)
                        {
                            // When both cells are dynamic this branch wins, so the row's dynamic
                            // array is read. Index, test and rank are blanked.
                            v = hDynaCells[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex];
                            t = i = a = double.NaN;
                        }
                        else if (vCell.data.dynamic)
                        {
                            v = vDynaCells[paegCIndex, vCell.data.cellIndex, hCell.data.cellIndex];
                            t = i = a = double.NaN;
                        }
                        if (!hCell.data.dynamic && !vCell.data.dynamic)
                        {
                            if (mnbModel != null)
                            {
                                // Mean cells use the model's decimals for both decimal arguments.
                                hCell.DrawMean(g, m_MD, 0, mnbModel.decimals, mnbModel.decimals, vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, i, t, a);
                            }
                            else
                            {
                                // The line flag is true only when both LMIs exist and both have
                                // lbase 0. Missing items fall back to 0 decimals.
                                hCell.DrawData(g,  //line
                                    (vCell.data.LMI != null) && (vCell.data.LMI.lbase == 0) && (hCell.data.LMI != null) &&
                                    (hCell.data.LMI.lbase == 0), m_ND,         //line
                                    ((cmiModel != null) ? cmiModel.decimals : 0),       //line
                                    ((vCell.data.LMI != null) ? vCell.data.LMI.decimals : 0), //line
                                    ((hCell.data.LMI != null) ? hCell.data.LMI.decimals : 0), //line
                                     //column
                                    vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, i, t, a);
                            }
                        }
                        else if (hCell.data.dynamic)
                        {
                            if (mnbModel != null)
                            {
                                // For dynamic mean cells the value is passed both as the value and
                                // as the last argument, with index and test blank.
                                hCell.DrawMean(g, m_MD, 0, mnbModel.decimals, mnbModel.decimals, vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, double.NaN, double.NaN, v);
                            }
                            else
                            {
                                // Decimals come from the row's LMI, and the other two decimal
                                // arguments are 0.
                                hCell.DrawData(g,  //line
                                    (vCell.data.LMI != null) && (vCell.data.LMI.lbase == 0) && (hCell.data.LMI != null) &&
                                    (hCell.data.LMI.lbase == 0), m_ND,         //line
                                    hCell.data.LMI.decimals,           //line
                                    0,
                                    0,
                                     //column
                                    vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, i, t, a);
                            }
                        }
                        else if (vCell.data.dynamic)
                        {
                            if (mnbModel != null)
                            {
                                vCell.DrawMean(g, m_MD, 0, mnbModel.decimals, mnbModel.decimals, vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, double.NaN, double.NaN, v);
                            }
                            else
                            {
                                // A dynamic column is drawn by the column cell instead of the row
                                // cell, using the column LMI's decimals.
                                vCell.DrawData(g,  //line
                                    (vCell.data.LMI != null) && (vCell.data.LMI.lbase == 0) && (hCell.data.LMI != null) &&
                                    (hCell.data.LMI.lbase == 0), m_ND,         //line
                                    vCell.data.LMI.decimals,           //line
                                    0,
                                    0,
                                     //column
                                    vCell.X, hCell.Y, vCell.W,
                                    hCell.H, contentX, contentY, contentW, contentH, hCell.rowspan, vCell.colspan, v, i, t, a);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e.ToString());
                }
            }
            else
            {
                // Draws only the borders, so an empty table still shows its grid.
                foreach (SDBTableCell vCell in vHeader.visibleCells)
                {
                    hCell.DrawInternalCellBorder(g, this, vCell.X, hCell.Y, vCell.W, hCell.H);
                }
            }
        }

        /// <summary>
        /// Shifts cx by half the free space: W 1000, cw 600 and cx 50 give 250. Odd remainders are
        /// dropped by integer division, and content wider than W moves cx left.
        /// </summary>
        public void CenterInPage(int W, int cw, ref int cx)
        {
            cx = (((W - cw) / 2) + cx);
        }
		/// <summary>
		/// Advances both the sheet index and the printed page number. It returns false once the
		/// index passes the last sheet, and the caller should then stop painting.
		/// </summary>
		public bool GetNextPage(ref int pPageIndex)
		{
			pPageIndex++;
			m_tableSettingsData.printingCurrentPage++;
			return (pPageIndex < m_printerPages.Count);
		}
        /// <summary>
        /// Gives each part the text of the first title whose from and occurence match the part's
        /// index and occurence. A part with no match keeps its old title and an error is logged.
        /// </summary>
        public void UpdateLogicalPageTitles(ArrayList pages, ArrayList titles)
        {
            foreach (SDBTableHeader page in pages)
            {
                bool titleFound = false;
                for (int k = 0; k < titles.Count; k++)
                {
                    SDBLogicalPageData logicalPageData = (SDBLogicalPageData)titles[k];
                    if (logicalPageData.from == page.index && logicalPageData.occurence == page.occurence)
                    {
                        page.title = logicalPageData.text;
                        titleFound = true;
                        break;
                    }
                }
                if (!titleFound)
                    Logger.Error("title not found");
            }
        }

        /// <summary>
        /// Rebuilds the logical page list: every visible page combined with every pair of
        /// non-empty, size-unlimited column and row parts, in the configured direction. Unlike
        /// BuildPrinterPages, it does not check empty pages and does no paper-size split, auto
        /// adjustment or indexing.
        /// </summary>
        public void BuildLogicalPages()
        {
            m_logicalPages.Clear();
            m_vHeader.tableHeaderData.UpdateLogicalPageTitles();
            m_hHeader.tableHeaderData.UpdateLogicalPageTitles();
            ArrayList vParts = new ArrayList();
            ArrayList hParts = new ArrayList();
            for (int i = 0; i < m_tableSettingsData.pHeader.allCells.Count; i++)
            {
                SDBTableCell page = pHeader.allCells[i] as SDBTableCell;
                // The as cast yields null for an entry of another type, which is skipped along
                // with hidden pages.
                if (page == null || !page.visible)
                    continue;

                vParts.Clear();
                m_vHeader.SplitHeader(i, int.MaxValue, vParts);
                UpdateLogicalPageTitles(vParts, m_vHeader.tableHeaderData.GetLogicalPageTitles());

                hParts.Clear();
                m_hHeader.SplitHeader(i, int.MaxValue, hParts);
                UpdateLogicalPageTitles(hParts, m_hHeader.tableHeaderData.GetLogicalPageTitles());
                if (m_tableSettingsData.direction == ETableSplitDirection.DownRight)
                {
                    foreach (SDBTableVHeader vHeader in vParts)
                    {
                        foreach (SDBTableHHeader hHeader in hParts)
                        {
                            if (vHeader.allCells.Count > 0 && hHeader.allCells.Count > 0)
                                m_logicalPages.Add(new SDBPrinterPage(this, i, vHeader, hHeader));
                        }
                    }
                }
                else
                {
                    foreach (SDBTableHHeader hHeader in hParts)
                    {
                        foreach (SDBTableVHeader vHeader in vParts)
                        {
                            if (vHeader.allCells.Count > 0 && hHeader.allCells.Count > 0)
                                m_logicalPages.Add(new SDBPrinterPage(this, i, vHeader, hHeader));
                        }
                    }
                }
            }
        }
		/// <summary>
		/// Paints printer sheet pPageIndex, which must be a valid index into the list from the last
		/// BuildPrinterPages call. It records the sheet and data page in the settings data and
		/// refreshes the elementary tables of both the settings' column header and the sheet's own
		/// column part. It then draws the page header and footer, shrinks the bounds by the same
		/// space BuildPrinterPages reserved, optionally centres the table, and paints headers, body
		/// and grid with no skipping.
		/// </summary>
		public void PaintToPrinter(Graphics g, int boundsX, int boundsY, int boundsW, int boundsH, int pPageIndex)
		{

			SDBPrinterPage page = (SDBPrinterPage)m_printerPages[pPageIndex];
			m_tableSettingsData.printingCurrentPrinterPage =  page;
			m_tableSettingsData.printingCurrentDataPage = page.pageIndex;
            m_tableSettingsData.vHeader.UpdateElementaryTables(page.pageIndex);
            SDBTableVHeader vHeader = page.vPart;
            vHeader.UpdateElementaryTables(page.pageIndex);
			SDBTableHHeader hHeader = page.hPart;
            m_tableSettingsData.ND.UpdateBounds();
			m_tableSettingsData.MD.UpdateBounds();

            int pHeight = MM_INCH(m_tableSettingsData.header.height);
            int fHeight = MM_INCH(m_tableSettingsData.footer.height);

            m_pageHeader.Draw(g, boundsX, boundsY, boundsW, pHeight);
            m_pageHeader.DrawSeparator(g, boundsX, boundsY + pHeight, boundsW);

            m_pageFooter.Draw(g, boundsX, boundsY + boundsH - fHeight, boundsW, fHeight);
            m_pageFooter.DrawSeparator(g, boundsX, boundsY + boundsH - fHeight, boundsW);

            boundsY += pHeight + MM_INCH(m_tableSettingsData.header.space);
            boundsH -= pHeight + fHeight + MM_INCH(m_tableSettingsData.header.space) 
                                        + MM_INCH(m_tableSettingsData.footer.space);
            if(m_tableSettingsData.centerV)
            {
                CenterInPage(boundsH, page.tHeight, ref boundsY);
            }
            if (m_tableSettingsData.centerH)
            {
                CenterInPage(boundsW, page.tWidth, ref boundsX);
            }

            // The available width is the part's current tWidth and the leaf width is the sheet's
            // width. The width actually painted is written back into tWidth.
            vHeader.tWidth = PaintVHeaderWithSize(vHeader, g, boundsX, boundsY, vHeader.tWidth, page.width, page.pageIndex, 0);
			// Rows start below the column header, with the heights and content layout stored on
			// the sheet.
			if (PaintHHeaderWithSize(hHeader, vHeader, g, boundsX, 
                boundsY + vHeader.tHeight, hHeader.tHeight, page.width, page.heights, page.contentX, page.contentY, 
				page.contentW, page.contentH, page.pageIndex, 0) > 0)
			{
    				DrawGrid(hHeader, vHeader, g, boundsX, boundsY);
            }
        }
		/// <summary>
		/// Fills the area with the background colour, then paints the current page. vScroll counts
		/// leaf columns to skip and hScroll counts rows to skip. No page header or footer is drawn,
		/// and null content arrays are passed.
		/// </summary>
		public void PaintToScreen(Graphics g, int boundsX, int boundsY, int boundsW, int boundsH, int hScroll, int vScroll)
		{
            try
            {
                System.Drawing.Brush br = new SolidBrush(m_tableSettingsData.backColor.color);
                g.FillRectangle(br, boundsX, boundsY, boundsW, boundsH);
                br.Dispose();
                m_tableSettingsData.ND.UpdateBounds();
                m_tableSettingsData.MD.UpdateBounds();

                // The body width excludes the row header column, and every leaf column uses the
                // column header's own uWidth.
                m_vHeader.tWidth = PaintVHeaderWithSize(m_vHeader, g,
                boundsX, boundsY, boundsW - m_hHeader.uWidth, m_vHeader.uWidth, m_tableSettingsData.currentPageIndex, vScroll);

                if (PaintHHeaderWithSize(m_hHeader, m_vHeader, g, boundsX, boundsY + m_vHeader.tHeight,
                    boundsH - m_vHeader.tHeight, m_vHeader.uWidth, m_hHeader.heights, null, null,
                    null, null, m_tableSettingsData.currentPageIndex, hScroll) > 0)
                {
                    DrawGrid(m_hHeader, m_vHeader, g, boundsX, boundsY);
                }
            }
            catch(Exception  e)
            {
                // Any failure while painting is logged and ends this paint; nothing is rethrown.
                Logger.Error(e.ToString());
            }



            

		}

        /// <summary>
        /// Rebuilds the column header's elementary tables for the current page. Before Init the
        /// header is null and this does nothing.
        /// </summary>
        public void UpdateVHeader()
        {
            if (m_vHeader != null)
            {
                m_vHeader.UpdateElementaryTables(m_tableSettingsData.currentPageIndex);
            }
        }
		/// <summary>
		/// Releases only the four pens and sets them to null. Headers, configs and the page header
		/// and footer are not disposed here, and the pen properties throw after this call.
		/// </summary>
		public void Dispose()
		{
			DisposePens();
        }
    }
}
