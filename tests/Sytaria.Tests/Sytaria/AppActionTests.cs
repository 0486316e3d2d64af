/*
 * Regression tests of study window actions on a small built study, each in its own new folder. One
 * checks which folder list the requests are taken from after Enter. One checks numeric data
 * entered as text. One checks adding days to a date read from a data column under a culture that
 * prints the month first.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Sytaria.Functions;
using Sytaria.Requests;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // Actions of the study window that went to the wrong place or gave the wrong result.
    public class AppActionTests
    {
        [Fact]
        public void ExportFromTheFoldersViewTakesTheRequestsOfTheListTheClickEntered()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBRequest request = study.AddRequest(study.AddFolder());
            using (SDBFoldersPanel panel = new SDBFoldersPanel())
            {
                // Found by name, searching nested controls, before the handles are created.
                SDBListViewFolderRequests requests = (SDBListViewFolderRequests)panel.Controls.Find("listViewFolderRequests", true)[0];
                panel.CreateControl();
                // Uses the new request's folder, so that Reload lists exactly that one request.
                requests.folder = request.folder;
                requests.Reload();
                // A click into the list while another window (the request item editor) has the
                // focus raises Enter under Mono, and no GotFocus.
                typeof(Control).GetMethod("OnEnter", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(requests, new object[] { EventArgs.Empty });

                ArrayList selection = new ArrayList();
                // SelectedRequests reads from the list that received Enter, so it yields the one
                // request added above.
                panel.SelectedRequests(selection);
                Assert.Single(selection);
                Assert.Same(request, selection[0]);
            }
        }

        // Data entry of a numeric variable, as the data entry wizard passes the typed text.
        [Fact]
        public void DataEntryOfANumericTakesADecimalPointAndReportsOtherTextMissing()
        {
            SDBVariable age = SmallStudy.Build(SmallStudy.NewFolder()).GetVariable("AGE");
            // Null means the text was accepted, and "2.5" is read with its decimal point as 2.5.
            Assert.Null(age.InitFromString("2.5"));
            Assert.Equal(2.5, (double)age.currentValue[0]);
            // Non-numeric text returns "Failed" and marks the value missing.
            Assert.Equal("Failed", age.InitFromString("abc"));
            Assert.True(age.NA);
        }

        [Fact]
        public void AddTimeGivesTheDateWhateverTheCulturePrintsFirst()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            // Trace: columns 6-13 of "1251120240115" are "20240115", and of "2342020241225" are
            // "20241225". Adding 10 days gives 20240125 and 20250104, the second crossing into the
            // next year.
            File.WriteAllText((string)study.dataFiles[0], "1251120240115\n2342020241225\n");
            SmallStudy.Input(study, "DATE", EVariableType.TEXT, "F = (6-13)");
            SDBVariable due = SmallStudy.Input(study, "DUE", EVariableType.TEXT, null);
            due.SetFunction(EFunctionType.ADDTIME);
            SDBFunctionAddTime add = (SDBFunctionAddTime)due.run;
            add.VarTime = "DATE";
            add.CstAdd = 10;
            add.AddUnit = "Day";

            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // en-US puts the month first, so the expected dates would not match if the result
            // depended on the culture's order.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
            try
            {
                Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
                Assert.Equal("20240125;20250104;", SmallStudy.ReadAll(study, "DUE"));
            }
            finally
            {
                // Restores the thread's culture, so later tests on this thread keep their own.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
