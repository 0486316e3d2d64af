/*
 * Draws and edits a variable's dimension in a cell that also holds an expand/collapse button. The
 * cell's leftmost square, one row height wide, is the button: a click there toggles the row, and
 * so does the space key. The number shows only when the dimension is above 1. A double-click right
 * of the square, or a digit key, opens the integer text box. SetFocus only records the cell, and
 * ForwardKey, Accept and isEnabled read that stored state, so SetFocus must run before they act on
 * a row.
 */
using System.Drawing;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewOpenCloseButtonVariableDimension : SDBListViewTextBoxInt
    {
        public SDBListViewOpenCloseButtonVariableDimension()
        {
            m_alignment = StringAlignment.Near;
        }

        public override bool isVisible(int line, int column, SDBListViewItemWrapper data)
        {
            SDBVariable v = (SDBVariable)data.data;
            return true;
        }

        public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            if (isVisible(line, column, data))
            {
                if (data != null)
                {

                    Rectangle buttonRect = itemRect;
                    // The button square is as wide as the row is high, so a 16-pixel-high row gets
                    // a 16x16 button.
                    buttonRect.Width = itemRect.Height;
                    // The text area loses the button width here and is moved right past the button
                    // below.
                    itemRect.Width -= itemRect.Height;

                    // Rows without children get no drawing in the square, but their text is still
                    // shifted.
                    if (data.HasChildren())
                    {
                        if (data.IsExpanded())
                        {
                            DrawMinus(g, font, brush, buttonRect);
                        }
                        else
                        {
                            DrawPlus(g, font, brush, buttonRect);
                        }
                    }

                    itemRect.X += itemRect.Height;
                    base.Draw(g, font, brush, itemRect, line, column, data);
                }
            }
        }

        public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            if (isVisible(line, column, data))
            {
                Rectangle itemRect = data.listView.GetItemRect(line);
                // Only clicks within one row height of the column's left edge toggle: with colX
                // 100 and a 16-pixel row, mx 110 toggles and mx 120 does not; the result is OK
                // either way.
                if ((mx - colX) < itemRect.Height)
                {
                    data.listView.Toggle(line);
                }
            }
            return DialogResult.OK;
        }

        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            if (isVisible(line, column, data))
            {
                Rectangle itemRect = data.listView.GetItemRect(line);
                // Double-clicks past the button square start editing; inside the square, 0 is
                // returned and nothing opens.
                if (mx > colX + itemRect.Height)
                {
                    return base.DoubleClick(colX, colWidth, mx, my, line, column, data);
                }
            }
            return 0;
        }

        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            string res = "";
            if (data != null)
            {
                SDBVariable v = (SDBVariable)data.data;
                if (v != null)
                {
                    // A dimension of 1 or less shows as empty text.
                    if (v.dimension > 1)
                    {
                        res = v.dimension.ToString();
                    }
                }
            }
            return res;
        }

        public override void Accept()
        {
            // An expanded row is collapsed before the base accept runs.
            if (m_data.IsExpanded()) m_data.listView.Toggle(m_line);
            base.Accept();
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            // Only records the cell position and data, opening no editor; ForwardKey, Accept and
            // isEnabled use these values.
            m_colX = colX;
            m_colWidth = colWidth;
            m_column = column;
            m_line = line;
            m_data = data;
        }

        public override void ForwardKey(char key)
        {
            if (m_data != null)
            {
                if (key == ' ')
                {
                    m_data.listView.Toggle(m_line);
                }
                else if (key >= '0' && key <= '9')
                {
                    // A digit opens the editor by faking a double-click at the column's right
                    // edge, which lies past the button when the column is wider than one row
                    // height. The digit then seeds the box, with the caret placed after it.
                    DoubleClick(m_colX, m_colWidth, m_colX + m_colWidth, 0, m_line, m_column, m_data);
                    m_textBox.Text = key.ToString();
                    m_textBox.SelectionStart = 1;
                }
                // The row is repainted after any key, so a toggle or a started edit shows at once.
                m_data.listView.Invalidate(m_data.listView.GetItemRect(m_line));
            }
        }

        public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
        {
            // Uses the focused row's data from SetFocus rather than the data passed in; with no
            // focused row, the editor is disabled.
            return !(m_data == null) && !((SDBVariable)m_data.data).IsReadOnly;
        }
    }
}
