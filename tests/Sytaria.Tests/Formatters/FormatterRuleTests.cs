/*
 * Drives the formatters either with the shared sample table or by hand, using Read and Value from
 * FormatterOutputTests. A hand-driven run registers four border line styles, then calls
 * NewDocument, NewPage, NewTable, NewRow and the cell calls. It then closes them with the matching
 * End calls in reverse order, and the page comes out as sheet P0 with the table's first row at row
 * 1. Assertions then read back styles, spans, borders and the layout of the filled template.
 */
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Sytaria.SDBGraphics;
using SyneTia.Core;
using SyneTia.Formatters;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;
using static Sytaria.Tests.Formatters.FormatterOutputTests;

namespace Sytaria.Tests.Formatters
{
    // The rules the formatter outputs rest on: cell styles, merged header cells, the column limit
    // of xls, skipped page headers, and the xlt template filled in place.
    public class FormatterRuleTests
    {
        [Fact]
        public void SpreadsheetCellsCarryFontBordersFillAndNumberFormat()
        {
            string path = SampleTable.TempFile(".xlsx");
            SampleTable.Write(new SDBXlsxFormatter(path), SampleTable.Build());
            IWorkbook book = Read(path);
            ISheet page = book.GetSheet("P1");
            // Row 5, column 1 is the Count column header.
            ICellStyle header = page.GetRow(5).GetCell(1).CellStyle;
            IFont font = header.GetFont(book);
            Assert.True(font.IsBold);
            Assert.Equal("Verdana", font.FontName);
            Assert.Equal(12, font.FontHeightInPoints);
            Assert.Equal(BorderStyle.Medium, header.BorderTop);
            Assert.Equal(BorderStyle.Medium, header.BorderLeft);
            Assert.Equal(BorderStyle.Thin, header.BorderBottom);
            // The header cell is expected with no right border of its own.
            Assert.Equal(BorderStyle.None, header.BorderRight);
            Assert.Equal(FillPattern.SolidForeground, header.FillPattern);
            // The fill, font and top border colours come out as RGB bytes: ccddff, 990000 and navy
            // 000080.
            Assert.Equal(new byte[] { 0xcc, 0xdd, 0xff }, ((XSSFColor)header.FillForegroundColorColor).RGB);
            Assert.Equal(new byte[] { 0x99, 0, 0 }, ((XSSFFont)font).GetXSSFColor().RGB);
            Assert.Equal(new byte[] { 0, 0, 128 }, ((XSSFCellStyle)header).TopBorderXSSFColor.RGB);

            ICellStyle body = page.GetRow(6).GetCell(1).CellStyle;
            Assert.False(body.GetFont(book).IsBold);
            Assert.Equal(BorderStyle.Thin, body.BorderLeft);
            Assert.Equal(FillPattern.NoFill, body.FillPattern);
            // Format 0 shows the body count with no decimals.
            Assert.Equal("0", body.GetDataFormatString());
        }

        [Fact]
        public void NumbersAreRoundedToTheirFormatAndPercentagesStoredAsFractions()
        {
            string path = SampleTable.TempFile(".xlsx");
            var f = new SDBXlsxFormatter(path);
            // The four line styles are registered before NewDocument.
            f.RegisterBorderStyles(SampleTable.Line(2), SampleTable.Line(1), SampleTable.Line(2), SampleTable.Line(1));
            f.NewDocument();
            f.NewPage("", "", "", "", "", "", "", "", "");
            f.NewTable("60");
            f.NewRow(null);
            // Worked example: 12.345 with N1% is rounded to 12.3, stored as 0.123 and shown with
            // format 0.0%. Likewise, 3.14159 with N2 is stored as 3.14 with format 0.00. The
            // precision of 10 in the asserts shows that the stored value itself is rounded, not
            // just its display.
            f.NewCell(12.345, "N1%", new SDBTableCellStyle(), new SDBFontData());
            f.NewCell(3.14159, "N2", new SDBTableCellStyle(), new SDBFontData());
            f.EndRow();
            f.EndTable();
            f.EndPage();
            f.EndDocument();
            ISheet page = Read(path).GetSheet("P0");
            Assert.Equal(0.123, (double)Value(page, 1, 0), 10);
            Assert.Equal("0.0%", page.GetRow(1).GetCell(0).CellStyle.GetDataFormatString());
            Assert.Equal(3.14, (double)Value(page, 1, 1), 10);
            Assert.Equal("0.00", page.GetRow(1).GetCell(1).CellStyle.GetDataFormatString());
        }

