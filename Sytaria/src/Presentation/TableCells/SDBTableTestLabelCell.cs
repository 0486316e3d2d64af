using System.Drawing;
using System.Xml;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Drawable test letter under a column, styled by the level of the column cell above it.
    /// </summary>
    public class SDBTableTestLabelCell : SDBTableCell
    {
        public SDBTableTestLabelCell(SDBTableCell parent, SDBTableCellData data) : base(parent, data)
        {
        }

        private int level
        {
            get { return (m_data.stage - 2) / 2; }
        }

        /// <summary>
        /// The header has back colours for stages 0 to 3 only; deeper stages use the stage 3
        /// colour.
        /// </summary>
        private int backIndex
        {
            get { return m_data.stage > 3 ? 3 : m_data.stage; }
        }

        public override SDBFontData GetFont(SDBTableHeader header)
        {
            return header.GetFontData(level);
        }

        public override StringFormat GetFormat(SDBTableHeader header)
        {
            return header.GetFormat(level, true);
        }

        public override SDBColorData GetBackground(SDBTableHeader header)
        {
            return header.GetBackground(backIndex);
        }

        public override void DrawContent(Graphics g, SDBTableHeader header, int X, int Y, int W, int H, int indent)
        {
            g.FillRectangle(header.GetBackgroundBrush(backIndex), X, Y, W, H);
            header.font[level].DrawString(g, m_data.ToString(), header.GetBrush(level), header.GetFormat(level, true), X, Y, W, H);
            DrawInternalCellBorder(g, header.tableSettings, X, Y, W, H);
        }

        public override string ToString()
        {
            return m_data.ToString();
        }

        public override string GetDisplayText()
        {
            return m_data.ToString();
        }

        public override void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part)
        {
            // Same style key as the one StyleToXMLForExcel writes for this cell.
            string cellName = (part.direction == 0 ? "V" : "H") + "P" + part.GetHashCode().ToString() + "C" + this.GetHashCode().ToString();
            base.DrawToXMLForExcel(writer, column, cellName);
        }
    }
}
