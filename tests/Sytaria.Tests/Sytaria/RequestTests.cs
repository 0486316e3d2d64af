using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Sytaria.Models;
using Sytaria.Presentation;
using Sytaria.Rectification;
using Sytaria.Requests;
using Sytaria.Rescut;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A request crossing two variables, run as the table editor's Execute item runs it
    // (SDBStudy.ExecuteRequest -> FRequestExecutionDlg on the request's worker thread).
    public class RequestTests
    {
        public static SDBRequest Cross(SDBStudy study, string line, string column, string universe)
        {
            SDBRequest request = study.AddRequest(study.AddFolder());
            request.title = line + " by " + column;
            request.universe = universe;
            SDBRequestItem l = request.AddRequestItem(ESDBRequestItemType.LINE);
            l.variable = line;
            l.template = 1;
            SDBRequestItem c = request.AddRequestItem(ESDBRequestItemType.COLUMN);
            c.variable = column;
            c.template = 1;
            return request;
        }

        // Runs on a UI thread of its own, as the program does; the dialog closes itself.
        public static void Execute(SDBRequest request)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { request.study.ExecuteRequest(request); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(60000));
            Assert.Null(failure);
            Assert.Empty(SmallStudy.Errors(request.study));
        }

        // Page by page, one ";"-ended row per line string, counts of the column strings.
        public static string Counts(SDBRequest request)
        {
            StringBuilder sb = new StringBuilder();
            double[,,,] cube = request.cube;
            for (int p = 0; p < cube.GetLength(0); p++)
                for (int l = 0; l < cube.GetLength(2); l++)
                {
                    for (int c = 0; c < cube.GetLength(1); c++)
                        sb.Append(c == 0 ? "" : ",").Append(cube[p, c, l, 0]);
                    sb.Append(';');
                }
            return sb.ToString();
        }

        [Fact]
        public void CrossOfTwoVariablesCountsTheRespondentsAndTheUniverseDropsSome()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest all = Cross(study, "SEX", "REGION", "");
            Execute(all);
            // rows SEX 1, 2; columns REGION 1, 2
            Assert.Equal("2,1;1,2;", Counts(all));

            SDBRequest active = Cross(study, "SEX", "REGION", "ACTIVE");
            Execute(active);
            Assert.Equal("2,0;1,1;", Counts(active));
        }

        // Run in the table viewer after a T item joined the model: the progress dialog disables
        // the viewer's window, which refreshes (rebuilds) the viewer under Mono.
        [Fact]
        public void RunInTheViewerAfterTheModelGotATItemGivesTheNewTable()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest request = Cross(study, "SEX", "REGION", "");
            Execute(request);
            SDBModel model = study.GetModel(1);
            model.Items.Insert(0, new SDBModelItem(model)); // a T item, as Insert in Study models gives
            ListActionTests.OnUi(() =>
            {
                using (Form form = new Form())
                {
                    SDBRequestPanel panel = new SDBRequestPanel { currentRequest = request, currentFolder = request.folder };
                    form.Controls.Add(panel);
                    form.Show();
                    panel.Controls.OfType<SDBRequestViewer>().Single().DoRefreshDisplay(true);
                    ListActionTests.Answer(() => study.ExecuteRequest(request), ListActionTests.CloseMessageBox);
                }
            });
            // rows T, SEX 1, 2; columns T, REGION 1, 2
            Assert.Equal("6,3,3;3,2,1;3,1,2;", Counts(request));
        }

        // The table editor's Chi2 test on SEX by REGION with SEX nested under each REGION column
        // (the model given a T item): each nested table's line is titled by its REGION cell.
        [Fact]
        public void Chi2TestOfANestedColumnTitlesEachTableByItsParentCell()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBModel model = study.GetModel(1);
            model.Items.Insert(0, new SDBModelItem(model)); // a T item, as Insert in Study models gives
            SDBRequest request = Cross(study, "SEX", "REGION", "");
            SDBRequestItem nested = ((SDBRequestItem)request.columnRequestItems[0]).AddChild();
            nested.variable = "SEX";
            nested.template = 1;
            Execute(request);
            SDBTableSettings table = new SDBTableSettings();
            table.request = request;
            table.Init();
            using (FChi2Test dlg = new FChi2Test(table.data))
            {
                ListView list = dlg.Controls.OfType<ListView>().Single();
                Assert.Equal(new[] { "REGION - T / SEX", "REGION - North / SEX", "REGION - South / SEX" },
                    list.Items.Cast<ListViewItem>().Select(item => item.SubItems[2].Text));
            }
        }

        [Fact]
        public void ARequestNamingAnUnknownVariableIsReportedAndNotRun()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest request = Cross(study, "SEX", "NOSUCH", "");
            study.ExecuteRequest(request);
            Assert.Equal(new[] { "SEX by NOSUCH[1] => Invalid variable." }, SmallStudy.Errors(study));
            Assert.Null(request.cube);
        }

        // A computed line "POW(2,3)", as the request item editor sets it.
        [Fact]
        public void PowRaisesItsFirstArgumentToTheSecond()
        {
            SDBRequestItemExpression expression = new SDBRequestItemExpression();
            expression.expression = "POW(2,3)";
            Assert.Equal(8.0, expression.GetValue(new int[0], new double[1, 1, 1, 3], 0, 0, 0, 0));
        }

        // Targets already met on the first pass, with AGE as the quantity to adjust: the weights
        // stay 1 and add up to the number of respondents.
        [Fact]
        public void RectificationMetAtOnceWithAQuantityToAdjustKeepsTheWeightsAtOne()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-5)");
            SDBRectificationRequest request = study.AddRectificationRequest(0, "Sex");
            request.ID = "ID";
            request.weight = "AGE";
            request.quantityToAdjust = "AGE";
            SDBRectificationReference reference = new SDBRectificationReference();
            reference.V1 = "SEX";
            // AGE sums: 137 for men, 111 for women, out of 248.
            reference.SetValue(0, 0, 55.24);
            reference.SetValue(1, 0, 44.76);
            request.references.Add(reference);

            request.Execute();

            string[] weights = File.ReadAllLines(Path.Combine(study.repository, "W1-Sex.txt"));
            Assert.Equal(6, weights.Length);
            foreach (string line in weights)
                Assert.EndsWith(";       1.00000", line);
        }

        // A reference crossing SEX with AREA, a variable with no label set: AREA gets only the NA
        // column, and the targets, met at once, keep the weights at one.
        [Fact]
        public void RectificationByAVariableWithNoLabelSetRuns()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-5)");
            SmallStudy.Input(study, "AREA", EVariableType.SIMPLE, "F = (4)");
            SDBRectificationRequest request = study.AddRectificationRequest(0, "Area");
            request.ID = "ID";
            request.weight = "AGE";
            SDBRectificationReference reference = new SDBRectificationReference();
            reference.V1 = "SEX";
            reference.V2 = "AREA";
            reference.SetValue(0, 0, 50);
            reference.SetValue(1, 0, 50);
            request.references.Add(reference);

            request.Execute();

            string[] weights = File.ReadAllLines(Path.Combine(study.repository, "W1-Area.txt"));
            Assert.Equal(6, weights.Length);
            foreach (string line in weights)
                Assert.EndsWith(";       1.00000", line);
        }

        // A model whose response is a text variable, as the model building request saves it:
        // its codes are quoted in the utility lines.
        [Fact]
        public void AModelWithQuotedResponseCodesIsUsed()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-5)");
            SDBVariable area = SmallStudy.Input(study, "AREA", EVariableType.TEXT, "F = (4)");
            string model = Path.Combine(study.repository, "M001_Area.txt");
            File.WriteAllText(model,
                "NBResponseVariables;1\n" +
                "AREA;" + area.typeAsString + ";True;\"1\";\"2\"\n" +
                "NBExplanatoryVariables;1\n" +
                "SEX;" + study.GetVariable("SEX").typeAsString + ";True;1;2\n" +
                "AREA;\"1\";SEX;0.66667;0.33333\n" +
                "AREA;\"2\";SEX;0.33333;0.66667\n");
            SDBRescutModelUsingRequest request = new SDBRescutModelUsingRequest(study);
            request.title = "Area";
            request.ID = "ID";
            request.SourceModel = model;

            ListActionTests.OnUi(() => ListActionTests.Answer(request.Execute, ListActionTests.CloseMessageBox));

            string output = Path.Combine(study.repository, "R001_Area.csv");
            Assert.True(File.Exists(output));
            Assert.Equal(6, File.ReadAllLines(output).Length);
        }
    }
}
