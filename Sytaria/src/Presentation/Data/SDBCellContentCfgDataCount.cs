/*
 * Configures count cells: four items with labels from SDBMessages, a list of test names, and two
 * flags for adjusting percentages horizontally and vertically. The flags are saved and loaded
 * through the base class hooks, included in its transaction snapshot and copied by InitFrom. Items
 * 1 and 3 are exported to Excel with the Percent format.
 */
using System.Xml;

using Sytaria.Misc;
using Sytaria.SDBGraphics;
using Sytaria.Utils;
	
namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Description of the count cell content appearance in the pivot table.
	/// </summary>
	public class SDBCellContentCfgDataCount: SDBCellContentCfgData
	{
		private bool m_adjustPercentagesV;
		private bool m_copyAdjustPercentagesV;

		private bool m_adjustPercentagesH;
		private bool m_copyAdjustPercentagesH;
		
		public bool adjustPercentagesV
		{
			get {return m_adjustPercentagesV;}
			set {m_adjustPercentagesV = value;} 
		}
		public bool adjustPercentagesH
		{
			get {return m_adjustPercentagesH;}
			set {m_adjustPercentagesH = value;} 
		}
		/// <summary>
		/// Direction 1 maps to the horizontal flag and 3 to the vertical one; any other direction
		/// reads as false and is ignored by SetAdjustPercentages.
		/// </summary>
		public bool GetAdjustPercentages(int direction)
		{
			switch (direction) {
				case 1 :
					return m_adjustPercentagesH;
				case 3 :
					return m_adjustPercentagesV;
				default:
					return false;
			}
		}
		public void SetAdjustPercentages(int direction, bool value)
		{
			switch (direction) {
				case 1 :
					m_adjustPercentagesH = value;
					break;
				case 3 :
					m_adjustPercentagesV = value;
					break;
			}
		}
		
		public SDBCellContentCfgDataCount(SDBTableSettingsData table) : base(4, table)
		{
			m_tag = "CountCellConfig";

			// Item 2 gets no label.
			m_strings[0] = SDBMessages.GetMessage("Presentation.Counts.V1");
			m_strings[1] = SDBMessages.GetMessage("Presentation.Counts.V2");
			m_strings[2] = "";
			m_strings[3] = SDBMessages.GetMessage("Presentation.Counts.V4");
			
			// Index 0 stays empty; entries 3 and 4 are replaced by localized messages.
			m_tests = new string[] {"", "Chi2", "Proportions", "CIV", "CIH"};
			m_tests[3] = SDBMessages.GetMessage("Presentation.Counts.V3.CIV");
			m_tests[4] = SDBMessages.GetMessage("Presentation.Counts.V3.CIH");
		}
		
		protected override void SpecificAttributesToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteAttributeString("adjustPercentagesV", m_adjustPercentagesV ? "1" : "0");
			xmlWriter.WriteAttributeString("adjustPercentagesH", m_adjustPercentagesH ? "1" : "0");
		}
		
		protected override void SpecificAttributesLoad(XmlNode xmlData)
		{
			m_adjustPercentagesV = SDBXmlReader.GetBool(xmlData, "adjustPercentagesV");
			m_adjustPercentagesH = SDBXmlReader.GetBool(xmlData, "adjustPercentagesH");
		}
		
		public override void StartTransaction()
		{
			// The flags are saved only when a new transaction starts, in step with the base
			// snapshot; Commit is inherited since the flag copies need no clearing.
			if (!m_inTransaction) {
				m_copyAdjustPercentagesV = m_adjustPercentagesV;
				m_copyAdjustPercentagesH = m_adjustPercentagesH;
				base.StartTransaction();
			}
		}

		public override void Rollback()
		{
			if (m_inTransaction) {
				m_adjustPercentagesV = m_copyAdjustPercentagesV;
				m_adjustPercentagesH = m_copyAdjustPercentagesH;
				base.Rollback();
			}	
		}

		public override bool IsPercentage(int field)
		{
			return ((field == 1) || (field == 3));
		}
		
		public override void InitFrom(SDBCellContentCfgData cfg)
		{
			base.InitFrom(cfg);
			// cfg must be a count configuration: otherwise the as cast yields null and the field
			// access throws.
			m_adjustPercentagesH = (cfg as SDBCellContentCfgDataCount).m_adjustPercentagesH;
			m_adjustPercentagesV = (cfg as SDBCellContentCfgDataCount).m_adjustPercentagesV;
		}
	}
}
