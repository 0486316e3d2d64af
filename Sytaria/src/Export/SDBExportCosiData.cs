/*
 * Holds the file names of a COSI export: the study declaration file and the data file. They are
 * saved as XML attributes of the same names and read back from them. _StartTransaction copies both
 * names into backup fields, and _Rollback restores them, so a rollback only undoes changes made
 * since the last start. Clone copies just the two names into a new instance.
 */
using System.Xml;

using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Export
{
	/// <summary>résume la classe SDBExportCosiData. </summary>
	internal class SDBExportCosiData : SDBExportTargetData
	{
		public string SCTFileName
		{
			get
			{
				return m_SCTFileName;
			}
			set
			{
				m_SCTFileName = value;
			}
		}

		public string DataFileName
		{
			get
			{
				return m_dataFileName;
			}
			set
			{
				m_dataFileName = value;
			}
		}

		private string m_SCTFileName;
		private string m_copySCTFileName;
		private string m_dataFileName;
		private string m_copyDataFileName;

		public SDBExportCosiData() : base()
		{
			// Each instance, including every clone, reports the COSI target kind.
			m_target = EExportTarget.COSI;
		}
			
		#region ImplementéSDBSerializable

		public override void _Load( System.Xml.XmlNode xmlTarget)
		{
			m_SCTFileName = SDBXmlReader.GetString(xmlTarget, "SCTFileName");
			m_dataFileName = SDBXmlReader.GetString(xmlTarget, "DataFileName");
		}
			
		public override void _ToXML( System.Xml.XmlWriter xmlWriter)
		{
			xmlWriter.WriteAttributeString( "SCTFileName", m_SCTFileName);
			xmlWriter.WriteAttributeString( "DataFileName", m_dataFileName);
		}

		#endregion

		#region ImplémentéSDBSerializable

		/// <summary> Tout est sauvegardé en mémoire de manière à pouvoir appliquer les
		/// modifications éventuelles. </summary>
		protected override void _StartTransaction()
		{
			// Without this copy, a rollback would restore null or stale names.
			m_copySCTFileName = m_SCTFileName;
			m_copyDataFileName = m_dataFileName;
		}

		/// <summary> Revient en arrière. </summary>
		public override void _Rollback()
		{
			m_SCTFileName = m_copySCTFileName;
			m_dataFileName = m_copyDataFileName;
		}

		#endregion

		public override SDBExportTargetData Clone()
		{
			SDBExportCosiData clone = new SDBExportCosiData();

			clone.SCTFileName = m_SCTFileName;
			clone.DataFileName = m_dataFileName;

			return clone;
		}
	}
}
