/*
 * Drawable block whose text is the `ToString` of its variable `m_V`; it is created by
 * `SDBTableHBlockData`.
 */
using Sytaria.Models;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableHBlock : SDBTableBlock
    {
        public SDBTableHBlock(SDBTableCell parent, SDBTableCellData data) : base(parent, data)
        {
        }

        public override string ToString()
        {
            return m_V.ToString();
        }
    }
}
