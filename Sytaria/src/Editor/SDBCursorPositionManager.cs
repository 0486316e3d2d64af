using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;

namespace Sytaria.Editor
{
    public class SDBCursorPositionManager
    {
        [DllImport("user32")]
        public static extern int GetCaretPos(ref Point lpPoint);

        /// <summary>
        /// Returns 1 when the system caret is not where the character at index is drawn, otherwise
        /// 0. Line and Column step back by that amount.
        /// </summary>
        private static int GetCorrection(RichTextBox rt, int index)
        {
            Point p1 = Point.Empty;
            // Without user32 (Mono) the system caret cannot be asked for: no correction.
            try { GetCaretPos(ref p1); }
            catch (System.DllNotFoundException) { return 0; }
            catch (System.EntryPointNotFoundException) { return 0; }
            Point p2 = rt.GetPositionFromCharIndex(index);
            if (p1 != p2) return 1;
            return 0;
        }
        public static int Line(RichTextBox rt, int index)
        {
            int c = GetCorrection(rt, index);
            int l = rt.GetLineFromCharIndex(index) - c;
            // Lines are numbered from 1.
            return l + 1;
        }
        public static int Column(RichTextBox rt, int index)
        {
            int c = GetCorrection(rt, index);
            Point p = rt.GetPositionFromCharIndex(index - c);
            /* Je ne sais pas comment faire, c'est mieux que -1 dans certaines circonstances, c'est
             * pire neanmoins, je pense, dans d'autres...
             */
            if (p.X == 1) return 1;
            // The character at x = 0 on the same line is the line start. Column is 1-based: index
            // 57 with line start 50 gives column 8.
            p.X = 0;
            int i = rt.GetCharIndexFromPosition(p);
            return index - i + 1;
        }
    }
}
