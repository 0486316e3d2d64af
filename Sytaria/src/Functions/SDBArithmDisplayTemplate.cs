/*
 * Builds a list-view item template with two editors, a double-arithmetic text box and an
 * arithmetic-operator combo box, and keeps one shared static instance for reuse.
 */
using SDBListView;

namespace Sytaria.Functions
{
    public class SDBArithmDisplayTemplate : SDBListViewItemTemplate
    {
        // singleton
        private static SDBArithmDisplayTemplate m_template = new SDBArithmDisplayTemplate();

        public SDBArithmDisplayTemplate()
        {
            m_editors.Add(new SDBListViewTextBoxDoubleArithm());
            m_editors.Add(new SDBListViewComboBoxArithmOperator(true));
        }

        public static SDBArithmDisplayTemplate Get()
        {
            // Returns the instance made when the type loads; the public constructor still lets
            // callers create separate ones.
            return m_template;
        }
    }
}
