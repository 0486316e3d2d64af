/*
 * Holds a line's width, default 1, and its colour, written as its own XML element named by the tag
 * given to the constructor, with a width attribute and Color.R, Color.G and Color.B attributes. A
 * transaction snapshots the width and passes on to the colour.
 */
using System.Xml;
using System.Drawing.Printing;
using Sytaria.Utils;

namespace Sytaria.SDBGraphics
{
	public class SDBLineData
	{
		private string				m_tag;
		private int					m_width		= 1;
		private int					m_copyWidth	= 1;
		private SDBColorData		m_colorData	= new SDBColorData();
		private bool				m_inTransaction;

		public int width { get { return m_width; } set { m_width = value; } }
		public SDBColorData color { get { return m_colorData; } }

		public SDBLineData(string tag)
		{
			m_tag = tag;
		}

		public void InitFrom(SDBLineData lineData)
		{
			m_width = lineData.width;
			m_colorData.InitFrom( lineData.color );
		}

		/// <summary>
		/// The colour attributes go inside the element, so they are written before WriteEndElement.
		/// </summary>
		public bool ToXML( XmlWriter xmlWriter )
		{
			xmlWriter.WriteStartElement( m_tag );
			xmlWriter.WriteAttributeString( "width", m_width.ToString() );
			m_colorData.ToXML( xmlWriter );
			xmlWriter.WriteEndElement();

			return true;
		}

		/// <summary>
		/// Reads attributes straight from the given node without checking its name against the tag,
		/// so the caller must pass the matching element.
		/// </summary>
		public void Load( XmlNode xmlLineData )
		{
			m_width = SDBXmlReader.GetInt(xmlLineData, "width");
			m_colorData.Load(xmlLineData);
		}

		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyWidth = m_width;
				m_colorData.StartTransaction();
				m_inTransaction = true;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_width = m_copyWidth;
				m_colorData.Rollback();
				m_inTransaction = false;
			}
		}

		public void Commit()
		{
			if (m_inTransaction)
			{
				m_colorData.Commit();
				m_inTransaction = false;
			}
		}
	}
}
