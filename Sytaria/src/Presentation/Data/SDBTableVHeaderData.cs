/*
 * Builds and maintains the vertical table header from the request's column items, as a tree of
 * blocks and cells. Build walks each column request item into a top block, level-1 cells from the
 * item's template, and, for child request items, level-2 blocks holding level-3 cells. Leaf cells
 * go into m_allCells, numbered in order by a cellIndex counter shared by ref across all levels.
 * The comparers sort leaf cells by their cube value on the current page, or back to reference
 * order. The justification values are serialized, copied, and saved and restored in transactions;
 * UpdateElementaryTables later hangs test-label cells under the leaf cells for each page.
 */
using System;
using System.Collections;
using System.Xml;

using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Study;
using Sytaria.Presentation.TableCells;
using Sytaria.Utils;
using Sytaria.Presentation;

namespace Sytaria.Presentation.Data
{
	public class SDBTableVHeaderData : SDBTableHeaderData
	{
		/// <summary>
		/// Subtracts x's value from y's, so larger cube values sort first; for example x=3, y=7
		/// gives Sign(4)=1 and x goes after y. Math.Sign keeps the result in -1..1 whatever the
		/// size of the difference.
		/// </summary>
		protected class DescendingComparer : SDBTableHeaderData.CellsComparer
		{
			public override int _Compare(object x, object y)
			{
				SDBTableCellData _x = (SDBTableCellData)x;
				SDBTableCellData _y = (SDBTableCellData)y;
				return Math.Sign(m_cube[m_pageIndex, _y.cellIndex, 0, 0] - m_cube[m_pageIndex, _x.cellIndex, 0, 0]);
			}
		}

		/// <summary>
		/// Mirror of the descending comparer: x=3, y=7 gives Sign(-4)=-1, so smaller values sort
		/// first. Only the [page, cell, 0, 0] slice of the cube is read.
		/// </summary>
		protected class AscendingComparer : SDBTableHeaderData.CellsComparer
		{
			public override int _Compare(object x, object y)
			{
				SDBTableCellData _x = (SDBTableCellData)x;
				SDBTableCellData _y = (SDBTableCellData)y;
				return Math.Sign(m_cube[m_pageIndex, _x.cellIndex, 0, 0] - m_cube[m_pageIndex, _y.cellIndex, 0, 0]);
			}
		}

		/// <summary>
		/// Ignores the cube and orders cells by refIndex, putting them back in reference order.
		/// </summary>
		protected class NoSortComparer : SDBTableHeaderData.CellsComparer
		{
			public override int _Compare(object x, object y)
			{
				SDBTableCellData _x = (SDBTableCellData)x;
				SDBTableCellData _y = (SDBTableCellData)y;
				return _x.refIndex - _y.refIndex;
			}
		}


		/// <summary>
		/// Cast to System.Drawing.StringAlignment and written as the Alignment of the Excel string
		/// format.
		/// </summary>
		private int m_VJustify = 0;
		public int VJustify
		{
			get { return m_VJustify; }
			set { m_VJustify = value; }
		}

		/// <summary>
		/// Cast to StringAlignment and written as the LineAlignment of the Excel string format.
		/// </summary>
		private int m_HJustify = 0;
		public int HJustify
		{
			get { return m_HJustify; }
			set { m_HJustify = value; }
		}

		/// <summary>
		/// Sums the base's per-row heights into m_tHeight and installs the three comparers in the
		/// base's ascending, descending and no-sort slots.
		/// </summary>
		public SDBTableVHeaderData(SDBTableSettingsData table) : base(table)
		{
			m_tHeight = 0;
			foreach (int h in m_height)
			{
				m_tHeight += h;
			}
			m_tag = "tableverticalheaderstyle";
			m_ascending = new AscendingComparer();
			m_descending = new DescendingComparer();
			m_nosort = new NoSortComparer();
		}

		// Serialization 
		public override bool SpecificToXML(XmlWriter xmlWriter)
		{
			// write the attributes.
			xmlWriter.WriteAttributeString("VJustify", m_VJustify.ToString());
			// Both values are written as decimal integers under the attribute names that
			// SpecificLoad reads back.
			xmlWriter.WriteAttributeString("HJustify", m_HJustify.ToString());

			return true;
		}

