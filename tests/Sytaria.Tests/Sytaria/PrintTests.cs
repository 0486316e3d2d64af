using System.Collections;
using System.Drawing.Printing;
using Sytaria.Presentation;
using Sytaria.Requests;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // The table viewer's print preview: SDBRequestViewer.PrintPreview hands the run tables to an
    // SDBPrintDocument, which PrintPreviewDialog draws through a PreviewPrintController.
    public class PrintTests
    {
        [Fact]
        public void PrintPreviewDrawsOnePageOfTheTablePerPageItemLabel()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest request = RequestTests.Cross(study, "SEX", "REGION", "ACTIVE");
            SDBRequestItem page = request.AddRequestItem(ESDBRequestItemType.PAGE);
            page.variable = "SEX";
            page.template = 1;
            RequestTests.Execute(request);

            SDBTableSettings table = new SDBTableSettings();
            table.request = request;
            table.Init();
            SDBPrintDocument document = new SDBPrintDocument(new ArrayList { table });
            PreviewPrintController preview = new PreviewPrintController();
            document.PrintController = preview;
            document.Print();
            // SEX Male and Female: one page each.
            Assert.Equal(2, preview.GetPreviewPageInfo().Length);
        }
    }
}
