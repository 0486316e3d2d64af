/*
 * Data for a blank cell. It has no expression, cell index 0 and a new `SDBModelItem` built from
 * null, and its factory yields `SDBTableCellEmpty`.
 */
using Sytaria.Models;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableCellEmptyData : SDBTableCellData
    {
        public SDBTableCellEmptyData(SDBTableCellData parent, int stage, bool final)
            : base(parent, stage, final, null, 0, new SDBModelItem(null))
        {
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableCellEmpty(parent, this);
        }

        public override string ToString()
        {
            return "";
        }
    }
}
