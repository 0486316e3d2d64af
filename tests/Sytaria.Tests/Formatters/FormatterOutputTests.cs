/*
 * Writes the same sample table through the xls, pptx, xml and html formatters, then reads each
 * file with that format's own reader. Read and Value are also used by FormatterRuleTests through a
 * static import. On spreadsheet pages the page texts come first, from row 1, and the table follows
 * from row 4. Numbers are compared as doubles and percentages as fractions.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using DocumentFormat.OpenXml.Packaging;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SyneTia.Formatters;
using Xunit;
using A = DocumentFormat.OpenXml.Drawing;

namespace Sytaria.Tests.Formatters
{
    // Each formatter writes the sample table to its file; the file, read back with its own
    // format's reader, holds the table's labels and values.
    public class FormatterOutputTests
    {
        /// <summary>
        /// Picks NPOI's HSSF reader for .xls and XSSF for anything else, judged by the extension
        /// alone; the stream is closed once the workbook has been loaded.
        /// </summary>
        internal static IWorkbook Read(string path)
        {
            using (FileStream stream = File.OpenRead(path))
                return path.EndsWith(".xls") ? (IWorkbook)new HSSFWorkbook(stream) : new XSSFWorkbook(stream);
        }

        /// <summary>
        /// Returns null for a missing row, a missing cell or a blank cell. A numeric cell gives a
        /// boxed double and any other cell its string value. The ?. is needed because GetRow
        /// returns null for a row never written.
        /// </summary>
        internal static object Value(ISheet sheet, int row, int col)
        {
            ICell cell = sheet.GetRow(row)?.GetCell(col);
            if (cell == null || cell.CellType == CellType.Blank) return null;
            return cell.CellType == CellType.Numeric ? (object)cell.NumericCellValue : cell.StringCellValue;
        }

        /// <summary>
        /// Expected layout: title, Adults and Page 1 in rows 1 to 3. The spanning Total header is
        /// in row 4, with its merge ending at column 2, so it covers columns 1 and 2. Column
        /// headers are in row 5 and the data in rows 6 and 7.
        /// </summary>
        static void AssertSpreadsheetPage(ISheet page)
        {
            Assert.Equal("Household survey", Value(page, 1, 0));
            Assert.Equal("Adults", Value(page, 2, 0));
            Assert.Equal("Page 1", Value(page, 3, 0));
            Assert.Equal("Total", Value(page, 4, 1));
            Assert.Equal(2, page.GetMergedRegion(0).LastColumn);
            Assert.Equal(new object[] { "Town", "Count", "Share" }, new[] { Value(page, 5, 0), Value(page, 5, 1), Value(page, 5, 2) });
            // Share is stored as the fraction 0.624 and shown as 62.4% through the 0.0% format
            // checked below.
            Assert.Equal(new object[] { "Paris", 120.0, 0.624 }, new[] { Value(page, 6, 0), Value(page, 6, 1), Value(page, 6, 2) });
            Assert.Equal(new object[] { "Lyon", 72.0, 0.376 }, new[] { Value(page, 7, 0), Value(page, 7, 1), Value(page, 7, 2) });
            Assert.Equal("0.0%", page.GetRow(6).GetCell(2).CellStyle.GetDataFormatString());
        }

        [Fact]
        public void XlsHoldsAnIndexSheetAndThePageWithLabelsAndValues()
        {
            string path = SampleTable.TempFile(".xls");
            SampleTable.Write(new SDBXlsFormatter(path), SampleTable.Build());
            IWorkbook book = Read(path);
            // The index sheet comes first, then one sheet per page.
            Assert.Equal(new[] { "index", "P1" }, Enumerable.Range(0, book.NumberOfSheets).Select(i => book.GetSheetName(i)));
            ISheet index = book.GetSheet("index");
            Assert.Equal("Household survey", Value(index, 0, 0));
            Assert.Equal("Town by size", Value(index, 2, 0));
            Assert.Equal("P1", Value(index, 2, 1));
            // The index row for the table is expected to be indented by 2 and to name its page
            // sheet P1 in the next column.
            Assert.Equal(2, index.GetRow(2).GetCell(0).CellStyle.Indention);
            AssertSpreadsheetPage(book.GetSheet("P1"));
        }

        [Fact]
        public void PptxAddsOneSlideWithTheTableAfterDroppingTheTemplateSlide()
        {
            string template = SampleTable.PptxTemplate();
            string path = SampleTable.TempFile(".pptx");
            SampleTable.Write(new SDBPptxFormatter(template, path), SampleTable.Build());
            using (PresentationDocument doc = PresentationDocument.Open(path, false))
            {
                var ids = doc.PresentationPart.Presentation.SlideIdList.Elements<DocumentFormat.OpenXml.Presentation.SlideId>().ToList();
                // Only one slide is left: the template's own slide is gone and the table's slide
                // remains.
                Assert.Single(ids);
                SlidePart slide = (SlidePart)doc.PresentationPart.GetPartById(ids[0].RelationshipId);
                List<string[]> rows = slide.Slide.Descendants<A.TableRow>()
                    .Select(r => r.Elements<A.TableCell>().Select(c => c.InnerText).ToArray()).ToList();
                // Four rows: the spanning header, the column headers, and the two data rows.
                Assert.Equal(4, rows.Count);
                Assert.Equal("Total", rows[0][1]);
                Assert.Equal(new[] { "Town", "Count", "Share" }, rows[1]);
                // The expected strings are built with string.Format in the current culture, so the
                // check holds for whatever decimal separator that culture uses: 120 with no
                // decimals, 62.4 with one.
                Assert.Equal(new[] { "Paris", string.Format("{0:0.}", 120.0), string.Format("{0:0.0}%", 62.4) }, rows[2]);
                Assert.Equal(new[] { "Lyon", string.Format("{0:0.}", 72.0), string.Format("{0:0.0}%", 37.6) }, rows[3]);
                // Three grid columns, though the header row merges two of them.
                Assert.Equal(3, slide.Slide.Descendants<A.GridColumn>().Count());
            }
        }

        [Fact]
        public void XmlIsAWellFormedDocumentWithTheTableCells()
        {
            string path = SampleTable.TempFile(".xml");
            SampleTable.Write(new SDBXmlFormatter(path), SampleTable.Build());
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNodeList rows = doc.SelectNodes("/Document/Page/Table/Row");
            Assert.Equal(4, rows.Count);
            XmlElement total = (XmlElement)rows[0].SelectSingleNode("Cell");
            Assert.Equal("Total", total.InnerText);
            // Total carries its span and boldness as attributes on the Cell element.
            Assert.Equal("2", total.GetAttribute("colspan"));
            Assert.Equal("bold", total.GetAttribute("font-weight"));
            string[] paris = rows[2].SelectNodes("Cell").Cast<XmlNode>().Select(n => n.InnerText).ToArray();
            // N0 and N1 in the current culture give 120 and 62.4, with the percent sign appended
            // after the number.
            Assert.Equal(new[] { "Paris", 120.0.ToString("N0"), 62.4.ToString("N1") + "%" }, paris);
        }

        [Fact]
        public void XmlKeepsLabelsWithAnAmpersandOrAngleBracketsAsText()
        {
            SyneTia.Core.SDBTable table = SampleTable.Build();
            // Cell (1, 0) holds the Town header and cell (3, 0) holds Lyon; the new text puts XML
            // special characters into both. Load throws if they are written unescaped, and
            // InnerText gives the raw text back.
            table.Cells[1, 0].Text = "Town & area";
            table.Cells[3, 0].Text = "<Lyon>";
            string path = SampleTable.TempFile(".xml");
            SampleTable.Write(new SDBXmlFormatter(path), table);
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlNodeList rows = doc.SelectNodes("/Document/Page/Table/Row");
            Assert.Equal("Town & area", rows[1].SelectSingleNode("Cell").InnerText);
            Assert.Equal("<Lyon>", rows[3].SelectSingleNode("Cell").InnerText);
        }

        [Fact]
        public void XmlKeepsAPageHeaderTextWithAnAmpersandAsText()
        {
            string path = SampleTable.TempFile(".xml");
            SDBXmlFormatter f = new SDBXmlFormatter(path);
            f.NewDocument();
            f.NewPage("Survey", "Towns", "Town by size", "", "", "Adults", "Page 1", "", "");
            // A page header with a white fill, holding only one text field whose content has
            // special characters.
            f.NewPageHeader(20, new Sytaria.SDBGraphics.SDBColorData(255, 255, 255), SampleTable.Line(1));
            f.NewField(new SyneTia.Core.SDBText("Sales & <costs>"));
            f.EndPageHeader(0);
            f.EndPage();
            f.EndDocument();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            // Trim drops any whitespace around the field text inside PageHeader.
            Assert.Equal("Sales & <costs>", doc.SelectSingleNode("/Document/Page/PageHeader").InnerText.Trim());
        }

        [Fact]
        public void HtmlHoldsTheLabelsValuesAndCellStyles()
        {
            string path = SampleTable.TempFile(".html");
            SampleTable.Write(new SDBHTMLFormatter(path, Path.GetTempPath()), SampleTable.Build());
            string html = File.ReadAllText(path);
            Assert.StartsWith("<html", html);
            Assert.EndsWith("</html>", html.TrimEnd());
            // The substring pins the exact output, with no space between the colspan attribute and
            // the style attribute.
            Assert.Contains("<td colspan=\"2\"style=\"", html);
            Assert.Contains(">Total</td>", html);
            Assert.Contains(">Paris</td>", html);
            Assert.Contains(">" + string.Format("{0:0.0}%", 62.4) + "</td>", html);
            Assert.Contains(">72</td>", html);
            // The styles are matched as literal CSS text, so property order, case and colour
            // spelling all matter.
            Assert.Contains("FONT-FAMILY:Verdana;FONT-SIZE:12pt;FONT-WEIGHT:bold;COLOR:#990000", html);
            Assert.Contains("BACKGROUND:#ccddff", html);
            Assert.Contains("border-top-style:solid;border-top-width:2pt;border-top-color:#000080", html);
        }
    }
}
