using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    /// <summary>
    /// SDBTextBox est une TextBox avec en plus, un attribut column. (Optimisation pour SDBListView : accélère l'édition)
    /// </summary>
    public class SDBTextBox : TextBox
    {
        protected SDBListViewEditor m_editor = new SDBListViewEditor();
        protected int m_line = -1;
        protected int m_column = -1;
        public int line
        {
            get { return m_line; }
            set { m_line = value; }
        }
        public int column
        {
            get { return m_column; }
            set { m_column = value; }
        }

        public SDBTextBox(SDBListViewEditor editor)
        {
            m_editor = editor;
            InitializeComponent();
        }

        public void Display(Rectangle itemRect, string text)
        {
            // The one-pixel inset keeps the cell's grid lines visible around the box.
            Location = new Point(itemRect.X + 1, itemRect.Y + 1);
            Size = new Size(itemRect.Width - 1, itemRect.Height - 1);
            Text = text;
            // A list view under Mono keeps its own item area above a child it shows again or
            // reorders (BringToFront included), so a box that is hidden or not the last child is
            // put back in, visible, which brings it on top.
            Control parent = Parent;
            if (parent != null && (!Visible || parent.Controls.GetChildIndex(this) != parent.Controls.Count - 1))
            {
                parent.Controls.Remove(this);
                Visible = true;
                parent.Controls.Add(this);
            }
            Show();
            Focus();
        }
        /// <summary>
        /// When the box loses focus, the edit is accepted, just as with Enter. Clearing Tag stops
        /// Draw from showing the box again.
        /// </summary>
        private void SDBTextBox_Leave(object sender, EventArgs e)
        {
            m_editor.Accept();
            Tag = null;
        }

        private void SDBTextBox_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                Focus();
            }
        }

        private void InitializeComponent()
        {
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Size = new System.Drawing.Size(100, 300);

            this.MouseDown += new MouseEventHandler(this.SDBTextBox_MouseDown);
            this.VisibleChanged += new EventHandler(this.SDBTextBox_VisibleChanged);
            this.Leave += new EventHandler(this.SDBTextBox_Leave);
        }
        /// <summary>
        /// Keys the editor handles, such as Escape, Enter, the arrows, Tab and Delete, never reach
        /// the normal TextBox handling. All other keys are passed on unchanged.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (m_editor.ProcessKey(keyData))
            {
                return true;
            }
            return false;
        }

        private void SDBTextBox_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // The context menu is requested again on every right click, so it matches the
                // current editor.
                ContextMenu = m_editor.GetContextMenu();
            }
        }
    }
}
