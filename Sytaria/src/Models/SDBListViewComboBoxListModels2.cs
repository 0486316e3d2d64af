/*
 * Model combo list for request rows; the study comes from the request of the SDBRequestItem held
 * in the row's data.
 */
using System.Windows.Forms;

using Sytaria.Study;
using Sytaria.Requests;
using SDBListView;


namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModels2 : SDBListViewComboBoxListModels
	{
		public SDBListViewComboBoxListModels2() : base()
		{
		}

		public override SDBStudy GetStudy(int line, int column, SDBListViewItemWrapper data)
		{
			return ((SDBRequestItem) data.data).request.study;
		}
	}
}
