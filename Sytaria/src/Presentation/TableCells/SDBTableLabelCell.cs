/*
 * Draws and exports a cell whose content is an optional `SDBLabel` held by
 * `SDBTableLabelCellData`; `m_data` is cast to that type throughout. Colors and formats come from
 * the table header: the background uses the raw stage, while the text brush and format use `(stage
 * - 1) / 2` together with the final flag. `DrawContent` fills the background, then draws the
 * indented label text, then draws a border. The Excel path names the cell after the header part
 * and this cell, then writes the font and alignment.
 */
using Sytaria.Presentation.TableCells;
using Sytaria.SDBGraphics;
using Sytaria.Study;
using System.Drawing;
using System.Xml;

namespace Sytaria.Presentation.TableCells
{
	public class SDBTableLabelCell : SDBTableCell
	{

		public SDBTableLabelCell(SDBTableCell parent, SDBTableCellData data) : base (parent, data)
		{
        }

        /// <summary>
        /// The `stage` argument is ignored; the cell's own stored stage picks the brush.
        /// </summary>
        public override Brush GetBackground(SDBTableHeader header, int stage)
        {
            return header.GetBackgroundBrush(m_data.stage);
        }

        public override StringFormat GetFormat(SDBTableHeader header, int stage)
        {
            // Integer division pairs stages: 1 and 2 give 0, 3 and 4 give 1, and stage 0 also
            // gives 0 because C# truncates toward zero.
            int s = (m_data.stage - 1) / 2;
            return header.GetFormat(s, m_data.final);
        }


        public override SDBFontData GetFont(SDBTableHeader header)
        {
            if (((SDBTableLabelCellData)m_data).label != null)
            {
                return ((SDBTableLabelCellData)m_data).label.fontData;
            }
            return null;
        }

        public override StringFormat GetFormat(SDBTableHeader header)
        {

            int s = (m_data.stage - 1) / 2;

            return header.GetFormat(s, m_data.final);

        }

        public override SDBColorData GetBackground(SDBTableHeader header)
		{
            return header.GetBackground(m_data.stage);
		}

        public override void DrawContent(Graphics g, SDBTableHeader header, int X, int Y, int W, int H, int indent)
		{

            SDBLabel label = ((SDBTableLabelCellData)m_data).label;

			if (label != null)
			{

                SDBFont F = new SDBFont(label.fontData);

                // Indent is measured in widths of "Z" in the label font. For example, label indent
                // 1 plus caller indent 2, with "Z" measuring 7.6, truncates to 7 and gives 21
                // pixels.
                int firstIndent = (label.indent + indent) * (int)g.MeasureString("Z", F.font).Width;

                g.FillRectangle(header.GetBackgroundBrush(m_data.stage), X, Y, W, H);

                int s = (m_data.stage - 1) / 2;

                F.DrawString(g, label.label, header.GetBrush(s), header.GetFormat(s, m_data.final), X + firstIndent, Y, W - firstIndent, H);

                // The font is created on each call, so it is disposed here once the text is drawn.
                F.Dispose();

			}

            // The border is drawn even when there is no label: internal for final cells, external
            // otherwise.
            if (m_data.final)
                DrawInternalCellBorder(g, header.tableSettings, X, Y, W, H);
            else
                DrawExternalCellBorder(g, header.tableSettings, X, Y, W, H);

        }

        public override string ToString()
        {
            return m_data.ToString();
        }

        public override string GetDisplayText()
        {
            SDBLabel label = ((SDBTableLabelCellData)m_data).label;

            return label == null ? "" : label.label;
        }

        public override void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part)
        {
            string cellName = part.direction == 0 ? "V" : "H";
            // For example, direction 0 with part hash 12 and cell hash 34 gives "VP12C34"; any
            // other direction starts with "H".
            cellName = cellName + "P" + part.GetHashCode().ToString() + "C" + this.GetHashCode().ToString();
            base.DrawToXMLForExcel(writer, column, cellName);
        }

        /// <summary>
        /// Of the parameters, only `writer`, `table`, `direction` and `indent` are read here.
        /// </summary>
        public override void FontToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last, int indent)
        {
            SDBLabel label = ((SDBTableLabelCellData)m_data).label;
            // Like DrawContent, this skips the label font when there is no label.
            if (label != null)
                label.fontData.ToXMLForExcel(writer, true);
            // With no label, only the caller's indent is written.
            int labelIndent = label != null ? label.indent : 0;
            SDBStringFormatData format = new SDBStringFormatData();
            if (direction == 0)
            {
                // Direction 0 casts the vertical header's `VJustify` to `Alignment` and `HJustify`
                // to `LineAlignment`; every other direction uses `Near` for both.
                format.Alignment = (StringAlignment)(table.data.vHeader.VJustify);
                format.LineAlignment = (StringAlignment)(table.data.vHeader.HJustify);
                format.ToXMLForExcel(writer, indent + labelIndent);
            }
            else
            {
                format.Alignment = StringAlignment.Near;
                format.LineAlignment = StringAlignment.Near;
                format.ToXMLForExcel(writer, indent + labelIndent);
            }
        }

    }
}
