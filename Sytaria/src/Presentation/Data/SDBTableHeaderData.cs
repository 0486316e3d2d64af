/*
 * Holds the layout and style of a table header: heights and visibility of its rows, back colors,
 * two fonts, border lines, the empty-display flag and the sort mode. It saves and loads these as
 * XML, writes them as spreadsheet XML styles, and can take a snapshot of part of them and roll
 * back to it. It also numbers and groups the header's cells, sorts cell blocks with a comparer
 * chosen by the sort mode, and builds logical page titles from the request items. SpecificToXML,
 * SpecificLoad, Build, GetRequestItems and SpecificToXMLForExcel are virtual hooks that do
 * nothing, or return null, in this class.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Study;
using Sytaria.Presentation.TableCells;
using Sytaria.Utils;

namespace Sytaria.Presentation.Data
	{
	public class SDBTableHeaderData
		{
		//
		// Constructeur
		//
		public SDBTableHeaderData(SDBTableSettingsData tableSettings)
			{
			// The starting width is 100. With the default rows (40, 40, 40 and 30, all visible),
			// UpdateTotalHeight sets tHeight to 150.
			m_tableSettingsData=tableSettings;
			m_uWidth=100;
			UpdateTotalHeight();
			return;
			}

		/// <summary>
		/// m_height and m_visible have five entries, but back colors, XML rows and the total height
		/// only cover indexes 0 to 3.
		/// </summary>
		protected const int m_nbRows=5;
		public static int nbRows
			{
			get {return m_nbRows;}
			}
		protected string m_tag;
		protected int [] m_height=new int[]{40, 40, 40, 30, 40};
		/// <summary>
		/// Index 4 starts hidden and is never added into tHeight.
		/// </summary>
		protected bool [] m_visible=new bool[]{true, true, true, true, false};
		protected int m_depth;
		/// <summary>
		/// Two fonts, indexed 0 and 1. ToXMLForExcel builds one spreadsheet style for each.
		/// </summary>
		protected SDBFontData [] m_fontData=new SDBFontData[]{new SDBFontData(), new SDBFontData()};
		protected SDBColorData [] m_backColor=new SDBColorData[]{new SDBColorData(255, 255, 255), new SDBColorData(255, 255, 255), new SDBColorData(255, 255, 255), new SDBColorData(255, 255, 255)};
		protected SDBLineData m_externalBorder=new SDBLineData("externalBorder.linestyle");
		protected SDBLineData m_cellsSeparator=new SDBLineData("cellsSeparator.linestyle");
		protected bool m_displayEmpty=true;
		protected SDBTableSettingsData m_tableSettingsData;
		protected SDBRequest m_request;
		protected int m_sort;
		protected ArrayList m_logicalPageTitles;
		protected ArrayList m_strings=new ArrayList();
		/// <summary>
		/// Snapshot taken by StartTransaction. It covers visibility, displayEmpty and sort only, so
		/// Rollback leaves heights, widths and back colors as they are.
		/// </summary>
		protected bool m_inTransaction=false;
		protected bool [] m_copyVisible=new bool[m_nbRows];
		protected bool m_copyDisplayEmpty;
		protected int m_copySort;

		public int depth
			{
			get {return m_depth;}
			set 
				{
				m_depth=value;
				}
			}
		protected ArrayList m_blocks=new ArrayList();

		protected int m_uWidth;
		protected int m_tWidth;
		protected int m_tHeight;

		/// <summary>
		/// Setting uWidth also resets tWidth to the same value. tWidth can then be changed on its
		/// own.
		/// </summary>
		public int uWidth
			{
			get {return m_uWidth;}
			set 
				{
				m_uWidth=value;
				m_tWidth=value;
				}
			}
		public int tWidth
			{
			get {return m_tWidth;}
			set {m_tWidth=value;}
			}
		public int tHeight
			{
			get {return m_tHeight;}
			set {m_tHeight=value;}
			}

		public int [] heights
			{
			get {return m_height;}
			}
		public SDBLineData externalBorder
			{
			get {return m_externalBorder;}
			}
		public SDBLineData cellsSeparator
			{
			get {return m_cellsSeparator;}
			}
		public bool displayEmpty
			{
			get {return m_displayEmpty;}
			set {m_displayEmpty=value;}
			}
		public int sort
			{
			get {return m_sort;}
			set {m_sort=value;}
			}
		protected bool [] visibleArray
			{
			get {return m_visible;}
			}
		public SDBFontData [] fontData
			{
			get {return m_fontData;}
			}
		public SDBColorData [] backColor
			{
			get {return m_backColor;}
			}
		protected ArrayList m_allCells=new ArrayList();
		public ArrayList allCells
			{
			get {return m_allCells;}
			}
		public ArrayList blocks
			{
			get {return m_blocks;}
			}
		public ArrayList logicalPageTitles
			{
			get {return GetLogicalPageTitles();}
			}

		/// <summary>
		/// Sums the heights of the visible rows among 0 to 3. For example, the defaults give
		/// 40+40+40+30=150, and hiding row 1 gives 110.
		/// </summary>
		public void UpdateTotalHeight()
			{
			m_tHeight=0;

			for (int i=0; i<4; i++)
				if (m_visible[i])
					m_tHeight+=m_height[i];
				
			return;
			}

		/// <summary>
		/// Writes one element named by m_tag: attributes first, then the subclass hook, both
		/// borders, four tablerow children, a tablefonts element and, if present, pagetitles. Any
		/// exception makes it return false, and whatever was already written stays in the writer.
		/// </summary>
		public bool ToXML(XmlWriter xmlWriter)
			{
			bool results=true;

			try
				{
				xmlWriter.WriteStartElement(m_tag);

				xmlWriter.WriteAttributeString("displayEmpty", m_displayEmpty ? "1" : "0");
				xmlWriter.WriteAttributeString("sort", m_sort.ToString());

				xmlWriter.WriteAttributeString("uWidth", m_uWidth.ToString());
				xmlWriter.WriteAttributeString("tWidth", m_tWidth.ToString());
				xmlWriter.WriteAttributeString("tHeight", m_tHeight.ToString());

				SpecificToXML(xmlWriter);

				m_externalBorder.ToXML(xmlWriter);
				m_cellsSeparator.ToXML(xmlWriter);

				for (int i=0; i<4; i++)
					{
					xmlWriter.WriteStartElement("tablerow");
					xmlWriter.WriteAttributeString("index", i.ToString());
					xmlWriter.WriteAttributeString("height", m_height[i].ToString());
					xmlWriter.WriteAttributeString("visible", m_visible[i] ? "1" : "0");
					m_backColor[i].ToXML(xmlWriter, "backColor");
					xmlWriter.WriteEndElement();
					}
				
				xmlWriter.WriteStartElement("tablefonts");

				for (int i=0; i<2; i++)
					{
					xmlWriter.WriteStartElement("tablefont");
					xmlWriter.WriteAttributeString("index", i.ToString());
					m_fontData[i].ToXML(xmlWriter);
					xmlWriter.WriteEndElement();
					}

				xmlWriter.WriteEndElement();

				// Titles are written only if they have already been built or loaded. A list that
				// has never been built is not created here.
				if (m_logicalPageTitles!=null)
					{
					xmlWriter.WriteStartElement("pagetitles");

					foreach (SDBLogicalPageData pageTitle in m_logicalPageTitles)
						{
						xmlWriter.WriteStartElement("pagetitle");
						pageTitle.ToXML(xmlWriter);
						xmlWriter.WriteEndElement();
						}

					xmlWriter.WriteEndElement();
					}

				xmlWriter.WriteEndElement();
				}
			catch (Exception)
				{
				results=false;
				}

			return results;
			}

		public virtual bool SpecificToXML(XmlWriter xmlWriter)
			{
			return true;
			}

		/// <summary>
		/// Reads attributes, then the hook, then known child elements by name, ignoring any others.
		/// tHeight is taken as stored and is not recomputed from the rows.
		/// </summary>
		public void Load(XmlNode xmlData)
			{
			m_displayEmpty=SDBXmlReader.GetBool(xmlData, "displayEmpty");
			m_sort=SDBXmlReader.GetInt(xmlData, "sort");

			m_uWidth=SDBXmlReader.GetInt(xmlData, "uWidth");
			m_tWidth=SDBXmlReader.GetInt(xmlData, "tWidth");
			m_tHeight=SDBXmlReader.GetInt(xmlData, "tHeight");

			SpecificLoad(xmlData);

			foreach (XmlNode childNode in xmlData.ChildNodes)
				{
				if (childNode.Name.Equals("externalBorder.linestyle"))	m_externalBorder.Load(childNode);
				else if (childNode.Name.Equals("cellsSeparator.linestyle"))		m_cellsSeparator.Load(childNode);
				else if (childNode.Name.Equals("tablerow"))	AddRow(childNode);
				else if (childNode.Name.Equals("tablefonts"))	LoadFonts(childNode);
				else if (childNode.Name.Equals("pagetitles"))	LoadPageTitles(childNode);
				}

			return;
			}

		/// <summary>
		/// Assigns the fonts by document order and ignores any index attribute. More than two
		/// children would index past m_fontData.
		/// </summary>
		public void LoadFonts(XmlNode xmlFonts)
			{
			int i=0;

			foreach (XmlNode pageNode in xmlFonts.ChildNodes)
				{
				m_fontData[i].Load(pageNode);
				i++;
				}

			return;
			}

		/// <summary>
		/// An empty pagetitles element leaves the current list untouched. If that list is null,
		/// GetLogicalPageTitles later builds the default titles.
		/// </summary>
		public void LoadPageTitles(XmlNode xmlTitles)
			{
			if (xmlTitles.ChildNodes.Count==0)
				return;

			m_logicalPageTitles=new ArrayList();

			foreach (XmlNode pageTitleNode in xmlTitles.ChildNodes)
				{
				SDBLogicalPageData logicalPage=new SDBLogicalPageData();
				logicalPage.Load(pageTitleNode);
				m_logicalPageTitles.Add(logicalPage);
				}

			return;
			}

		/// <summary>
		/// The row is chosen by its index attribute, so row elements may come in any order. The
		/// index must be 0 to 3, because m_backColor has only four entries.
		/// </summary>
		public void AddRow(XmlNode xmlData)
			{
			int index=SDBXmlReader.GetInt(xmlData, "index");

			m_visible[index]=SDBXmlReader.GetBool(xmlData, "visible");
			m_height[index]=SDBXmlReader.GetInt(xmlData, "height");
			m_backColor[index].Load(xmlData, "backColor");
			return;
			}

		/// <summary>
		/// Unlike LoadFonts, this picks the font slot from the index attribute.
		/// </summary>
		public void AddFont(XmlNode xmlData)
			{
			int index=SDBXmlReader.GetInt(xmlData, "index");
			m_fontData[index].Load(xmlData);
			return;
			}

		public virtual void SpecificLoad(XmlNode xmlData)
			{
			return;
			}

		/// <summary>
		/// Returns the stored height whatever the row's visibility.
		/// </summary>
		public int finalHeightPix(int row)
			{
			return m_height[row];
			}
		
		/// <summary>
		/// A hidden row reports 0, except row 3, which keeps its height. For example, row 3 hidden
		/// at 30 returns 30, while row 1 hidden returns 0.
		/// </summary>
		public int heightPix(int row)
			{
			if (!m_visible[row] && row!=3)
				return 0;
		
			return m_height[row];
			}

		/// <summary>
		/// Adds delta to the row and recomputes the total. For example, with the defaults, row 0
		/// and delta -10 give 30, and tHeight goes from 150 to 140.
		/// </summary>
		public int heightPix(int row, int delta)
			{
			m_height[row]+=delta;
			UpdateTotalHeight();
			return m_height[row];
			}
		public bool visible(int index)
			{
			return m_visible[index];
			}

		/// <summary>
		/// An index of 5 or more is ignored without error. The passed value is returned either way.
		/// </summary>
		public bool visible(int index, bool value)
			{
			if (index<m_visible.Length)
				{
				m_visible[index]=value;
				UpdateTotalHeight();
				}
			return value;
			}
		/// <summary>
		/// Copies width, visibility, borders, flags, fonts and back colors. Row heights, tWidth and
		/// tHeight are not copied, and the total height is not recomputed.
		/// </summary>
		public virtual void InitFrom(SDBTableHeaderData header)
			{
			m_uWidth=header.m_uWidth;
			header.visibleArray.CopyTo(m_visible, 0);

			m_externalBorder.InitFrom(header.externalBorder);
			m_cellsSeparator.InitFrom(header.cellsSeparator);

			m_displayEmpty=header.displayEmpty;
			m_sort=header.sort;

			for (int i=0; i<2; i++)		m_fontData[i].InitFrom(header.fontData[i]);
			for (int i=0; i<4; i++)		m_backColor[i].InitFrom(header.backColor[i]);

			return;
			}
		/// <summary>
		/// A second call while a transaction is open does nothing, so the first snapshot is kept.
		/// </summary>
		public virtual void StartTransaction()
			{
			if (!m_inTransaction)
				{
				m_visible.CopyTo(m_copyVisible, 0);

				m_externalBorder.StartTransaction();
				m_cellsSeparator.StartTransaction();

				m_copyDisplayEmpty=m_displayEmpty;
				m_copySort=m_sort;

				foreach (SDBFontData fontData in m_fontData)
					fontData.StartTransaction();

				m_inTransaction=true;
				}

			return;
			}

		/// <summary>
		/// Drops the snapshot by clearing the flag, after the fonts commit their own changes.
		/// </summary>
		public virtual void Commit()
			{
			if (m_inTransaction)
				{
				foreach (SDBFontData fontData in m_fontData)
					fontData.Commit();

				m_inTransaction=false;
				}

			return;
			}

		/// <summary>
		/// Restores the snapshot fields and asks the borders and fonts to roll back. Outside a
		/// transaction it does nothing.
		/// </summary>
		public virtual void Rollback()
			{
			if (m_inTransaction)
				{
				m_copyVisible.CopyTo(m_visible, 0);

				m_externalBorder.Rollback();
				m_cellsSeparator.Rollback();

				m_displayEmpty=m_copyDisplayEmpty;
				m_sort=m_copySort;

				foreach (SDBFontData fontData in m_fontData)
					fontData.Rollback();

				m_inTransaction=false;
				}
			return;
			}
		public virtual void Build()
			{
			return;
			}
		/// <summary>
		/// Looks for the block whose riIndex equals the reference minus one. The search runs among
		/// the top-level blocks when the cell's parent has no parent, and otherwise among the
		/// grandparent's children. It returns the cellIndex of that block's first child, or
		/// int.MinValue if no block matches. For example, reference 3 matches the block with
		/// riIndex 2.
		/// </summary>
		public int GetCellDataIndexFromRequestItemIndex(SDBTableCellData cell, int riIndex)
			{
			SDBTableCellData parent=cell.parent;
			ArrayList blocks=null;

			if (parent.parent==null)	blocks=m_blocks;
			else						blocks=parent.parent.children;

			riIndex--;

			foreach (SDBTableBlockData block in blocks)
				{
				if (block.riIndex==riIndex)		return ((SDBTableCellData)block.children[0]).cellIndex;
				}

			return int.MinValue;
			}
		/// <summary>
		/// For each final dynamic cell whose expression has references, it links the absolute
		/// references, then fills cell.references with one cell index per reference. These are the
		/// cellIndex values that Reindex sets in this class.
		/// </summary>
		public void LinkExpressions(ArrayList cellsForAbsoluteReferences)
			{
			foreach (SDBTableCellData cell in m_allCells)
				{
				if (cell.final && cell.dynamic)
					{
					SDBRequestItemExpression expression=cell.expression;

					if (expression.references.Count>0)
						{
						expression.LinkAbsoluteReferences(cellsForAbsoluteReferences);

						cell.references=new int [expression.references.Count];

						for (int i=0; i<expression.references.Count; i++)
							cell.references[i]=GetCellDataIndexFromRequestItemIndex(cell, expression.GetReference(i));
						}
					}
				}

			return;
			}

		/// <summary>
		/// Gives non-dynamic cells consecutive indexes across all blocks. Each unbroken run of
		/// cells that share MI1 and MI2 becomes one SDBRequestStringData in m_strings. For example,
		/// the pairs A,A,B,A give three groups: [c0,c1], [c2] and [c3]. Grouping restarts at each
		/// block.
		/// </summary>
		public void Reindex()
			{
			int index=0;

			SDBRequestStringData requestStringData=null;
			m_strings.Clear();

			foreach (SDBTableCellData block in m_blocks)
				{
				requestStringData=null;

				// Une boucle sur les colonnes si VH, les lignes si HH
				int nbColumnsPage = block.children.Count;
				// A block with no children adds no cells and no groups.
				if (nbColumnsPage <= 0)
					continue;

				SDBTableCellData col = (SDBTableCellData)block.children[0];

				// Une boucle sur la profondeur
				int nbRowsPage = col.children.Count;
				// If the first child has depth levels, numbering runs by depth level, then by
				// column, then by row. Otherwise the block's direct children are numbered in
				// order.
				if (nbRowsPage > 0)
					{
					for (int RhDepthIndex=0; RhDepthIndex<nbRowsPage; ++RhDepthIndex)
						{
						// The row count comes from the first column at this depth level. Every
						// other column must have at least that many rows there, or the lookup goes
						// out of range.
						int nbRows = ((SDBTableCellData)col.children[RhDepthIndex]).children.Count;
						if (nbRows > 0)
							{

							// Une boucle sur les lignes si VH, les colonnes si HH
							for (int Cols=0; Cols<nbColumnsPage; ++Cols)
								{
								SDBTableCellData row = (SDBTableCellData)block.children[Cols];

								// Une boucle sur la profondeur
								for (int rowIndex=0; rowIndex<nbRows; rowIndex++)
									{
									SDBTableCellData c = (SDBTableCellData)((SDBTableCellData)row.children[RhDepthIndex]).children[rowIndex];
									if (!c.dynamic)
										{
										c.cellIndex=index++;

										if (requestStringData==null || requestStringData.MI1!=c.MI1 ||
											requestStringData.MI2!=c.MI2)
											{
											requestStringData=new SDBRequestStringData(c.MI1, c.MI2);
											m_strings.Add(requestStringData);
											}
										requestStringData.Cells.Add(c);
										}
									}
								}
							}
						}
					}
				else
					{
					// Flat layout: the block's children are the cells themselves.
					foreach (SDBTableCellData cell in block.children)
						{
						if (!cell.dynamic)
							{
							cell.cellIndex=index++;

							if (requestStringData==null || requestStringData.MI1!=cell.MI1 ||
								requestStringData.MI2!=cell.MI2)
								{
								requestStringData=new SDBRequestStringData(cell.MI1, cell.MI2);
								m_strings.Add(requestStringData);
								}

							requestStringData.Cells.Add(cell);
							}
						}
					}
				}
			return;
			}
		public void SetBackColor(int index, Color color)
			{
			this.backColor[index].SetColor(color);
			return;
			}
		public void SetFont(int index, Font font, Color color)
			{
			m_fontData[index].SetFont(font, color);
			return;
			}
#region Sort_class
		/// <summary>
		/// Base comparer that carries the four-dimensional cube and the page index. Compare
		/// forwards to the virtual _Compare, which here treats every pair as equal.
		/// </summary>
		protected class CellsComparer:IComparer
			{
			protected double [,,,] m_cube;
			protected int m_pageIndex;
			public double [,,,] cube
				{
				set {m_cube=value;}
				get {return m_cube;}
				}
			public int pageIndex
				{
				set {m_pageIndex=value;}
				get {return m_pageIndex;}
				}
			public int Compare(object x, object y)
				{
				return _Compare(x, y);
				}
			public virtual int _Compare(object x, object y)
				{
				return 0;
				}
			}
#endregion
		protected CellsComparer m_ascending;
		protected CellsComparer m_descending;
		protected CellsComparer m_nosort;
		/// <summary>
		/// Does nothing when the settings have no cube. Sort 0, 1 and 2 pick the no-sort, ascending
		/// and descending comparers. Any other value leaves c null before its cube is set.
		/// </summary>
		public void SortCells(int pageIndex)
			{
			if (m_tableSettingsData.cube == null) return;

			CellsComparer c=null;

			switch (m_sort)
				{
				case 0 : c=m_nosort;		break;
				case 1 : c=m_ascending;		break;
				case 2 : c=m_descending;	break;
				}

			c.cube=m_tableSettingsData.cube;
			c.pageIndex=pageIndex;
			_SortCells(c);

			return;
			}

		/// <summary>
		/// Sorts each node's children by indent, keeping noSort cells aside, then recurses so every
		/// level is sorted within its own parent.
		/// </summary>
		private void _SortTree(SDBTableLabelCellData node, IComparer comparer)
			{
			// Trier les enfants
			_SortWithNoSort(node.childrenByIndent, 0, node.childrenByIndent.Count, comparer);
			
			// Trier les petits enfants
			foreach (SDBTableLabelCellData child in node.childrenByIndent)
				{
				_SortTree(child, comparer);
				}

			return;
			}

		/// <summary>
		/// Builds a tree from a flat range using each cell's indent, under a dummy root. For
		/// example, indents 0,1,1,0 for A,B,C,D put A under the root, B and C under A, and D under
		/// the root.
		/// </summary>
		private SDBTableLabelCellData ArrayToTree(ArrayList children, int from, int count)
			{
			SDBTableLabelCellData rootNode=new SDBTableLabelCellData(null, 0, (SDBLabel)null, false, true, null, 0, null);

			SDBTableLabelCellData node=rootNode;

			int indent=-1;

			for (int index=from; index<from+count; index++)
				{
				SDBTableLabelCellData child=(SDBTableLabelCellData)children[index];
				// Links left from an earlier build are cleared first, so nodes aren't added twice.
				child.childrenByIndent.Clear();

				if (child.indent>indent)
					{
					// Ajouter cet enfant à node
					node.childrenByIndent.Add(child);
					child.parentByIndent=node;
					// Faire de cet enfant le node actif
					node=child;
					}
				else if (child.indent==indent)
					{
					// Ajouter cet enfant au parent de node
					node.parentByIndent.childrenByIndent.Add(child);
					child.parentByIndent=node.parentByIndent;
					// Faire de cet enfant le node actif
					node=child;
					}
				else if (child.indent < indent)
					{
					// Walks up past every node indented at least as deep as the child. If the walk
					// runs off the top, it falls back to the dummy root.
					while (node!=null && node.indent >= child.indent)
						node=node.parentByIndent;

					if (node==null)		node=rootNode;

					node.childrenByIndent.Add(child);
					child.parentByIndent=node;
					node=child;
					}

				indent=child.indent;
				}

			return rootNode;
			}

		/// <summary>
		/// Pre-order flatten: a node comes before its children, as in the indented layout.
		/// </summary>
		private void TreeToArray(ArrayList dest, SDBTableLabelCellData node)
			{
			dest.Add(node);

			foreach (SDBTableLabelCellData child in node.childrenByIndent)
				TreeToArray(dest, child);

			return;
			}
		
		/// <summary>
		/// Takes noSort cells out of the range, sorts the rest, then inserts the noSort cells right
		/// after the sorted part in their original relative order. For example, [a,N,b] becomes
		/// sorted [a,b] followed by N. The range keeps its length.
		/// </summary>
		private void _SortWithNoSort(ArrayList items, int from, int count, IComparer comparer)
			{
			// On met de côté les cellules non sortables
			ArrayList nonsortables=new ArrayList();
			
			int i=from;
			while (i<from+count)
				{
				SDBTableCellData cell=(SDBTableCellData)items[i];
				
				if (cell.noSort)
					{
					items.RemoveAt(i);
					nonsortables.Add(cell);
					count--;
					}
				else
					{
					i++;
					}
				}

			// Trier les cellules restantes
			if (count>0)
				items.Sort(from, count, comparer);

			// Remettre les cellules non sortables au même endroit
			i=from+count;
			foreach (SDBTableCellData nonsortable in nonsortables)
				{
				items.Insert(i++, nonsortable);
				}
			
			return;
			}

		/// <summary>
		/// Logs the tree through Logger.Error, one line per node, with one dash per depth level.
		/// </summary>
		private void TreeToConsole(int indent, SDBTableLabelCellData node)
			{
			string ind="";
			ind=ind.PadRight(indent, '-');
			Logger.Error("{0}{1}", ind, node.ToString());

			foreach (SDBTableLabelCellData child in node.childrenByIndent)
				TreeToConsole(indent+1, child);

			}

		/// <summary>
		/// Turns the range into a tree, sorts siblings at each level, flattens it without the dummy
		/// root, and puts it back in the same slot. Every cell in the range ends up in the tree, so
		/// the count is unchanged.
		/// </summary>
		private void _SortAsTree(SDBTableCellData block, int from, int count, IComparer comparer)
			{
			SDBTableLabelCellData block1 = ArrayToTree(block.children, from, count);

			_SortTree(block1, comparer);
			
			ArrayList destination = new ArrayList();

			foreach (SDBTableLabelCellData child in block1.childrenByIndent)
				TreeToArray(destination, child);

			block.children.RemoveRange(from, count);
			block.children.InsertRange(from, destination);
			
			return;
			}

		private void _SortBlock(SDBTableCellData block, EModelItemOption option, int from, int count, IComparer comparer)
			{
			// LO ranges are sorted flat, with noSort cells kept aside. For D ranges, sort mode 0
			// uses a plain sort that ignores noSort, and other modes sort the indent tree.
			if (option==EModelItemOption.LO)
				{
				_SortWithNoSort(block.children, from, count, comparer);
				}
			else	// D
				{
				if (m_sort==0)
					block.children.Sort(from, count, comparer);
				else
					_SortAsTree(block, from, count, comparer);
				}
			}

		/// <summary>
		/// Scans the children for runs of final, non-page-break cells that share option LO or D,
		/// and sorts each run when it ends. A final cell with another option closes the run.
		/// Non-final or page-break cells neither extend nor close it. For example, options
		/// D,D,LO,none sort [0,2) as D and [2,3) as LO. Every child's own children are sorted
		/// recursively during the scan.
		/// </summary>
		private void _SortChildren(SDBTableCellData block, IComparer comparer)
			{
			int blockIndexFrom=0;
			int blockCount=0;
			EModelItemOption blockOption=EModelItemOption.NONE;
			bool blockStarted=false;

			for (int i=0; i<block.children.Count; i++)
				{
				SDBTableCellData child=(SDBTableCellData)block.children[i];

				if (child.final && !child.pageBreak)
					{
					if (child.LMI!=null && 
						(child.LMI.option==EModelItemOption.LO || child.LMI.option==EModelItemOption.D))
						{
						if (blockStarted && child.LMI.option==blockOption)
							{
							blockCount++;
							}
						else
							{
							if (blockStarted)
								{
								// Traitement du bloc précédent
								_SortBlock(block, blockOption, blockIndexFrom, blockCount, comparer);
								}

							blockStarted=true;
							blockOption=child.LMI.option;
							blockIndexFrom=i;
							blockCount=1;
							}
						}
					else
						{
						if (blockStarted)
							{
							// Traitement du bloc précédent
							_SortBlock(block, blockOption, blockIndexFrom, blockCount, comparer);

							blockStarted=false;
							}
						}
					}
				
				foreach (SDBTableCellData c in child.children)
					{
					// Trier le contenu du bloc
					_SortChildren(c, comparer);
					}
				}

			// A run still open at the end of the list has not been sorted yet.
			if (blockStarted)
				{
				//Traitement du dernier bloc
				_SortBlock(block, blockOption, blockIndexFrom, blockCount, comparer);

				blockStarted=false;
				}

			return;
			}

		private void _SortCells(IComparer comparer)
			{
			foreach (SDBTableCellData block in m_blocks)
				{
				_SortChildren(block, comparer);
				}
			return;
			}

		/// <summary>
		/// Empties the caller's list first, then adds each final dynamic cell in m_allCells order.
		/// </summary>
		public void GetDynamicCells(ArrayList dynacells)
			{
			dynacells.Clear();

			foreach (SDBTableCellData cell in m_allCells)
				if (cell.final && cell.dynamic)
					dynacells.Add(cell);

			return;
			}

		public virtual ArrayList GetRequestItems()
			{
			return null;
			}

		/// <summary>
		/// Each request item visited takes one position in the from counter, whether or not it
		/// breaks the page. A page-break item adds a page that starts at from. If the first break
		/// is past position 0, a default page at 0 is inserted before it. An expanded child with
		/// dimension above 1 is visited once per occurrence, each time from the same start, so
		/// pages are told apart by from and occurrence together. For example, with the parent at 0
		/// and a child of dimension 3, all three occurrences start at 1.
		/// </summary>
		protected void InitPageTitlesToDefault(ArrayList pages, SDBRequestItem ri, ref int from, int occurence)
			{
			if (ri.pageBreak)
				{
				string title;

				// Nom de l'élément de nomenclature
				if (occurence==-1)
					if (ri.dynamic)	title=ri.expression.title;
					else			title=ri.vVariable.title;
				else
					title=ri.vVariable.GetOccurence(occurence).title;

				if (from>0 && pages.Count==0)
					pages.Add(new SDBLogicalPageData(0, -1, ""));

				pages.Add(new SDBLogicalPageData(from, occurence, title));
				}
			from++;

			// Traiter les enfants
			foreach (SDBRequestItem child in ri.children)
				{
				if (!child.dynamic && child.expand && child.vVariable.dimension>1)
					{
					int index=from;
					for (int i=0; i<child.vVariable.dimension; i++)
						{
						from=index;
						InitPageTitlesToDefault(pages, child, ref from, i);
						}
					}
				else
					{
					InitPageTitlesToDefault(pages, child, ref from, -1);
					}
				}

			return;
			}
		/// <summary>
		/// Does nothing when GetRequestItems returns null. It calls m_request.Check before walking
		/// the items.
		/// </summary>
		public void InitPageTitlesToDefault(ArrayList pages)
			{
			ArrayList items=GetRequestItems();

			if (items!=null)
				{
				m_request.Check();

				int from=0;

				foreach (SDBRequestItem child in items)
					{
					if (!child.dynamic && child.expand && child.vVariable.dimension>1)
						{
						int index=from;
						for (int i=0; i<child.vVariable.dimension; i++)
							{
							from=index;
							InitPageTitlesToDefault(pages, child, ref from, i);
							}
						}
					else
						{
						InitPageTitlesToDefault(pages, child, ref from, -1);
						}
					}

				// With no page breaks, a single page is made, titled after the first item's
				// variable, or empty if there are no items.
				if (pages.Count==0)
					{
					if (items.Count>0)
						pages.Add(new SDBLogicalPageData(0, -1, ((SDBRequestItem)items[0]).vVariable.title));
					else
						pages.Add(new SDBLogicalPageData(0, -1, ""));
					}
				}
			return;
			}
		/// <summary>
		/// Builds the default titles on first use, then keeps returning the same list.
		/// </summary>
		public ArrayList GetLogicalPageTitles()
			{
			if (m_logicalPageTitles == null)
				{
				m_logicalPageTitles=new ArrayList();
				InitPageTitlesToDefault(m_logicalPageTitles);
				}

			return m_logicalPageTitles;
			}

		/// <summary>
		/// Throws away any edited titles and rebuilds the defaults.
		/// </summary>
		public void ResetLogicalPageTitles()
			{
			m_logicalPageTitles=new ArrayList();
			InitPageTitlesToDefault(m_logicalPageTitles);
			return;
			}

		/// <summary>
		/// Rebuilds the defaults, then copies the edited text from any old page with the same from
		/// and occurrence. The existing list object is refilled in place, so holders of it see the
		/// new titles.
		/// </summary>
		public void UpdateLogicalPageTitles()
			{
			if (m_logicalPageTitles == null)
				{
				m_logicalPageTitles=new ArrayList();
				InitPageTitlesToDefault(m_logicalPageTitles);
				}
			else
				{
				ArrayList pageTitles=new ArrayList();

				InitPageTitlesToDefault(pageTitles);

				foreach (SDBLogicalPageData pageTitle in pageTitles)
					{
					foreach (SDBLogicalPageData pageTitleRef in m_logicalPageTitles)
						{
						if (pageTitle.from==pageTitleRef.from && pageTitle.occurence==pageTitleRef.occurence)
							{
							pageTitle.text=pageTitleRef.text;
							}
						}
					}

				m_logicalPageTitles.Clear();
				m_logicalPageTitles.InsertRange(0, pageTitles);
				}
			return;
			}

		public virtual void SpecificToXMLForExcel(XmlWriter writer)
			{
			return;
			}

		/// <summary>
		/// Writes two Style elements whose IDs are tag plus 0 and 1. Style i uses font i and back
		/// color 2*i, so "h0" uses color 0 and "h1" uses color 2. Left and right borders come from
		/// the settings' vHeader external border, and top and bottom from hHeader.
		/// </summary>
		public void ToXMLForExcel(XmlWriter writer, string tag)
			{
			for (int index=0; index<2; index++)
				{
				string id=tag+index.ToString();

				writer.WriteStartElement("Style");
				writer.WriteAttributeString("ss:ID", id);
				writer.WriteAttributeString("ss:Name", id);

				// Police
				m_fontData[index].ToXMLForExcel(writer, true);

				// Couleur de fond
				writer.WriteStartElement("Interior");
				writer.WriteAttributeString("ss:Pattern", "Solid");
				writer.WriteAttributeString("ss:Color", m_backColor[2*index].ToString());
				writer.WriteEndElement();

				// Lignes
				writer.WriteStartElement("Borders");

				writer.WriteStartElement("Border");
				writer.WriteAttributeString("ss:Position", "Left");
				writer.WriteAttributeString("ss:LineStyle", "Continuous");
				writer.WriteAttributeString("ss:Weight", m_tableSettingsData.vHeader.externalBorder.width.ToString());
				writer.WriteAttributeString("ss:Color", m_tableSettingsData.vHeader.externalBorder.color.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("Border");
				writer.WriteAttributeString("ss:Position", "Right");
				writer.WriteAttributeString("ss:LineStyle", "Continuous");
				writer.WriteAttributeString("ss:Weight", m_tableSettingsData.vHeader.externalBorder.width.ToString());
				writer.WriteAttributeString("ss:Color", m_tableSettingsData.vHeader.externalBorder.color.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("Border");
				writer.WriteAttributeString("ss:Position", "Top");
				writer.WriteAttributeString("ss:LineStyle", "Continuous");
				writer.WriteAttributeString("ss:Weight", m_tableSettingsData.hHeader.externalBorder.width.ToString());
				writer.WriteAttributeString("ss:Color", m_tableSettingsData.hHeader.externalBorder.color.ToString());
				writer.WriteEndElement();

				writer.WriteStartElement("Border");
				writer.WriteAttributeString("ss:Position", "Bottom");
				writer.WriteAttributeString("ss:LineStyle", "Continuous");
				writer.WriteAttributeString("ss:Weight", m_tableSettingsData.hHeader.externalBorder.width.ToString());
				writer.WriteAttributeString("ss:Color", m_tableSettingsData.hHeader.externalBorder.color.ToString());
				writer.WriteEndElement();

				writer.WriteEndElement();

				SpecificToXMLForExcel(writer);

				writer.WriteEndElement();
				}

			return;
			}
		}
	}
