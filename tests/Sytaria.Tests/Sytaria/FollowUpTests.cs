using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // Follow-ups of actions that went wrong, done as a user does them in Cotab (modal dialogs
    // answered step by step).
    public class FollowUpTests
    {
        // External tables: New adds a link; Cancel asks "Quit without saving the changes?". No keeps
        // the dialog open, Yes closes it; neither puts the new link into the study.
        [Fact]
        public void ExternalTablesCancelAsksFirstAndLeavesTheStudysLinks()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-3)");
            string file = Path.Combine(dir, "ext.asc");
            File.WriteAllText(file, "125X\n");
            SDBImportLink link = new SDBImportLink(study, 0);
            link.File = file;
            link.ExternalKeys.Add(new SDBExternalStdKey(1, 3, "ID"));
            study.ImportLinks.Add(link);
            study.LastLinkNumber = 1;

            bool stayedOpen = false;
            OnUi(() =>
            {
                FExternalTablesDlg dlg = new FExternalTablesDlg(ref study);
                Button cancel = (Button)dlg.CancelButton;
                int next = 0;
                Func<bool>[] steps =
                {
                    () => dlg.Visible && Click(dlg, cancel, () => ((Button)dlg.Controls.Find("buttonNew", true)[0]).PerformClick()),
                    () => Answer("No"),
                    () => Click(dlg, cancel, () => stayedOpen = dlg.Visible),
                    () => Answer("Yes"),
                };
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
                timer.Interval = 150;
                timer.Tick += delegate { if (next < steps.Length && steps[next]()) next++; };
                timer.Start();
                dlg.ShowDialog();
                timer.Dispose();
            });
            Assert.True(stayedOpen);
            Assert.Single(study.ImportLinks);
            Assert.Same(link, study.ImportLinks[0]);
        }

        static bool Click(Form form, Button button, Action before)
        {
            before();
            form.BeginInvoke((MethodInvoker)button.PerformClick);
            return true;
        }

        // Answers the open message box with the button of that text.
        static bool Answer(string text)
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));
            Button button = box?.Controls.OfType<Button>().FirstOrDefault(b => b.Text == text);
            button?.PerformClick();
            return button != null;
        }

        static void OnUi(Action body)
        {
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { failure = e; }
            });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(ui.Join(30000), "the dialog did not close");
            Assert.True(failure == null, Convert.ToString(failure));
        }
    }
}
