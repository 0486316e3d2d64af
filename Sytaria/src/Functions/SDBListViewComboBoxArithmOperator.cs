/*
 * Cell editor for a term's operator. It uses the operator dropdown list, shows the row's Operator
 * as the cell text, and writes the chosen value into the row data at the edited column.
 */
using Sytaria.Study;
using Sytaria.Functions;

namespace Sytaria.Functions
{
  public class SDBListViewComboBoxArithmOperator : SDBListView.SDBListViewComboBox
  {
    public SDBListViewComboBoxArithmOperator(bool arithm)
    {
      m_list = new SDBListViewComboBoxListArithmOperator();
      m_list.SetEditor(this);
    }
    public override string GetDisplayText(int line, int column, SDBListView.SDBListViewItemWrapper data)
    {
      return ((SDBArithmLine)(object)data.data).Operator;
    }
    public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, object value)
    {
      data.data[column] = value;
    }
  }
}
