/*
 * Keeps the output file name of an SPSS export target, saved and loaded as the "fileName"
 * attribute, with a copy taken by _StartTransaction and put back by _Rollback.
 */
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Export
{
	public class SDBExportSPSSData : SDBExportTargetData
	{
		// member variables
		private string m_fileName;
		private string m_copyFileName;

		// properties
		public string fileName
		{
			get { return m_fileName; }
			set { m_fileName = value; }
		}

		// constructor
		public SDBExportSPSSData() : base()
		{
			// Marks this data as the SPSS target.
			m_target = EExportTarget.SPSS;
		}

		public override SDBExportTargetData Clone()
		{
			SDBExportSPSSData copy = new SDBExportSPSSData();
			copy.fileName = m_fileName;
			
			return copy;
		}


		// overrides
        public override void _Load(XmlNode xmlTarget)
        {
            m_fileName = SDBXmlReader.GetString(xmlTarget, "fileName");
        }

		public override void _ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteAttributeString("fileName", m_fileName);
		}

		protected override void _StartTransaction()
		{
			m_copyFileName = m_fileName;
		}

		public override void _Rollback()
		{
			// Restores the name saved when the transaction started.
			m_fileName = m_copyFileName;
		}
	}
}
