/*
 * Holds the settings and computed data of one cross-tabulated table style: page setup, display
 * options, the page, vertical and horizontal header configs, count and mean cell configs, and the
 * data cube loaded from the request together with the arrays derived from it. Build runs the
 * pipeline in a fixed order: build the headers, link their expressions, load the cube, fill the
 * dynamic-cell arrays, mark empty cells, run the tests chosen in the count and mean configs, then
 * round percentages so that groups sum to 100. Tests work on elementary tables, which are runs of
 * columns and lines sharing a parent, built per page and filled into m_tests. StartTransaction,
 * Commit and Rollback save and restore the editable settings around an edit, and ToXML and Load
 * persist them as a tablestyle element.
 */
using System;
using System.Collections;
using System.Xml;
using System.Drawing;
using System.Globalization;

using Sytaria.Utils;
using System.Text;
using Sytaria.SDBGraphics;
using Sytaria.Study;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Presentation.TableCells;

using SyneTia.Core;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBTableSettingsData.
	/// </summary>
    public class SDBTableSettingsData
	{
		#region Members
		private string m_styleName;
		/// <summary>
		/// Source of the cube, its dimension lengths and the default weighting. The parameterless
		/// constructor leaves it null, so it must be set through request before Build, ComputeTests
		/// or any weighting check runs.
		/// </summary>
		private SDBRequest m_request;

		/// <summary>
		/// Set by StartTransaction and cleared by Commit or Rollback. While it is set, further
		/// StartTransaction calls do nothing, so the first snapshot is the one Rollback restores.
		/// </summary>
		private bool m_inTransaction=false;

        /// <summary>
        /// Created empty. The indexStyles getter and Load fill it from defaults whenever it has no
        /// entries.
        /// </summary>
        private SDBIndexStylesData m_indexStyles = new SDBIndexStylesData();

        /// <summary>
        /// Indexed [page cellIndex, column cellIndex, line cellIndex, slot]. Slot 0 is read as a
        /// count or a mean, slot 1 as the standard deviation in mean tests and as the value
        /// AdjustPercentagesH rounds, and slot 2 as the mean's base count and as the value
        /// AdjustPercentagesV rounds. It is null when LoadCube fails or CheckEmpty hit an
        /// exception.
        /// </summary>
        private double[, , ,] m_cube;

        /// <summary>
        /// Test results indexed [page, column, line]. ComputeTests fills it with NaN so untested
        /// cells stay NaN, and sets it to null when there is no cube or no test is selected.
        /// </summary>
        private double[,,] m_tests;
		/// <summary>
		/// Values of dynamic columns, indexed [page cellIndex, dynamic column number, line
		/// cellIndex]. NaN marks a cell with no computed value, which CheckEmptyColumn reads as
		/// empty.
		/// </summary>
		private double[,,] m_vDynaCells;
		/// <summary>
		/// Values of dynamic lines, indexed [page cellIndex, column cellIndex, dynamic line
		/// number]. Unfilled entries stay NaN.
		/// </summary>
		private double[,,] m_hDynaCells;

		/// <summary>
		/// A position in m_pHeader.allCells, which can differ from that page's cellIndex used to
		/// index the cube.
		/// </summary>
		private int m_currentPageIndex=0;
		private SDBTableCellData m_currentPage;

		private SDBTablePHeaderData m_pHeader;
		private SDBTableVHeaderData m_vHeader;
		private SDBTableHHeaderData m_hHeader;

		/// <summary>
		/// Count and mean cell configs. Their test fields decide which tests ComputeTests runs, and
		/// the count config also carries the switches read by AdjustPercentages.
		/// </summary>
		private SDBCellContentCfgDataCount m_ND;
		private SDBCellContentCfgDataMean  m_MD;

		/// <summary>
		/// Filled by BuildElementaryTables. Each build clears it first, so it only holds the tables
		/// of the last category built.
		/// </summary>
		private ArrayList m_elementaryTables = new ArrayList();

		private SDBColorData m_backColor = new SDBColorData(255,255,255);
		/// <summary>
		/// Significance rule from 0 to 4. Rule 0 marks 95% and above as strong and 90% as weak, and
		/// rule 1 marks 99% as strong and 95% as weak. Rules 2, 3 and 4 record only results at or
		/// above 90, 95 or 99%, with no weak level. In the pair-wise tests, other values record
		/// nothing. GetWeightFromThreshold also turns this value into a critical value.
		/// </summary>
		private int m_threshold=0;
		private int m_copyThreshold;

		private bool m_displayPercentSign;
		private bool m_copyDisplayPercentSign;
		private bool m_useBackColorsForChi2;
		private bool m_copyUseBackColorsForChi2;
		
		// Empty Cells
		private char m_characterForEmptyCells = ' ';
		private char m_copyCharacterForEmptyCells;
				
		// Header/Footer
		private SDBHeaderFooterData m_pageHeader;
		private SDBHeaderFooterData m_pageFooter;

		// Page Setup
		private ETableSplitDirection m_direction;
		private bool m_autoAdjust;
		private bool m_centerH;
		private bool m_centerV;
		private int m_marginTop;
		private int m_marginBottom;
		private int m_marginLeft;
		private int m_marginRight;
		private int m_marginUnits;
		private int m_pageNumberStart;
		private bool m_landscape=false;
		
		// Printing Infos
		private int m_printingCurrentDataPage;
		/// <summary>
		/// Printing state exposed through properties. This class only stores it, apart from
		/// formatting m_printingDateTime.
		/// </summary>
		private int m_printingCurrentPage;
		private int m_printingTotalPages;
		private SDBPrinterPage m_printingCurrentPrinterPage;
		private DateTime m_printingDateTime;
		private string m_printer="";
								
		// Page Setup
		private ETableSplitDirection m_copyDirection;
		/// <summary>
		/// These m_copy fields, together with m_copyThreshold, m_copyDisplayPercentSign,
		/// m_copyUseBackColorsForChi2 and m_copyCharacterForEmptyCells above, hold the values saved
		/// by StartTransaction and written back by Rollback.
		/// </summary>
		private bool m_copyAutoAdjust;
		private bool m_copyCenterH;
		private bool m_copyCenterV;
		private int m_copyMarginTop;
		private int m_copyMarginBottom;
		private int m_copyMarginLeft;
		private int m_copyMarginRight;
		private int m_copyPageNumberStart=1;
		private int m_copyMarginUnits;

		/// <summary>
		/// Set once AdjustPercentagesV or AdjustPercentagesH has written its rounding into m_cube,
		/// so the rounding is not applied twice. LoadCube clears both flags when it takes a new
		/// cube.
		/// </summary>
		private bool m_vPercentagesAdjusted=false;
		private bool m_hPercentagesAdjusted=false;
		#endregion

		#region Properties
        /// <summary>
        /// Returns the live array rather than a copy, so callers see the values AdjustPercentages
        /// may have rounded in place.
        /// </summary>
        public double[, , ,] cube
		{
            get { return m_cube; }
		}

        public double[,,] tests
		{
			get { return m_tests; }
		}

		public double[,,] vDynaCells
		{
			get { return m_vDynaCells; }
		}

		public double[,,] hDynaCells
		{
			get { return m_hDynaCells; }
		}

		/// <summary>
		/// Set to -1 only inside SetCurrentPage while it searches. After that call returns, it is 0
		/// or the matched position.
		/// </summary>
		public int currentPageIndex
		{
			get { return m_currentPageIndex; }
		}

		public SDBTableCellData currentPage
		{
			get { return m_currentPage; }
		}
		
		
		/// <summary>
		/// Style name accessor.
		/// </summary>
		public string styleName {
			get {			
				return m_styleName;
			}
			set {
				m_styleName = value;
			}
		}

		public SDBRequest request {
			get { return m_request; }
			set	{ m_request = value;}
		}
		
		public SDBTablePHeaderData pHeader
		{
			get { return m_pHeader; }
		}
		
		public SDBTableVHeaderData vHeader
		{
			get { return m_vHeader; }
		}

		public SDBTableHHeaderData hHeader
		{
			get { return m_hHeader; }
		}

        /// <summary>
        /// Fills the set from defaults the first time it is read while empty, so readers never get
        /// an empty set. ToXML and Commit use the field directly and bypass this fill.
        /// </summary>
        public SDBIndexStylesData indexStyles
        {
            get
            {
                if (m_indexStyles.Count == 0)
                {
                    m_indexStyles.InitFromDefault();
                }
                return m_indexStyles;
            }
        }

		/// <summary>
		/// Exposed as the base config type. AdjustPercentages casts it back to the count config to
		/// reach the adjustment switches.
		/// </summary>
		public SDBCellContentCfgData ND
		{
			get { return m_ND; }
		}

		public SDBCellContentCfgData MD
		{
			get { return m_MD; }
		}

		public SDBColorData backColor
		{
			get  { return m_backColor; }
		}

		public int threshold
		{
			get {return m_threshold;}
			set {m_threshold= value;}
		}

		public bool DisplayPercentSign
		{
			get{return m_displayPercentSign;}
			set{m_displayPercentSign=value;}
		}

		public bool UseBackColorsForChi2
		{
			get{return m_useBackColorsForChi2;}
			set{m_useBackColorsForChi2 = value;}
		}

		public char characterForEmptyCells
		{
			get{return m_characterForEmptyCells;}
			set{m_characterForEmptyCells = value;}
		}
		
		// Printing Infos
		public int printingCurrentDataPage
		{
			get {return m_printingCurrentDataPage;}
			set {m_printingCurrentDataPage=value;}
		}

		public int printingCurrentPage
		{
			get { return m_printingCurrentPage; }
			set{m_printingCurrentPage = value;}
		}

		public int printingTotalPages
		{
			get { return m_printingTotalPages; }
			set{m_printingTotalPages=value;}
		}

		public SDBPrinterPage printingCurrentPrinterPage
		{
			get {return m_printingCurrentPrinterPage;}
			set {m_printingCurrentPrinterPage=value;}
		}

		/// <summary>
		/// Write-only. The value is read back only as formatted strings through printingDate and
		/// printingTime.
		/// </summary>
		public DateTime printingDateTime
		{
			set{m_printingDateTime = value;}
		}

		/// <summary>
		/// Uses the invariant culture, so the result is day/month/four-digit-year with slashes
		/// whatever the machine's culture is.
		/// </summary>
		public string printingDate
		{
			get { return m_printingDateTime.ToString("dd/MM/yyyy",DateTimeFormatInfo.InvariantInfo); }
		}

		/// <summary>
		/// The "t" pattern of the invariant culture gives hours and minutes in 24-hour form, for
		/// example 14:05.
		/// </summary>
		public string printingTime
		{
			get { return m_printingDateTime.ToString("t",DateTimeFormatInfo.InvariantInfo); }
		}

		public bool landscape
		{
			get { return m_landscape; }
			set{m_landscape = value;}
		}

		public string Printer
		{
			get { return m_printer; }
			set{m_printer = value;}
		}

		public int marginTop
		{
			get {return m_marginTop;}
			set {m_marginTop=value;}
		}

		public int marginBottom
		{
			get {return m_marginBottom;}
			set {m_marginBottom=value;}
		}

		public int marginLeft
		{
			get {return m_marginLeft;}
			set {m_marginLeft=value;}
		}

		public int marginRight
		{
			get {return m_marginRight;}
			set {m_marginRight=value;}
		}

		public int marginUnits
		{
			get {return m_marginUnits;}
			set {m_marginUnits=value;}
		}

		public ETableSplitDirection direction
		{
			get {return m_direction;}
			set {m_direction=value;}
		}

		public bool autoAdjust
		{
			get {return m_autoAdjust;}
			set {m_autoAdjust=value;}
		}

		public bool centerH
		{
			get {return m_centerH;}
			set {m_centerH=value;}
		}
		
		public bool centerV
		{
			get {return m_centerV;}
			set {m_centerV=value;}
		}
		
		public int pageNumberStart
		{
			get {return m_pageNumberStart;}
			set {m_pageNumberStart=value;}
		}

		public SDBHeaderFooterData header
		{
			get {return m_pageHeader;}
		}

		public SDBHeaderFooterData footer
		{
			get {return m_pageFooter;}
		}
		
		#endregion

		#region Constructor destructor
		/// <summary>
		/// Each header and cell-content config gets a back-reference to this instance. The page
		/// header and footer are built without one.
		/// </summary>
		public SDBTableSettingsData(SDBRequest request)
		{
			m_request = request;
			m_pHeader  = new SDBTablePHeaderData(this);
			m_vHeader  = new SDBTableVHeaderData(this);
			m_hHeader  = new SDBTableHHeaderData(this);
			m_ND       = new SDBCellContentCfgDataCount(this);
			m_MD       = new SDBCellContentCfgDataMean(this);
			m_pageHeader = new SDBHeaderFooterData();
			m_pageFooter = new SDBHeaderFooterData();
		}

		/// <summary>
		/// Same as the other constructor, but m_request stays null until the request property is
		/// set.
		/// </summary>
		public SDBTableSettingsData()
		{
			m_pHeader  = new SDBTablePHeaderData(this);
			m_vHeader  = new SDBTableVHeaderData(this);
			m_hHeader  = new SDBTableHHeaderData(this);
			m_ND       = new SDBCellContentCfgDataCount(this);
			m_MD       = new SDBCellContentCfgDataMean(this);
			m_pageHeader = new SDBHeaderFooterData();
			m_pageFooter = new SDBHeaderFooterData();
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Maps a stored justification code to a StringAlignment: 0 gives Near, 1 Center and 2 Far.
		/// Any other code falls back to Near, the same as 0.
		/// </summary>
		public StringAlignment Alignment(int justify)
		{
			// Left = 0, Right = 2, Center = 1
			switch (justify)
			{
				case 0: return StringAlignment.Near;
				case 1: return StringAlignment.Center;
				case 2: return StringAlignment.Far;
				default: return StringAlignment.Near;
			}
		}


		/// <summary>
		/// Writes one tablestyle element. Every attribute is written before the first child
		/// element, because once a child element is started, attribute writes go to that child.
		/// Booleans are written as 1 or 0, and the split direction and empty-cell character as
		/// integer codes, which is what Load reads back. The method always returns true, and
		/// exceptions from the writer reach the caller.
		/// </summary>
		public bool ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("tablestyle");
			
			xmlWriter.WriteAttributeString("styleName",m_styleName);

			// Page Setup
			xmlWriter.WriteAttributeString("direction", ((int)m_direction).ToString());
			xmlWriter.WriteAttributeString("autoAdjust",m_autoAdjust?"1":"0");
			xmlWriter.WriteAttributeString("centerV",m_centerV?"1":"0");
			xmlWriter.WriteAttributeString("centerH",m_centerH?"1":"0");
			xmlWriter.WriteAttributeString("marginTop", m_marginTop.ToString());
			xmlWriter.WriteAttributeString("marginBottom", m_marginBottom.ToString());
			xmlWriter.WriteAttributeString("marginLeft", m_marginLeft.ToString());
			xmlWriter.WriteAttributeString("marginRight",m_marginRight.ToString());
			xmlWriter.WriteAttributeString("marginUnits",m_marginUnits.ToString());
			xmlWriter.WriteAttributeString("pageNumberStart",m_pageNumberStart.ToString());
			xmlWriter.WriteAttributeString("landscape",m_landscape?"1":"0");
			
			// Significance Tests
			xmlWriter.WriteAttributeString("threshold",m_threshold.ToString());
			
			// Display options
			xmlWriter.WriteAttributeString("displayPercentSign",m_displayPercentSign?"1":"0");
			xmlWriter.WriteAttributeString("useBackColorsForChi2",m_useBackColorsForChi2?"1":"0");
			// Stored as its numeric character code, so a space is written as 32 and Load casts the
			// integer back to a char.
			xmlWriter.WriteAttributeString("characterForEmptyCells",((int)m_characterForEmptyCells).ToString());

			m_vHeader.ToXML(xmlWriter);
			m_hHeader.ToXML(xmlWriter);
			m_ND.ToXML(xmlWriter);
			m_MD.ToXML(xmlWriter);
			m_pageHeader.ToXML(xmlWriter, "header");
			m_pageFooter.ToXML(xmlWriter, "footer");
            // Uses the field rather than the indexStyles getter, so an empty set is written as it
            // is, without defaults.
            m_indexStyles.ToXML(xmlWriter);

			xmlWriter.WriteEndElement();
			return true;
		}

		/// <summary>
		/// Reads the attributes under the same names ToXML writes, then passes each child element
		/// with a known name to its owner and ignores unknown names. Any exception inside the try
		/// is logged and swallowed. Fields read before the failure keep their new values, the rest
		/// keep their old ones, no child element is loaded, and the default index-style fill is
		/// skipped.
		/// </summary>
		public void Load(XmlNode xmlTableStyle)
		{
			// Read outside the try, so it is updated even when a later attribute fails, and an
			// exception here reaches the caller.
			m_styleName = SDBXmlReader.GetString(xmlTableStyle,"styleName");
		
		    try
		    {
			    m_direction = (ETableSplitDirection)SDBXmlReader.GetInt(xmlTableStyle,"direction");
			    m_autoAdjust = SDBXmlReader.GetBool(xmlTableStyle,"autoAdjust");
			    m_centerV = SDBXmlReader.GetBool(xmlTableStyle,"centerV");
			    m_centerH = SDBXmlReader.GetBool(xmlTableStyle,"centerH");
			    m_marginTop = SDBXmlReader.GetInt(xmlTableStyle,"marginTop");
			    m_marginBottom = SDBXmlReader.GetInt(xmlTableStyle,"marginBottom");
			    m_marginLeft = SDBXmlReader.GetInt(xmlTableStyle,"marginLeft");
			    m_marginRight = SDBXmlReader.GetInt(xmlTableStyle,"marginRight");
			    m_marginUnits = SDBXmlReader.GetInt(xmlTableStyle,"marginUnits");
			    m_pageNumberStart = SDBXmlReader.GetInt(xmlTableStyle,"pageNumberStart");
			    m_landscape = SDBXmlReader.GetBool(xmlTableStyle,"landscape");

			    m_threshold = SDBXmlReader.GetInt(xmlTableStyle,"threshold");

			    m_displayPercentSign = SDBXmlReader.GetBool(xmlTableStyle,"displayPercentSign");
			    m_useBackColorsForChi2 = SDBXmlReader.GetBool(xmlTableStyle,"useBackColorsForChi2");
			    // Reverses the integer code written by ToXML.
			    m_characterForEmptyCells = (char)SDBXmlReader.GetInt(xmlTableStyle, "characterForEmptyCells");

			    foreach (XmlNode pagesNode in xmlTableStyle)
			    {
				    if (pagesNode.Name.Equals("tableverticalheaderstyle"))
				    {
					    m_vHeader.Load(pagesNode);
				    }
				    else if (pagesNode.Name.Equals("tablehorizontalheaderstyle"))
				    {
					    m_hHeader.Load(pagesNode);
				    }
				    else if (pagesNode.Name.Equals("CountCellConfig"))
				    {
					    m_ND.Load(pagesNode);
				    }
				    else if (pagesNode.Name.Equals("MeanCellConfig"))
				    {
					    m_MD.Load(pagesNode);
				    }
				    else if (pagesNode.Name.Equals("header"))
				    {
					    m_pageHeader.Load(pagesNode);
				    }
				    else if (pagesNode.Name.Equals("footer"))
				    {
					    m_pageFooter.Load(pagesNode);
				    }
                    else if (pagesNode.Name.Equals("indexStyles"))
                    {
                        m_indexStyles.Load(pagesNode);
                    }
			    }
                // Input with no indexStyles element, or with an empty one, ends up with the
                // default styles rather than none.
                if (m_indexStyles.Count == 0)
                {
                    m_indexStyles.InitFromDefault();
                }
            }
		    catch (Exception ex)
		    {
			    Logger.Error(ex.ToString());
		    }
		}
		#region Transaction management
		/// <summary>
		/// Snapshots the editable state. Each header, cell config, page header and footer and the
		/// index styles save themselves, and the page-setup and display scalars are copied into the
		/// m_copy fields. A call made while a transaction is already open is ignored.
		/// </summary>
		public void StartTransaction() 
		{
			if (!m_inTransaction) 
			{
				m_vHeader.StartTransaction();
				m_hHeader.StartTransaction();
				m_ND.StartTransaction();
				m_MD.StartTransaction();
				m_pageHeader.StartTransaction();
				m_pageFooter.StartTransaction();

				// Page Setup
				m_copyDirection  = m_direction;
				m_copyAutoAdjust = m_autoAdjust;
				m_copyCenterH    = m_centerH;
				m_copyCenterV    = m_centerV;
				m_copyMarginTop  = m_marginTop;
				m_copyMarginBottom = m_marginBottom;
				m_copyMarginLeft = m_marginLeft;
				m_copyMarginRight = m_marginRight;
				m_copyPageNumberStart = m_pageNumberStart;
				m_copyMarginUnits = m_marginUnits;

				m_copyThreshold = m_threshold;
				m_copyDisplayPercentSign = m_displayPercentSign;
				m_copyUseBackColorsForChi2 = m_useBackColorsForChi2;
				m_copyCharacterForEmptyCells = m_characterForEmptyCells;

                m_indexStyles.StartTransaction();

				m_inTransaction=true;
			}
		}

		/// <summary>
		/// Edits go to the live fields, so Commit only tells each sub-object to end its own
		/// transaction and then closes this one. The m_copy fields keep the old values until the
		/// next StartTransaction. Nothing happens when no transaction is open.
		/// </summary>
		public void Commit() 
		{
			if (m_inTransaction) 
			{
				m_vHeader.Commit();
				m_hHeader.Commit();
				m_ND.Commit();
				m_MD.Commit();
				m_pageHeader.Commit();
				m_pageFooter.Commit();
                m_indexStyles.Commit();
				m_inTransaction=false;
			}
		}

		/// <summary>
		/// Restores every sub-object and every snapshotted scalar, then closes the transaction.
		/// Outside a transaction nothing happens, so the m_copy fields are only written back after
		/// a matching StartTransaction.
		/// </summary>
		public void Rollback() 
		{
			if (m_inTransaction) 
			{
				m_vHeader.Rollback();
				m_hHeader.Rollback();
				m_ND.Rollback();
				m_MD.Rollback();

				// Page Setup
				m_direction  = m_copyDirection;
				m_autoAdjust = m_copyAutoAdjust;
				m_centerH    = m_copyCenterH;
				m_centerV    = m_copyCenterV;
				m_marginTop  = m_copyMarginTop;
				m_marginBottom = m_copyMarginBottom;
				m_marginLeft = m_copyMarginLeft;
				m_marginRight = m_copyMarginRight;
				m_pageNumberStart = m_copyPageNumberStart;
				m_marginUnits = m_copyMarginUnits;

				m_threshold = m_copyThreshold;
				m_displayPercentSign = m_copyDisplayPercentSign;
				m_useBackColorsForChi2 = m_copyUseBackColorsForChi2;
				m_characterForEmptyCells = m_copyCharacterForEmptyCells;

				m_pageHeader.Rollback();
				m_pageFooter.Rollback();
                m_indexStyles.Rollback();

				m_inTransaction=false;
			}
		}
		#endregion


		/// <summary>
		/// Copies every style setting from another table, letting each sub-object copy itself
		/// through its own InitFrom. The data cube, request, style name, landscape flag and
		/// printing state are not copied.
		/// </summary>
		public void InitFrom(SDBTableSettingsData table)
		{
			m_vHeader.InitFrom(table.vHeader);
			m_hHeader.InitFrom(table.hHeader);

			m_ND.InitFrom(table.ND);
			m_MD.InitFrom(table.MD);

			m_pageHeader.InitFrom(table.header);
			m_pageFooter.InitFrom(table.footer);

			// Page Setup
			m_direction  = table.direction;
			m_autoAdjust = table.autoAdjust;
			m_centerH    = table.centerH;
			m_centerV    = table.centerV;
			m_marginTop  = table.marginTop;
			m_marginBottom = table.marginBottom;
			m_marginLeft = table.marginLeft;
			m_marginRight = table.marginRight;
			m_pageNumberStart = table.pageNumberStart;
			m_marginUnits = table.marginUnits;

			m_threshold = table.threshold;
			m_characterForEmptyCells = table.characterForEmptyCells;
			m_useBackColorsForChi2 = table.UseBackColorsForChi2;
			m_displayPercentSign = table.DisplayPercentSign;

            // Cloned instead of shared, so later edits to either table's index styles leave the
            // other unchanged. Reading through the source's getter first fills defaults into the
            // source if it was empty.
            m_indexStyles = table.indexStyles.Clone();
		}

		/// <summary>
		/// Copies only one group of settings. Mode 0 copies the headers, cell configs and display
		/// options, and mode 1 copies the page header and footer and the page setup. Mode 2 and any
		/// other value copy nothing.
		/// </summary>
		public void InitFrom(int mode, SDBTableSettingsData table)
		{
			switch(mode)
			{
				case 0: // Display
					m_vHeader.InitFrom(table.vHeader);
					m_hHeader.InitFrom(table.hHeader);

					m_ND.InitFrom(table.ND);
					m_MD.InitFrom(table.MD);

					m_threshold = table.threshold;
					m_displayPercentSign = table.DisplayPercentSign;
					m_useBackColorsForChi2 = table.UseBackColorsForChi2;
					m_characterForEmptyCells = table.characterForEmptyCells;

					m_useBackColorsForChi2 = table.UseBackColorsForChi2;
					m_displayPercentSign = table.DisplayPercentSign;

					break;

				case 1: // Documents Properties
					m_pageHeader.InitFrom(table.header);
					m_pageFooter.InitFrom(table.footer);
				
					m_direction = table.direction;
					m_autoAdjust = table.autoAdjust;
					m_centerH = table.centerH;
					m_centerV = table.centerV;
					m_marginTop = table.marginTop;
					m_marginBottom = table.marginBottom;
					m_marginLeft = table.marginLeft;
					m_marginRight = table.marginRight;
					m_pageNumberStart = table.pageNumberStart;
					m_marginUnits = table.marginUnits;
					break;

				case 2:
					break;
			}
		}

		/// <summary>
		/// Returns null when no style name was set or loaded.
		/// </summary>
		public override string ToString()
		{
			return m_styleName;
		}


        /// <summary>
        /// Returns true when a column has no data on one page. It scans the final, non-dynamic
        /// lines and returns false at the first cell that holds a value. A dynamic column is judged
        /// by m_vDynaCells, where NaN means no value, indexed by the column's renumbered dynamic
        /// index. Other columns read the cube: a cell that isMNB reports as non-null has data when
        /// slot 2 is not NaN. Otherwise, when isMiMaMd is null the cell has data if slot 0 is
        /// non-zero, and when it is non-null if slot 2 is positive. An exception on one line is
        /// logged, and that line counts as empty.
        /// </summary>
        public bool CheckEmptyColumn(int pageIndex, SDBModelItem pageMI, bool dynamic, int columnIndex, SDBModelItem columnMI)
		{
			if (dynamic)
			{
				foreach (SDBTableCellData line in m_hHeader.allCells)
				{
					try
					{
						if (line.final && !line.dynamic && !double.IsNaN(m_vDynaCells[pageIndex, columnIndex, line.cellIndex]))
						{
							return false;
						}
					}
					catch(Exception ex)
					{
						Logger.Error(ex.ToString());
					}
				}
			}
			else
			{
				foreach (SDBTableCellData line in m_hHeader.allCells)
				{
					try
					{
						if (line.final && !line.dynamic)
						{
							if (SDBRequest.isMNB(columnMI,line.MI,pageMI) != null && !double.IsNaN(m_cube[pageIndex,columnIndex,line.cellIndex,2]))
							{
								return false;
							}

							if (SDBRequest.isMNB(columnMI,line.MI,pageMI) == null)
							{
								if (SDBRequest.isMiMaMd(columnMI, line.LMI,pageMI)==null)
								{
									if (m_cube[pageIndex, columnIndex, line.cellIndex, 0] != 0)
									{
										return false;
									}
								}
								else
								{
									if (m_cube[pageIndex,columnIndex,line.cellIndex,2]>0)
									{
										return false;
									}
								}
							}
						}
					}
					catch(Exception ex)
					{
						Logger.Error(ex.ToString());
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Fills line.empty for every page position, visiting the leaves first. A leaf is empty on
		/// page i when CheckFinalEmptyLine finds no data. A parent is the AND of its children, so
		/// children [true, false] and [true, true] give [true, false]. Whenever a non-dynamic line
		/// has data on page i, that page's empty[0] is cleared, so CheckEmpty must allocate
		/// page.empty before calling this.
		/// </summary>
		public void CheckEmptyLine(SDBTableCellData line)
		{
			// The flag arrays are indexed by position in m_pHeader.allCells, while
			// CheckFinalEmptyLine receives the page's cellIndex.
			int maxPageCellIndex = m_pHeader.allCells.Count;
			if (line.children.Count==0)
			{
				line.empty = new bool[maxPageCellIndex];
				for (int i=0;i<maxPageCellIndex;i++)
				{
					SDBTableCellData page = (SDBTableCellData)m_pHeader.allCells[i];
					line.empty[i] = CheckFinalEmptyLine(page.cellIndex,page.MI, line.dynamic, line.cellIndex, line.MI);
					if (!line.empty[i] && !line.dynamic)
					{
						((SDBTableCellData)m_pHeader.allCells[i]).empty[0]=false;
					}
				}
			}
			else
			{
				foreach(SDBTableCellData child in line.children)
				{
					CheckEmptyLine(child);
				}

				line.empty = new bool[maxPageCellIndex];

				for (int i=0;i<maxPageCellIndex;i++)
				{
					bool iempty = true; 

					foreach(SDBTableCellData child in line.children)
					{
						iempty &= child.empty[i];
					}
					line.empty[i] = iempty;
					if (!iempty && !line.dynamic)
					{
						((SDBTableCellData)m_pHeader.allCells[i]).empty[0]=false;
					}
				}
			}
		}

		/// <summary>
		/// Line counterpart of CheckEmptyColumn. It scans the non-dynamic columns and returns false
		/// at the first one with data. A dynamic line reads m_hDynaCells through its renumbered
		/// dynamic index. There is no try/catch here, so an exception goes up to CheckEmpty, which
		/// logs it and sets the cube to null.
		/// </summary>
		public bool CheckFinalEmptyLine(int pageIndex, SDBModelItem pageMI, bool dynamic, int lineIndex, SDBModelItem lineMI)
		{
			if (dynamic)
			{
				foreach (SDBTableCellData column in m_vHeader.allCells)
				{
					if (!column.dynamic && !double.IsNaN(m_hDynaCells[pageIndex, column.cellIndex, lineIndex]))
					{
						return false;
					}
				}
			}
			else
			{
				foreach (SDBTableCellData column in m_vHeader.allCells)
				{
					if (!column.dynamic)
					{
						if (SDBRequest.isMNB(column.MI,lineMI,pageMI) != null && !double.IsNaN(m_cube[pageIndex,column.cellIndex,lineIndex,2]))
						{
							return false;
						}

						if (SDBRequest.isMNB(column.MI,lineMI,pageMI) == null)
						{
							if (SDBRequest.isMiMaMd(column.LMI,lineMI, pageMI)==null)
							{
								if (m_cube[pageIndex,column.cellIndex,lineIndex,0]!=0)
								{
									return false;
								}
							}
							else
							{
								if (m_cube[pageIndex,column.cellIndex,lineIndex,2]>0)
								{
									return false;
								}
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Recomputes the empty flags of every page, column and line. With a cube, pages start as
		/// empty, each column's per-page flags come from CheckEmptyColumn, and then each horizontal
		/// block goes through CheckEmptyLine. An exception is logged and sets m_cube to null, so
		/// the later Build steps see no cube: ComputeTests sets m_tests to null and
		/// AdjustPercentages does nothing. Without a cube the flag arrays are only reallocated at
		/// their sizes, so indexing them by page position elsewhere stays in range.
		/// </summary>
		public void CheckEmpty()
		{
			int maxPageCellIndex = m_pHeader.allCells.Count;
			if (m_cube != null)
			{
				try
				{
					foreach (SDBTableCellData page in m_pHeader.allCells)
					{
						page.empty = new bool[1];
						page.empty[0] = true;
					}

					foreach (SDBTableCellData column in m_vHeader.allCells)
					{
						// Sized by the number of pages and indexed by page position i, while
						// CheckEmptyColumn receives the page's cellIndex.
						column.empty = new bool[maxPageCellIndex];
						for (int i=0;i<maxPageCellIndex;i++)
						{
							SDBTableCellData page = (SDBTableCellData)m_pHeader.allCells[i];
							int pIndex = page.cellIndex;
							page.empty[0] = true;
							column.empty[i] = CheckEmptyColumn(pIndex, page.MI, column.dynamic, column.cellIndex, column.MI);
							if (page.empty[0] && !column.empty[i] && !column.dynamic)
							{
								page.empty[0]=false;
							}

						}
					}

					// Only the top-level blocks are passed here; CheckEmptyLine reaches their
					// descendants by recursion.
					foreach (SDBTableCellData line in m_hHeader.blocks)
					{
						CheckEmptyLine(line);
					}
				}
				catch(Exception ex)
				{
					m_cube=null;
					Logger.Error(ex.ToString());
				}

			}
			else
			{
				// We set all cells as empty, we are waiting next calculation
				// before knowing it
				foreach (SDBTableCellData page in m_pHeader.allCells)
				{
					page.empty = new bool[1];
				}

				foreach (SDBTableCellData column in m_vHeader.allCells)
				{
					column.empty = new bool[maxPageCellIndex];
				}

				foreach (SDBTableCellData row in m_hHeader.allCells)
				{
					row.empty = new bool[maxPageCellIndex];
				}
			}
		}

		/// <summary>
		/// Passes the current page's cellIndex to both headers' SortCells. Does nothing until a
		/// current page has been set. SortLines and SortColumns below do the same for one header
		/// each.
		/// </summary>
		public void Sort()
		{
			if (m_currentPage != null)
			{
				m_vHeader.SortCells(m_currentPage.cellIndex);
				m_hHeader.SortCells(m_currentPage.cellIndex);
			}
		}

		public void SortLines()
		{
			if (m_currentPage != null)
			{
				m_hHeader.SortCells(m_currentPage.cellIndex);
			}
		}

		public void SortColumns()
		{
			if (m_currentPage != null)
			{
				m_vHeader.SortCells(m_currentPage.cellIndex);
			}
		}
		
		/// <summary>
		/// On success, takes the request's cube and clears both adjusted flags, since rounding
		/// applied to an earlier cube does not carry over. On failure the cube becomes null and the
		/// flags stay as they were.
		/// </summary>
		public void LoadCube()
		{
            if (m_request.LoadCubeFromFile())
			{
                m_cube = m_request.cube;

		        m_vPercentagesAdjusted = false;
				m_hPercentagesAdjusted = false;
	        }
	        else
			{
				m_cube = null;
			}
		}

		/// <summary>
		/// The order matters. Expressions must be linked before dynamic cells are evaluated, and
		/// the dynamic arrays must exist before CheckEmpty reads them. The empty flags decide which
		/// columns and lines the tests group. Percentages are rounded last because
		/// AdjustPercentages writes into m_cube, so the tests run on the values as loaded.
		/// </summary>
		public void Build()
		{
			m_pHeader.Build();
			m_vHeader.Build();
			m_hHeader.Build();

			// Each header links its expressions to the other header's cells, so both headers must
			// be built before either call.
			m_vHeader.LinkExpressions(m_hHeader.allCells);
			m_hHeader.LinkExpressions(m_vHeader.allCells);

			LoadCube();

			ComputeDynamicCells();
			CheckEmpty();
			ComputeTests();

			AdjustPercentages();
		}

		/// <summary>
		/// Finds the page cell with the same refIndex and selects it through the index overload,
		/// which also refreshes the vertical header's elementary tables. When no page matches, it
		/// falls back to the first page without that refresh. At least one page must exist, because
		/// allCells[0] on an empty list throws.
		/// </summary>
		public void SetCurrentPage(SDBTableCellData page)
		{
			m_currentPage = null;
			m_currentPageIndex = -1;
			foreach(SDBTableCellData child in m_pHeader.allCells)
			{
				if (child.refIndex==page.refIndex)
				{
					m_currentPage = child;
					m_currentPageIndex = m_pHeader.allCells.IndexOf(child);
					break;
				}
			}

			if (m_currentPageIndex != -1)
			{
				SetCurrentPage(m_currentPageIndex);
			}
			else
			{
				m_currentPage=m_pHeader.allCells[0] as SDBTableCellData;
				m_currentPageIndex=0;
			}
		}

		/// <summary>
		/// pageIndex is a position in m_pHeader.allCells and must be in range, or the ArrayList
		/// indexer throws.
		/// </summary>
		public void SetCurrentPage(int pageIndex)
		{
			// Set the current page
			m_currentPage=(SDBTableCellData)m_pHeader.allCells[pageIndex];
			m_currentPageIndex=pageIndex;

			// Resort (Depth move)
			m_vHeader.UpdateElementaryTables(m_currentPageIndex);
		}

		/// <summary>
		/// Advances one position and returns true. At the last page, or when there are no pages, it
		/// returns false and leaves the selection unchanged.
		/// </summary>
		public bool GoToNextPage()
		{
			if (m_currentPageIndex<m_pHeader.allCells.Count-1)
			{
				m_currentPageIndex++;
				this.SetCurrentPage(m_currentPageIndex);
				return true;
			}
			return false;
		}

        /// <summary>
        /// Fills the first d1 x d2 x d3 entries with NaN, the value the emptiness checks read as no
        /// data. The sizes must not exceed the array's dimensions.
        /// </summary>
        public void ResetArray(double[,,] array, int d1, int d2, int d3)
		{
			for (int f1 = 0; f1 < d1; f1++)
				for (int f2 = 0; f2 < d2; f2++)
					for (int f3 = 0; f3 < d3; f3++)
						array[f1, f2, f3] = Double.NaN;
		}

		/// <summary>
		/// Rebuilds both dynamic-cell arrays from scratch. The dynamic cells of each header are
		/// collected and renumbered 0..n-1 in their cellIndex, so they can index the array's
		/// dynamic dimension. Each expression is then evaluated against m_cube for every page and
		/// every cell of the other header. The page dimension is sized GetMaxCellIndex()+1 because
		/// it is indexed by page cellIndex, not by position. For example, 3 dynamic columns, 10
		/// horizontal cells and a largest page cellIndex of 1 give a 2 x 3 x 10 array, all NaN
		/// before filling.
		/// </summary>
		public void ComputeDynamicCells()
		{
			//
			// Vertical
			
			// Get dynamic cells containers
			ArrayList dcAll = new ArrayList();
			m_vHeader.GetDynamicCells(dcAll);

			// Size container
			m_vDynaCells = new double[m_pHeader.GetMaxCellIndex()+1, dcAll.Count, m_hHeader.allCells.Count];
			ResetArray(m_vDynaCells, m_pHeader.GetMaxCellIndex()+1, dcAll.Count, m_hHeader.allCells.Count);

			// Fill dynamic cells
			int count = 0;
			foreach (SDBTableCellData dynaCell in dcAll)
			{
				// Overwrites the cell's cellIndex. From here on it indexes the dynamic dimension
				// of m_vDynaCells, not the cube.
				dynaCell.cellIndex = count++;
				foreach (SDBTableCellData hLineData in m_hHeader.allCells)
				{
					// Only final, non-dynamic lines get values; all other lines keep NaN in this
					// array.
					if (hLineData.final && !hLineData.dynamic)
					{
						foreach (SDBTableCellData pSSData in m_pHeader.allCells)
						{
							if (SDBRequest.isMNB(dynaCell.MI,hLineData.MI,pSSData.MI)==null)
                                m_vDynaCells[pSSData.cellIndex, dynaCell.cellIndex, hLineData.cellIndex] = dynaCell.expression.GetValue(dynaCell.references, m_cube, pSSData.cellIndex, dynaCell.cellIndex, hLineData.cellIndex, 0);
							else
                                m_vDynaCells[pSSData.cellIndex, dynaCell.cellIndex, hLineData.cellIndex] = dynaCell.expression.GetValue(dynaCell.references, m_cube, pSSData.cellIndex, dynaCell.cellIndex, hLineData.cellIndex, 0);
                        }
					}
				}
			}

			dcAll.Clear();

			//
			// Horizontal
			
			// Get dynamic cells containers
			ArrayList dcAll2 = new ArrayList();
			m_hHeader.GetDynamicCells(dcAll2);

			// Size container
			m_hDynaCells = new double[m_pHeader.GetMaxCellIndex()+1, m_vHeader.allCells.Count, dcAll2.Count];
			ResetArray(m_hDynaCells, m_pHeader.GetMaxCellIndex()+1, m_vHeader.allCells.Count, dcAll2.Count);

			// Fill dynamic cells
			count = 0;
			foreach (SDBTableCellData dynaCell in dcAll2)
			{
				dynaCell.cellIndex = count++;
				// Unlike the vertical pass, every vertical cell is evaluated here, whether final
				// or dynamic or not.
				foreach (SDBTableCellData hColumnData in m_vHeader.allCells)
				{
					foreach (SDBTableCellData pSSData in m_pHeader.allCells)
					{
						if (SDBRequest.isMNB(hColumnData.MI,dynaCell.MI,pSSData.MI)==null)
                            m_hDynaCells[pSSData.cellIndex, hColumnData.cellIndex, dynaCell.cellIndex] = dynaCell.expression.GetValue(dynaCell.references, m_cube, pSSData.cellIndex, hColumnData.cellIndex, dynaCell.cellIndex, 0);
						else
                            m_hDynaCells[pSSData.cellIndex, hColumnData.cellIndex, dynaCell.cellIndex] = dynaCell.expression.GetValue(dynaCell.references, m_cube, pSSData.cellIndex, hColumnData.cellIndex, dynaCell.cellIndex, 0);
					}
				}
			}
			dcAll2.Clear();
		}


		/// <summary>
		/// Runs the tests selected in the count and mean configs. When either config selects a
		/// test, m_tests is reallocated and filled with NaN. The count tests run first, then the
		/// mean tests. Each group rebuilds m_elementaryTables for its category before calling its
		/// Eval method, and both groups write into the same m_tests. With no cube, or with no test
		/// selected, m_tests becomes null.
		/// </summary>
		public void ComputeTests()
		{
			if (m_cube!=null)
			{
				if (m_ND.test!=SDBElementaryTestFactory.NONE || m_MD.test!=SDBElementaryTestFactory.NONE)
				{
					// Sized by the request's page, column and line lengths, while the tests index
					// it by cellIndex values.
					m_tests = new double[m_request.pageLength,m_request.columnLength,m_request.lineLength];
					for (int f1 = 0; f1 < m_request.pageLength; f1++)
						for (int f2 = 0; f2 < m_request.columnLength; f2++)
							for (int f3 = 0; f3 < m_request.lineLength; f3++)
								m_tests[f1, f2, f3] = Double.NaN;

					foreach (SDBTableCellData node in m_vHeader.allCells)
					{
						node.children.Clear();
					}

					if (m_ND.test>SDBElementaryTestFactory.NONE)
					{
                        BuildElementaryTables("ND",m_ND.test);
						switch(m_ND.test)
						{
							case SDBElementaryTestFactory.CHI2:	EvalChi2();	break;
							case SDBElementaryTestFactory.PROP:	EvalProportions(); break;
							case SDBElementaryTestFactory.CIV:	EvalCIV();	break;
							case SDBElementaryTestFactory.CIH:	EvalCIH();	break;
						}
					}

					if (m_MD.test>SDBElementaryTestFactory.NONE)
					{
                        // Rebuilding clears the tables made for the count tests, so only the mean
                        // tables are evaluated here.
                        BuildElementaryTables("MD",m_MD.test);
						switch(m_MD.test)
						{
							case SDBElementaryTestFactory.MM:	EvalMeans();	break;
							case SDBElementaryTestFactory.CIM:	EvalCI();	break;
						}
					}
				}
				else
				{
					m_tests = null;
				}
			}
			else
			{
				m_tests = null;
			}
		}

		#region Build Tests
		/// <summary>
		/// Splits the final lines shown on this page into runs of consecutive lines that share a
		/// parent. It adds one elementary table per run, each paired with the given column run and
		/// its totals. A line hidden as empty on this page is skipped unless the horizontal header
		/// displays empty cells. The last run is always added, even when it is empty because no
		/// line qualified.
		/// </summary>
		private void BuildElementaryTablesLinesForMTests(SDBTableCellData pageData, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();

			int pageIndex = m_pHeader.allCells.IndexOf(pageData);

			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true && (m_hHeader.displayEmpty || !line.empty[pageIndex]))
				{
					if (lastLine != null && lastLine.parent != line.parent)
					{
						// The final argument tells the table whether the request has a default
						// weighting.
						m_elementaryTables.Add(new SDBElementaryTable(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, m_request.vDefaultWeighting != null));
						lines.Clear();
					}
					lines.Add(line);
					lastLine = line;
				}
			}
			m_elementaryTables.Add(new SDBElementaryTable(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, m_request.vDefaultWeighting != null));
		}
		/// <summary>
		/// Builds the line runs for count tests and also records totals per run. The first T line
		/// and the first A line of each weighting fill the W slot when LMI.weight is false and the
		/// UW slot when it is true. For ARRAYCHI2 the first NT lines fill the NT slots the same
		/// way. When filter is on, plain members are limited to D, LO and N lines. Empty flags are
		/// not consulted here. A line without an LMI joins nothing and leaves lastLine unchanged,
		/// but can still close a run.
		/// </summary>
		private void BuildElementaryTablesLinesForNTests(SDBTableCellData pageData, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, SDBTableCellData columnNTUW, SDBTableCellData columnNTW, string category, bool filter)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();
			SDBTableCellData lineTUW = null;
			SDBTableCellData lineTW = null;
			SDBTableCellData lineAUW = null;
			SDBTableCellData lineAW = null;
			SDBTableCellData lineNTUW = null;
			SDBTableCellData lineNTW = null;

			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true)
				{
					if (lastLine != null && lastLine.parent != line.parent)
					{

						m_elementaryTables.Add(new SDBElementaryTable(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, lines, lineTUW, lineTW, lineAUW, lineAW, lineNTUW, lineNTW, m_request.vDefaultWeighting!=null));
						// Totals belong to a single run, so the slots are reset together with the
						// list.
						lineNTW=null;
						lineNTUW=null;
						lineAW = null;
						lineAUW = null;
						lineTW = null;
						lineTUW = null;
						lines.Clear();
					}
					if (line.LMI != null)
					{
						if (!filter || line.LMI.option==EModelItemOption.D || line.LMI.option==EModelItemOption.LO || line.LMI.option==EModelItemOption.N)
						{
							lines.Add(line);
						}

						if (line.LMI.option==EModelItemOption.T)
						{
							if (!line.LMI.weight)
							{
								if (lineTW==null)
									lineTW=line;
							}
							else
							{
								if (lineTUW==null)
									lineTUW=line;
							}
						}
						else if (line.LMI.option==EModelItemOption.A)
						{
							lines.Add(line);

							if (!line.LMI.weight)
							{
								if (lineAW==null)
									lineAW=line;
							}
							else
							{
								if (lineAUW==null)
									lineAUW=line;
							}
						}
						else if (category=="ARRAYCHI2" && line.LMI.option==EModelItemOption.NT)
						{
							lines.Add(line);

							if (!line.LMI.weight)
							{
								if (lineNTW==null)
									lineNTW=line;
							}
							else
							{
								if (lineNTUW==null)
									lineNTUW=line;
							}
						}
						lastLine = line;
					}
				}
			}

			m_elementaryTables.Add(new SDBElementaryTable(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, lines, lineTUW, lineTW, lineAUW, lineAW, lineNTUW, lineNTW, m_request.vDefaultWeighting!=null));
		}

		/// <summary>
		/// Groups the vertical header's cells into runs that share a parent. Each time the parent
		/// changes, the finished run and its total columns go to the line builder for the category,
		/// which adds one table per line run. So 2 column runs and 3 line runs give 6 tables per
		/// page. Visible columns shown on the page join as members; A columns, and NT columns for
		/// ARRAYCHI2, join regardless of visibility. An unknown category builds nothing. filter
		/// depends on the numeric order of the SDBElementaryTestFactory codes, and ARRAYCHI2 never
		/// sets it.
		/// </summary>
		private void BuildElementaryTablesColumns(SDBTableCellData pageData, string category, int test)
		{
			int pageIndex = m_pHeader.allCells.IndexOf(pageData);

			SDBTableCellData lastColumn = null;
			
			ArrayList columns = new ArrayList();
			SDBTableCellData columnTUW = null;
			SDBTableCellData columnTW = null;
			SDBTableCellData columnAUW = null;
			SDBTableCellData columnAW = null;
			SDBTableCellData columnNTUW = null;
			SDBTableCellData columnNTW = null;

			// only 'd', 'lo' and 'n' questions for CHI2, Proportion and Means Test
			bool filter = (category == "ND" && test <= SDBElementaryTestFactory.PROP) || (category == "MD" && test <= SDBElementaryTestFactory.MM);

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (lastColumn != null && lastColumn.parent != column.parent) // Create Elementary Table
				{
					if ("ND"==category)
					{
						BuildElementaryTablesLinesForNTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, category, filter);
					}
					if ("MD"==category)
					{
						BuildElementaryTablesLinesForMTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW);
					}
					if ("ARRAYCHI2"==category)
					{
						BuildElementaryTablesLinesForNTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, category, filter);
					}

					columnNTW=null;
					columnNTUW=null;
					columnAW = null;
					columnAUW = null;
					columnTW = null;
					columnTUW = null;
					columns.Clear();
				}
				if (column.LMI != null)
				{
					if (column.visible && (m_vHeader.displayEmpty || !column.empty[pageIndex]))
					{
						if (!filter || (column.LMI.option==EModelItemOption.D || column.LMI.option==EModelItemOption.LO || column.LMI.option==EModelItemOption.N))
						{
							columns.Add(column);
						}
					}

					if (column.LMI.option==EModelItemOption.T)
					{
						if (!column.LMI.weight)
						{
							if (columnTW==null)
								columnTW=column;
						}
						else
						{
							if (columnTUW==null)
								columnTUW=column;
						}
					}
					else if (column.LMI.option==EModelItemOption.A)
					{
						columns.Add(column);
						if (!column.LMI.weight)
						{
							if (columnAW==null)
								columnAW=column;
						}
						else
						{
							if (columnAUW==null)
								columnAUW=column;
						}
					}
					else if (category=="ARRAYCHI2" && column.LMI.option==EModelItemOption.NT)
					{
						columns.Add(column);
						if (!column.LMI.weight)
						{
							if (columnNTW==null)
								columnNTW=column;
						}
						else
						{
							if (columnNTUW==null)
								columnNTUW=column;
						}
					}

					lastColumn = column;
				}
			}

			if ("ND"==category)
			{
				BuildElementaryTablesLinesForNTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, category, filter);
			}
			if ("MD"==category)
			{
				BuildElementaryTablesLinesForMTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW);
			}
			if ("ARRAYCHI2"==category)
			{
				BuildElementaryTablesLinesForNTests(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, columnNTUW, columnNTW, category, filter);
			}
		}

		/// <summary>
		/// Clears the list, then builds tables for every page in header order, so the tables of all
		/// pages share one list.
		/// </summary>
		private void BuildElementaryTables(string category, int test)
		{
			m_elementaryTables.Clear();
			foreach (SDBTableCellData page in m_pHeader.allCells)
			{
				BuildElementaryTablesColumns(page, category, test);
			}
		}
		#endregion

		#region CHI2 Test



		
		/// <summary>
		/// True when the column, line or page is marked Weighted, checked in that order and
		/// skipping nulls. Otherwise true only when the request has a default weighting.
		/// </summary>
		private bool IsWeighted(SDBTableCellData column, SDBTableCellData line, SDBTableCellData page)
		{
			if (column!=null && column.Weighted)
			{
				return true;
			}
			else if (line!=null && line.Weighted)
			{
				return true;
			}
			else if (page!=null && page.Weighted)
			{
				return true;
			}

			return m_request.vDefaultWeighting!=null;
		}



		/// <summary>
		/// Picks the column and line totals for one cell. When the cell counts as weighted and none
		/// of page, column or line has its LMI weight flag set, the W totals are taken, T before A.
		/// Otherwise the UW totals are taken, T before A, and an unweighted cell falls back to the
		/// W totals. Page, column and line must not be null when the cell is weighted, because
		/// their LMI is read.
		/// </summary>
		private void GetAdequateTotal(SDBTableCellData page, SDBTableCellData column, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, out SDBTableCellData columnT, SDBTableCellData line, SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineAUW, SDBTableCellData lineAW, out SDBTableCellData lineT)
		{
			lineAW = null;
			lineAUW = null;

			if (IsWeighted(column,line, page))
			{
				if (
					(page.LMI==null	 || (page.LMI!=null && !page.LMI.weight)) &&
					(column.LMI==null || (column.LMI!=null && !column.LMI.weight)) &&
					(line.LMI==null || (line.LMI!=null && !line.LMI.weight))
					)
				{
					lineT = lineTW;
					if (lineT == null)
						lineT = lineAW;

					columnT = columnTW;
					if (columnT == null)
						columnT = columnAW;
					return;
				}

				lineT = (lineTUW!=null?lineTUW:lineAUW);
				columnT = (columnTUW!=null?columnTUW:columnAUW);
			}
			else
			{
				lineT = (lineTUW!=null?lineTUW:lineAUW);
				if (lineT == null)
					lineT = (lineTW!=null?lineTW:lineAW);

				columnT = (columnTUW!=null?columnTUW:columnAUW);
				if (columnT == null)
					columnT = (columnTW!=null?columnTW:columnAW);
			}
		}

        /// <summary>
        /// For each count cell (isMNB null) of the run, builds the 2x2 table of this column and
        /// line against the chosen totals and grades its chi-square statistic. Xclw is the grand
        /// total, Xclijw the line's count in the total column, Xcjw the column's count in the total
        /// line, and Xclj the cell count. The test runs only when both margins are non-zero and at
        /// least three of the four expected counts are 5 or more.
        /// </summary>
        private void ComputeChi2(SDBTableCellData page, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData	columnAUW, SDBTableCellData	columnAW, ArrayList lines, SDBTableCellData lineTUW, SDBTableCellData	lineTW, SDBTableCellData	lineAUW, SDBTableCellData	lineAW)
		{
			lineAW = null;
			lineAUW = null;

			foreach (SDBTableCellData	column in columns)
			{
				foreach (SDBTableCellData	line in lines)
				{
					if (SDBRequest.isMNB(column.MI,line.MI,page.MI)==null)
					{
						SDBTableCellData lineT = null;
						SDBTableCellData columnT = null;
						GetAdequateTotal(page, column, columnTUW, columnTW, columnAUW, columnAW, out columnT, line, lineTUW, lineTW, lineAUW, lineAW, out lineT);

						if (lineT!=null && columnT!=null)
						{
							double Xclijw =	m_cube[page.cellIndex, columnT.cellIndex, line.cellIndex,0];
							double Xcjw =	m_cube[page.cellIndex, column.cellIndex, lineT.cellIndex, 0];
							double Xclj =	m_cube[page.cellIndex,column.cellIndex,line.cellIndex,0];
							double Xclw =	m_cube[page.cellIndex,columnT.cellIndex,lineT.cellIndex,0];

							if (Xclijw!=0 && Xcjw!=0)
							{
								int count=0;

								// Expected counts come from the margins. With Xclw 100, Xclijw 40
								// and Xcjw 50 they are 20, 20, 30 and 30, so all four are counted.
								double	Faij =	Xclijw * Xcjw / Xclw;
								if (Faij>=5) count++;
								double	Favj =	Xclijw * (Xclw - Xcjw) / Xclw;
								if (Favj>=5) count++;
								double	Faiv =	Xcjw * (Xclw - Xclijw) / Xclw;
								if (Faiv>=5) count++;
								double	Favv =	(Xclw - Xclijw) * (Xclw - Xcjw) / Xclw;
								if (Favv>=5) count++;

								if (count>=3)
								{
									// Every cell of a 2x2 table deviates by the same amount, so
									// one squared difference times the sum of reciprocals gives
									// the statistic. With Xclj 30 it is 100 * (1/20 + 1/20 + 1/30
									// + 1/30), about 16.7.
									double chi2 = (Xclj - Faij) * (Xclj - Faij) * (1/Faij + 1/Favj + 1/Faiv + 1/Favv);

									double ret=0;
									// The cut points 6.63, 3.84 and 2.71 are the
									// one-degree-of-freedom chi-square critical values at 1%, 5%
									// and 10%, graded 3, 2 and 1.
									if (chi2>=6.63) ret = 3;
									else if (chi2>=3.84) ret = 2;
									else if (chi2>=2.71) ret = 1;
									else ret = 0;

									// The sign records the direction, positive when the observed
									// count exceeds the expected one. In the example above, 3 *
									// Sign(30 - 20) stores 3.
									m_tests[page.cellIndex, column.cellIndex, line.cellIndex] = ret * System.Math.Sign(Xclj - Faij);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Groups final lines by parent. D, LO, N and A lines become members, and the first T and A
		/// lines of each weighting become totals. ComputeChi2 is then called for each run against
		/// the column run passed in.
		/// </summary>
		private void ComputeChi2Lines(SDBTableCellData pageData, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();
			SDBTableCellData lineTUW = null;
			SDBTableCellData lineTW = null;
			SDBTableCellData lineAUW = null;
			SDBTableCellData lineAW = null;

			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true)
				{
					if (lastLine != null && lastLine.parent != line.parent)
					{
						ComputeChi2(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, lineTUW, lineTW, lineAUW, lineAW);
						lineAW = null;
						lineAUW = null;
						lineTW = null;
						lineTUW = null;
						lines.Clear();
					}
					if (line.LMI != null)
					{
						if (line.LMI.option==EModelItemOption.D || line.LMI.option==EModelItemOption.LO || line.LMI.option==EModelItemOption.N)
						{
							lines.Add(line);
						}
						else if (line.LMI.option==EModelItemOption.T)
						{
							if (!line.LMI.weight)
							{
								if (lineTW==null)
									lineTW=line;
							}
							else
							{
								if (lineTUW==null)
									lineTUW=line;
							}
						}
						else if (line.LMI.option==EModelItemOption.A)
						{
							lines.Add(line);

							if (!line.LMI.weight)
							{
								if (lineAW==null)
									lineAW=line;
							}
							else
							{
								if (lineAUW==null)
									lineAUW=line;
							}
						}
						lastLine = line;
					}
				}
			}
			ComputeChi2(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, lineTUW, lineTW, lineAUW, lineAW);
		}

		/// <summary>
		/// Column-side grouping for the chi-square route. Each finished column run and its totals
		/// go to ComputeChi2Lines, so every column run is tested against every line run of the
		/// page.
		/// </summary>
		private void ComputeChi2Columns(SDBTableCellData pageData)
		{
			SDBTableCellData lastColumn = null;

			ArrayList columns = new ArrayList();
			SDBTableCellData columnTUW = null;
			SDBTableCellData columnTW = null;
			SDBTableCellData columnAUW = null;
			SDBTableCellData columnAW = null;

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (lastColumn != null && lastColumn.parent != column.parent)
				{
					ComputeChi2Lines(pageData, columns, columnTUW, columnTW, columnAUW, columnAW);

					columnAW = null;
					columnAUW = null;
					columnTW = null;
					columnTUW = null;
					columns.Clear();
				}
				if (column.LMI != null)
				{
					if (column.LMI.option==EModelItemOption.D || column.LMI.option==EModelItemOption.LO|| column.LMI.option==EModelItemOption.N)
					{
						columns.Add(column);
					}
					else if (column.LMI.option==EModelItemOption.T)
					{
						if (!column.LMI.weight)
						{
							if (columnTW==null)
								columnTW=column;
						}
						else
						{
							if (columnTUW==null)
								columnTUW=column;
						}
					}
					else if (column.LMI.option==EModelItemOption.A)
					{
						columns.Add(column);
						if (!column.LMI.weight)
						{
							if (columnAW==null)
								columnAW=column;
						}
						else
						{
							if (columnTUW==null)
								columnAUW=column;
						}
					}
					lastColumn = column;
				}
			}
			ComputeChi2Lines(pageData, columns, columnTUW, columnTW, columnAUW, columnAW);
		}

		/// <summary>
		/// Each elementary table writes its grades into m_tests. The tables must already have been
		/// built for the count category.
		/// </summary>
		public void EvalChi2()
		{
			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeChi2(m_cube, m_tests);
			}
		}
		#endregion

		#region Proportions Test

		/// <summary>
		/// Compares the cell's proportion Xa/Na with the same line's proportion in the total column
		/// columnT. The variance uses the total's proportion, and the sample sizes are the
		/// unweighted bases NaNW and NkNW. A result goes to bit position code, which is 25 when
		/// called from ComputeProportions, following the m_threshold rule. Nothing is recorded
		/// without a total column or when the total base is not positive.
		/// </summary>
		private void ComputeProportionsForTotalColumn(int code, double Xa, double Na, double NaNW, SDBTableCellData page, SDBTableCellData line, SDBTableCellData lineT, SDBTableCellData lineTNW, SDBTableCellData column, SDBTableCellData columnT)
		{
			if (columnT == null) return;

			double Xjk = m_cube[page.cellIndex, columnT.cellIndex, line.cellIndex, 0];
			double Nk = m_cube[page.cellIndex, columnT.cellIndex, lineT.cellIndex, 0];
			double NkNW = m_cube[page.cellIndex, columnT.cellIndex, lineTNW.cellIndex, 0];

			if (Nk > 0)
			{
				double dvz=Math.Sqrt((Xjk / Nk) * (1 - (Xjk / Nk)) * (1 / NkNW + 1 / NaNW));
				// Example: a total proportion of 0.25 with NkNW 200 against a cell proportion of
				// 0.35 with NaNW 100 gives dvz = sqrt(0.25 * 0.75 * 0.015), about 0.053, so p is
				// about 1.89 and the grade is 90.
				double p = Math.Abs((Xjk / Nk) - (Xa / Na)) / dvz;

				double ret = 0;
				if (p > 2.576)
					ret = 99;
				else if (p > 1.96)
					ret = 95;
				else if (p > 1.645)
					ret = 90;

                // Results add up as powers of two. A strong result adds 2^code, and a weak one,
                // which only rules 0 and 1 have, adds 2^(-1-code). With code 3 under rule 0, a 95
                // grade adds 8 and a 90 grade adds 0.0625, so each comparison owns its own bit
                // above or below 1.
                if (m_threshold == 0 && ret >= 90)
                {
                    if (ret >= 95)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                    }
                    else
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                    }
                }
                else if (m_threshold == 1 && ret >= 95)
                {
                    if (ret == 99)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                    }
                    else
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                    }
                }
                else if (m_threshold == 2 && ret >= 90)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else if (m_threshold == 3 && ret >= 95)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
                else if (m_threshold == 4 && ret >= 99)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                }
			}
		}

		/// <summary>
		/// True only when the cell counts as weighted and none of page, column or line has its LMI
		/// weight flag set. This is the same condition under which GetAdequateTotal picks the W
		/// totals. ComputeProportions compares two columns only when this result matches for both.
		/// </summary>
		public bool GetCellWeight(SDBTableCellData page, SDBTableCellData column, SDBTableCellData line)
		{
			if (IsWeighted(column,line, page))
			{
				if ((page.LMI==null || (page.LMI!=null && !page.LMI.weight))
					 && (column.LMI==null || (column.LMI!=null && !column.LMI.weight))
					 && (line.LMI==null || (line.LMI!=null && !line.LMI.weight))
					)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Two-proportion z-test between the cell and the same line in compareToColumn, using the
		/// pooled proportion and the unweighted bases. It runs only when the peer's bases are
		/// non-zero, the two unweighted bases add up to at least 40 and both counts are positive.
		/// The grade is recorded at bit position code under the m_threshold rule.
		/// </summary>
		private void ComputeProportionsForColumnPeer(int code, double Xa, double Na, double NaNW, SDBTableCellData page, SDBTableCellData line, SDBTableCellData lineT, SDBTableCellData lineTNW, SDBTableCellData column, SDBTableCellData compareToColumn)
		{
			if (compareToColumn!=column)
			{
				double Xjk = m_cube[page.cellIndex,compareToColumn.cellIndex,line.cellIndex,0];
				double Nk = m_cube[page.cellIndex,compareToColumn.cellIndex,lineT.cellIndex,0];
				double NkNW = m_cube[page.cellIndex,compareToColumn.cellIndex,lineTNW.cellIndex,0];

				if (Nk!=0 && NkNW!=0)
				{
                    if (NaNW + NkNW >= 40 && Xa > 0 && Xjk > 0)
					{
						// Example: Xa 32 and Na 100 against Xjk 20 and Nk 100, both unweighted
						// bases 100. Ptmp is 0.26, the denominator sqrt(0.26 * 0.74 * 0.02) is
						// about 0.062, so p is about 1.93 and the grade is 90.
						double Pk = 1.0 * Xa / Na;
						double Pi = 1.0 * Xjk / Nk;
						double Ptmp = 1.0 * (Xa + Xjk) / (Na + Nk);
						double p = Math.Abs(Pk - Pi) / System.Math.Sqrt(Ptmp * (1 - Ptmp) * (1 / NaNW + 1 / NkNW));
						double ret = 0;
						if (p >= 2.576)
							ret = 99;
						else if (p >= 1.96)
							ret = 95;
						else if (p >= 1.645)
							ret = 90;

                        if (m_threshold == 0 && ret >= 90)
                        {
                            if (ret >= 95)
                            {
                                m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                            }
                            else
                            {
                                m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                            }
                        }
                        else if (m_threshold == 1 && ret >= 95)
                        {
                            if (ret == 99)
                            {
                                m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                            }
                            else
                            {
                                m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                            }
                        }
                        else if (m_threshold == 2 && ret >= 90)
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                        }
                        else if (m_threshold == 3 && ret >= 95)
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                        }
                        else if (m_threshold == 4 && ret >= 99)
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Returns the total to divide by. For a weighted cell whose page, column and line have no
		/// weight flag set, it returns totalW if present, else AW. Otherwise it returns totalUW if
		/// present, else AUW, and an unweighted cell falls back to totalW or AW last. A weighted
		/// cell with a flag set and no UW total gets null, which callers skip.
		/// </summary>
		private SDBTableCellData GetAdequateTotal(SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, SDBTableCellData totalUW, SDBTableCellData totalW, SDBTableCellData AUW, SDBTableCellData AW)
		{
			AW = null;
			AUW = null;

			if (IsWeighted(column,line, page))
			{
				if (
					(page.LMI==null	 || (page.LMI!=null && !page.LMI.weight)) &&
					(column.LMI==null || (column.LMI!=null && !column.LMI.weight)) &&
					(line.LMI==null || (line.LMI!=null && !line.LMI.weight))
					)
				{
					if (totalW!=null)
						return totalW;
					else
						return AW;
				}
			}
			
			if (totalUW!=null)
				return totalUW; 
			else if (AUW!=null)
				return AUW;
			else
				if (!IsWeighted(column,line, page))
			{
				if (totalW!=null)
					return totalW;
				else
					return AW;
			}
			return null;
		}

		/// <summary>
		/// For each count cell in the line run and column run: it finds the line total, and when
		/// the base Nk is positive it resets the cell's m_tests entry to 0. It then compares the
		/// cell against the total column at bit 25 when compareToTotal is set, and against each
		/// peer column of the run. The resulting sum of powers of two in m_tests identifies which
		/// comparisons were significant and how strongly.
		/// </summary>
		private void ComputeProportions(SDBTableCellData page, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, ArrayList lines, SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineAUW, SDBTableCellData lineAW)
		{
			int cell = 0, x = 0;
			foreach (SDBTableCellData line in lines)
			{
				cell=0;
				foreach (SDBTableCellData column in columns)
				{
					if (SDBRequest.isMNB(column.MI,line.MI,page.MI)==null)
					{
						SDBTableCellData lineT = GetAdequateTotal(page, line, column, lineTUW, lineTW, lineAUW, lineAW);
						if (lineT == null)	continue;

						double Xjk = m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 0];
						double Nk = m_cube[page.cellIndex, column.cellIndex, lineT.cellIndex, 0];
						// lineTNW is the line from which the helpers read each peer's unweighted
						// base: the UW slot of the same kind as lineT, or lineT itself when that
						// slot is empty.
						SDBTableCellData lineTNW = (lineT.LMI.option == EModelItemOption.A)?lineAUW:lineTUW;
						if (lineTNW == null) lineTNW = lineT;
						double NkNW = m_cube[page.cellIndex, column.cellIndex, lineTUW.cellIndex, 0];

						if (Nk > 0)
						{
							m_tests[page.cellIndex, column.cellIndex, line.cellIndex] = 0;
							x = 0;
							if (m_ND.compareToTotal)
							{
								ComputeProportionsForTotalColumn(25, Xjk, Nk, NkNW, page, line, lineT, lineTNW, column, GetAdequateTotal(page, column, line, columnTUW, columnTW, columnAUW, columnAW));
							}
							bool columnWeight = GetCellWeight(page, column, line);
							foreach (SDBTableCellData peerColumn in columns)
							{
                                // x counts every column of the run, whether compared or not, so a
                                // peer's bit position is its place in the run. Positions from 25
                                // on get no comparison, so they never reach the total column's bit
                                // 25. A peer is compared only when its slot-1 value does not
                                // exceed this column's.
                                if (peerColumn != column && x < 25 && m_cube[page.cellIndex, peerColumn.cellIndex, line.cellIndex, 1] <= m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 1] && columnWeight == GetCellWeight(page, peerColumn, line))
								{
									ComputeProportionsForColumnPeer(x, Xjk, Nk, NkNW, page, line, lineT, lineTNW, column, peerColumn);
								}
								x++;
							}
							
						}
					}
					cell++;
				}
			}
		}

		/// <summary>
		/// Groups the final lines shown on page position pageIndex by parent. Visible D, LO and N
		/// lines become members, and the first T and A lines of each weighting become totals; A
		/// lines are not members here. Each run is then tested against the column run passed in.
		/// </summary>
		private void ComputeProportionsLines(int pageIndex, SDBTableCellData pageData, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();

			SDBTableCellData lineTUW = null;
			SDBTableCellData lineTW = null;
			SDBTableCellData lineAUW = null;
			SDBTableCellData lineAW = null;

			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true && (m_hHeader.displayEmpty || !line.empty[pageIndex]))
				{
					if (lastLine != null && lastLine.parent != line.parent)
					{
						ComputeProportions(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, lineTUW, lineTW, lineAUW, lineAW);
						lineAW = null;
						lineAUW = null;
						lineTW = null;
						lineTUW = null;
						lines.Clear();
					}
					if (line.LMI != null)
					{
						if (line.visible && (line.LMI.option == EModelItemOption.D || line.LMI.option == EModelItemOption.LO || line.LMI.option == EModelItemOption.N))
						{
							lines.Add(line);
						}
						else if (line.LMI.option == EModelItemOption.T)
						{
							if (!line.LMI.weight)
							{
								if (lineTW == null)
									lineTW = line;
							}
							else
							{
								if (lineTUW == null)
									lineTUW = line;
							}
						}
						else if (line.LMI.option == EModelItemOption.A)
						{
							if (!line.LMI.weight)
							{
								if (lineAW == null)
									lineAW = line;
							}
							else
							{
								if (lineAUW == null)
									lineAUW = line;
							}
						}
						lastLine = line;
					}
				}
			}
			ComputeProportions(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines, lineTUW, lineTW, lineAUW, lineAW);
		}

		/// <summary>
		/// Groups the columns shown on page position pageIndex by parent. Visible D, LO and N
		/// columns become members, A columns become members and fill the A slots, and T columns
		/// fill the T slots. Each finished run goes to ComputeProportionsLines, so every column run
		/// meets every line run of the page.
		/// </summary>
		private void ComputeProportionsColumns(int pageIndex, SDBTableCellData pageData)
		{
			SDBTableCellData lastColumn = null;

			ArrayList columns = new ArrayList();

			SDBTableCellData columnTUW = null;
			SDBTableCellData columnTW = null;
			SDBTableCellData columnAUW = null;
			SDBTableCellData columnAW = null;

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (m_vHeader.displayEmpty || !column.empty[pageIndex])
				{
					if (lastColumn != null && lastColumn.parent != column.parent)
					{
						ComputeProportionsLines(pageIndex, pageData, columns, columnTUW, columnTW, columnAUW, columnAW);

						columnAW = null;
						columnAUW = null;
						columnTW = null;
						columnTUW = null;
						columns.Clear();
					}
					if (column.LMI != null)
					{
						if (column.visible && (column.LMI.option == EModelItemOption.D || column.LMI.option == EModelItemOption.LO || column.LMI.option == EModelItemOption.N))
						{
							columns.Add(column);
						}
						else
						{
							if (column.LMI.option == EModelItemOption.T)
							{
								if (!column.LMI.weight)
								{
									if (columnTW == null)
										columnTW = column;
								}
								else
								{
									if (columnTUW == null)
										columnTUW = column;
								}
							}
							else if (column.LMI.option == EModelItemOption.A)
							{
								columns.Add(column);
								if (!column.LMI.weight)
								{
									if (columnAW == null)
										columnAW = column;
								}
								else
								{
									if (columnAUW == null)
										columnAUW = column;
								}
							}
						}
						lastColumn = column;
					}
				}
			}
			ComputeProportionsLines(pageIndex, pageData, columns, columnTUW, columnTW, columnAUW, columnAW);
		}

		/// <summary>
		/// Per-page route through ComputeProportionsColumns instead of the elementary tables. Like
		/// EvalProportions, it first calls visible on the vertical header with its depth and true.
		/// </summary>
		public void _EvalProportions()
		{
			m_vHeader.visible(m_vHeader.depth, true);

			int x=0;
			foreach (SDBTableCellData page in m_pHeader.allCells)
			{
				ComputeProportionsColumns(x, page);
			}
		}

		/// <summary>
		/// Each elementary table receives the threshold rule and the compare-to-total switch and
		/// writes its results into m_tests.
		/// </summary>
		public void EvalProportions()
		{
			m_vHeader.visible(m_vHeader.depth, true);

			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeProportions(m_cube, m_tests, m_threshold, m_ND.compareToTotal);
			}
		}
		#endregion

		#region CIV Test
		/// <summary>
		/// Maps the threshold to a two-sided normal critical value: 2 gives 1.645 (90%) and 4 gives
		/// 2.576 (99%). Rule 3 and every other value, including 0 and 1, give 1.96 (95%).
		/// </summary>
		private double GetWeightFromThreshold()
		{
            double T = 1.96;
            switch (threshold)
            {
                case 2:
                    T = 1.645;
                    break;
                case 3:
                    T = 1.96;
                    break;
                case 4:
                    T = 2.576;
                    break;
                default:
                    break;
            }
            return T;
		}
		/// <summary>
		/// Each elementary table gets the critical value chosen by the threshold and writes its
		/// results into m_tests. EvalCIH below does the same through ComputeCIH.
		/// </summary>
		public void EvalCIV()
		{
			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeCIV(m_cube, m_tests, GetWeightFromThreshold());
			}
		}
		#endregion

		#region CIH Test
		public void EvalCIH()
		{
			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeCIH(m_cube, m_tests, GetWeightFromThreshold());
			}
		}
		#endregion

		#region Means Test
		/// <summary>
		/// Compares the cell mean Ma with the total column's mean M, using the total's standard
		/// deviation for both samples. It runs when the total has a positive count and the two
		/// counts add up to more than 5. It always records at bit 25, just past the peer positions
		/// 0 to 24.
		/// </summary>
		private void ComputeMeansForColumnTotal(double Ma, double Na, double Sa, SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, SDBTableCellData compareToColumn)
		{
			if (compareToColumn == null)	return;
			int cell = 25;

			double M = m_cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 0];
			double N = m_cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 2];
			double S = m_cube[page.cellIndex, compareToColumn.cellIndex, line.cellIndex, 1];

			if (N > 0 && Na+N > 5)
			{
				// Example: M 4 with S 2 and N 200 against Ma 5 with Na 50 gives sqrt(4 * (0.005 +
				// 0.02)), about 0.316, so p is about 3.16 and the grade is 99.
				double p = Math.Abs(M - Ma) / System.Math.Sqrt((S * S) * (1 / N + 1 / Na));

				double ret = 0;
				if (p >= 2.576)
					ret = 99;
				else if (p >= 1.96)
					ret = 95;
				else if (p >= 1.645)
					ret = 90;

                if (m_threshold == 0 && ret >= 90)
                {
                    if (ret >= 95)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, cell);
                    }
                    else
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - cell));
                    }
                }
                else if (m_threshold == 1 && ret >= 95)
                {
                    if (ret == 99)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, cell);
                    }
                    else
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - cell));
                    }
                }
                else if (m_threshold == 2 && ret >= 90)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, cell);
                }
                else if (m_threshold == 3 && ret >= 95)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, cell);
                }
                else if (m_threshold == 4 && ret >= 99)
                {
                    m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, cell);
                }
			}
		}

		/// <summary>
		/// Two-sample test of means between the cell and the same line in compareToColumn, recorded
		/// at bit position code under the m_threshold rule. When either count is below 30 the
		/// pooled variance sc2 is used; otherwise each sample keeps its own standard deviation.
		/// </summary>
		private void ComputeMeansForColumnPeer(int code, double Ma, double Na, double Sa, SDBTableCellData page, SDBTableCellData line, SDBTableCellData column, SDBTableCellData compareToColumn)
		{
			if (compareToColumn!=column)
			{
				double M = m_cube[page.cellIndex, compareToColumn.cellIndex,line.cellIndex,0];
				double N = m_cube[page.cellIndex, compareToColumn.cellIndex,line.cellIndex,2];
				double S = m_cube[page.cellIndex, compareToColumn.cellIndex,line.cellIndex,1];

				if (Na > 0 && N > 0 && Na+N > 5)
				{

					double sc2 = (Sa * Sa * Na + S * S * N) / (Na + N - 2);
					double p = 0;
					if (Na < 30 || N < 30)
					{
						// Worked case for the other branch: Ma 5 and M 4, Sa and S both 2, Na and
						// N both 50, gives sqrt(4/50 + 4/50) = 0.4, so p is 2.5 and the grade is
						// 95.
						p = Math.Abs((Ma - M) / System.Math.Sqrt(sc2 / Na + sc2 / N));
					}
					else
					{
						p = Math.Abs((Ma - M) / System.Math.Sqrt(Sa*Sa/Na + S*S/N));
					}

					double ret = 0;
					if (p >= 2.576)
						ret = 99;
					else if (p >= 1.96)
						ret = 95;
					else if (p >= 1.645)
						ret = 90;

                    if (m_threshold == 0 && ret >= 90)
                    {
                        if (ret >= 95)
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                        }
                        else
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                        }
                    }
                    else if (m_threshold == 1 && ret >= 95)
                    {
                        if (ret == 99)
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                        }
                        else
                        {
                            m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, (-1 - code));
                        }
                    }
                    else if (m_threshold == 2 && ret >= 90)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                    }
                    else if (m_threshold == 3 && ret >= 95)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                    }
                    else if (m_threshold == 4 && ret >= 99)
                    {
                        m_tests[page.cellIndex, column.cellIndex, line.cellIndex] += Math.Pow(2, code);
                    }
				}
			}
		}

		/// <summary>
		/// Same shape as ComputeProportions, but it tests mean cells, where isMNB is non-null, and
		/// reads the mean, standard deviation and count from slots 0, 1 and 2. The cell's m_tests
		/// entry is reset to 0 only when its count is positive. The total column comparison records
		/// at bit 25.
		/// </summary>
		private void ComputeMeans(SDBTableCellData page, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW, ArrayList lines)
		{
			int cell=0,x=0;
			foreach (SDBTableCellData line in lines)
			{
				cell=0;
				foreach (SDBTableCellData column in columns)
				{
					// cross (test for final column) only
					if (SDBRequest.isMNB(column.MI,line.MI,page.MI)!=null)
					{
						x=0;
						double Ma = m_cube[page.cellIndex, column.cellIndex,line.cellIndex,0];
						double Na = m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 2];
						double Sa = m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 1];

						if (Na > 0)
						{
							m_tests[page.cellIndex, column.cellIndex, line.cellIndex] = 0;
							if (m_MD.compareToTotal)
							{
								ComputeMeansForColumnTotal(Ma, Na, Sa, page, line, column, GetAdequateTotal(page, line, column, columnTUW, columnTW, columnAUW, columnAW));
							}
							foreach (SDBTableCellData peerColumn in columns)
							{
								// Only peers whose mean does not exceed this column's are tested,
								// so of two columns with different means, only the one with the
								// higher mean records the comparison.
								if (x < 25 && m_cube[page.cellIndex, peerColumn.cellIndex, line.cellIndex, 0] <= m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 0])
								{
									ComputeMeansForColumnPeer(x, Ma, Na, Sa, page, line, column, peerColumn);
								}
								x++;
							}
						}
					}
					cell++;
				}
			}
		}

		/// <summary>
		/// Groups the final lines shown on page position pageIndex by parent, every such line
		/// joining its run. ComputeMeans is run for each run against the column run passed in.
		/// </summary>
		private void ComputeMeansLines(int pageIndex, SDBTableCellData pageData, ArrayList columns, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnAUW, SDBTableCellData columnAW)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();
			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true)
				{
					if ((m_hHeader.displayEmpty || !line.empty[pageIndex]))
					{
						if (lastLine != null && lastLine.parent != line.parent)
						{
							ComputeMeans(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines);
							lines.Clear();
						}
						lines.Add(line);
						lastLine=line;
					}
				}
			}
			ComputeMeans(pageData, columns, columnTUW, columnTW, columnAUW, columnAW, lines);
		}


		/// <summary>
		/// Groups the visible columns shown on this page by parent. D, LO, N and A columns join the
		/// run, and T and A columns may also fill total slots. Each finished run is combined with
		/// every line run through ComputeMeansLines.
		/// </summary>
		private void ComputeMeansColumns(int pageIndex, SDBTableCellData pageData)
		{
			SDBTableCellData lastColumn = null;

			ArrayList columns = new ArrayList();

			SDBTableCellData columnTUW = null;
			SDBTableCellData columnTW = null;
			SDBTableCellData columnAUW = null;
			SDBTableCellData columnAW = null;

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (column.visible && (m_vHeader.displayEmpty || !column.empty[pageData.cellIndex]))
				{
					if (lastColumn != null && lastColumn.parent != column.parent)
					{
						ComputeMeansLines(pageIndex, pageData, columns, columnTUW, columnTW, columnAUW, columnAW);

						columnAUW = null;
						columnAW = null;
						columnTUW = null;
						columnTW = null;
						columns.Clear();
					}
					if (column.LMI != null)
					{
						if (column.LMI.option==EModelItemOption.D || column.LMI.option==EModelItemOption.LO || column.LMI.option==EModelItemOption.N)
						{
							columns.Add(column);
						}
						else if (column.LMI.option==EModelItemOption.T)
						{
							if (!column.LMI.weight && columnTW==null)
								columnTW=column;
							else if (!column.LMI.weight && columnTUW==null)
								columnTUW=column;
						}
						else if (column.LMI.option==EModelItemOption.A)
						{
							columns.Add(column);

							if (!column.LMI.weight && columnAW==null)
								columnAW=column;
							else if (!column.LMI.weight && columnAUW==null)
								columnAUW=column;
						}
						lastColumn=column;
					}
				}
			}
			ComputeMeansLines(pageIndex, pageData, columns, columnTUW, columnTW, columnAUW, columnAW);
		}

		/// <summary>
		/// Per-page route through ComputeMeansColumns instead of the elementary tables, numbering
		/// the pages by their position.
		/// </summary>
		public void _EvalMeans()
		{
			m_vHeader.visible(m_vHeader.depth, true);

			int pageIndex=0;
			foreach (SDBTableCellData page in m_pHeader.allCells)
			{
				ComputeMeansColumns(pageIndex++, page);
			}
		}

		/// <summary>
		/// Each elementary table receives the threshold rule and the mean config's compare-to-total
		/// switch.
		/// </summary>
		public void EvalMeans()
		{
			m_vHeader.visible(m_vHeader.depth, true);

			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeMeans(m_cube, m_tests, m_threshold, m_MD.compareToTotal);
			}
		}
		#endregion

		#region CI Test
		/// <summary>
		/// Each elementary table receives the critical value chosen by the threshold.
		/// </summary>
		public void EvalCI()
		{
			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeCI(m_cube, m_tests, GetWeightFromThreshold());
			}
		}
		#endregion

		#region Array Chi2 Test
		private string GetTitle(SDBTableCellData current)
		{
			return current.GetTitle();
		}

		/// <summary>
		/// Computes a gamma statistic for one run of columns against one run of lines. T adds each
		/// cell's count times the sum of counts in earlier columns and earlier lines; S does the
		/// same with earlier columns and later lines. The result is (T - S) / (T + S), and one
		/// SDBGammaTestLine is appended per call. Nothing is added when either run is empty.
		/// </summary>
		private void ComputeGamma(ArrayList results, SDBTableCellData page, ArrayList columns, ArrayList lines)
		{
			if (columns.Count==0 || lines.Count==0)
				return;

			SDBTableCellData columnT = (SDBTableCellData)columns[0];
			SDBTableCellData lineT = (SDBTableCellData)lines[0];

			// The first column and line stand for the whole run: if their crossing is a mean cell
			// (isMNB non-null), no gamma is computed.
			if (SDBRequest.isMNB(columnT.MI,lineT.MI,page.MI)!=null)
			{
				return;
			}

			double S=0;
			double T=0;
			double temp=0;

			for (int iCol=0;iCol<columns.Count;iCol++)
			{
				for (int iRow=0;iRow<lines.Count;iRow++)
				{
					SDBTableCellData column = (SDBTableCellData)columns[iCol];
					SDBTableCellData line = (SDBTableCellData)lines[iRow];

					temp = 0;
					for (int iPrevCol=0;iPrevCol<iCol;iPrevCol++)
					{
						for (int iPrevRow=0;iPrevRow<iRow;iPrevRow++)
						{
							temp += m_cube[page.cellIndex, ((SDBTableCellData)columns[iPrevCol]).cellIndex, ((SDBTableCellData)lines[iPrevRow]).cellIndex, 0];
						}
					}
					// Example with two columns and two lines: a count of 10 in the first column's
					// first line and 10 in the second column's second line give T = 10 * 10 = 100
					// and S = 0, so gamma is 1.
					T+=temp*m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 0];

					temp = 0;
					for (int iPrevCol=0;iPrevCol<iCol;iPrevCol++)
					{
						for (int iNextRow=iRow+1;iNextRow<lines.Count;iNextRow++)
						{
							temp += m_cube[page.cellIndex, ((SDBTableCellData)columns[iPrevCol]).cellIndex, ((SDBTableCellData)lines[iNextRow]).cellIndex, 0];
						}
					}
					S+=temp*m_cube[page.cellIndex, column.cellIndex, line.cellIndex, 0];
				}
			}
			// NaN when there is no concordant or discordant pair at all, for example when all
			// counts sit in a single line.
			double gamma = (T + S) != 0 ? 1.0 * (T - S) / (T + S) : Double.NaN;
			results.Add(new SDBGammaTestLine(page.ToString(),GetTitle(lineT),GetTitle(columnT),gamma));
		}
		/// <summary>
		/// Groups the final D lines by parent. Each line run is crossed with every column run of
		/// the page through ComputeGammaColumns, so 2 line runs and 3 column runs give up to 6
		/// results.
		/// </summary>
		private void ComputeGammaLines(ArrayList results, SDBTableCellData pageData)
		{
			SDBTableCellData lastLine = null;

			ArrayList lines = new ArrayList();
			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true)
				{
					if (lastLine != null && lastLine.parent != line.parent)
					{
						ComputeGammaColumns(results, pageData, lines);
						lines.Clear();
					}
					if (line.LMI != null)
					{
						if (line.LMI.option==EModelItemOption.D)
						{
							lines.Add(line);
						}

						lastLine = line;
					}
				}
			}
			ComputeGammaColumns(results, pageData, lines);
		}

		/// <summary>
		/// Groups the D columns by parent and calls ComputeGamma for each column run with the given
		/// line run. Columns without an LMI join nothing but can still close a run.
		/// </summary>
		private void ComputeGammaColumns(ArrayList results, SDBTableCellData pageData, ArrayList lines)
		{
			SDBTableCellData lastColumn = null;

			ArrayList columns = new ArrayList();

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (lastColumn != null && lastColumn.parent != column.parent)
				{
					ComputeGamma(results, pageData, columns, lines);
					columns.Clear();
				}
				if (column.LMI != null)
				{
					if (column.LMI.option==EModelItemOption.D)
					{
						columns.Add(column);
					}
					lastColumn = column;
				}
			}
			ComputeGamma(results, pageData, columns, lines);
		}

		/// <summary>
		/// Rebuilds the elementary tables for ARRAYCHI2, which also gathers NT totals and never
		/// filters members by option. Each table then appends its results to the list. This
		/// replaces any tables left by ComputeTests.
		/// </summary>
		public void EvalArrayChi2(ArrayList results)
		{
			BuildElementaryTables("ARRAYCHI2",0);

			foreach (SDBElementaryTable et in m_elementaryTables)
			{
				et.ComputeArrayChi2(m_cube, results);
            }
		}

		/// <summary>
		/// Appends one result per non-empty pairing of D line runs and D column runs on each page.
		/// m_elementaryTables and m_tests are not used.
		/// </summary>
		public void EvalGamma(ArrayList results)
		{
			foreach (SDBTableCellData page in m_pHeader.allCells)
			{
				ComputeGammaLines(results, page);
			}
		}
		#endregion

		#region Adjust Percentages
		/// <summary>
		/// Rounds the slot-2 values of one line run, column by column, so that in each column the
		/// rounded values sum to 100. The run's base item decides the precondition. A T base needs
		/// the total line of the run's weighting and adds the N line of that weighting, so it
		/// shares the sum. An A base needs the matching A line. A column whose crossing with the
		/// run's first line is a mean cell (isMNB non-null), or whose values are all NaN, is left
		/// alone.
		/// </summary>
		private void AdjustPercentagesV(SDBTableCellData pageData, SDBTableCellData lineTUW, SDBTableCellData lineTW, SDBTableCellData lineNUW, SDBTableCellData lineNW, SDBTableCellData lineAUW, SDBTableCellData lineAW, ArrayList lines)
		{
			if (lines.Count==0)
				return;

			SDBTableCellData line = lines[0] as SDBTableCellData;
			// lbase counts from 1, so lbase 3 refers to Items[2]. IsEligible already kept out
			// lines with lbase 0.
			SDBModelItem LB = line.LMI.model.Items[line.LMI.lbase-1] as SDBModelItem;
			if (LB==null) return;

			if (LB.option==EModelItemOption.T)
			{
				if (!line.LMI.weight && lineTW==null) return;

				if (line.LMI.weight && lineTUW==null) return;

				if (!line.LMI.weight)
				{
					if (lineNW!=null)
						lines.Add(lineNW);
				}
				else
				{
					if (lineNUW!=null)
						lines.Add(lineNUW);
				}
			}
			else if (LB.option == EModelItemOption.A)
			{
				if (!line.LMI.weight && lineAW==null) return;
				if (line.LMI.weight && lineAUW==null) return;
			}

			double[] persX = new double[lines.Count];
			double[]  persI = new double[lines.Count];

			foreach (SDBTableCellData column in m_vHeader.allCells)
			{
				if (SDBRequest.isMNB(column.LMI, line.LMI, pageData.LMI) == null)
				{
					int ipersX = 0;
					bool allNan = true;
					foreach (SDBTableCellData cline in lines)
					{
						double pcent = m_cube[pageData.cellIndex, column.cellIndex, cline.cellIndex, 2];
						allNan &= double.IsNaN(pcent);
						persX[ipersX] = pcent;
						// Math.Round rounds midpoints to even by default, so 2.5 becomes 2 and 3.5
						// becomes 4.
						persI[ipersX] = Math.Round(pcent);
                        ipersX++;
					}

					if (!allNan)
					{
						// Moves one unit at a time until the sum is 100, each time changing the
						// value whose new rounding strays least from its unrounded value. For
						// example, 33.4, 33.3 and 33.3 round to 33 each and sum to 99; raising
						// them costs 0.6, 0.7 and 0.7, so the first becomes 34. Rounded values are
						// whole numbers, so each step moves the sum by one and the loop ends. NaN
						// values are left out of both the sum and the choice.
						while(true)
						{
							double sum=0;
							ipersX=0;
							while(ipersX<lines.Count)
							{
								if (!double.IsNaN(persI[ipersX]))
								{
									sum+=persI[ipersX];
								}
								ipersX++;
							}

							if(sum==100)
							{
                                ipersX = 0;
                                for (int index = 0; index < lines.Count; index++)
                                {
                                    SDBTableCellData cline = (SDBTableCellData)(lines[index]);
                                    // Only at this point is m_cube overwritten, for NaN entries
                                    // too, which stay NaN.
                                    m_cube[pageData.cellIndex, column.cellIndex, cline.cellIndex, 2] = persI[index];
                                }

								break;
							}
							else if (sum < 100)
							{
								double sub;
								double min = Int32.MaxValue;
								int pos=-1;
								ipersX = 0;
								while(ipersX<lines.Count)
								{
									if (!double.IsNaN(persI[ipersX]))
									{
										sub = persI[ipersX] + 1 - persX[ipersX];
										if (sub<min)
										{
											min = sub;
											pos = ipersX;
										}
									}
									ipersX++;
								}
								if (pos==-1)
									break;
								persI[pos]++;
							}
							else
							{
								double sub;
								double min = Int32.MaxValue;
								int pos=-1;
								ipersX = 0;
								while(ipersX<lines.Count)
								{
									if (!double.IsNaN(persI[ipersX]))
									{
										// Example for a sum above 100: 66.6, 16.7 and 16.7 round
										// to 67, 17 and 17, which sum to 101. Lowering them costs
										// 0.6, 0.7 and 0.7, so 67 becomes 66.
										sub = persX[ipersX]-(persI[ipersX]-1);
										if (sub<min)
										{
											min = sub;
											pos = ipersX;
										}
									}
									ipersX++;
								}

								if (pos==-1)
									break;
								persI[pos]--;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Groups the final lines by parent. D lines join only when IsEligible accepts them, and
		/// the first T, N and A lines of each weighting fill their slots. Each run goes to the
		/// rounding overload, which may append the N line to the list; the list is cleared after
		/// each run.
		/// </summary>
		private void AdjustPercentagesV(SDBTableCellData pageData)
		{
			SDBTableCellData lastHLine = null;

			SDBTableCellData lineTUW = null;
			SDBTableCellData lineTW = null;
			SDBTableCellData lineNUW = null;
			SDBTableCellData lineNW = null;
			SDBTableCellData lineAUW = null;
			SDBTableCellData lineAW = null;

			ArrayList lines = new ArrayList();

			foreach (SDBTableCellData line in m_hHeader.allCells)
			{
				if (line.final == true)
				{
					if (lastHLine != null && lastHLine.parent != line.parent)
					{
						AdjustPercentagesV(pageData, lineTUW, lineTW, lineNUW, lineNW, lineAUW, lineAW, lines);
						lineTUW = null;
						lineTW = null;
						lineNUW = null;
						lineNW = null;
						lineAUW = null;
						lineAW = null;
						lines.Clear();
					}
					if (line.LMI != null)
					{
						if (line.LMI.option==EModelItemOption.D)
						{
							if (IsEligible(line))
								lines.Add(line);
						}
						else if (line.LMI.option==EModelItemOption.T)
						{
							// The first item of each kind fills the slot that matches its
							// weighting.
							if (!line.LMI.weight && lineTW==null)
								lineTW=line;
							else if (line.LMI.weight && lineTUW==null)
								lineTUW=line;
						}
						else if (line.LMI.option==EModelItemOption.N)
						{
							if (!line.LMI.weight && lineNW==null)
								lineNW=line;
							else if (line.LMI.weight && lineNUW==null)
								lineNUW=line;
						}
						else if (line.LMI.option==EModelItemOption.A)
						{
							if (!line.LMI.weight && lineAW==null)
								lineAW=line;
							else if (line.LMI.weight && lineAUW==null)
								lineAUW=line;
						}
						lastHLine=line;
					}
				}
			}
			AdjustPercentagesV(pageData, lineTUW, lineTW, lineNUW, lineNW, lineAUW, lineAW, lines);
		}

		/// <summary>
		/// Runs the vertical rounding for every page in header order.
		/// </summary>
		private void AdjustPercentagesV()
		{
			foreach (SDBTableCellData page in m_pHeader.allCells)
			{
				AdjustPercentagesV(page);
			}
		}

		/// <summary>
		/// Horizontal counterpart of the vertical rounding. It rounds slot 1 of one column run
		/// across every final line, so that each line's values in the run sum to 100. The base-item
		/// rules and the unit-by-unit correction are the same as in the vertical pass.
		/// </summary>
		private void AdjustPercentagesH(SDBTableCellData pageData, SDBTableCellData columnTUW, SDBTableCellData columnTW, SDBTableCellData columnNUW, SDBTableCellData columnNW, SDBTableCellData columnAUW, SDBTableCellData columnAW, ArrayList columns)
		{
			if (columns.Count==0)
				return;

			SDBTableCellData column = columns[0] as SDBTableCellData;
			SDBModelItem LB = column.LMI.model.Items[column.LMI.lbase-1] as SDBModelItem;

			if (LB==null) return;

			if (LB.option==EModelItemOption.T)
			{
				if (!column.LMI.weight && columnTW==null) return;

				if (column.LMI.weight && columnTUW==null) return;

				if (!column.LMI.weight)
				{
					if (columnNW!=null)
						columns.Add(columnNW);
				}
				else
				{
					if (columnNUW!=null)
						columns.Add(columnNUW);
				}
            }
            else if (LB.option == EModelItemOption.A)
            {
                if (!column.LMI.weight && columnAW == null) return;
                if (column.LMI.weight && columnAUW == null) return;
            }

            double[] persX = new double[columns.Count];
            double[] persI = new double[columns.Count];

            foreach (SDBTableCellData line in m_hHeader.allCells)
            {
                // Only final lines are adjusted, while the vertical pass goes over every vertical
                // cell.
                if (line.final == true && SDBRequest.isMNB(column.LMI, line.LMI, pageData.LMI) == null)
                {
                    int ipersX = 0;
                    bool allNan = true;

                    foreach (SDBTableCellData ccolumn in columns)
                    {
                        double pcent = m_cube[pageData.cellIndex, ccolumn.cellIndex, line.cellIndex, 1];
                        allNan &= double.IsNaN(pcent);
                        persX[ipersX] = pcent;
                        persI[ipersX] = Math.Round(pcent);
                        ipersX++;
                    }

                    if (!allNan)
                    {
                        while (true)
                        {
                            double sum = 0;

                            ipersX = 0;
                            while (ipersX < columns.Count)
                            {
                                if (!double.IsNaN(persI[ipersX]))
                                {
                                    sum += persI[ipersX];
                                }
                                ipersX++;
                            }

                            if (sum == 100)
                            {
                                ipersX = 0;

                                for (int index = 0; index < columns.Count; index++)
                                {
                                    SDBTableCellData ccolumn = (SDBTableCellData)(columns[index]);
                                    m_cube[pageData.cellIndex, ccolumn.cellIndex, line.cellIndex, 1] = persI[index];
                                }

                                break;
                            }
                            else if (sum < 100)
                            {
                                double sub;
                                double min = Int32.MaxValue;
                                int pos = -1;
                                ipersX = 0;

                                while (ipersX < columns.Count)
                                {
                                    if (!double.IsNaN(persI[ipersX]))
                                    {
                                        sub = persI[ipersX] + 1 - persX[ipersX];
                                        if (sub < min)
                                        {
                                            min = sub;
                                            pos = ipersX;
                                        }
                                    }
                                    ipersX++;
                                }

                                if (pos == -1)
                                    break;

                                persI[pos]++;
                            }
                            else
                            {
                                double sub;
                                double min = Int32.MaxValue;
                                int pos = -1;
                                ipersX = 0;

                                while (ipersX < columns.Count)
                                {
                                    if (!double.IsNaN(persI[ipersX]))
                                    {
                                        sub = persX[ipersX] - (persI[ipersX] - 1);
                                        if (sub < min)
                                        {
                                            min = sub;
                                            pos = ipersX;
                                        }
                                    }
                                    ipersX++;
                                }

                                if (pos == -1)
                                    break;
                                persI[pos]--;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Groups the vertical cells by parent using the same rules as the vertical grouping:
        /// eligible D columns join, and the first T, N and A columns of each weighting fill their
        /// slots. Unlike the line grouping, the final flag is not checked here.
        /// </summary>
        private void AdjustPercentagesH(SDBTableCellData pageData)
        {
            SDBTableCellData lastHColumn = null;

            SDBTableCellData columnTUW = null;
            SDBTableCellData columnTW = null;
            SDBTableCellData columnNUW = null;
            SDBTableCellData columnNW = null;
            SDBTableCellData columnAUW = null;
            SDBTableCellData columnAW = null;


            ArrayList columns = new ArrayList();

            foreach (SDBTableCellData column in m_vHeader.allCells)
            {
                if (lastHColumn != null && lastHColumn.parent != column.parent)
                {
                    AdjustPercentagesH(pageData, columnTUW, columnTW, columnNUW, columnNW, columnAUW, columnAW, columns);
                    columnTUW = null;
                    columnTW = null;
                    columnNUW = null;
                    columnNW = null;
                    columnAUW = null;
                    columnAW = null;
                    columns.Clear();
                }
                if (column.LMI != null)
                {
                    if (column.LMI.option == EModelItemOption.D)
                    {
                        if (IsEligible(column))
                            columns.Add(column);
                    }
                    else if (column.LMI.option == EModelItemOption.T)
                    {
                        // As in the vertical grouping, the first item of each kind fills the slot
                        // that matches its weighting.
                        if (!column.LMI.weight && columnTW == null)
                            columnTW = column;
                        else if (column.LMI.weight && columnTUW == null)
                            columnTUW = column;
                    }
                    else if (column.LMI.option == EModelItemOption.N)
                    {
                        if (!column.LMI.weight && columnNW == null)
                            columnNW = column;
                        else if (column.LMI.weight && columnNUW == null)
                            columnNUW = column;
                    }
                    else if (column.LMI.option == EModelItemOption.A)
                    {
                        if (!column.LMI.weight && columnAW == null)
                            columnAW = column;
                        else if (column.LMI.weight && columnAUW == null)
                            columnAUW = column;
                    }
                    lastHColumn = column;
                }
            }
            AdjustPercentagesH(pageData, columnTUW, columnTW, columnNUW, columnNW, columnAUW, columnAW, columns);
        }

        /// <summary>
        /// Runs the horizontal rounding for every page in header order.
        /// </summary>
        private void AdjustPercentagesH()
        {
            foreach (SDBTableCellData page in m_pHeader.allCells)
            {
                AdjustPercentagesH(page);
            }
        }
		/// <summary>
		/// Adjust percentages in order to have the sum equals to one hundred percent
		/// </summary>
		public void AdjustPercentages()
		{
			// The cells data matrix is recomputed for each data refresh.
			// Then we have to either do again the adjustment manipulation on the corresponding cell
			// or reload the matrix each time without doing the adjustment manipulation.
			
			// Test to know if the percentage adjust manipulation has allready been done.
			if (m_cube != null)
			{
				// Rounding cannot be undone in place. When a direction that was applied is now
				// switched off, LoadCube replaces the cube and clears both flags, so any direction
				// still switched on is applied again below. For example, with V applied and H just
				// switched off, the cube is reloaded, V is rounded again and H stays as loaded.
				SDBCellContentCfgDataCount countCfg = this.ND as SDBCellContentCfgDataCount;

				// If the cells data as already been modified and we have to recompute the cells datas
				// then we have to recompute the cells datas eventually with no modification on the cells
				// that will cause the user no to see his modification
				if ((!countCfg.adjustPercentagesV && m_vPercentagesAdjusted)||
					(!countCfg.adjustPercentagesH && m_hPercentagesAdjusted))
				{
					LoadCube();
				}

				// Adjust Percentages Columns
				if (countCfg.adjustPercentagesV && !m_vPercentagesAdjusted)
				{
					this.AdjustPercentagesV();
					// The flags keep a second call from rounding values that are already rounded.
					// LoadCube in Build clears them again for each new cube.
					m_vPercentagesAdjusted=true;
				}

				// Adjust Percentages Lines
				if(countCfg.adjustPercentagesH && !m_hPercentagesAdjusted)
				{
					this.AdjustPercentagesH();
					m_hPercentagesAdjusted=true;
				}
			}
		}

		#endregion

		/// <summary>
		/// A cell qualifies for percentage rounding when it has a base item (lbase not 0), no
		/// decimals, a simple label format and a SIMPLE or TEXT variable type. data must be a
		/// SDBTableLabelCellData for the checks after lbase to run.
		/// </summary>
		public bool IsEligible(SDBTableCellData data)
		{
			if (data.LMI.lbase==0)
				return false;

			SDBTableLabelCellData lData = data as SDBTableLabelCellData;

			EVariableType vType = lData.GetVariableType();

			return (
				(data.LMI.decimals==0) &&
				(lData.IsSimpleLabelFormat()) && 
				(vType==EVariableType.SIMPLE || vType==EVariableType.TEXT)
				);
		}
		#endregion
	}
}
