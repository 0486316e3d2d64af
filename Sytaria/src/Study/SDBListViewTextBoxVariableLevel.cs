/*
 * A centred integer text box for a variable's level, enabled only while a focused row exists whose
 * variable is not read-only.
 */
using System.Drawing;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewTextBoxVariableLevel : SDBListViewTextBoxInt
    {
        public SDBListViewTextBoxVariableLevel()
        {
            m_alignment = StringAlignment.Center;
        }

        public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
        {
            // Checks the stored m_data, not the data passed in.
            return !(m_data == null) && !((SDBVariable)m_data.data).IsReadOnly;
        }
    }
}
