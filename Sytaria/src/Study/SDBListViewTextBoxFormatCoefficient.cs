/*
 * Edits a label's coefficient as a number: the text is trimmed, parsed with SDBConfiguration.ci
 * and stored, and an empty entry sets the coefficient to NaN. Focusing the cell opens the editor
 * at once.
 */
using System;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewTextBoxFormatCoefficient : SDBListViewDoubleEditor
    {
        public SDBListViewTextBoxFormatCoefficient()
        {
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            // Works on the data recorded when editing began, not on the data argument.
            if (m_data != null)
            {
                string s = (string)value;
                SDBLabel label = (SDBLabel)m_data.data;
                s = s.Trim();
                if (s.Length > 0)
                {
                    try
                    {
                        // Text that does not parse is dropped and the old coefficient is kept, so
                        // "abc" leaves it as it was.
                        label.coefficient = Convert.ToDouble(s, SDBConfiguration.ci);
                    }
                    catch (Exception)
                    {
                    }
                }
                else
                {
                    label.coefficient = double.NaN;
                }
            }
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            // Focus goes straight to editing through DoubleClick.
            DoubleClick(colX, colWidth, mx, my, line, column, data);
        }
    }
}
