/*
 * Draws a cell as a centred "..." over a raised button face on rows that are not selected, and
 * keeps the base editor's behaviour for clicks and keys.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewEmptyHeader: SDBListViewEditor
    {
        public SDBListViewEmptyHeader()
        {
            m_alignment = StringAlignment.Center;
        }

        public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.Alignment = m_alignment;
            if (!data.listView.Items[line].Selected)
            {
                // Selected rows get no button face, so only the text is drawn on them.
                ControlPaint.DrawButton(g, itemRect, ButtonState.Normal);
            }
            g.DrawString("...", font, brush, itemRect, sf);
        }
    }
}
