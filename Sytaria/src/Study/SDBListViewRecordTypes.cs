/*
 * Lists a study's record types, one row per type, and adds them to or removes them from the
 * study's list as rows change. A new type gets the smallest record number not yet in use and is
 * then edited in a dialog. It joins the study only if the dialog returns OK.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewRecordTypes : SDBListView.SDBListView
    {
        private SDBStudy m_study;
        private SDBRecordTypeTemplate m_template = new SDBRecordTypeTemplate();

        public SDBListViewRecordTypes()
        {
            // Column 0 starts selected.
            selectedColumn = 0;
        }

        public void Load(SDBStudy study)
        {
            m_study = study;
            Items.Clear();
            foreach (SDBRecordType t in m_study.RecordTypes)
            {
                Items.Add("").Tag = new SDBRecordTypeWrapper(this, t, m_template);
            }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBRecordType o = new SDBRecordType(m_study);
            // Numbers are tried from 1 upward against every existing type; with 1, 2 and 4 in use,
            // the new type gets 3.
            int next = 1;
            bool valid;
            do
            {
                valid = true;
                foreach (SDBRecordType rt in m_study.RecordTypes)
                {
                    if (rt.recordNumber == next)
                    {
                        valid = false;
                        break;
                    }
                }
                if (!valid)
                {
                    next++;
                }
                else
                {
                    // Set only once a free number is found, which also ends the loop.
                    o.recordNumber = next;
                }
            } while (!valid);
            // StartTransaction is called before the dialog opens on the new type.
            o.StartTransaction();
            FRecordTypeDlg dlg = new FRecordTypeDlg(o);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Inserted at the row's index, so study order follows row order; on cancel, null
                // is returned and the study is unchanged.
                m_study.RecordTypes.Insert(index, o);
                return new SDBRecordTypeWrapper(this, o, m_template);
            }
            return null;
        }

        protected override bool DeleteTag(object tag)
        {
            SDBRecordType o = (SDBRecordType)tag;
            // Removes the type from the study and always reports success.
            m_study.RecordTypes.Remove(o);
            return true;
        }

        private class SDBRecordTypeTemplate : SDBListViewItemTemplate
        {
            public SDBRecordTypeTemplate()
            {
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBListViewEditor());
            }
        }

        private class SDBRecordTypeWrapper : SDBListViewItemWrapper
        {
            public SDBRecordTypeWrapper(
                SDBListView.SDBListView listView,
                IList data,
                SDBListViewItemTemplate template)
                : base(listView, data, template)
            { }
        }
    }
}
