/*
 * Keeps the output file name of a SPAD export target, saved and loaded as the "fileName" attribute
 * and guarded by the base class's transaction through a copy field.
 */
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Export
{
	public class SDBExportSPADData : SDBExportTargetData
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
		public SDBExportSPADData() : base()
		{
			// Marks this data as the SPAD target.
			m_target = EExportTarget.SPAD;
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

        protected override void _Commit()
        {
            // The copy is no longer needed once changes are accepted.
            m_copyFileName = null;
        }

        public override void _Rollback()
        {
            // Brings back the name saved by _StartTransaction.
            m_fileName = m_copyFileName;
        }

		public override SDBExportTargetData Clone()
		{
			SDBExportSPADData copy = new SDBExportSPADData();
			copy.fileName = m_fileName;
			
			return copy;
		}

	}
}
