/*
 * Holds the layout and styling of the values shown inside each pivot-table cell. For each of
 * m_nbFields items it keeps a grid position (m_X, m_Y), a visibility flag, a label and a font,
 * plus m_nbBackColors (seven) shared back colors. The constructor places items in a default
 * layout; callers then move or hide items, and UpdateBounds condenses the counted positions into
 * m_grid, which Init scans for the first visible field. ToXML and Load round-trip the settings,
 * with Load calling UpdateBounds itself, while StartTransaction, Commit and Rollback let an editor
 * snapshot and restore them. Subclasses set m_tag, labels and m_tests and add their own attributes
 * through the virtual hooks.
 */
using System;
using System.Drawing;
using System.Xml;

using Sytaria.Utils;
using Sytaria.SDBGraphics;
using Sytaria.Presentation;
using Sytaria.Misc;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Description of the cell content appearance in the pivot table.
	/// </summary>
	public class SDBCellContentCfgData
	{
		/// <summary>
		/// Number of items in the cell; it fixes the length of m_X, m_Y, m_visible, m_strings,
		/// m_fontData and the copy arrays, all allocated once in the constructor.
		/// </summary>
		protected int m_nbFields;
		protected SDBTableSettingsData m_table;
		/// <summary>
		/// Element name written by ToXML; each subclass constructor sets it.
		/// </summary>
		protected string m_tag;

		/// <summary>
		/// Selected test; when it equals SDBElementaryTestFactory.NONE, UpdateBounds leaves the
		/// TEST item out of the bounds and the grid even if it is visible.
		/// </summary>
		protected int m_test;
		protected bool m_compareToTotal;
		
		/// <summary>
		/// Static, so these grid sizes are shared by every instance, and Load on any instance
		/// overwrites them for all; the constructor sizes m_grid from them.
		/// </summary>
		protected static int m_nbLines = 3;
		protected static int m_nbColumns = 3;
		
		/// <summary>
		/// Width and height of the bounding box of the counted items, computed by UpdateBounds;
		/// m_XOrg and m_YOrg are its corner in m_X/m_Y coordinates.
		/// </summary>
		protected int m_actualLinesNumber;
		protected int m_actualColumnsNumber;
		protected int m_XOrg;
		protected int m_YOrg;
		/// <summary>
		/// Per-item positions; m_X indexes the first dimension of m_grid and m_Y the second.
		/// </summary>
		protected int[] m_X;
		protected int[] m_Y;
		/// <summary>
		/// Indexed [x - m_XOrg, y - m_YOrg]. After UpdateBounds each entry is a field index (&gt;=
		/// 0), -1 for an unclaimed cell, or -val-2 for an empty cell assigned to field val.
		/// </summary>
		protected int[,] m_grid;
		
		/// <summary>
		/// Number of back color slots; GetBackColorFromChi2 maps test results onto slots 0 to 6.
		/// </summary>
		protected static int m_nbBackColors = 7;
		
		protected bool[] m_visible;
		protected string[] m_strings;
		/// <summary>
		/// Test names; allocated by subclasses, not by this constructor.
		/// </summary>
		protected string[] m_tests;
		
		protected SDBFontData[] m_fontData;
		protected SDBColorData[] m_backColorData;
		
		/// <summary>
		/// Set by Init; they keep their previous values if no visible field is found.
		/// </summary>
		protected int m_firstFieldColumn;
		protected int m_firstFieldLine;
		
		public SDBTableSettingsData table
		{
			get {return m_table;}
			set {m_table = value;}
		}

		public int nbFields
		{
			get {return m_nbFields;}
		}
		public int nbBackColors
		{
			get {return m_nbBackColors;}
		}
		public int FirstFieldColumn
		{
			get {return m_firstFieldColumn;}
		}
		public int FirstFieldLine
		{
			get {return m_firstFieldLine;}
		}
		public int[,] grid
		{
			get {return m_grid;}
		}
		
		public int test
		{
			get {return m_test;}
			set {m_test = value;}
		}
		public bool compareToTotal
		{
			get {return m_compareToTotal;}
			set {m_compareToTotal = value;}
		}
		
		public static int nbLines
		{
			get {return m_nbLines;}
		}
		public static int nbColumns
		{
			get {return m_nbColumns;}
		}
		
		public int[] X
		{
			get{return m_X;}
		}
		public int[] Y 
		{
			get{return m_Y;}
		}
		public int actualLinesNumber 
		{
			get {return m_actualLinesNumber;}
		}
		public int actualColumnsNumber
		{
			get {return m_actualColumnsNumber;}
		}
		
		public int XOrg
		{
			get {return m_XOrg;}
		}
		public int YOrg
		{
			get {return m_YOrg;}
		}

		public string[] strings
		{
			get {return m_strings;}
		}
		public string[] tests
		{
			get {return m_tests;}
		}
		public bool[] visible
		{
			get {return m_visible;}
		}
		public SDBFontData[] fontData
		{
			get {return m_fontData;}
		}
		public SDBColorData[] backColorData
		{
			get {return m_backColorData;}
		}
		
		public SDBCellContentCfgData(int nbFields, SDBTableSettingsData table)
		{
			m_table = table;
			int i = 0;
			int line = 0;
			int column = 0;
			
			m_nbFields = nbFields;
			m_X = new int[m_nbFields];
			m_Y = new int[m_nbFields];
			// Default layout: m_X takes a counter that runs 0..m_nbLines-1 and restarts while m_Y
			// steps by one. With 4 fields and m_nbLines 3 the positions are (0,0), (1,0), (2,0),
			// (0,1).
			for (; i < nbFields; i++) {
				if (line < m_nbLines) {
					m_X[i] = line;
					m_Y[i] = column;
					line++;
				} else {
					line = 0;
					m_X[i] = line++;
					m_Y[i] = ++column;
				}
			}

			// Every item starts visible with an empty label; subclasses overwrite the labels after
			// this constructor returns.
			m_visible = new bool[m_nbFields];
			m_strings = new string[m_nbFields];
			m_fontData = new SDBFontData[m_nbFields];
			m_backColorData = new SDBColorData[m_nbBackColors];
			
			for (i = 0; i < m_nbFields; i++) {
				m_visible[i] = true;
				m_strings[i] = "";
				m_fontData[i] = new SDBFontData();
			}
			
			for (i = 0; i < m_nbBackColors; i++) {
				// All back color slots start as (255, 255, 255).
				m_backColorData[i] = new SDBColorData(255, 255, 255);
			}
			
			m_grid = new int[m_nbColumns, m_nbLines];
			
			// Snapshot buffers for StartTransaction and Rollback, allocated here so they match the
			// item arrays in length.
			m_copyX = new int[m_nbFields];
			m_copyY = new int[m_nbFields];
			m_copyVisible = new bool[m_nbFields];
		}
		
		/*************************************************/
		/*   Retrieve a back color style from the value  */
		/*           of the Chi2 test in a cell          */
		/*************************************************/
		public SDBColorData GetBackColorFromChi2(int index)
		{
			try
			{
				// Positive results map to slots above 3 and negative ones to slots 3 and below:
				// index 2 gives slot 5, index -1 gives slot 3, index -4 gives slot 0. Zero uses
				// the BACK slot of SDBCellContentData.EColorField.
				if (index > 0)
					return m_backColorData[3+index];
				else if (index < 0)
					return m_backColorData[4+index];
				else
					return m_backColorData[(int)SDBCellContentData.EColorField.BACK];
			}
			catch
			{
				// An index above 3 or below -4 falls outside the slots and raises
				// IndexOutOfRangeException, which becomes a null result here.
				return null;
			}
		}
		
		/*************************************************/
		/* Move the item located in index to a cell free */
		/* if its position is already occupied           */
		/*************************************************/
		public void MoveToFreeCell(int index)
		{
			int X = m_X[index];
			int Y = m_Y[index];
			
			// Coordinates index an m_nbFields-by-m_nbFields table, so every position must be below
			// m_nbFields. The other items fill at most m_nbFields - 1 of its cells, so the search
			// below always finds a free one.
			bool[,] isOccupied = new bool[m_nbFields, m_nbFields];
			
			// The moved item does not mark its own cell, so it stays put unless another item
			// shares that cell.
			for (int i = 0; i < m_nbFields; i++)
				if (i != index)
					isOccupied[m_X[i], m_Y[i]] = true;
			
			if (!isOccupied[X, Y])
				return;
			
			// Takes the first free cell scanning x then y; for example, with another item at
			// (0,0), the moved item goes to (0,1) if that cell is free.
			for (int i = 0; i < m_nbFields; i++)
				for (int j = 0; j < m_nbFields; j++)
					if (!isOccupied[i,j]) {
						m_X[index] = i;
						m_Y[index] = j;
						return;
					}
		}
		
		
		/* Force the correct position of the test item */
		/* and make it visible if it is not a loading  */
		public void UpdateTestLocation(bool loading)
		{
			// The TEST item moves only when another item shares its cell; while loading, its
			// stored visibility is left unchanged.
			MoveToFreeCell((int)SDBCellContentData.EStringField.TEST);
			if (!loading)
				m_visible[(int)SDBCellContentData.EStringField.TEST] = true;
		}

		/// <summary>
		/// Recomputes the bounding box of the displayed items and rebuilds m_grid from it; Load
		/// calls this and Init relies on its results, so it must run after any change to positions,
		/// visibility or m_test.
		/// </summary>
		public void UpdateBounds()
		{
			int minX = int.MaxValue;
			int maxX = int.MinValue;
			int minY = int.MaxValue;
			int maxY = int.MinValue;
			
			for (int i = 0; i < m_nbFields; i++) {
				if (m_visible[i]) {
					// An item counts when visible, and the TEST item only when a test is selected.
					if (i != (int)SDBCellContentData.EStringField.TEST || (i == (int)SDBCellContentData.EStringField.TEST && m_test != SDBElementaryTestFactory.NONE)) {
						if (m_X[i] < minX)
							minX = m_X[i];
						if (m_X[i] > maxX)
							maxX = m_X[i];
						if (m_Y[i] < minY)
							minY = m_Y[i];
						if (m_Y[i] > maxY)
							maxY = m_Y[i];
					}
				}
			}
			
			// Example: items at x 0..2 and y 0..1 give 3 columns, 2 lines and origin (0,0).
			m_actualColumnsNumber = maxX - minX + 1;
			m_actualLinesNumber = maxY - minY + 1;
			m_XOrg = minX;
			m_YOrg = minY;
			
			for (int i = 0; i < m_nbColumns; i++)
				for (int j = 0; j < m_nbLines; j++)
					m_grid[i,j] = -1;
			
			// Positions are shifted by the origin so the box starts at m_grid[0,0]; if two counted
			// items share a cell, the later index wins.
			for (int i = 0; i < m_nbFields; i++) {
				if (m_visible[i]) {
					if (i != (int)SDBCellContentData.EStringField.TEST || (i == (int)SDBCellContentData.EStringField.TEST && m_test != SDBElementaryTestFactory.NONE))
						m_grid[m_X[i] - m_XOrg, m_Y[i] - m_YOrg] = i;
				}
			}
			
			// Each occupied cell claims every still-empty cell at or after it in both dimensions
			// (k >= i, l >= j), stored as -val-2 so it cannot clash with -1 or a field index.
			// Cells are visited x then y, so the earliest occupied cell claims first: with field 0
			// at [0,0], all other empty cells become -2.
			for (int i = 0; i < m_nbColumns; i++) {
				for (int j = 0; j < m_nbLines; j++) {
					if (m_grid[i,j] >= 0) {
						int val = m_grid[i,j];
						for (int k = i; k < m_nbColumns; k++) {
							for (int l = j; l < m_nbLines; l++) {
								if (m_grid[k,l] < 0)
									m_grid[k,l] = - val - 2;
							}
						}
					}
				}
			}
		}
		
		
		
		protected virtual void SpecificAttributesToXML(XmlWriter xmlWriter)
		{}

		/// <summary>
		/// Writes one m_tag element with the settings as attributes, then one CellContentItem per
		/// item and a backColors element holding every slot; always returns true.
		/// </summary>
		public bool ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement(m_tag);
			xmlWriter.WriteAttributeString("test", m_test.ToString());
			xmlWriter.WriteAttributeString("compareToTotal", m_compareToTotal ? "1" : "0");
			// The static grid sizes are written too, so Load restores them for every instance.
			xmlWriter.WriteAttributeString("nbLines", m_nbLines.ToString());
			xmlWriter.WriteAttributeString("nbColumns", m_nbColumns.ToString());
			// Subclass attributes go here, while the m_tag element is still open for attributes
			// and before the first child element starts.
			SpecificAttributesToXML(xmlWriter);
			
			for (int i = 0; i < m_nbFields; i++) {
				xmlWriter.WriteStartElement("CellContentItem");
				xmlWriter.WriteAttributeString("index", i.ToString());
				xmlWriter.WriteAttributeString("X", m_X[i].ToString());
				xmlWriter.WriteAttributeString("Y", m_Y[i].ToString());
				xmlWriter.WriteAttributeString("visible", m_visible[i] ? "1" : "0");
				m_fontData[i].ToXML(xmlWriter);
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteStartElement("backColors");
			for (int i = 0; i < m_nbBackColors; i++) {
				xmlWriter.WriteStartElement("backColor");
				m_backColorData[i].ToXML(xmlWriter);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
			
			xmlWriter.WriteEndElement();
			return true;
		}
		
		protected virtual void SpecificAttributesLoad(XmlNode xmlData)
		{}

		public void Load(XmlNode xmlData)
		{
			m_test = SDBXmlReader.GetInt(xmlData, "test");
			m_compareToTotal = SDBXmlReader.GetBool(xmlData, "compareToTotal");
			m_nbLines = SDBXmlReader.GetInt(xmlData, "nbLines");
			m_nbColumns = SDBXmlReader.GetInt(xmlData, "nbColumns");
			SpecificAttributesLoad(xmlData);
			
			// Any child not named CellContentItem is read as a back color list. Files from ToXML
			// list items before backColors, so the backColors values replace the slots that
			// AddCellContentItem filled.
			foreach (XmlNode item in xmlData.ChildNodes) {
				if (item.Name.Equals("CellContentItem"))
					AddCellContentItem(item);
				else
					AddBackColors(item);
			}
			// Rebuilds the bounds and m_grid from the loaded positions.
			UpdateBounds();
		}
		
		public void AddCellContentItem(XmlNode xmlData)
		{
			// The stored index selects the item, so items may appear in any order; it must be
			// below m_nbFields and, for the back color read below, below m_nbBackColors.
			int index = SDBXmlReader.GetInt(xmlData, "index");
			
			m_X[index] = SDBXmlReader.GetInt(xmlData, "X");
			m_Y[index] = SDBXmlReader.GetInt(xmlData, "Y");
			m_visible[index] = SDBXmlReader.GetBool(xmlData, "visible");

			m_fontData[index].Load(xmlData);
			// Loaded fonts are always aligned Far on both axes, whatever the file holds.
			m_fontData[index].stringFormat.Alignment = StringAlignment.Far;
			m_fontData[index].stringFormat.LineAlignment = StringAlignment.Far;
			m_backColorData[index].Load(xmlData, "backColor");
		}

		public void AddBackColors(XmlNode xmlData)
		{
			// Children fill slots 0, 1, 2 and so on in order; more than m_nbBackColors children
			// raise IndexOutOfRangeException.
			int i = 0;
			foreach (XmlNode child in xmlData.ChildNodes) {
				m_backColorData[i++].Load(child);
			}
		}
		
		//------------------------------------------------//
		// Manage setting modifications in the whole cell //
		//------------------------------------------------//
		protected bool m_inTransaction;
		
		protected int m_copyTest;
		protected bool m_copyCompareToTotal;
		
		protected int[] m_copyX;
		protected int[] m_copyY;
		protected bool[] m_copyVisible;

		public virtual void StartTransaction()
		{
			// Snapshots the scalars and arrays into the copy buffers and lets each font and back
			// color take its own snapshot; a second call before Commit or Rollback keeps the first
			// snapshot.
			if (!m_inTransaction) {
				m_copyTest = m_test;
				m_copyCompareToTotal = m_compareToTotal;
				m_X.CopyTo(m_copyX, 0);
				m_Y.CopyTo(m_copyY, 0);
				m_visible.CopyTo(m_copyVisible, 0);
				
				foreach (SDBFontData fontData in m_fontData)
					fontData.StartTransaction();
				foreach (SDBColorData data in m_backColorData)
					data.StartTransaction();

				m_inTransaction = true;
			}
		}
		
		public virtual void Commit()
		{
			// Only fonts and colors are notified; the copies held here stay until the next
			// StartTransaction overwrites them.
			if (m_inTransaction) {
				foreach (SDBFontData fontData in m_fontData)
					fontData.Commit();
				foreach (SDBColorData data in m_backColorData)
					data.Commit();
				m_inTransaction = false;
			}
		}
		
		public virtual void Rollback()
		{
			if (m_inTransaction) {
				// Restores every value saved by StartTransaction; m_strings and m_table are not
				// part of the snapshot.
				m_test = m_copyTest;
				m_compareToTotal = m_copyCompareToTotal;
				m_copyX.CopyTo(m_X, 0);
				m_copyY.CopyTo(m_Y, 0);
				m_copyVisible.CopyTo(m_visible, 0);

				foreach (SDBFontData fontData in m_fontData)
					fontData.Rollback();
				foreach (SDBColorData data in m_backColorData)
					data.Rollback();
				m_inTransaction = false;
			}
		}

		public void Init()
		{
			int i;
			int j;
			int field;
			
			// Scans line by line, then column by column, within the bounds set by UpdateBounds,
			// and stops at the first cell holding a visible field index; cells holding -val-2 are
			// skipped. m_grid is indexed [column, line] here.
			for (i = 0; i < m_actualLinesNumber; i++) {
				for (j = 0; j < m_actualColumnsNumber; j++) {
					field = m_grid[j,i];
					if (field >= 0 && m_visible[field]) {
						m_firstFieldColumn = j;
						m_firstFieldLine = i;
						return;
					}
				}
			}
		}

		public virtual void InitFrom(SDBCellContentCfgData cfg)
		{
			// The table reference is shared, not copied.
			m_table = cfg.table;

			m_test = cfg.test;
			m_compareToTotal = cfg.compareToTotal;
			
			// CopyTo fills the existing arrays, so cfg must have no more items than this instance.
			cfg.X.CopyTo(m_X, 0);
			cfg.Y.CopyTo(m_Y, 0);
			cfg.visible.CopyTo(m_visible, 0);

			for (int i = 0; i < m_nbFields; i++)
				m_fontData[i].InitFrom(cfg.fontData[i]);
			
			// Back color slots are replaced by clones of cfg's colors instead of sharing cfg's
			// objects.
			for (int i = 0; i < m_nbBackColors; i++)
				m_backColorData[i] = cfg.backColorData[i].Clone();
		}
				
		
		public override string ToString()
		{
			// Lists item positions, e.g. "(0,0)(1,0)(2,0)(0,1)" for the default four-item layout.
			string ret = "";
			for (int i = 0; i < m_nbFields; i++)
				ret += "(" + X[i].ToString() + "," + Y[i].ToString() + ")";
			return ret;
		}
		




		/// <summary>
		/// Writes one SpreadsheetML Style named key: the font of field (none when field is -1),
		/// four borders and an optional Percent number format.
		/// </summary>
		protected void StyleToXMLForExcel(XmlWriter writer, int hFirst, int hLast, int vFirst, int vLast, int hInFirst, int hInLast, int vInFirst, int vInLast, string key, int field)
		{
			writer.WriteStartElement("Style");
			writer.WriteAttributeString("ss:ID", key);
			writer.WriteAttributeString("ss:Name", key);
			
			if (field >= 0)
				m_fontData[field].ToXMLForExcel(writer, false);

			writer.WriteStartElement("Borders");
			writer.WriteStartElement("Border");
			writer.WriteAttributeString("ss:Position", "Left");
			writer.WriteAttributeString("ss:LineStyle", "Continuous");
			// Each border picks weight and color the same way: when both the outer and the inner
			// flag are 1 it uses the header's external border, when only the inner flag is 1 the
			// header's cells separator, otherwise weight 0 in black. Left and Right use the
			// vertical header flags, Top and Bottom the horizontal ones.
			writer.WriteAttributeString("ss:Weight", (vFirst == 1 && vInFirst == 1) ? m_table.vHeader.externalBorder.width.ToString() : ((vInFirst == 1) ? m_table.vHeader.cellsSeparator.width.ToString() : "0"));
			writer.WriteAttributeString("ss:Color", (vFirst == 1 && vInFirst == 1) ? m_table.vHeader.externalBorder.color.ToString() : ((vInFirst == 1) ? m_table.vHeader.cellsSeparator.color.ToString() : "#000000"));
			writer.WriteEndElement();
			
			writer.WriteStartElement("Border");
			writer.WriteAttributeString("ss:Position", "Right");
			writer.WriteAttributeString("ss:LineStyle", "Continuous");
			writer.WriteAttributeString("ss:Weight", (vLast == 1 && vInLast == 1) ? m_table.vHeader.externalBorder.width.ToString() : ((vInLast == 1) ? m_table.vHeader.cellsSeparator.width.ToString() : "0"));
			writer.WriteAttributeString("ss:Color", (vLast == 1 && vInLast == 1) ? m_table.vHeader.externalBorder.color.ToString() : ((vInLast == 1) ? m_table.vHeader.cellsSeparator.color.ToString() : "#000000"));
			writer.WriteEndElement();
			
			writer.WriteStartElement("Border");
			writer.WriteAttributeString("ss:Position", "Top");
			writer.WriteAttributeString("ss:LineStyle", "Continuous");
			writer.WriteAttributeString("ss:Weight", (hFirst == 1 && hInFirst == 1) ? m_table.hHeader.externalBorder.width.ToString() : ((hInFirst == 1) ? m_table.hHeader.cellsSeparator.width.ToString() : "0"));
			writer.WriteAttributeString("ss:Color", (hFirst == 1 && hInFirst == 1) ? m_table.hHeader.externalBorder.color.ToString() : ((hInFirst == 1) ? m_table.hHeader.cellsSeparator.color.ToString() : "#000000"));
			writer.WriteEndElement();

			writer.WriteStartElement("Border");
			writer.WriteAttributeString("ss:Position", "Bottom");
			writer.WriteAttributeString("ss:LineStyle", "Continuous");
			writer.WriteAttributeString("ss:Weight", (hLast == 1 && hInLast == 1) ? m_table.hHeader.externalBorder.width.ToString() : ((hInLast == 1) ? m_table.hHeader.cellsSeparator.width.ToString() : "0"));
			writer.WriteAttributeString("ss:Color", (hLast == 1 && hInLast == 1) ? m_table.hHeader.externalBorder.color.ToString() : ((hInLast == 1) ? m_table.hHeader.cellsSeparator.color.ToString() : "#000000"));
			writer.WriteEndElement();
			
			writer.WriteEndElement();
			
			// IsPercentage is false here; subclasses choose which fields get the Percent format.
			if (field >= 0 && IsPercentage(field)) {
				writer.WriteStartElement("NumberFormat");
				writer.WriteAttributeString("ss:Format", "Percent");
				writer.WriteEndElement();
			}
			
			writer.WriteEndElement();
		}
		
		public virtual bool IsPercentage(int field)
		{
			return false;
		}

		public virtual void ToXMLForExcel(XmlWriter writer, string tag)
		{
			// Eight 0/1 flags give 256 combinations; each writes a DEFAULT style and one per item,
			// so 256 * (m_nbFields + 1) styles in all.
			for(int hFirst = 0; hFirst < 2; hFirst++) {
				for(int hLast = 0; hLast < 2; hLast++) {
					for(int vFirst = 0; vFirst < 2; vFirst++) {
						for(int vLast = 0; vLast < 2; vLast++) {
							int left = hFirst + 2 * hLast;
							int top = vFirst + 2 * vLast;

							for(int hInFirst = 0; hInFirst < 2; hInFirst++) {
								for(int hInLast = 0; hInLast < 2; hInLast++) {
									for(int vInFirst = 0; vInFirst < 2; vInFirst++) {
										for(int vInLast = 0; vInLast < 2; vInLast++) {
											int right = hInFirst + 2 * hInLast;
											int bottom = vInFirst + 2 * vInLast;
											
											// Keys end with four digits 0..3, each packing two
											// flags. Example: hFirst 1, hLast 0, vFirst 0, vLast
											// 1, hInFirst 1, hInLast 1, vInFirst 0, vInLast 0 give
											// left 1, top 2, right 3, bottom 0, so field 2 with
											// tag "T" is keyed "T23012".
											string key = tag + "DEFAULT" + right.ToString() + bottom.ToString() + left.ToString() + top.ToString();
											StyleToXMLForExcel(writer, hFirst, hLast, vFirst, vLast, hInFirst, hInLast, vInFirst, vInLast, key, -1);
											
											for (int fi = 0; fi < m_nbFields; fi++) {
												key = tag + fi.ToString() + right.ToString() + bottom.ToString() + left.ToString() + top.ToString();
												StyleToXMLForExcel(writer, hFirst, hLast, vFirst, vLast, hInFirst, hInLast, vInFirst, vInLast, key, fi);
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
	}
}
