/*
 * Integer cell editor that shows zero as an empty cell; e.g. 0 displays "" and 12 displays "12".
 */
using SDBListView;
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBListViewTextBoxBase : SDBListViewTextBoxInt
	{
		public SDBListViewTextBoxBase()
		{
		}

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			int	text = (int)(data.GetValue(column));

			if(text == 0)
			{
				return "";
			}

			return text.ToString();
		}
	}
}
