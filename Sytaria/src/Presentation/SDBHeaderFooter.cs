/*
 * Turns header/footer data into drawable lines and cells. Build creates one line object per data
 * line and one cell per data column. UpdateBounds remeasures every cell against a Graphics and
 * rolls the tallest cell up as its line's height; the line heights are summed into the block
 * height. Draw runs UpdateBounds itself, fills the background, then stacks the lines top to
 * bottom, with each line splitting the width into thirds for its cells. The height fields are
 * shared across these calls, so whichever of Build or UpdateBounds ran last decides what callers
 * read.
 */
using System.Drawing;
using System.Collections;

namespace Sytaria.Presentation
{
	public class SDBHeaderFooter
	{
		protected Data.SDBHeaderFooterData m_data ;
		public Data.SDBHeaderFooterData data {
			get { return m_data; }
		}

		protected ArrayList m_lines = new ArrayList();
		public ArrayList lines {
			get { return m_lines; }
		}
		
		protected int m_height = 0 ;
		public int height {
			get { return m_height; }
		}

		public SDBHeaderFooter( Data.SDBHeaderFooterData data )
		{
			m_data = data ;
		}
		
		/// <summary>
		/// Old lines are dropped even when there is no data. With null data the line list ends
		/// empty and height keeps its previous value.
		/// </summary>
		public void Build( Data.SDBTableSettingsData table )
		{
			m_lines.Clear();
			if( m_data != null ) {
				m_height = 0; 
				foreach( Data.SDBHeaderFooterLineData line in m_data.lines ) {
					SDBHeaderFooterLine crLine = new SDBHeaderFooterLine(line);
					crLine.Build(table);
					m_height += crLine.height ;
					m_lines.Add(crLine);
				}
			}
		}
		
		public void UpdateBounds( System.Drawing.Graphics g )
		{
			if( m_data != null ) {
				m_height = 0;
				foreach( SDBHeaderFooterLine line in m_lines ) {
					line.UpdateBounds(g);
					m_height += line.height ;
				}
			}
		}
		
		/// <summary>
		/// Data must be non-null here, since its background colour is read without a check. The
		/// fill uses boundsH, but lines are stacked by their own heights regardless of boundsH.
		/// </summary>
		public void Draw( System.Drawing.Graphics g, int boundsX, int boundsY, int boundsW, int boundsH )
		{
			UpdateBounds(g);
			Brush backBrush = new SolidBrush(m_data.backColor.color);
			g.FillRectangle(backBrush,boundsX,boundsY,boundsW,boundsH);
			backBrush.Dispose();
			int newBoundsY = boundsY;
			foreach( SDBHeaderFooterLine line in m_lines ) {
				line.Draw(g,boundsX,newBoundsY,boundsW,line.height);
				newBoundsY += line.height ;
			}
		}
		
		/// <summary>
		/// Nothing is drawn when there is no data or the separator width is zero or less. Otherwise
		/// the line spans boundsW at boundsY.
		/// </summary>
		public void DrawSeparator( System.Drawing.Graphics g, int boundsX, int boundsY, int boundsW )
		{
			if( m_data!=null && m_data.separator.width>0 ) {
				Pen pen = new Pen(m_data.separator.color.color,m_data.separator.width);
				g.DrawLine(pen,boundsX,boundsY,boundsX+boundsW,boundsY);
				pen.Dispose();
			}
		}
	}
	
	/// <summary>
	/// A cell's height is set by UpdateBounds from its measured expression. Its line then
	/// overwrites it so that all cells in a line share one height.
	/// </summary>
	public class SDBHeaderFooterCell
	{
		protected Data.SDBHeaderFooterCellData m_data ;
		protected Sytaria.SDBGraphics.SDBFont m_font ;
		protected int m_height = 0 ;

		public int height {
			get { return m_height ;}
			set { m_height = value; }
		}
		
