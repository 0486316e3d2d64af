/*
 * Models one table header as a tree of SDBTableCell objects, together with the fonts and brushes
 * used to draw it. Root cells sit in m_blocks, every cell also sits in the flat m_allCells list,
 * and each cell keeps its own children and parent links. Init rebuilds the drawing resources from
 * m_tableHeaderData and then calls the virtual Build. Subclasses override Build along with
 * Refresh, SplitHeader, UpdateBounds and the cell factories. GetLines flattens the tree into one
 * row list per stage for a given page, and the static AdjustBounds measures cell contents across
 * two headers to fit a target width.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Sytaria.SDBGraphics;
using Sytaria.Models;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Presentation
{
	public class SDBTableHeader
	{
		/// <summary>
		/// Parallel arrays: m_font[i] and m_brush[i] are both built from fontData[i] in Init.
		/// </summary>
		protected SDBFont[] m_font = new SDBFont[2];
		protected SolidBrush[] m_brush = new SolidBrush[2];
		/// <summary>
		/// Four background brushes, each built from the matching backColor entry and replaced
		/// individually by SetBackColor.
		/// </summary>
		protected SolidBrush[] m_backBrush = new SolidBrush[4];
		protected StringFormat m_format = new StringFormat();
		protected SDBTableHeaderData m_tableHeaderData;
		//links
		protected ArrayList m_blocks = new ArrayList();
		/// <summary>
		/// Flat list of every cell in the tree; Clear relies on its order, removing non-final cells
		/// only from its end.
		/// </summary>
		protected ArrayList m_allCells = new ArrayList();
		protected ArrayList m_visibleCells = new ArrayList();
		protected ArrayList m_blockBorders = new ArrayList();
		protected ArrayList m_cellBorders = new ArrayList();
		protected SDBTableSettings m_tableSettings;
		protected int m_tWidth;
		protected int m_tHeight;
		protected int m_direction;
		protected int m_nbCols;
		/// <summary>
		/// Number of stage rows GetLine uses for placeholders and rowspans.
		/// </summary>
		protected int m_depth;
		/// <summary>
		/// Stays -1 until a caller sets it.
		/// </summary>
		protected int m_occurence = -1;
		protected string m_title;
		protected int m_index;
		protected int m_firstPage;
		protected int m_lastPage;

		public int index
		{
			get { return this.m_index; }
			set { this.m_index = value; }
		}

		public int FirstPage
		{
			get { return this.m_firstPage; }
			set { this.m_firstPage = value; }
		}

		public int LastPage
		{
			get { return this.m_lastPage; }
			set { this.m_lastPage = value; }
		}

		public int occurence
		{
			get
			{
				return m_occurence;
			}
			set
			{
				m_occurence = value;
			}
		}

		public string title
		{
			get { return this.m_title; }
			set { this.m_title = value; }
		}

		public SDBTableHeaderData tableHeaderData
		{
			get { return this.m_tableHeaderData; }
		}

		public int nbRows
		{
			// Static on SDBTableHeaderData, so every header reports the same count.
			get { return SDBTableHeaderData.nbRows; }
		}

		public int depth
		{
			get { return this.m_depth; }
		}

		public int tWidth
		{
			set { this.m_tWidth = value; }
			get { return this.m_tWidth; }
		}

		public int nbCols
		{
			get
			{
				return m_nbCols;
			}
			set
			{
				m_nbCols = value;
			}
		}

		public int tHeight
		{
			get
			{
				return m_tHeight;
			}
		}

		public int[] heights
		{
			get
			{
				return m_tableHeaderData.heights;
			}
		}

		public ArrayList visibleCells
		{
			get
			{
				return m_visibleCells;
			}
		}

		public SDBTableSettings tableSettings
		{
			get
			{
				return m_tableSettings;
			}
		}

		public SDBFont[] font
		{
			get
			{
				return this.m_font;
			}
		}

		protected SolidBrush[] brush
		{
			get
			{
				return this.m_brush;
			}
		}

		protected SolidBrush[] backBrush
		{
			get
			{
				return this.m_backBrush;
			}
		}

		protected StringFormat format
		{
			get
			{
				return this.m_format;
			}
		}

		public ArrayList allCells
		{
			get
			{
				return this.m_allCells;
			}
		}

		public ArrayList blocks
		{
			get
			{
				return this.m_blocks;
			}
		}

		public ArrayList cellBorders
		{
			get
			{
				return this.m_cellBorders;
			}
		}

		public ArrayList blockBorders
		{
			get
			{
				return this.m_blockBorders;
			}
		}

		public int uWidth
		{
			set
			{
				// Stored in the header data rather than this object; AdjustBounds falls back to it
				// when all measured widths are zero.
				m_tableHeaderData.uWidth = value;
			}
			get
			{
				return m_tableHeaderData.uWidth;
			}
		}

		public bool displayEmpty
		{
			get
			{
				return m_tableHeaderData.displayEmpty;
			}
		}

		public int direction
		{
			get
			{
				return m_direction;
			}
		}



		public SDBTableHeader(SDBTableSettings tableSettings)
		{
			this.m_tableSettings = tableSettings;
		}

		/// <summary>
		/// Copies only settings and drawing resources; the cell lists start empty and
		/// m_tableHeaderData stays null until assigned.
		/// </summary>
		public SDBTableHeader(SDBTableHeader header)
		{
			this.InitFromHeader(header);
		}

		/// <summary>
		/// Brushes and the StringFormat are copied as references, so this header and the source
		/// share the same objects.
		/// </summary>
		public void InitFromHeader(SDBTableHeader header)
		{
			this.m_tableSettings = header.tableSettings;

			for (int i = 0; i < 2; i++) {
				this.m_font[i] = header.font[i];
				this.m_brush[i] = header.brush[i];
			}

			for (int i = 0; i < 4; i++) {
				this.m_backBrush[i] = header.backBrush[i];
			}

			this.m_format = header.format;
		}

		protected virtual SDBTableCell InitFromCellData(SDBTableCellData cellData)
		{
			return null;
		}

		/// <summary>
		/// Takes over the given header's resources first, so the cell built by the overridable
		/// InitFromCellData can draw with them; the base version returns null.
		/// </summary>
		public SDBTableCell InitFromCellAndHeader(SDBTableHeader header, SDBTableCellData cellData)
		{
			this.InitFromHeader(header);
			return this.InitFromCellData(cellData);
		}

		/// <summary>
		/// Requires m_tableHeaderData to be set. Each old font and brush is disposed before its
		/// replacement, so repeated calls release the previous objects, and Build runs last so it
		/// sees the new resources.
		/// </summary>
		public virtual void Init()
		{
			for (int i = 0; i < 2; i++)
			{
				if (m_font[i] != null) m_font[i].Dispose();
				m_font[i] = new SDBFont(m_tableHeaderData.fontData[i]);
				if (m_brush[i] != null) m_brush[i].Dispose();
				m_brush[i] = new SolidBrush(m_tableHeaderData.fontData[i].color.color);
			}

			for (int i = 0; i < 4; i++)
			{
				if (m_backBrush[i] != null) m_backBrush[i].Dispose();
				m_backBrush[i] = new SolidBrush(m_tableHeaderData.backColor[i].color);
			}

			this.Build();
		}

		public virtual void Build()
		{
		}

		public virtual void Refresh(int pageIndex)
		{
		}

		protected virtual SDBTableCell ProcessCellData(SDBTableCellData cellData, SDBTableCell parent)
		{
			return null;
		}

		/// <summary>
		/// Final rows are measured with stage 3, the same stage height(true, …) uses.
		/// </summary>
		public int finalHeight()
		{
			return m_tableHeaderData.finalHeightPix(3);
		}

		public int height(int stage)
		{
			return m_tableHeaderData.heightPix(stage);
		}

		public Font GetFont(int index)
		{
			return m_font[index].font;
		}

		public SDBFontData GetFontData(int index)
		{
			return m_tableHeaderData.fontData[index];
		}

		public Brush GetBackgroundBrush(int index)
		{
			return m_backBrush[index];
		}

		public SDBColorData GetBackground(int index)
		{
			return m_tableHeaderData.backColor[index];
		}

		public Brush GetBrush(int index)
		{
			return m_brush[index];
		}

		public virtual StringFormat GetFormat(int index, bool final)
		{
			return m_format;
		}

		public bool visible(int index)
		{
			return m_tableHeaderData.visible(index);
		}

		public int height(int index, int delta)
		{
			return height(false, index, delta);
		}

		/// <summary>
		/// When final is true the index is ignored and stage 3 is used. The result is read before
		/// UpdateBounds, which does nothing here and lets subclasses recompute layout afterwards.
		/// </summary>
		public int height(bool final, int index, int delta)
		{
			int result;
			if (final)
			{
				result = m_tableHeaderData.heightPix(3, delta);
			}
			else
			{
				result = m_tableHeaderData.heightPix(index, delta);
			}

			UpdateBounds();
			return result;
		}

		/// <summary>
		/// Updates the stored colour, then rebuilds only that index's brush so drawing picks up the
		/// change at once.
		/// </summary>
		public void SetBackColor(int index, Color color)
		{
			m_tableHeaderData.SetBackColor(index, color);
			if (m_backBrush[index] != null) m_backBrush[index].Dispose();
			m_backBrush[index] = new SolidBrush(m_tableHeaderData.backColor[index].color);
		}

		/// <summary>
		/// Only the header data changes; m_font and m_brush keep their old objects until Init runs
		/// again.
		/// </summary>
		public void SetFont(int index, Font font, Color color)
		{
			m_tableHeaderData.SetFont(index, font, color);
		}

		public virtual void SplitHeader(int page, int size, ArrayList pages)
		{
		}

		/// <summary>
		/// Recursively appends the cell and its shown descendants to lines, one ArrayList per
		/// stage, and returns true when anything was appended. lines needs an entry for every stage
		/// up to m_depth - 1.
		/// </summary>
		public bool GetLine(int pageIndex, SDBTableCell cell, ArrayList lines)
		{
			ArrayList vLine = (ArrayList) lines[cell.data.stage];
			// A leaf with no per-page empty flags is skipped entirely.
			if ((cell.children.Count == 0) && (cell.data.empty == null))
			{
				return false;
			}

			if (cell.children.Count == 0 && cell.visible)
			{
				// A leaf is shown if empty cells are displayed or it has data on this page.
				if (m_tableHeaderData.displayEmpty || (!cell.data.empty[pageIndex]))
				{
					vLine.Add(cell);
					// Pads every deeper stage with a placeholder so rows stay aligned; e.g. with
					// m_depth 3, a leaf at stage 0 adds placeholders to lines[1] and lines[2] and
					// gets rowspan 3.
					for (int i = cell.data.stage + 1; i < m_depth; i++)
					{
						SDBTableCell holder = new SDBTableCellPaceHolder(cell);
						((ArrayList)lines[i]).Add(holder);
					}
					cell.rowspan = m_depth - cell.data.stage;
					return true;
				}
			}
			else if (cell.visible && cell.children.Count > 0)
			{
				bool isEmpty = false;

				// The |= keeps visiting all children even after one succeeds, so every shown
				// sibling is collected.
				foreach (SDBTableCell childCell in cell.children)
				{
					isEmpty |= GetLine(pageIndex, childCell, lines);
				}

				// A parent with no shown descendants is left out of its stage row.
				if (isEmpty)
				{
					vLine.Add(cell);
				}
				return isEmpty;
			}
			return false;
		}

		public ArrayList[] GetLines(int pageIndex)
		{
			ArrayList lines = new ArrayList();

			// One list per stage; GetLine fills stages up to m_depth, so this count and m_depth
			// must agree.
			for (int i = 0; i < m_tableHeaderData.depth; ++i) lines.Add(new ArrayList());

			// Hidden root blocks are skipped along with their whole subtree.
			foreach (SDBTableCell childCell in m_blocks)
			{
				if (childCell.visible)
				{
					GetLine(pageIndex, childCell, lines);
				}
			}
			return (ArrayList[])lines.ToArray(typeof(ArrayList));
		}

		public virtual void UpdateBounds()
		{
		}

		/// <summary>
		/// Measures cell contents for one page and, if the whole width exceeds WSize, scales column
		/// widths down proportionally. Returns true only when a fit was computed; width, heights
		/// and content arrays are replaced only when g and cube are present and the header is wider
		/// than WSize.
		/// </summary>
		public static bool AdjustBounds(Graphics g, int pageIndex, double[,,,] cube, SDBTableSettings table, SDBTableHeader vlPage, int WSize, SDBTableHeader hlPage, int HSize, ref int width, ref int[] height, ref int[,] contentX, ref int[,] contentY, ref int[,] contentW, ref int[,] contentH, ref int tWidth, ref int tHeight)
		{
			// Nothing is measured when there is no Graphics or vlPage already fits; the ref
			// arguments then keep their values and false is returned.
			if (g != null && vlPage.tWidth > WSize)
			{
				SDBCellContentCfg cM = table.MD;
				SDBCellContentCfg cN = table.ND;

				// A null cube also returns false with the ref arguments untouched.
				if (cube != null)
				{
					width = 0;
					tWidth = 0;
					tHeight = 0;
					//height headers
					double[,,] vDynaCells = table.data.vDynaCells;
					double[,,] hDynaCells = table.data.hDynaCells;
					double[,,] tests = table.data.tests;

					// Row heights are copied from hlPage; entries beyond hlPage.heights stay zero.
					height = new int[SDBTableHeaderData.nbRows];

					for (int i = 0; i < hlPage.heights.Length; i++)
					{
						height[i] = hlPage.height(i);
					}
					//content
					contentX = new int[SDBCellContentCfgData.nbColumns, SDBCellContentCfgData.nbLines];
					// Fresh zeroed arrays; contentX stays zero unless the resize step below
					// recomputes it.
					contentY = new int[SDBCellContentCfgData.nbColumns, SDBCellContentCfgData.nbLines];
					contentW = new int[SDBCellContentCfgData.nbColumns, SDBCellContentCfgData.nbLines];
					contentH = new int[SDBCellContentCfgData.nbColumns, SDBCellContentCfgData.nbLines];


					// pageIndex selects the page header cell whose cellIndex is the first cube
					// coordinate for every lookup below.
					SDBTableCellData pHeaderData = (SDBTableCellData)table.data.pHeader.allCells[pageIndex];

					SDBModelItem pTable = pHeaderData.MI;
					int i_pHeader = pHeaderData.cellIndex;
					int[] depths = new int[SDBTableHeaderData.nbRows];
					int nbLines = 0;
					foreach (SDBTableCell hCell in hlPage.allCells)
					{
						// Only final hlPage cells shown on this page get content; the others add
						// their stage height to tHeight instead.
						if (hCell.data.final && (table.data.hHeader.displayEmpty || !hCell.data.empty[pageIndex]))
						{
							//content							
							foreach (SDBTableCell vCell in vlPage.allCells)
							{
								// Each final hlPage cell is measured against every visible vlPage
								// cell shown on the page, with results accumulated in contentW and
								// contentH.
								if (vCell.visible && (table.data.vHeader.displayEmpty || !vCell.data.empty[pageIndex]))
								{
									// Three cases: if neither cell is dynamic the cube is read; a
									// dynamic hlPage cell reads hDynaCells; otherwise a dynamic
									// vlPage cell reads vDynaCells. If both are dynamic only the
									// hlPage branch runs.
									if (!hCell.data.dynamic && !vCell.data.dynamic)
									{
										// A non-null result leads to MeasureMeanContent with
										// table.MD and cube slots 0 to 2; otherwise
										// MeasureDataContent with table.ND is used.
										SDBModelItem meanItem = SDBRequest.isMNB(vCell.data.MI, hCell.data.MI, pTable);
										if (meanItem != null)
										{
											hCell.MeasureMeanContent(g, cM, 0, meanItem.decimals, meanItem.decimals, cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 0], cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 1], tests == null ? double.NaN : tests[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex], cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 2], contentH, contentW);
										}
										else
										{
											// Cube slot 1 is passed only when vlPage's LMI has
											// lbase > 0 and isMiMaMd returns null, and slot 2
											// likewise for hlPage's LMI; otherwise NaN is passed.
											// A missing tests array also yields NaN.
											hCell.MeasureDataContent(g, vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, cN, 0, vCell.data.LMI != null ? vCell.data.LMI.decimals : 0, hCell.data.LMI != null ? hCell.data.LMI.decimals : 0, cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 0], vCell.data.LMI != null && vCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, pTable) == null ? cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 1] : double.NaN, tests == null ? double.NaN : tests[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex], hCell.data.LMI != null && hCell.data.LMI.lbase > 0 && SDBRequest.isMiMaMd(vCell.data.LMI, hCell.data.LMI, pTable) == null ? cube[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex, 2] : double.NaN, contentH, contentW);
										}
									}
									else if (hCell.data.dynamic)
									{
										hCell.MeasureDataContent(g, vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, cN, hCell.data.LMI.decimals, 0, 0, hDynaCells[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN, contentH, contentW);
									}
									else if (vCell.data.dynamic)
									{
										vCell.MeasureDataContent(g, vCell.data.LMI != null && vCell.data.LMI.lbase == 0 && hCell.data.LMI != null && hCell.data.LMI.lbase == 0, cN, vCell.data.LMI.decimals, 0, 0, vDynaCells[i_pHeader, vCell.data.cellIndex, hCell.data.cellIndex], double.NaN, double.NaN, double.NaN, contentH, contentW);
									}
								}
							}
							++nbLines;

							// Each final row adds the final height; with the branch below, tHeight
							// sums the height of every hlPage row.
							tHeight += hlPage.finalHeight();
						}
						else
						{
							tHeight += hlPage.height(hCell.data.stage);
							++depths[hCell.data.stage];
						}
					}

					int columnWidth;
					//width
					for (int i = 0; i < SDBCellContentCfgData.nbColumns; ++i)
					{
						// Each column takes the widest of its lines, and all its lines are set to
						// that width; e.g. widths 12 and 30 in one column both become 30, adding
						// 30 to width.
						columnWidth = 0;
						for (int j = 0; j < SDBCellContentCfgData.nbLines; ++j)
						{
							if (columnWidth < contentW[i, j]) columnWidth = contentW[i, j];
						}
						for (int j = 0; j < SDBCellContentCfgData.nbLines; ++j)
						{
							contentW[i, j] = columnWidth;
						}
						width += columnWidth;
					}

					// When every measurement is zero, the code logs an error and falls back to
					// vlPage.uWidth.
					if (width == 0)
					{
						Logger.Error("Invalid width");
						width = vlPage.uWidth;
					}

					// Every vlPage cell, visible or not, counts as one repeat of width.
					tWidth = width * vlPage.allCells.Count;

					//resize
					bool result = tWidth <= WSize;

					if (!result)
					{
						if (tWidth > 0 && vlPage.tWidth > WSize)
						{
							// Scales each column by WSize / tWidth; e.g. WSize 600 and tWidth 800
							// give 0.75, so a 40-pixel column becomes 30. Truncation toward zero
							// keeps the new tWidth at or below WSize.
							double scale = (double)WSize / tWidth;
							for (int k = 0; k < SDBCellContentCfgData.nbLines; ++k)
							{
								for (int i = 0; i < SDBCellContentCfgData.nbColumns; ++i)
								{
									contentW[i, k] = (int)(scale * contentW[i, k]);
								}
							}

							// Column offsets become running sums that start from contentX[0, k],
							// which is zero.
							for (int k = 0; k < SDBCellContentCfgData.nbLines; ++k)
							{
								for (int i = 1; i < SDBCellContentCfgData.nbColumns; ++i)
								{
									contentX[i, k] = contentX[i - 1, k] + contentW[i - 1, k];
								}
							}
							width = (int)(scale * width);
							tWidth = width * vlPage.allCells.Count;
							result = tWidth <= WSize;
						}
					}
					return result;
				}
			}
			return false;
		}

		public string Title()
		{
			return m_title;
		}

		public SDBTableBlockData GetFirstPageBreak()
		{
			// Checks each root block, then its grandchildren two levels down; the direct children
			// themselves are not tested.
			foreach (SDBTableCell childCell in m_blocks)
			{
				if (childCell.data.pageBreak)
				{
					return (SDBTableBlockData)childCell.data;
				}
				foreach (SDBTableCell child in childCell.children)
				{
					foreach (SDBTableCell grandChild in child.children)
					{
						if (grandChild.data.pageBreak)
						{
							return (SDBTableBlockData)grandChild.data;
						}
					}
				}
			}

			// With no page break found, the first root block is returned, or null when there are
			// none.
			return (m_blocks.Count > 0) ? (SDBTableBlockData)((SDBTableCell)m_blocks[0]).data : null;
		}

		/// <summary>
		/// True when no cell is final, including when the header has no cells at all.
		/// </summary>
		public bool isEmpty()
		{
			foreach (SDBTableCell cell in m_allCells)
			{
				if (cell.data.final)
				{
					return false;
				}
			}
			return true;
		}

		public void Clear()
		{
			// Walks back from the end of m_allCells, removing non-final cells until a final one is
			// reached; e.g. [A final, B, C] loses C, then B, and keeps A. Each removed cell is
			// also detached from its parent or from m_blocks.
			for (int i = m_allCells.Count - 1; i >= 0; --i)
			{
				SDBTableCell cell = (SDBTableCell)m_allCells[i];
				if (cell.data.final) break;
				m_allCells.RemoveAt(i);
				if (cell.parent == null) this.m_blocks.Remove(cell);
				else cell.parent.children.Remove(cell);
			}
		}

		/// <summary>
		/// Removes the cell, then recurses to any parent left without children, so no empty branch
		/// remains in m_allCells or the tree; a root cell is dropped from m_blocks.
		/// </summary>
		public void RemoveString(SDBTableCell last)
		{
			m_allCells.Remove(last);
			if (last.parent != null)
			{
				last.parent.children.Remove(last);
				if (last.parent.children.Count == 0)
				{
					this.RemoveString(last.parent);
				}
			}
			else
			{
				this.m_blocks.Remove(last);
			}
		}
	}
}
