/*
 * An item template for recode rows with four SDBListViewTextBoxRecod editors added in order; Get
 * returns one static instance built when the type is first used.
 */
using SDBListView;

namespace Sytaria.Functions
{
    public class SDBRecodDisplayTemplate : SDBListView.SDBListViewItemTemplate
    {
        public SDBRecodDisplayTemplate()
            : base()
        {
            m_editors.Add(new SDBListViewTextBoxRecod());
            m_editors.Add(new SDBListViewTextBoxRecod());
            m_editors.Add(new SDBListViewTextBoxRecod());
            m_editors.Add(new SDBListViewTextBoxRecod());
        }

        private static SDBRecodDisplayTemplate m_template = new SDBRecodDisplayTemplate();

        public static SDBRecodDisplayTemplate Get() { return m_template; }

    }
}
