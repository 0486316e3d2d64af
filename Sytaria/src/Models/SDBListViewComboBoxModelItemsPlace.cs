/*
 * Stores the value chosen in the position combo box into the row's column and repaints only that
 * row's rectangle.
 */
using System.Windows.Forms;
using SDBListView;

using Sytaria.Utils;


namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewComboBoxModelItemsPlace.
	/// </summary>
	public class SDBListViewComboBoxModelItemsPlace : SDBListViewComboBox
	{
		public SDBListViewComboBoxModelItemsPlace()
		{
			m_list = new SDBListViewComboBoxListModelItemsPlace();
			m_list.SetEditor(this);
		}

		public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
		{
			((SDBModelItem)data.data)[column] = value;
			data.listView.Invalidate(data.listView.GetItemRect(line));
			data.listView.Update();
		}
	}
}
