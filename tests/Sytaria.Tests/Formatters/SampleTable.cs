/*
 * Builds a fixed 4-by-3 table and replays it into an SDBTableExportFormatter, and also gives
 * helpers for temporary file names and a minimal presentation file used as a template. Build makes
 * the table, and Line makes the border lines that Write registers first. Write then sends the
 * document, index, page, header rows, body rows and closing calls in the order the formatter
 * expects. For each cell, Write chooses between a span, a numeric cell formatted by its column,
 * and a text cell. PptxTemplate writes its presentation to a unique path taken from TempFile.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Sytaria.SDBGraphics;
using SyneTia.Core;
using DocumentFormat.OpenXml.Packaging;
using P = DocumentFormat.OpenXml.Presentation;

namespace Sytaria.Tests.Formatters
{
    // A small labelled table (a header "Total" spanning two columns, then Town / Count / Share and
    // two towns) written through a formatter in the order the table export writer calls it.
    static class SampleTable
    {
        /// <summary>
        /// Indexed by column in Write: column 0 gets no format, column 1 gets "N0" and column 2
        /// gets "N1%". Only body cells of columns 1 and 2 whose text parses as a number use them.
        /// </summary>
        public static readonly string[] Formats = { null, "N0", "N1%" };

        public static SDBTable Build()
        {
            SDBTableCellStyle header = new SDBTableCellStyle();
            header.BorderTop = ESDBTableCellBorder.EXTERNAL;
            header.BorderLeft = ESDBTableCellBorder.EXTERNAL;
            header.BorderBottom = ESDBTableCellBorder.INTERNAL;
            header.Background = new SDBColorData(204, 221, 255);
            SDBTableCellStyle body = new SDBTableCellStyle();
            body.BorderLeft = ESDBTableCellBorder.INTERNAL;
            SDBFontData bold = new SDBFontData();
            bold.bold = true;
            bold.size = 12;
            bold.family = "Verdana";
            bold.color.R = 153; bold.color.G = 0; bold.color.B = 0;
            SDBFontData plain = new SDBFontData();

            SDBTable table = new SDBTable(4, 3);
            string[,] texts = { { "", "Total", null }, { "Town", "Count", "Share" }, { "Paris", "120", "62.4" }, { "Lyon", "72", "37.6" } };
            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    // Rows 0 and 1 take the header style and bold font, and rows 2 and 3 the body
                    // style and plain font. Every colspan is set to 1 so that Write's column step
                    // is defined for each cell.
                    table.Cells[i, j] = new SDBCell(texts[i, j], "60", i < 2 ? header : body, i < 2 ? bold : plain);
                    table.Cells[i, j].Colspan = 1;
                }
            }
            // "Total" covers columns 1 and 2, so in row 0 Write steps from j 1 straight to 3 and
            // never visits cell [0,2], whose text is null.
            table.Cells[0, 1].Colspan = 2;
            return table;
        }

        public static SDBLineData Line(int width)
        {
            SDBLineData line = new SDBLineData("line");
            line.width = width;
            line.color.R = 0; line.color.G = 0; line.color.B = 128;
            return line;
        }

        public static void Write(SDBTableExportFormatter f, SDBTable table)
        {
            // The border lines are registered before NewDocument, and they differ only in width.
            f.RegisterBorderStyles(Line(2), Line(1), Line(2), Line(1));
            f.NewDocument();
            XmlDocument xml = new XmlDocument();
            xml.LoadXml("<indexStyles><style bold=\"1\" size=\"14\"/><style size=\"12\"/><style size=\"10\"/></indexStyles>");
            SDBIndexStylesData styles = new SDBIndexStylesData();
            styles.Load(xml.DocumentElement);
            SDBDocumentIndex index = new SDBDocumentIndex(styles);
            index.Add(0, "Household survey", 1);
            index.Add(1, "Towns", 1);
            index.Add(2, "Town by size", 1);
            f.WriteIndex(index);
            f.NewPage("Household survey", "Towns", "Town by size", "", "", "Adults", "Page 1", "", "");
            SDBCell[,] cells = table.Cells;
            f.NewTable(3, 1, null, "2", "0", "100%", "60", "120", "5", 10, 10, 10, 10, false, false);
            f.StartTableHeader();
            for (int i = 0; i < cells.GetLength(0); i++)
            {
                f.NewRow("20");
                // Trace for row 0: j 0 has empty text and becomes a span; j 1 "Total" becomes a
                // text cell with colspan 2, and j then jumps to 3. Row 2: "Paris" is text, "120"
                // becomes 120 with "N0", and "62.4" becomes 62.4 with "N1%". Math.Max keeps the
                // step at least 1 even for a colspan of 0.
                for (int j = 0; j < cells.GetLength(1); j += Math.Max(1, cells[i, j].Colspan))
                {
                    SDBCell cell = cells[i, j];
                    double value;
                    if (string.IsNullOrEmpty(cell.Text))
                        f.SpanCols(1, cell.Width, "20", cell.Style);
                    else if (i > 1 && j > 0 && double.TryParse(cell.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                        f.NewCell(value, Formats[j], cell.Style, cell.Font);
                    else
                        f.NewCell(cell.Text, cell.Colspan, "20", cell.Style, cell.Font);
                }
                f.EndRow();
                // Ending the header after row 1 makes the two label rows the table header, closing
                // the StartTableHeader made before row 0.
                if (i == 1)
                    f.EndTableHeader();
            }
            f.EndTable();
            f.EndPage();
            f.EndDocument();
        }

        public static string TempFile(string extension)
        {
            // The "N" format gives 32 hex digits without hyphens, so tests running together get
            // distinct names. No file is created here.
            return Path.Combine(Path.GetTempPath(), "sytaria-" + Guid.NewGuid().ToString("N") + extension);
        }

        // A one-slide presentation (master, layout, slide) to serve as the pptx template.
        public static string PptxTemplate()
        {
            string path = TempFile(".pptx");
            using (PresentationDocument doc = PresentationDocument.Create(path, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                PresentationPart presentation = doc.AddPresentationPart();
                SlidePart slide = presentation.AddNewPart<SlidePart>();
                slide.Slide = new P.Slide(new P.CommonSlideData(new P.ShapeTree()));
                SlideLayoutPart layout = slide.AddNewPart<SlideLayoutPart>();
                layout.SlideLayout = new P.SlideLayout(new P.CommonSlideData(new P.ShapeTree()));
                SlideMasterPart master = layout.AddNewPart<SlideMasterPart>();
                // The master needs its own relationship to the layout, so that GetIdOfPart can
                // give the id its layout list points at.
                master.AddPart(layout);
                master.SlideMaster = new P.SlideMaster(new P.CommonSlideData(new P.ShapeTree()),
                    new P.SlideLayoutIdList(new P.SlideLayoutId { Id = 2147483649U, RelationshipId = master.GetIdOfPart(layout) }));
                // Likewise, the presentation needs a relationship to the master before its master
                // id list can name it.
                presentation.AddPart(master);
                presentation.Presentation = new P.Presentation(
                    new P.SlideMasterIdList(new P.SlideMasterId { Id = 2147483648U, RelationshipId = presentation.GetIdOfPart(master) }),
                    new P.SlideIdList(new P.SlideId { Id = 256U, RelationshipId = presentation.GetIdOfPart(slide) }),
                    new P.SlideSize { Cx = 9144000, Cy = 6858000 },
                    new P.NotesSize { Cx = 6858000, Cy = 9144000 });
            }
            // The package is closed at the end of the using block, so the file is complete on disk
            // when its path is returned.
            return path;
        }
    }
}