		// 
		// Specific initialization from another object
		// 
		public override void InitFrom(SDBTableHeaderData header)
		{
			// The cast throws InvalidCastException if the source is not a vertical header. The
			// justification values are copied before the base copies its shared state.
			m_VJustify = ((SDBTableVHeaderData)(header)).VJustify;
			m_HJustify = ((SDBTableVHeaderData)(header)).HJustify;
			base.InitFrom(header);
		}

		public override void SpecificLoad(XmlNode xmlData)
		{
			// Reads the same attribute names that SpecificToXML writes.
			m_VJustify = SDBXmlReader.GetInt(xmlData, "VJustify");
			m_HJustify = SDBXmlReader.GetInt(xmlData, "HJustify");
		}


		/// <summary>
		/// Snapshots used by Rollback to restore the justification values.
		/// </summary>
		private int m_copyVJustify = 0;

		private int m_copyHJustify = 0;

		public override void StartTransaction()
		{
			// Takes the snapshot only when no transaction is open, so a nested StartTransaction
			// keeps the values from before the outer one. The flag is tested before the base call
			// runs.
			if (m_inTransaction == false)
			{
				m_copyVJustify = m_VJustify;
				m_copyHJustify = m_HJustify;
			}
			base.StartTransaction();
		}

		/// <summary>
		/// Nothing of this class's state needs committing; the snapshots are simply left as they
		/// are.
		/// </summary>
		public override void Commit()
		{
			base.Commit();
		}

		public override void Rollback()
		{
			// Restores only while a transaction is open, and before the base rolls back its own
			// state.
			if (m_inTransaction == true)
			{
				m_VJustify = m_copyVJustify;
				m_HJustify = m_copyHJustify;
			}
			base.Rollback();
		}

		/// <summary>
		/// Does nothing without table settings. Otherwise it refreshes m_request, rebuilds
		/// m_blocks, then calls Reindex once all cells exist.
		/// </summary>
		public override void Build()
		{
			if (m_tableSettingsData != null)
			{
				m_request = m_tableSettingsData.request;
				BuildVHeaderData(m_blocks);
				Reindex();
			}
		}

		/// <summary>
		/// Fills a level-2 block with level-3 cells. Every cell here is a leaf: each takes the next
		/// cellIndex and is added to m_allCells. Cells are weighted when the parent level-1 model
		/// item has option W. Without a vertical template the block stays empty.
		/// </summary>
		void BuildVHeaderData2(SDBTableBlockData vBlock2, SDBRequestItem ri2, SDBVariable v2, ref int cellIndex, SDBModelItem mi1)
		{
			if (ri2.vTemplate == null)
			{
				return;
			}

			// Add subcells
			bool weighted = mi1.option == EModelItemOption.W;

			foreach (SDBModelItem mi in ri2.vTemplate.Items)
			{
				SDBTableModelItemCellData cell;
				switch (mi.option)
				{
					// The study labels are loaded once and cached in vLabels. Labels with edition
					// set are skipped, and each remaining label becomes one cell carrying its
					// filter state.
					case EModelItemOption.D:
						if (v2.vLabels == null)
						{
							v2.vLabels = v2.study.GetLabels(v2.labels);
						}
						if (v2.vLabels != null)
						{
							foreach (Sytaria.Study.SDBLabel l in v2.vLabels)
							{
								if (!l.edition)
								{
									SDBTableLabelCellData lblCell = new SDBTableLabelCellData(vBlock2, 3, l, true, ri2.IsFiltred(l), ri2.expression, cellIndex, mi1, mi);
									lblCell.Weighted = weighted;
									vBlock2.children.Add(lblCell);
									m_allCells.Add(lblCell);
									cellIndex++;
								}
							}
						}
						break;
					// One cell per occurrence, from 0 to dimension-1.
					case EModelItemOption.LO:
						for (int i = 0; i < v2.dimension; i++)
						{
							SDBTableVariableOccurenceCellData lblCell = new SDBTableVariableOccurenceCellData(vBlock2, 3, v2.GetOccurence(i), true, cellIndex, mi1, mi);
							lblCell.Weighted = weighted;
							vBlock2.children.Add(lblCell);
							m_allCells.Add(lblCell);
							cellIndex++;
						}
						break;
					// Any other option gives a single model-item cell.
					default:
						cell = new SDBTableModelItemCellData(vBlock2, 3, true, ri2.expression, cellIndex, mi1, mi);
						cell.Weighted = weighted;
						vBlock2.children.Add(cell);
						m_allCells.Add(cell);
						cellIndex++;
						break;
				}
			}
		}

