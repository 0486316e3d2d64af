/*
 * Checkbox cell for a list view that runs the base click handling and then repaints the whole list
 * view at once.
 */
using System.Windows.Forms;

using SDBListView;

namespace Sytaria.Models
{
	public class SDBListViewCheckBoxModelSetAsDefault : SDBListViewCheckbox
	{
		public SDBListViewCheckBoxModelSetAsDefault() : base()
		{
		}
		
		public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
		{
			DialogResult ret =	base.Click(	colX, colWidth,
											mx, my, 
											line, column, data);

			// Invalidate marks the whole view for repainting and Update paints it straight away
			// instead of waiting for the next paint cycle.
			data.listView.Invalidate();
			data.listView.Update();

			return ret;
		}
	}
}
