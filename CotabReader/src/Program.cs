/*
 * Starts the reader application: an optional `--language` argument sets the thread culture,
 * process-wide exception and exit handlers are hooked, and the spreadsheet library and skin are
 * initialized. Every named action and chart function is registered with the value false. A study
 * is then built from each `.sdb` file in the `Data` folder beside the executable, paired with its
 * matching `.data` file, and the list is handed to the main form, whose run loop holds the thread
 * until the form closes.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using Sytaria.Study;
using Sytaria;
using Sytaria.Misc;
using Sytaria.Functions;

namespace CotabReader
{
    static class Program
    {
        /// <summary>
        /// Set once by LastChanceHandler and never cleared, so only the first unhandled exception
        /// gets past the guard.
        /// </summary>
        private static bool _inLastChanceHandler = false;
        [STAThread]
        static void Main(string[] args)
        {
        if(args!=null){
                // The index advances inside the body because `--language` consumes two entries.
                // For {"--language","fr-FR"}, i=0 matches, both cultures become fr-FR, and i jumps
                // to 2, ending the loop. A trailing `--language` with no value changes nothing.
                for (int i = 0; i < args.Length; )
                {
                    string arg = args[i];
                    if (arg == "--language")
                    {
                        if (i+1 < args.Length)
                        {
                            Thread.CurrentThread.CurrentCulture = new CultureInfo(args[i + 1]);
                            Thread.CurrentThread.CurrentUICulture = new CultureInfo(args[i + 1]);
                        }
                        i += 2;
                    }
                    else i++;
                }
        }


            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(LastChanceHandler);
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(ProcessExitHandler);
            // Any exception from setting the license is swallowed so startup continues.
            try
            {
                GemBox.Spreadsheet.SpreadsheetInfo.SetLicense("YOUR-LICENSE-KEY");
            }
            catch { }
            SDBSkin.Init("CotabReader.SplashLogo");

            // Each key is registered with false before being passed to SDBAllowedActions.Init.
            Dictionary<String, bool> allowedActions = new Dictionary<String, bool>();
            allowedActions.Add("DataEntry", false);
            allowedActions.Add("NewStudy", false);
            allowedActions.Add("OpenStudy", false);
            allowedActions.Add("ImportStudy", false);
            allowedActions.Add("DeleteStudy", false);
            allowedActions.Add("SaveStudyAs", false);
            allowedActions.Add("LicensingWizard", false);
            allowedActions.Add("ExternalTables", false);
            allowedActions.Add("ResetCache", false);
            allowedActions.Add("ExportData", false);
            allowedActions.Add("WeightingFactor", false);
            allowedActions.Add("PMBuilding", false);
            allowedActions.Add("PMUsing", false);
            allowedActions.Add("PMSimulation", false);
            allowedActions.Add("ExportImage", false);
            allowedActions.Add("Properties", false);
            SDBAllowedActions.Init(allowedActions);

            Dictionary<EFunctionType, bool> allowedFunctions = new Dictionary<EFunctionType, bool>();
            allowedFunctions.Add(EFunctionType.Cot, false);
            allowedFunctions.Add(EFunctionType.Summary, false);
            allowedFunctions.Add(EFunctionType.Slice, false);
            allowedFunctions.Add(EFunctionType.ChartCrosstab, false);
            allowedFunctions.Add(EFunctionType.ChartVariable, false);
            SDBAllowedFunctions.Init(allowedFunctions);

            IList<SDBStudy> studies = new List<SDBStudy>();
            // The folder is resolved from the executing assembly's location, not the working
            // directory.
            String[] file_sdb = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Data"), "*.sdb");
            foreach (String sdb in file_sdb)
            {
                SDBStudy s = new SDBStudy(sdb);
                // Drops the three-letter extension and appends "data": `Data\survey.sdb` becomes
                // `Data\survey.data`.
                String file_data = sdb.Substring(0, sdb.Length - 3) + "data";
                // Clearing first leaves that single path as the study's only data file.
                s.dataFiles.Clear();
                s.dataFiles.Add(file_data);
                studies.Add(s);
            }

            SDBStudyHistory.Disable();
            Application.Run(new FMain(studies));
        }
        private static void ProcessExitHandler(object sender, System.EventArgs args)
        {
        }
        private static void LastChanceHandler(object sender, System.UnhandledExceptionEventArgs args)
        {
            // Returns at once if the handler is already entered.
            if (_inLastChanceHandler)
                return;
            _inLastChanceHandler = true;
        }
    }
}