		/// <summary>
		/// Fills a top block with level-1 cells. These cells are leaves only when the request item
		/// has no children. Only leaf cells take a cellIndex and enter m_allCells; otherwise the
		/// indices go to their level-3 descendants. Weighting is always false at this level.
		/// </summary>
		void BuildVHeaderData1(SDBTableBlockData vBlock1, SDBRequestItem ri1, SDBVariable v1, ref int cellIndex)
		{
			bool leaf = ri1.children.Count == 0;

			if (ri1.vTemplate == null)
			{
				return;
			}

			// Add subcells
			bool weighted = false;

			foreach (SDBModelItem mi in ri1.vTemplate.Items)
			{
				SDBTableModelItemCellData cell;
				switch (mi.option)
				{
					case EModelItemOption.D:
						if (v1.vLabels == null)
						{
							v1.vLabels = v1.study.GetLabels(v1.labels);
						}
						if (v1.vLabels != null)
						{
							foreach (Sytaria.Study.SDBLabel l in v1.vLabels)
							{
								if (!l.edition)
								{
									SDBTableLabelCellData lblCell = new SDBTableLabelCellData(vBlock1, 1, l, leaf, ri1.IsFiltred(l), ri1.expression, cellIndex, mi);
									lblCell.Weighted = weighted;
									vBlock1.children.Add(lblCell);
									if (leaf == true)
									{
										m_allCells.Add(lblCell);
										cellIndex++;
									}
								}
							}
						}
						break;
					case EModelItemOption.LO:
						for (int i = 0; i < v1.dimension; i++)
						{
							SDBTableVariableOccurenceCellData lblCell = new SDBTableVariableOccurenceCellData(vBlock1, 1, v1.GetOccurence(i), leaf, cellIndex, mi);
							lblCell.Weighted = weighted;
							vBlock1.children.Add(lblCell);
							if (leaf == true)
							{
								m_allCells.Add(lblCell);
								cellIndex++;
							}
						}
						break;
					default:
						cell = new SDBTableModelItemCellData(vBlock1, 1, mi, leaf, ri1.expression, cellIndex);
						cell.Weighted = weighted;
						vBlock1.children.Add(cell);
						if (leaf == true)
						{
							m_allCells.Add(cell);
							cellIndex++;
						}
						break;
				}
			}

			SDBTableBlockData newBlock = null;
			// Any request item with children makes the header four levels deep.
			if (ri1.children.Count > 0)
			{
				m_depth = 4;
			}

			// Each child request item is repeated under every level-1 cell. For example, 3 cells
			// and one child expanded over 2 occurrences give 6 level-2 blocks, numbered
			// depth-first.
			foreach (SDBTableCellData cell in vBlock1.children)
			{
				foreach (SDBRequestItem ri in ri1.children)
				{
					// Add a block for this rowValue
					if (!ri.dynamic && ri.expand && ri.vVariable.dimension > 1)
					{
						for (int i = 0; i < ri.vVariable.dimension; i++)
						{
							SDBVariable v_i = ri.vVariable.GetOccurence(i);
							newBlock = new SDBTableVBlockData(cell, 2, v_i, false, 0);
							cell.children.Add(newBlock);
							newBlock.riIndex = ri.riIndex;
							if (ri.pageBreak == true)
							{
								newBlock.pageBreak = true;
								newBlock.occurence = i;
							}
							BuildVHeaderData2(newBlock, ri, v_i, ref cellIndex, cell.MI);
						}
					}
					else
					{
						// A dynamic item gets a static block titled by its expression. Its cells
						// are still built from ri.vVariable.
						if (ri.dynamic)
						{
							newBlock = new SDBTableStaticBlockData(cell, 2, ri.expression.title, false, 0);
						}
						else
						{
							newBlock = new SDBTableVBlockData(cell, 2, ri.vVariable, false, 0);
						}
						cell.children.Add(newBlock);
						newBlock.riIndex = ri.riIndex;
						if (ri.pageBreak == true)
						{
							newBlock.pageBreak = true;
							newBlock.occurence = -1;
						}
						BuildVHeaderData2(newBlock, ri, ri.vVariable, ref cellIndex, cell.MI);
					}
				}
			}
		}


