/*
 * Holds the horizontal alignment, vertical alignment and trimming used to build a GDI+
 * StringFormat, with XML round-tripping, transactions and export as a spreadsheet-style Alignment
 * element. Enums are stored in XML as their integer values and cast back on load. StartTransaction
 * keeps a memberwise snapshot that Rollback copies back and Commit discards.
 */
using Sytaria.Utils;
using System.Drawing;

namespace Sytaria.SDBGraphics
{
	public class SDBStringFormatData
	{
		private StringAlignment		m_Alignment;
		private StringAlignment		m_LineAlignment;
		private StringTrimming		m_Trimming;
		private bool				m_inTransaction;
		private SDBStringFormatData m_copyStringFormatData;
		public StringAlignment Alignment { get { return m_Alignment; } set { m_Alignment = value; } }
		public StringAlignment LineAlignment { get { return m_LineAlignment; } set { m_LineAlignment = value; } }
		public StringTrimming Trimming { get { return m_Trimming; } set { m_Trimming = value; } }

		/// <summary>
		/// Horizontal alignment defaults to Far (right); vertical alignment and trimming stay at
		/// their zero values, Near and None.
		/// </summary>
		public SDBStringFormatData()
		{
			m_Alignment = StringAlignment.Far;
		}

		/// <summary>
		/// A null source leaves all three at zero, Near, Near and None, unlike the parameterless
		/// constructor's Far.
		/// </summary>
		public SDBStringFormatData(SDBStringFormatData from)
		{
			if (from != null)
			{
				m_Alignment = from.Alignment;
				m_LineAlignment = from.LineAlignment;
				m_Trimming = from.Trimming;
			}
		}

		public bool ToXML( System.Xml.XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString("stringFormat.Alignment", ((int)m_Alignment).ToString());
			xmlWriter.WriteAttributeString("stringFormat.LineAlignment", ((int)m_LineAlignment).ToString());
			xmlWriter.WriteAttributeString("stringFormat.Trimming", ((int)m_Trimming).ToString());
			
			return true;
		}

		public void Load(System.Xml.XmlNode xmlData)
		{
			// The casts do not check the range, so an out-of-range integer becomes an enum value
			// with no name.
			m_Alignment		= (StringAlignment) SDBXmlReader.GetInt(xmlData, "stringFormat.Alignment");
			m_LineAlignment	= (StringAlignment) SDBXmlReader.GetInt(xmlData, "stringFormat.LineAlignment");
			m_Trimming		= (StringTrimming) SDBXmlReader.GetInt(xmlData, "stringFormat.Trimming");
		}

		public void InitFrom(SDBStringFormatData stringFormat)
		{
			m_Alignment = stringFormat.Alignment;
			m_LineAlignment = stringFormat.LineAlignment;
			m_Trimming = stringFormat.Trimming;
		}

		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyStringFormatData = (SDBStringFormatData)MemberwiseClone();
				m_inTransaction = true;
			}
		}

		public void Commit()
		{
			if (m_inTransaction)
			{
				m_copyStringFormatData = null;
				m_inTransaction = false;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_Alignment = m_copyStringFormatData.Alignment;
				m_LineAlignment = m_copyStringFormatData.LineAlignment;
				m_Trimming = m_copyStringFormatData.Trimming;

				m_copyStringFormatData = null;
				m_inTransaction = false;
			}
		}

		public void ToXMLForExcel( System.Xml.XmlWriter writer )
		{
			ToXMLForExcel( writer, 0 );
		}

		/// <summary>
		/// Near, Center and Far map to Left, Center and Right horizontally and to Top, Center and
		/// Bottom vertically; any other value writes no attribute. An indent of 2 adds
		/// ss:Indent="2", while zero or less, as the one-argument overload passes, adds nothing.
		/// </summary>
		public void ToXMLForExcel( System.Xml.XmlWriter writer, int indent )
		{
			writer.WriteStartElement("Alignment");
			switch( m_Alignment ) 
			{
				case StringAlignment.Near:  writer.WriteAttributeString("ss:Horizontal", "Left");       break;
				case StringAlignment.Center:writer.WriteAttributeString("ss:Horizontal", "Center");		break;
				case StringAlignment.Far:   writer.WriteAttributeString("ss:Horizontal", "Right");		break;
			}
			switch( m_LineAlignment ) {
				case StringAlignment.Near:  writer.WriteAttributeString("ss:Vertical", "Top");			break;
				case StringAlignment.Center:writer.WriteAttributeString("ss:Vertical", "Center");		break;
				case StringAlignment.Far:   writer.WriteAttributeString("ss:Vertical", "Bottom");		break;
			}

			if( indent > 0 )
				writer.WriteAttributeString("ss:Indent", indent.ToString());

			writer.WriteEndElement();
		}

		/// <summary>
		/// The initializer overrides the Far default set by the parameterless constructor.
		/// </summary>
		public SDBStringFormatData Clone()
		{
			SDBStringFormatData copy = new SDBStringFormatData() 
			{
				m_Alignment = m_Alignment,
				m_LineAlignment = m_LineAlignment,
				m_Trimming = m_Trimming

			};
			return copy;
		}
	}
}
