/*
 * Wraps one list row: its cell values as an IList, the template that supplies an editor for each
 * column, and the owning list view. GetValue and SetValue read and write cells by column index,
 * and GetEditor defers to the template. The base row is a leaf: HasChildren is false,
 * ChildrenCount is 0 and WrappedChildAt is null, so tree rows come from overriding these. The
 * expanded, checked, first and last values are plain flags kept for the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace SDBListView
{
    public class SDBListViewItemWrapper
    {
        protected IList m_data;
        protected SDBListViewItemTemplate m_template;
        protected SDBListView m_listView;
        protected bool m_expanded;
        protected bool m_checked;
        protected bool m_last;
        protected bool m_first;

        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }

        public IList data
        {
            get { return m_data; }
        }

        public SDBListView listView
        {
            get { return m_listView; }
        }

        public SDBListViewItemTemplate template
        {
            get { return m_template; }
        }

        public bool first
        {
            get { return m_first; }
            set { m_first = value; }
        }

        public bool last
        {
            get { return m_last; }
            set { m_last = value; }
        }

        public SDBListViewItemWrapper(SDBListView listView, IList data, SDBListViewItemTemplate template)
        {
            m_data = data;
            m_listView = listView;
            m_template = template;
        }

        public virtual SDBListViewEditor GetEditor(int line, int column)
        {
            // Without a template, no cell of this row has an editor.
            if (m_template == null)
            {
                return null;
            }
            return m_template.GetEditor(line, column);
        }

        public virtual bool HasChildren()
        {
            return false;
        }

        public bool IsExpanded()
        {
            return m_expanded;
        }

        public void Toggle()
        {
            // Only flips the flag; the open/close button reads it through IsExpanded to choose
            // between plus and minus.
            m_expanded = ! m_expanded;
        }

        public virtual int ChildrenCount()
        {
            return 0;
        }

        public virtual SDBListViewItemWrapper WrappedChildAt(int index)
        {
            return null;
        }

        public virtual Object GetValue(int index)
        {
            // A row without data reads as null in every column, which the editors draw as nothing
            // or as empty text.
            if (m_data != null)
                return m_data[index];
            else
                return null;
        }

        public virtual void SetValue(int index, Object value)
        {
            // Requires a row with data and a column within it; the IList enforces the index.
            m_data[index] = value;
        }

        public virtual bool IsChecked()
        {
            return m_checked;
        }

        public virtual bool IsChild()
        {
            return false;
        }
    }
}
