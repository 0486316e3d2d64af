/*
 * Draws the expand marker of a tree row: a plus when the row's children are collapsed, a minus
 * when they are expanded, and nothing for leaf rows. The marker sits in a row-high square at the
 * cell's right edge, and the cell text is not drawn. Click does nothing beyond returning OK.
 */
using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewOpenCloseButton: SDBListViewTextBox
    {
        public SDBListViewOpenCloseButton()
        {
        }

        public override void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            if (isVisible(line, column, data) && data != null)
            {
                Rectangle ph = itemRect;
                // ph is the right-hand square. For example, a 60×16 cell at X 0 puts it at X 44,
                // 16 px wide.
                ph.X += itemRect.Width - itemRect.Height;
                ph.Width = itemRect.Height;
                itemRect.Width -= itemRect.Height;

                if (data.HasChildren())
                {
                    if (data.IsExpanded())
                    {
                        SDBListViewEditor.DrawMinus(g, font, brush, ph);
                    }
                    else
                    {
                        SDBListViewEditor.DrawPlus(g, font, brush, ph);
                    }
                }
            }
        }

        public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            return DialogResult.OK;
        }
    }
}
