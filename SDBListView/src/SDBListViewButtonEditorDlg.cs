/*
 * Modal form base for button editors: Display takes a row wrapper, keeps its cell list in m_object
 * for subclasses, then blocks in ShowDialog until the form closes and returns its result.
 */
using System;
using System.Windows.Forms;
using Sytaria.Utils;

namespace SDBListView
{
    public class SDBListViewButtonEditorDlg : System.Windows.Forms.Form 
    {
        protected Object m_object;

        public SDBListViewButtonEditorDlg()
        {
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SDBListViewButtonEditorDlg));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.KeyPreview = true;
            this.Name = "SDBListViewButtonEditorDlg";
            this.ShowInTaskbar = false;
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.SDBListViewButtonEditorDlg_KeyUp);
            this.ResumeLayout(false);

        }

        public virtual DialogResult Display(Object v)
        {
            // A null argument clears m_object, so a subclass never sees data left from an earlier
            // call.
            if (v != null)
                m_object = ((SDBListViewItemWrapper)v).data;
            else
                m_object = null;
            return this.ShowDialog();
        }

        private void SDBListViewButtonEditorDlg_KeyUp(object sender, KeyEventArgs e)
        {
        }
    }
}
