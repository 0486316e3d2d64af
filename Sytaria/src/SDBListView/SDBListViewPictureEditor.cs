/*
 * Editor built from an image list and an index; its Draw checks the cell through isVisible and
 * paints nothing itself.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SDBListView
{
	/// <summary>
	/// Summary description for SDBListViewPictureEditControl.
	/// </summary>
	public class SDBListViewPictureEditor : SDBListViewEditor
	{
		public SDBListViewPictureEditor(ImageList list, int index)
			: base()
		{
		}

		public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect,
			int line, int column, SDBListViewItemWrapper data)
		{
			isVisible(line, column, data);
		}
	}
}
