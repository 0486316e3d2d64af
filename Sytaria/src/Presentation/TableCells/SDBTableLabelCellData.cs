/*
 * Cell data for a label. It adds an optional `SDBLabel`, a filtered flag and a second tree ordered
 * by indent (`childrenByIndent` and `parentByIndent`) beside the base parent tree. Indent,
 * no-sort, font and text come from the label, a filtered cell reads as invisible, and the factory
 * yields `SDBTableLabelCell`.
 */
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Study;
using System.Collections;

namespace Sytaria.Presentation.TableCells
{
    public class SDBTableLabelCellData : SDBTableModelItemCellData
    {
        /// <summary>
        /// Reads true only when the stored flag is set and the cell is not filtered. Setting it
        /// stores the flag but cannot undo filtering, which only the constructor sets.
        /// </summary>
        public override bool visible { get => m_visible && !m_isFiltred; set => base.visible = value; }

        private SDBLabel m_label;
        public SDBLabel label { get { return m_label; } }

        private bool m_isFiltred = false;

        /// <summary>
        /// Nothing in this class fills this list or sets `parentByIndent`; callers build that tree.
        /// </summary>
        private ArrayList m_childrenByIndent = new ArrayList();
        public ArrayList childrenByIndent { get { return m_childrenByIndent; } }

        private SDBTableLabelCellData m_parentByIndent;
        public SDBTableLabelCellData parentByIndent { get { return m_parentByIndent; } set { m_parentByIndent = value; } }

        public SDBTableLabelCellData(SDBTableCellData parent, int stage, SDBLabel label, bool final, bool isFiltred, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi1, SDBModelItem mi2) :
            base(parent, stage, final, expression, cellIndex, mi1, mi2)
        {
            m_label = label;
            m_isFiltred = isFiltred;
        }

        public SDBTableLabelCellData(SDBTableCellData parent, int stage, SDBLabel label, bool final, bool isFiltred, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi) :
            base(parent, stage, final, expression, cellIndex, mi)
        {
            m_label = label;
            m_isFiltred = isFiltred;
        }

        public override int GetIndent()
        {
            if (m_label != null)
            {
                return m_label.indent;
            }
            else
            {
                // -1 marks a missing label, unlike the base default of 0.
                return -1;
            }
        }

        public override bool GetNoSort()
        {
            return m_label.nosort;
        }

        public override SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableLabelCell(parent, this);
        }

        /// <summary>
        /// Recurses through the parents' `ToString`: a parent reading "Age" and label "18-24" give
        /// "Age - 18-24". Without a label the result is empty, even with a parent.
        /// </summary>
        public override string ToString()
        {
            SDBLabel l = m_label;
            if (m_parent != null && l != null)
                return m_parent + " - " + l.label;
            else if (l != null)
                return l.label;
            else
                return "";
        }

        public override SDBFontData GetFontData(int index)
        {
            return m_label.fontData;
        }

        public bool IsSimpleLabelFormat()
        {
            return m_label.IsSimpleLabel();
        }

        public EVariableType GetVariableType()
        {
            // `as` yields null both for a null parent and for a parent that is not block data, so
            // both cases return `NONE`.
            SDBTableBlockData parent = m_parent as SDBTableBlockData;
            if (parent != null)
                return parent.V.V.type;
            else return EVariableType.NONE;
        }

    }
}
