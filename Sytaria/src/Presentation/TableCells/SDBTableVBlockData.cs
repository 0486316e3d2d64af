using Sytaria.Study;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Column header block for a variable; like the row block it shows the variable's own text.
    /// </summary>
    public class SDBTableVBlockData : SDBTableBlockData
    {
        public SDBTableVBlockData(SDBTableCellData parent, int stage, SDBVariable v, bool final, int cellIndex)
            : base(parent, stage, v, final, null, cellIndex)
        {
        }

        public override string ToString()
        {
            return m_V.ToString();
        }
    }
}
