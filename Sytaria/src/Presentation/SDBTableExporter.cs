/*
 * Writes a list of tables to a file or folder the user picks through a Windows Forms dialog.
 * Export maps a numeric format code to one of the To… methods. Each of those asks for a
 * destination, either a save-file dialog filtered by a pattern from m_extension or a folder
 * browser, and returns without writing when the user cancels. It then either calls a dedicated
 * generator (CSV, XML for Excel) or hands the tables to an SDBTableExportWriter together with a
 * formatter built around the chosen path. Export codes and m_extension indices are separate
 * numberings: code 2 writes xlsx through pattern index 4.
 */
using System.Collections;
using System.IO;
using SDBGraphics;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Presentation.Exports;
using SyneTia.Formatters;

namespace Sytaria.Presentation
{
	public class SDBTableExporter
	{
		/// <summary>
		/// File-dialog filter patterns, indexed by the format argument of GetOutputFileName; an
		/// index above 4 throws IndexOutOfRangeException.
		/// </summary>
		static string[] m_extension = new string[] { "*.csv", "*.xls", "*.htm", "*.pptx", "*.xlsx" };
		public SDBTableExporter()
		{
		}

		public void Export(ArrayList tables, string formatName, int format, SDBDocumentSettings documentSettings)
		{
			// Codes 0 to 5 each pick one target; any other value returns without exporting
			// anything.
			switch (format)
			{
				case 0:
					this.ToCSV(formatName, tables);
					break;
				case 1: //xls
					this.ToExcelXls(formatName, tables);
					break;
				case 2: //xlsx
					this.ToExcelXlsx(formatName, tables);
					break;
				case 3:
					this.ToMiniHTMLSite(formatName, tables);
					break;
				case 4:
					this.ToOneHTMLFile(formatName, tables);
					break;
				case 5:
					this.ToPptx(formatName, tables);
					break;
			}
		}

		public string GetInputFileName(int format)
		{
			// The same relative path is returned whatever format is passed.
			return "templates\\template.pptx";
		}

		public string GetOutputFileName(string formatName, int format)
		{
			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.AddExtension = true;
			// Builds a single-entry filter, e.g. the display name followed by "|*.xlsx" for index
			// 4.
			saveFileDialog.Filter = formatName + "|" + SDBTableExporter.m_extension[format];
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				return saveFileDialog.FileName;
			}
			// An empty string signals a cancelled dialog; callers test for empty before writing.
			return "";
		}

		public string GetDirectory()
		{
			 System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
			if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
                return fbd.SelectedPath;
			}
			// Null, not an empty string, signals cancellation, so the folder-based exporters check
			// both null and length.
			return null;
		}

		public void ToCSV(string formatName, ArrayList tables)
		{
			SDBCSVGenerator tableCSVGenerator = new SDBCSVGenerator();
			string outputFileName = this.GetOutputFileName(formatName, 0);
			if (outputFileName.Length > 0)
			{
				tableCSVGenerator.Export(tables, outputFileName);
			}
		}

		/// <summary>
		/// Writes through its own generator rather than SDBTableExportWriter, using the *.xls
		/// filter entry.
		/// </summary>
		public void ToExcelXml(string formatName, ArrayList tables)
		{
			SDBXmlForExcelGenerator tableXmlForExcelGenerator = new SDBXmlForExcelGenerator();
			string outputFileName = this.GetOutputFileName(formatName, 1);
			if (outputFileName.Length > 0)
			{
				tableXmlForExcelGenerator.Export(tables, outputFileName);
			}
		}

		public void ToExcelXls(string formatName, ArrayList tables)
		{
			string outputFileName = GetOutputFileName(formatName, 1);

			if (outputFileName.Length > 0)
			{
				// The writer receives the tables and a formatter already bound to the output path
				// at construction.
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBXlsFormatter formatter = new SDBXlsFormatter(outputFileName);
				exportWriter.Export(tables, formatter, false);
			}
		}
		public void ToExcelXlsx(string formatName, ArrayList tables)
		{
			// Pattern index 4 is *.xlsx, though Export reaches this method with code 2.
			string outputFileName = GetOutputFileName(formatName, 4);

			if (outputFileName.Length > 0)
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBXlsxFormatter formatter = new SDBXlsxFormatter(outputFileName);
				exportWriter.Export(tables, formatter, false);
			}
		}

		public void ToPptx(string formatName, ArrayList tables)
		{
			// Both the template path and a chosen output file are required; nothing is written if
			// the user cancels the dialog.
			string inputFileName = GetInputFileName(3);
			string outputFileName = GetOutputFileName(formatName, 3);
			if (!string.IsNullOrEmpty(inputFileName) && !string.IsNullOrEmpty(outputFileName))
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBPptxFormatter formatter = new SDBPptxFormatter(inputFileName, outputFileName);
				exportWriter.Export(tables, formatter, false);
			}
		}

		public void ToMiniHTMLSite(string formatName, ArrayList tables)
		{
			string directory = GetDirectory();

			if (directory != null && directory.Length > 0)
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				// The formatter gets the chosen folder plus the templates folder under
				// SDBPreferences.currentDirectory, the same pair ToOneHTMLFile passes with a file
				// path in place of the folder.
				SDBHTMLFormatter formatter = new SDBHTMLFormatter(directory, Path.Combine(SDBPreferences.currentDirectory, "templates"));
				exportWriter.Export(tables, formatter, false);
			}
		}

		public void ToOneHTMLFile(string formatName, ArrayList tables)
		{
			string outputFileName = GetOutputFileName(formatName, 2);

			if (outputFileName.Length > 0)
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBHTMLFormatter formatter = new SDBHTMLFormatter(outputFileName, Path.Combine(SDBPreferences.currentDirectory, "templates"));
				exportWriter.Export(tables, formatter, false);
			}
		}

		public void ToMiniXmlSite(string formatName, ArrayList tables)
		{
			string directory = GetDirectory();

			if (directory != null && directory.Length > 0)
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBXmlFormatter formatter = new SDBXmlFormatter(directory);
				exportWriter.Export(tables, formatter, false);
			}
		}

		public void ToOneXmlFile(string formatName, ArrayList tables)
		{
			string outputFileName = GetOutputFileName(formatName, 1);

			if (outputFileName.Length > 0)
			{
				SDBTableExportWriter exportWriter = new SDBTableExportWriter();
				SDBXmlFormatter formatter = new SDBXmlFormatter(outputFileName);
				exportWriter.Export(tables, formatter, false);
			}
		}
	}
}
