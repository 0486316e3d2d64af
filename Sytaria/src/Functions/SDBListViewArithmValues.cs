/*
 * List view whose rows edit SDBArithmLine terms. Each row wraps its term in an
 * SDBArithmDisplayWrapper that shares one display template. New rows start as an empty term, and
 * resetting a row clears its term.
 */
using Sytaria.Functions;
using Sytaria.Study;

namespace Sytaria.Functions
{
  public class SDBListViewArithmValues : SDBListView.SDBListView
  {
    private SDBVariable m_variable;
    private void InitializeComponent()
    {
    }
    public SDBVariable Variable
    {
      get
      {
        return m_variable;
      }
      set
      {
        m_variable = value;
      }
    }

    private SDBArithmDisplayTemplate m_arithmValuesTemplate = new SDBArithmDisplayTemplate();

    public SDBListViewArithmValues() : base()
    {
      this.selectedColumn = 0;
    }
    /// <summary>
    /// index and from are ignored, so every new row gets an empty operand and an empty operator.
    /// </summary>
    protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
    {
      //for new tag create new arithm value
      SDBArithmLine tag = null;
      tag = new SDBArithmLine("", "");
      return new SDBArithmDisplayWrapper(this, tag, m_arithmValuesTemplate);
    }
    /// <summary>
    /// line and column are ignored; the whole term is cleared, not just one cell.
    /// </summary>
    protected override void ResetItem(int line, int column, object tag)
    {
      if (tag != null)
      {
        ((SDBArithmLine)tag).ResetItem();
      }
    }
  }
}
