/*
 * Represents a request to apply a model file to a study. It stores the model file path, the ID
 * variable name, a title and a date. It reads the model's response and explanatory variables and
 * their utility tables, then writes one prediction row per study record. Load and ToXML save and
 * restore the request as XML, with InnerLoad and InnerToXML as hooks for subclasses.
 * StartTransaction, Commit and Rollback save and restore the editable fields through matching
 * Inner hooks. Execute calls LoadUtilities, then Check, then Process, and keeps the loaded arrays,
 * m_U and m_level protected so a subclass can run its own Process on them.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;

using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Rescut
{
	/// <summary>
	/// Represent a request of use of a model.
	/// </summary>
	public class SDBRescutModelUsingRequest : SDBRescutModelRequest
	{
		protected static char[] _semicolon = new char[] {';'};

		// model file name
        protected string m_id;
        /// <summary>
        /// Path of the model file opened by LoadUtilities. m_id above is used by Check as the name
        /// of the study variable that supplies each row's ID.
        /// </summary>
        protected string m_sourceModel;

		// copy of model file name for rollback
        protected string m_copyTitle;
        /// <summary>
        /// Snapshots taken by StartTransaction and written back by Rollback.
        /// </summary>
        protected string m_copyId;
        protected string m_copySourceModel;

		// model utility functions
		protected double[,][][] m_U = null;
		/// <summary>
		/// Filled by LoadUtilities in model-file order, with m_U above indexed [response,
		/// explanatory][response code][explanatory code]. Execute sets the two variable arrays back
		/// to null after each run.
		/// </summary>
		protected SDBRescutExplanatoryVariable[] m_vRescutExplanatoryVariables = null;
        protected SDBRescutResponseVariable[] m_vRescutResponseVariables = null;
        /// <summary>
        /// Resolved by Check from m_id, and Process writes its first current value at the start of
        /// each row.
        /// </summary>
        protected SDBVariable m_vID = null;

		// arena level ( in case of secondary repetition )
		protected int m_level;

		// generator
		protected static Random m_randomGenerator = new Random();

        public string ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string SourceModel
        {
            get
            {
                return m_sourceModel;
            }
            set
            {
                m_sourceModel = value;
            }
        }

        public SDBRescutModelUsingRequest(SDBStudy study) : base(study)
		{
		}

		/// <summary>
		/// Write xml representation of request to <paramref name="xmlWriter"/>.
		/// </summary>
		/// <param name="xmlWriter">XML target file.</param>
		protected virtual void InnerToXML(XmlTextWriter xmlWriter)
		{
            //NOP to override
		}

		/// <summary>
		/// Writes date, title, source and id as attributes, then lets the subclass add child
		/// content before the element closes. The attribute names match those Load reads.
		/// </summary>
		public override void ToXML(XmlTextWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("rescutModelRequest");
			xmlWriter.WriteAttributeString("date", m_date.ToShortDateString());
			xmlWriter.WriteAttributeString("title", m_title);
            xmlWriter.WriteAttributeString("source", m_sourceModel);
            xmlWriter.WriteAttributeString("id", m_id);

			InnerToXML(xmlWriter);

			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Load settings specific to derived class.
		/// </summary>
		/// <param name="xmlRescutModelRequest">XML Object.</param>
		protected virtual void InnerLoad(System.Xml.XmlNode xmlRescutModelRequest)
		{
			//NOP to override
		}

		/// <summary>
		/// Loads settings from an XML object.
		/// </summary>
		/// <param name="xmlRescutModelRequest">XMLNode containing settings.</param>
		public override void Load(System.Xml.XmlNode xmlRescutModelRequest)
		{
			// Reads the same four attributes ToXML writes, then hands the whole node to the
			// subclass hook.
			m_date                     = SDBXmlReader.GetShortDate(xmlRescutModelRequest, "date");
			m_title                    = SDBXmlReader.GetString(xmlRescutModelRequest, "title");
            m_sourceModel              = SDBXmlReader.GetString(xmlRescutModelRequest, "source");
            m_id                       = SDBXmlReader.GetString(xmlRescutModelRequest, "id");

			InnerLoad(xmlRescutModelRequest);
		}

		/// <summary>
		/// Copies the title, model path and ID variable name only. Subclasses with extra state
		/// override this.
		/// </summary>
		public override SDBRescutModelRequest Clone()
		{
			SDBRescutModelUsingRequest clone  = new SDBRescutModelUsingRequest(m_study);
			clone.title                       = m_title;
			clone.SourceModel                 = m_sourceModel;
			clone.ID                          = m_id;

			return clone;
		}

		public virtual void InnerStartTransaction()
		{
			//NOP
		}

		/// <summary>
		/// Only the first call of a transaction saves the fields, so nested starts keep the
		/// original snapshot. InnerStartTransaction lets a subclass save its own state at the same
		/// moment.
		/// </summary>
		public override void StartTransaction()
		{
			if (!inTransaction)
			{
				inTransaction = true;
				// save current model parameters
				m_copyTitle         = m_title;
                m_copySourceModel   = m_sourceModel;
				m_copyId            = m_id;

				InnerStartTransaction();
			}
		}

		public virtual void InnerCommit()
		{
			//NOP
		}

		public override void Commit()
		{
			if (inTransaction)
			{
				InnerCommit();
				inTransaction = false;
			}
		}

		public virtual void InnerRollback()
		{
			//NOP
		}

		/// <summary>
		/// The flag is cleared before restoring, and a rollback outside a transaction does nothing.
		/// The subclass restores its own state last.
		/// </summary>
		public override void Rollback()
		{
			if (inTransaction)
			{
				inTransaction = false;
				//restore saved values
				m_title         = m_copyTitle;
                m_sourceModel   = m_copySourceModel;
                m_id            = m_copyId;

				InnerRollback();
			}
		}

		/// <summary>
		/// SIMPLE and MULTIPLE labels are semicolon-separated integers: "1;2;3" gives [1, 2, 3],
		/// and a non-number throws. Other types use double-quoted strings in which a backslash
		/// takes the next character literally and a semicolon counts only inside quotes. For
		/// example, "yes";"a\"b" gives [yes, a"b].
		/// </summary>
		private ArrayList ParseCodes(EVariableType variableType, string labels)
		{
			ArrayList codes = new ArrayList();

			if ( (variableType == EVariableType.SIMPLE) || (variableType == EVariableType.MULTIPLE))
			{
				foreach (string value in labels.Split(_semicolon))
					codes.Add(Convert.ToInt32(value));
			}
			else
			{
				int index = 0;
				StringBuilder str = null;

				while (index < labels.Length)
				{
					switch (labels[index])
					{
						case '"':
							if (str == null)
								str = new StringBuilder();
							else
							{
								codes.Add(str.ToString());
								str = null;
							}
							break;
						case '\\':
							str.Append(labels[++index]);
							break;
						case ';':
							if (str != null)
								str.Append(labels[index]);
							break;
						default:
							str.Append(labels[index]);
							break;
					}
					index++;
				}
			}
			
			return codes;
		}

        /// <summary>
        /// With checkStudy set, any study variable error stops the run. Otherwise it resolves the
        /// ID variable and sets m_level to the highest level among it and all model variables, so
        /// it needs LoadUtilities to have filled the arrays first. For example, an ID at level 1
        /// and an explanatory variable at level 2 give m_level 2, and only records with NQ 2
        /// produce rows. A study without levels uses 1.
        /// </summary>
        protected bool Check(bool checkStudy)
		{
			if (checkStudy)
			{
				m_study.CheckVariables(true);

				if (m_study.errors.Count > 0)
				{
					SDBMessages.DisplayError(m_study.title, "Study.Errors.HasErrors", null);
					return false;
				}
			}

			m_vID = m_study.GetVariable(m_id);
			if (m_vID == null)
			{
				SDBMessages.DisplayError(m_title, "Rescut.Errors.InvalidIDVariable", new string[] {m_id});
				return false;
			}

			if (m_study.hasLevels)
			{
				m_level = m_vID.level;

				foreach (SDBRescutExplanatoryVariable exp in m_vRescutExplanatoryVariables)
				{
					if (exp.variable.level > m_level)
						m_level = exp.variable.level;
				}

				foreach (SDBRescutResponseVariable resp in m_vRescutResponseVariables)
				{
					if (resp.variable.level > m_level)
						m_level = resp.variable.level;
				}
			}
			else
				m_level = 1;

			return true;
		}

		void DisplayParsingError(int lineno)
		{
			SDBMessages.DisplayError(m_title, "Rescut.Failed.FileParsingError", new string[] {lineno.ToString()});
		}

		/// <summary>
		/// The header line must have exactly two semicolon fields, the second being the variable
		/// count. Each following line holds name;type;formatted and, when formatted is true, the
		/// code labels. The name must exist in the study, and the type must parse to something
		/// other than NONE and equal the study variable's type. A format error shows a message with
		/// the line number and returns null, while a non-numeric count throws to the caller.
		/// </summary>
		private ArrayList BuildVariables(StreamReader reader, string line, ref int lineno, ISDBRescutVariableFactory variableFactory)
		{
			ArrayList vRescutVariables = new ArrayList();

			string[] args = line.Split(_semicolon);
			if (args.Length != 2)
			{
				DisplayParsingError(lineno);
				return null;
			}

			int nbVariables = Convert.ToInt32(args[1]);
			for (int i=0; i < nbVariables; i++)
			{
				line = reader.ReadLine();
				lineno++;
				if (line == null)
				{
					DisplayParsingError(lineno);
					return null;
				}

				// get variable name
				int index = 0;
				int fieldEnd = line.IndexOf(';');
				if (fieldEnd == -1)
				{
					DisplayParsingError(lineno);
					return null;
				}
				string name = line.Substring(0, fieldEnd);
				SDBVariable vSup = m_study.GetVariable(name);
				if (vSup == null)
				{
					SDBMessages.DisplayError(m_title, "Rescut.Failed.VariableNotFound", new string[] {name});
					return null;
				}
				index = fieldEnd + 1;

				// get variable type
				fieldEnd = line.IndexOf(';', index);
				if (fieldEnd == -1)
				{
					DisplayParsingError(lineno);
					return null;
				}
				string sType = line.Substring(index, fieldEnd - index);
				EVariableType type = SDBVariable.StringToType(sType);
				if (type == EVariableType.NONE)
				{
					DisplayParsingError(lineno);
					return null;
				}
				if (type != vSup.type)
				{
					SDBMessages.DisplayError(m_title, "Rescut.Failed.InvalidVariableType", new string[] {name, sType});
					return null;
				}
				index = fieldEnd + 1;

				// get if explanatory variable is formatted
				fieldEnd = line.IndexOf(';', index + 1);
				// The search starts one past the field start. With no later semicolon, the flag
				// runs to the end of the line.
				if (fieldEnd == -1)
					fieldEnd = line.Length;
				string formatted = line.Substring(index, fieldEnd - index);
				index = fieldEnd + 1;
				
				// Formatted variables get their code labels from the rest of the line. For
				// example, "Q1;<type>;true;1;2;3" passes "1;2;3" to ParseCodes.
				if (formatted.Equals("true", StringComparison.InvariantCultureIgnoreCase))
				{
					ArrayList labels = ParseCodes(type, line.Substring(index));
					if (labels == null)
						return null;
					vRescutVariables.Add(variableFactory.New(vSup, labels));
				}
				else
					vRescutVariables.Add(variableFactory.New(vSup));	
			}

			return vRescutVariables;
		}

		/// <summary>
		/// Drops everything up to and including the first semicolon, and returns a line without one
		/// unchanged.
		/// </summary>
		private string SkipVariableName(string line)
		{
			int index = line.IndexOf(';');
			if (index >= 0)
				return line.Substring(index + 1);
			return line;
		}

		/// <summary>
		/// A quoted code is skipped up to its closing quote, honouring backslash escapes, plus the
		/// following separator. For example, "a;b";x gives x, and an unclosed quote gives an empty
		/// string. An unquoted code is skipped up to the first semicolon. Callers must not pass an
		/// empty line.
		/// </summary>
		private string SkipFormatCode(string line)
		{
			int i;
			if (line[0] == '"')
			{
				for (i = 0; i < line.Length; i++)
				{
					switch (line[i])
					{
						case '"':
							if (i >= 1)
								return line.Substring(Math.Min(i + 2, line.Length));
							break;
						case '\\':
							i++;
							break;
					}
				}
				return "";
			}
			i = line.IndexOf(';');
			if (i >= 0)
				return line.Substring(i + 1);
			return line;
		}

        /// <summary>
        /// Skips lines until one starts with NBExplanatoryVariables and builds the explanatory
        /// variables from there. Reaching the end of the file or any parse failure returns null
        /// without a message.
        /// </summary>
        public ArrayList LoadExplanatoryVariables(string sourceModel)
        {
            int lineno = 0;

            try
            {
                using (StreamReader reader = new StreamReader(sourceModel))
                {
                    string line = null;

                    do
                    {
                        line = reader.ReadLine();
                        lineno++;
                    } while (!line.StartsWith("NBExplanatoryVariables"));

                    return BuildVariables(reader, line, ref lineno, new SDBRescutExplanatoryVariableFactory());
                }
            }
            catch
            {
                return null;
            }

        }

		/// <summary>
		/// Expects a first line starting with NBResponseVariables and its variable lines, then a
		/// line starting with NBExplanatoryVariables and its lines, then the utility rows. If a
		/// header is missing, its list stays null and the m_U allocation throws, which the catch
		/// reports as a parsing error. m_U gets one table per response/explanatory pair, sized
		/// response codes by explanatory codes: a 3-code response and a 4-code explanatory give
		/// three arrays of four zeros.
		/// </summary>
		protected bool LoadUtilities()
		{
			int lineno = 0;

			try
			{
				ArrayList vRescutExplanatoryVariables = null;
                ArrayList vRescutResponseVariables = null;
				using (StreamReader reader = new StreamReader(m_sourceModel))
				{
					string line = reader.ReadLine();
					lineno++;
					if (line.StartsWith("NBResponseVariables"))
                    {
						vRescutResponseVariables = BuildVariables(reader, line, ref lineno, new SDBRescutResponseVariableFactory());
                        if (vRescutResponseVariables == null)
                            return false;
                    }


					line = reader.ReadLine();
					lineno++;
					if (line.StartsWith("NBExplanatoryVariables"))
                    {
						vRescutExplanatoryVariables = BuildVariables(reader, line, ref lineno, new SDBRescutExplanatoryVariableFactory());
                        if (vRescutExplanatoryVariables == null)
							return false;
                    }

					// allocate U
					m_U = new double[vRescutResponseVariables.Count, vRescutExplanatoryVariables.Count][][];
					// for each response variable
					for (int indexRep = 0; indexRep < vRescutResponseVariables.Count; indexRep++)
					{
                        SDBRescutResponseVariable resp = vRescutResponseVariables[indexRep] as SDBRescutResponseVariable;
						// for each explanatory variable
						for (int indexExp = 0; indexExp < vRescutExplanatoryVariables.Count; indexExp++)
						{
							SDBRescutExplanatoryVariable exp = vRescutExplanatoryVariables[indexExp] as SDBRescutExplanatoryVariable;
							// for each response level
							m_U[indexRep, indexExp] = new double[resp.nbCodes][];
							for (int indexCodeRep = 0; indexCodeRep < resp.nbCodes; indexCodeRep++)
								// for each explanatory level
								m_U[indexRep, indexExp][indexCodeRep] = new double[exp.nbCodes];
						}
					}

					// Rows are read with the explanatory variable in the outer loop, then the
					// response, then the response code. For example, two explanatory variables and
					// a response with codes 2 and 1 give six rows. Each row is name;code;name
					// followed by at least nbCodes utilities in SDBConfiguration.ci format, and
					// extra values are ignored.
					for (int indexExp = 0; indexExp < vRescutExplanatoryVariables.Count; indexExp++)
					{
						for (int indexRep = 0; indexRep < vRescutResponseVariables.Count; indexRep++)
						{
							SDBRescutResponseVariable resp = vRescutResponseVariables[indexRep] as SDBRescutResponseVariable;
							// for each response level
							for (int indexCodeRep = 0; indexCodeRep < resp.nbCodes; indexCodeRep++)
							{
								line = reader.ReadLine(); lineno++;
								// An empty row leaves that response code's utilities at zero but
								// still uses up its place in the order.
								if (line.Length > 0)
								{
									line = SkipVariableName(line);
									line = SkipFormatCode(line);
									line = SkipVariableName(line);

									string[] arr = line.Split(_semicolon);
									SDBRescutExplanatoryVariable exp = vRescutExplanatoryVariables[indexExp] as SDBRescutExplanatoryVariable;
									for (int indexCodeExp = 0; indexCodeExp < exp.nbCodes; indexCodeExp++)
										m_U[indexRep, indexExp][indexCodeRep][indexCodeExp] = Convert.ToDouble(arr[indexCodeExp], SDBConfiguration.ci);
								}
							}
						}
					}

                    // The variable arrays are set only after every row has parsed, while m_U has
                    // already been replaced above.
                    m_vRescutExplanatoryVariables = (SDBRescutExplanatoryVariable[])vRescutExplanatoryVariables.ToArray(typeof(SDBRescutExplanatoryVariable));
                    m_vRescutResponseVariables    = (SDBRescutResponseVariable[])vRescutResponseVariables.ToArray(typeof(SDBRescutResponseVariable));
				}

				return true;
			}
			catch (System.Exception)
			{
				// Any exception, including missing values in a row, is reported with the number of
				// the last line read.
				SDBMessages.DisplayError(m_title, "Rescut.Failed.FileParsingError", new string[] {lineno.ToString()});
				return false;
			}
		}

		/// <summary>
		/// Result path in the study repository: R, the three-digit study number, an underscore, the
		/// encoded title and .csv. For example, study 12 gives a name starting R012_.
		/// </summary>
		private string OutputFileName()
		{
			string fileName = String.Format("R{0:000}_{1}.csv", m_study.number, SDBStreamReader.EncodeToFileName(m_title));
			return System.IO.Path.Combine(m_study.repository, fileName);
		}

		private string EscapeString(string org)
		{
			if (org == null)
				return "";

			return "\"" + org.Replace("\"", "\\\"") + "\"";
		}

		/// <summary>
		/// Writes no header, just one row per record whose NQ equals m_level: the ID value followed
		/// by one field per response variable. Output goes to a temp file that replaces outputFile
		/// only when the last data file finishes. A failing data file is reported, and the
		/// remaining files are still read.
		/// </summary>
		private void Process(string outputFile)
		{
			int nbVariablesResponse = m_vRescutResponseVariables.Length;
			int nbVariablesExplanatory = m_vRescutExplanatoryVariables.Length;
            SDBRescutExplanatoryVariable currentExp;

			string tempFile = Path.GetTempFileName();
			TextWriter writer = null;
			bool bProcessed = false;

			//boucler sur les fichiers de donnees.
			m_study.ResetScripts();
			m_study.RunBeginScripts();
			m_study.OpenUsedLinks();

			try
			{
				writer = new StreamWriter(tempFile, false);
				foreach (string dataPath in m_study.dataFiles)
				{
					SDBDataReader dataReader = null;
					try
					{
						dataReader = SDBDataReader.GetStream(m_study, dataPath, true);
						if (dataReader != null)
						{
							while (dataReader.Read() && !m_canceled)
							{
								// Counts every record read, including those the level filter
								// skips.
								m_processed++;
								// filter on arena level
								if (m_study.NQ == m_level)
								{
									writer.Write((string) m_vID.currentValue[0]);

									// for all response variables
									for (int indexRep = 0; indexRep < nbVariablesResponse; indexRep++)
									{
										SDBRescutResponseVariable currentRep = m_vRescutResponseVariables[indexRep];
										bool bParsed = true;

										if (currentRep.isFormatted)
										{
											// For each response code, averages m_U[response,
											// explanatory][code][explanatory code] over every
											// non-NA explanatory value found in that variable's
											// codes. For example, utilities 0.2 and 0.6 give 0.4.
											// With no match the mean is NaN.
											double[] codesSum = new double[currentRep.nbCodes];

											for (int indexCode = 0; indexCode < currentRep.nbCodes; indexCode++)
											{
												codesSum[indexCode] = 0.0;
												double nbVariablesToUse = 0.0;
												for (int indexExp = 0; indexExp < nbVariablesExplanatory; indexExp++)
												{
                                                    currentExp = m_vRescutExplanatoryVariables[indexExp];

													if (!currentExp.variable.NA)
													{
														foreach (Object oneValue in currentExp.variable.currentValue)
															if (currentExp.codes.ContainsKey(oneValue))
															{
                                                                codesSum[indexCode] += m_U[indexRep, indexExp][indexCode][(int)currentExp.codes[oneValue]];
																nbVariablesToUse++;
															}
													}
												}
												if (nbVariablesToUse == 0)
													codesSum[indexCode] = Double.NaN;
												else
													codesSum[indexCode] = codesSum[indexCode] / nbVariablesToUse;
											}

											switch (currentRep.variable.type)
											{
												case EVariableType.BASE :
												{
                                                    // Writes 1 when the first code's mean is below a
                                                    // uniform draw in [0,1) and 0 otherwise. A NaN mean
                                                    // compares false and gives 0.
                                                    if (codesSum[0] < m_randomGenerator.NextDouble())
														writer.Write(";1");
													else
														writer.Write(";0");
													break;
												}
												case EVariableType.SIMPLE :
												{
													double sum = 0.0;
                                                    // Walks the running sum of means until it exceeds
                                                    // the draw. Means 0.2, 0.5, 0.3 and a draw of 0.6
                                                    // stop at the second code, where the sum is 0.7. If
                                                    // the sum never exceeds the draw, as with NaN means,
                                                    // the last code is written.
                                                    double target = m_randomGenerator.NextDouble();
													for (int indexCode = 0; indexCode < currentRep.nbCodes; indexCode++)
													{
														sum += codesSum[indexCode];
														if (target < sum)
														{
															writer.Write(String.Format(";{0}", currentRep.codesList[indexCode]));
															bParsed = false;
															break;
														}
													}

													if (bParsed)
														writer.Write(String.Format(";{0}", currentRep.codesList[currentRep.nbCodes - 1]));
													break;
												}
												case EVariableType.MULTIPLE :
												{
													// Each code is set independently with probability
													// equal to its mean, at slot code value minus 1, so
													// code values must run from 1 to maxCodes. The flags
													// form one field of digits, for example 1010 for
													// codes 1 and 3 out of four.
													int[] values = new int[currentRep.maxCodes];
													for (int indexCode = 0; indexCode < currentRep.nbCodes; indexCode++)
													{
                                                        if (m_randomGenerator.NextDouble() < codesSum[indexCode])
															values[(int) currentRep.codesList[indexCode] - 1] = 1;
													}

													writer.Write(";");
													for (int indexCode = 0; indexCode < currentRep.maxCodes; indexCode++)
													{
														writer.Write(values[indexCode]);
													}

													break;
												}
											}
										}
										else
										{
											// Unformatted responses use only the first utility row
											// of each table. A base response writes 1 with
											// probability equal to the mean, and 0 when nothing
											// matched. Other types write the mean with five
											// decimals and a dot separator, or an empty field when
											// nothing matched.
											double sumOfCodes = 0.0;
											double nbVariablesToUse = 0.0;

											for (int indexExp = 0; indexExp < nbVariablesExplanatory; indexExp++)
											{
                                                currentExp = m_vRescutExplanatoryVariables[indexExp];

												if (!currentExp.variable.NA)
												{
													foreach (Object oneValue in currentExp.variable.currentValue)
														if (currentExp.codes.ContainsKey(oneValue))
														{
															sumOfCodes += m_U[indexRep, indexExp][0][(int) currentExp.codes[oneValue]];
															nbVariablesToUse++;
														}
												}
											}

											if (currentRep.variable.type == EVariableType.BASE)
											{
												if (nbVariablesToUse != 0 && m_randomGenerator.NextDouble() < (sumOfCodes /  nbVariablesToUse))
													writer.Write(";1");
												else
													writer.Write(";0");
											}
											else
												if (nbVariablesToUse == 0)
													writer.Write(";");
												else
													writer.Write(String.Format(";{0:0.00000}", sumOfCodes /  nbVariablesToUse).Replace(',','.'));
										}
                                    }
									writer.WriteLine();
								}
							}
						}
						// Set per file, so only the last file's outcome decides whether the temp
						// file is copied. Cancelling still counts as success.
						bProcessed = true;
					}
					catch (System.Exception)
					{
						bProcessed = false;
						//rien dans le fichier cible
						SDBMessages.DisplayError(m_title, "Rescut.Failed.WriteResult", new string[] {outputFile});
					}
					finally
					{
						if (dataReader != null)
							dataReader.Close();
					}
				}
			}
			catch (System.Exception)
			{
				//rien dans le fichier cible
				SDBMessages.DisplayError(m_title, "Rescut.Failed.WriteResult", new string[] {outputFile});
			}
			finally
			{
				if (writer != null)
					writer.Close();
				m_study.CloseUsedLinks();

				if (bProcessed)
				{
					File.Copy(tempFile, outputFile, true);
					File.Delete(tempFile);
				}
			}
		}

		/// <summary>
		/// Runs synchronously. A failed load or check resets m_running and writes nothing. The
		/// variable arrays and ID variable are dropped afterwards, so the next run rereads the
		/// model file.
		/// </summary>
		public override void Execute()
		{
			m_canceled = false;
			m_running  = true;
			m_started  = true;
			m_processed = 0;

			if (!LoadUtilities())
			{
				m_running = false;
				return;
			}

			if (!Check(true))
			{
				m_running = false;
				return;
			}

			string tempFile = OutputFileName();
			Process(tempFile);

			m_vRescutExplanatoryVariables = null;
			m_vRescutResponseVariables    = null;
			m_vID                         = null;

			m_running = false;
		}
	}
}
