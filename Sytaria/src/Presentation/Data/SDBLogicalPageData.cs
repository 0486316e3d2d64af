/*
 * A styled text marker tied to a zero-based page index and an occurrence number. It reads and
 * writes its values as attributes of an XML element, together with the inherited font data and
 * text.
 */
using System.Xml;
using Sytaria.Utils;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBLogicalPageData.
	/// </summary>
	public class SDBLogicalPageData : SDBTextWithStyle
	{
		public int from
		{
			get { return this.m_from; }
			set { this.m_from = value; }
		}

		public string fromString
		{
			// Shows the zero-based index as one-based, so a from of 0 displays "1".
			get { return (m_from + 1).ToString(); }
		}

		public int occurence
		{
			get { return this.m_occurence; }
			set { this.m_occurence = value; }
		}

		private int m_from;
		/// <summary>
		/// Defaults to -1 when built with the parameterless constructor. Load replaces it with the
		/// stored value.
		/// </summary>
		private int m_occurence = -1;

		public SDBLogicalPageData()
		{
		}

		public SDBLogicalPageData(int from, int occurence, string text)
		{
			this.m_from = from;
			this.m_occurence = occurence;
			this.m_text = text;
		}

		public override void Load(XmlNode xmlData)
		{
			m_fontData.Load(xmlData);
			m_from = SDBXmlReader.GetInt(xmlData, "from");
			m_occurence = SDBXmlReader.GetInt(xmlData, "occurence");
			m_text = SDBXmlReader.GetString(xmlData, "text");
		}

		/// <summary>
		/// Writes attributes, so the caller must already have an element open on the writer. Always
		/// returns true.
		/// </summary>
		public override bool ToXML(XmlWriter xmlWriter)
		{
			bool writeCalled = true;

			m_fontData.ToXML(xmlWriter);
			xmlWriter.WriteAttributeString("from", m_from.ToString());
			xmlWriter.WriteAttributeString("occurence", m_occurence.ToString());
			xmlWriter.WriteAttributeString("text", m_text);

			return writeCalled;
		}

		/// <summary>
		/// Column 0 is always blank and column 1 is the text. Other indexes give null, and only
		/// index 1 is editable through SetValue.
		/// </summary>
		protected override object GetValue(int index)
		{
			switch(index)
			{
				case 0:
					return "";

				case 1:
					return m_text;

				default:
					return null;
			}
		}

		protected override void SetValue(int index, object value)
		{
			if (index == 1)
			{
				m_text = (string)value;
			}
		}
	}
}
