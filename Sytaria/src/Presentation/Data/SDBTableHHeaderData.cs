/*
 * Builds the horizontal (line) header of a table as a tree of blocks and cells from the request's
 * line items, and keeps an indent setting that is written to XML and undone on rollback. Build
 * takes the request from the table settings. BuildHHeaderData then walks each line item, and
 * BuildHHeaderData1 adds the first-level cells plus, for items with children, second-level blocks
 * under every first-level cell, which BuildHHeaderData2 fills with leaf cells. A single cellIndex
 * counter is passed by reference through all three, and every block and cell is also added to
 * m_allCells. The nested comparers order cells by cube values at those indexes or by refIndex.
 */
using System;
using System.Windows.Forms;
using Sytaria.Models;
using Sytaria.Study;
using Sytaria.Requests;
using System.Data.SqlClient;
using System.Collections;
using Sytaria.SDBGraphics;
using System.Xml;
using Sytaria.Utils;
using Sytaria.Presentation.TableCells;
using SyneTia.Formatters;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBTableHHeaderData.
	/// </summary>
	public class SDBTableHHeaderData : SDBTableHeaderData
	{
		/// <summary>
		/// Copy of m_indent taken when a transaction opens, written back by Rollback.
		/// </summary>
		private int m_copyIndent; // para rollback
		public int indent { get { return m_indent; } set { m_indent = value; } }
		private int m_indent = 1;

		/// <summary>
		/// Both widths start at 100, and the tag names the XML element for this header's style. The
		/// three comparers fill the inherited ascending, descending and unsorted comparer fields.
		/// </summary>
		public SDBTableHHeaderData(SDBTableSettingsData tableSettingsData) : base(tableSettingsData)
		{
			m_uWidth = m_tWidth = 100;
			m_tag = "tablehorizontalheaderstyle";
			m_ascending = new AscendingComparer();
			m_descending = new DescendingComparer();
			m_nosort = new NoSortComparer();
		}
		/// <summary>
		/// Indent is written as an attribute, so this must run while the caller's element is still
		/// open and before any child content, because XmlWriter rejects attributes after content.
		/// </summary>
		public override bool SpecificToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteAttributeString("indent", m_indent.ToString());
			return true;
		}
		public override void SpecificLoad(XmlNode xmlData)
		{
			m_indent = SDBXmlReader.GetInt(xmlData, "indent");
		}

		/// <summary>
		/// The cast throws InvalidCastException if the source header is not an SDBTableHHeaderData,
		/// and indent is copied before the base fields.
		/// </summary>
		public override void InitFrom(SDBTableHeaderData header)
		{
			m_indent = ((SDBTableHHeaderData)header).indent;
			base.InitFrom(header);
		}

		/// <summary>
		/// The copy is taken only when no transaction is open, so a nested StartTransaction does
		/// not overwrite the value Rollback must restore.
		/// </summary>
		public override void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyIndent = m_indent;
			}
			base.StartTransaction();
		}
		public override void Commit()
		{
			base.Commit();
		}
		public override void Rollback()
		{
			// Restoring only inside a transaction keeps a stale copy from an earlier transaction
			// from being applied.
			if (m_inTransaction)
			{
				m_indent = m_copyIndent;
			}
			base.Rollback();
		}
		public override void Build()
		{
			// Without settings or a request nothing is rebuilt, and earlier blocks and m_allCells
			// stay as they were. Reindex runs only after the whole tree is complete.
			if (m_tableSettingsData != null)
			{
				m_request = m_tableSettingsData.request;
				if (m_request != null)
				{
					BuildHHeaderData(m_blocks);
					Reindex();
				}	
			}
		}

		public override ArrayList GetRequestItems()
		{
			m_request = m_tableSettingsData.request;
			return m_request.lineRequestItems;//rows
		}

		/// <summary>
		/// Fills a second-level block with leaf cells at level 3, one group per template item of
		/// the child request item. D items expand to each label whose edition flag is false, LO
		/// items to each occurrence of v2, and other items give one cell. Each leaf takes the next
		/// cellIndex and is weighted when the parent first-level item mi1 has option W.
		/// </summary>
		private void BuildHHeaderData2(SDBTableBlockData hBlock2, SDBRequestItem ri2, SDBVariable v2, ref int cellIndex, SDBModelItem mi1)
		{
			if (ri2.vTemplate == null) return;
			bool weightedCell = mi1.option == EModelItemOption.W;
			foreach (SDBModelItem mi2 in ri2.vTemplate.Items)
			{
				SDBTableModelItemCellData cellData = null;
				switch (mi2.option)
				{
					case EModelItemOption.D:
						// Labels are fetched from the study once and cached on the variable for
						// later builds.
						if (v2.vLabels == null) v2.vLabels = v2.study.GetLabels(v2.labels);
						if (v2.vLabels != null)
						{
							foreach (SDBLabel label2 in v2.vLabels)
							{
								if (label2.edition == false)
								{
									hBlock2.children.Add(cellData = new SDBTableLabelCellData(hBlock2, 3, label2, true, ri2.IsFiltred(label2), ri2.expression, cellIndex++, mi1, mi2));
									cellData.Weighted = weightedCell;
									m_allCells.Add(cellData);
								}
							}
						}
						break;
					case EModelItemOption.LO:
						for (int ivar2 = 0; ivar2 < v2.dimension; ivar2++)
						{
							hBlock2.children.Add(cellData = new SDBTableVariableOccurenceCellData(hBlock2, 3, v2.GetOccurence(ivar2), true, cellIndex++, mi1, mi2));
							cellData.Weighted = weightedCell;
							m_allCells.Add(cellData);
						}
						break;
					default:
						hBlock2.children.Add(cellData = new SDBTableModelItemCellData(hBlock2, 3, true, ri2.expression, cellIndex++, mi1, mi2));
						cellData.Weighted = weightedCell;
						m_allCells.Add(cellData);
						break;
				}
			}

		}

		private void BuildHHeaderData1(SDBTableBlockData hBlock1, SDBRequestItem ri1, SDBVariable v1, ref int cellIndex)
		{
			// With no children, the first-level cells are the leaves, and only then does each one
			// advance cellIndex. With children, every first-level cell gets the current value
			// without advancing it, and the counter moves on in the leaves built below.
			bool firstHGroup = ri1.children.Count == 0;
			if (ri1.vTemplate == null) return;
			// First-level cells are never weighted; weighting applies only to leaves under a W
			// item.
			bool weightedCell = false;
			SDBTableBlockData child2 = null;
			foreach (SDBModelItem mi1 in ri1.vTemplate.Items)
			{
				SDBTableModelItemCellData cellData = null;
				switch (mi1.option)
				{
					case EModelItemOption.D:
						if (v1.vLabels == null) v1.vLabels = v1.study.GetLabels(v1.labels);
						if (v1.vLabels != null)
							foreach (SDBLabel label1 in v1.vLabels)
							{
								if (label1.edition == false)
								{
									hBlock1.children.Add(cellData = new SDBTableLabelCellData(hBlock1, 1, label1, firstHGroup, ri1.IsFiltred(label1), ri1.expression, cellIndex, mi1));
									cellData.Weighted = weightedCell;
									if (firstHGroup) cellIndex++;
									m_allCells.Add(cellData);
								}
							}
						break;
					case EModelItemOption.LO:
						for (int ivar1 = 0; ivar1 < v1.dimension; ivar1++)
						{
							hBlock1.children.Add(cellData = new SDBTableVariableOccurenceCellData(hBlock1, 1, v1.GetOccurence(ivar1), firstHGroup, cellIndex, mi1));
							cellData.Weighted = weightedCell;
							if (firstHGroup) cellIndex++;
							m_allCells.Add(cellData);
						}
						break;
					default:
						hBlock1.children.Add(cellData = new SDBTableModelItemCellData(hBlock1, 1, mi1, firstHGroup, ri1.expression, cellIndex));
						cellData.Weighted = weightedCell;
						if (firstHGroup) cellIndex++;
						m_allCells.Add(cellData);
						break;
				}
			}
			if (ri1.children.Count > 0)
			{
				// Depth becomes 4 once any line item has children, and later items in the same
				// build do not lower it again.
				m_depth = 2 + 2;
			}
			// Every first-level cell receives its own copy of each child block, so leaves
			// multiply: 3 first-level cells, each with one child item showing 2 labels, give 6
			// leaves with indexes 0 to 5.
			foreach (SDBTableCellData child1 in hBlock1.children)
			{
				// defined vertical groups
				foreach (SDBRequestItem ri2 in ri1.children)
				{
					// A non-dynamic expanded array with dimension above 1 gets one block per
					// occurrence, and a page break then records that occurrence number. A single
					// block records -1 instead.
					if (!ri2.dynamic && ri2.expand && ri2.vVariable.dimension > 1)
					{
						//array
						for (int ivar2 = 0; ivar2 < ri2.vVariable.dimension; ivar2++)
						{
							SDBVariable v2 = ri2.vVariable.GetOccurence(ivar2);
							child2 = new SDBTableHBlockData(child1, 2, v2, false, 0);
							child2.riIndex = ri2.riIndex;
							if (ri2.pageBreak)
							{
								child2.pageBreak = true;
								child2.occurence = ivar2;
							}
							child1.children.Add(child2);
							m_allCells.Add(child2);

							BuildHHeaderData2(child2, ri2, v2, ref cellIndex, child1.MI);
						}
					}
					else
					{
						// A dynamic item gets a static block that carries the expression title in
						// place of a variable block.
						if (ri2.dynamic)
						{
							child2 = new SDBTableStaticBlockData(child1, 2, ri2.expression.title, false, 0);
						}
						else
						{
							child2 = new SDBTableHBlockData(child1, 2, ri2.vVariable, false, 0);
						}
						child2.riIndex = ri2.riIndex;
						if (ri2.pageBreak)
						{
							child2.pageBreak = true;
							child2.occurence = -1;
						}
						child1.children.Add(child2);
						m_allCells.Add(child2);

						BuildHHeaderData2(child2, ri2, ri2.vVariable, ref cellIndex, child1.MI);
					}
				}
			}
		}

		private void BuildHHeaderData(ArrayList tableBlocks)
		{
			// The block list and m_allCells are cleared, and cellIndex restarts at 0, so each
			// build starts from scratch.
			tableBlocks.Clear();
			SDBTableBlockData tableBlock;

			int cellIndex = 0;
			
			m_allCells.Clear();

			//depth
			m_depth = 0 + 2;//ex depth
			foreach (SDBRequestItem ri1 in m_request.lineRequestItems)
			{
				if (!ri1.dynamic && ri1.expand && ri1.vVariable.dimension > 1)
				{
					for (int ivar1 = 0; ivar1 < ri1.vVariable.dimension; ivar1++)
					{
						SDBVariable v1 = ri1.vVariable.GetOccurence(ivar1);
						tableBlock = new SDBTableHBlockData(null, 0, v1, false, 0);
						tableBlock.riIndex = ri1.riIndex;
						if (ri1.pageBreak)
						{
							tableBlock.pageBreak = true;
							tableBlock.occurence = ivar1;
						}
						tableBlocks.Add(tableBlock);
						m_allCells.Add(tableBlock);

						BuildHHeaderData1(tableBlock, ri1, v1, ref cellIndex);
					}
				}
				else
				{
					if (ri1.dynamic)
					{
						tableBlock = new SDBTableStaticBlockData(null, 0, ri1.expression.title, false, 0);
					}
					else
					{
						tableBlock = new SDBTableHBlockData(null, 0, ri1.vVariable, false, 0);
					}
					tableBlock.riIndex = ri1.riIndex;
					if (ri1.pageBreak)
					{
						tableBlock.pageBreak = true;
						tableBlock.occurence = -1;
					}
					tableBlocks.Add(tableBlock);
					m_allCells.Add(tableBlock);

					BuildHHeaderData1(tableBlock, ri1, ri1.vVariable, ref cellIndex);
				}
			}
			// When nothing was built, a level-0 empty header holding one level-1 empty cell keeps
			// one column in the table. Only the child cell goes into m_allCells.
			if (m_allCells.Count == 0)
			{
				//create empty column
				SDBTableCellEmptyData cellEmptyHeader = new SDBTableCellEmptyData(null, 0, false);
				SDBTableCellEmptyData cellEmptyData = new SDBTableCellEmptyData(cellEmptyHeader, 1, true);
				cellEmptyHeader.children.Add(cellEmptyData);
				tableBlocks.Add(cellEmptyHeader);
				m_allCells.Add(cellEmptyData);
			}
		}

		public override void SpecificToXMLForExcel(XmlWriter writer)
		{
			// Excel export gets a string format aligned Near on both axes.
			SDBStringFormatData format = new SDBStringFormatData();

			format.Alignment = System.Drawing.StringAlignment.Near;
			format.LineAlignment = System.Drawing.StringAlignment.Near;

			format.ToXMLForExcel(writer);
		}

		protected class AscendingComparer : CellsComparer
		{

			public override int _Compare(object x, object y)
			{
				SDBTableCellData cell1 = (SDBTableCellData)x;
				SDBTableCellData cell2 = (SDBTableCellData)y;

				// Orders cells by the cube value at their cellIndex on the current page, smaller
				// first. Math.Sign reduces the difference to -1, 0 or 1, so for example 2 against
				// 7 gives -1.
				return Math.Sign(m_cube[m_pageIndex, 0, cell1.cellIndex, 0] - m_cube[m_pageIndex, 0, cell2.cellIndex, 0]);
			}
		}
		protected class DescendingComparer : CellsComparer
		{
			public override int _Compare(object x, object y)
			{
				SDBTableCellData cell1 = (SDBTableCellData)x;
				SDBTableCellData cell2 = (SDBTableCellData)y;

				// The operands are swapped, so larger values come first.
				return Math.Sign(m_cube[m_pageIndex, 0, cell2.cellIndex, 0] - m_cube[m_pageIndex, 0, cell1.cellIndex, 0]);
			}
		}
		protected class NoSortComparer : CellsComparer
		{
			public override int _Compare(object x, object y)
			{
				SDBTableCellData cell1 = (SDBTableCellData)x;
				SDBTableCellData cell2 = (SDBTableCellData)y;

				// The refIndex difference keeps cells in their reference order.
				return cell1.refIndex - cell2.refIndex;// maintain original order
			}
		}
	}
}
