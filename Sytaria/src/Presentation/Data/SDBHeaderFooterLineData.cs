/*
 * Represents one header or footer line made of exactly three cells, aligned left, centre and right
 * by default, plus a height and an auto-height flag. As a collection it exposes three values, each
 * being a cell's expression text. XML saving and loading and the transactions delegate to the
 * three cells, while the inTransaction flag comes from the base class.
 */
using System.Drawing;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBHeaderFooterLineData.
	/// </summary>
	public class SDBHeaderFooterLineData : SDBCollection
	{
		public bool autoHeight
		{
			get { return this.m_autoHeight; }

			set { this.m_autoHeight = value; }
		}

		public int height
		{
			get { return this.m_height; }

			set { this.m_height = value; }
		}

		public SDBHeaderFooterCellData[] cols
		{
			get { return this.m_cols; }
		}

		/// <summary>
		/// Fixed at three cells. The constructor sets index 0 near-aligned, 1 centred and 2
		/// far-aligned, all vertically centred.
		/// </summary>
		private SDBHeaderFooterCellData[] m_cols = {new SDBHeaderFooterCellData(), 
					    	  		  			   new SDBHeaderFooterCellData(), 
					    	  		  			   new SDBHeaderFooterCellData()};

		private bool m_autoHeight;
		private bool m_copyAutoHeight;
		private int m_height;
		private int m_copyHeight;

		public SDBHeaderFooterLineData()
		{
			m_autoHeight = true;
			m_cols[0].fontData.stringFormat.Alignment = StringAlignment.Near;
			m_cols[0].fontData.stringFormat.LineAlignment = StringAlignment.Center;
			m_cols[1].fontData.stringFormat.Alignment = StringAlignment.Center;
			m_cols[1].fontData.stringFormat.LineAlignment = StringAlignment.Center;
			m_cols[2].fontData.stringFormat.Alignment = StringAlignment.Far;
			m_cols[2].fontData.stringFormat.LineAlignment = StringAlignment.Center;
		}

		/// <summary>
		/// The count is fixed at 3, so GetValue receives indexes 0 to 2.
		/// </summary>
		protected override int GetCount()
		{
			return 3;
		}

		protected override object GetValue(int index)
		{
			return m_cols[index].ToString();
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("headerfooterlines");
			xmlWriter.WriteAttributeString("autoHeight", m_autoHeight ? "1" : "0");
			xmlWriter.WriteAttributeString("height", m_height.ToString());
			
			for(int index = 0; index < 3; index++)
			{
				m_cols[index].ToXML(xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Child nodes are assigned to cells in document order and should number at most three,
		/// matching the celldata elements ToXML writes. Cells with no matching child keep their
		/// current values.
		/// </summary>
		public void Load(XmlNode xmlLine)
		{
			int index = 0;

			m_autoHeight = SDBXmlReader.GetBool(xmlLine, "autoHeight");
			m_height = SDBXmlReader.GetInt(xmlLine, "height");

			foreach (XmlNode xmlCellData in xmlLine.ChildNodes)
			{
				m_cols[index++].Load(xmlCellData);
			}
		}

		/// <summary>
		/// Snapshots only height and autoHeight here. Each cell snapshots its own expression and
		/// font.
		/// </summary>
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				m_copyAutoHeight = m_autoHeight;
				m_copyHeight = m_height;

				foreach (SDBHeaderFooterCellData col in m_cols)
				{
					col.StartTransaction();
				}

				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				foreach (SDBHeaderFooterCellData col in m_cols)
				{
					col.Commit();
				}

				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if (inTransaction)
			{
				m_autoHeight = m_copyAutoHeight;
				m_height = m_copyHeight;
				
				foreach (SDBHeaderFooterCellData col in m_cols)
				{
					col.Rollback();
				}

				inTransaction = false;
			}
		}

		/// <summary>
		/// Copies only the three cells' expressions and fonts. Height and autoHeight are left
		/// unchanged.
		/// </summary>
		public void InitFrom(SDBHeaderFooterLineData from)
		{
			for (int i = 0; i < 3; i++)
			{
				m_cols[i].InitFrom(from.cols[i]);
			}
		}
	}
}
