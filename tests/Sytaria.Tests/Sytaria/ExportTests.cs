using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sytaria.Presentation;
using Sytaria.Requests;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A request's table exported as the request viewer's Export does it (SDBTableSettings per
    // request, SDBTableExporter asking for the file name in its save dialog).
    public class ExportTests
    {
        [Fact]
        public void TableOfARequestIsExportedToCsv()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SDBRequest request = RequestTests.Cross(study, "SEX", "REGION", "");
            RequestTests.Execute(request);
            string file = Path.Combine(dir, "table.csv");

            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try
                {
                    // Answers the save dialog (Mono's own form): file name box, then Save.
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                    timer.Interval = 200;
                    timer.Tick += delegate
                    {
                        Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Controls.OfType<Button>().Any(b => b.Text == "Save"));
                        if (dialog == null)
                            return;
                        timer.Stop();
                        dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).Last().Text = file;
                        dialog.Controls.OfType<Button>().First(b => b.Text == "Save").PerformClick();
                    };
                    timer.Start();
                    SDBTableSettings table = new SDBTableSettings();
                    table.request = request;
                    table.Init();
                    new SDBTableExporter().Export(new ArrayList { table }, "CSV", (int)EReport.CSV, null);
                    timer.Dispose();
                }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(failure);
            // Page title, column labels, then per row and cell line: stage, label, sub-line, and per
            // column the cell's two fields (count, then the percentage, empty without a base).
            string[] lines = File.ReadAllLines(file);
            Assert.Equal(";;;North;;South;;", lines[2]);
            Assert.Equal("1;\"Male\";0;2;;1;;", lines[4]);
            Assert.Equal("1;\"Female\";0;1;;2;;", lines[6]);
        }

        [Fact]
        public void BaseOnlyCellOnTwoLinesKeepsEveryRowAsWideAsTheOthers()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SDBRequest request = RequestTests.Cross(study, "SEX", "REGION", "");
            RequestTests.Execute(request);
            SDBTableSettings table = new SDBTableSettings();
            table.request = request;
            table.Init();
            // Count hidden, percentage on the first line and field 3 on the second: with no bases
            // only the count is written, on the first line, and the second line is blank.
            Sytaria.Presentation.Data.SDBCellContentCfgData nd = table.data.ND;
            nd.visible[0] = false;
            nd.visible[1] = true;
            nd.visible[3] = true;
            nd.UpdateBounds();
            nd.Init();
            string file = Path.Combine(dir, "table.xml");
            new Sytaria.Presentation.Exports.SDBTableExportWriter().Export(new ArrayList { table }, new SyneTia.Formatters.SDBXmlFormatter(file));

            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(file);
            int[] widths = doc.SelectNodes("/Document/Page/Table/Row").Cast<System.Xml.XmlElement>()
                .Select(row => row.ChildNodes.OfType<System.Xml.XmlElement>().Sum(c => c.HasAttribute("colspan") ? int.Parse(c.GetAttribute("colspan")) : 1)).ToArray();
            Assert.True(widths.Length > 4);
            Assert.All(widths, w => Assert.Equal(widths[0], w));
        }

        [Fact]
        public void TabInATextAnswerStaysInItsSpadColumn()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "CITY", EVariableType.TEXT, "F = (6-11)");
            File.WriteAllText(study.dataFiles[0].ToString(), "12511St\tDen\n23420Lyon  \n");
            string zip = Path.Combine(dir, "out.zip");
            Sytaria.Export.SDBExportRequest request = new Sytaria.Export.SDBExportRequest(study);
            request.targetData = new Sytaria.Export.SDBExportSPADData { fileName = zip };
            request.AddVariable(0, "AGE", -1).length = 2;
            request.AddVariable(1, "CITY", -1).length = 6;
            request.Execute();

            string[] lines;
            using (ICSharpCode.SharpZipLib.Zip.ZipFile package = new ICSharpCode.SharpZipLib.Zip.ZipFile(zip))
            using (StreamReader reader = new StreamReader(package.GetInputStream(package.GetEntry("_DATA"))))
                lines = reader.ReadToEnd().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            // One line per record, each with the two columns and the closing tab.
            Assert.Equal(2, lines.Length);
            Assert.Equal(new[] { "25", "St Den", "" }, lines[0].Split('\t').Select(f => f.TrimEnd(' ')).ToArray());
        }
    }
}
