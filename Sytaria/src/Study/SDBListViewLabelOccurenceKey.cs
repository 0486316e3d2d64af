/*
 * Draws an occurrence's key as "<key>" in a left-aligned cell, after a small drawing at the cell's
 * left edge.
 */
using System.Drawing;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewLabelOccurenceKey : SDBListViewEditor
    {
        public SDBListViewLabelOccurenceKey()
        {
            m_alignment = StringAlignment.Near;
        }

        public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            if (data != null)
            {
                SDBOccurence o = (SDBOccurence)data.data;
                // A key of 3 shows as "<3>"; null data gives an empty string.
                return ("<" + o.key.ToString() + ">");
            }

            return "";
        }

        public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            // The last row is drawn with DrawL, and every other row with DrawT.
            if (data.last)
            {
                DrawL(g, font, brush, itemRect);
            }
            else
            {
                DrawT(g, font, brush, itemRect);
            }

            // The text moves right by one row height, leaving a square at the left for that
            // drawing.
            itemRect.X += itemRect.Height;
            base.Draw(g, font, brush, itemRect, line, column, data);

        }
    }
}
