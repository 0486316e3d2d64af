/*
 * List view adding no behaviour to the SDBListView base class.
 */
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBListViewWeightingVariables : SDBListView.SDBListView
	{
		public SDBListViewWeightingVariables()
		{
		}
	}
}
