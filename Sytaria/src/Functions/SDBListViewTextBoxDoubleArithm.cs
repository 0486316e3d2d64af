using System;
using System.Drawing;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
  public class SDBListViewTextBoxDoubleArithm : SDBListView.SDBListViewTextBoxDouble
  {
    public SDBListViewTextBoxDoubleArithm()
    {
    }

    /// <summary>
    /// Commas become points so either decimal mark converts. Text that does not convert is ignored,
    /// leaving the cell unchanged.
    /// </summary>
    public override void SetValue(int line, int column, SDBListView.SDBListViewItemWrapper data, object value)
    {
      try
      {
        //remplacer la virgule par un point pour que la conversion se fasse bien
        string valueToConvert = (string)value;
        valueToConvert = valueToConvert.Replace(",", ".");
        data.SetValue(column, Convert.ToDouble(valueToConvert, SDBConfiguration.ci));
      }
      catch (Exception)
      {
        //do nothing
      }
    }

    /// <summary>
    /// Gaining focus opens the editor just as a double click does.
    /// </summary>
    public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data)
    {
      DoubleClick(colX, colWidth, mx, my, line, column, data);
    }
    /// <summary>
    /// Places the text box over the cell's column within the row's rectangle. It opens only for
    /// enabled cells, and the return value is always 0.
    /// </summary>
    public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListView.SDBListViewItemWrapper data)
    {
      m_line = line;
      m_column = column;
      m_data = data;
      if (data != null && isEnabled(line, column, data))
      {
        if (m_textBox == null || m_textBox.IsDisposed)
          m_textBox = new SDBListView.SDBTextBox(this);
        m_textBox.Parent = data.listView;
        Rectangle itemRect = data.listView.GetItemRect(line);
        itemRect.X = colX;
        itemRect.Width = colWidth;
        m_textBox.Tag = data;
        m_textBox.Visible = true;
        data.listView.Controls.Add(m_textBox);
        data.listView.EditorOpened(this);
        m_textBox.Display(itemRect, GetDisplayText(line, column, data));
      }
      return 0;
    }
  }
}
