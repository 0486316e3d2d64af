/*
 * Holds a model item's heading: its text, a tag, and font data that the bold, italic, family and
 * size properties read and write through. A heading is built either for an item, taking the
 * preference text for the item's current option, or from an XML node. It is written back with the
 * same attribute names. Clone copies the text and font into a new heading bound to another item.
 * InitFrom copies the text, tag and font from another heading into this one.
 */
using Sytaria.Utils;
using Sytaria.SDBGraphics;
using System.Xml;
using Sytaria.Misc;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBModelItemHeading.
	/// </summary>
	public class SDBModelItemHeading
	{
		private string m_text;
		public string text
		{
			get{ return m_text;}
			set{ m_text = value;}
		}

		/// <summary>
		/// Created with the heading and never replaced, so fontData always returns the same object.
		/// </summary>
		private SDBFontData m_fontData = new SDBFontData();
		public SDBFontData fontData
		{
			get { return m_fontData; }
		}
		
		public bool bold
		{
			get { return m_fontData.bold; }
			set { m_fontData.bold = value;}
		}

		public bool italic
		{
			get { return m_fontData.italic;}
			set { m_fontData.italic = value;}
		}

		public string family
		{
			get { return m_fontData.family;}
			set { m_fontData.family = value;}
		}
		
		public int size
		{
			get { return m_fontData.size;}
			set { m_fontData.size = value;}
		}

		private string m_tag;
		public string tag
		{
			get { return m_tag; }
			set { m_tag = value; }
		}

		/// <summary>
		/// Set only by the item constructor; the XML constructor leaves it null.
		/// </summary>
		private SDBModelItem m_mi = null;

		public SDBModelItemHeading(SDBModelItem mi)
		{
			m_mi = mi;
			// The item's option must already be set, because the default text is looked up from
			// it.
			m_text = SDBPreferences.instance.GetOptionText(mi.option.ToString());
		}

		public SDBModelItemHeading(XmlNode xmlHeading)
		{
			m_text = SDBXmlReader.GetString(xmlHeading, "text");
			m_fontData.bold = SDBXmlReader.GetBool(xmlHeading, "bold");
			m_fontData.italic = SDBXmlReader.GetBool(xmlHeading, "italic");
			m_fontData.family = SDBXmlReader.GetString(xmlHeading, "family");
			m_fontData.size = SDBXmlReader.GetInt(xmlHeading, "size");
			m_tag = SDBXmlReader.GetString(xmlHeading, "tag");
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("modelitemheading");
			xmlWriter.WriteAttributeString("text", m_text);
			xmlWriter.WriteAttributeString("bold", m_fontData.bold?"1":"0");
			xmlWriter.WriteAttributeString("italic", m_fontData.italic?"1":"0");
			xmlWriter.WriteAttributeString("family", m_fontData.family);
			xmlWriter.WriteAttributeString("size", m_fontData.size.ToString());
			xmlWriter.WriteAttributeString("tag", m_tag);
			xmlWriter.WriteEndElement();
		}

		public SDBModelItemHeading Clone(SDBModelItem mi)
		{
			// The object initializer overwrites the preference text the constructor set. The tag
			// is not copied.
			return new SDBModelItemHeading(mi){text=m_text, bold=m_fontData.bold, italic=m_fontData.italic, family=m_fontData.family, size=m_fontData.size};
		}

		public override string ToString()
		{
			return m_text;
		}

		public void InitFrom(SDBModelItemHeading heading)
		{
			m_tag = heading.tag;
			m_text = heading.text;
			m_fontData.InitFrom(heading.fontData);
		}
	}
}
