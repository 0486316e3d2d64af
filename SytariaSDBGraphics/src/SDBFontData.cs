/*
 * Holds serialisable font settings (style flags, family, integer size, a colour and a string
 * format) and moves them to and from XML attributes, GDI+ Font objects and spreadsheet-style XML.
 * The colour and string format are sub-objects owned by each instance; the copy constructor,
 * InitFrom and Clone copy their values rather than sharing them. StartTransaction, Commit and
 * Rollback pass on to both sub-objects, so one call snapshots, keeps or restores the whole set.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Drawing.Printing;
using Sytaria.Utils;


namespace Sytaria.SDBGraphics
{
	public class SDBFontData
	{
		private bool				m_strikeOut;
		private bool				m_underline;
		private bool				m_bold;
		private bool				m_italic;
		private string				m_family;
		private int					m_size;
		private SDBColorData		m_color;
		private SDBStringFormatData	m_stringFormat;
		private bool				m_inTransaction;
		private bool				m_copyStrikeOut;
		private bool				m_copyUnderline;
		private bool				m_copyBold;
		private bool				m_copyItalic;
		private string				m_copyFamily;
		private int					m_copySize;
		public bool bold { get { return m_bold; } set { m_bold = value; } }
		public bool italic { get { return m_italic; } set { m_italic = value; } }
		public bool underline { get { return m_underline; } set { m_underline = value; } }
		public bool strikeOut { get { return m_strikeOut; } set { m_strikeOut = value; } }
		public string family { get { return m_family; } set { m_family = value; } }
		public int size { get { return m_size; } set { m_size = value; } }
		public SDBColorData color { get { return m_color; } }
		public SDBStringFormatData stringFormat { get { return m_stringFormat; } }

		/// <summary>
		/// Defaults are size 8, Arial, the control-text colour and right alignment from
		/// SDBStringFormatData.
		/// </summary>
		public SDBFontData()
		{
			m_size = 8;
			m_family = "Arial";
			m_color = new SDBColorData();
			m_stringFormat = new SDBStringFormatData();
		}

		/// <summary>
		/// With a null source every field keeps its type default, so the colour and string format
		/// objects stay null, unlike the parameterless constructor.
		/// </summary>
		public SDBFontData(SDBFontData from)
		{
			if (from != null)
			{
				m_strikeOut		= from.strikeOut;
				m_underline		= from.underline;
				m_bold			= from.bold;
				m_italic		= from.italic;
				m_size			= from.size;
				m_family		= from.family;
				m_color			= new SDBColorData( from.color );
				m_stringFormat	= new SDBStringFormatData( from.stringFormat );
			}
		}

		/// <summary>
		/// Flags are written as "1" or "0". The string format and colour add their attributes to
		/// the same open element, so the caller must have started that element first.
		/// </summary>
		public bool ToXML( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString("strikeOut", m_strikeOut ? "1" : "0");
			xmlWriter.WriteAttributeString("underline", m_underline ? "1" : "0");
			xmlWriter.WriteAttributeString("bold", m_bold ? "1" : "0");
			xmlWriter.WriteAttributeString("italic", m_italic ? "1" : "0");
			xmlWriter.WriteAttributeString("family", m_family);
			xmlWriter.WriteAttributeString("size", m_size.ToString());

			m_stringFormat.ToXML( xmlWriter );
			m_color.ToXML( xmlWriter );
			return true;
		}

		/// <summary>
		/// The string format and colour read their own attributes from the same node.
		/// </summary>
		public void Load(XmlNode xmlData)
		{
			m_strikeOut = SDBXmlReader.GetBool(xmlData, "strikeOut");
			m_underline = SDBXmlReader.GetBool(xmlData, "underline");
			m_bold = SDBXmlReader.GetBool(xmlData, "bold");
			m_italic = SDBXmlReader.GetBool(xmlData, "italic");
			m_family = SDBXmlReader.GetString(xmlData, "family");
			m_size = SDBXmlReader.GetInt(xmlData, "size");
			m_stringFormat.Load(xmlData);
			m_color.Load(xmlData);
			
			// A zero size or an empty family falls back to the constructor defaults of 8 and
			// Arial.
			if (m_size == 0)
				m_size = 8;
			if (m_family.Equals(""))
				m_family = "Arial";
		}

		/// <summary>
		/// Only the first call takes a snapshot of the scalar fields; the sub-objects keep their
		/// own snapshots.
		/// </summary>
		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyStrikeOut = m_strikeOut;
				m_copyUnderline = m_underline;
				m_copyBold = m_bold;
				m_copyItalic = m_italic;
				m_copyFamily = m_family;
				m_copySize = m_size;

				m_stringFormat.StartTransaction();
				m_color.StartTransaction();
				m_inTransaction = true;
			}
		}

		/// <summary>
		/// The scalar copy fields are left as they are; the next StartTransaction overwrites them.
		/// </summary>
		public void Commit()
		{
			if (m_inTransaction)
			{
				m_stringFormat.Commit();
				m_color.Commit();
				m_inTransaction = false;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_strikeOut = m_copyStrikeOut;
				m_underline = m_copyUnderline;
				m_bold = m_copyBold;
				m_italic = m_copyItalic;
				m_family = m_copyFamily;
				m_size = m_copySize;

				m_stringFormat.Rollback();
				m_color.Rollback();
				m_inTransaction = false;
			}
		}

		/// <summary>
		/// Values are copied into the existing colour and string format objects, so anyone holding
		/// those objects sees the change.
		/// </summary>
		public void InitFrom(SDBFontData font)
		{
			m_strikeOut = font.strikeOut;
			m_underline = font.underline;
			m_bold = font.bold;
			m_italic = font.italic;
			m_family = font.family;
			m_size = font.size;

			m_stringFormat.InitFrom(font.stringFormat);
			m_color.InitFrom(font.color);
		}

		public void SetFont(Font font)
		{
			m_family = font.FontFamily.Name;
			// The cast truncates a fractional size: 9.75 becomes 9.
			m_size = (int) font.Size;
			m_bold = font.Bold;
			m_italic = font.Italic;
			m_strikeOut = font.Strikeout;
			m_underline = font.Underline;
		}

		/// <summary>
		/// Same as the one-argument overload, and the colour is also updated.
		/// </summary>
		public void SetFont(Font font, Color color)
		{
			m_family = font.FontFamily.Name;
			m_size = (int) font.Size;
			m_bold = font.Bold;
			m_italic = font.Italic;
			m_strikeOut = font.Strikeout;
			m_underline = font.Underline;
			m_color.SetColor(color);
		}

		/// <summary>
		/// Writes a Font element with spreadsheet "ss:" attributes and the colour as "#RRGGBB".
		/// Underline is written only when set and strikeout is not written at all. When
		/// ignoreFormat is false an Alignment element follows.
		/// </summary>
		public void ToXMLForExcel( XmlWriter writer, bool ignoreFormat )
		{
			writer.WriteStartElement("Font");
			writer.WriteAttributeString("ss:FontName", m_family);
			writer.WriteAttributeString("ss:Size", m_size.ToString());
			writer.WriteAttributeString("ss:Bold", m_bold ? "1" : "0");
			writer.WriteAttributeString("ss:Italic", m_italic ? "1" : "0");
			if (m_underline)
				writer.WriteAttributeString("ss:Underline", "Single");
			writer.WriteAttributeString("ss:Color", m_color.ToString());
			writer.WriteEndElement();

			if( !ignoreFormat )
				m_stringFormat.ToXMLForExcel( writer );
		}

		/// <summary>
		/// The initializer overwrites the defaults set by the parameterless constructor, and the
		/// sub-objects are fresh clones.
		/// </summary>
		public SDBFontData Clone()
		{
			SDBFontData copy = new SDBFontData() 
			{
				m_strikeOut	= m_strikeOut,
				m_underline	= m_underline,
				m_bold		= m_bold,
				m_italic	= m_italic,
				m_family	= m_family,
				m_size		= m_size,
				m_color		= m_color.Clone(),
				m_stringFormat = m_stringFormat.Clone()
			};

			return copy;
		}
	}
}
