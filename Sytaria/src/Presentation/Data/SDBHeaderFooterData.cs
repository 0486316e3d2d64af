/*
 * Holds a header or footer as a list of line records plus a height, spacing, separator line style
 * and background color. It is saved as one XML element whose tag the caller chooses. Transactions
 * cascade to every line, the color and the separator. Rollback also restores which lines are in
 * the list. InitFrom copies another instance into this one and reuses existing lines by position.
 */
using System;
using System.Collections;
using System.Xml;
using Sytaria.Utils;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBHeaderAndFooterData.
	/// </summary>
	public class SDBHeaderFooterData
	{
		public ArrayList lines
		{
			get { return this.m_lines; }
		}

		public int height
		{
			get { return this.m_height; }
			set { this.m_height = value; }
		}

		public int space
		{
			get { return this.m_space; }
			set { this.m_space = value; }
		}

		public SDBLineData separator
		{
			get { return this.m_separator; }
		}

		public SDBColorData backColor
		{
			get { return this.m_backColor; }
		}

		private ArrayList m_lines = new ArrayList();
		/// <summary>
		/// Holds references to the same line objects present at StartTransaction. Rollback rebuilds
		/// m_lines from these references, undoing additions or removals, and each line restores its
		/// own contents.
		/// </summary>
		private ArrayList m_copyLines = new ArrayList();
		private int m_height;
		private int m_copyHeight;
		private int m_space;
		private int m_copySpace;
		private bool m_inTransaction;
		private SDBLineData m_separator = new SDBLineData("headerfooterseparator");
		private SDBColorData m_backColor = new SDBColorData(255, 255, 255);

		public SDBHeaderFooterData()
		{
		}

		public void Load(XmlNode xmlData)
		{
			m_height = SDBXmlReader.GetInt(xmlData, "height");
			m_space = SDBXmlReader.GetInt(xmlData, "space");
			m_backColor.Load(xmlData, "backColor");

			// Every child except the separator element is read as a line. Lines are appended to
			// whatever m_lines already holds, because Load does not clear it.
			foreach (XmlNode xmlLine in xmlData.ChildNodes)
			{
				if (xmlLine.Name.Equals("headerfooterseparator"))
				{
					m_separator.Load(xmlLine);
				}
				else
				{
					SDBHeaderFooterLineData lineData = new SDBHeaderFooterLineData();

					lineData.Load(xmlLine);
					m_lines.Add(lineData);
				}
			}
		}

		public void ToXML(XmlWriter xmlWriter, string tag)
		{
			xmlWriter.WriteStartElement(tag);
			xmlWriter.WriteAttributeString("height", m_height.ToString());
			xmlWriter.WriteAttributeString("space", m_space.ToString());
			m_backColor.ToXML (xmlWriter, "backColor");
			
			// The separator is written before the lines, but Load recognises it by name, so the
			// child order does not matter when reading.
			m_separator.ToXML(xmlWriter);

			foreach (SDBHeaderFooterLineData lineData in m_lines)
			{
				lineData.ToXML(xmlWriter);
			}

			xmlWriter.WriteEndElement();
		}

		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyHeight = m_height;
				m_copySpace = m_space;
				
				m_copyLines.Clear();

				foreach (SDBHeaderFooterLineData lineData in m_lines)
				{
					lineData.StartTransaction();
					m_copyLines.Add(lineData);
				}

				m_backColor.StartTransaction ();
				m_separator.StartTransaction ();

				m_inTransaction = true;
			}
		}

		public void Commit()
		{
			if (m_inTransaction)
			{
				foreach (SDBHeaderFooterLineData lineData in m_lines)
				{
					lineData.Commit();
				}

				m_copyLines.Clear();
				m_backColor.Commit ();
				m_separator.Commit ();
				
				m_inTransaction = false;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_height = m_copyHeight;
				m_space = m_copySpace;

				m_lines.Clear ();

				foreach (SDBHeaderFooterLineData lineData in m_copyLines)
				{
					lineData.Rollback();
					m_lines.Add(lineData);
				}

				m_backColor.Rollback ();
				m_separator.Rollback ();

				m_inTransaction = false;
			}
		}

		/// <summary>
		/// Lines are matched by position. If this instance has three lines and from has two, the
		/// first two are overwritten and the third stays. If from has four, a fourth line is
		/// created. Lines beyond from's count are never removed.
		/// </summary>
		public void InitFrom(SDBHeaderFooterData from)
		{
			int i = 0;

			m_height = from.height;
			m_space = from.space;
			m_backColor.InitFrom (from.backColor);
			m_separator.InitFrom (from.separator);

			foreach (SDBHeaderFooterLineData line in from.lines)
			{
				if (i < m_lines.Count)
				{
					((SDBHeaderFooterLineData)m_lines[i]).InitFrom (line);
				}
				else
				{
					SDBHeaderFooterLineData d = new SDBHeaderFooterLineData ();
					m_lines.Add (d);
					d.InitFrom (line);
				}
				
				i++;
			}
		}
	}
}
