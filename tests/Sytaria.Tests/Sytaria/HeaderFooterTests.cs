using System.Drawing;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.Requests;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A footer cell's expression, as the expression editor writes it ("&[code]" fields of the
    // fields map), expanded while the request's table is laid out for printing.
    public class HeaderFooterTests
    {
        [Fact]
        public void FieldsOfAFooterTakeThePrintedTablesValuesAndUnknownOnesStayAsWritten()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest request = RequestTests.Cross(study, "SEX", "REGION", "");
            RequestTests.Execute(request);
            SDBHeaderFooterLineData line = new SDBHeaderFooterLineData();
            line.cols[2].expression = "&[Study] - &[Request]: Page &[Page] of &[Pages] &[Nothing] &[Page";
            request.tableSettingsData.footer.lines.Add(line);

            SDBTableSettings table = new SDBTableSettings();
            table.request = request;
            table.Init();
            // As SDBPrint lays out its first table: numbering from 1, entered in the document index.
            table.FirstPage = 1;
            using (Bitmap page = new Bitmap(850, 1100))
            using (Graphics g = Graphics.FromImage(page))
                Assert.Equal(1, table.BuildPrinterPages(g, 0, 0, 850, 1100, new SyneTia.Core.SDBDocumentIndex(table.data.indexStyles), false));
            Assert.Equal("Small study - SEX by REGION: Page 1 of 1 &[Nothing] &[Page", line.cols[2].GetValue());
        }

        [Fact]
        public void ExcelXmlExportWritesTheWorkbookIntoTheChosenFolder()
        {
            // The file name comes from the save dialog as a full path (SDBTableExporter.ToExcelXml).
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SDBRequest request = RequestTests.Cross(study, "SEX", "REGION", "");
            RequestTests.Execute(request);
            SDBTableSettings table = new SDBTableSettings();
            table.request = request;
            table.Init();
            string file = System.IO.Path.Combine(dir, "workbook.xml");
            new Sytaria.Presentation.Exports.SDBXmlForExcelGenerator().Export(new System.Collections.ArrayList { table }, file);
            Assert.True(System.IO.File.Exists(file), file);
            Assert.Contains("Worksheet", System.IO.File.ReadAllText(file));
        }
    }
}
