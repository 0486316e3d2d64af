/*
 * List view that adds nothing to the base SDBListView beyond its constructor.
 */
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Requests
{
	public class SDBListViewUniversVariables : SDBListView.SDBListView
	{
		public SDBListViewUniversVariables()
		{
		}
	}
}
