/*
 * Draws and edits a label's text in the label's own font, indented by its indent level. Drawing
 * builds the font from the label's fontData, keeps the text on one line with an ellipsis, and
 * shifts it right by indent times MARGIN pixels. Typed text is stored in the label, copy, paste
 * and reset are allowed, and focusing opens the editor at once.
 */
using System.Drawing;
using Sytaria.SDBGraphics;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewTextBoxFormatLabel : SDBListViewTextBox
    {
        /// <summary>
        /// Pixels per indent step; an indent of 2 shifts the text 32 pixels.
        /// </summary>
        protected int MARGIN = 16;

        public SDBListViewTextBoxFormatLabel()
        {
        }

        public override void Draw(Graphics g, Font font, Brush brush, Rectangle itemRect, int line, int column, SDBListViewItemWrapper data)
        {
            SDBLabel la = (SDBLabel)data.data;
            if (la != null)
            {
                Font font0 = new SDBFont(la.fontData).font;
                StringFormat fmt = new StringFormat();
                fmt.FormatFlags = StringFormatFlags.NoWrap;
                fmt.Trimming = StringTrimming.EllipsisCharacter;

                itemRect.X += la.indent * MARGIN;

                // The text is the label's value at this column; a null label draws nothing.
                g.DrawString(data.data[column].ToString(), font0, brush, itemRect, fmt);
            }
        }

        public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
        {
            if (data != null)
            {
                ((SDBLabel)data.data).label = (string)value;
            }
        }

        public override bool AllowCopy()
        {
            return true;
        }

        public override bool AllowPaste()
        {
            return true;
        }

        public override bool AllowReset()
        {
            return true;
        }

        public override void SetFocus(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
        {
            // Focus opens the text box straight away through DoubleClick.
            DoubleClick(colX, colWidth, mx, my, line, column, data);
        }
    }
}
