/*
 * Row header that numbers rows from one: row index 0 shows "1", and row 4 shows "5".
 */
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBListViewHeaderRequestItem : SDBListViewHeader
	{
		public SDBListViewHeaderRequestItem()
		{
		}

		public override string GetDisplayText( int line, int column, SDBListViewItemWrapper data )
		{
			return (line+1).ToString();
		}
	}
}
