/*
 * Header cell for the new-row line: it shows "*" on a button face that is left off only while the
 * row is selected, so checked rows keep it. A click asks the list view to insert an item AFTER and
 * reports OK; with null data nothing is inserted, but OK is still returned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView {
	public class SDBListViewNewHeader : SDBListViewEditor { 
		public SDBListViewNewHeader() { 
		}
		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect,
			int line, int column, SDBListViewItemWrapper data) { 		
			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.Alignment = m_alignment;
			
			if(false == data.listView.Items[line].Selected) {
				ControlPaint.DrawButton(g, itemRect, ButtonState.Normal);
			}
			g.DrawString("*", font, brush, itemRect, format);
		}

		public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
		{
			if(null != data)
				data.listView.InsertItem(ESDBListViewItemPosition.AFTER);
			return DialogResult.OK;
		}
	}
}
