namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Block of a dynamic request item: it has no variable and shows the expression title.
    /// </summary>
    public class SDBTableStaticBlockData : SDBTableBlockData
    {
        public SDBTableStaticBlockData(SDBTableCellData parent, int stage, string title, bool final, int cellIndex)
            : base(parent, stage, null, final, null, cellIndex)
        {
            m_V = new SDBTableVariableCellData(this, stage, title, final, cellIndex);
        }

        public override string ToString()
        {
            return m_V.ToString();
        }
    }
}