		// Create blocks cells two dimensions array
		// Array[depth][index]
		void BuildVHeaderData(ArrayList tableBlocks)
		{
			// Clears the previous tree and leaf list so Build can be called again. cellIndex
			// starts at 0, so leaf cells are numbered 0..N-1.
			tableBlocks.Clear();
			SDBTableBlockData newBlock = null;
			SDBVariable v = null;
			int cellIndex = 0;

			m_allCells.Clear();

			// Trois niveaux de blocks 
			// Table -> Dimension(X) -> Cells(=Y==VariableY)
			m_depth = 2;

			// Pour chaque bloc X
			foreach (SDBRequestItem ri in m_request.columnRequestItems)
			{
				// Add a block for this rowValue
				if (!ri.dynamic && ri.expand && ri.vVariable.dimension > 1)
				{
					for (int i = 0; i < ri.vVariable.dimension; i++)
					{
						v = ri.vVariable.GetOccurence(i);
						newBlock = new SDBTableVBlockData(null, 0, v, false, 0);
						tableBlocks.Add(newBlock);
						newBlock.riIndex = ri.riIndex;
						if (ri.pageBreak == true)
						{
							newBlock.pageBreak = true;
							newBlock.occurence = i;
						}
						BuildVHeaderData1(newBlock, ri, v, ref cellIndex);
					}
				}
				else
				{
					if (ri.dynamic)
					{
						newBlock = new SDBTableStaticBlockData(null, 0, ri.expression.title, false, 0);
					}
					else
					{
						newBlock = new SDBTableVBlockData(null, 0, ri.vVariable, false, 0);
					}
					tableBlocks.Add(newBlock);
					newBlock.riIndex = ri.riIndex;
					if (ri.pageBreak == true)
					{
						newBlock.pageBreak = true;
						newBlock.occurence = -1;
					}
					BuildVHeaderData1(newBlock, ri, ri.vVariable, ref cellIndex);
				}
			}

			// When no leaf cell was produced, for example with no column items or no templates, an
			// empty block with one empty leaf is added. This keeps m_allCells non-empty
			// afterwards.
			if (m_allCells.Count == 0)
			{
				SDBTableCellEmptyData cell = new SDBTableCellEmptyData(null, 0, false);
				SDBTableCellEmptyData child = new SDBTableCellEmptyData(cell, 1, true);
				cell.children.Add(child);
				tableBlocks.Add(cell);
				m_allCells.Add(child);
			}

			// With only two levels, rows 2 up to m_nbRows-1 are hidden.
			if (m_depth == 2)
			{
				for (int i = 2; i < m_nbRows; i++)
				{
					m_visible[i] = false;
				}
			}
		}


		// Serialization XML des paramètres du header
		public override void SpecificToXMLForExcel(XmlWriter writer)
		{
			Sytaria.SDBGraphics.SDBStringFormatData vsf = new Sytaria.SDBGraphics.SDBStringFormatData();
			vsf.Alignment = (System.Drawing.StringAlignment)m_VJustify;
			vsf.LineAlignment = (System.Drawing.StringAlignment)m_HJustify;
			vsf.ToXMLForExcel(writer);
		}

		public override ArrayList GetRequestItems()
		{
			// Refreshes m_request from the settings before returning its column items.
			m_request = m_tableSettingsData.request;
			return m_request.columnRequestItems;
		}

