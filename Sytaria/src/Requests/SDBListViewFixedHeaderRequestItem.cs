/*
 * Row header that shows the request item's own number, or "..." when that number is 0 or negative:
 * 3 shows "3", and 0 shows "...".
 */
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBListViewFixedHeaderRequestItem : SDBListViewHeader
	{
		public SDBListViewFixedHeaderRequestItem()
		{
		}

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			int number = ((SDBRequestItem)(data.data)).number;
			if (number > 0)
				return number.ToString();
			else
				return "...";
		}
	}
}
