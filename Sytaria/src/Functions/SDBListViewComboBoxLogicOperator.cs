/*
 * Cell editor for the operator column of a logic line, backed by the operator drop-down list; it
 * displays the line's operator text and stores an edited value into the line by column index.
 */
namespace Sytaria.Functions
{
	/// <summary>
	/// SDBListViewComboBoxLogicOperator.
	/// </summary>
	public class SDBListViewComboBoxLogicOperator : SDBListView.SDBListViewComboBox
	{
		public SDBListViewComboBoxLogicOperator() {
			m_list = new SDBListViewComboBoxListLogicOperator();
			m_list.SetEditor(this);
		}

		public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
		{
			return ((SDBLogicLine)data.data).Operator;
		}

		public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, object value)
		{
			data.data[column] = value;
		}

	}
}
