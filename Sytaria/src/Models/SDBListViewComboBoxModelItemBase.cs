/*
 * Edits a model row's base column in the list view. The combo box is disabled for rows whose
 * option is M, NB, Mi, Ma or Md. It shows the base row number, and shows nothing when the base is
 * zero. When a row is chosen, that row's number is stored as the new base and only this line is
 * repainted.
 */
using System.Windows.Forms;
using SDBListView;

using Sytaria.Utils;


namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for SDBListViewComboBoxModelItemBase.
	/// </summary>
	public class SDBListViewComboBoxModelItemBase : SDBListViewComboBox
	{
		public SDBListViewComboBoxModelItemBase()
		{
			m_list = new SDBListViewComboBoxListModelItemBase();
			m_list.SetEditor(this);
		}

		public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
		{
			SDBModelItem mi = (SDBModelItem)data.data;
			if (mi.option == EModelItemOption.M || 
				mi.option == EModelItemOption.NB ||
				mi.option == EModelItemOption.Mi || 
				mi.option == EModelItemOption.Ma || 
				mi.option == EModelItemOption.Md)
				return false;
			else
				return true; 
		}

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			// A base of 0 or less means the row has no base, so the cell is shown empty.
			int modelItemNumber = ((SDBModelItem)data.data).lbase;
			if(modelItemNumber > 0)
				return modelItemNumber.ToString();
			else
				return "";
		}

		public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
		{
			// A null choice leaves the base unchanged and skips the repaint.
			if(value != null)
			{
				((SDBModelItem)data.data)[column] = ((SDBModelItem)value).number;
				data.listView.Invalidate(data.listView.GetItemRect(line));
				data.listView.Update();
			}
		}

	}
}
