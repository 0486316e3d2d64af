/*
 * Collects table-of-contents entries in order and lays them out for printing or as XML. Add
 * appends entries and, from the level of each new one, marks the previous entry final or not.
 * BuildPrinterPages measures each entry with the font and indent of its level's style and splits
 * the entries into page lists. It must run before PaintToPrinter, which draws one stored page per
 * call while HasMorePages is true. ToXmlDocument nests the entries by level under the first one.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using Sytaria.SDBGraphics;

namespace SyneTia.Core
{
	/// <summary>
	/// Description résumée de SDBDocumentIndex.
	/// </summary>
	public class SDBDocumentIndex
	{
		#region Inner classes
		/// <summary>
		/// One index line. Final starts true and is cleared by Add when the next entry is deeper,
		/// so false marks an entry that has children and gets no page number.
		/// </summary>
		public class SDBDocumentIndexEntry
		{
			#region Fields
			private int m_level;
			private string m_title;
			private int m_page;
			private bool m_final;
			private string[] m_values;
			#endregion
			#region Properties
			public int Level
			{
				get { return m_level; }
			}
			public string Title
			{
				get { return m_title; }
			}
			public int Page
			{
				get { return m_page; }
				set { m_page = value; }
			}
			public bool Final
			{
				get { return m_final; }
				set { m_final = value; }
			}
			public string[] Values
			{
				get { return m_values; }
			}
			#endregion
			#region Constructor
			public SDBDocumentIndexEntry (int level, string title, int page, string[] values)
			{
				m_level = level;
				m_title = title;
				m_page = page;
				m_final = true;
				m_values = values;
			}
			#endregion
		}
		#endregion

		#region Fields
		private ArrayList m_lines = new ArrayList();
		private ArrayList m_pages = new ArrayList();
		/// <summary>
		/// Each style indent unit is multiplied by this, so an indent of 2 shifts a title by 16 and
		/// narrows its wrap width by as much.
		/// </summary>
		private int m_indentWeight = 8;
		private int m_pageNumbersWidth;

		private int m_pageIndex;
		private int m_pageCount;

		private SDBDocumentIndexEntry m_lastEntry;

		private SDBIndexStylesData m_styles;
		#endregion
		#region Properties
		public ArrayList Lines
		{
			get{return m_lines;}
		}
		public SDBIndexStylesData Styles
		{
			get{return m_styles;}
			set{m_styles = value;}
		}
		#endregion
		#region Constructor
		public SDBDocumentIndex(SDBIndexStylesData styles)
		{
			m_styles = styles;
		}
		#endregion
		#region Public methods
		public void Add(int level, string title, int page)
		{
			Add(level, title, page, null);
		}
		public void Add(int level, string title, int page, string[] data)
		{
			// Adding level 2 after a level-1 entry marks that entry non-final; adding level 1
			// after a level-2 entry leaves it final.
			if (m_lastEntry!=null)
			{
				if (m_lastEntry.Level>=level)
				{
					m_lastEntry.Final = true;
				}
				else
				{
					m_lastEntry.Final=false;
				}
			}
			m_lastEntry = new SDBDocumentIndexEntry(level, title, page, data);
			m_lines.Add(m_lastEntry);
		}
		public int BuildPrinterPages (Graphics g, int boundsX, int boundsY, int boundsW, int boundsH)
		{
			m_pageCount = 0;
			m_pageIndex = 0;
			m_pages.Clear();

			//Prépare les fonts
			ArrayList fonts = new ArrayList();
			ArrayList indents = new ArrayList();
			foreach(SDBTextWithStyle style in m_styles)
			{
				fonts.Add(new SDBFont(style.fontData).font);
				indents.Add(style.indent);
			}

			//Calcule la largeur des numéros de page
			m_pageNumbersWidth = 0;
			// Sample page number of nines sized from the line count: 150 lines give floor(log10
			// 150)+2 = 4 digits, "9999", and an empty index gives "99". Its widest rendering among
			// the final entries' fonts sets the page-number column width.
			string page = "".PadLeft((int)Math.Log10(Math.Max(m_lines.Count, 1))+2, '9');
			foreach(SDBDocumentIndexEntry line in m_lines)
			{
				if (line.Final)
				{
					// The scan stops at the first final entry whose level has no style.
					if (line.Level>=fonts.Count)
					{
						break;
					}
					Font font = fonts[line.Level] as Font;
					SizeF s = g.MeasureString(page, font);
					if (s.Width>m_pageNumbersWidth)
					{
						m_pageNumbersWidth = (int)s.Width;
					}
				}
			}
			boundsW -= m_pageNumbersWidth;
			//Installe les lignes dans les pages
			int height=0;
			ArrayList currentPage = null;
			foreach(SDBDocumentIndexEntry line in m_lines)
			{
				Font font = fonts[line.Level] as Font;
				int indent = ((int)indents[line.Level])*m_indentWeight;
				int h = (int)g.MeasureString(line.Title, font, boundsW-indent).Height;
				// A final entry with an empty title still reserves one line of height, measured
				// from "9".
				if (h==0 && line.Final)
				{
					h = (int)g.MeasureString("9", font, boundsW-indent).Height;
				}

				// Opens a page when the line does not fit the remaining height; height starts at
				// 0, so the first measured line opens page one. With boundsH 100 and lines of 40,
				// two fit and the third opens page two.
				if (height<h)
				{
					currentPage = new ArrayList();
					m_pageCount++;
					height = boundsH;
					m_pages.Add(currentPage);
				}
				height-=h;
				// A zero-height entry met before any page exists is skipped, since no page list is
				// open yet.
				if (currentPage!=null)
				{
					currentPage.Add(line);
				}
			}

			// Libère les pinceaux et les polices
			foreach(object o in fonts)
			{
				(o as Font).Dispose();
			}
			return m_pageCount;
		}
		public bool HasMorePages()
		{
			return (m_pageIndex<m_pageCount);
		}
		/// <summary>
		/// Adds pageIncrement to each entry's page number; 3 becomes 5 with an increment of 2.
		/// </summary>
		public void UpdatePageNumbers (int pageIncrement)
		{
			foreach(object o in m_lines)
			{
				(o as SDBDocumentIndexEntry).Page += pageIncrement;
			}
		}
		/// <summary>
		/// Draws the page at m_pageIndex and advances it, so BuildPrinterPages must have run with
		/// the same bounds; heights are recomputed by the same rule so lines land as paginated.
		/// </summary>
		public void PaintToPrinter (Graphics g, int boundsX, int boundsY, int boundsW, int boundsH)
		{
			//Prépare les fonts
			ArrayList page = m_pages[m_pageIndex++] as ArrayList;

			ArrayList fonts = new ArrayList();
			ArrayList indents = new ArrayList();
			foreach(SDBTextWithStyle style in m_styles)
			{
				fonts.Add(new SDBFont(style.fontData));
				indents.Add(style.indent);
			}

			boundsW -= m_pageNumbersWidth;
			RectangleF line = new RectangleF();
			line.Y		= boundsY;
			RectangleF numbRect = new RectangleF();
			// Page numbers go in a right-edge column as wide as computed in BuildPrinterPages,
			// right-aligned and sharing the title's vertical alignment.
			numbRect.X		= boundsX+boundsW;
			numbRect.Width	= m_pageNumbersWidth;
			StringFormat farFormat = new StringFormat();
			farFormat.Alignment = StringAlignment.Far;
			foreach(SDBDocumentIndexEntry entry in page)
			{
				SDBFont f = fonts[entry.Level] as SDBFont;
				int indent = ((int)indents[entry.Level])*m_indentWeight;
				int h = (int)g.MeasureString(entry.Title, f.font, boundsW-indent).Height;
				if (h==0 && entry.Final)
				{
					h = (int)g.MeasureString("9", f.font, boundsW-indent).Height;
				}
				line.X = boundsX + indent;
				line.Width = boundsW - indent;
				line.Height = h;
				g.DrawString(entry.Title, f.font, f.brush, line, f.stringFormat);
				if (entry.Final)
				{
					farFormat.LineAlignment = f.stringFormat.LineAlignment;
					numbRect.Y = line.Y;
					numbRect.Height = line.Height;
					g.DrawString(entry.Page.ToString(), f.font, f.brush, numbRect, farFormat);
				}
				line.Y+=h;
			}

			// Libère les pinceaux et les polices
			foreach(object o in fonts)
			{
				(o as SDBFont).Dispose();
			}
		}
		public XmlDocument ToXmlDocument()
		{
			// The stack holds the chain of open ancestors and is popped down to the entry's level
			// before appending, so levels 0,1,2,1 put the second 1 under the 0. A later level-0
			// entry would empty the stack and Peek would throw.
			Stack stack = new Stack();
			XmlDocument doc = new XmlDocument();
			foreach(SDBDocumentIndexEntry entry in m_lines)
			{
				XmlElement element = doc.CreateElement("IndexEntry");
				if (stack.Count==0)
				{
					doc.AppendChild(element);
				}
				else
				{
					while (stack.Count>entry.Level)
					{
						stack.Pop();
					}
					(stack.Peek() as XmlElement).AppendChild(element);
				}
				XmlAttribute levAtt = doc.CreateAttribute("level");
				levAtt.Value = entry.Level.ToString();
				element.Attributes.Append(levAtt);

				XmlAttribute finalAtt = doc.CreateAttribute("final");
				finalAtt.Value = entry.Final.ToString();
				element.Attributes.Append(finalAtt);

				// Page and values are written only for final entries.
				if (entry.Final)
				{
					XmlAttribute pageAtt = doc.CreateAttribute("page");
					pageAtt.Value = entry.Page.ToString();
					element.Attributes.Append(pageAtt);

					if (entry.Values!=null && entry.Values.Length>0)
					{
						XmlElement valuesElement = doc.CreateElement("Values");
						for(int i=0; i<entry.Values.Length; i++)
						{
							XmlElement valElement = doc.CreateElement("Value");
							valElement.InnerText = entry.Values[i];
							valuesElement.AppendChild(valElement);
						}
						element.AppendChild(valuesElement);
					}
				}
				XmlElement titleElement = doc.CreateElement("Title");
				titleElement.AppendChild(doc.CreateTextNode(entry.Title));
				element.AppendChild(titleElement);

				stack.Push(element);
			}
			return doc;
		}
		public void ToXML (System.IO.TextWriter writer)
		{
			XmlDocument doc = ToXmlDocument();
			doc.Save(writer);
		}
		#endregion
	}
}
