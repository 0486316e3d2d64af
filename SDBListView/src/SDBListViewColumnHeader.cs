/*
 * Takes over painting of the list view's native header control and draws each column header
 * itself, adding a filter marker on filtered columns. The constructor asks the list view for its
 * header window and subclasses it. WndProc then routes WM_PAINT to OnPaint, which calls DrawHeader
 * for every column from left to right. Height reports the header's height from the native control,
 * or from the list view when there is no native header window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SDBListView
{
    public class SDBListViewColumnHeader : System.Windows.Forms.NativeWindow
    {
        const int WM_PAINT = 0x000F;

        private SDBListView m_list;

        public int Height
        {
            get
            {
                if (Handle == IntPtr.Zero)
                {
                    // No header window to ask (user32 missing, as under Mono): the list view
                    // paints the header and knows its height.
                    return m_list.Columns.Count > 0 ? m_list.headerHeight : 0;
                }
                if (m_list.Columns.Count > 0)
                {
                    // The rectangle of header item 0 gives the height that all items share.
                    Win32.RECT r = new Win32.RECT();
                    Win32.SendMessage(Handle, Win32.HDM_GETITEMRECT, 0, ref r);
                    return r.bottom - r.top;
                }
                else
                {
                    return 0;
                }
            }
        }

        public SDBListViewColumnHeader(SDBListView list)
        {
            m_list = list;

            InitializeComponent();

            IntPtr headerHwnd = Win32.SendMessage(list.Handle, Win32.LVM_GETHEADER, IntPtr.Zero, IntPtr.Zero);
            // Without a header handle, no window is assigned, and Height falls back to the list
            // view's value.
            if (headerHwnd != IntPtr.Zero)
                this.AssignHandle(headerHwnd);
        }

        private void InitializeComponent()
        {
        }

        public void DrawHeader(Graphics g, int x, int height, ColumnHeader ch )
        {
            Rectangle r = new Rectangle(x, 0, ch.Width, height);
            ControlPaint.DrawButton(g, r, ButtonState.Normal);

            Brush brush = new SolidBrush(SystemColors.ControlText);
            StringFormat format = new StringFormat();
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.EllipsisCharacter;
            // Maps the column's HorizontalAlignment onto the StringAlignment that DrawString uses.
            format.Alignment = ch.TextAlign == HorizontalAlignment.Right ? StringAlignment.Far : ch.TextAlign == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;

            if (m_list.isFiltred(ch.Index))
            {
                // A filtered column gives up a square on its right, as wide as the header is high,
                // for the marker. For example, width 100 and height 20 leave 80 px for text and a
                // 20×20 marker at x+80.
                r.Width -= r.Height;
                g.DrawString(ch.Text, m_list.Font, brush, r, format);

                r.X += r.Width;
                r.Width = r.Height;
                // An active filter draws the marker in the caption color; an inactive one draws it
                // in the text color.
                if (m_list.isFilterActive(ch.Index))
                {
                    Brush b = new SolidBrush(SystemColors.ActiveCaption);
                    SDBListViewEditor.DrawUD(g, null, b, r);
                    b.Dispose();
                }
                else
                    SDBListViewEditor.DrawUD(g, null, brush, r);
            }
            else
            {
                g.DrawString(ch.Text, m_list.Font, brush, r, format);
            }
            brush.Dispose();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            switch (m.Msg)
            {
                case WM_PAINT:
                    OnPaint(m.HWnd);
                    // The message is handled here and base.WndProc is not called for it, so the
                    // native header never paints itself.
                    m.Result = new IntPtr(1);
                    break;

                case 0x004E:
                    base.WndProc(ref m);
                    break;

                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected void OnPaint(IntPtr HWnd)
        {
            Win32.PAINTSTRUCT ps = new Win32.PAINTSTRUCT();
            // BeginPaint and EndPaint bracket the drawing so that the update region is validated
            // and Windows stops resending WM_PAINT.
            Win32.BeginPaint(HWnd, ref ps);

            Graphics g = Graphics.FromHwnd(this.Handle);
            if (m_list.Columns.Count > 0)
            {
                int x = 0;
                Win32.RECT r = new Win32.RECT();
                Win32.SendMessage(Handle, Win32.HDM_GETITEMRECT, 0, ref r);
                int height = r.bottom - r.top;
                foreach (ColumnHeader ch in m_list.Columns)
                {
                    DrawHeader(g, x, height, ch);
                    // Columns are laid out in collection order, starting at 0 and adding each
                    // width in turn.
                    x += ch.Width;
                }
            }
            g.Dispose();

            Win32.EndPaint(HWnd, ref ps);
        }
    }
}
