/*
 * Shows a study's report models in a list view. It turns the base SDBListView's insert, delete,
 * duplicate and edit actions into changes to the study's ReportModels collection. Each row's Tag
 * is a wrapper that keeps the SDBReportModel it shows. Load must run before the other actions,
 * since it sets the study they use.
 */
using System.Collections;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Reports
{
    public class SDBListViewReportsModels : SDBListView.SDBListView
    {
        /// <summary>
        /// Keeps the model twice: as the row data handed to the base wrapper and as InnerModel,
        /// which the edit, clone and selection code read back.
        /// </summary>
        protected class SDBReportModelItemWrapper : SDBListView.SDBListViewItemWrapper
        {
            public SDBReportModel InnerModel;

            public SDBReportModelItemWrapper(SDBListView.SDBListView listView, IList data, SDBListView.SDBListViewItemTemplate template, SDBReportModel innerData) : base(listView, data, template)
            {
                InnerModel = innerData;
            }
        }

        protected class SDBReportModelItemTemplate : SDBListView.SDBListViewItemTemplate
        {
            public SDBReportModelItemTemplate()
            {
                // There are two editors, one per value that SDBReportModel exposes: date and
                // title.
                m_editors.Add(new SDBListView.SDBListViewEditor());
                m_editors.Add(new SDBListView.SDBListViewEditor());
            }
        }


        private SDBReportModelItemTemplate m_template = new SDBReportModelItemTemplate();
        private SDBStudy m_study;

        public void Load(SDBStudy study)
        {
            m_study = study;

            Items.Clear();
            foreach (SDBReportModel reportModel in m_study.ReportModels)
            {
                ListViewItem item = Items.Add("");
                // The row text stays empty. The wrapper holds the study's own model object, so
                // edits made through the list act on it directly.
                item.Tag = new SDBReportModelItemWrapper(this, reportModel, m_template, reportModel);
            }
        }

        protected override SDBListView.SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBReportModel reportModel = new SDBReportModel(m_study);

            FNewUpdateReportModel dialog = new FNewUpdateReportModel(reportModel);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The model joins the study only after the dialog returns OK. On any other result
                // nothing is added and null is returned.
                m_study.AddReportModel(reportModel);
                return new SDBReportModelItemWrapper(this, reportModel, m_template, reportModel);
            }
            else
            {
                return null;
            }
        }

        protected override bool DeleteTag(object tag)
        {
            SDBReportModel reportModel = (SDBReportModel)tag;

            m_study.RemoveReportModel(reportModel);

            return true;
        }

        public override void UpdateRow()
        {
            if (SelectedItems.Count == 0) return;
            SDBReportModelItemWrapper wrapper = (SDBReportModelItemWrapper)SelectedItems[0].Tag;

            FNewUpdateReportModel dialog = new FNewUpdateReportModel(wrapper.InnerModel);
            // Update() runs only after OK; the dialog works on the model object that the row
            // already holds.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Update();
            }
        }

        protected override SDBListView.SDBListViewItemWrapper CloneTag(int index, object from)
        {
            SDBReportModel reportModel = ((SDBReportModelItemWrapper)from).InnerModel.Clone();
            // The clone is inserted into the study's list at index + 1, and its selection lists
            // are separate copies of the source's.
            m_study.AddReportModel(index+1, reportModel);
            return new SDBReportModelItemWrapper(this, reportModel, m_template, reportModel);
        }

        public SDBReportModel GetSelectedItem()
        {
            if (this.SelectedItems.Count == 0)
            {
                return null;
            }

            // MultiSelect is off, so the first selected row is the only one. A Tag that is not a
            // wrapper also yields null.
            var wrapper = this.SelectedItems[0].Tag as SDBReportModelItemWrapper;
            return wrapper?.InnerModel;
        }
    }
}
