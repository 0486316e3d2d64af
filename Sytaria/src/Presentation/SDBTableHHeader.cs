/*
 * Builds a horizontal table header from its header data and cuts it into page-sized pieces. Build
 * walks each block depth-first through ProcessCellData, collecting cells and summing a height per
 * cell. SplitHeader then walks the built blocks recursively, adding cells to the current piece
 * while the remaining height HH allows. When a cell does not fit, or a block asks for a page
 * break, it starts a new piece that repeats the cell's ancestor chain. Each piece's height is
 * recomputed at the end.
 */
using Sytaria.Presentation.TableCells;
using System.Drawing;
using System.Collections;

namespace Sytaria.Presentation
{
	public class SDBTableHHeader : SDBTableHeader
	{
		public SDBTableHHeader(SDBTableSettings tableSettings):base(tableSettings)
		{
			m_direction = 1;
			m_tableHeaderData = tableSettings.data.hHeader;
			m_depth = m_tableHeaderData.depth;
		}

		public SDBTableHHeader(SDBTableHeader parent,SDBTableCellData hCellData):base(parent)
		{
			m_direction = 1;
			this.InitFromCellData(hCellData);
			m_tableHeaderData = tableSettings.data.hHeader;
			m_depth = m_tableHeaderData.depth;
		}

		/// <summary>
		/// Recurses up the parent chain first, so the root lands in m_blocks and each descendant
		/// follows its parent in m_allCells. The last cell added is the one for cellData, and it is
		/// returned.
		/// </summary>
		protected override SDBTableCell InitFromCellData(SDBTableCellData cellData)
		{
			SDBTableCell sdbTC = null;
			if (cellData != null && cellData.parent != null)
			{
				SDBTableCell sdbTCParent = InitFromCellData(cellData.parent);
				sdbTC = cellData.TableCell(sdbTCParent);
				this.m_allCells.Add(sdbTC);
			}
			else if (cellData != null)
			{
				sdbTC = cellData.TableCell(null);
				this.m_blocks.Add(sdbTC);
				this.m_allCells.Add(sdbTC);
			}
			return sdbTC;
		}

		public override void Build()
		{
			m_blocks.Clear();
			m_allCells.Clear();
			// The height is rebuilt from zero here, since ProcessCellData adds to it for every
			// cell it visits.
			m_tWidth    = m_tableHeaderData.uWidth;
			m_tHeight   = 0;
			foreach(SDBTableCellData cellData in m_tableHeaderData.blocks)
			{
				SDBTableCell sdbTC = ProcessCellData(cellData,null);
				this.m_blocks.Add(sdbTC);
			}
		}

		protected override SDBTableCell ProcessCellData(SDBTableCellData cellData,SDBTableCell parent)
		{
			SDBTableCell sdbTC = cellData.TableCell(parent);
			this.m_allCells.Add(sdbTC);
			// Final cells use finalHeight; other cells use the height of their stage.
			m_tHeight += cellData.final ? finalHeight() : height(cellData.stage);
			foreach(SDBTableCellData childrenData in cellData.children)
			{
				this.ProcessCellData(childrenData,sdbTC);
			}
			return sdbTC;

		}

