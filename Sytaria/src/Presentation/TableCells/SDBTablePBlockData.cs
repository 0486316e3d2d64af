using Sytaria.Study;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Page header block for a variable; it keeps the block path text, so a page title names every
    /// level ("A/B").
    /// </summary>
    public class SDBTablePBlockData : SDBTableBlockData
    {
        public SDBTablePBlockData(SDBTableCellData parent, int stage, SDBVariable v, bool final, int cellIndex)
            : base(parent, stage, v, final, null, cellIndex)
        {
        }
    }
}
