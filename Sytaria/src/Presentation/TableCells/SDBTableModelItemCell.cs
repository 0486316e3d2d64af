/*
 * Draws a header cell whose background follows its stage, whose text format and brush follow a
 * level derived from the stage, and whose font is always the cell data's font 0. DrawContent fills
 * the background, draws the indented text, then adds an inner border for final cells or an outer
 * one for group cells.
 */
using System.Drawing;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Drawable model item (or variable occurrence) header cell; styled like a label cell of the
    /// same stage, with the font of the model item heading.
    /// </summary>
    public class SDBTableModelItemCell : SDBTableCell
    {
        public SDBTableModelItemCell(SDBTableCell parent, SDBTableCellData data) : base(parent, data)
        {
        }

        /// <summary>
        /// Integer division truncating toward zero: stages 0, 1 and 2 give 0, stages 3 and 4 give
        /// 1, stage 5 gives 2.
        /// </summary>
        private int level
        {
            get { return (m_data.stage - 1) / 2; }
        }

        public override Brush GetBackground(SDBTableHeader header, int stage)
        {
            return header.GetBackgroundBrush(m_data.stage);
        }

        public override StringFormat GetFormat(SDBTableHeader header, int stage)
        {
            return header.GetFormat(level, m_data.final);
        }

        /// <summary>
        /// Always font index 0 of the cell data, whatever the header's settings.
        /// </summary>
        public override SDBFontData GetFont(SDBTableHeader header)
        {
            return m_data.GetFontData(0);
        }

        public override StringFormat GetFormat(SDBTableHeader header)
        {
            return header.GetFormat(level, m_data.final);
        }

        public override SDBColorData GetBackground(SDBTableHeader header)
        {
            return header.GetBackground(m_data.stage);
        }

        public override void DrawContent(Graphics g, SDBTableHeader header, int X, int Y, int W, int H, int indent)
        {
            // A new font object is made for each draw and disposed once the text is drawn.
            SDBFont F = new SDBFont(m_data.GetFontData(0));

            // The indent is counted in widths of "Z": with indent 2 and a "Z" measured at 7.6
            // pixels, the cast gives 7 and the text starts 14 pixels in.
            int firstIndent = indent * (int)g.MeasureString("Z", F.font).Width;

            // The fill comes before the text so the text is drawn on top of it.
            g.FillRectangle(header.GetBackgroundBrush(m_data.stage), X, Y, W, H);
            // The width shrinks by the same indent, so the text keeps the cell's right edge.
            F.DrawString(g, GetDisplayText(), header.GetBrush(level), header.GetFormat(level, m_data.final), X + firstIndent, Y, W - firstIndent, H);
            F.Dispose();

            if (m_data.final)
                DrawInternalCellBorder(g, header.tableSettings, X, Y, W, H);
            else
                DrawExternalCellBorder(g, header.tableSettings, X, Y, W, H);
        }

        public override string ToString()
        {
            return m_data.ToString();
        }

        public override string GetDisplayText()
        {
            // The cast needs the data to be an SDBTableModelItemCellData; any other data type
            // throws InvalidCastException.
            return ((SDBTableModelItemCellData)m_data).text;
        }
    }
}
