using System.Xml;

namespace Sytaria.Export
{
	/// <summary>
	/// Define a file target
	/// </summary>
	public class SDBExportSytaRiaData : SDBExportTargetData
	{
		/// <summary>
		/// File formats, in the order of the dialog's format list: fixed-width columns, or
		/// separated values.
		/// </summary>
		public const int FIXED = 0;
		public const int CSV = 1;

		/// <summary>
		/// Sytaria repository
		/// </summary>
		private string			m_repository;

		/// <summary>
		/// Table number in the repository
		/// </summary>
		private int				m_number;

		/// <summary>
		/// Format of the exported file, reference to a value in the ExportParam.RESULT_* constants
		/// </summary>
		private int				m_fileFormat;
		
		/// <summary>
		/// Separator (see EExportsParam.
		/// </summary>
		private int				m_separator;

		/// <summary>
		/// Delimitor
		/// </summary>
		private int				m_delimitor;

		/// <summary>
		/// Option to flatten hit table
		/// </summary>
		private bool			m_multilevel;

		/// <summary>
		/// Option export for UTF8
		/// </summary>
		private bool			m_utf8;

		/// <summary>
		/// Option to export the study description
		/// </summary>
		private bool			m_buildStudy;

		
		/// <summary>
		/// True when export the column label
		/// </summary>
		private bool			m_writeHeader;

		/// <summary>
		/// Copy repository, to handle rollback
		/// </summary>
		private string			m_copyRepository;

		/// <summary>
		/// Copy of the number, to handle rollback
		/// </summary>
		private int				m_copyNumber;

		/// <summary>
		/// Copy fileFormat, to handle rollback
		/// </summary>
		private int				m_copyFileFormat;
		
		/// <summary>
		/// Copy separator, to handle rollback
		/// </summary>
		private int				m_copySeparator;

		/// <summary>
		/// Copy delimitor, to handle rollback
		/// </summary>
		private int				m_copyDelimitor;

		/// <summary>
		/// Copy multilevle, to handle rollback
		/// </summary>
		private bool			m_copyMultilevel;

		/// <summary>
		/// Copy utf8, to handle rollback
		/// </summary>
		private bool			m_copyUtf8;

		/// <summary>
		/// Get/set repository for the export
		/// </summary>
		public string repository { get { return m_repository; } set { m_repository = value; } }
		
		/// <summary>
		/// Get/set table number for the export
		/// </summary>
		public int number { get { return m_number; } set { m_number = value; } }

		/// <summary>
		/// Get/set output file format
		/// </summary>
		public int fileFormat { get { return m_fileFormat; } set { m_fileFormat = value; } }

		/// <summary>
		/// Get/set separator
		/// </summary>
		public int separator { get { return m_separator; } set { m_separator = value; } }

		/// <summary>
		/// Get/set delimitor
		/// </summary>
		public int delimitor { get { return m_delimitor; } set { m_delimitor = value; } }

		/// <summary>
		/// Get/set multilevel
		/// </summary>
		public bool multilevel { get { return m_multilevel; } set { m_multilevel = value; } }

		/// <summary>
		/// Get/set use UTF-8 character set
		/// </summary>
		public bool useUTF8 { get { return m_utf8; } set { m_utf8 = value; } }

		/// <summary>
		/// True to export the studybuilder information
		/// </summary>
		public bool buildStudy { get { return m_buildStudy; } set { m_buildStudy = value; } }

		/// <summary>
		/// True to write column headers
		/// </summary>
		public bool writeHeader { get { return m_writeHeader; } set { m_writeHeader = value; } }
		
		/// <summary>
		/// Available separators
		/// </summary>
		public static string[] separatorChar = new string[]{"", " ", "\t", ";" };

		/// <summary>
		/// Available delimitors
		/// </summary>
		public static string[] delimitorChar = new string[] { "", "\"", "'" }; 
		
		/// <summary>
		/// Ctor
		/// </summary>
		public SDBExportSytaRiaData()
		{
			// Study description and column headers are on by default.
			m_target = EExportTarget.SYTARIA;
			m_buildStudy = true;
			m_writeHeader = true;
		}
		
		/// <summary>
		/// Read the XML Node which defines the target
		/// </summary>
		/// <param name="xmlTarget"></param>
		public override void _Load( XmlNode xmlTarget )
		{
			// buildStudy and writeHeader are neither read nor written here, so they keep their
			// constructor defaults after Load.
			m_repository = Utils.SDBXmlReader.GetString( xmlTarget, "repository" );
			m_number	 = Utils.SDBXmlReader.GetInt( xmlTarget, "number" );
			m_fileFormat = Utils.SDBXmlReader.GetInt( xmlTarget, "fileFormat" );
			m_separator  = Utils.SDBXmlReader.GetInt( xmlTarget, "separator" );
			m_delimitor  = Utils.SDBXmlReader.GetInt( xmlTarget, "delimitor" );
			m_multilevel = Utils.SDBXmlReader.GetBool( xmlTarget, "multilevel" );
			m_utf8		 = Utils.SDBXmlReader.GetBool( xmlTarget, "utf8" );
		}

		/// <summary>
		/// Write the subset in the XML Node
		/// </summary>
		/// <param name="xmlWriter"></param>
		public override void _ToXML( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString ( "repository",	this.m_repository );
			xmlWriter.WriteAttributeString ( "number",		this.m_number.ToString() );
			xmlWriter.WriteAttributeString ( "fileFormat",	this.m_fileFormat.ToString() );
			xmlWriter.WriteAttributeString ( "separator",	this.m_separator.ToString() );
			xmlWriter.WriteAttributeString ( "delimitor",	this.m_delimitor.ToString() );
			xmlWriter.WriteAttributeString ( "multilevel",	this.m_multilevel ? "1":"0");
			xmlWriter.WriteAttributeString ( "utf8",		this.m_utf8 ? "1":"0");
		}

		/// <summary>
		/// Start the transaction : save data
		/// </summary>
		protected override void _StartTransaction()
		{
			// Saves every field that _Rollback restores; a field added to one must be added to the
			// other.
			m_copyNumber = m_number;
			m_copyRepository= m_repository;
			m_copyFileFormat = m_fileFormat;
			m_copySeparator  = m_separator;
			m_copyDelimitor  = m_delimitor;
			m_copyMultilevel = m_multilevel;
			m_copyUtf8		 = m_utf8;
		}
		/// <summary>
		/// Rollback the export data from the copy source
		/// </summary>
		public override void _Rollback()
		{
			m_number = m_copyNumber;
			m_repository= m_copyRepository;
			m_fileFormat = m_copyFileFormat;
			m_separator  = m_copySeparator;
			m_delimitor  = m_copyDelimitor;
			m_multilevel = m_copyMultilevel;
			m_utf8		 = m_copyUtf8;
		}

		/// <summary>
		/// Duplicate this object.
		/// </summary>
		/// <returns></returns>
		public override SDBExportTargetData Clone()
		{
			// buildStudy and writeHeader are not copied, so the clone has the constructor defaults
			// for them.
			return new SDBExportSytaRiaData()
			{
				repository = m_repository,
				number = m_number,
				fileFormat = m_fileFormat,
				separator = m_separator,
				delimitor = m_delimitor,
				codeToLabel = codeToLabel,
				multilevel = m_multilevel,
				useUTF8 = m_utf8
			};
		}
	}
}
