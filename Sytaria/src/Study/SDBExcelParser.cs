/*
 * Turns a spreadsheet into a study: the first row of the chosen worksheet defines one text input
 * variable per header cell, and the remaining rows are exported to a quoted, semicolon-separated
 * CSV file that becomes the study's only data file. Parse sets these CSV conventions on the study
 * before choosing a parser by file extension.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Excel=GemBox.Spreadsheet;
using Dravara;
using Sytaria.Functions;

namespace Sytaria.Study
{
	public class SDBExcelParser
  {
		#region fields

	  private SDBStudy m_study;

	  #endregion fields

	  #region Constructor

		public SDBExcelParser(SDBStudy study)
		{
		  m_study=study;
		}

	  #endregion Constructor

		#region Public methods

		public void Parse(string file, int worksheetNum)
		{
			m_study.delimitor="\"";
			m_study.separator=";";
			m_study.escape="\"";

			string ext = Path.GetExtension(file);
			// Path.GetExtension keeps the leading dot, so the comparison includes it.
			if (".csv".Equals(ext, StringComparison.OrdinalIgnoreCase))
				ParseCsvFile(file);
			else ParseExcelFile(ext, file, worksheetNum);
		}

		#endregion Public methods

		void ParseCsvFile(String file)
		{
		}

		/// <summary>
		/// Variables are numbered from 1 in column order, V1 reading field 1, and creation stops at
		/// the first cell without a value, so later header cells are ignored.
		/// </summary>
		void BuildStudy(Excel.ExcelRow row)
		{
			int i = 0;
			foreach (Excel.ExcelCell cell in row.AllocatedCells)
			{
				if (cell.Value == null)
					return;
				i++;
				SDBVariable var = new SDBVariable(null);
				var.name = string.Format("V{0}", i);
				var.type = EVariableType.TEXT;
				var.title = cell.Value.ToString();
				var.SetFunction(EFunctionType.INPUTCSV);
				SDBFunctionInputCsv csvf = var.run as SDBFunctionInputCsv;
				csvf.RecordTypes = "";
				csvf.Field = i;
				m_study.AddVariable(var);
			}
		}

		/// <summary>
		/// Each cell is quoted with inner quotes doubled, cells past nbVariables are dropped, short
		/// rows are padded with empty fields, and rows with only empty values are not written. With
		/// three variables, cells a and He said "x" give "a";"He said ""x""";"".
		/// </summary>
		static void AppendRow(TextWriter writer, int nbVariables, Excel.ExcelRow row)
		{
			int j = 0;
			StringBuilder sb = new StringBuilder();
			bool empty = true;
			foreach (Excel.ExcelCell cell in row.AllocatedCells)
			{
				j++;
				if (j > 1)
					sb.Append(";");
				string value = cell.Value == null ? "" : cell.Value.ToString();
				if (!string.IsNullOrEmpty(value))
					empty = false;
				sb.Append("\"").Append(value.Replace("\"", "\"\"")).Append("\"");
				if (j >= nbVariables)
					break;
			}
			if (!empty)
			{
				while (j < nbVariables)
				{
					j++;
					if (j > 1)
						sb.Append(";");
					sb.Append("\"\"");
				}
				writer.WriteLine(sb.ToString());
			}
		}

		void ParseExcelFile(String fileExtension, String file, int worksheetNum)
		{
			Excel.ExcelFile excelFile = new Excel.ExcelFile();
			// Load the Excel file.
			// We treat the first file row as columns header.          
			if (".xls".Equals(fileExtension, StringComparison.OrdinalIgnoreCase))
				excelFile = Excel.ExcelFile.Load(file, Excel.LoadOptions.XlsDefault);
			else
				if (".xlsx".Equals(fileExtension, StringComparison.OrdinalIgnoreCase))
				excelFile = Excel.ExcelFile.Load(file, Excel.LoadOptions.XlsxDefault);
			// worksheetNum counts from 1. The body runs once: after the header row, the inner loop
			// consumes every remaining row, so the next MoveNext ends the loop.
			for (System.Collections.IEnumerator rowEnumerator = excelFile.Worksheets[worksheetNum - 1].Rows.GetEnumerator(); rowEnumerator.MoveNext(); )
			{
				BuildStudy((Excel.ExcelRow)rowEnumerator.Current);
				// export data in CSV file
				int nbVariables = m_study.variables.Count;
				try
				{
					// The CSV is written beside the source file and replaces any data files the
					// study had.
					String dataFile = Path.Combine(Path.GetDirectoryName(file), m_study.CsvDataFileName());
					m_study.dataFiles.Clear();
					m_study.dataFiles.Add(dataFile);
					using (TextWriter writer = new StreamWriter(dataFile, false, Encoding.UTF8))
					{
						while (rowEnumerator.MoveNext())
							AppendRow(writer, nbVariables, (Excel.ExcelRow)rowEnumerator.Current);
					}
				}
				catch (Exception ex)
				{
					// Write failures are shown in a message box instead of being thrown to the
					// caller.
					MessageBox.Show(ex.Message, "Excel", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}
	}
}
