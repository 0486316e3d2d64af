using System.Drawing;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Drawable variable title of a block, styled by the header level of its stage: stage 0 uses
    /// the first level font, stage 2 the second.
    /// </summary>
    public class SDBTableVariableCell : SDBTableCell
    {
        public SDBTableVariableCell(SDBTableCell parent, SDBTableCellData data) : base(parent, data)
        {
        }

        private int level
        {
            get { return m_data.stage / 2; }
        }

        public override SDBFontData GetFont(SDBTableHeader header)
        {
            return header.GetFontData(level);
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
            SDBFont F = header.font[level];
            int firstIndent = indent * (int)g.MeasureString("Z", F.font).Width;

            g.FillRectangle(header.GetBackgroundBrush(m_data.stage), X, Y, W, H);
            F.DrawString(g, m_data.ToString(), header.GetBrush(level), header.GetFormat(level, m_data.final), X + firstIndent, Y, W - firstIndent, H);

            DrawExternalCellBorder(g, header.tableSettings, X, Y, W, H);
        }

        /// <summary>
        /// Uses the header level style written by the header data ("VH0", "HH1", ...).
        /// </summary>
        public override string GetStyleID(SDBTableHeader part)
        {
            return (part.direction == 0 ? "VH" : "HH") + level.ToString();
        }

        public override string ToString()
        {
            return m_data.ToString();
        }

        public override string GetDisplayText()
        {
            return m_data.ToString();
        }
    }
}
