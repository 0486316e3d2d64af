//
// SDB to HTML formatter
//

using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Xsl;
using SyneTia.Core;
using Sytaria.SDBGraphics;
using Sytaria.Utils;

namespace SyneTia.Formatters {
    /// <summary>
    /// Writes a report as HTML through call-driven output to _writer. It runs in one of two modes.
    /// In per-page mode, each NewPage opens a file that EndPage closes. In single-file mode,
    /// NewDocument opens one file that EndDocument closes. Table, row and cell calls write HTML
    /// fragments between those points, so they need an open writer.
    /// </summary>
    public class SDBHTMLFormatter : SDBTableExportFormatter {
        private string _directory;
        private string _file;
        /// <summary>
        /// Page counter, pre-incremented in NewPage, so the first page file is T1.html, the second
        /// T2.html, and so on.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// True when the constructor got a path that is not an existing directory. It decides which
        /// of NewDocument/EndDocument or NewPage/EndPage opens and closes files, and whether
        /// WriteIndex does anything.
        /// </summary>
        private bool _oneFile;
        private string _tocTemplate;
        private string _indexFile;

        public string TOCTemplate { get { return _tocTemplate; } set { _tocTemplate = value; } }
        public string IndexFile { get { return _indexFile; } set { _indexFile = value; } }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="where">directory for output files, or full file name</param>
        /// <param name="templateDirectory">directory containing XSLT templates</param>
        public SDBHTMLFormatter(string where, string templateDirectory) : base(null) {
            // An existing directory selects per-page mode. Any other path, including a directory
            // that does not exist yet, is taken as the single output file, and its parent becomes
            // the directory for copied images.
            if (Directory.Exists(where)) {
                _directory = where;
                _oneFile = false;
            } else {
                _directory = Path.GetDirectoryName(where);
                _file = where;
                _oneFile = true;
            }

            // Both template paths are only defaults; the TOCTemplate and IndexFile properties may
            // replace them before WriteIndex runs.
            _tocTemplate = Path.Combine(templateDirectory, "index.toc.xsl");
            _indexFile = Path.Combine(templateDirectory, "index.html");
            _currentPage = 0;
        }

        /// <summary>
        /// Like every border style built here, this is a format template. {0} must be filled with a
        /// side name such as "left", giving "border-left-style:none".
        /// </summary>
        string NoBorderStyle = "border-{0}-style:none";
        /// <summary>
        /// Keyed by ESDBTableCellBorder, holding border templates for horizontal (top/bottom) and
        /// vertical (left/right) edges. RegisterBorderStyles fills them; until then every lookup
        /// falls back to no border.
        /// </summary>
        Hashtable _hBorderStyles = new Hashtable();
        Hashtable _vBorderStyles = new Hashtable();
        /// <summary>
        /// Maps an image source path to the file name it was copied under, so each source is copied
        /// once per formatter.
        /// </summary>
        Hashtable _images = new Hashtable();

        public string EncodeColor(SDBColorData color) {
            // Hex-encodes only RGB and drops alpha. For example, R=255, G=0, B=16 gives "#ff0010".
            return String.Format("#{0:x2}{1:x2}{2:x2}", color.color.R, color.color.G, color.color.B);
        }

        public string EncodeLineStyle(SDBLineData line) {
            return EncodeLineStyle(line.width, line.color);
        }

        /// <summary>
        /// Maps a pixel width to a border template: 1 gives 1pt solid, 2 gives 2pt solid, and 0 or
        /// anything else gives no border. The {0} placeholders stay unfilled for the caller.
        /// </summary>
        public string EncodeLineStyle(int width, SDBColorData color) {
            switch (width) {
                case 0:
                    return NoBorderStyle;
                case 1:
                    return "border-{0}-style:solid;border-{0}-width:1pt;border-{0}-color:" + EncodeColor(color);
                case 2:
                    return "border-{0}-style:solid;border-{0}-width:2pt;border-{0}-color:" + EncodeColor(color);
                default:
                    return NoBorderStyle;
            }
        }

