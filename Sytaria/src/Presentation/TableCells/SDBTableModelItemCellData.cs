using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.SDBGraphics;

namespace Sytaria.Presentation.TableCells
{
    /// <summary>
    /// Header cell of a model item (total, base, mean, ...), shown with the item's heading.
    /// </summary>
    public class SDBTableModelItemCellData : SDBTableCellData
    {
        public SDBTableModelItemCellData(SDBTableCellData parent, int stage, bool final, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi1, SDBModelItem mi2)
            : base(parent, stage, final, expression, cellIndex, mi1, mi2)
        {
        }

        public SDBTableModelItemCellData(SDBTableCellData parent, int stage, bool final, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi)
            : base(parent, stage, final, expression, cellIndex, mi)
        {
        }

        public SDBTableModelItemCellData(SDBTableCellData parent, int stage, SDBModelItem mi, bool final, SDBRequestItemExpression expression, int cellIndex)
            : base(parent, stage, final, expression, cellIndex, mi)
        {
        }

        /// <summary>
        /// The text shown in the cell itself.
        /// </summary>
        public virtual string text
        {
            get { return m_lmi.heading.text; }
        }

        public override SDBFontData GetFontData(int index)
        {
            return m_lmi.heading.fontData;
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableModelItemCell(parent, this);
        }

        /// <summary>
        /// Like label cells, the parent's text comes first: "parent - heading".
        /// </summary>
        public override string ToString()
        {
            if (m_parent != null)
                return m_parent + " - " + text;
            return text;
        }
    }
}
