/*
 * Shows and edits an occurrence's title in a text cell, with copy, paste and reset allowed.
 */
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewTextBoxOccurenceLabel : SDBListViewTextBox
    {
        public SDBListViewTextBoxOccurenceLabel()
        {
        }

        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            if (data != null)
            {
                // The title is shown as is; null data gives an empty cell.
                return ((SDBOccurence)data.data).title;
            }
            else
            {
                return "";
            }
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            // Writes to the data stored when editing began, not the data argument, and ignores a
            // null value or the absence of an active edit.
            if (m_data != null) if (value != null) ((SDBOccurence)m_data.data).title = value.ToString();
        }

        public override bool AllowCopy()
        {
            return true;
        }

        public override bool AllowPaste()
        {
            return true;
        }

        public override bool AllowReset()
        {
            return true;
        }

        public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
        {
            // Disabled with no data; otherwise enabled unless IsReadOnly is set, read through a
            // cast to SDBVariable.
            return !(data == null) && !((SDBVariable)data.data).IsReadOnly;
        }
    }
}
