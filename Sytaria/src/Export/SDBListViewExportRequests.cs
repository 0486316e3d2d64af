/*
 * Shows a study's export requests in a list view and keeps the study's request list in step with
 * the rows. Each row's tag wraps one request. Adding and editing go through the request dialog and
 * change nothing unless it returns OK, copies are inserted right after their source, and running
 * executes every selected request against the given data file list.
 */
using System.Collections;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Export
{
    public class SDBListViewExportRequests : SDBListView.SDBListView
    {
        private SDBStudy m_study;

        protected class SDBExportRequestItemWrapper : SDBListView.SDBListViewItemWrapper
        {
            public SDBExportRequestItemWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template)
                : base(listView, data, template)
            {

            }
        }

        protected class SDBExportRequestItemTemplate : SDBListView.SDBListViewItemTemplate
        {
            public SDBExportRequestItemTemplate()
            {
                m_editors.Add(new SDBListView.SDBListViewEditor());
                m_editors.Add(new SDBListView.SDBListViewEditor());
                m_editors.Add(new SDBListView.SDBListViewEditor());
            }
        }
        private SDBExportRequestItemTemplate m_template = new SDBExportRequestItemTemplate();


        public SDBListViewExportRequests()
        { }

        public void Load(SDBStudy study)
        {
            m_study = study;
            Items.Clear();
            foreach (SDBExportRequest R in m_study.ExportRequests)
                Items.Add("").Tag = new SDBExportRequestItemWrapper(this, R, m_template);
        }

        /// <summary>
        /// The request is added to the study at index only when the dialog is confirmed; otherwise
        /// null is returned and the study is not changed.
        /// </summary>
        protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBExportRequest er = new SDBExportRequest(m_study);
            FNewExportRequest f = new FNewExportRequest(er);
            if (f.ShowDialog() == DialogResult.OK)
            {
                m_study.AddExportRequest(index, er);
                return new SDBExportRequestItemWrapper(this, er, m_template);
            }
            else
                return null;
        }

        private void InitializeComponent()
        {
        }

        protected override bool DeleteTag(object tag)
        {
            SDBExportRequest er = (SDBExportRequest)tag;
            m_study.RemoveExportRequest(er);
            return true;

        }

        /// <summary>
        /// Edits only the first selected request and refreshes the view when the dialog is
        /// confirmed.
        /// </summary>
        public override void UpdateRow()
        {
            if (SelectedItems.Count > 0)
            {
                SDBExportRequest er = (SDBExportRequest)((SDBExportRequestItemWrapper)SelectedItems[0].Tag).data;
                FNewExportRequest f = new FNewExportRequest(er);
                if (f.ShowDialog() == DialogResult.OK)
                    Update();

            }
        }
        public void Execute(ArrayList dataFile)
        {
            foreach (ListViewItem w in SelectedItems)
            {
                SDBExportRequest er = (SDBExportRequest)((SDBExportRequestItemWrapper)w.Tag).data;
                er.Execute(dataFile);
            }
        }
        /// <summary>
        /// The copy is added to the study at index + 1, right after the source request.
        /// </summary>
        protected override SDBListView.SDBListViewItemWrapper CloneTag(int index, object from)
        {
            SDBExportRequest xrq = ((SDBExportRequest)((SDBExportRequestItemWrapper)from).data).Clone();
            m_study.AddExportRequest(index + 1, xrq);
            return new SDBExportRequestItemWrapper(this, xrq, m_template);

        }

    }
}
