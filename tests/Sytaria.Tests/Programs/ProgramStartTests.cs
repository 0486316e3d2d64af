using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Sytaria.Tests.Programs
{
    // Each program's start path (Program.Main: --language, licence, allowed actions, skin, splash)
    // up to its shown FMain, closed again through the quit item of the File menu.
    public class ProgramStartTests
    {
        [Theory]
        [InlineData("Cotab")]
        [InlineData("Conversotab")]
        [InlineData("CotabReader")]
        public void StartsInTheGivenCultureShowsFMainAndQuitsFromTheFileMenu(string program)
        {
            Assembly exe = Assembly.Load(program);
            // The reader lists Data/*.sdb beside its own exe; an empty Data/ opens the empty window.
            Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(exe.Location), "Data"));
            MethodInfo main = exe.GetType(program + ".Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            Exception failure = null;
            Thread ui = new Thread(() =>
            {
                try { main.Invoke(null, new object[] { new[] { "--language", "fr" } }); }
                catch (Exception e) { failure = e; }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            FMain[] before = Application.OpenForms.OfType<FMain>().ToArray();
            ui.Start();

            FMain form = null;
            for (int i = 0; i < 300 && form == null && ui.IsAlive; i++)
            {
                Thread.Sleep(100);
                try { form = Application.OpenForms.OfType<FMain>().FirstOrDefault(f => f.Visible && f.IsHandleCreated && !before.Contains(f)); }
                catch (InvalidOperationException) { } // the list changed while read
            }
            Assert.Null(failure);
            Assert.NotNull(form);

            string culture = null;
            MenuItem file = null;
            bool toolbar = false;
            // Without the flow of this thread's context, the delegate sees the program thread's culture.
            using (ExecutionContext.SuppressFlow())
                form.Invoke((MethodInvoker)delegate
                {
                    culture = Thread.CurrentThread.CurrentCulture.Name;
                    file = form.Menu.MenuItems[0];
                    toolbar = form.Controls.OfType<ToolBar>().Any(t => t.Visible);
                });
            Assert.Equal("fr", culture);
            Assert.True(toolbar);

            MenuItem quit = file.MenuItems[file.MenuItems.Count - 1];
            form.BeginInvoke((MethodInvoker)delegate { quit.PerformClick(); });
            Assert.True(ui.Join(30000), "Main did not return after File > Quit");
            Assert.Null(failure);
            Assert.True(form.IsDisposed);
        }
    }
}