		// Ajout des cellules de calcul propres aux tests effectues sur le tri croise elementaire
		// pageIndex est l'index de page en cours de composition
		// il determine les cellules vides dans le cas ou le tri croise elementaire est empty-free
		public void _UpdateElementaryTables(int pageIndex)
		{
			// Variant of UpdateElementaryTables with the same clear, depth and grouping logic. It
			// also labels A cells, allows columns 0..24 per group, and attaches no labels to the
			// percentage or mean cells it tracks.
			bool existChildren = false;
			// On efface les cellules de calcul ajoutées pour la mise en page
			foreach (SDBTableCellData lbl in m_allCells)
			{
				if (lbl.children.Count > 0)
				{
					existChildren = true;
					lbl.children.Clear();
				}
			}

			// On enlève les labels de test et on s'arrête là s'il n'y a pas de test
			if ((m_tableSettingsData.ND.test != SDBElementaryTestFactory.PROP) && (m_tableSettingsData.MD.test != SDBElementaryTestFactory.MM))
			{
				if (existChildren == true)
				{
					m_depth--;
					m_visible[m_depth] = false;
				}
				return;
			}

			// Sinon, on ajoute les labels de test dans les cellules concernées
			if (existChildren == false && m_depth < 5)
			{
				m_depth++;
				m_visible[m_depth - 1] = true;
			}

			int iTblCol = 0;
			int iTblIndex = 0;

			SDBTableCellData prevCell = null;

			bool vAccu = (m_tableSettingsData.ND.test == SDBElementaryTestFactory.PROP
							&& m_tableSettingsData.ND.compareToTotal)
							|| (m_tableSettingsData.MD.test == SDBElementaryTestFactory.MM
							&& m_tableSettingsData.MD.compareToTotal);

			// Parcours des cellules par ordre vertical
			SDBTableCellData wPcentCell = null;
			SDBTableCellData PcentCell = null;
			SDBTableCellData wMoyCell = null;
			SDBTableCellData MoyCell = null;
			foreach (SDBTableCellData cell in m_allCells)
			{
				if (!cell.dynamic)
				{
					if (prevCell != null && prevCell.parent != cell.parent)
					{
						wPcentCell = null;
						PcentCell = null;
						wMoyCell = null;
						MoyCell = null;
						iTblCol = 0;
						iTblIndex++;
					}

					if (cell.LMI != null)
					{
						if (cell.LMI.option == EModelItemOption.D || cell.LMI.option == EModelItemOption.LO || cell.LMI.option == EModelItemOption.N || cell.LMI.option == EModelItemOption.A)
						{
							if (cell.visible == true)
							{
								if (m_displayEmpty == true || cell.empty[pageIndex] == false)
								{
									if (iTblCol < 25)
									{
										cell.children.Add(new SDBTableTestLabelCellData(cell, iTblIndex, iTblCol++));
										prevCell = cell;
										continue;
									}
								}
							}
						}
						if (cell.LMI.option == EModelItemOption.T)
						{
							if (cell.LMI.weight == false && PcentCell == null)
							{
								PcentCell = cell;
							}
							else if (cell.LMI.weight == true && wPcentCell == null)
							{
								wPcentCell = cell;
							}
						}
						else if (cell.LMI.option == EModelItemOption.A)
						{
							if (cell.LMI.weight == false && MoyCell == null)
							{
								MoyCell = cell;
							}
							else if (cell.LMI.weight == true && wMoyCell == null)
							{
								wMoyCell = cell;
							}
						}
						prevCell = cell;
					}
				}
			}
		}


