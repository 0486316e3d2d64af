/*
 * A list box used as the drop-down of a combo editor. Subclasses fill it in Load. Its clicks, key
 * presses and loss of focus are passed to the editor set with SetEditor, which must be set before
 * the list is used.
 */
using System;
using System.Windows.Forms;

namespace SDBListView
{
    public class SDBListViewComboBoxList: ListBox
    {
        protected SDBListViewEditor m_editor;

        public SDBListViewComboBoxList()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.HorizontalScrollbar = true;
            // A click on a choice takes it, as in a combo box.
            this.Click += new EventHandler(this.SDBListViewComboBoxList_DoubleClick);
            this.DoubleClick += new EventHandler(this.SDBListViewComboBoxList_DoubleClick);
            this.Leave += new EventHandler(this.SDBListViewComboBoxList_Leave);
        }

        private void SDBListViewComboBoxList_Leave(object sender, System.EventArgs e)
        {
            Hide();
        }

        private void SDBListViewComboBoxList_DoubleClick(object sender, System.EventArgs e)
        {
            // A single click and a double-click both accept the current choice.
            m_editor.Accept();
        }

        public void SetEditor(SDBListViewEditor editor)
        {
            m_editor = editor;
        }

        public virtual void Load(int line, int column, SDBListViewItemWrapper data)
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Keys that the editor handles are consumed; all others get the list box's usual
            // handling.
            if (m_editor.ProcessKey(keyData))
                return true;
            else
                return false;
        }

        public virtual Object GetSelectedValue()
        {
            if (SelectedIndex >= 0)
                return Items[SelectedIndex];
            else
                return null;
        }
        
        /// <summary>
        /// Case-insensitive search for the next choice whose text starts with c, beginning after
        /// the current selection and wrapping round; returns -1 when none matches. For example,
        /// with Apple, Avocado and Banana and Avocado selected, 'a' tests Banana, then wraps and
        /// returns 0 for Apple.
        /// </summary>
        public virtual int Find(char c)
        { 
            c = Char.ToUpper(c);
            int n = SelectedIndex;
            n = (n + 1);
            if (n >= Items.Count)
            {
                n = 0;
            }
            for (int i = n; i < Items.Count; i++)
            {
                if (Convert.ToChar(Items[i].ToString().ToUpper()[0]) == c)
                {
                    return i;
                }
            }
            for (int i = 0; i < n; i++)
            {
                if (Convert.ToChar(Items[i].ToString().ToUpper()[0]) == c)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
