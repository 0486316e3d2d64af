/*
 * Holds an editable RGB colour that can be saved to and read from XML attributes, copied, and
 * changed inside a simple transaction. StartTransaction snapshots the current values, Rollback
 * copies them back and Commit drops the snapshot; a second StartTransaction before either keeps
 * the first snapshot. Attribute names are "Color.R", "Color.G" and "Color.B", optionally prefixed
 * by a tag and a dot.
 */
using System;
using System.Xml;
using System.Drawing;
using Sytaria.Utils;


namespace Sytaria.SDBGraphics
{
	public class SDBColorData
	{
		protected int					m_R;
		protected int					m_G;
		protected int					m_B;
		protected bool					m_inTransaction;
		protected SDBColorData			m_copyColorData;

		public int R { get { return m_R; } set { m_R = value; } }
		public int G { get { return m_G; } set { m_G = value; } }
		public int B { get { return m_B; } set { m_B = value; } }
		/// <summary>
		/// Color.FromArgb throws ArgumentException for a channel outside 0 to 255, and the R, G and
		/// B setters accept any int.
		/// </summary>
		public Color color { get { return Color.FromArgb(m_R, m_G, m_B); } }

		/// <summary>
		/// Starts as the system control-text colour.
		/// </summary>
		public SDBColorData()
		{
			m_R = SystemColors.ControlText.R;
			m_G = SystemColors.ControlText.G;
			m_B = SystemColors.ControlText.B;
		}
		public SDBColorData(int R, int G, int B)
		{
			m_R = R;
			m_G = G;
			m_B = B;
		}

		/// <summary>
		/// A null source leaves every channel at zero, which is black, unlike the parameterless
		/// constructor.
		/// </summary>
		public SDBColorData(SDBColorData from)
		{
			if (from != null)
			{
				m_R = from.R;
				m_G = from.G;
				m_B = from.B;
			}
		}

		public SDBColorData Clone()
		{
			return new SDBColorData(m_R, m_G, m_B);
		}

		public bool ToXML( XmlWriter xmlWriter )
		{
			xmlWriter.WriteAttributeString("Color.R", m_R.ToString());
			xmlWriter.WriteAttributeString("Color.G", m_G.ToString());
			xmlWriter.WriteAttributeString("Color.B", m_B.ToString());

			return true;
		}
		public bool ToXML( XmlWriter xmlWriter, String tag )
		{
			xmlWriter.WriteAttributeString(tag + ".Color.R", m_R.ToString());
			xmlWriter.WriteAttributeString(tag + ".Color.G", m_G.ToString());
			xmlWriter.WriteAttributeString(tag + ".Color.B", m_B.ToString());

			return true;
		}

		public void Load(XmlNode xmlData)
		{
			m_R = SDBXmlReader.GetInt(xmlData, "Color.R");
			m_G = SDBXmlReader.GetInt(xmlData, "Color.G");
			m_B = SDBXmlReader.GetInt(xmlData, "Color.B");
		}
		/// <summary>
		/// Any exception while reading is swallowed, so channels read before the failure keep their
		/// new values and the rest keep their old ones.
		/// </summary>
		public void Load(XmlNode xmlData, String tag)
		{
			try{
				m_R = SDBXmlReader.GetInt(xmlData, tag + ".Color.R");
				m_G = SDBXmlReader.GetInt(xmlData, tag + ".Color.G");
				m_B = SDBXmlReader.GetInt(xmlData, tag + ".Color.B");
			}	catch(Exception){
			}
		}
		public void InitFrom(SDBColorData color)
		{
			m_R = color.R;
			m_G = color.G;
			m_B = color.B;
		}

		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyColorData = (SDBColorData)this.MemberwiseClone();
				m_inTransaction = true;
			}
		}

		public void Commit()
		{
			if (m_inTransaction)
			{
				m_copyColorData = null;
				m_inTransaction = false;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_R = m_copyColorData.R;
				m_G = m_copyColorData.G;
				m_B = m_copyColorData.B;

				m_copyColorData = null;
				m_inTransaction = false;
			}
		}

		public void SetColor( Color color ) {
			m_R = color.R;
			m_G = color.G;
			m_B = color.B;
		}

		/// <summary>
		/// Formats each channel as two uppercase hex digits; for example R=255, G=128, B=0 gives
		/// "#FF8000". A channel above 255 yields more than two digits.
		/// </summary>
		public override string ToString() {
			return string.Format("#{0:X2}{1:X2}{2:X2}", m_R, m_G, m_B);
		}
	}
}