		// Ajout des cellules de calcul propres aux tests effectues sur le tri croise elementaire
		// pageIndex est l'index de page en cours de composition
		// il determine les cellules vides dans le cas ou le tri croise elementaire est empty-free
		public void UpdateElementaryTables(int pageIndex)
		{
			// Set when a previous call left test labels. The depth row is then added or removed
			// only once across repeated calls.
			bool existChildren = false;
			// On efface les cellules de calcul ajoutées pour la mise en page
			foreach (SDBTableCellData lbl in m_allCells)
			{
				if (lbl.children.Count > 0)
				{
					existChildren = true;
					lbl.children.Clear();
				}
			}

			// On enlève les labels de test et on s'arrête là s'il n'y a pas de test
			if ((m_tableSettingsData.ND.test != SDBElementaryTestFactory.PROP) && (m_tableSettingsData.MD.test != SDBElementaryTestFactory.MM))
			{
				// With no PROP or MM test, the row added earlier is removed and hidden. For
				// example, depth 5 goes back to 4 and m_visible[4] becomes false.
				if (existChildren == true)
				{
					m_depth--;
					m_visible[m_depth] = false;
				}
				return;
			}

			// Sinon, on ajoute les labels de test dans les cellules concernées
			if (existChildren == false && m_depth < 5)
			{
				m_depth++;
				m_visible[m_depth - 1] = true;
			}

			// iTblCol is the label column within a group, and iTblIndex numbers the groups of
			// cells that share a parent.
			int iTblCol = 0;
			int iTblIndex = 0;

			SDBTableCellData prevCell = null;

			// Total-comparison labels go on percentage cells only when a configured test has
			// compareToTotal set.
			bool vAccu = (m_tableSettingsData.ND.test == SDBElementaryTestFactory.PROP
							&& m_tableSettingsData.ND.compareToTotal)
							|| (m_tableSettingsData.MD.test == SDBElementaryTestFactory.MM
							&& m_tableSettingsData.MD.compareToTotal);

			// Parcours des cellules par ordre vertical
			SDBTableCellData wPcentCell = null;
			SDBTableCellData PcentCell = null;
			SDBTableCellData wMoyCell = null;
			SDBTableCellData MoyCell = null;
			foreach (SDBTableCellData cell in m_allCells)
			{
				if (!cell.dynamic)
				{
					// A parent change closes the group. Column 25 goes to the first percentage
					// cells, only when vAccu is set, and column 24 goes to the first mean cells;
					// then the trackers reset. prevCell is updated only for cells with an LMI.
					if (prevCell != null && prevCell.parent != cell.parent)
					{
						if (wPcentCell != null & vAccu == true)
						{
							wPcentCell.children.Add(new SDBTableTestLabelCellData(wPcentCell, iTblIndex, 25));
						}
						if (PcentCell != null & vAccu == true)
						{
							PcentCell.children.Add(new SDBTableTestLabelCellData(PcentCell, iTblIndex, 25));
						}
						if (wMoyCell != null)
						{
							wMoyCell.children.Add(new SDBTableTestLabelCellData(wMoyCell, iTblIndex, 24));
						}
						if (MoyCell != null)
						{
							MoyCell.children.Add(new SDBTableTestLabelCellData(MoyCell, iTblIndex, 24));
						}

						wPcentCell = null;
						PcentCell = null;
						wMoyCell = null;
						MoyCell = null;
						iTblCol = 0;
						iTblIndex++;
					}

					if (cell.LMI != null)
					{
						// Visible D, LO and N cells that are non-empty on this page, or all of
						// them when m_displayEmpty is set, take columns 0..23. A 25th such cell
						// falls through untagged.
						if (cell.LMI.option == EModelItemOption.D || cell.LMI.option == EModelItemOption.LO || cell.LMI.option == EModelItemOption.N)
						{
							if (cell.visible == true)
							{
								if (m_displayEmpty == true || cell.empty[pageIndex] == false)
								{
									if (iTblCol < 24)
									{
										cell.children.Add(new SDBTableTestLabelCellData(cell, iTblIndex, iTblCol++));
										prevCell = cell;
										continue;
									}
								}
							}
						}
						// Remembers the first unweighted and the first weighted T and A cells of
						// the group. Later ones are ignored.
						if (cell.LMI.option == EModelItemOption.T)
						{
							if (cell.LMI.weight == false && PcentCell == null)
							{
								PcentCell = cell;
							}
							else if (cell.LMI.weight == true && wPcentCell == null)
							{
								wPcentCell = cell;
							}
						}
						else if (cell.LMI.option == EModelItemOption.A)
						{
							if (cell.LMI.weight == false && MoyCell == null)
							{
								MoyCell = cell;
							}
							else if (cell.LMI.weight == true && wMoyCell == null)
							{
								wMoyCell = cell;
							}
						}
						prevCell = cell;
					}
				}
			}

			// Closes the last group, which the loop never reaches a parent change for.
			if (wPcentCell != null & vAccu == true)
			{
				wPcentCell.children.Add(new SDBTableTestLabelCellData(wPcentCell, iTblIndex, 25));
			}
			if (PcentCell != null & vAccu == true)
			{
				PcentCell.children.Add(new SDBTableTestLabelCellData(PcentCell, iTblIndex, 25));
			}
			if (wMoyCell != null)
			{
				wMoyCell.children.Add(new SDBTableTestLabelCellData(wMoyCell, iTblIndex, 24));
			}
			if (MoyCell != null)
			{
				MoyCell.children.Add(new SDBTableTestLabelCellData(MoyCell, iTblIndex, 24));
			}
		}
	}
}