        /// <summary>
        /// Same mapping as the width overload, keyed by border kind: INTERNAL gives 1pt, EXTERNAL
        /// gives 2pt, and NONE or any other value gives no border.
        /// </summary>
        public string EncodeLineStyle(ESDBTableCellBorder borderStyle, SDBColorData color) {
            switch (borderStyle) {
                case ESDBTableCellBorder.NONE:
                    return NoBorderStyle;
                case ESDBTableCellBorder.INTERNAL:
                    return "border-{0}-style:solid;border-{0}-width:1pt;border-{0}-color:" + EncodeColor(color);
                case ESDBTableCellBorder.EXTERNAL:
                    return "border-{0}-style:solid;border-{0}-width:2pt;border-{0}-color:" + EncodeColor(color);
                default:
                    return NoBorderStyle;
            }
        }

        /// <summary>
        /// Fills the template with the side tag. For example, tag "bottom", width 1 and red give
        /// "border-bottom-style:solid;border-bottom-width:1pt;border-bottom-color:#ff0000".
        /// </summary>
        public string EncodeLineStyle(string tag, int width, SDBColorData color) {
            string style = EncodeLineStyle(width, color);
            return String.Format(style, tag);
        }

        public string EncodeLineStyle(string tag, ESDBTableCellBorder borderStyle, SDBColorData color) {
            string style = EncodeLineStyle(borderStyle, color);
            return String.Format(style, tag);
        }

