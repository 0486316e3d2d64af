/*
 * Starts the desktop application by reading an optional display language from the command line.
 * When a network license is in use, it acquires that license before anything else and stops with
 * an error message if it cannot. It then sets the spreadsheet library license, registers the
 * allowed actions and the skin, and runs the main form until it closes. The network license may be
 * released after the form closes, on process exit or in the unhandled-exception handler, and each
 * of these first checks isLicensed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using GemBox.Spreadsheet;
using Sytaria;
using Sytaria.Misc;
using Sytaria.Utils;
using Dravara;

namespace Cotab
{
    static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            if (args != null)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    string arg = args[i];
                    // Allow for specification of different display language
                    if (arg == "--language")
                    {
                        if (i + 1 < args.Length)
                        {
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[i + 1]);
                        }
                        // This skips the language value so it is not read as an option, and the
                        // bounds check above ignores a trailing --language that has no value.
                        i++;
                    }
                }
            }

            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture; // Apply client set culture to thread

            AppDomain currentDomain = AppDomain.CurrentDomain;
            currentDomain.UnhandledException += LastChanceHandler;

            currentDomain.ProcessExit += ProcessExitHandler; // ensure network licenses are released on process exit

            // Initialize license
            if (SDBSytariaLicense.IsNetworkLicense)
            {
                // Acquiring can fail by returning without a license or by throwing; either way an
                // error is shown and Main returns before the form opens.
                try
                {
                    SDBSytariaLicense.AcquireLicense();

                    if (!SDBSytariaLicense.isLicensed())
                    {
                        SDBMessages.DisplayError("NoNetworkLicense.Title", "NoNetworkLicense.Text",
      SDBSytariaLicense.LicensingServer);
                        return;
                    }
                }
                catch (Exception e)
                {
                    SDBMessages.DisplayError("NoNetworkLicense.Title", "NoNetworkLicense.Exception",
                      e.ToString());

                    return;
                }
            }

            // ignore "already activated" exception
            try
            {
                SpreadsheetInfo.SetLicense("YOUR-GEMBOX-LICENSE-KEY");
            }
            catch {}

            // All allowed true unless explicitly set otherwise
            Dictionary<string, bool> allowed = new Dictionary<string, bool>();
            // This entry turns off the DataEntry action for this application.
            allowed.Add("DataEntry", false);

            SDBAllowedActions.Init(allowed);
            SDBSkin.Init("Cotab.SplashLogo");

            Logger.Info("Start time " + DateTime.Now + " Culture=" + System.Globalization.CultureInfo.CurrentCulture);
            System.Windows.Forms.Application.Run(new FMain());
            Logger.Info("End time " + DateTime.Now + " Culture=" + System.Globalization.CultureInfo.CurrentCulture);

            if (SDBSytariaLicense.IsNetworkLicense && SDBSytariaLicense.isLicensed())
            {
                SDBSytariaLicense.ReleaseLicense();
            }
        }

        /// <summary>
        /// Set on the first entry to LastChanceHandler and never reset, so any later call returns
        /// at once without trying to release the license again.
        /// </summary>
        static bool _inLastChanceHandler = false;

        private static void ProcessExitHandler(Object sender, EventArgs args)
        {
            // ensure network licenses are released on process exit
            if (SDBSytariaLicense.IsNetworkLicense && SDBSytariaLicense.isLicensed())
            {
                SDBSytariaLicense.ReleaseLicense();
            }
        }

        private static void LastChanceHandler(Object sender, UnhandledExceptionEventArgs args)
        {
            if (_inLastChanceHandler)
            {
                return;
            }
            _inLastChanceHandler = true;

            // Exceptions from the release are swallowed so that the handler does not throw while
            // the process is already failing.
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