        [Fact]
        public void PptxHeaderSpanIsAGridSpanCellWithAMergePlaceholderAndStyledBorders()
        {
            string path = SampleTable.TempFile(".pptx");
            SampleTable.Write(new SDBPptxFormatter(SampleTable.PptxTemplate(), path), SampleTable.Build());
            using (PresentationDocument doc = PresentationDocument.Open(path, false))
            {
                A.TableRow[] rows = doc.PresentationPart.SlideParts
                    .SelectMany(s => s.Slide.Descendants<A.TableRow>()).ToArray();
                A.TableCell[] header = rows[0].Elements<A.TableCell>().ToArray();
                Assert.Equal(3, header.Length);
                // Total spans two grid columns through GridSpan, and the covered column is a
                // placeholder cell marked with HorizontalMerge; that is why the header row has
                // three cells.
                Assert.Equal(2, header[1].GridSpan.Value);
                Assert.True(header[2].HorizontalMerge.Value);
                A.TableCellProperties total = header[1].TableCellProperties;
                // Widths are in EMU; 9525 EMU is one pixel at 96 per inch, so this is 2 pixels.
                Assert.Equal(2 * 9525, total.GetFirstChild<A.TopBorderLineProperties>().Width.Value);
                // Its own internal bottom border gives way to the external top border of the
                // cells below, copied up onto it.
                Assert.Equal(2 * 9525, total.GetFirstChild<A.BottomBorderLineProperties>().Width.Value);
                Assert.Equal("ccddff", total.GetFirstChild<A.SolidFill>().RgbColorModelHex.Val.Value);
                A.RunProperties run = header[1].Descendants<A.RunProperties>().First();
                Assert.True(run.Bold.Value);
                // DrawingML gives font size in hundredths of a point, so 1200 is 12 pt.
                Assert.Equal(1200, run.FontSize.Value);
                // "Town" below the corner cell has an external top border: it is copied onto the
                // corner as its bottom border.
                Assert.Equal(2 * 9525, header[0].TableCellProperties.GetFirstChild<A.BottomBorderLineProperties>().Width.Value);
            }
        }

        [Fact]
        public void PptxCellsKeepTheirTextAnchorWhenANeighbourBorderIsCopiedOntoThem()
        {
            string path = SampleTable.TempFile(".pptx");
            SampleTable.Write(new SDBPptxFormatter(SampleTable.PptxTemplate(), path), SampleTable.Build());
            using (PresentationDocument doc = PresentationDocument.Open(path, false))
            {
                A.TableRow[] rows = doc.PresentationPart.SlideParts
                    .SelectMany(s => s.Slide.Descendants<A.TableRow>()).ToArray();
                // "Paris" and "120" take the left border of the cell on their right as their
                // right border; their anchor stays that of the other body cells.
                A.TableCell[] paris = rows[2].Elements<A.TableCell>().ToArray();
                Assert.NotNull(paris[0].TableCellProperties.GetFirstChild<A.RightBorderLineProperties>());
                Assert.NotNull(paris[2].TableCellProperties.Anchor);
                Assert.Equal(paris[2].TableCellProperties.Anchor.Value, paris[0].TableCellProperties.Anchor?.Value);
                // Share, last in the row, has no border copied onto it; Paris and 120 must carry
                // the same Anchor value as Share.
                Assert.Equal(paris[2].TableCellProperties.Anchor.Value, paris[1].TableCellProperties.Anchor?.Value);
            }
        }

        /// <summary>
        /// Worked example: the empty cell takes columns up to 249, so wide starts at column 250 and
        /// spans 10 columns, to 259. Xls stops at column index 255, its 256-column limit, so the
        /// merge is clipped there and next, at column 260, is dropped. Xlsx keeps both.
        /// </summary>
        [Theory]
        [InlineData(".xls", 255)]
        [InlineData(".xlsx", 259)]
        public void XlsClipsSpansAtItsLastColumnAndDropsCellsBeyond(string extension, int lastMergedColumn)
        {
            string path = SampleTable.TempFile(extension);
            // The xlsx formatter fits an SDBXlsFormatter variable, so it derives from that class
            // and shares its calls.
            SDBXlsFormatter f = extension == ".xls" ? new SDBXlsFormatter(path) : new SDBXlsxFormatter(path);
            SDBTableCellStyle style = new SDBTableCellStyle();
            f.RegisterBorderStyles(SampleTable.Line(2), SampleTable.Line(1), SampleTable.Line(2), SampleTable.Line(1));
            f.NewDocument();
            f.NewPage("", "", "", "", "", "", "", "", "");
            f.NewTable("60");
            f.NewRow(null);
            f.NewEmptyCell(250);
            // The 10 here is the span; the merged region checked below starts at this cell.
            f.NewCell("wide", 10, style, new SDBFontData());
            f.NewCell("next");
            f.EndRow();
            f.EndTable();
            f.EndPage();
            f.EndDocument();
            ISheet page = Read(path).GetSheet("P0");
            Assert.Equal(lastMergedColumn, page.GetMergedRegion(0).LastColumn);
            Assert.Equal("wide", Value(page, 1, 250));
            Assert.Equal(extension == ".xls" ? null : "next", Value(page, 1, 260));
        }

