/*
 * List view showing a study's topics, one row per SDBTopicData, each drawn in its own font,
 * colour, alignment and indent. Load creates the rows, and every row's Tag wraps its topic with
 * the shared item template, whose editor does the drawing. The NewTag and DeleteTag overrides keep
 * the study's topic collection in step with rows inserted or deleted through the base list view.
 * Load must run before any insert, since NewTag uses the stored study.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml.Xsl;
using System.Drawing;
using Sytaria.Study;
using Sytaria.Utils;
using Sytaria.SDBGraphics;

namespace Sytaria.Topics
{
	public class SDBListViewTopics : SDBListView.SDBListView
	{
		private SDBStudy m_study;

		public class SDBListViewTopicLineEditor : SDBListView.SDBListViewTextWithStyleEditor
		{
			public override bool isEnabled(int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				// Every cell is editable, whatever its line or column.
				return true;
			}

			public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data)
			{
				SDBTopicData lineData = (SDBTopicData)data.data;

				SDBFontData fontData = lineData.fontData;

				FontStyle fontStyle;

				// Style flags are combined one at a time; for example, bold plus underline gives
				// Bold | Underline.
				if (fontData.bold)
				{
					fontStyle = FontStyle.Bold;
				}
				else
				{
					fontStyle = FontStyle.Regular;
				}

				if (fontData.italic)
				{
					fontStyle = fontStyle | FontStyle.Italic;
				}

				if (fontData.underline)
				{
					fontStyle = fontStyle | FontStyle.Underline;
				}

				if (fontData.strikeOut)
				{
					fontStyle = fontStyle | FontStyle.Strikeout;
				}
  

				Font drawFont = new Font(fontData.family, (float)fontData.size, fontStyle);

				StringFormat stringFormat = new StringFormat();
				stringFormat.FormatFlags = StringFormatFlags.NoWrap;
				stringFormat.Trimming = StringTrimming.EllipsisCharacter;
				stringFormat.Alignment = fontData.stringFormat.Alignment;

				// The indent is counted in space widths of the drawing font. For example, an
				// indent of 3 with a 4-pixel space shifts the text 12 pixels right and narrows the
				// rectangle by the same amount.
				int size = (int)Math.Round(g.MeasureString(" ", drawFont).Width * lineData.indent);

				itemRect.X += size;
				itemRect.Width -= size;

				// Text is not drawn when the indent uses up the whole cell, which would leave a
				// zero or negative width.
				if (itemRect.Width > 0)
				{
					Brush fontBrush = new SolidBrush(fontData.color.color);
					g.DrawString(lineData.text, drawFont, fontBrush, itemRect, stringFormat);
					fontBrush.Dispose();
				}
				drawFont.Dispose();
				stringFormat.Dispose();
			}
		}

		public class SDBListViewTopicItemTemplate : SDBListView.SDBListViewItemTemplate
		{
			/// <summary>
			/// A single shared template, so every topic row uses the same editor instance.
			/// </summary>
			static private SDBListViewTopicItemTemplate m_template = new SDBListViewTopicItemTemplate();

			public SDBListViewTopicItemTemplate() : base()
			{
				m_editors.Add(new SDBListViewTopicLineEditor());
			}

			static public SDBListViewTopicItemTemplate Get()
			{
				return m_template;
			}
		}

		public class SDBListViewTopicItemWrapper : SDBListView.SDBListViewItemWrapper
		{
			public SDBListViewTopicItemWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template) : base(listView, data, template)
			{
			}
		}

		public SDBListViewTopics()
		{

		}

		public void Load(SDBStudy study)
		{
			m_study = study;

			foreach(SDBTopicData topic in m_study.Topics)
			{
				// The item text is empty because the line editor draws the topic text itself.
				this.Items.Add("").Tag = new SDBListViewTopicItemWrapper(this, topic, SDBListViewTopicItemTemplate.Get());
			}
		}

		public void InitFromSelection(out Font font, out Color color)
		{
			// These defaults are used when nothing is selected; otherwise only the first selected
			// topic's font and colour are taken.
			font = this.Font;
			color = this.ForeColor;

			foreach (System.Windows.Forms.ListViewItem item in this.SelectedItems)
			{
				SDBTopicData lineData = ((SDBListViewTopicItemWrapper)item.Tag).data as SDBTopicData;

				font = new SDBFont(lineData.fontData).font;
				color = lineData.fontData.color.color;
				break;
			}
		}

		public void SetFont(Font font, Color color)
		{
			foreach (System.Windows.Forms.ListViewItem item in this.SelectedItems)
			{
				SDBTopicData lineData = ((SDBListViewTopicItemWrapper)item.Tag).data as SDBTopicData;

				SDBFontData fontData = lineData.fontData;

                fontData.SetFont(font,color);
			}
		}

		protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
		{
			// Creates the topic at the same index as the new row, so row order matches the study's
			// topic order.
			SDBTopicData topic = m_study.Topics.Insert(index);
			return new SDBListViewTopicItemWrapper(this, topic, SDBListViewTopicItemTemplate.Get());
		}

		protected override bool DeleteTag(object tag)
		{
			// Removes the tag from the study's topics and clears it from every variable whose
			// Topic is that same object. The comparison is by reference, and the method always
			// reports success.
			m_study.Topics.Remove(tag);
			foreach (SDBVariable variable in m_study.variables)
			{
				if ((object)variable.Topic == tag)
				{
					variable.Topic = null;
				}
			}
			return true;
		}

		public SDBTopicData GetSelection()
		{
			foreach (ListViewItem item in this.SelectedItems)
			{
				// Only the first selected topic is returned; the result is null when nothing is
				// selected.
				return ((SDBListViewTopicItemWrapper)item.Tag).data as SDBTopicData;
			}
			return null;
		}
	}
}
