/*
 * Provides a per-column value filter for the list view. Load collects the column's distinct
 * values, or only their first characters, into a hidden list box, and Display shows that box under
 * the column header. A double-click picks a value and asks the list view to apply its filters.
 * mask then tells, for a cell's text, whether the row should be hidden. The choice stays in
 * current until it is reset through that property; null means the filter is off.
 */
using System;

using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewColumnFilter
    {
        SDBListView m_list;
        int m_index;
        /// <summary>
        /// True filters on the whole value; false filters on its first character only.
        /// </summary>
        bool m_full;
        String m_current;
        ListBox m_lb;

        public int index
        {
            get { return m_index; }
        }

        public string current
        {
            get { return m_current; }
            set { m_current = value; }
        }

        public bool Visible
        {
            get { return m_lb.Visible; }
        }

        public SDBListViewColumnFilter(SDBListView list, int index, bool full)
        {
            m_list = list;
            m_index = index;
            m_full = full;
            m_current = null;

            m_lb = new ListBox();
            m_lb.Visible = false;
            m_lb.MouseDown += new MouseEventHandler(this.DisplayFilter_MouseDown);
            m_lb.DoubleClick += new EventHandler(this.DisplayFilter_DoubleClick);
            m_lb.Leave += new EventHandler(this.DisplayFilter_Leave);
        }

        public virtual void Load()
        {
            m_lb.Items.Clear();
            if (m_full)
            {
                foreach (ListViewItem item in m_list.Items)
                {
                    // ToString is called on the raw cell, so every row must have a non-null value
                    // in this column.
                    String v = ((SDBListViewItemWrapper)item.Tag).GetValue(m_index).ToString();
                    if (m_lb.FindStringExact(v) == -1)
                        m_lb.Items.Add(v);
                }
            }
            else
            {
                foreach (ListViewItem item in m_list.Items)
                {
                    String v = ((SDBListViewItemWrapper)item.Tag).GetValue(m_index).ToString();
                    // Empty values are skipped. For example, "Apple", "Avocado" and "Banana" give
                    // the choices A and B.
                    if (v.Length > 0 && m_lb.FindStringExact(v.Substring(0, 1)) == -1)
                        m_lb.Items.Add(v.Substring(0, 1));
                }
            }
            // Setting Sorted after the loop sorts the collected choices once.
            m_lb.Sorted = true;
        }

        public virtual void Display()
        {
            // With no choices, nothing is shown.
            if (m_lb.Items.Count > 0)
            {
                int sx = 0;
                int w = 0;
                m_list.GetColumnSize(m_index, ref sx, ref w);
                m_lb.Location = new Point(sx, m_list.externalHeader.Height);
                // The box is placed at the column's left edge just below the header, one column
                // wide and eight choices high.
                m_lb.Size = new Size(w, 8 * m_lb.GetItemHeight(0));
                // Put in again, visible: a list view under Mono keeps its item area above a child
                // it shows again.
                m_lb.Parent = null;
                m_lb.Show();
                m_lb.Parent = m_list;
            }
        }

        public virtual void Close()
        {
            m_lb.Hide();
        }

        private void DisplayFilter_Leave(object sender, EventArgs e)
        {
            ((ListBox)sender).Hide();
        }

        /// <summary>
        /// As under .NET, a click below the last choice selects the last one (Mono selects none).
        /// </summary>
        private void DisplayFilter_MouseDown(object sender, MouseEventArgs e)
        {
            if (m_lb.IndexFromPoint(e.Location) == ListBox.NoMatches)
                m_lb.SelectedIndex = m_lb.Items.Count - 1;
        }

        private void DisplayFilter_DoubleClick(object sender, EventArgs e)
        {
            ListBox lb = (ListBox)sender;
            // The box is hidden first, even when nothing was chosen.
            lb.Hide();
            if (lb.SelectedItem == null)
                return;
            m_current = lb.SelectedItem.ToString();
            m_list.ApplyFilters();
        }

        /// <summary>
        /// Returns true when the row should be hidden. For example, with current "B" in
        /// first-character mode, "Banana" gives false and "Apple" gives true; with current null,
        /// every value gives false.
        /// </summary>
        public bool mask(String v)
        {
            if (m_current != null)
            {
                if (m_full)
                    return ! m_current.Equals(v);
                else
                    return ! m_current.Equals(v.Substring(0, 1));
            }
            else
                return false;
        }
    }
}
