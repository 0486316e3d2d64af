using Sytaria.Models;
using Sytaria.Study;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Header cell of one occurrence of an array variable (model item option LO), shown with the
    /// occurrence's title and the font of the model item heading.
    /// </summary>
    public class SDBTableVariableOccurenceCellData : SDBTableModelItemCellData
    {
        private SDBVariable m_occurence;
        public SDBVariable occurence { get { return m_occurence; } }

        public SDBTableVariableOccurenceCellData(SDBTableCellData parent, int stage, SDBVariable occurence, bool final, int cellIndex, SDBModelItem mi1, SDBModelItem mi2)
            : base(parent, stage, final, null, cellIndex, mi1, mi2)
        {
            m_occurence = occurence;
        }

        public SDBTableVariableOccurenceCellData(SDBTableCellData parent, int stage, SDBVariable occurence, bool final, int cellIndex, SDBModelItem mi)
            : base(parent, stage, final, null, cellIndex, mi)
        {
            m_occurence = occurence;
        }

        public override string text
        {
            get { return m_occurence.title; }
        }
    }
}
