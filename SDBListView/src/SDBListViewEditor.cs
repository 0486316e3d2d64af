/*
 * Base class for the list view's per-cell editors, with defaults that subclasses can override:
 * text drawing, no action on click or double-click, no value change, and copy, paste, reset,
 * insert, delete and duplicate all allowed. The list view calls SetFocus to record the focused
 * cell and click position; ForwardKey, ProcessKey, Accept and Close then act on that stored cell.
 * Static helpers draw tree connectors, expand markers and the small filled square used for
 * filters.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SDBListView
{
    public class SDBListViewEditor
    {
        /// <summary>
        /// Row, line, column and click position of the cell last given to SetFocus or to a
        /// subclass's Click; the line, column and data properties expose some of them.
        /// </summary>
        protected SDBListViewItemWrapper m_data;
        protected int m_line;
        protected int m_column;
        protected int m_colX;
        protected int m_colWidth;
        protected int m_mx;
        protected int m_my;
        /// <summary>
        /// Subclasses set this in their constructor to right-align or centre the text that Draw
        /// produces.
        /// </summary>
        protected StringAlignment m_alignment = StringAlignment.Near;

        public int line
        {
            get { return m_line; }
        }

        public int column
        {
            get { return m_column; }
        }

        public SDBListViewItemWrapper data
        {
            get { return m_data; }
        }

        public SDBListViewEditor()
        {
        }

        public virtual void ForwardKey(Char key)
        {
        }

        /// <summary>
        /// Returning true tells the caller the key was consumed; the base class handles no keys.
        /// </summary>
        public virtual bool ProcessKey(Keys key)
        {
            return false;
        }

        public virtual void Close()
        {
        }

        public virtual void Accept()
        {
        }

        public virtual void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            m_colX = colX;
            m_colWidth = colWidth;
            m_mx = mx;
            m_my = my;
            m_line = line;
            m_column = column;
            m_data = data;
        }

        public virtual bool isEnabled(int line, int column, SDBListViewItemWrapper data)
        {
            return true;
        }

        public virtual bool isVisible(int line, int column, SDBListViewItemWrapper data)
        {
            return true;
        }

        public virtual void Draw(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            StringFormat sf = new StringFormat();
            sf.FormatFlags = StringFormatFlags.NoWrap;
            sf.Trimming = StringTrimming.EllipsisCharacter;
            sf.Alignment = m_alignment;
            g.DrawString(GetDisplayText(line, column, data), font, brush, itemRect, sf);
        }

        /// <summary>
        /// The base returns None; the subclasses shown return OK, Cancel or a dialog's result.
        /// </summary>
        public virtual DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            return DialogResult.None;
        }

        public virtual int DoubleClick(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            return 0;
        }

        public virtual void SetValue(int line, int column, SDBListViewItemWrapper data, Object value)
        {
        }

        public virtual bool AllowCopy()
        {
            return true;
        }

        public virtual bool isText()
        {
            return true;
        }

        /// <summary>
        /// The check box editor overrides this to return true.
        /// </summary>
        public virtual bool isCheckBox()
        {
            return false;
        }

        public virtual bool AllowPaste()
        {
            return true;
        }

        public virtual bool AllowReset()
        {
            return true;
        }

        public virtual bool AllowInsert()
        {
            return true;
        }

        public virtual bool AllowDelete()
        {
            return true;
        }

        public virtual bool AllowDuplicate()
        {
            return true;
        }

        /// <summary>
        /// Null data and a null cell both give an empty string; otherwise the result is the cell's
        /// ToString.
        /// </summary>
        public virtual String GetDisplayText(int line, int column, SDBListViewItemWrapper data)
        {
            if (data != null)
            {
                Object v = data.GetValue(column);
                if (v != null)
                {
                    return v.ToString();
                }
            }
            return "";
        }

        /// <summary>
        /// Draws an 8×8 box centred in the rectangle with a small plus inside; r is 2, so the box
        /// runs from centre - 4 to centre + 4. For example, a 20×20 rectangle at 0,0 centres at
        /// 10,10, boxes 6 to 14, and draws its strokes from 8 to 12.
        /// </summary>
        public static void DrawPlus(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Width / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            int r = 2;
            Pen p = new Pen(brush);
            g.DrawRectangle(p, bx - 2 * r, by - 2 * r, r * 4, r * 4);
            g.DrawLine(p, bx - r, by, bx + r, by);
            g.DrawLine(p, bx, by - r, bx, by + r);
        }

        /// <summary>
        /// Draws the same box with only the horizontal stroke, making a minus.
        /// </summary>
        public static void DrawMinus(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Width / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            int r = 2;
            Pen p = new Pen(brush);
            g.DrawRectangle(p, bx - 2 * r, by - 2 * r, r * 4, r * 4);
            g.DrawLine(p, bx - r, by, bx + r, by);
        }

        /// <summary>
        /// Draws just the empty box.
        /// </summary>
        public static void DrawNone(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Width / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            int r = 2;
            Pen p = new Pen(brush);
            g.DrawRectangle(p, bx - 2 * r, by - 2 * r, r * 4, r * 4);
        }

        /// <summary>
        /// Tree connector for a middle child: both offsets are half the height. The vertical line
        /// spans the full row, half a row-height in from the left, and a stub of the same length
        /// runs right from mid-height.
        /// </summary>
        public static void DrawT(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Height / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            Pen p = new Pen(brush);
            g.DrawLine(p, bx, itemRect.Y, bx, itemRect.Y + itemRect.Height);
            g.DrawLine(p, bx, by, bx + x, by);
        }

        /// <summary>
        /// Tree connector for a last child: the vertical line stops at mid-height, making an L.
        /// </summary>
        public static void DrawL(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Height / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            Pen p = new Pen(brush);
            g.DrawLine(p, bx, itemRect.Y, bx, itemRect.Y + x);
            g.DrawLine(p, bx, by, bx + x, by);
        }

        /// <summary>
        /// Fills the same 8×8 centred square; the column header uses it as the filter marker.
        /// </summary>
        public static void DrawUD(System.Drawing.Graphics g, System.Drawing.Font font, System.Drawing.Brush brush, System.Drawing.Rectangle itemRect)
        {
            int x = itemRect.Width / 2;
            int y = itemRect.Height / 2;
            int bx = itemRect.X + x;
            int by = itemRect.Y + y;
            int r = 2;
            g.FillRectangle(brush, bx - 2 * r, by - 2 * r, r * 4, r * 4);
        }

        public virtual ContextMenu GetContextMenu()
        {
            // Until a row has been stored in m_data, there is no list view to ask, so null is
            // returned.
            if (m_data != null)
            {
                return m_data.listView.ContextMenu;
            }
            return null;
        }
    }
}
