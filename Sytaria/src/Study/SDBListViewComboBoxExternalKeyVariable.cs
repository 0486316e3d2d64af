/*
 * Combo-box cell editor for a standard external key's variable: the cell text is the key's
 * Variable, and SDBListViewComboBoxListExternalKeyVariable supplies the choices.
 */
using SDBListView;

namespace Sytaria.Study
{
	public class SDBListViewComboBoxExternalKeyVariable : SDBListViewComboBox
	{
		public SDBListViewComboBoxExternalKeyVariable()
		{
			m_list = new SDBListViewComboBoxListExternalKeyVariable();
			m_list.SetEditor(this);
		}

		public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
		{
			return ((SDBExternalKey)(object)data.data).Variable;
		}

		public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
		{
			// The picked value is stored in the row data at the edited column.
			data.data[column] = value;
		}
	}
}
