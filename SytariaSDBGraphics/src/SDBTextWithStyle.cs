/*
 * Pairs a text string and an indent with an SDBFontData, saving all three as attributes of one XML
 * element and joining the SDBCollection transaction scheme through its inTransaction flag. In the
 * collection's value access, index 0 maps to the text; any other index reads as null and ignores
 * writes. Rollback restores text and indent and lets the font data restore itself.
 */
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.SDBGraphics
{
	public class SDBTextWithStyle : SDBCollection
	{
		protected SDBFontData		m_fontData = new SDBFontData();
		public SDBFontData fontData {get { return m_fontData; } }
		protected string			m_text = "";
		protected string			m_copyText = "";
		public string text {get { return m_text; } set { m_text = value; }}
		protected int				m_indent;
		protected int				m_copyIndent;
		public int indent {get { return m_indent; } set { m_indent = value; }}
		public SDBTextWithStyle()
		{
		}

		public SDBTextWithStyle(string initialText)
		{
			m_text = initialText;
		}

		public virtual void Load(XmlNode xmlData)
		{
			m_fontData.Load(xmlData);
			m_text	= SDBXmlReader.GetString(xmlData, "text");
			m_indent= SDBXmlReader.GetInt(xmlData, "indent");
		}
		public virtual bool ToXML( XmlWriter xmlWriter )
		{
			m_fontData.ToXML( xmlWriter );
			xmlWriter.WriteAttributeString("text", m_text);
			xmlWriter.WriteAttributeString("indent", m_indent.ToString());

			return true;
		}

		protected override object GetValue(int index)
		{
			if( index == 0 )
				return m_text;

			return null;
		}

		protected override void SetValue(int index, object value)
		{
			if( index == 0 )
				m_text = (string) value;
		}
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				m_copyText = m_text;
				m_copyIndent = m_indent;
				m_fontData.StartTransaction();
				inTransaction = true;
			}
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				m_fontData.Commit();
				inTransaction = false;
			}
		}

		public override void Rollback()
		{
			if (inTransaction)
			{
				m_text = m_copyText;
				m_indent = m_copyIndent;
				m_fontData.Rollback();
				inTransaction = false;
			}
		}

		/// <summary>
		/// Replaces the font data with a clone instead of copying into the existing object, so a
		/// fontData reference taken earlier no longer follows this instance.
		/// </summary>
		public void InitFrom( SDBTextWithStyle from )
		{
			m_fontData	= from.m_fontData.Clone();
			m_text		= from.m_text;
			m_indent	= from.m_indent;
		}

		/// <summary>
		/// The copy gets its own cloned font data, so changing one instance's font does not affect
		/// the other.
		/// </summary>
		public virtual object Clone()
		{
			SDBTextWithStyle copy = new SDBTextWithStyle();
			copy.InitFrom( this );
			return copy;
		}
	}
}
