/*
 * Turns a sequence of table-export calls into nested XML markup (Document, Page, PageHeader,
 * Table, Row, Cell), written as plain text lines through the inherited _writer. When the
 * constructor path is an existing directory, each NewPage opens a new numbered page file with its
 * own XML header, and EndPage closes it. Otherwise NewDocument opens one file, all pages are
 * written inside it, and EndDocument closes it. Border attributes are held as format strings with
 * a {0} placeholder for the side name, which is filled in when a cell is written. Tags are emitted
 * as text, so the XML is well nested only if callers pair each New... call with its End... call.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

using SyneTia.Core;
using Sytaria.SDBGraphics;

namespace SyneTia.Formatters
{
	public class SDBXmlFormatter : SDBTableExportFormatter
	{
		#region (* internal utilities *)
		/// <summary>
		/// Format template with {0} for the side name (left, right, top, bottom). It is the
		/// fallback for NONE, unknown widths and missing table entries, so such a side gets an
		/// explicit zero width rather than no attribute.
		/// </summary>
		private string NoBorderStyle = "border-{0}-width=\"0\"";

		/// <summary>
		/// Keyed by ESDBTableCellBorder, with {0}-templates from RegisterBorderStyles as values.
		/// BordersToStyle reads the left and right sides from this table and the top and bottom
		/// sides from _vBorderStyles.
		/// </summary>
		private Hashtable _hBorderStyles = new Hashtable();
		private Hashtable _vBorderStyles = new Hashtable();

		/// <summary>
		/// Maps each image source path to the name it was copied under, so a repeated source is
		/// copied once and reuses that name.
		/// </summary>
		private Hashtable _images = new Hashtable();

		private string _directory;
		private string _file;
		/// <summary>
		/// True when the constructor path is not an existing directory; it selects whether files
		/// are opened per page or per document.
		/// </summary>
		private bool _oneFile;
		/// <summary>
		/// Counter for page file names; it is incremented before use, so the first page file is
		/// T1.xml.
		/// </summary>
		private int _currentPage;

		#endregion

		public SDBXmlFormatter( string where ) : base( null )
		{
			// Checked only once, here; a path that does not yet exist is treated as a single
			// output file name.
			if (Directory.Exists(where))
			{
				_directory = where;
				_oneFile = false;
			}
			else
			{
				_file = where;
				_oneFile = true;
			}
			_currentPage = 0;
		}

		/// <summary>
		/// Rebuilds both lookup tables from scratch; Clear is needed because Hashtable.Add throws
		/// on a duplicate key if this runs twice. EXTERNAL and INTERNAL entries are encoded by line
		/// width, so a width-0 line stores an empty string and that side gets no border attribute
		/// at all.
		/// </summary>
		public override void RegisterBorderStyles( SDBLineData vExternal, SDBLineData vInternal, SDBLineData hExternal, SDBLineData hInternal)
		{
			_vBorderStyles.Clear();
			_vBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, EncodeLineStyle(vExternal));
			_vBorderStyles.Add(ESDBTableCellBorder.INTERNAL, EncodeLineStyle(vInternal));
			_vBorderStyles.Add(ESDBTableCellBorder.NONE, NoBorderStyle);

			_hBorderStyles.Clear();
			_hBorderStyles.Add(ESDBTableCellBorder.EXTERNAL, EncodeLineStyle(hExternal));
			_hBorderStyles.Add(ESDBTableCellBorder.INTERNAL, EncodeLineStyle(hInternal));
			_hBorderStyles.Add(ESDBTableCellBorder.NONE, NoBorderStyle);
		}

		public override void WriteIndex( SDBDocumentIndex index )
		{
			// The index is written only in per-page mode, next to the T<n>.xml files; in
			// single-file mode nothing is saved.
			if (!_oneFile)
				index.ToXmlDocument().Save(Path.Combine(_directory, "index.toc.xml"));
		}

		private string GetPageFile( int page )
		{
			return "T" + page.ToString() + ".xml";
		}

		public override void NewPage( string studyTitle, string folderTitle, string requestTitle, string weighting, string weightingTitle, string universe, string page, string vPage, string hPage )
		{
			if (!_oneFile)
			{
				string file = "";
				// Pre-increment numbers pages 1, 2, 3 in call order, so the third NewPage writes
				// T3.xml. None of the title arguments are written.
				file = Path.Combine(_directory, GetPageFile(++_currentPage) );
				// Overwrites any existing file of that name; the writer stays open until EndPage.
				_writer = new StreamWriter(file);
				WriteHeader();
			}
			// In single-file mode this relies on NewDocument having already opened _writer.
			_writer.WriteLine("<Page>");
		}

		#region (* helpers *)
		public string EncodeColor( SDBColorData color )
		{
			// Two lowercase hex digits per channel, with alpha dropped; e.g. R=255, G=128, B=0
			// gives #ff8000.
			return string.Format("#{0:x2}{1:x2}{2:x2}",color.color.R, color.color.G, color.color.B); 
		}

		public string EncodeLineStyle( SDBLineData line )
		{
			return EncodeLineStyle(line.width, line.color);
		}

		/// <summary>
		/// Returns a template that still holds {0}. Width 0 yields an empty string, and any other
		/// width outside 1–2 (e.g. 3) falls back to an explicit zero-width border.
		/// </summary>
		public string EncodeLineStyle( int width, SDBColorData color )
		{
			switch (width)
			{
				case 0 :								// no border
					return "";
				case 1 :								// 1 pixel border
					return "border-{0}-width=\"1\" border-{0}-color=\"" + EncodeColor(color) + "\"";
				case 2 :								// 2 pixel border
					return "border-{0}-width=\"2\" border-{0}-color=\"" + EncodeColor(color) + "\"";
			}
			return NoBorderStyle;
		}

		/// <summary>
		/// Maps the border kind directly to a width in the given colour: INTERNAL is drawn 1 wide
		/// and EXTERNAL 2 wide.
		/// </summary>
		public string EncodeLineStyle( ESDBTableCellBorder borderStyle, SDBColorData color )
		{
			switch (borderStyle)
			{
				case ESDBTableCellBorder.NONE :
					return NoBorderStyle;
				case ESDBTableCellBorder.INTERNAL :
					return "border-{0}-width=\"1\" border-{0}-color=\"" + EncodeColor(color) + "\"";
				case ESDBTableCellBorder.EXTERNAL :
					return "border-{0}-width=\"2\" border-{0}-color=\"" + EncodeColor(color) + "\"";
			}
			return NoBorderStyle;
		}

		/// <summary>
		/// Fills the {0} placeholder with the side name; e.g. tag "bottom", width 1 and black give
		/// border-bottom-width="1" border-bottom-color="#000000".
		/// </summary>
		public string EncodeLineStyle( string tag, int width, SDBColorData color )
		{
			return string.Format(EncodeLineStyle(width, color), tag);
		}

		public string EncodeLineStyle( string tag, ESDBTableCellBorder borderStyle, SDBColorData color )
		{
			return string.Format(EncodeLineStyle(borderStyle, color), tag);
		}

		/// <summary>
		/// Builds a space-separated attribute list in which font-weight is always present but
		/// font-style appears only for italic. A null font yields an empty string, which leaves a
		/// blank gap in the tag.
		/// </summary>
		private string FontToStyle( SDBFontData font )
		{
			if (font != null)
			{
				string styles = "";
				styles += "font-family=\"" + font.family + "\" ";
				styles += "font-size=\"" + font.size.ToString() + "\" ";
				if (font.bold)
					styles += "font-weight=\"bold\" ";
				else
					styles += "font-weight=\"normal\" ";
				if (font.italic)
					styles += "font-style=\"italic\" ";
				styles += string.Format("font-color=\"#{0:x2}{1:x2}{2:x2}\"", font.color.R, font.color.G, font.color.B);
				return styles;
			}
			return "";
		}

		/// <summary>
		/// Maps horizontal Near/Center/Far to left/center/right and vertical Near/Center/Far to
		/// top/middle/bottom; any other value falls back to right and bottom.
		/// </summary>
		private string FontToAlignment( SDBFontData font )
		{
			if (font != null)
			{
				string aligns;
				switch (font.stringFormat.Alignment)
				{
					case StringAlignment.Near :
						aligns = "align=\"left\"";
						break;
					case StringAlignment.Center :
						aligns = "align=\"center\"";
						break;
					case StringAlignment.Far :
						aligns = "align=\"right\"";
						break;
					default :
						aligns = "align=\"right\"";
						break;
				}
				switch (font.stringFormat.LineAlignment)
				{
					case StringAlignment.Near :
						return aligns + " valign=\"top\"";
					case StringAlignment.Center :
						return aligns + " valign=\"middle\"";
					case StringAlignment.Far :
						return aligns + " valign=\"bottom\"";
					default :
						return aligns + " valign=\"bottom\"";
				}
			}
			return "";
		}

		/// <summary>
		/// A key missing from the table, e.g. when RegisterBorderStyles was never called, falls
		/// back to zero width for that side.
		/// </summary>
		private  string EncodeBorder( Hashtable borderStyles, ESDBTableCellBorder border, string tag )
		{
			string style = borderStyles[border] as string;
			if (style != null)
				return string.Format(style, tag);
			return string.Format(NoBorderStyle, tag);
		}

		private string BordersToStyle( SDBTableCellStyle style)
		{
			string styles = "";
			if (style != null)
			{
				// With no foreground colour, the registered default styles apply; with one, each
				// side's kind is encoded directly in that colour through the ESDBTableCellBorder
				// overload.
				if (style.Foreground == null)
				{
					styles = string.Format("{0} {1} {2} {3}", 
						EncodeBorder(_hBorderStyles, style.BorderLeft, "left"),
						EncodeBorder(_hBorderStyles, style.BorderRight, "right"),
						EncodeBorder(_vBorderStyles, style.BorderTop, "top"),
						EncodeBorder(_vBorderStyles, style.BorderBottom, "bottom") );
				}
				else
				{
					styles = string.Format("{0} {1} {2} {3}",
						EncodeLineStyle("left", style.BorderLeft, style.Foreground),
						EncodeLineStyle("right", style.BorderRight, style.Foreground),
						EncodeLineStyle("top", style.BorderTop, style.Foreground),
						EncodeLineStyle("bottom", style.BorderBottom, style.Foreground) );
				}
				// The background attribute is appended after the four border attributes.
				if (style.Background != null)
				{
					if (styles != null)
						styles += " background=\"" + EncodeColor(style.Background) + "\""; 
					else
						styles = "background=\"" + EncodeColor(style.Background) + "\"";
				}
			}
			return styles;
		}
		#endregion

		#region (* SDBTableExportFormatter overriden psecific functions *)

		public override void NewPageHeader( int height, SDBColorData color, SDBLineData separator )
		{
			// The separator is encoded by width, so a 0-width separator adds no attribute.
			_writer.WriteLine("<PageHeader background=\"{0}\" height=\"{1}\" {2}>", EncodeColor(color), height, EncodeLineStyle("bottom", separator.width, separator.color));
		}

		public override void NewField( SDBFormatterObject field )
		{
			if (field == null)
				return;
			// Dispatch is by exact runtime type name, so subclasses of these three types, and any
			// other type, write nothing.
			switch (field.GetType().Name)
			{
				case "SDBText" :
					// Escape replaces XML-reserved characters such as < and & with entities.
					_writer.WriteLine(System.Security.SecurityElement.Escape((field as SDBText).Text));
					break;
				case "SDBImage" :
					ProcessImage((field as SDBImage).Source);
					break;
				case "SDBTable" :
					ProcessTable(field as SDBTable);
					break;
			}
		}

		private void ProcessTable( SDBTable table)
		{
			SDBCell[,] cells = table.Cells;
			// The column count comes from the second array dimension and the rows from the first;
			// e.g. a [3,4] array gives 3 rows of 4 cells.
			NewTable(table.Cells.GetLength(1), 0, null, table.CellsPadding, table.CellSpacing, table.Width, table.UWidth, null, "5", 0, 0, 0, 0, false, false);
			for (int i=0; i<cells.GetLength(0); i++)
			{
				NewRow(null);
				for (int j=0; j<cells.GetLength(1); j++)
				{
					SDBCell cell = cells[i,j];
					// A cell with null Text is written as an empty cell that keeps its width and
					// style but drops its font.
					if (cell.Text == null)
						NewEmptyCell(cell.Width, cell.Style);
					else
						NewCell(cell.Text, cell.Width, cell.Style, cell.Font);
				}
				EndRow();
			}
			EndTable();
		}

		private void ProcessImage( string source )
		{
			string imagefilename = "";
			if (_images.Contains(source))
				imagefilename = _images[source] as string;
			else
			{
				// The prefix uses the count before the add, so names run IMG0_, IMG1_ and so on;
				// e.g. a second distinct source logo.png becomes IMG1_logo.png. The copy
				// overwrites any existing target.
				imagefilename = string.Format("IMG{0}_{1}",_images.Count,Path.GetFileName(source)); 
				_images.Add(source, imagefilename);
				File.Copy(source, Path.Combine(_directory, imagefilename), true);
			}
			_writer.WriteLine("<Img src=\"{0}\" border=\"0\"/>", imagefilename);
		}

		public override void EndPageHeader( int spaceAfter )
		{
			_writer.WriteLine("</PageHeader>");
			// The spacing is a separate HSpace element after the header, written only when it is
			// positive.
			if (spaceAfter > 0)
				_writer.WriteLine("<HSpace height=\"{0}\"/>", spaceAfter);
		}

		public override void NewTable( string uWidth )
		{
			NewTable(5, 0, null, "0", "0", "100%", uWidth, null, "5", 0, 0, 0, 0, false, false);
		}

		/// <summary>
		/// Only padding, spacing and the two widths are written; column counts, spans, margins,
		/// indent and centring are not emitted.
		/// </summary>
		public override void NewTable( int nbcols, int nbhcols, IList<int> colspans, string cellpadding, string cellspacing, string width, string uWidth, string hWidth, string indent, int marginLeft, int marginRight, int marginTop, int marginBottom, bool centerH, bool centerV )
		{
			_writer.WriteLine("<Table cellspadding=\"{0}\" cellspacing=\"{1}\" width=\"{2}\" uwidth=\"{3}\">",cellpadding, cellspacing, width, uWidth);
 		}

		/// <summary>
		/// The height argument is not emitted.
		/// </summary>
		public override void NewRow( string height )
		{
			_writer.WriteLine("<Row>");
		}

		public override void SpanCols( int colspan )
		{
			_writer.WriteLine("<Colspan colspan=\"{0}\"/>", colspan);
		}

		public override void SpanCols( int colspan, SDBTableCellStyle style )
		{
			_writer.WriteLine("<Colspan colspan=\"{0}\" {1}/>", colspan, BordersToStyle(style));
		}

		public override void SpanCols( int colspan, string width, SDBTableCellStyle style )
		{
			_writer.WriteLine("<Colspan colspan=\"{0}\" {1} width=\"{2}\"/>", colspan, BordersToStyle(style), width);
		}

		public override void SpanCols( int colspan, string width, string height, SDBTableCellStyle style )
		{
			_writer.WriteLine("<Colspan colspan=\"{0}\" {1} width=\"{2}\" height=\"{3}\"/>", colspan, BordersToStyle(style), width, height);
		}

		/// <summary>
		/// Opens a cell whose contents come from later calls; it must be closed by CloseCell.
		/// </summary>
		public override void OpenCell( string width, SDBTableCellStyle style, SDBFontData font )
		{
			_writer.WriteLine("<Cell width=\"{0}\" {1} {2} {3}>", width, BordersToStyle(style), FontToStyle(font), FontToAlignment(font));
		}

		public override void CloseCell()
		{
			_writer.WriteLine("</Cell>");
		}

		public override void NewCell( string s )
		{
			_writer.WriteLine("<Cell>{0}</Cell>", System.Security.SecurityElement.Escape(s));
		}

		public override void NewCell( string s, int colspan )
		{
			// The placeholders are in reverse order: {1} is the colspan and {0} the escaped text.
			_writer.WriteLine("<Cell colspan=\"{1}\">{0}</Cell>", System.Security.SecurityElement.Escape(s), colspan);
		}

		public override void NewCell( string s, SDBTableCellStyle style, SDBFontData font )
		{
			_writer.WriteLine("<Cell {0} {1} {2}>{3}</Cell>", BordersToStyle(style), FontToStyle(font), FontToAlignment(font), System.Security.SecurityElement.Escape(s));
		}

		public override void NewCell( string s, string width, SDBTableCellStyle style, SDBFontData font )
		{
			_writer.WriteLine("<Cell width=\"{0}\" {1} {2} {3}>{4}</Cell>", width, BordersToStyle(style), FontToStyle(font), FontToAlignment(font), System.Security.SecurityElement.Escape(s));
		}

		public override void NewCell( string s, int colspan, SDBTableCellStyle style, SDBFontData font )
		{
			_writer.WriteLine("<Cell colspan=\"{0}\" {1} {2} {3}>{4}</Cell>", colspan, BordersToStyle(style), FontToStyle(font), FontToAlignment(font), System.Security.SecurityElement.Escape(s));
		}

		public override void NewEmptyCell()
		{
			_writer.WriteLine("<EmptyCell/>");
		}

		public override void NewEmptyCell( SDBTableCellStyle style )
		{
			_writer.WriteLine("<EmptyCell {0}/>", BordersToStyle(style));
		}

		public override void NewEmptyCell( string width, SDBTableCellStyle style )
		{
			_writer.WriteLine("<EmptyCell {0} width=\"{1}\"/>", BordersToStyle(style), width);
		}

		public override void NewEmptyCell( int colspan )
		{
			_writer.WriteLine("<EmptyCell colspan=\"{0}\"/>", colspan);
		}

		public override void NewEmptyCell( int colspan, SDBTableCellStyle style )
		{
			_writer.WriteLine("<EmptyCell colspan=\"{0}\" {1} />", colspan, BordersToStyle(style));
		}

		public override void EndRow()
		{
			_writer.WriteLine("</Row>");
		}

		public override void EndTable()
		{
			_writer.WriteLine("</Table>");
		}

		public override void NewPageFooter( int height, int spaceBefore, SDBColorData color, SDBLineData separator )
		{
			// The spacing comes before the footer element, mirroring EndPageHeader, where it
			// follows; the separator sits on the top side.
			if (spaceBefore > 0)
				_writer.WriteLine("<HSpace height=\"{0}\"/>", spaceBefore);
			_writer.WriteLine("<PageFooter background=\"{0}\" height=\"{1}\" {2}>", EncodeColor(color), height, EncodeLineStyle("top", separator.width, separator.color));
		}

		public override void EndPageFooter()
		{
			_writer.WriteLine("</PageFooter>");
		}

		public override void EndPage()
		{
			_writer.WriteLine("</Page>");
			// In per-page mode each page closes its own file after adding the closing Document
			// tag, and the writer is released.
			if (!_oneFile && _writer != null)
			{
				WriteFooter();
				_writer.Close();
				_writer = null;
			}
		}

		public void WriteHeader()
		{
			_writer.WriteLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
			_writer.WriteLine("<Document>");
		}

		public void WriteFooter()
		{
			_writer.WriteLine("</Document>");
		}

		public override void NewDocument()
		{
			// The null check stops a second NewDocument call from reopening, and so truncating,
			// the file already being written.
			if (_oneFile && _writer == null)
			{
				_writer = new StreamWriter(_file);
				WriteHeader();
			}
		}

		public override void EndDocument()
		{
			// In per-page mode there is nothing to close here, since EndPage has already closed
			// each page file.
			if (_oneFile && _writer != null)
			{
				WriteFooter();
				_writer.Close();
				_writer = null;
			}
		}

		#region SDBTableExportFormatter Members


		public override void NewCell(string s, int colspan, string height, SDBTableCellStyle style, SDBFontData font)
		{
			_writer.WriteLine("<Cell colspan=\"{0}\" {1} {2} {3} height=\"{4}\">{5}</Cell>", 
				colspan, BordersToStyle(style), FontToStyle(font), FontToAlignment(font), height,
				System.Security.SecurityElement.Escape(s));
		}

        public override void NewCell(double value, string format, SDBTableCellStyle style, SDBFontData font)
        {
            // The number is formatted using the current culture; a trailing '%' ("N1%") is kept as
            // a literal suffix, since ToString would read the whole string as a custom format.
            this.NewCell(value.ToString(format.TrimEnd('%')) + (format.EndsWith("%") ? "%" : ""), style, font);
        }

        /// <summary>
        /// Same percent handling as the overload above; e.g. 12.345 with N1% gives 12.3% in a
        /// culture that uses a dot.
        /// </summary>
        public override void NewCell(double value, string format, int colspan, SDBTableCellStyle style, SDBFontData font)
        {
            this.NewCell(value.ToString(format.TrimEnd('%')) + (format.EndsWith("%") ? "%" : ""), colspan, style, font);
        }

		#endregion
		#endregion
	}
}
