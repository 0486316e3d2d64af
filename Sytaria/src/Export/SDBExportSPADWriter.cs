/*
 * Exports a study to a SPAD archive. Open writes a tab-separated metadata line and creates one
 * value writer per output column, plus a modality file per column of labelled variables; Write
 * then asks each column writer, in the same order, to append its value and a tab to a temporary
 * data file, ending the row. Close shuts the data file and zips the metadata, data and modality
 * files into the target file, deleting each temp file after it is added. Column order in metadata
 * and data stays aligned because both come from the same loop.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Export
{
	public class SDBExportSPADWriter : SDBExportWriter
	{
		/// <summary>
		/// Copy buffer for zipping, 1 MiB.
		/// </summary>
		private const int m_bufferLength = 1024*1024;

		// private variables
		private string m_metaFileName;
		private string m_dataFileName;
		private TextWriter m_dataWriter;
		private ArrayList m_writers = new ArrayList();

		/// <summary>
		/// Maps each temporary modality file to the column name it gets inside the archive.
		/// </summary>
		private Dictionary<string, string> m_models = new Dictionary<string, string>();
		/// <summary>
		/// Rows are written only at this level, which Build sets to 1.
		/// </summary>
		private int m_maxLevel;

		// constructor
		public SDBExportSPADWriter(SDBExportRequest request)
			: base(request)
			{}


		public override bool Open(TextWriter outputWriter = null)
		{
			// SPAD output is a zip archive built from temp files, so an outside writer is refused.
			if (outputWriter != null) throw new ArgumentException("Output cannot be redirected for SPAD");
			return Build();
		}

		public override void Close()
		{
			// The data file must be flushed and closed before BuildSDAFile reads it into the
			// archive.
			m_dataWriter.Close();
			BuildSDAFile();
		}

        public override void Write()
        {
            // edition : one line per observation at maximum level
            if (m_study.NQ == m_maxLevel)
            {
                // Each column writer appends its cell and a tab, so a row ends with a tab before
                // the line break.
                foreach (SDBExportVariableWriter writer in m_writers) writer.push(this);
                m_dataWriter.WriteLine();
            }
        }

		/// <summary>
		/// Cells reach the data file through the column writers, so this method writes nothing.
		/// </summary>
		public override void WriteValue(string value)
		{
		}

        // for each variable : first the meta
		private bool Build()
		{
            // init
			m_maxLevel = 1;

			if (! WriteMetaDataAndModels()) return false;

			return true;
		}


		private bool WriteMetaDataAndModels()
		{
			// Data and metadata go to temp files first and are only moved into the archive by
			// Close.
			m_dataFileName = Path.GetTempFileName();
			m_dataWriter = new StreamWriter(m_dataFileName, false);

			m_metaFileName = Path.GetTempFileName();
			using (TextWriter writer = new StreamWriter(m_metaFileName, false))
			{
				// write each variable
				foreach(SDBExportRequestVariable exportVariable in m_request.variables)
				{
					string baseName				= exportVariable.name;
					bool isMultiple				= exportVariable.variable.type == EVariableType.MULTIPLE;
					bool hasFormat				= (exportVariable.variable.vLabels != null);
					string spadType				= GetSpadType(exportVariable.variable.type, hasFormat);
					string spadRole				= GetSpadRole(exportVariable.variable.type, hasFormat);
					string hasFormatFlag		= hasFormat.ToString().ToLower();

					// A variable expands into dimension × values columns, values being nbValues
					// for MULTIPLE and 1 otherwise; e.g. dimension 3 and nbValues 2 give six
					// columns.
					if (exportVariable.variable.dimension > 1)
					{						
						for (int occurence = 0; occurence < exportVariable.variable.dimension; occurence++)
						{
							for (int value = 0; value < (isMultiple ? exportVariable.nbValues : 1); value++)
							{
								writer.WriteLine("{0}\t{1}\t{2}\t{3}", GetSpadVariableName(true, isMultiple, baseName, occurence, value), spadType, spadRole, hasFormatFlag);
								// The writer is added in the same order as its metadata line, so
								// the nth cell of each data row matches the nth metadata line.
								m_writers.Add(SDBExportSPADWritersFactory.newWriter(m_dataWriter, exportVariable, occurence, value));
							}
						}
					}
					else
					{
						for (int value = 0; value < (isMultiple ? exportVariable.nbValues : 1); value++)
						{
							writer.WriteLine("{0}\t{1}\t{2}\t{3}", GetSpadVariableName(false, isMultiple, baseName, 0, value), spadType, spadRole, hasFormatFlag);
							m_writers.Add(SDBExportSPADWritersFactory.newWriter(m_dataWriter, exportVariable, 0, value));
						}
					}

					//if a modality exists write a modality file for that variable
					if (hasFormat)
					{
						// Labelled variables get one modality file per column written above.
						WriteModality(exportVariable);
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Appends one-based suffixes, e.g. "Q", occurrence 1, value 0, both flags set, gives
		/// "Q_2_1"; with neither flag the base name is returned.
		/// </summary>
		private static string GetSpadVariableName(bool isDim, bool isMultiple, string baseName, int occurence, int value)
		{
			string output		= baseName;
			if (isDim)			output += string.Format("_{0}", occurence + 1);
			if (isMultiple)		output += string.Format("_{0}", value + 1);

			return output;
		}
		
		/// <summary>
		/// Labelled SIMPLE or MULTIPLE variables are typed as strings since their cells hold
		/// modality indices; unlabelled ones are integers.
		/// </summary>
		private static string GetSpadType(EVariableType variableType, bool hasFormat)
		{
			switch (variableType)
			{
				case EVariableType.NONE:		return "";
				case EVariableType.SIMPLE:		return hasFormat ? "string" : "Integer";
				case EVariableType.MULTIPLE:	return hasFormat ? "string" : "Integer";
				case EVariableType.NUMERIC:		return "Float";
				case EVariableType.TEXT:		return "String";
				case EVariableType.BASE:		return "Integer";
				default: return "";
			}
		}
		
		/// <summary>
		/// TEXT is categorical only when it has labels, otherwise textual.
		/// </summary>
		private string GetSpadRole(EVariableType variableType, bool hasFormat)
		{
			switch (variableType)
			{
				case EVariableType.NONE:		return "";
				case EVariableType.SIMPLE:		return "categorical";
				case EVariableType.MULTIPLE:	return "categorical";
				case EVariableType.NUMERIC:		return "continuous";
				case EVariableType.TEXT:		return hasFormat ? "categorical" : "textual";
				case EVariableType.BASE:		return "categorical";
				default: return "";
			}
		}

		private static string WriteModality(ArrayList simpleLabels)
		{
			// Each call creates a new temp file, so every column gets its own path and m_models
			// keys never clash.
			string modalityFile = Path.GetTempFileName();
			using(TextWriter writer = new StreamWriter(modalityFile))
			{
				Hashtable seen = new Hashtable();
				int index = 0;
				for (int i=0; i<simpleLabels.Count; i++)
				{
					// Labels are numbered from 0 in list order, a repeated value keeping its first
					// entry; the data writers turn values into these same indices.
					SDBLabel label = (SDBLabel)simpleLabels[i];
					if (seen.ContainsKey(label.values)) continue;
					seen.Add(label.values, null);
					writer.WriteLine("{0}\t{1}", index++, label.label);
				}
			}
			return modalityFile;
		}

		private void WriteModality(SDBExportRequestVariable exportVariable)
		{
			ArrayList simpleLabels = exportVariable.variable.vLabels.simpleLabels;
			// Only MULTIPLE variables have several value columns, matching the loop in
			// WriteMetaDataAndModels.
			int nbValues = exportVariable.variable.type == EVariableType.MULTIPLE ? exportVariable.nbValues : 1;

			if (exportVariable.variable.dimension > 1)
			{
				string baseName = exportVariable.name;
				for (int occurence = 0; occurence < exportVariable.variable.dimension; occurence++)
					for (int value = 0; value < nbValues; value++)
					{
						// Every column gets an identical copy of the label list, under its own
						// column name.
						string tempFile = WriteModality(simpleLabels);
						m_models.Add(tempFile, GetSpadVariableName(true, exportVariable.variable.type == EVariableType.MULTIPLE, baseName, occurence, value));
					}
			}
			else
			{
				for (int value = 0; value < nbValues; value++)
				{
					string tempFile = WriteModality(simpleLabels);
					m_models.Add(tempFile, GetSpadVariableName(false, exportVariable.variable.type == EVariableType.MULTIPLE, exportVariable.name, 0, value));
				}
			}
		}

		private void AddFileToZip(ZipOutputStream zipStream, string zipFileName, string sourceFile)
		{
			// A missing source file adds no entry.
			if (!File.Exists(sourceFile)) return;
			ZipEntry zipEntry = new ZipEntry(zipFileName);
			byte[] buffer = new byte[m_bufferLength];
			int currentStreamLength = 0;
			int totalStreamLength = 0;

			using (FileStream fileStream = File.OpenRead(sourceFile))
			{
				// The entry size is set before PutNextEntry so the archive header carries it.
				zipEntry.Size = fileStream.Length;
				zipStream.PutNextEntry(zipEntry);
				// Reads in 1 MiB chunks until the whole file length has been copied.
				while (totalStreamLength < fileStream.Length)
				{
					currentStreamLength = fileStream.Read(buffer, 0, m_bufferLength);
					zipStream.Write(buffer, 0, currentStreamLength);
					totalStreamLength += currentStreamLength;
				}
				zipStream.CloseEntry();
			}
		}

		/// <summary>
		/// Deletion failures are ignored so that a leftover temp file does not stop the archive
		/// being finished.
		/// </summary>
		private static void SafeFileDelete(string fileName)
		{
			try
			{
				File.Delete(fileName);
			}
			catch (Exception)
			{ }
		}

		private void BuildSDAFile()
		{
			string savePath = ((SDBExportSPADData)m_request.targetData).fileName;
			ZipOutputStream zipOutStream = null;
			try
			{
				zipOutStream = new ZipOutputStream(File.Create(savePath));
				// Highest compression level.
				zipOutStream.SetLevel(9);
				AddFileToZip(zipOutStream, "_META", m_metaFileName);
				SafeFileDelete(m_metaFileName);
				AddFileToZip(zipOutStream, "_DATA", m_dataFileName);
				SafeFileDelete(m_dataFileName);

				foreach (KeyValuePair<string, string> kv in m_models)
				{
					// Modality files sit under a MODALITY folder, each named after its column.
					AddFileToZip(zipOutStream, "MODALITY\\" + kv.Value, kv.Key);
					SafeFileDelete(kv.Key);
				}
			}
			finally
			{
				// Finishing and closing in finally writes the archive directory even when adding a
				// file throws; the exception still propagates.
				zipOutStream?.Finish();
				zipOutStream?.Close();
			}
		}
	}


	/// <summary>
	/// Picks the column writer for a variable's type; types with no case, NONE included, get null.
	/// </summary>
	public class SDBExportSPADWritersFactory
	{
		public static SDBExportVariableWriter newWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence, int valueIndex)
		{
			SDBExportVariableWriter writer = null;
			switch (exportVariable.variable.type)
			{
				case EVariableType.SIMPLE:
					writer = new SDBExportVariableSimpleWriter(dataWriter, exportVariable, occurence);
					break;
				case EVariableType.MULTIPLE:
					writer = new SDBExportVariableMultipleWriter(dataWriter, exportVariable, occurence, valueIndex);
					break;
				case EVariableType.NUMERIC:
					writer = new SDBExportVariableNumericWriter(dataWriter, exportVariable, occurence);
					break;
				case EVariableType.TEXT:
					writer = new SDBExportVariableTextWriter(dataWriter, exportVariable, occurence);
					break;
				case EVariableType.BASE:
					writer = new SDBExportVariableBaseWriter(dataWriter, exportVariable, occurence);
					break;
				default:
					break;
			}
			return writer;
		}

		/// <summary>
		/// Common part of the column writers: holds the shared data writer and, for labelled
		/// variables, a map from raw value to modality index.
		/// </summary>
		protected class SDBExportVariableSPADWriter : SDBExportVariableWriter
		{
			protected bool m_hasModality;
			protected TextWriter m_dataWriter;
			protected Hashtable m_valueToIndex = new Hashtable();

			public SDBExportVariableSPADWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence)
				: base(exportVariable, occurence)
			{
			  try
			  {
                m_dataWriter = dataWriter;

                // The map is built once here, not on every row.
                m_hasModality = m_variable.vLabels != null;

                // if variable has modalities, create value-to-index map
                if (m_hasModality)
                {
                    ArrayList labels = exportVariable.variable.vLabels.simpleLabels;
                    int index = 0;
                    // SIMPLE and MULTIPLE case :  Long : modality key
                    if (exportVariable.variable.type == EVariableType.SIMPLE || exportVariable.variable.type == EVariableType.MULTIPLE)
                    {
                        foreach (SDBLabel label in labels)
                        {
                            // SIMPLE and MULTIPLE labels are keyed as Int32 so they match the int
                            // cast of the current value in push.
                            int value = Convert.ToInt32(label.values);
                            if (!m_valueToIndex.ContainsKey(value))
                            {
                                m_valueToIndex.Add(value, index++);
                            }
                        }
                    }
                    // TEXT case : data value
                    else if (exportVariable.variable.type == EVariableType.TEXT)
                    {
                        foreach (SDBLabel label in labels)
                        {
                            // TEXT labels are keyed by their raw values object, compared with the
                            // string value read in push.
                            if (!m_valueToIndex.ContainsKey(label.values))
                            {
                                m_valueToIndex.Add(label.values, index++);
                            }
                        }
                    }
                }
              }
              catch (Exception)
              {
                throw;
              }
			}
		}

		protected class SDBExportVariableSimpleWriter : SDBExportVariableSPADWriter
		{
			public SDBExportVariableSimpleWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence)
				: base(dataWriter, exportVariable, occurence)	
			{
			}

			public override void push(SDBExportWriter writer)
			{
				// An NA value, or a labelled value missing from the map, leaves the cell empty but
				// still writes its tab, keeping columns aligned.
				if (!m_variable.NA)
				{
					int value = (int)m_variable.currentValue[0];
					if (m_hasModality)
					{
						if (m_valueToIndex.ContainsKey(value))
						{
							m_dataWriter.Write((int)m_valueToIndex[value]);
						}
					}
					else
					{
						m_dataWriter.Write(value);
					}
				}
				m_dataWriter.Write("\t");
			}
		}
		protected class SDBExportVariableMultipleWriter : SDBExportVariableSPADWriter
		{
			private readonly int m_valueIndex = 0;

			// constructor
			public SDBExportVariableMultipleWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence, int valueIndex)
				: base(dataWriter, exportVariable, occurence)
			{
				m_valueIndex = valueIndex;
			}

			public override void push(SDBExportWriter writer)
			{
				// Each writer handles one position in the current value list; if fewer values are
				// present, e.g. two values for a third column, the cell is left empty.
				if (!m_variable.NA && m_valueIndex < m_variable.currentValue.Count)
				{
					int value = (int)m_variable.currentValue[m_valueIndex];

					if (m_hasModality)
					{
						if (m_valueToIndex.ContainsKey(value))
						{
							m_dataWriter.Write((int)m_valueToIndex[value]);
						}
					}
					else
					{
						m_dataWriter.Write(value);
					}
				}
				m_dataWriter.Write("\t");
			}
		}
		protected class SDBExportVariableNumericWriter : SDBExportVariableSPADWriter
		{
			public SDBExportVariableNumericWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence)
				: base(dataWriter, exportVariable, occurence)
			{
			}

			public override void push(SDBExportWriter writer)
			{
                if (!m_variable.NA)
                {
                    double value = (double)m_variable.currentValue[0];
                    // The number is formatted with the current culture and any comma turned into a
                    // dot, e.g. "3,5" becomes "3.5".
                    m_dataWriter.Write(value.ToString().Replace(",", "."));      // Dot instead of comma for Spad
				}
				m_dataWriter.Write("\t");
			}
		}
		protected class SDBExportVariableTextWriter : SDBExportVariableSPADWriter
		{
			public SDBExportVariableTextWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence)
				: base(dataWriter, exportVariable, occurence)
			{
			}

			public override void push(SDBExportWriter writer)
			{
				if (!m_variable.NA)
				{
					string value = (string)m_variable.currentValue[0];
					if (m_hasModality)
					{
						if (m_valueToIndex.ContainsKey(value))
						{
							m_dataWriter.Write((int)m_valueToIndex[value]);
						}
					}
					else
					{
						// Tabs and line breaks would split the cell or the row, so they become
						// spaces.
						m_dataWriter.Write(value?.Replace("\t", " ").Replace("\r", " ").Replace("\n", " "));
					}
				}
				m_dataWriter.Write("\t");
			}
		}
		protected class SDBExportVariableBaseWriter : SDBExportVariableSPADWriter
		{
			public SDBExportVariableBaseWriter(TextWriter dataWriter, SDBExportRequestVariable exportVariable, int occurence)
				: base(dataWriter, exportVariable, occurence)
			{
			}

			public override void push(SDBExportWriter writer)
			{
				// Writes 1 when the variable has a value and 0 when it is NA.
				int value = m_variable.NA ? 0 : 1;
				m_dataWriter.Write(value);
				m_dataWriter.Write("\t");
			}
		}
	}
}
