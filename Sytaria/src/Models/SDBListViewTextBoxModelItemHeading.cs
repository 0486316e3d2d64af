/*
 * Edits and draws a model item's heading in a list view cell. The value shown and edited is the
 * heading text. Drawing uses the heading's own font family, size and bold and italic flags instead
 * of the list's font. Copy, paste and reset are allowed, and giving the cell focus opens the
 * editor the same way a double click does.
 */
using System.Windows.Forms;
using System.Drawing;
using SDBListView;

using Sytaria.Utils;


namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewTextBoxModelItemHeading.
	/// </summary>
	public class SDBListViewTextBoxModelItemHeading : SDBListViewTextBox
	{
		public SDBListViewTextBoxModelItemHeading()
		{
		}
		

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			return ((SDBModelItem)data.data).heading.text;
		}

		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
		{
			SDBModelItemHeading mih = ((SDBModelItem)data.data).heading;
			FontStyle style;
			// Bold and italic are combined with a bitwise OR, so a heading can be both.
			if(mih.bold)
				style = FontStyle.Bold;
			else
				style = FontStyle.Regular;

			if(mih.italic)
				style |= FontStyle.Italic;

			Font f = new Font(mih.family, mih.size, style);
			// NoWrap with ellipsis trimming keeps a long heading on one line and cuts it with an
			// ellipsis at the cell edge.
			StringFormat format = new StringFormat();
			format.FormatFlags = StringFormatFlags.NoWrap;
			format.Trimming = StringTrimming.EllipsisCharacter;
			g.DrawString(mih.text, f, brush, itemRect, format);	
		}

		public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
		{
			// A null row is ignored.
			if(data != null)
				((SDBModelItem)data.data).heading.text = (string)value;
		}

		public override bool AllowCopy()
		{
			return true;
		}

		public override bool AllowPaste()
		{
			return true;
		}

		public override bool AllowReset()
		{
			return true;
		}

		public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
		{
			this.DoubleClick(colX, colWidth, mx, my, line, column, data);

		}
	}
}
