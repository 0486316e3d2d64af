/*
 * Stands in for another cell. Colspan, rowspan, first, last and background are all read from the
 * wrapped cell, and the setters discard their values. Excel export writes nothing for it, so only
 * the wrapped cell is exported. It is built with null parent and data.
 */
using Sytaria.SDBGraphics;
using System.Xml;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableCellPaceHolder : SDBTableCell
    {
        private SDBTableCell m_cell;

        public override int colspan { get => m_cell. colspan; set { } }
        public override int rowspan { get => m_cell. rowspan; set { } }
        public override bool first { get => m_cell.first; set { } }
        public override bool last { get => m_cell.last; set { } }

        public SDBTableCellPaceHolder (SDBTableCell cell):base(null, null)
        {
            m_cell = cell;
        }

        public override SDBColorData GetBackground(SDBTableHeader header)
        {
            return m_cell.GetBackground(header);
        }

        public override void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part)
        {
        }
    }
}
