/*
 * Draws a Boolean cell as a check box and flips it on a click or on the space key. SetFocus
 * records the cell so that ForwardKey can replay a click on it. Click toggles the value through
 * SetValue and repaints the row at once. Cells holding null are neither drawn nor toggled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    public class SDBListViewCheckbox : SDBListViewEditor
    {
        public SDBListViewCheckbox()
        {
        }

        public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            if (isVisible(line, column, data))
            {
                if (data.GetValue(column) != null)
                {
                    // The cell must hold a bool; any other type throws here.
                    if ((bool)data.GetValue(column))
                    {
                        ControlPaint.DrawCheckBox(g, itemRect, ButtonState.Checked);
                    }
                    else
                    {
                        ControlPaint.DrawCheckBox(g, itemRect, ButtonState.Normal);
                    }
                }
            }
        }

        public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            // SetValue ignores its value argument and negates the stored bool instead, so null is
            // passed.
            SetValue(line, column, data, null);
            data.listView.Invalidate(data.listView.GetItemRect(line));
            // Update paints the invalidated row now rather than waiting for the next idle paint.
            data.listView.Update();
            return DialogResult.OK;
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, Object value)
        {
            if (data.GetValue(column) != null)
            {
                data.SetValue(column, ! (bool)(data.GetValue(column)));
            }
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            m_data = data;
        }

        public override void ForwardKey(char key)
        {
            if (key == ' ')
            {
                // Click does not use the coordinates, so zeros are passed; the cell is the one
                // saved by SetFocus.
                Click(0, 0, 0, 0, m_line, m_column, m_data);
            }
        }

        public override bool isCheckBox()
        {
            return true;
        }
    }
}
