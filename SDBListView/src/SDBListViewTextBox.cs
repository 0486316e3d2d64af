/*
 * Cell editors for a list view share one text box per editor. Draw either re-displays that box
 * when it is bound to the cell being drawn, or paints the cell text on one line. DoubleClick,
 * which SetFocus also calls, records the cell, attaches the box to the list view and shows it over
 * the cell. Accept writes the box text through SetValue and then calls Close, which hides the box,
 * tells the list view and repaints the area. Subclasses change only how text is stored (as a
 * double or an int) or where the shown text comes from.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    public class SDBListViewTextBox : SDBListViewEditor
    {
        protected SDBTextBox m_textBox;

        public SDBListViewTextBox()
        {
            m_textBox = new SDBTextBox(this);
        }

        public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            // The box counts as editing this cell only when its Tag is this same data object and
            // its line and column match; any other cell is drawn as plain text.
            if (data != null && m_textBox.Tag == data && m_textBox.line == line && m_textBox.column == column)
            {
                // Edit mode
                m_textBox.Display(itemRect, m_textBox.Text);
            }
            else
            {
                // NoWrap with ellipsis trimming keeps long text on one line, ending in "..." at
                // the cell's right edge.
                StringFormat sf = new StringFormat();
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.Alignment = m_alignment;
                g.DrawString(GetDisplayText(line, column, data), font, brush, itemRect, sf);
            }
        }

        /// <summary>
        /// Each edit reuses the same text box. Line, column and data are stored even when editing is
        /// refused, so Accept and Close use the most recent cell.
        /// </summary>
        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            m_data = data;
            if (data != null && isEnabled(line, column, data))
            {
                // A disposed box cannot be shown again, so a new one is created before reuse.
                if (m_textBox == null || m_textBox.IsDisposed)
                    m_textBox = new SDBTextBox(this);
                m_textBox.Parent = data.listView;
                m_textBox.line = line;
                m_textBox.column = column;
                // The list view supplies the row rectangle, and X and Width are replaced with the
                // column's, so colX 120 and colWidth 80 give a box from x 120 to 200 on that row.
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

        public override void Accept()
        {
            // Uses the cell stored by the last DoubleClick, not the box's own line and column.
            SetValue(m_line, m_column, m_data, m_textBox.Text);
            Close();
        }

        public override void Close()
        {
            m_textBox.Hide();
            if (m_data != null && m_data.listView != null)
            {
                m_data.listView.EditorClosed(Keys.None);
                // Invalidate marks only the area the box covered, and Update repaints it right
                // away.
                m_data.listView.Invalidate(m_textBox.Bounds);
                m_data.listView.Update();
            }
            m_textBox.Tag = null;
        }

        public override void ForwardKey(char key)
        {
            // Only a letter or digit starts the edit, replacing the whole text with that character
            // and putting the caret after it. Any other character is ignored.
            if (Char.IsLetterOrDigit(key))
            {
                m_textBox.Text = key.ToString();
                m_textBox.SelectionStart = 1;
            }
        }

        public override bool ProcessKey(Keys keyCode)
        {
            switch (keyCode)
            {
                case Keys.Escape:
                    // Escape reverts the box's last change and closes without calling SetValue.
                    m_textBox.Undo();
                    Close();
                    return true;
                // Enter, Down, Up and Tab first accept, which also reports Keys.None through
                // Close, and then pass the actual key to EditorClosed.
                case Keys.Enter:
                    Accept();
                    m_data.listView.EditorClosed(Keys.Enter);
                    return true;
                case Keys.Down:
                    Accept();
                    m_data.listView.EditorClosed(Keys.Down);
                    return true;
                case Keys.Up:
                    Accept();
                    m_data.listView.EditorClosed(Keys.Up);
                    return true;
                case Keys.Tab:
                    Accept();
                    m_data.listView.EditorClosed(Keys.Tab);
                    return true;
                case Keys.Delete:
                    // Removes the selection, or one character at the caret when nothing is
                    // selected. For text "abc" with the caret at 1, "b" goes and "ac" remains;
                    // with the caret at 3, 3+1 > 3, so nothing is removed.
                    int ss = m_textBox.SelectionStart;
                    int sl = (m_textBox.SelectionLength > 0)? m_textBox.SelectionLength : 1;
                    if (ss + sl <= m_textBox.Text.Length)
                    {
                        m_textBox.Text = m_textBox.Text.Remove(ss, sl);
                    }
                    m_textBox.SelectionStart = ss;
                    return true;
                default:
                    return false;
            }
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            // Stores the value as given, which is the box's string.
            data.SetValue(column, value);
        }

        public override bool AllowCopy()
        {
            return true;
        }

        public override bool AllowPaste()
        {
            return true;
        }

        /// <summary>
        /// Giving focus opens the editor exactly as a double click does.
        /// </summary>
        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            DoubleClick(colX, colWidth, mx, my, line, column, data);
        }
    }

    public class SDBListViewTextBoxDouble : SDBListViewTextBox
    {
        public SDBListViewTextBoxDouble()
            : base()
        {
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            try
            {
                // Commas become dots before parsing with SDBConfiguration.ci. Any failure, such as
                // non-numeric text or a value that is not a string, stores 0 instead.
                string text = (string)value;
                text = text.Replace(",", ".");
                data.SetValue(column, Convert.ToDouble(text, Sytaria.Utils.SDBConfiguration.ci));
            }
            catch (Exception)
            {
                data.SetValue(column, 0);
            }
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            DoubleClick(colX, colWidth, mx, my, line, column, data);
        }
    }

    public class SDBListViewTextBoxInt : SDBListViewTextBox
    {
        public SDBListViewTextBoxInt()
            : base()
        {
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            try
            {
                // If conversion fails, for example with "12a", nothing is stored and the cell
                // keeps its previous value.
                data.SetValue(column, Convert.ToInt32(value));
            }
            catch (Exception)
            {
            }
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            DoubleClick(colX, colWidth, mx, my, line, column, data);
        }
    }

    public class SDBListViewTextWithStyleEditor : SDBListViewTextBox
    {
        public SDBListViewTextWithStyleEditor()
            : base()
        {
        }

        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            // The item's data must be an SDBTextWithStyle, or the cast throws; only its text field
            // is shown and edited.
            return ((Sytaria.SDBGraphics.SDBTextWithStyle)data.data).text;
        }
    }
}
