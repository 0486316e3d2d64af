/*
 * Draws a cell with no text: `ToString` and the display text are both empty, and Excel export goes
 * through the base writer with an empty name instead of one built from the header part.
 */
using System.Xml;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableCellEmpty : SDBTableCell
    {
        public SDBTableCellEmpty(SDBTableCell parent, SDBTableCellData data):base(parent,data)
        {
        }

        public override string ToString()
        {
            return "";
        }

        public override string GetDisplayText()
        {
            return "";
        }

        public override void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part)
        {
            base.DrawToXMLForExcel(writer, column, "");
        }
    }
}