        /// <summary>
        /// Clear comes first because Hashtable.Add throws on a duplicate key, so a second
        /// registration would fail without it. The stored values are unfilled templates;
        /// EncodeBorder adds the side later.
        /// </summary>
        public override void RegisterBorderStyles(SDBLineData vExternal, SDBLineData vInternal, SDBLineData hExternal, SDBLineData hInternal) {
            _vBorderStyles.Clear();
            _vBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, EncodeLineStyle(vExternal));
            _vBorderStyles.Add(ESDBTableCellBorder.INTERNAL, EncodeLineStyle(vInternal));
            _vBorderStyles.Add(ESDBTableCellBorder.NONE, NoBorderStyle);
            _hBorderStyles.Clear();
            _hBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, EncodeLineStyle(hExternal));
            _hBorderStyles.Add(ESDBTableCellBorder.INTERNAL, EncodeLineStyle(hInternal));
            _hBorderStyles.Add(ESDBTableCellBorder.NONE, NoBorderStyle);
        }

        /// <summary>
        /// Does nothing in single-file mode. Otherwise it saves the index as index.toc.xml and runs
        /// the TOC XSLT over that file to make index.toc.html. The steps must run in this order,
        /// since the transform reads the saved file.
        /// </summary>
        public override void WriteIndex(SDBDocumentIndex index) {
            XmlDocument xmlIndex = index.ToXmlDocument();

            if (!_oneFile) {
                string xmlFile = Path.Combine(_directory, "index.toc.xml");
                xmlIndex.Save(xmlFile);

                XslCompiledTransform xslt = new XslCompiledTransform();
                xslt.Load(_tocTemplate);
                string output = Path.Combine(_directory, "index.toc.html");
                xslt.Transform(xmlFile, output);

                // Overwrites any existing index.html in the output directory with the configured
                // index page.
                File.Copy(_indexFile, Path.Combine(_directory, "index.html"), true);

                output = Path.Combine(_directory, "index.css");
                using (TextWriter css = new StreamWriter(output)) {
                    // Each index style becomes one heading rule, numbered by its position. The
                    // third style, for example, gives "H3{FONT-FAMILY:...}".
                    int level = 1;
                    foreach (SDBTextWithStyle style in index.Styles) {
                        css.WriteLine("H{0}{1}{2}{3}",
                            level++,
                            "{",
                            FontToStyle(style.fontData),
                            "}");
                    }
                }
            }
        }

        private string GetPageFile(int page) {
            // Page 3 gives "T3.html"; the name is relative to _directory.
            return "T" + page.ToString() + ".html";
        }

        /// <summary>
        /// The body margins are set to zero so that the page header and footer divs reach the
        /// window edges.
        /// </summary>
        private void WriteHeader() {
            _writer.WriteLine("<html xmlns=\"http://www.w3.org/TR/REC-html40\">");
            _writer.WriteLine("<META http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\"/>");
            _writer.WriteLine("<head>");
            _writer.WriteLine("</head>");
            _writer.WriteLine("<body leftmargin=0 rightmargin=0 topmargin=0 bottommargin=0>");
        }

        private void WriteFooter() {
            _writer.WriteLine("</body>");
            _writer.WriteLine("</html>");
        }

        /// <summary>
        /// Only per-page mode opens a file here, and it does not close a previous writer, so
        /// EndPage must run before the next NewPage. The title and page arguments are not written.
        /// </summary>
        public override void NewPage(string studyTitle, string folderTitle, string requestTitle, string weighting, string weightingTitle, string universe, string page, string vPage, string hPage) {
            if (!_oneFile) {
                string file = "";
                file = Path.Combine(_directory, GetPageFile(++_currentPage));
                _writer = new StreamWriter(file);
                WriteHeader();
            }
        }

        /// <summary>
        /// Of all the layout arguments, only cellpadding, cellspacing and width reach the HTML. The
        /// wrapping relative div is closed together with the table in EndTable.
        /// </summary>
        public override void NewTable(int nbcols, int nbhcols, IList<int> colspans, string cellpadding, string cellspacing, string width, string uWidth, string hWidth, string indent, int marginLeft, int marginRight, int marginTop, int marginBottom, bool centerH, bool centerV) {
            _writer.WriteLine("<div style=\"position:relative\"><table border=\"0\" cellpadding=\"{0}\" cellspacing=\"{1}\" width=\"{2}\">",
                cellpadding,
                cellspacing,
                width);
        }

        public override void NewTable(string uWidth) {
            _writer.WriteLine("<div style=\"position:relative\"><table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\">");
        }

        /// <summary>
        /// The height argument is ignored.
        /// </summary>
        public override void NewRow(string height) {
            _writer.WriteLine("<tr>");
        }

        public override void NewCell(string s) {
            _writer.WriteLine("<td>{0}</td>", s);
        }

        /// <summary>
        /// A null font gives an empty string, so the cell style then holds only border rules. A
        /// non-italic font writes no FONT-STYLE, while a non-bold font writes "FONT-WEIGHT:normal"
        /// explicitly.
        /// </summary>
        private string FontToStyle(SDBFontData font) {
            if (font == null)
                return "";
            else {
                string style = "";
                style += "FONT-FAMILY:" + font.family + ";";
                style += "FONT-SIZE:" + font.size + "pt;";
                if (font.bold) style += "FONT-WEIGHT:bold;";
                else style += "FONT-WEIGHT:normal;";
                if (font.italic) style += "FONT-STYLE:italic;";
                style += String.Format("COLOR:#{0:x2}{1:x2}{2:x2}", font.color.R, font.color.G, font.color.B);
                return style;
            }
        }

        /// <summary>
        /// Turns the horizontal and vertical StringFormat alignment into td attributes.
        /// Near/Center/Far become left/center/right and top/middle/bottom. Any other value falls
        /// back to right and bottom.
        /// </summary>
        private string FontToAlignment(SDBFontData font) {
            string alignment;
            if (font == null)
                return "";
            else {
                switch (font.stringFormat.Alignment) {
                    case StringAlignment.Near:
                        alignment = "align=\"left\"";
                        break;
                    case StringAlignment.Center:
                        alignment = "align=\"center\"";
                        break;
                    case StringAlignment.Far:
                        alignment = "align=\"right\"";
                        break;
                    default:
                        alignment = "align=\"right\"";
                        break;
                }
                switch (font.stringFormat.LineAlignment) {
                    case StringAlignment.Near:
                        return alignment + " valign=\"top\"";
                    case StringAlignment.Center:
                        return alignment + " valign=\"middle\"";
                    case StringAlignment.Far:
                        return alignment + " valign=\"bottom\"";
                    default:
                        return alignment + " valign=\"bottom\"";
                }

            }
        }

        /// <summary>
        /// The lookup returns null for a key that was never registered, such as before
        /// RegisterBorderStyles. That case yields "border-&lt;side&gt;-style:none".
        /// </summary>
        private string EncodeBorder(Hashtable borderStyles, ESDBTableCellBorder border, string tag) {
            string style = borderStyles[border] as string;
            if (style != null)
                return String.Format(style, tag);
            return String.Format(NoBorderStyle, tag);
        }

        /// <summary>
        /// With no Foreground color, the cell uses the registered vertical and horizontal styles,
        /// so external and internal edges follow the table's line settings. With a Foreground
        /// color, widths come from the border kind (1pt or 2pt) in that color. A null style gives
        /// an empty string.
        /// </summary>
        private string BordersToStyle(SDBTableCellStyle style) {
            string borderStyle = "";
            if (style != null) {

                if (style.Foreground == null)
                    borderStyle = string.Format("{0};{1};{2};{3}",
                            EncodeBorder(_vBorderStyles, style.BorderLeft, "left"),
                            EncodeBorder(_vBorderStyles, style.BorderRight, "right"),
                            EncodeBorder(_hBorderStyles, style.BorderTop, "top"),
                            EncodeBorder(_hBorderStyles, style.BorderBottom, "bottom"));
                else
                    borderStyle = string.Format("{0};{1};{2};{3}",
                            EncodeLineStyle("left", style.BorderLeft, style.Foreground),
                            EncodeLineStyle("right", style.BorderRight, style.Foreground),
                            EncodeLineStyle("top", style.BorderTop, style.Foreground),
                            EncodeLineStyle("bottom", style.BorderBottom, style.Foreground));

                // The background rule is appended after the four border rules, separated by a
                // semicolon.
                if (style.Background != null) {
                    if (borderStyle != null)
                        borderStyle += ";BACKGROUND:" + EncodeColor(style.Background);
                    else
                        borderStyle = "BACKGROUND:" + EncodeColor(style.Background);
                }
            }
            return borderStyle;
        }

        /// <summary>
        /// A null or whitespace-only string becomes &amp;nbsp;, so the td still renders with its
        /// height and borders instead of collapsing.
        /// </summary>
        private string Normalize(string s) {
            if (s == null || s.Trim().Length == 0)
                return "&nbsp;";
            else
                return s;
        }

        /// <summary>
        /// The string is written into the HTML as it is, without escaping, so markup in it is kept
        /// as markup.
        /// </summary>
        public override void NewCell(string s, SDBTableCellStyle style, SDBFontData font) {
            s = Normalize(s);
            _writer.WriteLine("<td style=\"{0};{1}\" {2}>{3}</td>",
                BordersToStyle(style),
                FontToStyle(font),
                FontToAlignment(font),
                s);
        }

        public override void NewCell(string s, int colspan, SDBTableCellStyle style, SDBFontData font) {
            s = Normalize(s);
            _writer.WriteLine("<td colspan=\"{0}\"style=\"{1};{2}\" {3}>{4}</td>",
                colspan,
                BordersToStyle(style),
                FontToStyle(font),
                FontToAlignment(font),
                s);
        }

        /// <summary>
        /// A colspan of 1 or less leaves out the attribute, so a plain td is written.
        /// </summary>
        public override void NewCell(string s, int colspan) {
            s = Normalize(s);
            if (colspan > 1)
                _writer.WriteLine("<td colspan={1}>{0}</td>", s, colspan);
            else
                _writer.WriteLine("<td>{0}</td>", s);
        }

        public override void NewEmptyCell() {
            _writer.WriteLine("<td>&nbsp;</td>");
        }

        public override void NewEmptyCell(SDBTableCellStyle style) {
            _writer.WriteLine("<td style=\"{0}\">&nbsp;</td>", BordersToStyle(style));
        }

        public override void NewEmptyCell(int colspan, SDBTableCellStyle style) {
            _writer.WriteLine("<td colspan=\"{0}\"style=\"{1}\">&nbsp;</td>", colspan, BordersToStyle(style));
        }

        public override void NewEmptyCell(int colspan) {
            _writer.WriteLine("<td colspan={0}>&nbsp;</td>", colspan);
        }

        /// <summary>
        /// Writes a plain spanning cell with no style attribute.
        /// </summary>
        public override void SpanCols(int colspan) {
            //empty cells should not have borders
            _writer.WriteLine("<td colspan={0}>&nbsp;</td>", colspan);
        }

        public override void SpanCols(int colspan, SDBTableCellStyle style) {
            _writer.WriteLine("<td colspan={0} style=\"{1}\">&nbsp;</td>", colspan, BordersToStyle(style));
        }

        public override void EndRow() {
            _writer.WriteLine("</tr>");
        }

        public override void EndTable() {
            _writer.WriteLine("</table></div>");
        }

        /// <summary>
        /// Only per-page mode closes here. Setting _writer to null lets a repeated EndPage do
        /// nothing.
        /// </summary>
        public override void EndPage() {
            if (!_oneFile && _writer != null) {
                WriteFooter();
                _writer.Close();
                _writer = null;
            }
        }

        /// <summary>
        /// The bottom edge of the header div carries the separator line, built from its width and
        /// color, not from the registered table borders.
        /// </summary>
        public override void NewPageHeader(int height, SDBColorData color, SDBLineData separator) {
            _writer.WriteLine("<div style=\"background-color:{0};position:relative;top:0;left:0;width:100%;height:{1};{2}\">", EncodeColor(color), height, EncodeLineStyle("bottom", separator.width, separator.color));
        }

        public override void EndPageHeader(int spaceAfter) {
            _writer.WriteLine("</div>");
            // A zero or negative spaceAfter writes no spacer div.
            if (spaceAfter > 0)
                _writer.WriteLine("<div style=\"position:relative;left:0;width:100%;height:{0}\"></div>", spaceAfter);
        }

        /// <summary>
        /// Mirrors NewPageHeader: an optional spacer comes first, then a div whose top edge carries
        /// the separator line. EndPageFooter closes that div.
        /// </summary>
        public override void NewPageFooter(int height, int spaceBefore, SDBColorData color, SDBLineData separator) {
            if (spaceBefore > 0)
                _writer.WriteLine("<div style=\"position:relative;left:0;width:100%;bottom:{0};height:{1}\"></div>", height, spaceBefore);
            _writer.WriteLine("<div style=\"background-color:{0};position:relative;bottom:0;left:0;width:100%;height:{1};{2}\">", EncodeColor(color), height, EncodeLineStyle("top", separator.width, separator.color));
        }

        public override void EndPageFooter() {
            _writer.WriteLine("</div>");
        }

        /// <summary>
        /// Dispatch is by exact runtime type name, so only objects whose class is named exactly
        /// SDBText, SDBImage or SDBTable are handled. Any other type writes nothing, and so does a
        /// null field.
        /// </summary>
        public override void NewField(SDBFormatterObject field) {
            if (field == null)
                return;
            switch (field.GetType().Name) {
                case ("SDBText"):
                    // The text is written as it is, without escaping or a wrapping element.
                    _writer.WriteLine((field as SDBText).Text);
                    break;
                case ("SDBImage"):
                    ProcessImage((field as SDBImage).Source);
                    break;
                case ("SDBTable"):
                    ProcessTable(field as SDBTable);
                    break;

            }
        }

        /// <summary>
        /// A copied file is named from a counter plus its file name. So "a/logo.png" then
        /// "b/logo.png" become "IMG0_logo.png" and "IMG1_logo.png" and do not overwrite each other.
        /// A source seen before reuses its first name.
        /// </summary>
        private void ProcessImage(string source) {
            string name = "";
            if (_images.Contains(source))
                name = _images[source] as string;
            else {
                name = string.Format("IMG{0}_{1}", _images.Count, Path.GetFileName(source));
                _images.Add(source, name);
                try {
                    // An exception from the copy is caught and dropped, and the img tag below is
                    // still written with the name.
                    File.Copy(source, Path.Combine(this._directory, name), true);
                } catch {
                }
            }
            _writer.WriteLine("<img src=\"{0}\" border=0>", name);
        }

        /// <summary>
        /// Rows come from the first array dimension and columns from the second. Each cell's Width
        /// is passed as its colspan.
        /// </summary>
        private void ProcessTable(SDBTable table) {
            SDBCell[,] cells = table.Cells;
            NewTable(table.Cells.GetLength(1), 0, null, table.CellsPadding, table.CellSpacing, table.Width, table.UWidth, null, "5", 0, 0, 0, 0, false, false);
            for (int i = 0; i < cells.GetLength(0); i++) {
                NewRow(null);
                for (int j = 0; j < cells.GetLength(1); j++) {
                    SDBCell cell = cells[i, j];
                    // A null text gives an empty cell, but an empty string goes through NewCell
                    // and Normalize. Both end up as &nbsp;.
                    if (cell.Text == null)
                        NewEmptyCell(cell.Width, cell.Style);
                    else
                        NewCell(cell.Text, cell.Width, cell.Style, cell.Font);
                }
                EndRow();
            }
            EndTable();
        }

        #region caching
        /// <summary>
        /// Maps a caller's number format, such as "F2%", to the composite format string
        /// ParseNumberFormat built from it.
        /// </summary>
        Hashtable _cachedFormats = new Hashtable();

        #endregion

        /// <summary>
        /// Leaves the td open so that CloseCell can close it after nested content.
        /// </summary>
        public override void OpenCell(string width, SDBTableCellStyle style, SDBFontData font) {
            _writer.WriteLine("<td width=\"{0}\" style=\"{1};{2}\" {3}>",
                width,
                BordersToStyle(style),
                FontToStyle(font),
                FontToAlignment(font));
        }

        public override void CloseCell() {
            _writer.WriteLine("</td>");
        }

        public override void NewEmptyCell(string width, SDBTableCellStyle style) {
            _writer.WriteLine("<td width=\"{0}\" style=\"{1}\">&nbsp;</td>", width, BordersToStyle(style));
        }

        public override void NewCell(string s, string width, SDBTableCellStyle style, SDBFontData font) {
            s = Normalize(s);
            _writer.WriteLine("<td width=\"{0}\"style=\"{1};{2}\" {3}>{4}</td>",
                width,
                BordersToStyle(style),
                FontToStyle(font),
                FontToAlignment(font),
                s);
        }

        /// <summary>
        /// Only single-file mode opens the writer here, and only if none is open. A repeated call
        /// does not reopen or truncate the file.
        /// </summary>
        public override void NewDocument() {
            if (_oneFile && (_writer == null)) {
                _writer = new StreamWriter(_file);
                WriteHeader();
            }
        }

        /// <summary>
        /// Closes the single file with the footer; per-page mode closes its files in EndPage
        /// instead.
        /// </summary>
        public override void EndDocument() {
            if (_oneFile && _writer != null) {
                WriteFooter();
                _writer.Close();
                _writer = null;
            }
        }

        /// <summary>
        /// The width and height arguments are ignored, and the cell is written like
        /// SpanCols(colspan, style).
        /// </summary>
        public override void SpanCols(int colspan, string width, SDBTableCellStyle style) {
            SpanCols(colspan, style);
        }

        public override void SpanCols(int colspan, string width, string height, SDBTableCellStyle style) {
            SpanCols(colspan, style);
        }

        /// <summary>
        /// The first character is skipped, and a trailing '%' is taken off, so the rest must parse
        /// as an integer count of decimals. For example, "F2%" gives decimals "2" and the format
        /// "{0:0.00}%". The '%' stands outside the braces, so it is a literal suffix and the value
        /// is not multiplied by 100: 12.5 gives "12.50%".
        /// </summary>
        private string ParseNumberFormat(string netNumberFormat) {
            int numberFormatLength = netNumberFormat.Length;
            bool pct = (netNumberFormat[numberFormatLength - 1] == '%');
            string decimals = netNumberFormat.Substring(1, numberFormatLength - (pct ? 2 : 1));
            string format = "{0:0." + "".PadLeft(Convert.ToInt32(decimals), '0') + "}" + (pct ? "%" : "");
            _cachedFormats[netNumberFormat] = format;
            return format;
        }

        /// <summary>
        /// The parsed format is stored under the caller's format key, so each distinct format
        /// string is parsed once.
        /// </summary>
        private string FormatNumber(double value, string format) {
            string s;
            if (_cachedFormats.ContainsKey(format))
                s = _cachedFormats[format] as String;
            else {
                s = ParseNumberFormat(format);
                _cachedFormats[format] = s;
            }
            return String.Format(s, value);
        }

        /// <summary>
        /// The height argument is ignored.
        /// </summary>
        public override void NewCell(string s, int colspan, string height, SDBTableCellStyle style, SDBFontData font) {
            NewCell(s, colspan, style, font);
        }

        /// <summary>
        /// The number is formatted to text first and then goes through the same path as a text
        /// cell, including Normalize.
        /// </summary>
        public override void NewCell(double value, string format, SDBTableCellStyle style, SDBFontData font) {
            NewCell(FormatNumber(value, format), style, font);
        }

        public override void NewCell(double value, string format, int colspan, SDBTableCellStyle style, SDBFontData font) {
            NewCell(FormatNumber(value, format), colspan, style, font);
        }

    }
}