		public SDBHeaderFooterCell( Data.SDBHeaderFooterCellData data )
		{
			m_data = data ;
			m_font = new Sytaria.SDBGraphics.SDBFont(m_data.fontData);
		}
		
		public void Build(Data.SDBTableSettingsData table)
		{
			if( m_data != null ) {
				m_data.Build(table);
			}
		}

		/// <summary>
		/// Cells with no data or no expression measure as zero height, so they never raise their
		/// line's height.
		/// </summary>
		public void UpdateBounds(System.Drawing.Graphics g)
		{ 
			if( m_data!=null && m_data.expression!=null ) {
				m_height = m_data.UpdateBounds(g);
			}
			else{ 
				m_height = 0; 
			}
		}
		
		public void Draw( System.Drawing.Graphics g, int boundsX, int boundsY, int boundsW, int boundsH )
		{
			m_data.DrawFields(g,m_font,boundsX,boundsY,boundsW,boundsH);
		}
		
		public override string ToString()
		{
			return m_data.GetValue();
		}

		public Sytaria.SDBGraphics.SDBFontData GetFont()
		{
			return m_data.fontData;
		}
		
		public ArrayList fields 
		{
			get { return m_data.fields; }
		}
	}	
	
	public class SDBHeaderFooterLine
	{
		protected Data.SDBHeaderFooterLineData m_data ;
		protected int m_height = 0 ;
		
		protected ArrayList m_cols = new ArrayList();
		public ArrayList columns {
			get { return m_cols; }
		}
		
		public int height {
			get { return m_height; }
		}

		public SDBHeaderFooterLine( Data.SDBHeaderFooterLineData line )
		{
			m_data = line ;
		}
		
		/// <summary>
		/// Fixed-height lines keep the stored height unconverted here, while UpdateBounds converts
		/// it with MM_INCH. Auto-height lines take the tallest cell height, read right after each
		/// cell's Build.
		/// </summary>
		public void Build( Data.SDBTableSettingsData table )
		{
			m_cols.Clear();
			if( m_data!=null ) {
				if( m_data.autoHeight ) {
					m_height = 0;
				}
				else {
					m_height = m_data.height; 
				}
				foreach( Data.SDBHeaderFooterCellData cell in m_data.cols ) {
					SDBHeaderFooterCell col = new SDBHeaderFooterCell(cell);
					col.Build(table);
					if( m_data.autoHeight && m_height < col.height) {
						m_height = col.height;
					}
					m_cols.Add(col);
				}
				//set to all cols same height
				foreach( SDBHeaderFooterCell col in m_cols ) {
					col.height = m_height;
				}
			}
		}
		
		/// <summary>
		/// For auto height, the line height is the tallest measured cell: cells of 12, 20 and 0
		/// give 20. Every cell is then given that height.
		/// </summary>
		public void UpdateBounds(System.Drawing.Graphics g)
		{
			if( m_data!=null ) {
				if( m_data.autoHeight ) {				
					m_height = 0;
					foreach( SDBHeaderFooterCell col in m_cols ) {
						col.UpdateBounds(g);
						if( m_height < col.height ) {
							m_height = col.height;
						}
					}
				}
				else {
					m_height = SDBTableSettings.MM_INCH(m_data.height);
				}
				//set to all cols same height
				foreach( SDBHeaderFooterCell col in m_cols ) {
					col.height = m_height;
				}
			}
		}

		/// <summary>
		/// Each cell gets a third of the width by integer division, so a width of 100 gives 33 per
		/// cell and leaves 1 unused on the right. Cells are placed left to right one third apart,
		/// whatever their number.
		/// </summary>
		public void Draw( System.Drawing.Graphics g, int boundsX, int boundsY, int boundsW, int boundsH )
		{
			int colWidth = boundsW / 3 ;
			foreach( SDBHeaderFooterCell col in m_cols ) {
				col.Draw(g,boundsX,boundsY,colWidth,boundsH);
				boundsX += colWidth;
			}
		}
	}	
}
