/*
 * Shows a study's export-image requests as list rows and keeps the study's request list in step
 * with them. Load stores the study and builds one row per request, each row's Tag holding a
 * wrapper around the request with one shared template. The add, clone and delete paths all go
 * through the study that Load stores, so Load has to run first. Adding opens a dialog on a new
 * request and keeps it only on OK. Cloning puts a copy just after its source, and Execute exports
 * every selected request.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewExportStudyImageRequests : SDBListView.SDBListView
    {
        private SDBStudy m_study;
        /// <summary>
        /// One template is shared by every row, so all rows use the same three editors.
        /// </summary>
        private SDBExportRequestItemTemplate m_template = new SDBExportRequestItemTemplate();

        public SDBListViewExportStudyImageRequests()
        {
        }

        public void Load(SDBStudy study)
        {
            m_study = study;
            Items.Clear();
            foreach (SDBExportStudyImage t in m_study.ExportStudyImageRequests)
            {
                // The row text is empty. The request is reached later only through the wrapper in
                // Tag, as Execute and UpdateRow do.
                Items.Add("").Tag = new SDBExportRequestItemWrapper(this, t, m_template);
            }
        }

        public void Execute(ArrayList dataFiles)
        {
            foreach (object s in SelectedItems)
            {
                // Each selected row's Tag is the wrapper set by Load, NewTag or CloneTag, and the
                // wrapper's data is the request.
                SDBExportRequestItemWrapper o = (SDBExportRequestItemWrapper)((ListViewItem)s).Tag;
                ((SDBExportStudyImage)o.data).Export();
            }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBExportStudyImage o = new SDBExportStudyImage(m_study);
            // The new request gets the current time before the dialog opens on it.
            o.Date = System.DateTime.Now;
            FExportStudyImage dlg = new FExportStudyImage(o);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The request joins the study at the row's index only after OK, so a cancelled
                // dialog leaves the study unchanged.
                m_study.AddExportStudyImageRequest(index, o);
                return new SDBExportRequestItemWrapper(this, o, m_template);
            }
            else
            {
                // On cancel nothing is added to the study, and null is returned in place of a
                // wrapper.
                return null;
            }
        }

        protected override SDBListViewItemWrapper CloneTag(int index, object from)
        {
            SDBExportStudyImage o = (SDBExportStudyImage)((SDBExportRequestItemWrapper)from).data;
            SDBExportStudyImage o2 = o.Clone();
            // The copy goes in at index + 1, just after its source; for example, cloning the
            // request at index 2 puts the copy at index 3.
            m_study.AddExportStudyImageRequest(index + 1, o2);
            return new SDBExportRequestItemWrapper(this, o2, m_template);
        }

        protected override bool DeleteTag(object tag)
        {
            // Unlike CloneTag, which receives a wrapper, this method casts the tag straight to the
            // request.
            SDBExportStudyImage o = (SDBExportStudyImage)tag;
            m_study.RemoveExportStudyImageRequest(o);
            return true;
        }

        public override void UpdateRow()
        {
            // Only the first selected row is edited, and with no selection nothing happens.
            if (SelectedItems.Count > 0)
            {
                FExportStudyImage dlg = new FExportStudyImage((SDBExportStudyImage)((SDBExportRequestItemWrapper)SelectedItems[0].Tag).data);
                // The dialog works on the request object itself, so on OK the list only repaints.
                if (dlg.ShowDialog() == DialogResult.OK) Update();
            }
        }

        protected class SDBExportRequestItemWrapper : SDBListViewItemWrapper
        {
            public SDBExportRequestItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) : base(listView, data, template)
            { }
        }

        protected class SDBExportRequestItemTemplate : SDBListViewItemTemplate
        {
            public SDBExportRequestItemTemplate()
            {
                // Three plain editors, with no custom input for any column.
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBListViewEditor());
            }
        }
    }
}
