/*
 * Represents one cell of a statistics table that sits in a parent/child tree and renders itself in
 * four ways: to a GDI+ surface, to semicolon-separated text, to a small XML form, and to
 * spreadsheet XML with ss: attributes. Header-style cells use DrawCell, which records the cell
 * rectangle and calls the virtual DrawContent, together with the Get* hooks that subclasses
 * override. Data cells go through the Mean and Data wrappers, which feed four values into a shared
 * content routine for each output format; the Mean wrappers reorder those values first. Each
 * content routine walks the grid slots of a content configuration and writes field 0 to 4
 * according to each slot's item code, using the decimal counts and visibility flags it is given.
 * MeasureContent produces the same texts as the drawing path and grows caller-owned per-slot size
 * arrays to fit them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Xml;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.TableCells;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Utils;

namespace Sytaria.Presentation.TableCells
{

    /// <summary>
    /// Base cell type. Subclasses replace GetDisplayText, GetFont, GetFormat, GetBackground,
    /// DrawContent and the spreadsheet style hooks. The public static helpers can be used without
    /// an instance.
    /// </summary>
    public class SDBTableCell
    {

        /// <summary>
        /// Null for a root cell. It is set only by the constructor.
        /// </summary>
        protected SDBTableCell m_parent = null;
        protected SDBTableCellData m_data = null;
        /// <summary>
        /// The children property returns this same list, so callers add to and remove from it
        /// directly.
        /// </summary>
        protected System.Collections.ArrayList m_children = new System.Collections.ArrayList();
        /// <summary>
        /// First and last flags are stored only for callers. BordersToXMLForExcel takes its own
        /// first and last arguments instead of reading these flags.
        /// </summary>
        protected bool m_first = false;
        protected bool m_last = false;
        /// <summary>
        /// Rectangle from the latest DrawCell call. It stays zero until the cell is first drawn.
        /// </summary>
        protected int m_X;
        protected int m_Y;
        protected int m_W;
        protected int m_H;
        /// <summary>
        /// Spans default to 1. The spreadsheet export writes span minus 1 as MergeAcross or
        /// MergeDown, so a span of 1 means no merge.
        /// </summary>
        protected int m_rowspan = 1;
        protected int m_colspan = 1;
        /// <summary>
        /// Local visibility flag. The visible property also requires the data's own flag to be
        /// true.
        /// </summary>
        protected bool m_visible = true;

        public virtual int rowspan
        {
            get { return m_rowspan; }
            set { m_rowspan = value; }
        }

        public virtual int colspan
        {
            get { return m_colspan; }
            set { m_colspan = value; }
        }

        public SDBTableCellData data
        {
            get
            {
                return m_data;
            }
        }

        public SDBTableCell parent
        {
            get
            {
                return m_parent;
            }
        }

        public bool visible
        {
            get
            {
                // Both this cell's flag and its data's flag must be true. The setter changes only
                // the local flag, so a cell hidden through its data stays hidden even after
                // visible is set to true.
                return m_visible && m_data.visible;
            }

            set
            {
                m_visible = value;
            }
        }

        public virtual bool first
        {
            get
            {
                return m_first;
            }

            set
            {
                m_first = value;
            }
        }

        public virtual bool last
        {
            get
            {
                return m_last;
            }

            set
            {
                m_last = value;
            }
        }

        public System.Collections.ArrayList children
        {
            get
            {
                return m_children;
            }
        }
        /// <summary>
        /// Left edge of the last painted rectangle, as stored by DrawCell; Y, W and H below work
        /// the same way.
        /// </summary>
        public int X
        {
            get
            {
                return m_X;
            }
        }

        public int Y
        {
            get
            {
                return m_Y;
            }
        }

        public int W
        {
            get
            {
                return m_W;
            }
        }

        public int H
        {
            get
            {
                return m_H;
            }
        }

        public SDBTableCell(SDBTableCell parent, SDBTableCellData data)
        {

            m_parent = parent;
            m_data = data;
        }

        public virtual string GetDisplayText()
        {
            // Fallback text. DrawToSimpleXML and the spreadsheet cell writers use it when a
            // subclass does not supply its own.
            return "N/A";
        }

        /// <summary>
        /// Null means the cell has no font of its own.
        /// </summary>
        public virtual SDBFontData GetFont(SDBTableHeader header)
        {
            return null;
        }

        public virtual System.Drawing.StringFormat GetFormat(SDBTableHeader header)
        {
            // Default layout when a subclass gives no alignment of its own.
            return System.Drawing.StringFormat.GenericDefault;
        }

        /// <summary>
        /// Null means the cell has no background of its own.
        /// </summary>
        public virtual SDBColorData GetBackground(SDBTableHeader header)
        {
            return null;
        }

        /// <summary>
        /// Draws a vertical line of length L going down from (X, Y) with the table's vertical
        /// external pen. A null pen means this border is switched off, and nothing is drawn.
        /// </summary>
        public static void DrawExternalBorderVerticalLine(System.Drawing.Graphics g, SDBTableSettings table, int X, int Y, int L)
        {
            Pen pen = table.vExternalBorderPen;
            if (pen != null)
            {
                g.DrawLine(pen, X, Y, X, Y + L);
            }
        }
        /// <summary>
        /// Horizontal counterpart: draws a line of length L to the right of (X, Y) with the
        /// horizontal external pen, and does nothing when that pen is null.
        /// </summary>
        public static void DrawExternalBorderHorizontalLine(System.Drawing.Graphics g, SDBTableSettings table, int X, int Y, int L)
        {
            Pen pen = table.hExternalBorderPen;
            if (pen != null)
            {
                g.DrawLine(pen, X, Y, X + L, Y);
            }
        }
        /// <summary>
        /// Strokes the four external edges of the rectangle. When a horizontal pen exists, the
        /// vertical lines extend beyond the top and bottom by half the horizontal header border
        /// width, so they reach across the thickness of the horizontal lines at the corners. For
        /// example, width 5 gives an offset of 2 by integer division, so the verticals run from Y-2
        /// to Y+H+2.
        /// </summary>
        public void DrawExternalCellBorder(System.Drawing.Graphics g, SDBTableSettings table, int X, int Y, int W, int H)
        {
            Pen vPen = table.vExternalBorderPen;
            Pen hPen = table.hExternalBorderPen;
            int offset = hPen == null ? 0 : table.data.hHeader.externalBorder.width / 2;
            if (vPen != null)
            {
                g.DrawLine(vPen, X, Y - offset, X, Y + H + offset);
                g.DrawLine(vPen, X + W, Y - offset, X + W, Y + H + offset);
            }
            if (hPen != null)
            {
                g.DrawLine(hPen, X, Y, X + W, Y);
                g.DrawLine(hPen, X, Y + H, X + W, Y + H);
            }
        }

        /// <summary>
        /// Same four edges drawn with the cell-separator pens and no corner extension. Either pen
        /// may be null, which skips that pair of edges.
        /// </summary>
        public void DrawInternalCellBorder(System.Drawing.Graphics g, SDBTableSettings table, int X, int Y, int W, int H)
        {
            Pen vPen = table.vCellsSeparatorPen;
            Pen hPen = table.hCellsSeparatorPen;

            if (vPen != null)
            {
                g.DrawLine(vPen, X, Y, X, Y + H);
                g.DrawLine(vPen, X + W, Y, X + W, Y + H);
            }
            if (hPen != null)
            {
                g.DrawLine(hPen, X, Y, X + W, Y);
                g.DrawLine(hPen, X, Y + H, X + W, Y + H);
            }
        }
        /// <summary>
        /// Stores the rectangle before drawing, so the X, Y, W and H properties report where the
        /// cell was last painted. The indent value is passed on to DrawContent unchanged.
        /// </summary>
        public void DrawCell(System.Drawing.Graphics g, SDBTableHeader header, int X, int Y, int W, int H, int indent)

        {
            m_X = X;
            m_Y = Y;
            m_W = W;
            m_H = H;
            DrawContent(g, header, X, Y, W, H, indent);
        }

        public virtual void DrawContent(System.Drawing.Graphics g
            , SDBTableHeader header, int X, int Y, int W, int H, int indent)
        {
            // Fills one pixel inside each edge (W-2 by H-2 at X+1, Y+1) with the header's first
            // background brush. The external border is then stroked over the untouched edge
            // pixels.
            g.FillRectangle(header.GetBackgroundBrush(0), X + 1, Y + 1, W - 2, H - 2);

            DrawExternalCellBorder(g, header.tableSettings, X, Y, W, H);
        }

        /// <summary>
        /// Overload that takes a raw line width. It creates a WindowText pen of that width on each
        /// call and disposes it after drawing. A width of 0 or less draws nothing.
        /// </summary>
        public static void DrawExternalBorderVerticalLine(System.Drawing.Graphics g, int line, int X, int Y, int L)
        {
            Pen pen = null;
            if (line > 0)
            {
                pen = new System.Drawing.Pen(System.Drawing.SystemBrushes.WindowText, (float)line);
                g.DrawLine(pen, X, Y, X, Y + L);
                pen.Dispose();
            }
        }
        /// <summary>
        /// Horizontal counterpart of the raw-width overload, with the same per-call pen and the
        /// same rule for widths of 0 or less.
        /// </summary>
        public static void DrawExternalBorderHorizontalLine(System.Drawing.Graphics g, int line, int X, int Y, int L)
        {
            Pen pen = null;
            if (line > 0)
            {
                pen = new System.Drawing.Pen(System.Drawing.SystemBrushes.WindowText, (float)line);
                g.DrawLine(pen, X, Y, X + L, Y);
                pen.Dispose();
            }
        }

        /// <summary>
        /// Delegates with mean set to true and noBase set to false, and reorders the values: the
        /// content routine receives (v4, v1, v3, v2) as its (v1, v2, v3, v4). So for a mean cell,
        /// the fourth argument fills field 0, the first fills field 1, the third stays the test
        /// value, and the second fills field 3 and feeds the standard error. Every Mean wrapper
        /// below repeats this reordering, so all of them must be kept in step.
        /// </summary>
        public virtual void DrawMean(System.Drawing.Graphics g, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int X, int Y, int W, int H, int[,] contentX, int[,] contentY, int[,] contentW, int[,] contentH, int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            DrawContent(g, false, true, cfg
                , decimalsC, decimalsH, decimalsV
                , X, Y, W, H, contentX, contentY, contentW, contentH, rowspan, colspan
                , v4, v1
                , v3, v2);
        }
        /// <summary>
        /// Passes the values through unchanged with mean set to false. noBase only has an effect
        /// when field 0 is hidden.
        /// </summary>
        public virtual void DrawData(System.Drawing.Graphics g, bool noBase, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int X, int Y, int W, int H, int[,] contentX, int[,] contentY, int[,] contentW, int[,] contentH, int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            DrawContent(g, noBase, false, cfg
                , decimalsC, decimalsH, decimalsV
                , X, Y, W, H, contentX, contentY, contentW, contentH, rowspan, colspan
                , v1, v2
                , v3, v4);
        }

        /// <summary>
        /// Builds the per-slot offsets and sizes that ContentItemRect reads. Without supplied X
        /// data, slots are equal: col_W = W / columns and line_H = (H - 4) / lines, which leaves
        /// room for the 2-pixel top offset that DrawContent applies. Example: W=120 with 3 columns
        /// and H=64 with 2 lines gives x offsets 0, 40 and 80 with width 40, and y offsets 0 and 30
        /// with height 30. Integer division drops remainders, so slots can end short of the right
        /// edge.
        /// </summary>
        protected void InitContentDimensionToDefault(SDBCellContentCfg cfg
            , int W, int H
            , int[,] contentX, out int[,] cX
            , int[,] contentY, out int[,] cY
            , int[,] contentW, out int[,] cW
            , int[,] contentH, out int[,] cH)
        {
            int col_W = W / cfg.actualColumnsNumber;
            int line_H = (H - 4) / cfg.actualLinesNumber;

            if (contentX == null)
            {
                cX = new int[cfg.actualColumnsNumber, cfg.actualLinesNumber];
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    for (int l = 0; l < cfg.actualLinesNumber; l++)
                        cX[c, l] = c * col_W;
                cW = new int[cfg.actualColumnsNumber, cfg.actualLinesNumber];
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    for (int l = 0; l < cfg.actualLinesNumber; l++)
                        cW[c, l] = col_W;
            }
            else
            {
                // In this branch the arrays are fixed at 3 by 3. It therefore needs at most 3
                // actual columns and lines, and contentX and contentW must hold at least 3 columns
                // and 3 lines.
                cX = new int[3, 3];
                cW = new int[3, 3];
                // Rescales the actual columns. totalW sums the row-0 widths of all 3 columns,
                // totalWOld sums only the actual ones, and each width is multiplied by their ratio
                // and floored. Example: row-0 widths 30, 20 and 10 with 2 actual columns give
                // totalW 60, totalWOld 50 and factor 1.2, so the widths become 36 and 24.
                // Positions then chain from contentX[0, l], so x1 = x0 + 36.
                int totalW = 0;
                for (int c = 0; c < 3; c++)
                    totalW = totalW + contentW[c, 0];
                int totalWOld = 0;
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    totalWOld = totalWOld + contentW[c, 0];
                // When the actual columns have a total width of zero, cX and cW remain
                // zero-filled.
                if (totalWOld > 0)
                {
                    double factor = (double)totalW / (double)totalWOld;
                    for (int c = 0; c < cfg.actualColumnsNumber; c++)
                        for (int l = 0; l < cfg.actualLinesNumber; l++)
                            cW[c, l] = (int)Math.Floor(contentW[c, l] * factor);
                    for (int l = 0; l < 3; l++)
                        cX[0, l] = contentX[0, l];
                    for (int c = 1; c < cfg.actualColumnsNumber; c++)
                        for (int l = 0; l < 3; l++)
                            cX[c, l] = cX[c - 1, l] + cW[c - 1, l];
                }
            }
            // Lines are split equally when no Y data is supplied. Otherwise the supplied arrays
            // are used as they are, as the same references.
            if (contentY == null)
            {
                cY = new int[cfg.actualColumnsNumber, cfg.actualLinesNumber];
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    for (int l = 0; l < cfg.actualLinesNumber; l++)
                        cY[c, l] = l * line_H;
                cH = new int[cfg.actualColumnsNumber, cfg.actualLinesNumber];
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    for (int l = 0; l < cfg.actualLinesNumber; l++)
                        cH[c, l] = line_H;
            }
            else
            {
                cY = contentY;
                cH = contentH;
            }
        }

        /// <summary>
        /// Converts the offsets of slot (c, l) into an absolute rectangle inside the cell. An index
        /// out of range raises an exception, which is caught and logged. itemRect then keeps what
        /// it held before the failing assignment, including values from an earlier slot.
        /// </summary>
        public void ContentItemRect(SDBCellContentCfg cfg, int c, int l, ref Rectangle itemRect
            , int X, int Y, int W, int H, int[,] contentX, int[,] contentY, int[,] contentW, int[,] contentH)
        {
            try
            {
                itemRect.X = X + contentX[c, l];
                itemRect.Y = Y + contentY[c, l];
                itemRect.Width = contentW[c, l];
                itemRect.Height = contentH[c, l];
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// True when the test yields a plain number: CIV or CIH for data cells, CIM for mean cells.
        /// The &amp;&amp; operators bind before ||, so each pair is tested as a unit.
        /// </summary>
        public static bool IsTestNumeric(SDBCellContentCfgData cfgData, bool mean)
        {
            int test = cfgData.test;
            return !mean && test == SDBElementaryTestFactory.CIV || !mean && test == SDBElementaryTestFactory.CIH || mean && test == SDBElementaryTestFactory.CIM;
        }

        /// <summary>
        /// Mirrors the numeric branches of GetTestValueString. For data cells, CIV uses formatV and
        /// CIH uses formatH, both followed by the percent suffix. Every other case returns formatH
        /// alone.
        /// </summary>
        public static string GetTestFormat(SDBCellContentCfgData cfgData, string formatH, string formatV, string formatPercent, bool mean)
        {
            int test = cfgData.test;
            if (!mean && test == SDBElementaryTestFactory.CIV)
                return formatV + formatPercent;
            else if (!mean && test == SDBElementaryTestFactory.CIH)
                return formatH + formatPercent;
            return formatH;
        }

        /// <summary>
        /// Text for the test field. NaN gives an empty string. NONE formats the value with formatH.
        /// Chi-square on data cells indexes chi2Labels at 3 + (int)v3, so -3 selects entry 0; the
        /// cast truncates toward zero. PROP on data cells and MM on mean cells decode the value
        /// into letter codes. The CI tests format the value as a number, and any other combination
        /// gives an empty string.
        /// </summary>
        public static string GetTestValueString(SDBCellContentCfgData cfgData, double v3, string formatH, string formatV, string formatPercent, bool mean, CultureInfo ci)
        {
            if (double.IsNaN(v3))
                return "";
            int test = cfgData.test;
            if (test == SDBElementaryTestFactory.NONE)
                return v3.ToString(formatH, ci);
            else if (test == SDBElementaryTestFactory.CHI2 && !mean)
                return SDBTableTestLabelCellData.chi2Labels[3 + (int)v3];
            else if ((test == SDBElementaryTestFactory.PROP && !mean) || (test == SDBElementaryTestFactory.MM && mean))
            {
                // Each set binary digit of v3 stands for one code. Integer bit k maps to
                // codes[0][k], and the fractional bit worth 2^-(k+1) maps to codes[1][k]. A rank
                // beyond a table's length produces "@". The loop merges both sequences in
                // ascending rank.
                string sigAsString = "";
                int intPart;
                double decimalPart;

                // Example for 5.25: the integer 5 has bits 0 and 2, and the fraction .25 has
                // fractional rank 1. The output is codes[0][0], then codes[1][1], then
                // codes[0][2]. A negative v3 gives a negative intPart, so only the fraction part
                // in [0, 1) is decoded.
                intPart = (int)Math.Floor(v3);
                decimalPart = v3 - intPart;
                // int.MaxValue marks a side as exhausted. The outer loop ends only when both sides
                // are exhausted.
                int intPartRank = intPart > 0 ? 0 : int.MaxValue;
                int remainder = 0;
                bool integerModifying = intPart > 0;
                int decimalPartRank = decimalPart > 0 ? 0 : int.MaxValue;
                bool decimalModifying = decimalPart > 0;
                while ((intPartRank != int.MaxValue || decimalPartRank != int.MaxValue))
                {
                    // Only the side emitted last advances, while the other side keeps its pending
                    // rank. On the first pass, both sides advance when both parts are positive.
                    if (integerModifying)
                    {
                        if (intPart > 0)
                        {
                            remainder = 0;
                            // Shifts right until a 1 bit drops out, counting skipped zero bits in
                            // the rank. The emit step has already added 1 for the bit just used,
                            // so the rank ends at that bit's position. When intPart reaches 0, the
                            // next visit marks this side exhausted.
                            while (intPart > 0)
                            {
                                intPart = Math.DivRem(intPart, 2, out remainder);
                                if (remainder == 1)
                                    break;
                                intPartRank++;
                            }
                        }
                        else
                            intPartRank = int.MaxValue;
                    }
                    if (decimalModifying)
                    {
                        if (decimalPart > 0)
                        {
                            // Doubling moves the next fractional bit into the units place.
                            // Reaching 1 means that bit is set; the whole part is then removed so
                            // the remaining fraction is kept for the next search.
                            while (decimalPart > 0)
                            {
                                decimalPart = 2 * decimalPart;
                                if (decimalPart >= 1)
                                {
                                    decimalPart = decimalPart - Math.Floor(decimalPart);
                                    break;
                                }
                                decimalPartRank++;
                            }
                        }
                        else
                            decimalPartRank = int.MaxValue;
                    }
                    // Strict less-than, so on equal ranks the integer code is emitted first.
                    if (decimalPartRank < intPartRank)
                    {
                        if (decimalPartRank < SDBTableTestLabelCellData.codes[1].Length)
                            sigAsString += SDBTableTestLabelCellData.codes[1][decimalPartRank];
                        else
                            sigAsString += "@";
                        decimalPartRank++;
                        decimalModifying = true;
                        integerModifying = false;
                    }
                    else
                    {
                        if (intPartRank < SDBTableTestLabelCellData.codes[0].Length)
                            sigAsString += SDBTableTestLabelCellData.codes[0][intPartRank];
                        else
                            sigAsString += "@";
                        intPartRank++;
                        decimalModifying = false;
                        integerModifying = true;
                    }
                }
                return sigAsString;
            }
            else if (!mean && test == SDBElementaryTestFactory.CIV)
                return v3.ToString(formatV, ci) + formatPercent;
            else if (!mean && test == SDBElementaryTestFactory.CIH)
                return v3.ToString(formatH, ci) + formatPercent;
            else if (mean && test == SDBElementaryTestFactory.CIM)
                return v3.ToString(formatH, ci);

            return "";
        }

        /// <summary>
        /// Paints a data cell: background, then each grid slot's field as right-aligned text, then
        /// the internal border. Field 0 uses decimalsC; field 1 uses decimalsH plus an optional
        /// percent sign; field 2 is the test text; field 3 uses decimalsV; field 4 is the standard
        /// error computed from v1 and v4. Any text wider than its slot is replaced by "#".
        /// </summary>
        public virtual void DrawContent(System.Drawing.Graphics g, bool noBase, bool mean, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int X, int Y, int W, int H, int[,] contentX, int[,] contentY, int[,] contentW, int[,] contentH, int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            string s = "";
            string f = string.Format("N{0}", decimalsC);
            string fPercent = string.Format("N{0}", decimalsH);
            // The percent sign is added only when the table asks for it and the cell is not a
            // mean. It is also appended to field 3 and passed to the test formatter.
            string percentAsString = cfg.cfgData.table.DisplayPercentSign && !mean ? "%" : "";
            string fStandardError = string.Format("N{0}", decimalsV);
            System.Drawing.StringFormat stringFormat = new System.Drawing.StringFormat();
            // Right alignment lines up numbers of different lengths at each slot's right edge.
            stringFormat.Alignment = StringAlignment.Far;

            int[,] actualX;
            int[,] actualY;
            int[,] actualW;
            int[,] actualH;
            InitContentDimensionToDefault(cfg
                , W, H
                , contentX, out actualX
                , contentY, out actualY
                , contentW, out actualW
                , contentH, out actualH
                );

            Rectangle itemRect = new Rectangle();

            // Content is laid out from Y+2, which matches the H-4 line height computed earlier.
            // The fills and the final border use Y-2 so they cover the original rectangle.
            Y = Y + 2;

            // When field 0 is hidden and noBase is set, a data cell with a positive count shows
            // only that count, in the grid's first-field slot, and skips every other field; the
            // border is still drawn at EXIT. Mean cells and counts that are 0 or NaN fall through
            // to the normal path. A negative first-field column or line leaves only the
            // background.
            if (!cfg.visible[0]) //hide base column
            {
                if ((v1 > 0 && !mean) && noBase)
                {
                    g.FillRectangle(cfg.GetBackColor(), X, Y - 2, W, H);
                    int c = cfg.cfgData.FirstFieldColumn;
                    int l = cfg.cfgData.FirstFieldLine;
                    if (c >= 0 && l >= 0)
                    {
                        ContentItemRect(cfg, c, l, ref itemRect
                            , X, Y, W, H, actualX, actualY, actualW, actualH);

                        int item = cfg.cfgData.grid[c, l];
                        Font font = cfg.GetFont(0);
                        s = v1.ToString(f, SDBConfiguration.ci);
                        if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                        g.DrawString(s, font, cfg.GetBrush(0), itemRect, stringFormat);
                    }
                    goto EXIT;
                }
            }

            // A NaN v1 means the cell has no data, which is handled by the else branch.
            if (!double.IsNaN(v1))
            {
                // Chi-square colouring applies only to data cells whose table has CHI2 as its ND
                // test and whose v3 is a number. (int)v3 selects the colour; otherwise the
                // configured back colour is used.
                if (!mean && cfg.cfgData.table.UseBackColorsForChi2 && !double.IsNaN(v3)
                    && cfg.cfgData.table.ND.test == SDBElementaryTestFactory.CHI2)
                {
                    g.FillRectangle(cfg.GetBackColorFromChi2((int)v3), X, Y - 2, W, H);
                }
                else
                {
                    g.FillRectangle(cfg.GetBackColor(), X, Y - 2, W, H);
                }
                // Lines are the outer loop and columns the inner one. Each slot's item code
                // selects the field, and codes outside 0 to 4 draw nothing.
                for (int l = 0; l < cfg.actualLinesNumber; l++)
                    for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    {
                        int item = cfg.cfgData.grid[c, l];
                        ContentItemRect(cfg, c, l, ref itemRect
                            , X, Y, W, H, actualX, actualY, actualW, actualH);

                        switch (item)
                        {
                            case 0:
                                if (cfg.visible[0]) //hide base column
                                {
                                    Font font = cfg.GetFont(0);
                                    s = v1.ToString(f, SDBConfiguration.ci);
                                    if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                                    g.DrawString(s, font, cfg.GetBrush(0), itemRect, stringFormat);
                                }
                                break;
                            case 1:
                                if (!double.IsNaN(v2) && cfg.visible[1]) //hide %-age column
                                {
                                    Font font = cfg.GetFont(1);
                                    s = v2.ToString(fPercent, SDBConfiguration.ci) + percentAsString;
                                    if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                                    g.DrawString(s, font, cfg.GetBrush(1), itemRect, stringFormat);
                                }
                                break;
                            case 2:
                                // The visibility index for the test field comes from the enum,
                                // while the other fields use literal indices.
                                if (!double.IsNaN(v3) && cfg.visible[(int)SDBCellContentData.EStringField.TEST]) //hide test column
                                {
                                    Font font = cfg.GetFont(2);
                                    s = GetTestValueString(cfg.cfgData, v3, fPercent, fStandardError, percentAsString, mean, SDBConfiguration.ci);
                                    if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                                    g.DrawString(s, font, cfg.GetBrush(2), itemRect, stringFormat);
                                }
                                break;
                            case 3:
                                if (!double.IsNaN(v4) && cfg.visible[3]) //hide standard deviation column
                                {
                                    Font font = cfg.GetFont(3);
                                    s = v4.ToString(fStandardError, SDBConfiguration.ci) + percentAsString;
                                    if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                                    g.DrawString(s, font, cfg.GetBrush(3), itemRect, stringFormat);
                                }
                                break;
                            case 4:
                                // Field 4 requires at least 5 configured fields. The error is
                                // computed from v1 and v4, and a NaN result draws nothing.
                                if (cfg.nbFields >= 5 && cfg.visible[4]) //hide standard error column
                                {
                                    double v = SDBRequest.StandardError(v1, v4);
                                    if (!double.IsNaN(v))
                                    {
                                        Font font = cfg.GetFont(4);
                                        s = v.ToString(fStandardError, SDBConfiguration.ci);
                                        if (g.MeasureString(s, font).Width > itemRect.Width) s = "#";
                                        g.DrawString(s, font, cfg.GetBrush(4), itemRect, stringFormat);
                                    }
                                }
                                break;
                        }
                    }
            }
            else
            {
                // No data: only the background, plus the table's empty-cell character in slot (0,
                // 0) when field 0 is visible.
                g.FillRectangle(cfg.GetBackColor(), X, Y - 2, W, H);
                if (cfg.visible[0])
                { //hide base column
                    Font font = cfg.GetFont(0);
                    int c = 0; int l = 0; ContentItemRect(cfg, c, l, ref itemRect
                        , X, Y, W, H, actualX, actualY, actualW, actualH);
                    if (l == 0 && c == 0)
                    {
                        s = cfg.table.data.characterForEmptyCells.ToString();
                        g.DrawString(s, font, cfg.GetBrush(0), itemRect, stringFormat);
                    }
                }

            }
        // Both the hidden-field-0 shortcut and the normal path end here. Y-2 restores the original
        // top before the internal border is drawn.
        EXIT:
            DrawInternalCellBorder(g, cfg.table, X, Y - 2, W, H);
        }

        /// <summary>
        /// CSV mean wrapper, with the same (v4, v1, v3, v2) reordering as DrawMean.
        /// </summary>
        public virtual string DrawMeanToCSV(int index, SDBCellContentCfgData cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            return DrawContentToCSV(false, true, index, cfg
                , decimalsC, decimalsH, decimalsV
                , rowspan, colspan
                , v4, v1
                , v3, v2);
        }

        /// <summary>
        /// CSV data wrapper that passes the values through unchanged with mean set to false.
        /// </summary>
        public virtual string DrawDataToCSV(bool noBase, int index, SDBCellContentCfgData cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            return DrawContentToCSV(noBase, false, index, cfg
                , decimalsC, decimalsH, decimalsV
                , rowspan, colspan
                , v1, v2
                , v3, v4);
        }

        /// <summary>
        /// Produces the text for grid line index: one semicolon-terminated field for each grid
        /// column, formatted with the CSV culture and written without percent signs. Hidden and NaN
        /// fields still emit their semicolon, so the columns stay aligned across cells.
        /// </summary>
        public virtual string DrawContentToCSV(bool noBase, bool mean, int index, SDBCellContentCfgData cfgData
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            string matrix = "";

            string f = string.Format("N{0}", decimalsC);
            string fPercent = string.Format("N{0}", decimalsH);
            string fStandardError = string.Format("N{0}", decimalsV);
            // Hidden-field-0 shortcut. On the first-field line, the count is preceded by c
            // separators and followed by columns - c separators; for example, 3 columns with c = 1
            // and a count of 12 give ";12;;". Every other line gets the separators only.
            if (!cfgData.visible[0])
            {
                if ((v1 > 0 && !mean) && noBase)
                {
                    int c = cfgData.FirstFieldColumn;
                    int l = cfgData.FirstFieldLine;
                    if (c >= 0 && l >= 0 && l == index)
                    {
                        int item = cfgData.grid[c, l];
                        string n = v1.ToString(f, SDBConfiguration.csvci);
                        matrix = matrix + "".PadLeft(c, ';');
                        matrix = matrix + n;
                        matrix = matrix + "".PadLeft(cfgData.actualColumnsNumber - c, ';');
                    }
                    else
                        matrix = matrix + "".PadLeft(cfgData.actualColumnsNumber, ';');
                    goto EXIT;
                }
            }
            if (!double.IsNaN(v1))
            {
                for (int c = 0; c < cfgData.actualColumnsNumber; c++)
                {
                    int item = cfgData.grid[c, index];
                    switch (item)
                    {
                        case 0: //sample size
                            if (cfgData.visible[0])
                                matrix = matrix + v1.ToString(f, SDBConfiguration.csvci);
                            matrix = matrix + ";";
                            break;
                        case 1:
                            if (!double.IsNaN(v2) && cfgData.visible[1])
                                matrix = matrix + v2.ToString(fPercent, SDBConfiguration.csvci);
                            matrix = matrix + ";";
                            break;
                        case 2:
                            if (!double.IsNaN(v3) && cfgData.visible[(int)SDBCellContentData.EStringField.TEST])
                                matrix = matrix + GetTestValueString(cfgData, v3, fPercent, fStandardError, "", mean, SDBConfiguration.csvci);
                            matrix = matrix + ";";
                            break;
                        case 3:
                            if (!double.IsNaN(v4) && cfgData.visible[3]) //hide standard deviation column
                                matrix = matrix + v4.ToString(fStandardError, SDBConfiguration.csvci);
                            matrix = matrix + ";";
                            break;
                        case 4:
                            if (cfgData.nbFields >= 5 && cfgData.visible[4]) //hide standard error column
                            {
                                double v = SDBRequest.StandardError(v1, v4);
                                if (!double.IsNaN(v))
                                    matrix = matrix + v.ToString(fStandardError, SDBConfiguration.csvci);
                            }
                            matrix = matrix + ";";
                            break;
                        default:
                            matrix = matrix + ";";
                            break;
                    }
                }
            }
            else
            {
                // No data: the empty-cell character goes into slots whose item code is 0, and the
                // other slots stay empty.
                for (int c = 0; c < cfgData.actualColumnsNumber; c++)
                {
                    if (cfgData.grid[c, index] == 0)
                        matrix = matrix + cfgData.table.characterForEmptyCells.ToString() + ";";
                    else
                        matrix = matrix + ";";
                }
            }
        // When the cell spans more columns than it has grid columns, extra separators pad the
        // line. For example, colspan 5 with 3 columns adds ";;".
        EXIT:
            string s = "";
            if (colspan > cfgData.actualColumnsNumber)
                s = s.PadRight(colspan - cfgData.actualColumnsNumber, ';');
            return matrix + s;
        }


        /// <summary>
        /// Writes the display text as an attribute, so the caller must already have an element
        /// start tag open.
        /// </summary>
        public virtual void DrawToSimpleXML(XmlWriter writer)
        {

            writer.WriteAttributeString("text", this.GetDisplayText());
        }

        /// <summary>
        /// Wraps the output in a "mean" element, with the same value reordering as DrawMean.
        /// </summary>
        public void DrawMeanToSimpleXML(XmlWriter writer, SDBCellContentCfgData cfg
            , int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4)
        {
            writer.WriteStartElement("mean");
            DrawContentToSimpleXML(writer, cfg
                , decimalsH, decimalsV
                , v4, v1
                , v3, v2);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Wraps the output in a "data" element and passes the values unchanged.
        /// </summary>
        public void DrawDataToSimpleXML(XmlWriter writer, SDBCellContentCfgData cfg
            , int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4)
        {
            writer.WriteStartElement("data");
            DrawContentToSimpleXML(writer, cfg
                , decimalsH, decimalsV
                , v1, v2
                , v3, v4);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes V1, V2, V4 and SE attributes, but only when v1 is a positive number. V1 is
        /// rounded by Convert.ToInt32, which rounds halves to even, so 2.5 becomes 2. Each
        /// attribute is left out when its field is hidden or NaN, and the test value v3 is never
        /// written.
        /// </summary>
        public void DrawContentToSimpleXML(XmlWriter writer, SDBCellContentCfgData cfg
            , int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4)
        {

            string fPerCent = string.Format("N{0}", decimalsH);
            string fStandardError = string.Format("N{0}", decimalsV);
            if (!double.IsNaN(v1) && v1 > 0)
            {
                if (cfg.visible[0])
                    writer.WriteAttributeString("V1", Convert.ToInt32(v1).ToString());
                if (cfg.visible[1] && !double.IsNaN(v2))
                    writer.WriteAttributeString("V2", v2.ToString(fPerCent, SDBConfiguration.ci));
                if (cfg.visible[3] && !double.IsNaN(v4)) //hide standard deviation column
                    writer.WriteAttributeString("V4", v4.ToString(fStandardError, SDBConfiguration.ci));
                if (cfg.nbFields >= 5 && cfg.visible[4]) //hide standard error column
                {
                    double v = SDBRequest.StandardError(v1, v4);
                    if (!double.IsNaN(v))
                        writer.WriteAttributeString("SE", v.ToString("N2"));
                }
            }
        }

        /// <summary>
        /// Base cells have no style. An empty string makes the spreadsheet writers leave out
        /// ss:StyleID.
        /// </summary>
        public virtual string GetStyleID(SDBTableHeader part)
        {
            return "";
        }

        /// <summary>
        /// Writes one spreadsheet Cell. Spans become MergeAcross and MergeDown of span minus 1.
        /// ss:Index is written only for columns above 1, because spreadsheet columns are 1-based
        /// and a missing index means the column after the previous cell. The data is typed String.
        /// </summary>
        public virtual void DrawToXMLForExcel(XmlWriter writer, int column, string styleID)
        {
            writer.WriteStartElement("Cell");
            if (m_colspan > 1)
                writer.WriteAttributeString("ss:MergeAcross", (m_colspan - 1).ToString());
            if (m_rowspan > 1)
                writer.WriteAttributeString("ss:MergeDown", (m_rowspan - 1).ToString());
            if (styleID.Length > 0)
                writer.WriteAttributeString("ss:StyleID", styleID);
            if (column > 1)
                writer.WriteAttributeString("ss:Index", (column).ToString());
            writer.WriteStartElement("Data");
            writer.WriteAttributeString("ss:Type", "String");
            writer.WriteString(this.GetDisplayText());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Same layout as DrawToXMLForExcel, except the data is typed Number, so the display text
        /// is expected to read as a number.
        /// </summary>
        public virtual void DrawNumberToXMLForExcel(XmlWriter writer, int column, string styleID)
        {
            writer.WriteStartElement("Cell");
            if (m_colspan > 1)
                writer.WriteAttributeString("ss:MergeAcross", (m_colspan - 1).ToString());
            if (m_rowspan > 1)
                writer.WriteAttributeString("ss:MergeDown", (m_rowspan - 1).ToString());
            if (styleID.Length > 0)
                writer.WriteAttributeString("ss:StyleID", styleID);
            if (column > 1)
                writer.WriteAttributeString("ss:Index", (column).ToString());
            writer.WriteStartElement("Data");
            writer.WriteAttributeString("ss:Type", "Number");
            writer.WriteString(this.GetDisplayText());
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Resolves the style through the virtual GetStyleID and then writes the cell.
        /// </summary>
        public virtual void DrawToXMLForExcel(XmlWriter writer, int column, SDBTableHeader part)
        {
            string styleID = GetStyleID(part);
            DrawToXMLForExcel(writer, column, styleID);
        }

        public virtual void DrawMeanToXmlForExcel(XmlWriter writer, int index, int column, int v, int h, SDBCellContentCfgData cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            DrawContentToXmlForExcel(writer, false, true, index, column, v, h, cfg, "MD"
                , decimalsC, decimalsH, decimalsV
                , rowspan, colspan
                , v4, v1
                , v3, v2);
        }

        public virtual void DrawDataToXmlForExcel(XmlWriter writer, bool noBase, int index, int column, int v, int h, SDBCellContentCfgData cfg
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            DrawContentToXmlForExcel(writer, noBase, false, index, column, v, h, cfg, "ND"
                , decimalsC, decimalsH, decimalsV
                , rowspan, colspan
                , v1, v2
                , v3, v4);
        }

        /// <summary>
        /// Always writes Index and StyleID and types the data as String. The content routine uses
        /// it for empty filler cells.
        /// </summary>
        public void DrawCellToXmlForExcel(XmlWriter writer, string styleID, int columnIndex, string text)
        {
            writer.WriteStartElement("Cell");
            writer.WriteAttributeString("ss:Index", columnIndex.ToString());
            writer.WriteAttributeString("ss:StyleID", styleID);
            writer.WriteStartElement("Data");
            writer.WriteAttributeString("ss:Type", "String");
            writer.WriteString(text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// A column of 0 is logged as an error but still written.
        /// </summary>
        public void DrawCellToXmlForExcel(XmlWriter writer, int column, string type, string text, string styleID)
        {
            writer.WriteStartElement("Cell");
            if (column == 0)
                Logger.Error("invalid column index");
            writer.WriteAttributeString("ss:Index", column.ToString());
            writer.WriteAttributeString("ss:StyleID", styleID);
            writer.WriteStartElement("Data");
            writer.WriteAttributeString("ss:Type", type);
            writer.WriteString(text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes exactly what the previous overload writes, including the logged check for column
        /// 0.
        /// </summary>
        public void DrawNumberCellToXmlForExcel(XmlWriter writer, int column, string type, string text, string styleID)
        {
            writer.WriteStartElement("Cell");
            if (column == 0)
                Logger.Error("invalid column index");
            writer.WriteAttributeString("ss:Index", column.ToString());
            writer.WriteAttributeString("ss:StyleID", styleID);
            writer.WriteStartElement("Data");
            writer.WriteAttributeString("ss:Type", type);
            writer.WriteString(text);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// The field's position is taken relative to the cell's origin, as cfg.X and cfg.Y minus
        /// XOrg and YOrg.
        /// </summary>
        string GetContentStyleID(SDBCellContentCfgData cfg, string tag, int field, int rowspan, int colspan, int h, int v)
        {
            int x = cfg.X[field] - cfg.XOrg;
            int y = cfg.Y[field] - cfg.YOrg;

            return GetContentStyleID(cfg, tag, field, x, y, rowspan, colspan, h, v);
        }

        /// <summary>
        /// Encodes the slot's place at the cell's edges. i is 1 at the first column, plus 2 at the
        /// last (colspan - 1), so a single column gives 3; j does the same for rows against
        /// rowspan. For example, tag ND, field 1, x 0 of colspan 3, y 0 of rowspan 1, hEx 0 and vEx
        /// 1 give "ND13101". This text goes into ss:StyleID, so it must match a Style ss:ID.
        /// </summary>
        string GetContentStyleID(SDBCellContentCfgData cfg, string tag, int field, int x, int y, int rowspan, int colspan, int hEx, int vEx)
        {
            int i = 0;

            if (x == 0)
                i = i + 1;
            else
                i = i + 0;
            if (x == colspan - 1)
                i = i + 2;
            else
                i = i + 0;
            int j = 0;

            if (y == 0)
                j = j + 1;
            else
                j = j + 0;
            if (y == rowspan - 1)
                j = j + 2;
            else
                j = j + 0;
            return tag + field.ToString() + j.ToString() + i.ToString() + hEx.ToString() + vEx.ToString();
        }

        /// <summary>
        /// Same edge coding for filler slots, with "DEFAULT" in place of the field number. x and y
        /// arrive absolute and have XOrg and YOrg removed first, so a caller passing c + XOrg gets
        /// c back.
        /// </summary>
        string GetDefaultContentStyleID(SDBCellContentCfgData cfg, string tag, int x, int y, int rowspan, int colspan, int hEx, int vEx)
        {
            x = x - cfg.XOrg;
            y = y - cfg.YOrg;
            int i = 0;

            if (x == 0)
                i = i + 1;
            else
                i = i + 0;
            if (x == colspan - 1)
                i = i + 2;
            else
                i = i + 0;
            int j = 0;

            if (y == 0)
                j = j + 1;
            else
                j = j + 0;
            if (y == rowspan - 1)
                j = j + 2;
            else
                j = j + 0;
            return tag + ("DEFAULT") + j.ToString() + i.ToString() + hEx.ToString() + vEx.ToString();
        }

        /// <summary>
        /// Writes spreadsheet cells for grid line index, starting at column and adding one per
        /// cell. column is passed by value, so the caller does not see it advance. The number of
        /// cells written is the larger of actualColumnsNumber and colspan.
        /// </summary>
        public virtual void DrawContentToXmlForExcel(XmlWriter writer, bool noBase, bool mean, int index, int column, int v, int h, SDBCellContentCfgData cfg, string tag
            , int decimalsC, int decimalsH, int decimalsV
            , int rowspan, int colspan
            , double v1, double v2
            , double v3, double v4)
        {
            string f = string.Format("N{0}", decimalsC);
            // Data cells write percentages as fractions (v2 / 100), so two extra decimals keep the
            // same precision. For example, 12.5 with decimalsH 1 becomes 0.125 formatted with N3.
            string fPercent = string.Format("N{0}", (mean ? decimalsH : 2 + decimalsH));
            string fStandardError = string.Format("N{0}", (mean ? decimalsV : 2 + decimalsV));

            // Hidden-field-0 shortcut. On the first-field line, filler cells surround the count,
            // which is typed String here. Every other line gets fillers only.
            if (!cfg.visible[0])
            {
                if ((v1 > 0 && !mean) && noBase)
                {
                    int c = cfg.FirstFieldColumn;
                    int l = cfg.FirstFieldLine;
                    if (index == l)
                    {
                        for (int j = 0; j < c; j++)
                            DrawCellToXmlForExcel(writer, GetDefaultContentStyleID(cfg, tag, j, index, rowspan, colspan, h, v), column++, "");

                        string st = GetDefaultContentStyleID(cfg, tag, c, l, rowspan, colspan, h, v);
                        DrawCellToXmlForExcel(writer, column++, "String", v1.ToString(f, SDBConfiguration.ci),
                            st);

                        for (int j = c + 1; j < cfg.actualColumnsNumber; j++)
                            DrawCellToXmlForExcel(writer, GetDefaultContentStyleID(cfg, tag, j, index, rowspan, colspan, h, v), column++, "");

                        goto EXIT;
                    }
                    else
                    {
                        for (int j = 0; j < cfg.actualColumnsNumber; j++)
                            DrawCellToXmlForExcel(writer, GetDefaultContentStyleID(cfg, tag, j, index, rowspan, colspan, h, v), column++, "");

                        goto EXIT;
                    }
                }
            }
            if (!double.IsNaN(v1))
            {
                // Each slot emits exactly one cell, so the column sequence stays intact, and NaN
                // values become empty cells that carry the field's style. Unlike the drawing and
                // CSV paths, this loop does not consult visibility flags.
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                {
                    int item = cfg.grid[c, index];
                    string st;
                    switch (item)
                    {
                        case 0:
                            st = GetContentStyleID(cfg, tag, 0, rowspan, colspan, h, v);
                            DrawCellToXmlForExcel(writer, column++, "Number", v1.ToString(f, SDBConfiguration.ci),
                                st);
                            break;
                        case 1:
                            if (!double.IsNaN(v2))
                            {
                                st = GetContentStyleID(cfg, tag, 1, rowspan, colspan, h, v);
                                DrawCellToXmlForExcel(writer, column++, "Number", (mean ? v2 : v2 / 100d).ToString(fPercent, SDBConfiguration.ci),
                                    st);
                            }
                            else
                            {
                                st = GetContentStyleID(cfg, tag, 1, rowspan, colspan, h, v);
                                DrawCellToXmlForExcel(writer, st, column++, "");
                            }
                            break;
                        case 2:
                            if (!double.IsNaN(v3))
                            {
                                st = GetContentStyleID(cfg, tag, 2, rowspan, colspan, h, v);
                                string s = GetTestValueString(cfg, v3, fPercent, fStandardError, "", mean, SDBConfiguration.ci);
                                DrawCellToXmlForExcel(writer, column++, "String", s,
                                    st);
                            }
                            else
                            {
                                st = GetContentStyleID(cfg, tag, 2, rowspan, colspan, h, v);
                                DrawCellToXmlForExcel(writer, st, column++, "");
                            }
                            break;
                        case 3:
                            if (!double.IsNaN(v4))
                            {
                                st = GetContentStyleID(cfg, tag, 3, rowspan, colspan, h, v);
                                // Data cells also write field 3 divided by 100, using the widened
                                // format.
                                DrawCellToXmlForExcel(writer, column++, "Number", (mean ? v4 : v4 / 100d).ToString(fStandardError, SDBConfiguration.ci),
                                    st);
                            }
                            else
                            {
                                st = GetContentStyleID(cfg, tag, 3, rowspan, colspan, h, v);
                                DrawCellToXmlForExcel(writer, st, column++, "");
                            }
                            break;
                        case 4:
                            {
                                // The standard error is computed from v1 and v4 and written with
                                // two decimals. A NaN result leaves an empty styled cell.
                                double s = SDBRequest.StandardError(v1, v4);
                                if (!double.IsNaN(s))
                                {
                                    st = GetContentStyleID(cfg, tag, 4, rowspan, colspan, h, v);
                                    DrawCellToXmlForExcel(writer, column++, "Number", s.ToString("N2"),
                                        st);
                                }
                                else
                                {
                                    st = GetContentStyleID(cfg, tag, 4, rowspan, colspan, h, v);
                                    DrawCellToXmlForExcel(writer, st, column++, "");
                                }
                            }
                            break;
                        // Item codes outside 0 to 4 produce an empty filler with the default
                        // style.
                        default:
                            DrawCellToXmlForExcel(writer,
                                GetDefaultContentStyleID(cfg, tag, c + cfg.XOrg, index + cfg.YOrg, rowspan, colspan, h, v), column++, "");
                            break;
                    }
                }
            }
            else
            {
                // No data: the empty-cell character goes into item-0 slots, and fillers go
                // elsewhere.
                for (int c = 0; c < cfg.actualColumnsNumber; c++)
                {
                    if (cfg.grid[c, index] == 0)
                    {
                        string st = GetContentStyleID(cfg, tag, 0, rowspan, colspan, h, v);
                        DrawCellToXmlForExcel(writer, column++, "String", cfg.table.characterForEmptyCells.ToString(),
                            st);
                    }
                    else
                    {
                        DrawCellToXmlForExcel(writer,
                            GetDefaultContentStyleID(cfg, tag, c + cfg.XOrg, index + cfg.YOrg, rowspan, colspan, h, v), column++, "");
                    }
                }
            }
        // Pads with filler cells up to colspan when the cell is wider than its grid.
        EXIT:
            for (int c = cfg.actualColumnsNumber; c < colspan; c++)
                DrawCellToXmlForExcel(writer,
                    GetDefaultContentStyleID(cfg, tag, c, index, rowspan, colspan, h, v), column++, "");
        }

        /// <summary>
        /// Writes a Style element whose ID combines tag, part and this object's hash code, which
        /// tells apart cells that share a tag and part. Borders, font and background are written
        /// inside it in that order. The base FontToXMLForExcel writes nothing.
        /// </summary>
        public virtual void StyleToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last, int indent)
        {
            string ID = (tag + "P" + part.ToString() + "C" + GetHashCode().ToString());
            writer.WriteStartElement("Style");
            writer.WriteAttributeString("ss:ID", ID);
            writer.WriteAttributeString("ss:Name", ID);

            BordersToXMLForExcel(writer, table, tag, direction, part, first, last);
            FontToXMLForExcel(writer, table, tag, direction, part, first, last, indent);
            BackgroundToXMLForExcel(writer, table, tag, direction, part, first, last);
            writer.WriteEndElement();
        }

        public virtual void BackgroundToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last)
        {
            string backColor = "";
            // The stage is clamped to 3 before indexing the colours; for example, stage 5 uses
            // index 3. Direction 0 takes the vertical header's colours, and any other direction
            // takes the horizontal header's.
            int stageLevel = m_data.stage > 3 ? 3 : m_data.stage;
            if (direction == 0)
            {
                backColor = table.data.vHeader.backColor[stageLevel].ToString();
            }
            else
            {
                backColor = table.data.hHeader.backColor[stageLevel].ToString();
            }

            writer.WriteStartElement("Interior");
            writer.WriteAttributeString("ss:Pattern", "Solid");
            writer.WriteAttributeString("ss:Color", backColor);
            writer.WriteEndElement();
        }

        public virtual void FontToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last, int indent)
        {
        }

        /// <summary>
        /// Chooses the line for each edge. With direction 0, the left edge uses the vertical
        /// separator when the cell is final and not first, the right edge when final and not last,
        /// and the external border otherwise; top and bottom always use the horizontal external
        /// border. Other directions give left and right the vertical external border. Top and
        /// bottom use separators only for direction 1, so direction 2 gets external borders all
        /// around.
        /// </summary>
        public virtual void BordersToXMLForExcel(XmlWriter writer, SDBTableSettings table, string tag, int direction, int part, bool first, bool last)
        {
            string leftLineWeidth = "";
            string leftLineColor = "";
            string topLineWeidth = "";
            string topLineColor = "";
            string rightLineWeidth = "";
            string rightLineColor = "";
            string bottomLineWeidth = "";
            string bottomLineColor = "";
            SDBLineData line;
            if (direction == 0)
            {
                //left border
                line = first == false && m_data.final == true ? table.data.vHeader.cellsSeparator : table.data.vHeader.externalBorder;
                leftLineWeidth = line.width.ToString();
                leftLineColor = line.color.ToString();
                //right border
                line = last == false && m_data.final == true ? table.data.vHeader.cellsSeparator : table.data.vHeader.externalBorder;
                rightLineWeidth = line.width.ToString();
                rightLineColor = line.color.ToString();
                //top border
                line = table.data.hHeader.externalBorder;
                topLineWeidth = line.width.ToString();
                topLineColor = line.color.ToString();
                //bottom border
                line = table.data.hHeader.externalBorder;
                bottomLineWeidth = line.width.ToString();
                bottomLineColor = line.color.ToString();
            }
            else
            {
                //left border
                line = table.data.vHeader.externalBorder;
                leftLineWeidth = line.width.ToString();
                leftLineColor = line.color.ToString();
                //right border
                line = table.data.vHeader.externalBorder;
                rightLineWeidth = line.width.ToString();
                rightLineColor = line.color.ToString();
                //top border
                line = direction == 1 && first == false && m_data.final == true ? table.data.hHeader.cellsSeparator : table.data.hHeader.externalBorder;
                topLineWeidth = line.width.ToString();
                topLineColor = line.color.ToString();
                //bottom border
                line = direction == 1 && last == false && m_data.final == true ? table.data.hHeader.cellsSeparator : table.data.hHeader.externalBorder;
                bottomLineWeidth = line.width.ToString();
                bottomLineColor = line.color.ToString();
            }
            // All four borders are written as Continuous, with the chosen width and colour
            // converted by ToString.
            writer.WriteStartElement("Borders");
            writer.WriteStartElement("Border");
            writer.WriteAttributeString("ss:Position", "Left");
            writer.WriteAttributeString("ss:LineStyle", "Continuous");
            writer.WriteAttributeString("ss:Weight", leftLineWeidth);
            writer.WriteAttributeString("ss:Color", leftLineColor);
            writer.WriteEndElement();
            writer.WriteStartElement("Border");
            writer.WriteAttributeString("ss:Position", "Right");
            writer.WriteAttributeString("ss:LineStyle", "Continuous");
            writer.WriteAttributeString("ss:Weight", rightLineWeidth);
            writer.WriteAttributeString("ss:Color", rightLineColor);
            writer.WriteEndElement();
            writer.WriteStartElement("Border");
            writer.WriteAttributeString("ss:Position", "Top");
            writer.WriteAttributeString("ss:LineStyle", "Continuous");
            writer.WriteAttributeString("ss:Weight", topLineWeidth);
            writer.WriteAttributeString("ss:Color", topLineColor);
            writer.WriteEndElement();
            writer.WriteStartElement("Border");
            writer.WriteAttributeString("ss:Position", "Bottom");
            writer.WriteAttributeString("ss:LineStyle", "Continuous");
            writer.WriteAttributeString("ss:Weight", bottomLineWeidth);
            writer.WriteAttributeString("ss:Color", bottomLineColor);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Measuring wrapper for means, with the same (v4, v1, v3, v2) reordering as DrawMean.
        /// </summary>
        public void MeasureMeanContent(Graphics g, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4
            , int[,] height, int[,] width)
        {

            MeasureContent(g, false, true, cfg
                , decimalsC, decimalsH, decimalsV
                , v4, v1
                , v3, v2
                , height, width);
        }

        /// <summary>
        /// Measuring wrapper for data cells, with the values unchanged.
        /// </summary>
        public void MeasureDataContent(Graphics g, bool noBase, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4
            , int[,] height, int[,] width)
        {

            MeasureContent(g, noBase, false, cfg
                , decimalsC, decimalsH, decimalsV
                , v1, v2
                , v3, v4
                , height, width);
        }

        /// <summary>
        /// Raises height[c, l] and width[c, l] to the text size plus 2 pixels and never lowers
        /// them. The caller owns the arrays, which must cover columns by lines, so repeated calls
        /// keep the largest size per slot. Nothing is measured unless v1 is a positive number.
        /// </summary>
        public void MeasureContent(Graphics g, bool noBase, bool mean, SDBCellContentCfg cfg
            , int decimalsC, int decimalsH, int decimalsV
            , double v1, double v2
            , double v3, double v4
            , int[,] height, int[,] width)
        {
            string s = "";
            if (!double.IsNaN(v1) && v1 > 0)
            {
                if (!cfg.visible[0])
                {
                    // Hidden-field-0 shortcut: only the count in the first-field slot is measured,
                    // matching what DrawContent paints.
                    if ((v1 > 0 && !mean) && noBase)
                    {
                        string f = string.Format("N{0}", decimalsC);
                        int c = cfg.cfgData.FirstFieldColumn;
                        int l = cfg.cfgData.FirstFieldLine;

                        if (c >= 0 && l >= 0)
                        {
                            int item = cfg.cfgData.grid[c, l];
                            Font font = cfg.GetFont(0);
                            s = v1.ToString(f, SDBConfiguration.ci);
                            if (font != null)
                            {
                                SizeF size = g.MeasureString(s, font);
                                if ((int)size.Height + 2 > height[c, l])
                                    height[c, l] = (int)size.Height + 2;
                                if ((int)size.Width + 2 > width[c, l])
                                    width[c, l] = (int)size.Width + 2;
                            }
                        }
                        goto EXIT;
                    }
                }
                string f1 = string.Format("N{0}", decimalsC);
                string fPercent = string.Format("N{0}", decimalsH);
                string percentAsString = cfg.cfgData.table.DisplayPercentSign && !mean ? "%" : "";
                string fStandardError = string.Format("N{0}", decimalsV);

                for (int l = 0; l < cfg.actualLinesNumber; l++)
                    for (int c = 0; c < cfg.actualColumnsNumber; c++)
                    {
                        int item = cfg.cfgData.grid[c, l];
                        // Negative item codes are skipped before the visibility array is indexed,
                        // and hidden fields are not measured.
                        if (item >= 0 && cfg.cfgData.visible[item])
                        {
                            string symbol = "";
                            Font font;
                            switch (item)
                            {
                                case 0:
                                    font = cfg.GetFont(0);
                                    s = v1.ToString(f1, SDBConfiguration.ci);
                                    break;
                                case 1:
                                    if (!double.IsNaN(v2))
                                    {
                                        font = cfg.GetFont(1);
                                        s = v2.ToString(fPercent, SDBConfiguration.ci) + percentAsString;
                                    }
                                    else
                                        font = null;
                                    break;
                                case 2:
                                    if (!double.IsNaN(v3))
                                    {
                                        font = cfg.GetFont(2);
                                        s = GetTestValueString(cfg.cfgData, v3, fPercent, fStandardError, percentAsString, mean, SDBConfiguration.ci);
                                    }
                                    else
                                        font = null;
                                    break;
                                case 3:
                                    if (!double.IsNaN(v4))
                                    {
                                        font = cfg.GetFont(3);
                                        s = v4.ToString(fStandardError, SDBConfiguration.ci) + percentAsString;
                                    }
                                    else
                                        font = null;
                                    break;
                                case 4:
                                    {
                                        // The standard-error text is measured from v1 and v4, the
                                        // same inputs the drawing path uses.
                                        double v5 = SDBRequest.StandardError(v1, v4);
                                        font = cfg.GetFont(4);
                                        s = v5.ToString(fStandardError, SDBConfiguration.ci);
                                    }
                                    break;
                                default:
                                    s = "";
                                    font = null;
                                    break;
                            }
                            // A null font marks a NaN or unknown field, which leaves the stored
                            // sizes unchanged.
                            if (font != null)
                            {
                                SizeF size = g.MeasureString(s, font);
                                if ((int)size.Height + 2 > height[c, l])
                                    height[c, l] = (int)size.Height + 2;
                                if ((int)size.Width + 2 > width[c, l])
                                    width[c, l] = (int)size.Width + 2;
                            }
                        }
                    }
            }
        // Jump target for the shortcut. The empty block gives the label a statement to mark.
        EXIT: { }
        }

        /// <summary>
        /// Per-index overloads default to null, meaning the cell provides no brush or format of its
        /// own.
        /// </summary>
        public virtual Brush GetBackground(SDBTableHeader header, int index)
        {
            return null;
        }

        public virtual StringFormat GetFormat(SDBTableHeader header, int index)
        {
            return null;
        }
    }
}
