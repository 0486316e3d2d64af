/*
 * Edits a cell by dropping down a list of choices below or above it. Draw shows the text with a
 * combo button on the right. Click, DoubleClick or the space key open the list, which is an
 * SDBListViewComboBoxList filled by a subclass, and the list's key and click handlers call Accept
 * or Close. Accept writes the chosen value through SetValue. Both Accept and Close hide the list,
 * give focus back to the list view and tell it the editor closed, matching the EditorOpened call
 * made when the list opens. Typing another character selects the next choice starting with it,
 * without opening the list.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewComboBox : SDBListViewEditor
    {
        /// <summary>
        /// Stays null until a subclass sets it; while it is null, Click and SetFocus do nothing
        /// with it.
        /// </summary>
        protected SDBListViewComboBoxList m_list;
        public SDBListViewComboBox() 
        {
            m_list = null;
        }

        public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            // The text always gets the width minus a row-high square; the button in that square is
            // drawn only when the editor is enabled.
            int w = itemRect.Width - itemRect.Height;
            int bx = itemRect.X + w;
            itemRect.Width = w;
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            g.DrawString(GetDisplayText(line, column, data), font, brush, itemRect, sf);
            itemRect.X = bx;
            itemRect.Width = itemRect.Height;
            if (isEnabled(line, column, data))
            {
                ControlPaint.DrawComboButton(g, itemRect, ButtonState.Normal);
            }
        }

        /// <summary>
        /// The list is shown as a child of this control, by default the list view's parent. The
        /// coordinates below are converted into this control's client space.
        /// </summary>
        public virtual System.Windows.Forms.Control GetListParent(SDBListViewItemWrapper data)
        {
            return data.listView.Parent;
        }

        public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            m_data = data;
            if ((m_data != null) && (m_list != null) && isEnabled(line, column, data))
            {
                if (!data.listView.Focused)
                    data.listView.Focus();
                Rectangle itemRect = data.listView.GetItemRect(line);
                itemRect.X = colX;
                itemRect.Width = colWidth;
                // Only a press within the rightmost row-height pixels, where the button is drawn,
                // opens the list.
                if ((colX + colWidth - mx) < itemRect.Height)
                {
                    m_list.Load(line, column, data);
                    if (m_list.Items.Count > 0)
                    {
                        if (data.GetValue(column) != null)
                        {
                            String s = data.GetValue(column).ToString();
                        }
                        Control c = GetListParent(data);
                        int itemHeight = m_list.ItemHeight;
                        // delta starts as the height needed to show every choice.
                        int delta = m_list.Items.Count * itemHeight;
                        Point p = new Point(itemRect.X, itemRect.Y + itemRect.Height);
                        p = c.PointToClient(data.listView.PointToScreen(p));
                        // h1 is the room below the cell and h2 the room above it, each reduced by
                        // one item height as a margin.
                        int h1 = c.Height - p.Y - itemHeight;
                        int h2 = p.Y - itemRect.Height - itemHeight;
                        // The list opens upward only when the room below is too small and also
                        // smaller than the room above, and is then clipped to h2; otherwise it
                        // opens below, clipped to h1. For example, 10 choices of 15 px need 150.
                        // With the parent 400 high and the cell ending at 300 under a 20 px row,
                        // h1 is 85 and h2 is 265. The list is then placed at 300 - (20 + 150 + 4)
                        // = 126, ending 4 px above the cell.
                        if (h1 < delta && h1 < h2)
                        {
                            if (h2 < delta)
                                delta = h2;
                            p.Y -= itemRect.Height + delta + 4;
                        }
                        else if (h1 < delta)
                            delta = h1;
                        m_list.Location = p;
                        m_list.ClientSize = new Size(itemRect.Width, delta);
                        // Parent is set before BringToFront and Show, so the list is stacked on
                        // top of its new siblings.
                        m_list.Parent = c;
                        m_data.listView.EditorOpened(this);
                        m_list.BringToFront();
                        m_list.Show();
                        m_list.Focus();
                    }
                }
            }
            return DialogResult.OK;
        }

        public override int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            // Passing the column's right edge as the mouse x makes the button test in Click pass,
            // so a double-click anywhere in the cell opens the list.
            Click(colX, colWidth, colX + colWidth, my, line, column, data);
            return 0;
        }

        /// <summary>
        /// Tab, Space, Left and Right accept the choice and Escape cancels; false is returned so
        /// the key is handled as usual afterwards. Enter accepts and ends there.
        /// </summary>
        public override bool ProcessKey(Keys key)
        {
            switch (key)
            {
                case Keys.Enter:
                    Accept();
                    return true;
                case Keys.Tab:
                case Keys.Space:
                case Keys.Left:
                case Keys.Right:
                    Accept();
                    break;
                case Keys.Escape:
                    Close();
                    break;
            }            
            return false;
        }

        public override void Accept()
        {
            SetValue(m_line, m_column, m_data, m_list.GetSelectedValue());
            m_list.Hide();
            m_data.listView.Focus();
            m_data.listView.EditorClosed(Keys.None);
        }

        public override void Close()
        {
            m_list.Hide();
            m_data.listView.Focus();
            m_data.listView.EditorClosed(Keys.None);
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            base.SetFocus(colX, colWidth, mx, my, line, column, data);
            if (m_list != null)
            {
                m_list.Load(line, column, data);
                if (m_list.Items.Count > 0)
                {
                    // No choice is left selected, so Find starts its search at the first choice.
                    m_list.SelectedIndex = -1;
                }
            }
        }

        public override void ForwardKey(char key)
        {
            if (key == ' ')
            {
                // Uses the column position saved by SetFocus, again with the right edge as the
                // mouse x.
                Click(m_colX, m_colWidth, m_colX + m_colWidth, m_my, m_line, m_column, m_data);
            }
            else
            {
                if (m_list != null)
                {
                    // The list is reloaded because it may not be open. A match is accepted at once
                    // and the row is repainted.
                    m_list.Load(m_line, m_column, m_data);
                    int i = m_list.Find(key);
                    if (i >= 0)
                    {
                        m_list.SelectedIndex = i;
                        Accept();
                        m_data.listView.Invalidate(m_data.listView.GetItemRect(m_line));
                    }
                }
            }
        }
    }
}
