/*
 * Turns a report model into Excel output by executing its selected requests and handing the
 * resulting table settings to SDBTableExportWriter with an SDBXltFormatter. Build writes one
 * unfiltered export straight into the model's LastFile. Run treats LastFile as a template. With no
 * filter variable it fills one copy; with a filter variable it re-executes every request for each
 * label of that variable and fills a separate copy per label. Both first run the study's Check and
 * show its errors instead of building when it fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using SyneTia.Formatters;

using Sytaria.Misc;
using Sytaria.Requests;
using Sytaria.Presentation;
using Sytaria.Presentation.Exports;
using Sytaria.Study;

namespace Sytaria.Reports
{
    public class SDBReportBuilder
    {
        /// <summary>
        /// Label text used in titles and output names when the data is not split by a filter label.
        /// </summary>
        static String NoFilter = SDBMessages.GetMessage("ReportBuilder.Title.All");

        /// <summary>
        /// Requests come in the model's folder order. A folder marked all contributes every request
        /// it holds at call time; otherwise only the requests stored as selected are used, in
        /// selection order.
        /// </summary>
        static private IList<SDBRequest> BuildRequestsList(SDBReportModel reportModel)
        {
            IList<SDBRequest> requestsList = new List<SDBRequest>();
            foreach (SDBRequestFolder folder in reportModel.Folders)
            {
                if (reportModel.IsFolderAllRequestsSelected(folder))
                {
                    foreach (SDBRequest request in folder.requests)
                    {
                        requestsList.Add(request);
                    }
                }
                else
                {
                    foreach (SDBRequest request in reportModel.GetFolderSelectedRequests(folder))
                    {
                        requestsList.Add(request);
                    }
                }
            }
            return requestsList;
        }

        static private SDBTableSettings BuildTableSettings(SDBRequest request)
        {
            SDBTableSettings settings = new SDBTableSettings();
            settings.request = request;
            settings.Init();
            return settings;
        }

        /// <summary>
        /// Walks the folders the same way as BuildRequestsList, but makes table settings without
        /// executing the requests first.
        /// </summary>
        static private ArrayList BuildReportTables(SDBReportModel reportModel)
        {
            // build list of tables requests
            ArrayList tablesSettingsList = new ArrayList();
            foreach (SDBRequestFolder folder in reportModel.Folders)
            {
                IEnumerable requests = null;
                if (reportModel.IsFolderAllRequestsSelected(folder))
                {
                    requests = folder.requests;
                }
                else
                {
                    requests = reportModel.GetFolderSelectedRequests(folder);
                }
                foreach (SDBRequest request in requests)
                {
                    tablesSettingsList.Add(BuildTableSettings(request));
                }
            }
            return tablesSettingsList;
        }

        static private string BuildTitle(SDBLabel label, SDBRequest request)
        {
            // The message gets the label text, or NoFilter when label is null, followed by the
            // request's folder title and the request's own title.
            return SDBMessages.GetMessage("ReportBuilder.Title",
                label != null ? label.label : NoFilter,
                request.folder.title,
                request.title
            );
        }

        static private String StripInvalidChars(String name)
        {
            // Each invalid file-name character becomes one underscore; for example, on Windows
            // "a/b:c" becomes "a_b_c".
            return String.Join("_", name.Split(Path.GetInvalidFileNameChars()));
        }

        static public void Build(SDBReportModel reportModel)
        {
            if (!reportModel.Study.Check())
            {
                FStudyErrors dialog = new FStudyErrors(reportModel.Study);
                dialog.ShowDialog();
                return;
            }

            try
            {
                IList<SDBRequest> requestsList = BuildRequestsList(reportModel);

                // Execute all requests
                ArrayList tablesSettingsList = new ArrayList();
                foreach (SDBRequest request in requestsList)
                {
                    // Clears any filter left on the shared request objects, so the build covers
                    // the full population.
                    request.PopulationFilter = null;
                    request.Execute(reportModel.Study.dataFiles, "");
                    tablesSettingsList.Add(BuildTableSettings(request));
                }

                SDBTableExportWriter exportWriter = new SDBTableExportWriter();
                // Writes directly into LastFile, the path chosen in the save dialog, whereas Run
                // only writes into copies.
                SDBXltFormatter formatter = new SDBXltFormatter(reportModel.LastFile, "", "" , false, true, false);
                exportWriter.Export(tablesSettingsList, formatter, true);
            }
            catch (Exception)
            {
                // Any exception during execution or export ends in this one generic message. A
                // failed study check shows its own dialog instead.
                SDBMessages.DisplayError("ReportBuilder.ErrorTitle", "ReportBuilder.FatalError", null);
            }
        }

        static public void Run(SDBReportModel reportModel, SDBVariable filterVariable)
        {
            if (!reportModel.Study.Check())
            {
                FStudyErrors dialog = new FStudyErrors(reportModel.Study);
                dialog.ShowDialog();
                return;
            }

            // Build list of requests
            IList<SDBRequest> requestsList = BuildRequestsList(reportModel);

            ArrayList tablesSettingsList = new ArrayList();
            SDBTableExportWriter exportWriter = new SDBTableExportWriter();

            // without filter variable in the population, let's run it in one pass
            if (filterVariable == null)
            {
                // Execute all requests
                foreach (SDBRequest request in requestsList)
                {
                    request.PopulationFilter = null;
                    request.Execute(reportModel.Study.dataFiles, BuildTitle(null, request));
                    tablesSettingsList.Add(BuildTableSettings(request));
                }

                // Example: "C:\r\sales.model.xlsx" becomes "C:\r\sales.xlsx".
                string notFilteredModelPath = reportModel.LastFile.Replace(".model", "");
                // A template name without ".model" gets the NoFilter title appended, so the template is not its own output.
                if (String.Equals(notFilteredModelPath, reportModel.LastFile, StringComparison.OrdinalIgnoreCase))
                    notFilteredModelPath = Path.Combine(Path.GetDirectoryName(reportModel.LastFile), Path.GetFileNameWithoutExtension(reportModel.LastFile) + "_" + StripInvalidChars(NoFilter) + Path.GetExtension(reportModel.LastFile));
                // The template is copied over any existing file at that path, and the export then
                // fills the copy.
                File.Copy(reportModel.LastFile, notFilteredModelPath, true);

                SDBXltFormatter formatter = new SDBXltFormatter(notFilteredModelPath, "", "", true, false, true);
                exportWriter.Export(tablesSettingsList, formatter, true);
                return;
            }

            // Retrieve proper labels
            SDBLabels filterLabels = reportModel.Study.GetLabels(filterVariable.labels);
            // A variable whose labels the study cannot find produces no output.
            if (filterLabels == null) return;

            // Two GetFileNameWithoutExtension calls drop both suffixes of a name like
            // "sales.model.xlsx". The {0} placeholder survives StripInvalidChars because braces
            // are valid file-name characters. Example: template "sales.model.xlsx" and variable
            // "region" give "sales_region_{0}.xlsx".
            string fileName = $"{Path.GetFileNameWithoutExtension(Path.GetFileNameWithoutExtension(reportModel.LastFile))}_{StripInvalidChars(filterVariable.name + "_{0}.xlsx")}";
            string path = Path.Combine(Path.GetDirectoryName(reportModel.LastFile), fileName);

            try
            {
                // Execute requests for each data label
                foreach (SDBLabel label in filterLabels)
                {
                    // Labels with the edition flag set are skipped and get no file.
                    if (label.edition) continue;

                    SDBPopulationFilter filter = new SDBPopulationFilter(filterVariable, label);
                    // The list is reused across labels, so it is emptied each time; each export
                    // then holds only that label's tables.
                    tablesSettingsList.Clear();
                    // Execute all requests
                    foreach (SDBRequest request in requestsList)
                    {
                        request.PopulationFilter = filter;
                        request.UpdateUsedVariables(filterVariable);
                        request.Execute(reportModel.Study.dataFiles, BuildTitle(label, request));
                        tablesSettingsList.Add(BuildTableSettings(request));
                    }

                    // Example: label "North" turns "sales_region_{0}.xlsx" into
                    // "sales_region_North.xlsx" in the template's folder.
                    string outputFilePath = String.Format(path, StripInvalidChars(label.label));
                    File.Copy(reportModel.LastFile, outputFilePath, true);

                    SDBXltFormatter formatter = new SDBXltFormatter(outputFilePath, filterVariable.title, label.label, true, false, true);
                    exportWriter.Export(tablesSettingsList, formatter, true);
                }
            }
            catch (Exception)
            {
                SDBMessages.DisplayError("ReportBuilder.ErrorTitle", "ReportBuilder.FatalError", null);
            }
            finally
            {
                // Restore cubes even if there were an exception
                foreach (SDBRequest request in requestsList)
                {
                    // Without this reset the shared request objects would keep the last label's
                    // filter. The unfiltered branch returns before the try, so this block does not
                    // run for it.
                    request.PopulationFilter = null;
                    request.LoadCubeFromFile();
                }
            }
        }

    }
}
