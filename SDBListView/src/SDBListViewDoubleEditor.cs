/*
 * Edits a cell holding a Double through the inherited text box, with the text right-aligned. The
 * display text shows three decimals with a point, and a null or NaN cell shows as empty. A
 * double-click places the text box over the cell, filled with the current value. A letter or digit
 * typed on a focused cell restarts the text with that character.
 */
using System;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewDoubleEditor : SDBListViewTextBox
    {
        public SDBListViewDoubleEditor()
        {
            m_alignment = StringAlignment.Far;
        }

        public override bool AllowCopy()
        {
            return true;
        }

        public override bool AllowPaste()
        {
            return true;
        }

        public override bool AllowReset()
        {
            return true;
        }

        public override String GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            Object v = data.GetValue(column);
            if (v != null)
            {
                Double d = (Double)v;
                if (Double.IsNaN(d))
                {
                    return "";
                }
                else
                {
                    // "###.000" drops a leading zero and keeps three decimals: 3.5 gives "3.500"
                    // and 0.25 gives ".250". A comma separator coming from the culture is turned
                    // into a point.
                    return d.ToString("###.000").Replace(",", ".");
                }
            }
            else
                return "";
        }

        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            m_data = data;
            if (m_data != null)
            {
                m_textBox.Parent = data.listView;
                Rectangle itemRect = data.listView.GetItemRect(line);
                // The box covers the column's part of the row, taking Y and height from the row
                // rectangle.
                m_textBox.Location = new Point(colX, itemRect.Y);
                m_textBox.Size = new Size(colWidth, itemRect.Height);
                // This reads the data list directly and casts, so a non-Double cell throws
                // here; a null cell counts as empty.
                Double v = data.data[column] == null ? Double.NaN : (Double)data.data[column];
                if (Double.IsNaN(v))
                {
                    m_textBox.Text = "";
                }
                else
                {
                    m_textBox.Text = String.Format("{0}", v);
                }
                m_textBox.Show();
                m_textBox.Focus();
            }
            return 0;
        }

        public override void ForwardKey(char key)
        {
            if (Char.IsLetterOrDigit(key))
            {
                m_textBox.Text = key.ToString();
                // The caret is put after the typed character so that typing continues. Other keys,
                // including '.' and '-', are ignored.
                m_textBox.SelectionStart = 1;
            }
        }
    }
}
