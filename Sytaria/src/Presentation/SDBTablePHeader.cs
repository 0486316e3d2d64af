/*
 * Collects the leaf cells of the page header's blocks into m_allCells, falling back to the first
 * header cell if none are found.
 */
using Sytaria.Presentation.TableCells;

namespace Sytaria.Presentation
{
	public class SDBTablePHeader : SDBTableHeader
	{
		public SDBTablePHeader(SDBTableSettings tableSettings):base(tableSettings)
		{
			this.m_tableHeaderData = tableSettings.data.pHeader;
		}

		private void Init(SDBTableCell parent)
		{
			foreach(SDBTableCellData cellData in parent.data.children)
			{
				// Only cells that are both final and visible are kept. Any other child, including
				// a final but invisible one, is created and then searched for further children.
				if (cellData.final && cellData.visible)
				{
					m_allCells.Add(cellData.TableCell(parent));
				}
				else
				{
					this.Init(cellData.TableCell(parent));
				}
			}
		}

		public override void Init()
		{
			foreach(SDBTableCellData cellData in this.m_tableHeaderData.blocks)
			{
				this.Init(cellData.TableCell(null));
			}
			if (m_allCells.Count == 0)
			{
				// This fallback keeps m_allCells from ending up empty.
				m_allCells.Add(((SDBTableCellData)this.m_tableHeaderData.allCells[0]).TableCell(null));
			}
		}
	}
}
