/*
 * Holds one header or footer cell: an expression string and its font settings. It supports
 * snapshot, commit and rollback editing, and saving to and loading from XML. Build parses the
 * expression into a list of field objects and a matching composite format string. Literal runs
 * become text fields, and "&[name(params)]" placeholders are resolved through the shared field map
 * and cloned for the given table. Unknown or unclosed placeholders are kept as literal text.
 * UpdateBounds, DrawFields and GetValue all work on the list that Build fills, so Build must run
 * first.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Xml;
using Sytaria.SDBGraphics;
using Sytaria.Presentation.Expressions;

namespace Sytaria.Presentation.Data
{
	/// <summary>
	/// Summary description for SDBHeaderFooterCellData.
	/// </summary>
	public class SDBHeaderFooterCellData
	{
		public string expression
		{
			get { return m_expression; }

			set { m_expression = value; }
		}

		public SDBFontData fontData
		{
			get { return this.m_fontData; }
		}

		public ArrayList fields
		{
			get { return this.m_fields; }
		}

		/// <summary>
		/// Guards StartTransaction, Commit and Rollback, so repeated calls keep the first snapshot
		/// and stray Commit or Rollback calls do nothing.
		/// </summary>
		private bool m_inTransaction;
		private string m_expression = "";
		private ArrayList m_fields = new ArrayList();
		/// <summary>
		/// Composite format with one "{n}" per entry in m_fields, e.g. "{0}{1}{2}". It stays null
		/// until Build runs, which GetValue depends on.
		/// </summary>
		private string m_format;
		/// <summary>
		/// Snapshot of the expression for Rollback. The transaction covers only the expression and
		/// the font data, not m_fields or m_format.
		/// </summary>
		private string m_copyExpression;
		private SDBFontData m_fontData = new SDBFontData();

		public SDBHeaderFooterCellData()
		{
		}

		public void StartTransaction()
		{
			if (!m_inTransaction)
			{
				m_copyExpression = expression;
				m_fontData.StartTransaction();

				m_inTransaction = true;
			}
		}

		public void Commit()
		{
			if (m_inTransaction)
			{
				m_fontData.Commit();

				m_inTransaction = false;
			}
		}

		public void Rollback()
		{
			if (m_inTransaction)
			{
				m_expression = m_copyExpression;
				m_fontData.Rollback();
				
				m_inTransaction = false;
			}
		}

		public override string ToString()
		{
			return m_expression;
		}

		public void ToXML(XmlWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("celldata");
			m_fontData.ToXML(xmlWriter);
			xmlWriter.WriteStartElement("expression");
			xmlWriter.WriteCData(m_expression);
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Font data is read from the cell node itself. Each child overwrites the expression with
		/// its inner text, so the last child's text is the one kept.
		/// </summary>
		public void Load(XmlNode xmlCellData)
		{
			m_fontData.Load(xmlCellData);
			
			foreach(XmlNode childNode in xmlCellData.ChildNodes)
			{
				m_expression = childNode.InnerText;
			}
		}

		public void InitFrom(SDBHeaderFooterCellData from)
		{
			m_expression = from.expression;
			m_fontData.InitFrom(from.fontData);
		}

		/// <summary>
		/// Example: "A &amp;[x(1)] B" with x in the map yields the text "A ", a clone of x with
		/// parameters "1", the text " B", and the format "{0}{1}{2}". Any previous fields are
		/// cleared first.
		/// </summary>
		public void Build(SDBTableSettingsData table)
		{
			int indexIn = 0;
			int pos = 0;
			int index;
			int formatIndex = 0;
			SDBFieldsMap fieldsMap = SDBFieldsMap.instance;

			m_fields.Clear ();

			if (m_expression != null)
			{
				m_format = "";

				while (indexIn < m_expression.Length)
				{
					pos = m_expression.IndexOf("&[", indexIn);
					
					// Text before the next "&[" becomes a literal field. When the placeholder
					// starts exactly at indexIn, no empty field is added. When pos is -1, the
					// final else takes the remainder instead.
					if (pos > indexIn)
					{
						SDBField field = new SDBFieldText(table, m_expression.Substring(indexIn, pos - indexIn));
						
						m_fields.Add(field);
						m_format += "{" + formatIndex++ + "}";
					}

					if (pos != -1)
					{
						index = m_expression.IndexOf("]", pos);

						if (index != -1)
						{
							string fieldName = m_expression.Substring(pos + 2, index - pos - 2).Trim ();

							// split fieldName
							string name;
							string parameters = "";
							int br = fieldName.IndexOf("(");

							if (br != -1)
							{
								name = fieldName.Substring (0, br);
								// Takes everything between the "(" and the final character, so
								// "x(1)" gives "1".
								parameters = fieldName.Substring (br + 1, fieldName.Length - br - 2);
							}
							else
							{
								name = fieldName;
							}

							SDBField field = fieldsMap.GetField(name);

							if (field != null)
							{
								// The parameters are set on the map's shared entry before cloning,
								// so the clone carries them and the map entry keeps the last value
								// assigned.
								field.parameters = parameters;
								m_fields.Add(field.Clone(table));
								m_format += "{" + formatIndex++ + "}";
								indexIn = index + 1;
							}
							else
							{
								// An unknown name keeps the whole "&[...]" text, brackets
								// included, as a literal.
								field = new SDBFieldText(table, m_expression.Substring(pos, index - pos + 1));
								m_fields.Add(field);
								m_format += "{" + formatIndex++ + "}";
								indexIn = index + 1;
							}
						}
						else
						{
							// Without a closing "]", everything from "&[" to the end becomes
							// literal text and parsing stops.
							SDBField field = new SDBFieldText(table, m_expression.Substring(pos));
							m_fields.Add(field);
							m_format += "{" + formatIndex++ + "}";
							indexIn = m_expression.Length;
						}
					}
					else
					{
						SDBField field = new SDBFieldText(table, m_expression.Substring(indexIn));
						m_fields.Add(field);
						m_format += "{" + formatIndex++ + "}";
						indexIn = m_expression.Length;
					}
				}
			}
		}

		/// <summary>
		/// Builds a font from the cell's font data for this call only and disposes it afterwards.
		/// Returns the largest width any field reports, not their sum, and 0 when there are no
		/// fields.
		/// </summary>
		public int UpdateBounds(Graphics g)
		{
			int maxWidth = 0;
			
			using (SDBFont font = new SDBFont(m_fontData))
			{
				foreach (SDBField field in m_fields)
				{
					int width = field.UpdateBounds(g, font);

					if (maxWidth < width)
					{
						maxWidth = width;
					}
				}
			}

			return maxWidth;
		}

		/// <summary>
		/// Sums the field widths, then shifts the start for alignment. For example, with boundsW
		/// 100 and fields totalling 37, Center starts at boundsX + floor(63/2) = boundsX + 31, and
		/// Far starts at boundsX + 63. Each field is then drawn left to right, and x advances by
		/// the width its Draw returns.
		/// </summary>
		public void DrawFields(Graphics g, SDBFont font, int boundsX, int boundsY, int boundsW, int boundsH)
		{
			int width = 0;
			
			foreach (SDBField field in m_fields)
			{
				width += field.width;
			}

			switch (font.stringFormat.Alignment)
			{
				case StringAlignment.Center:
					int dec = (int)Math.Floor((double)(boundsW - width) / 2);

					boundsX += dec;
					boundsW = width;
					break;

				case StringAlignment.Far:
					boundsX += boundsW - width;
					boundsW = width;
					break;

				case StringAlignment.Near:
					break;
			}

			foreach (SDBField field in m_fields)
			{
				width = field.Draw(g, font, boundsX, boundsY, boundsH);
				
				boundsX += width;
			}
		}

		/// <summary>
		/// Passes the fields as format arguments, so each field's ToString supplies the text for
		/// its "{n}" slot.
		/// </summary>
		public string GetValue()
		{
			return string.Format(m_format, m_fields.ToArray());
		}
	}
}
