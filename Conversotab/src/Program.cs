/*
 * Starts the application by reading an optional culture argument, hooking the process-exit and
 * unhandled-exception handlers, and acquiring a network license when one is required. Startup
 * stops with an error message if no license is obtained. Feature permissions and the skin are then
 * set up before the main form runs. The license is released after the form's loop ends, and also
 * by the exit and crash handlers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Sytaria;
using Sytaria.Misc;
using Dravara;

namespace Conversotab
{
    internal static class Program
    {
        /// <summary>
        /// Main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            if (args != null)
            {
                // The index advances by two past "--language" and its value, otherwise by one, so
                // {"--language","de-DE","x"} applies de-DE and then skips "x"; a trailing
                // "--language" with no value sets nothing.
                for (int i = 0; i < args.Length;)
                {
                    if (args[i] == "--language")
                    {
                        if (i + 1 < args.Length)
                        {
                            // Formatting and UI resource lookup both follow the same culture name,
                            // and a later "--language" overrides an earlier one.
                            Thread.CurrentThread.CurrentCulture = new CultureInfo(args[i + 1]);
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[i + 1]);
                        }
                        i += 2;
                    }
                    else
                    {
                        i += 1;
                    }
                }
            }
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LastChanceHandler);
            AppDomain.CurrentDomain.ProcessExit += new System.EventHandler(ProcessExitHandler);

            if (SDBSytariaLicense.IsNetworkLicense)
            {
                try
                {
                    SDBSytariaLicense.AcquireLicense();
                    // Acquiring can return without a license, so the state is checked and the
                    // licensing server is shown in the error.
                    if (!SDBSytariaLicense.isLicensed())
                    {
                        SDBMessages.DisplayError("NoNetworkLicense.Title", "NoNetworkLicense.Text", SDBSytariaLicense.LicensingServer);
                        return;
                    }
                }
                catch (Exception exp)
                {
                    SDBMessages.DisplayError("NoNetworkLicense.Title", "NoNetworkLicense.Exception", exp.ToString());
                    return;
                }
            }
            try
            {
                GemBox.Spreadsheet.SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
            }
            catch
            {
            }

            var allowedFeatures = new Dictionary<string, bool> {
                {"DataEntry", false }
            };
            SDBAllowedActions.Init(allowedFeatures);

            SDBSkin.Init("Conversotab.SplashLogo");

            Application.Run(new FMain());
            // Release happens only while a license is held, since the process-exit handler
            // performs the same check and release afterwards.
            if (SDBSytariaLicense.IsNetworkLicense && SDBSytariaLicense.isLicensed())
            {
                SDBSytariaLicense.ReleaseLicense();
            }
        }

        private static bool _inLastChanceHandler;

        private static void ProcessExitHandler(object sender, EventArgs args)
        {
            if (SDBSytariaLicense.IsNetworkLicense && SDBSytariaLicense.isLicensed())
            {
                SDBSytariaLicense.ReleaseLicense();
            }
        }

        /// <summary>
        /// If this is a network license and the program has terminated,
        /// make sure a nice clean exit not leaking a license
        /// </summary>
        private static void LastChanceHandler(object sender, System.UnhandledExceptionEventArgs args)
        {
            // This flag stops re-entry if releasing the license raises another unhandled
            // exception; it is never cleared.
            if (_inLastChanceHandler)
            {
                return;
            }
            _inLastChanceHandler = true;
            try
            {
                if (SDBSytariaLicense.IsNetworkLicense && SDBSytariaLicense.isLicensed())
                {
                    SDBSytariaLicense.ReleaseLicense();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