		private void SplitHHeader(SDBTableCell hCellFrom,int page,int boundsH,ref int HH,ref SDBTableHHeader lastPage,ref SDBTableCell parent,
			System.Collections.ArrayList pageList)
		{
			// Invisible cells, and non-final cells whose stage is hidden, cost no height.
			int hCell = (hCellFrom.visible && (hCellFrom.data.final || m_tableHeaderData.visible(hCellFrom.data.stage))) ? 
				(hCellFrom.data.final ? finalHeight() : height(hCellFrom.data.stage)) : 0;
			SDBTableCell hc = null;
			//-------------------------------------------------------
			//Est ce que l'on peut rajouter cette cellule a la page ?
			//-------------------------------------------------------
			if (hCellFrom.data.pageBreak)
			{
				// A page break starts a new piece. HH is reset to the full height, then reduced by
				// the ancestor cells repeated on that piece.
				HH = boundsH;
				if (lastPage.allCells.Count > 0)
				{
					lastPage = new SDBTableHHeader(this.m_tableSettings);
					lastPage.InitFromHeader(this);
					if (hCellFrom.parent != null)
					{
						parent = lastPage.InitFromCellData(hCellFrom.data.parent);
					}
					foreach(SDBTableCell hCellFrom2 in lastPage.allCells)
					{
						if (hCellFrom2.visible)
						{
							if ((m_tableHeaderData.displayEmpty || !hCellFrom.data.empty[page]))
							{
								HH = HH - (hCellFrom2.data.final ? finalHeight() : height(hCellFrom2.data.stage));
							} 
						}
					}
					pageList.Add(lastPage);
				}
				else
				{
					// The current piece has no cells yet, so it is reused: cleared and refilled
					// with the ancestor chain rather than added to pageList again.
					lastPage.Clear();
					parent = lastPage.InitFromCellAndHeader(this,hCellFrom.data.parent);
					foreach(SDBTableCell hCellFrom2 in lastPage.allCells)
					{
						if (hCellFrom2.visible)
						{
							if ((m_tableHeaderData.displayEmpty || !hCellFrom.data.empty[page]))
							{
								HH = HH - (hCellFrom2.data.final ? finalHeight() : height(hCellFrom2.data.stage));
							}
						}
					}
				}
				// This cast assumes page-break data is SDBTableBlockData.
				lastPage.index = ((SDBTableBlockData)hCellFrom.data).riIndex;
				lastPage.occurence = ((SDBTableBlockData)hCellFrom.data).occurence;
			}

			if (hCellFrom.visible)
			{
				if (m_tableHeaderData.displayEmpty || !hCellFrom.data.empty[page])
				{
					if (HH < hCell)
					{
						if (lastPage.allCells.Count > 0)
						{
							int excludeStage = 0;
							bool checkStage = false;
							SDBTableCell oldCell = (SDBTableCell)lastPage.allCells[lastPage.allCells.Count-1];
							// A non-final last cell is handed to RemoveString before the new piece
							// is started. If the last cell is final, ancestors below the current
							// stage are hidden on the new piece.
							if (! oldCell.data.final)
							{

								lastPage.RemoveString(oldCell);
							}
							else
							{
								excludeStage = hCellFrom.data.stage;
								checkStage = true;
							}
							// The constructor rebuilds the chain from the root down to this cell,
							// so the new piece's last cell is the copy of hCellFrom.
							lastPage = new SDBTableHHeader(this,hCellFrom.data);
							pageList.Add(lastPage);
							parent = hc = (SDBTableCell)lastPage.allCells[lastPage.allCells.Count-1];

							HH = boundsH;
							foreach(SDBTableCell hCellFrom2 in lastPage.allCells)
							{

								// Hidden ancestors cost no height. Example: boundsH 100,
								// excludeStage 1, chain stage 0, stage 1: the stage-0 cell is
								// hidden, and only the stage-1 height is taken from 100.
								if (hCellFrom2.data.stage < excludeStage)
								{
									hCellFrom2.visible = !checkStage;
								}
								else
								{
									HH = HH - (hCellFrom2.data.final ? this.finalHeight() : this.height(hCellFrom2.data.stage));
								}
							}

						}
						else
						{
							lastPage.InitFromCellAndHeader(this,hCellFrom.data);
							parent = hc = (SDBTableCell)lastPage.allCells[lastPage.allCells.Count-1];

							// Only this cell's height is subtracted here.
							HH = boundsH - (hCellFrom.data.final ? finalHeight() : height(hCellFrom.data.stage));
						}
					}
					else
					{
						hc  = hCellFrom.data.TableCell(parent);
						if (hCellFrom.data.stage == 0)
						{
							lastPage.blocks.Add(hc);
						}
						lastPage.allCells.Add(hc);
						// Example: HH 30 and hCell 20 leave HH at 10 for the following cells.
						HH -= hCell;
					}
					if (hCellFrom.children.Count > 0)
					{
						foreach(SDBTableCell hCellFrom2 in hCellFrom.children)
						{
							// A child may have moved the split onto a new piece. Looking up this
							// cell's copy on the current piece keeps the next child attached to
							// the right parent.
							parent = PageCell(lastPage,hCellFrom.data,hc);
							SplitHHeader(hCellFrom2,page,boundsH,ref HH,ref lastPage,ref parent,pageList);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the cell of the given page that holds the given data, or the fallback cell.
		/// </summary>
		private static SDBTableCell PageCell(SDBTableHHeader page,SDBTableCellData data,SDBTableCell fallback)
		{
			// Searching backwards returns the copy added most recently.
			for (int i = page.allCells.Count - 1; i >= 0; i--)
			{
				SDBTableCell cell = (SDBTableCell)page.allCells[i];
				if (cell.data == data) return cell;
			}
			return fallback;
		}

		private void SplitHHeader(int page,int boundsH,System.Collections.ArrayList pageList)
		{
			int HH = boundsH;
			SDBTableHHeader lastPage = new SDBTableHHeader(m_tableSettings);
			lastPage.InitFromHeader(this);
			pageList.Add(lastPage);
			SDBTableCell parent = null;
			foreach(SDBTableCell hCellFrom in this.m_blocks)
			{
				// Parent is reset so each block starts as a root.
				parent = null;
				SplitHHeader(hCellFrom,page,boundsH,ref HH, ref lastPage,ref parent,pageList);
			}
			if (lastPage != null)
			{
				// A piece that ended up with no cells is dropped from the list.
				if (lastPage.allCells.Count == 0)
				{
					pageList.Remove(lastPage);
				}
			}
		}


		public override void SplitHeader(int page, int size, System.Collections.ArrayList pages)
		{
			SplitHHeader(page,size,pages);
			foreach (SDBTableHeader header in pages)
			{
				// Heights are recomputed from the cells each piece actually received.
				header.UpdateBounds();
			}
		}


		public override void UpdateBounds()
		{
			m_tWidth    = m_tableHeaderData.uWidth;
			m_tHeight   = 0;
			foreach(SDBTableCell cell in m_allCells)
			{
				// Every cell counts here, visible or not.
				m_tHeight += cell.data.final ? finalHeight() : height(cell.data.stage);
			}
		}


		public override StringFormat GetFormat(int index, bool final)
		{
			// The same m_format object is changed and returned on each call. Final cells are
			// top-aligned; others are centered vertically.
			m_format.Alignment = StringAlignment.Near;
			if (final) m_format.LineAlignment = StringAlignment.Near; else m_format.LineAlignment = StringAlignment.Center;
			return m_format;
		}

	}
}
