/*
 * Wraps a cell-content configuration record for drawing. The constructor sizes one font slot per
 * field and one brush slot per background colour. Init must then run to initialise the record and
 * fill those slots before any getter is used. Geometry and visibility properties read straight
 * through to the record, while the Get methods hand out the prepared fonts, brushes and string
 * formats by index.
 */
using System;
using System.Drawing;

namespace Sytaria.Presentation
{
	public class SDBCellContentCfg
	{
		protected Data.SDBCellContentCfgData m_cfgData ;
		public Data.SDBCellContentCfgData cfgData {
			get { return m_cfgData ;}
		}
		protected Sytaria.SDBGraphics.SDBFont [] m_font ;
		protected Brush [] m_backBrush ;
		
		protected SDBTableSettings m_table ;
		public SDBTableSettings table {
			get { return m_table ;}
		}
		
		public int nbColumns {
			get { return Data.SDBCellContentCfgData.nbColumns ; }
		}
		
		public int nbLines {
			get { return Data.SDBCellContentCfgData.nbLines ; }
		}
		
		public int actualColumnsNumber {
			get { return m_cfgData.actualColumnsNumber ; }
		}
		 
		public int actualLinesNumber {
			get { return m_cfgData.actualLinesNumber ; }
		}

		public bool [] visible {
			get { return m_cfgData.visible; }
		}
		
		public int XOrg {
			get { return m_cfgData.XOrg ; }
		}
		
		public int YOrg {
			get { return m_cfgData.YOrg ; }
		}
		
		public int [] X {
			get { return m_cfgData.X ; }
		}
		
		public int [] Y {
			get { return m_cfgData.Y ; }
		}
		
		public int nbFields {
			get { return m_cfgData.nbFields ;}
		}
		
		public SDBCellContentCfg( SDBTableSettings table, Data.SDBCellContentCfgData cfgData )
		{
			m_cfgData = cfgData ;
			m_table   = table   ;
			
			// Both arrays are sized from the record's counts at construction, and Init fills them
			// by the same counts, so those counts must not change between the two calls.
			m_font = new Sytaria.SDBGraphics.SDBFont [m_cfgData.nbFields] ;
			m_backBrush = new Brush [m_cfgData.nbBackColors];
		}

		public void Init()
		{
			m_cfgData.Init();
			for( int i=0; i<m_cfgData.nbFields;i++ )
				m_font[i] = new Sytaria.SDBGraphics.SDBFont(m_cfgData.fontData[i]);

			for( int i=0; i<m_cfgData.nbBackColors;i++ )
				m_backBrush[i] = new SolidBrush(m_cfgData.backColorData[i].color);
		}

		/// <summary>
		/// The text brush comes from the field's font, and index is a field number that is not
		/// range-checked.
		/// </summary>
		public Brush GetBrush( int index )
		{
			return m_font[index].brush;
		}

		/// <summary>
		/// Maps a signed index onto the background brushes. Zero gives slot 0, a positive n gives
		/// slot 3+n and a negative n gives slot 4+n, so 1 gives slot 4, -1 gives slot 3 and -3
		/// gives slot 1. An index that lands outside the array raises an exception that is caught
		/// here, and the window system brush is returned instead.
		/// </summary>
		public Brush GetBackColorFromChi2( int index )
		{
			try
			{
				if( index>0 )
					return m_backBrush[3+index];
				if( index<0 )
					return m_backBrush[4+index];
				return m_backBrush[0];
			}catch(Exception){}
			return SystemBrushes.Window ;
		}
		
		/// <summary>
		/// Slot 0 is the default background. When there are no background colours the array is
		/// empty, so the indexing throws and the window brush is returned.
		/// </summary>
		public Brush GetBackColor()
		{
			try
			{
				return m_backBrush[0];
			}catch(Exception){}
			return SystemBrushes.Window ;
		}
		
		public Font GetFont( int index )
		{
			return m_font[index].font;
		}
		
		public StringFormat GetStringFormat( int index )
		{
			return m_font[index].stringFormat ;
		}
	}
	
}
