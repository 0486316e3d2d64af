/*
 * Holds one editor per column, in the order they were added. GetEditor picks an editor by column
 * alone and ignores line.
 */
using System;
using System.Collections;

namespace SDBListView
{
    public class SDBListViewItemTemplate
    {
        protected ArrayList m_editors = new ArrayList();

        public SDBListViewItemTemplate()
        {
        }

        public virtual SDBListViewEditor GetEditor(int line, int column)
        {
            SDBListViewEditor editor = null;
            if (column < m_editors.Count)
            {
                try
                {
                    // A negative column, or an entry that is not an editor, throws here and is
                    // caught, giving null. A column past the end also gives null.
                    editor = (SDBListViewEditor)m_editors[column];
                }
                catch (Exception)
                {
                }
            }
            return editor;
        }

        public virtual void AddEditor(SDBListViewEditor editor)
        {
            m_editors.Add(editor);
        }
    }
}
