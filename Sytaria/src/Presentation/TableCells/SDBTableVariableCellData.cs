using Sytaria.Study;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Data of the variable shown by a block: the variable's title, or a fixed title for a block
    /// that stands for an expression rather than a variable.
    /// </summary>
    public class SDBTableVariableCellData : SDBTableCellData
    {
        protected SDBVariable m_v;
        public SDBVariable V { get { return m_v; } }

        protected string m_title;

        public SDBTableVariableCellData(SDBTableCellData parent, int stage, SDBVariable v, bool final, int cellIndex)
            : base(parent, stage, final, null, cellIndex, null)
        {
            m_v = v;
        }

        public SDBTableVariableCellData(SDBTableCellData parent, int stage, string title, bool final, int cellIndex)
            : base(parent, stage, final, null, cellIndex, null)
        {
            m_title = title;
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableVariableCell(parent, this);
        }

        public override string ToString()
        {
            if (m_v != null)
                return m_v.title;
            return m_title == null ? "" : m_title;
        }
    }
}
