/*
 * Builds the page header of a table as a tree of blocks and cells from the request's page items,
 * keeps only visible cells in m_allCells and records the largest cell index. BuildPHeaderData
 * walks the page items, BuildPHeaderData1 adds first-level cells and second-level blocks for child
 * items, and BuildPHeaderData2 adds leaf cells. One cellIndex counter is passed by reference
 * through all three. Unlike the line header, blocks are not put in m_allCells, items without a
 * variable are skipped, and page breaks are set on blocks without an occurrence number.
 */
using System.Windows.Forms;
using Sytaria.Models;
using Sytaria.Study;
using Sytaria.Requests;
using System.Data.SqlClient;
using System.Collections;
using Sytaria.SDBGraphics;
using Sytaria.Utils;
using Sytaria.Presentation.TableCells;
using SyneTia.Formatters;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBTablePHeaderData.
	/// </summary>
	public class SDBTablePHeaderData : SDBTableHeaderData
	{
		/// <summary>
		/// Largest cellIndex among the built cells, counted before hidden cells are removed. It
		/// stays 0 when no cell exceeds 0.
		/// </summary>
		private int m_maxCellIndex;

		public SDBTablePHeaderData(SDBTableSettingsData tableSettingsData) : base(tableSettingsData)
		{
		}
		public override void Build()
		{
			if (m_tableSettingsData != null)
			{
				m_request = m_tableSettingsData.request;
				if (m_request != null)
				{
					BuildPHeaderData(m_blocks);
				}	
			}
		}

		/// <summary>
		/// Adds leaf cells for one child request item. D expands to each label whose edition flag
		/// is false, LO to each occurrence of v2, and other items give one cell. Each leaf takes
		/// the next cellIndex, joins m_allCells, and is weighted when mi1 has option W. Nothing is
		/// added when the child has no variable or template.
		/// </summary>
		private void BuildPHeaderData2(TableCells.SDBTablePBlockData hBlock2, SDBRequestItem ri2, SDBVariable v2, ref int cellIndex, SDBModelItem mi1)
		{
			if (ri2.vVariable == null || ri2.vTemplate == null) return;
			bool weightedCell = mi1.option == EModelItemOption.W;
			foreach (SDBModelItem mi2 in ri2.vTemplate.Items)
			{
				TableCells.SDBTableModelItemCellData cellData = null;
				switch (mi2.option)
				{
					case EModelItemOption.D:
						if (v2.vLabels == null) v2.vLabels = v2.study.GetLabels(v2.labels);
						if (v2.vLabels != null)
						{
							foreach (SDBLabel label2 in v2.vLabels)
							{
								if (label2.edition == false)
								{
									hBlock2.children.Add(cellData = new TableCells.SDBTableLabelCellData(hBlock2, 3, label2, true, ri2.IsFiltred(label2), ri2.expression, cellIndex++, mi1, mi2));
									cellData.Weighted = weightedCell;
									m_allCells.Add(cellData);
								}
							}
						}
						break;
					case EModelItemOption.LO:
						for (int ivar2 = 0; ivar2 < v2.dimension; ivar2++)
						{
							hBlock2.children.Add(cellData = new TableCells.SDBTableVariableOccurenceCellData(hBlock2, 3, v2.GetOccurence(ivar2), true, cellIndex++, mi1, mi2));
							cellData.Weighted = weightedCell;
							m_allCells.Add(cellData);
						}
						break;
					default:
						hBlock2.children.Add(cellData = new TableCells.SDBTableModelItemCellData(hBlock2, 3, true, ri2.expression, cellIndex++, mi1, mi2));
						cellData.Weighted = weightedCell;
						m_allCells.Add(cellData);
						break;
				}
			}

		}
		private void BuildPHeaderData1(TableCells.SDBTablePBlockData hBlock1, SDBRequestItem ri1, SDBVariable v1, ref int cellIndex)
		{
			// An item is a leaf group when it has no children or its first child has no variable.
			// Then its first-level cells advance cellIndex and join m_allCells; otherwise they
			// stay only in the tree with the current index.
			bool firstHGroup = ri1.children.Count == 0 || ((SDBRequestItem)ri1.children[0]).vVariable == null;
			if (ri1.vVariable == null || ri1.vTemplate == null) return;
			bool weightedCell = false;
			TableCells.SDBTablePBlockData child2 = null;
			foreach (SDBModelItem mi1 in ri1.vTemplate.Items)
			{
				TableCells.SDBTableModelItemCellData cellData = null;
				switch (mi1.option)
				{
					case EModelItemOption.D:
						if (v1.vLabels == null) v1.vLabels = v1.study.GetLabels(v1.labels);
						if (v1.vLabels != null)
							foreach (SDBLabel label1 in v1.vLabels)
							{
								if (label1.edition == false)
								{
									hBlock1.children.Add(cellData = new TableCells.SDBTableLabelCellData(hBlock1, 1, label1, firstHGroup, ri1.IsFiltred(label1), ri1.expression, cellIndex, mi1));
									cellData.Weighted = weightedCell;
									if (firstHGroup)
									{
										cellIndex++;
										m_allCells.Add(cellData);
									}
								}
							}
						break;
					case EModelItemOption.LO:
						for (int ivar1 = 0; ivar1 < v1.dimension; ivar1++)
						{
							hBlock1.children.Add(cellData = new TableCells.SDBTableVariableOccurenceCellData(hBlock1, 1, v1.GetOccurence(ivar1), firstHGroup, cellIndex, mi1));
							cellData.Weighted = weightedCell;
							if (firstHGroup)
							{
								cellIndex++;
								m_allCells.Add(cellData);
							}
						}
						break;
					default:
						hBlock1.children.Add(cellData = new TableCells.SDBTableModelItemCellData(hBlock1, 1, mi1, firstHGroup, null, cellIndex));
						cellData.Weighted = weightedCell;
						if (firstHGroup)
						{
							cellIndex++;
							m_allCells.Add(cellData);
						}
						break;
				}
			}
			// A leaf group with a page break marks its own block.
			if (firstHGroup && ri1.pageBreak)
			{
				hBlock1.pageBreak = true;
			}
			child2 = null;
			foreach (SDBTableCellData child1 in hBlock1.children)
			{
				// defined vertical groups
				foreach (SDBRequestItem ri2 in ri1.children)
				{
					// Expanded arrays with dimension above 1 get one block per occurrence, and
					// each block is filled before its page-break flag is set.
					if (ri2.expand && ri2.vVariable != null && ri2.vVariable.dimension > 1)
					{
						//array
						for (int ivar2 = 0; ivar2 < ri2.vVariable.dimension; ivar2++)
						{
							SDBVariable v2 = ri2.vVariable.GetOccurence(ivar2);
							child2 = new TableCells.SDBTablePBlockData(child1, 2, v2, false, 0);
							child1.children.Add(child2);

							BuildPHeaderData2(child2, ri2, v2, ref cellIndex, child1.MI);
							if (ri2.pageBreak)
							{
								child2.pageBreak = true;
							}
						}
					}
					else
					{
						// A child without a variable still gets a block, which stays empty because
						// BuildPHeaderData2 returns at once.
						child2 = new TableCells.SDBTablePBlockData(child1, 2, ri2.vVariable, false, 0);
						child1.children.Add(child2);

						BuildPHeaderData2(child2, ri2, ri2.vVariable, ref cellIndex, child1.MI);
						if (ri2.pageBreak)
						{
							child2.pageBreak = true;
						}
					}
				}
			}
			// For a group with children, ri1's page break goes on the last second-level block
			// built, the last child block under the last first-level cell.
			if (!firstHGroup && ri1.pageBreak && child2 != null)
			{
				child2.pageBreak = true;
			}
		}
		private void BuildPHeaderData(ArrayList tableBlocks)
		{
			tableBlocks.Clear();
			TableCells.SDBTablePBlockData tableBlock;
			int cellIndex = 0;

			m_allCells.Clear();

			foreach (SDBRequestItem ri1 in m_request.pageRequestItems)
			{
				if (ri1.expand && ri1.vVariable != null && ri1.vVariable.dimension > 1)
				{
					//array
					for (int ivar1 = 0; ivar1 < ri1.vVariable.dimension; ivar1++)
					{
						SDBVariable v1 = ri1.vVariable.GetOccurence(ivar1);
						tableBlock = new TableCells.SDBTablePBlockData(null, 0, v1, false, 0);
						tableBlocks.Add(tableBlock);
						BuildPHeaderData1(tableBlock, ri1, v1, ref cellIndex);
					}
				}
				else
				{
					// Items without a variable add no block and no cells.
					if (ri1.vVariable != null) // verificar la existência de registres
					{
						tableBlock = new TableCells.SDBTablePBlockData(null, 0, ri1.vVariable, false, 0);
						tableBlocks.Add(tableBlock);
						BuildPHeaderData1(tableBlock, ri1, ri1.vVariable, ref cellIndex);
					}
				}
			}
			// When no cell was kept, one empty cell serves as both block and cell.
			if (m_allCells.Count == 0)
			{
				//create empty cells
				SDBTableCellEmptyData cellEmptyHeader = new SDBTableCellEmptyData(null, 0, true);
				tableBlocks.Add(cellEmptyHeader);
				m_allCells.Add(cellEmptyHeader);
			}
			// The maximum is taken over all cells, hidden ones included, so hidden columns still
			// count toward the index range.
			m_maxCellIndex = 0;
			foreach (SDBTableCellData cell in m_allCells)
			{
				if (cell.cellIndex > m_maxCellIndex)
				{
					m_maxCellIndex = cell.cellIndex;
				}
			}

			// Hidden cells are collected first and removed in a second pass, because removing from
			// an ArrayList while enumerating it throws InvalidOperationException.
			ArrayList invisibleCells = new ArrayList();
			// find hidden columns
			foreach (SDBTableCellData cell in m_allCells)
			{
				if (!cell.visible)
				{
					invisibleCells.Add(cell);
				}
			}
			// remove from all cells array
			foreach (SDBTableCellData cell in invisibleCells)
			{
				m_allCells.Remove(cell);
			}			
		}
		/// <summary>
		/// Returns the value from the last build, or 0 before any build.
		/// </summary>
		public int GetMaxCellIndex()
		{
			return m_maxCellIndex;
		}
	}
}
