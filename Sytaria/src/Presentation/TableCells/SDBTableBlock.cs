/*
 * Defines a table cell for a block and the data behind it. SDBTableBlock wraps an inner
 * SDBTableVariableCell built from the data's V and passes font, format, background, drawing and
 * Excel export on to it. SDBTableBlockData creates that inner variable data with the same stage,
 * final flag and cell index, and produces the SDBTableBlock through _TableCell.
 */
using System.Drawing;
using System.Xml;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Study;

namespace Sytaria.Presentation.TableCells {
    #region SDBTableBlock

    public class SDBTableBlock : SDBTableCell {

        protected SDBTableCell m_V;
        public SDBTableCell V {
            get {
                return m_V;
            }
        }

        public SDBTableBlock(SDBTableCell parent, SDBTableCellData data)
            : base(parent, data) {

            // The data must be an SDBTableBlockData, since any other SDBTableCellData makes this
            // cast throw. The inner cell takes this block as its parent.
            m_V = new SDBTableVariableCell(this, ((SDBTableBlockData)data).V);
        }

        public override SDBFontData GetFont(SDBTableHeader header) {
            return m_V.GetFont(header);
        }

        public override StringFormat GetFormat(SDBTableHeader header) {
            return m_V.GetFormat(header);
        }

        public override SDBColorData GetBackground(SDBTableHeader header) {
            return m_V.GetBackground(header);
        }

        public override void DrawContent(Graphics g, SDBTableHeader header, int X, int Y, int W, int H, int indent) {
            m_V.DrawCell(g, header, X, Y, W, H, indent);
        }

        public override void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part) {
            // The inner cell is given the block's span before export so the written element covers
            // the same columns and rows as the block.
            m_V.colspan = m_colspan;
            m_V.rowspan = m_rowspan;
            m_V.DrawToXMLForExcel(writer, column, part);
        }

        /// <summary>
        /// Returns the data's text, which is the parent path joined to the variable, rather than
        /// the inner cell's text.
        /// </summary>
        public override string GetDisplayText() {
            return m_data.ToString();        
        }

        public override void StyleToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last, int indent) {
        }
    }
    #endregion SDBTableBlock

    #region SDBTableBlockData

    public class SDBTableBlockData : SDBTableCellData {

        protected int m_riIndex;
        public int riIndex {
            get {
                return m_riIndex;
            }
            set {
                m_riIndex = value;
            }
        }

        public int occurence {  
            get {
                return m_occurence;
            }
            set {
                m_occurence = value;
            }
        }
        /// <summary>
        /// Stays at -1 until a caller sets it.
        /// </summary>
        protected int m_occurence = -1;

        protected SDBTableVariableCellData m_V;
        public SDBTableVariableCellData V {
            get {
                return m_V;
            }
        }

        #region Constructor

        public SDBTableBlockData(SDBTableCellData parent, int stage, SDBVariable v, bool final,
                SDBRequestItemExpression expression, int cellIndex)
            : base(parent, stage, final, expression, cellIndex, null) {

            m_V = new SDBTableVariableCellData(this, stage, v, final, cellIndex);
        }
        #endregion

        #region Cell

        public override SDBTableCell _TableCell(SDBTableCell parent) {
            return new SDBTableBlock(parent, this);
        }

        #endregion

        #region ToString
        /// <summary>
        /// Builds a slash-separated path: a parent that prints as A over a variable that prints as
        /// B gives A/B. Without a parent, only the variable's text is returned.
        /// </summary>
        public override string ToString() {
            if (m_parent != null) {
                return parent.ToString() + "/" + m_V.ToString();
            }
            return m_V.ToString();
        }

        #endregion
    }

    #endregion
}
