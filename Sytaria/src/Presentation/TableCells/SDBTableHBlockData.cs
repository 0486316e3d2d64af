/*
 * Block data for a variable, with no expression. Its text is the variable's `ToString`, and its
 * factory yields `SDBTableHBlock`; stage, finality and cell index pass straight to the base.
 */
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Study;
using QuavoTix;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableHBlockData : SDBTableBlockData
    {
        public SDBTableHBlockData(SDBTableCellData parent, int stage, SDBVariable v, bool final, int cellIndex)
            : base(parent, stage, v, final, null, cellIndex)
        {
        }

        public override string ToString()
        {
            return m_V.ToString();
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableHBlock(parent, this);
        }
    }
}
