/*
 * Draws a cell as text with a square push button on its right, and opens a modal dialog for the
 * row when that button is clicked. Draw and Click use the same geometry: the button is as wide as
 * the row is high and sits at the right edge of the cell or column. Click returns the dialog's
 * result to its caller.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewButtonEditor : SDBListViewEditor
    {
        protected SDBListViewButtonEditorDlg m_form;

        public SDBListViewButtonEditor(SDBListViewButtonEditorDlg form)
        {
            m_form = form;
        }

        public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            if (isVisible(line, column, data))
            {
                bool enabled = isEnabled(line, column, data);
                // When enabled, the text gets the width minus a square the height of the row. For
                // example, a 120×18 cell gives 102 px of text and an 18×18 button at X+102. When
                // disabled, the text takes the full width and no button is drawn.
                int n = enabled ? itemRect.Width - itemRect.Height : itemRect.Width;
                int bx = itemRect.X + n;
                itemRect.Width = n;
                StringFormat sf = new StringFormat();
                sf.FormatFlags = StringFormatFlags.NoWrap;
                sf.Trimming = StringTrimming.EllipsisCharacter;
                sf.Alignment = m_alignment;
                g.DrawString(GetDisplayText(line, column, data), font, brush, itemRect, sf);
                if (enabled)
                {
                    itemRect.X = bx;
                    itemRect.Width = itemRect.Height;
                    ControlPaint.DrawButton(g, itemRect, ButtonState.Normal);
                }
            }
        }

        public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_line = line;
            m_column = column;
            DialogResult res = DialogResult.Cancel;
            if (isEnabled(line, column, data))
            {
                Rectangle itemRect = data.listView.GetItemRect(line);
                // Only a press inside the rightmost row-height pixels of the column counts as a
                // button press; anywhere else, Cancel is returned.
                if (colX + colWidth - itemRect.Height < mx)
                {
                    Close();
                    itemRect.X = colX;
                    itemRect.Width = colWidth;
                    // The list item's Tag, which is the row wrapper, is passed on, and the dialog
                    // unwraps it.
                    res = m_form.Display(data.listView.Items[line].Tag);
                }
            }
            return res;
        }
    }
}
