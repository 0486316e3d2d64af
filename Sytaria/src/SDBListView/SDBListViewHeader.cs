/*
 * Draws a row-header cell: single-line text from GetDisplayText, trimmed with an ellipsis and
 * aligned by m_alignment, which is Near unless changed. The raised button face is drawn only for
 * rows that are neither selected nor checked; checked is the state SDBErrorMarker uses as its
 * mark. Copy and paste are allowed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView {
	public class SDBListViewHeader : SDBListViewEditor { 

		public SDBListViewHeader() { 
			m_alignment = StringAlignment.Near;
		}
		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect,
			int line, int column, SDBListViewItemWrapper data) { 		
			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
			format.Alignment = m_alignment;
			
			if(false == data.listView.Items[line].Selected && 
				false == data.listView.Items[line].Checked) { 
				ControlPaint.DrawButton(g, itemRect, ButtonState.Normal);
			}
			g.DrawString(GetDisplayText(line, column, data), 
				font, brush, itemRect, format);
		}
		public override bool AllowCopy()
		{
			return true;
		}
		public override bool AllowPaste()
		{
			return true;
		}

	}
}
