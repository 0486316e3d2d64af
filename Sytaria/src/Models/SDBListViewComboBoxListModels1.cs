/*
 * Model combo list whose study lookup always returns null, so Load gets no study from it.
 */
using System.Windows.Forms;

using Sytaria.Study;
using SDBListView;


namespace Sytaria.Models
{
	public class SDBListViewComboBoxListModels1 : SDBListViewComboBoxListModels
	{
		public SDBListViewComboBoxListModels1() : base()
		{
		}

		public override SDBStudy GetStudy(int line, int column, SDBListViewItemWrapper data)
		{
			return null;
		}
	}
}
