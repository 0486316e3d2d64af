/*
 * Dropdown of the five operators + - * / ^ in fixed order. Load refills the items each time it
 * opens and selects the row's current operator. GetSelectedValue maps the selection back to the
 * operator text.
 */
using System.Collections;
using Sytaria.Study;
using Sytaria.Functions;

namespace Sytaria.Functions
{
  public class SDBListViewComboBoxListArithmOperator : SDBListView.SDBListViewComboBoxList
  {
    protected ArrayList m_variables = new ArrayList();
    public ArrayList m_arithmOper = new ArrayList();

    public SDBListViewComboBoxListArithmOperator()
    {
      m_arithmOper.Add("+");
      m_arithmOper.Add("-");
      m_arithmOper.Add("*");
      m_arithmOper.Add("/");
      m_arithmOper.Add("^");
    }
    /// <summary>
    /// If the row's operator is not one of the five, for example the empty operator of a new row,
    /// no selection is set here.
    /// </summary>
    public override void Load(int line, int column, SDBListView.SDBListViewItemWrapper data)
    {
      SDBArithmLine arithmLine = (SDBArithmLine)(object)data.data;
      base.Items.Clear();
      foreach (string text in m_arithmOper)
      {
        base.Items.Add(text);
      }
      if (m_arithmOper.Contains(arithmLine.Operator))
        this.SelectedIndex = m_arithmOper.IndexOf(arithmLine.Operator);
    }

    /// <summary>
    /// Returns an empty string when nothing is selected.
    /// </summary>
    public override object GetSelectedValue()
    {
      if (this.SelectedIndex >= 0) return m_arithmOper[this.SelectedIndex]; return "";
    }
  }
}
