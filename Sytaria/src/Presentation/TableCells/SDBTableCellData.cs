/*
 * Holds what a table cell needs before it is drawn: its parent in a tree of cell data, its stage,
 * whether it is final, an optional request expression, and the model items it reads. Subclasses
 * override the `_TableCell` factory to choose which `SDBTableCell` type is built. `TableCell`
 * wraps that factory, links the new cell under its parent and narrows its visibility by the
 * parent's. `indent` and `noSort` read through the virtual `GetIndent` and `GetNoSort`, so
 * subclasses change them without touching callers.
 */
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using System.Collections;

namespace Sytaria.Presentation.TableCells
{

    public class SDBTableCellData
    {

        /// <summary>
        /// Parent in the data tree, null for a root. `GetTitle` and the label `ToString` walk this
        /// chain.
        /// </summary>
        protected SDBTableCellData m_parent; 
        public SDBTableCellData parent { get { return m_parent; } }

        protected int m_stage;
        public int stage { get { return m_stage; } set { m_stage = value; } }

        /// <summary>
        /// True exactly when the constructor got an expression, though the setter can change it
        /// later.
        /// </summary>
        protected bool m_dynamic;
        public bool dynamic { get { return m_dynamic; } set { m_dynamic = value; } }

        protected SDBRequestItemExpression m_expression;
        public SDBRequestItemExpression expression { get { return m_expression; } }

        protected int[] m_references;
        public int[] references { get { return m_references; } set { m_references = value; } }

        /// <summary>
        /// The default of true is overwritten by both constructors.
        /// </summary>
        protected bool m_final = true;
        public bool final { get { return m_final; } set { m_final = value; } }

        /// <summary>
        /// Starts empty; nothing in this class adds to it.
        /// </summary>
        protected ArrayList m_children = new ArrayList();
        public ArrayList children { get { return m_children; } }

        protected bool[] m_empty;
        public bool[] empty { get { return m_empty; } set { m_empty = value; } }

        protected int m_cellIndex;
        public int cellIndex { get { return m_cellIndex; } set { m_cellIndex = value; } }

        /// <summary>
        /// Starts equal to `cellIndex`, but only `cellIndex` has a setter, so this keeps the
        /// constructor's value after `cellIndex` changes.
        /// </summary>
        protected int m_refIndex;
        public int refIndex { get { return m_refIndex; } }

        protected SDBModelItem m_mi;
        public SDBModelItem MI { get { return m_mi; } }

        protected SDBModelItem m_lmi;
        public SDBModelItem LMI { get { return m_lmi; } }

        protected SDBModelItem m_mi1;
        public SDBModelItem MI1 { get { return m_mi1; } }

        protected SDBModelItem m_mi2;
        public SDBModelItem MI2 { get { return m_mi2; } }

        protected bool m_visible;
        public virtual bool visible { get { return m_visible; } set { m_visible = value; } }

        protected bool m_pageBreak;
        public bool pageBreak { get { return m_pageBreak; } set { m_pageBreak = value; } }

        public int indent { get { return GetIndent(); } }

        public bool noSort { get { return GetNoSort(); } }

        /// <summary>
        /// Two-item form: `MI` is combined from `mi1` and `mi2` by
        /// `SDBRequestString.RequestStringModelItem`, while `LMI` is `mi2` itself.
        /// </summary>
        public SDBTableCellData(SDBTableCellData parent, int stage, bool final, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi1, SDBModelItem mi2)
        {

            m_parent = parent;

            m_final = final;

            m_dynamic = expression != null;
            m_expression = expression;

            m_stage = stage;

            m_refIndex = m_cellIndex = cellIndex;

            m_mi1 = mi1;
            m_mi2 = mi2;

            m_mi = SDBRequestString.RequestStringModelItem(mi1, mi2);
            m_lmi = mi2;
            // A cell is visible unless it has a model item marked `edition`; with no model item it
            // stays visible.
            m_visible = m_mi == null || !m_mi.edition;
            m_pageBreak = false;

        }

        /// <summary>
        /// One-item form: `MI1`, `MI` and `LMI` all refer to `mi`, and `MI2` is null.
        /// </summary>
        public SDBTableCellData(SDBTableCellData parent, int stage, bool final, SDBRequestItemExpression expression, int cellIndex, SDBModelItem mi)
        {

            m_parent = parent;

            m_final = final;

            m_dynamic = expression != null;
            m_expression = expression;

            m_stage = stage;

            m_refIndex = m_cellIndex = cellIndex;

            m_mi1 = mi;
            m_mi2 = null;

            m_mi = mi;
            m_lmi = mi;
            m_visible = m_mi == null || !m_mi.edition;
            m_pageBreak = false;

        }

        public virtual int GetIndent()
        {
            return 0;
        }

        public virtual bool GetNoSort()
        {
            return false;
        }

        /// <summary>
        /// Factory hook that subclasses override to return their own cell type; the base builds a
        /// plain `SDBTableCell`.
        /// </summary>
        public virtual SDBTableCell _TableCell(SDBTableCell parent)
        {
            return new SDBTableCell(parent, this);
        }

        public SDBTableCell TableCell(SDBTableCell parent)
        {

            SDBTableCell cell = _TableCell(parent);

            if (parent != null && cell != null)
                parent.children.Add(cell);

            // Visibility is ANDed with the parent's. A visible child under a hidden parent becomes
            // hidden, while a root cell keeps its own value.
            cell.visible = cell.visible && (parent == null || parent.visible);

            return cell;

        }

        /// <summary>
        /// The base has no font and returns null; label data returns its label's font.
        /// </summary>
        public virtual SDBFontData GetFontData(int index)
        {
            return null;
        }

        /// <summary>
        /// Needs a parent. When there is a grandparent the result looks like "grandparent /
        /// parent".
        /// </summary>
        public string GetTitle()
        {
            // Only the parent and grandparent are named; deeper ancestors appear only if a
            // parent's own `ToString` includes them.
            string title = parent.ToString();
            if (parent.parent != null)
                title = parent.parent.ToString() + " / " + title;
            return title;
        }

        /// <summary>
        /// Not set by either constructor, so it is false until a caller sets it.
        /// </summary>
        protected bool m_weighted;
        public bool Weighted { get { return m_weighted; } set { m_weighted = value; } }

    }
}
