/*
 * Holds the layout of one printed page of a table and sets the spans of its header cells for that
 * page. A page keeps the vertical and horizontal header parts it shows, optional per-cell content
 * rectangles and row heights, and its total size. BuildSpans resets every header cell's spans to 1
 * and widens them from per-pair line and column counts. It then walks the vertical header blocks
 * to turn those spans into column counts, and the horizontal blocks to mark first and last
 * siblings. Spans and flags are written into the shared SDBTableCell objects, so they hold the
 * values from whichever page last ran BuildSpans.
 */
using System.Windows.Forms;

using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
    public class SDBPrinterPage
    {
        /// <summary>
        /// Supplies the page-header cells, the fallback row heights and the line and column counts
        /// that BuildSpans uses.
        /// </summary>
        private SDBTableSettings m_table = null;
        /// <summary>
        /// Position of this page among the page-header cells; it also picks this page's entry in
        /// each cell's empty flags.
        /// </summary>
        private int m_pageIndex;

        private SDBTableVHeader m_vPart;
        private SDBTableHHeader m_hPart;

        private int m_width;
        /// <summary>
        /// Row heights for this page; when null, the heights property falls back to the table's
        /// horizontal header heights, which is always the case with the second constructor.
        /// </summary>
        private int[] m_height;

        /// <summary>
        /// Per-cell position and size grids; the second constructor leaves all four null.
        /// </summary>
        private int[,] m_contentX = null;
        private int[,] m_contentY = null;
        private int[,] m_contentW = null;
        private int[,] m_contentH = null;
        /// <summary>
        /// Total page size including headers; both constructors add header measures on top of the
        /// given or derived values.
        /// </summary>
        private int m_tWidth;
        private int m_tHeight;

        public SDBTableSettings table { get { return m_table;} }
        public int pageIndex { get { return m_pageIndex;} }
        public SDBTableVHeader vPart { get { return m_vPart;} }
        public SDBTableHHeader hPart { get { return m_hPart;} }
        public int width { get { return m_width;} }
        public int[] heights 
        {
            get 
            {
                if (m_height != null)
                    return m_height;
                return m_table.hHeader.heights;
            }
        }
        public int[,] contentX { get { return m_contentX;} }
        public int[,] contentY { get { return m_contentY;} }
        public int[,] contentW { get { return m_contentW;} }
        public int[,] contentH { get { return m_contentH;} }
        public int tWidth { get { return m_tWidth;} }
        public int tHeight { get { return m_tHeight;} }

        /// <summary>
        /// Builds a page with explicit content grids. The horizontal part's uWidth is added to the
        /// given total width and the vertical part's tHeight to the total height, so tWidth 500
        /// with uWidth 40 gives a page width of 540.
        /// </summary>
        public SDBPrinterPage
            (
                SDBTableSettings table, 
                int pageIndex,
                SDBTableVHeader vPart, 
                SDBTableHHeader hPart,
                int width, int[] height,
                int[,] contentX, int[,] contentY,
                int[,] contentW, int[,] contentH,
                int tWidth, int tHeight
            )
        {
            m_table = table;
            m_pageIndex = pageIndex;
            m_vPart = vPart;
            m_hPart = hPart;
            m_width = width;
            m_height = height;
            m_contentX = contentX;
            m_contentY = contentY;
            m_contentW = contentW;
            m_contentH = contentH;
            m_tWidth = tWidth+hPart.uWidth;
            m_tHeight = tHeight+vPart.tHeight;
        }
        /// <summary>
        /// Builds a page without content grids or its own heights: width comes from the vertical
        /// part's uWidth, and each total adds one part's measure to the other's.
        /// </summary>
        public SDBPrinterPage
        (
            SDBTableSettings table, 
            int pageIndex,
            SDBTableVHeader vPart, 
            SDBTableHHeader hPart
        )
        {
            m_table = table;
            m_pageIndex = pageIndex;
            m_vPart = vPart;
            m_hPart = hPart;
            m_width = vPart.uWidth;
            m_height = null;
            m_contentX = null;
            m_contentY = null;
            m_contentW = null;
            m_contentH = null;
            m_tWidth = vPart.tWidth+hPart.uWidth;
            m_tHeight = vPart.tHeight+hPart.tHeight;
        }
		
		/// <summary>
		/// Recursively turns the spans set by BuildSpans into column counts and returns how many
		/// columns the subtree fills on this page. Invisible cells count 0, and so do final cells
		/// that are empty on this page when the vertical part hides empty cells.
		/// </summary>
		protected int UpdateVCells(SDBTableCell cell)
		{
			if(cell.data.final)
			{
				if(cell.visible)
				{
					if(vPart.displayEmpty || !cell.data.empty[pageIndex])
					{
						// A final cell's children each take the parent's span, and the parent's
						// span becomes that span times the child count: span 2 with 3 children
						// gives each child 2 and the parent 6, and 6 is returned.
						if(cell.children.Count > 0)
						{
							foreach(SDBTableCell _cell in cell.children)
							{
								_cell.colspan = cell.colspan;
							}
							cell.colspan *= cell.children.Count;
						}
						return cell.colspan;
					}
					else
					{
						return 0;
					}
				}
				else
				{
					return 0;
				}
			}
			else
			{
				// A non-final cell's span is rebuilt as the sum over its visible children, and
				// hidden children keep their old first and last flags. A non-final cell with no
				// children returns 0 and keeps its span.
				if(cell.children.Count > 0)
				{
					cell.colspan = 0;
					SDBTableCell previous = null;
					foreach(SDBTableCell _cell in cell.children)
					{
						if(_cell.visible)
						{
							if(previous == null)
							{
								_cell.first = true;
							}
							else
							{
								_cell.first = false;
								// Each visible child is marked last, and the next visible child
								// clears that flag on the one before it, so only the final visible
								// child stays last. A visible child that adds 0 columns is still
								// marked.
								previous.last = false;
							}
							_cell.last = true;
							cell.colspan += UpdateVCells(_cell);
							previous = _cell;
						}
					}
					return cell.colspan;
				}
				else
				{
					return 0;
				}
			}
		}


        /// <summary>
        /// Marks first and last among each cell's children through the whole subtree; unlike
        /// UpdateVCells it ignores visibility and changes no spans.
        /// </summary>
        protected void UpdateHCells(SDBTableCell cell)
        {
			SDBTableCell previous = null;
			foreach(SDBTableCell _cell in cell.children)
			{
				if(previous == null)
				{
					_cell.first = true;
				}
				else
				{
					_cell.first = false;
					previous.last = false;
				}
				_cell.last = true;
				UpdateHCells(_cell);
				previous = _cell;
			}
        }

        /// <summary>
        /// The three passes must run in this order: reset, then widen, then count. UpdateVCells
        /// multiplies the widened spans by child counts, so it must follow the widening pass.
        /// </summary>
        public void BuildSpans()
        {
            // This page's page-header cell supplies the model item passed to SDBRequest.isMNB for
            // every header pair.
            SDBTableCell initialPCell = (SDBTableCell)m_table.pHeader.allCells[pageIndex];
			SDBModelItem initialPMI = initialPCell.data.MI;
            int initialPCI = initialPCell.data.cellIndex;
            
            // Spans are reset to 1 first because the next pass only raises them; without the
            // reset, spans from an earlier page would carry over.
            foreach(SDBTableCell _cell in m_hPart.allCells)
            {
                _cell.colspan = 1;
                _cell.rowspan = 1;
            }
            foreach(SDBTableCell _cell in m_vPart.allCells)
            {
                _cell.colspan = 1;
                _cell.rowspan = 1;
            }
            
            
            // Each visible final horizontal cell takes the largest line count, and each visible
            // final vertical cell the largest column count, over all its pairings. The MD counts
            // are used when isMNB returns an item and the ND counts otherwise. With MD columns 2
            // and ND columns 1, a vertical cell with one matching pairing ends at colspan 2.
            foreach(SDBTableCell hCell in m_hPart.allCells)
            {
                if(hCell.visible && hCell.data.final)
                {
                    foreach(SDBTableCell vCell in m_vPart.allCells)
                    {
                        if(vCell.visible && vCell.data.final)
                        {
							SDBModelItem mi = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, initialPMI);
                            if(mi != null)
                            {
                                if(hCell.rowspan < m_table.data.MD.actualLinesNumber)
                                {
                                    hCell.rowspan = m_table.data.MD.actualLinesNumber;
                                }
                                if(vCell.colspan < m_table.data.MD.actualColumnsNumber)
                                {
                                    vCell.colspan = m_table.data.MD.actualColumnsNumber;
                                }
                            }
                            else
                            {
                                if(hCell.rowspan < m_table.data.ND.actualLinesNumber)
                                {
                                    hCell.rowspan = m_table.data.ND.actualLinesNumber;
                                }
                                if(vCell.colspan < m_table.data.ND.actualColumnsNumber)
                                {
                                    vCell.colspan = m_table.data.ND.actualColumnsNumber;
                                }
                            }
                        }
                    }
                }
            }

            // The column counts of all vertical blocks are summed and stored as the vertical
            // part's nbCols.
            int nbCols = 0;

            foreach(SDBTableCell cell in m_vPart.blocks)
            {
                // Each top-level block is marked both first and last; sibling flags are set only
                // among children.
                cell.first = cell.last = true;
                nbCols += UpdateVCells(cell);
            }
            m_vPart.nbCols = nbCols;

            foreach(SDBTableCell cell in m_hPart.blocks)
            {
                cell.first = cell.last = true;
                UpdateHCells(cell);
            }
        }
		
    }
}