        [Fact]
        public void SpreadsheetSkipsWhatIsWrittenInPageHeadersAndFooters()
        {
            string path = SampleTable.TempFile(".xls");
            var f = new SDBXlsFormatter(path);
            f.RegisterBorderStyles(SampleTable.Line(2), SampleTable.Line(1), SampleTable.Line(2), SampleTable.Line(1));
            f.NewDocument();
            f.NewPage("Study", "", "", "", "", "", "", "", "");
            f.NewPageHeader(20, new SDBColorData(), SampleTable.Line(1));
            // A header table with the long NewTable overload, nested inside the page header calls.
            f.NewTable(3, 0, null, "0", "0", "100%", "33%", null, "5", 0, 0, 0, 0, false, false);
            f.NewRow(null);
            f.NewCell("header text");
            f.EndRow();
            f.EndTable();
            f.EndPageHeader(0);
            f.NewTable("60");
            f.NewRow(null);
            f.NewCell("body");
            f.EndRow();
            f.EndTable();
            f.NewPageFooter(20, 0, new SDBColorData(), SampleTable.Line(1));
            f.NewRow(null);
            f.NewCell("footer text");
            f.EndPageFooter();
            f.EndPage();
            f.EndDocument();
            ISheet page = Read(path).GetSheet("P0");
            Assert.Equal("Study", Value(page, 1, 0));
            Assert.Equal("body", Value(page, 2, 0));
            // Only the page text in row 1 and the body in row 2 are written; LastRowNum of 2 shows
            // that neither the header table nor the footer row added rows.
            Assert.Equal(2, page.LastRowNum);
        }

        // The report's template is copied to the output and filled in place: its own sheets and
        // formulas stay, the old DATA sheet is replaced by the tables, MAP says where each lies,
        // and both are hidden.
        [Fact]
        public void XltFillsACopyOfTheTemplateAndMapsWhereTheTableLies()
        {
            // The template is built here: a Report sheet with text and a formula reading DATA!B1,
            // plus a DATA sheet with a stale value at row 40.
            string template = SampleTable.TempFile(".model.xlsx");
            XSSFWorkbook model = new XSSFWorkbook();
            ISheet report = model.CreateSheet("Report");
            report.CreateRow(0).CreateCell(0).SetCellValue("Summary");
            report.GetRow(0).CreateCell(1).SetCellFormula("DATA!B1");
            model.CreateSheet("DATA").CreateRow(40).CreateCell(0).SetCellValue("stale");
            using (FileStream stream = File.Create(template))
                model.Write(stream);
            string path = template.Replace(".model", "");
            // The formatter is given the copy, not the template; the copy is the file it opens and
            // fills.
            File.Copy(template, path, true);

            SampleTable.Write(new SDBXltFormatter(path, "Region", "North", true, true, true), SampleTable.Build());

            IWorkbook book = Read(path);
            // The order is kept: Report and DATA from the template, then MAP after them.
            Assert.Equal(new[] { "Report", "DATA", "MAP" }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetName(i)));
            Assert.Equal("Summary", Value(book.GetSheet("Report"), 0, 0));
            Assert.Equal("DATA!B1", book.GetSheet("Report").GetRow(0).GetCell(1).CellFormula);
            Assert.False(book.IsSheetHidden(0));
            Assert.True(book.IsSheetHidden(1));
            Assert.True(book.IsSheetHidden(2));

            ISheet data = book.GetSheet("DATA");
            // Row 40 is gone, so DATA is rebuilt from scratch rather than appended to.
            Assert.Null(data.GetRow(40));
            // The two strings passed to the formatter come out as the first row of DATA.
            Assert.Equal(new object[] { "Region", "North" }, new[] { Value(data, 0, 0), Value(data, 0, 1) });

            ISheet map = book.GetSheet("MAP");
            Assert.Equal(1.0, Value(map, 0, 0));
            Assert.Equal(new object[] { "Study", "Folder", "Request", "Page" }, Enumerable.Range(0, 4).Select(c => Value(map, 1, c)));
            // The page entry in row 2 gives study, folder, request and page, followed by two
            // dashes.
            Assert.Equal(new object[] { "Household survey", "Towns", "Town by size", "Page 1", "-", "-" }, Enumerable.Range(0, 6).Select(c => Value(map, 2, c)));
            // StartRow, EndRow, StartCol, EndCol, StartDataRow, StartDataCol: one-based.
            int[] coords = Enumerable.Range(6, 6).Select(c => (int)(double)Value(map, 2, c)).ToArray();
            // Worked example: each one-based coordinate minus 1 gives NPOI's zero-based index.
            // StartRow lands on the title and EndRow on Lyon. StartDataRow lands on Paris, and the
            // row above it holds the column headers from Town at StartCol to Share at EndCol.
            // StartDataCol holds the first count, 120.
            Assert.Equal("Household survey", Value(data, coords[0] - 1, 0));
            Assert.Equal("Lyon", Value(data, coords[1] - 1, 0));
            Assert.Equal("Paris", Value(data, coords[4] - 1, 0));
            Assert.Equal("Town", Value(data, coords[4] - 2, coords[2] - 1));
            Assert.Equal("Share", Value(data, coords[4] - 2, coords[3] - 1));
            Assert.Equal(120.0, Value(data, coords[4] - 1, coords[5] - 1));
        }
    }
}
