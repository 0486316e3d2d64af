namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Letter put under a column of an elementary table when a significance test is shown. The
    /// letter of column n is the code the tests write for that column (bit n), so a cell showing
    /// "B" differs from the column labelled "B". Columns 24 and 25 are the mean and total columns.
    /// </summary>
    public class SDBTableTestLabelCellData : SDBTableCellData
    {
        /// <summary>
        /// Codes per column: [0] for the stronger level (integer bits), [1] for the weaker one
        /// (fractional bits).
        /// </summary>
        public static readonly string[] codes = new string[]
        {
            "ABCDEFGHIJKLMNOPQRSTUVWXYZ",
            "abcdefghijklmnopqrstuvwxyz"
        };

        /// <summary>
        /// Chi2 results -3 to 3 (level signed by the deviation) at index result + 3.
        /// </summary>
        public static readonly string[] chi2Labels = new string[] { "---", "--", "-", "", "+", "++", "+++" };

        private int m_tableIndex;
        public int tableIndex { get { return m_tableIndex; } }

        private int m_column;
        public int column { get { return m_column; } }

        /// <summary>
        /// Sits one stage below its column cell and shares its empty flags, so it shows on the
        /// same pages. Being the leaf under the column, it is the cell the data of that column is
        /// drawn through, so it carries the column's index, model items and dynamic state; it is
        /// not final, so the header still counts the column cell as the data column.
        /// </summary>
        public SDBTableTestLabelCellData(SDBTableCellData parent, int tableIndex, int column)
            : base(parent, parent.stage + 1, false, parent.expression, parent.cellIndex, null)
        {
            m_tableIndex = tableIndex;
            m_column = column;
            m_empty = parent.empty;
            m_dynamic = parent.dynamic;
            m_mi = parent.MI;
            m_lmi = parent.LMI;
            m_mi1 = parent.MI1;
            m_mi2 = parent.MI2;
            m_weighted = parent.Weighted;
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableTestLabelCell(parent, this);
        }

        public override string ToString()
        {
            return codes[0][m_column].ToString();
        }
    }
}
