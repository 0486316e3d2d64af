/*
 * A list view of the logical page titles in a table header, one row per page. Column 0 is drawn as
 * a button-like label naming the page source, with the occurrence appended in brackets when one is
 * set. Column 1 is a text-with-style editor on the same page data. Both columns read the page
 * object through the wrapper's GetValue, which passes the column index straight through.
 */
using System.Windows.Forms;
using SDBListView;
using System.Collections;
using Sytaria.Presentation.Data;
using System.Drawing;

namespace Sytaria.Presentation
{
	public class SDBListViewLogicalPageTitles : SDBListView.SDBListView
	{
		public SDBListViewLogicalPageTitles()
		{
		}

		/// <summary>
		/// header must be non-null, while a null title list just leaves the view empty.
		/// </summary>
		public void Load( SDBTableHeaderData header )
		{
			this.Items.Clear();
			if( header.logicalPageTitles != null ) {
				foreach( SDBLogicalPageData page in header.logicalPageTitles ) {
					ListViewItem item = this.Items.Add("");
					item.Tag = new SDBListViewLogicalPageTitlesItemWrapper(this,page,SDBListViewLogicalPageTitlesTemplate.Get());
				}
			}
		}
		
		public class SDBListViewLogicalPageTitlesItemWrapper : SDBListViewItemWrapper
		{
			#region overrides
			public override object GetValue(int index)
			{
				// Unlike the header/footer wrapper, no column is skipped, so column n reads
				// element n.
				return m_data[index];
			}
			#endregion

			#region constructor
			public SDBListViewLogicalPageTitlesItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template):base(listView,data,template)
			{
			}
			#endregion
		}

		
		public class SDBListViewLogicalPageTitlesTemplate : SDBListViewItemTemplate
		{
			#region templates
			class SDBListViewPageGroup : SDBListViewHeader
			{
				#region constructor
				public SDBListViewPageGroup()
				{
					m_alignment = StringAlignment.Far ;
				}
				#endregion

				#region draw
				public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListView.SDBListViewItemWrapper data)
				{
					StringFormat format = new StringFormat();
					format.FormatFlags = StringFormatFlags.NoWrap;
					format.Trimming = StringTrimming.None;
					format.Alignment = m_alignment;

					// The raised button face is painted only for rows that are neither selected
					// nor checked, so the selection or check highlight shows through otherwise.
					if( ((ListView)data.listView).Items[line].Selected == false && ((ListView)data.listView).Items[line].Checked == false ) {
						System.Windows.Forms.ControlPaint.DrawButton(g,itemRect,ButtonState.Normal);
					}

					Sytaria.Presentation.Data.SDBLogicalPageData ldata = (Sytaria.Presentation.Data.SDBLogicalPageData)(object)data.data ;
					string text = ldata.fromString ;
					// Any occurrence other than -1 is shown 1-based, so occurrence 0 adds "[1]"
					// after the source text.
					if( ldata.occurence != -1 ) {
						text += "["+(ldata.occurence+1).ToString()+"]"; 
					}
					g.DrawString(text,font,brush,itemRect,format);					
				}
				#endregion
			}
	
			class SDBListViewTitle : SDBListViewTextWithStyleEditor
			{
				#region constructor
				public SDBListViewTitle()
				{
				}
				#endregion
			}
			#endregion
			
			#region constructor
			/// <summary>
			/// One shared template instance is used by every row.
			/// </summary>
			private static SDBListViewLogicalPageTitlesTemplate m_template = new SDBListViewLogicalPageTitlesTemplate();
			public SDBListViewLogicalPageTitlesTemplate():base()
			{
				m_editors.Add(new SDBListViewPageGroup());
				m_editors.Add(new SDBListViewTextWithStyleEditor());
			}
			#endregion

			#region methods
			public static SDBListViewLogicalPageTitlesTemplate Get()
			{
				return m_template;
			}
			#endregion
		}
	}
}
