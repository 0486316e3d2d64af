/*
 * Runs a model-based simulation. For each study record at the chosen level, it takes each
 * explanatory variable in turn and swaps it for a constant built from a user-set target value. It
 * then predicts every response variable from the model utilities and writes the predictions to a
 * semicolon-separated file. The targets form a name-to-value dictionary that is loaded from and
 * saved to the request XML, and the transaction hooks copy them aside so a rollback can restore
 * them. Execute reuses the base class's model loading and study check, then Process builds the
 * constants, streams every data file through the prediction and moves the finished temp file into
 * the study repository.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Sytaria.Misc;
using Sytaria.Study;
using System.Xml;
using Sytaria.Utils;

namespace Sytaria.Rescut
{
	public class SDBRescutModelSimulationRequest : SDBRescutModelUsingRequest
	{
		// target values for explanatory variables
		private IDictionary<string, string> m_targets = new Dictionary<string, string>();
		// copy of request for rollback
        private IDictionary<string, string> m_copyTargets = new Dictionary<string, string>();

        public SDBRescutModelSimulationRequest(SDBStudy study) : base(study)
		{
		}

        /// <summary>
        /// Returns the live dictionary, not a copy, so a caller that edits it changes what the next
        /// run and the next save use. Keys are matched against explanatory variable names in
        /// Process.
        /// </summary>
        public IDictionary<string, string> Targets
        {
            get
            {
                return m_targets;
            }
        }

		/// <summary>
		/// Reads each child of the first targets element as a variable/value pair, and any later
		/// targets element is ignored. A repeated variable keeps its last value, and entries
		/// already in the dictionary stay unless overwritten, because the dictionary is not cleared
		/// here.
		/// </summary>
		protected override void InnerLoad(System.Xml.XmlNode xmlRescutModelRequest)
		{
			// load this simulation specific info
			foreach (XmlNode child in xmlRescutModelRequest.ChildNodes)
			{
				if (child.Name.Equals("targets"))
				{
					foreach (XmlNode grandChild in child.ChildNodes)
					{
						string disc = SDBXmlReader.GetString(grandChild, "variable");
						string val  = SDBXmlReader.GetString(grandChild, "value");
						m_targets[disc] = val;
					}
					break;
				}
			}
		}

		/// <summary>
		/// Writes one target element per entry, with variable and value under the same names
		/// InnerLoad reads. The base ToXML nests this inside the request element.
		/// </summary>
		protected override void InnerToXML(XmlTextWriter xmlWriter)
		{
			xmlWriter.WriteStartElement("targets");
			foreach (KeyValuePair<string, string> kvp in m_targets)
			{
				xmlWriter.WriteStartElement("target");
				xmlWriter.WriteAttributeString("variable", kvp.Key);
				xmlWriter.WriteAttributeString("value", kvp.Value);
				xmlWriter.WriteEndElement();
			}
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// Called by the base StartTransaction only when no transaction is open, so a nested start
		/// cannot overwrite the snapshot. Copying the pairs is enough because string values are
		/// immutable and entries are only ever replaced.
		/// </summary>
		public override void InnerStartTransaction()
		{
			// save targets
			m_copyTargets.Clear();
			
            foreach(var kvp in m_targets)            
            {
                m_copyTargets.Add(kvp);
            }
		}

		/// <summary>
		/// Drops every entry added since the transaction began and refills from the snapshot. The
		/// snapshot stays until the next StartTransaction clears it.
		/// </summary>
		public override void InnerRollback()
		{
            m_targets.Clear();
			//restore
			
            foreach(var kvp in m_copyTargets)           
            {
                m_targets.Add(kvp);
            }

		}

		public override void InnerCommit()
		{
			//just forget values
			m_copyTargets.Clear();
		}

		/// <summary>
		/// Result path in the study repository: S, the study number padded to three digits, an
		/// underscore, the encoded title and .csv. For study 7 the name starts with S007_, unlike
		/// the R prefix the base class uses.
		/// </summary>
		private string OutputFileName()
		{
			string fileName = String.Format("S{0:000}_{1}.csv", m_study.number, SDBStreamReader.EncodeToFileName(m_title));
			return Path.Combine(m_study.repository, fileName);
		}

		private string OutputFileName(string explanatoryVariableName, string target)
		{
			string fileName = String.Format("S{0:000}_{1}_{2}_{3}.csv", m_study.number, SDBStreamReader.EncodeToFileName(m_title), SDBStreamReader.EncodeToFileName(explanatoryVariableName), SDBStreamReader.EncodeToFileName(target));
			return Path.Combine(m_study.repository, fileName);
		}

		/// <summary>
		/// Creates a free-standing variable with the explanatory variable's name and type and a
		/// one-element value list parsed from the target, so the prediction loop can read it
		/// exactly like a record value. A missing target arrives as null, which fails every
		/// TryParse and yields NA. For example, "3" for a SIMPLE variable gives the list [3], and
		/// "abc" gives NA with no list. A type not listed in the switch gets neither NA nor a value
		/// here.
		/// </summary>
		private SDBVariable BuildConstante(SDBRescutExplanatoryVariable explanatoryVariable, string targetValue)
		{
			SDBVariable variable = new SDBVariable(null);
			variable.name = explanatoryVariable.variable.name;
			variable.type = explanatoryVariable.variable.type;
			switch (variable.type)
			{
				case EVariableType.NONE :
					variable.NA = true;
					break;
				case EVariableType.SIMPLE :
				case EVariableType.MULTIPLE :
				{
					int result;
					if (Int32.TryParse(targetValue, out result))
					{
						variable.NA = false;
						variable.currentValue = new ArrayList();
						variable.currentValue.Add(result);
					}
					else
						variable.NA = true;
					break;
				}
				case EVariableType.NUMERIC :
				{
					double result;
					// This Double.TryParse overload uses the current culture, so the target's
					// decimal separator must match it.
					if (Double.TryParse(targetValue, out result))
					{
						variable.NA = false;
						variable.currentValue = new ArrayList();
						variable.currentValue.Add(result);
					}
					else
						variable.NA = true;
					break;
				}
				case EVariableType.TEXT :
				{
					if (targetValue == null)
						targetValue = "";
					// For text, NA is set when the string is empty, so an empty or null target
					// is the only NA text constant.
					variable.NA = String.IsNullOrEmpty(targetValue);
					variable.currentValue = new ArrayList();
					variable.currentValue.Add(targetValue);
					break;
				}
				case EVariableType.BASE :
				{
					int result;
					if (Int32.TryParse(targetValue, out result))
					{
						// A base target of 0 is stored but marked NA, so it adds nothing to the
						// utility means, while 1 gives a non-NA value of 1.
						variable.NA = (result == 0);
						variable.currentValue = new ArrayList();
						variable.currentValue.Add(result);
					}
					else
						variable.NA = true;
					break;
				}
			}
			return variable;
		}

		/// <summary>
		/// Writes a header with the ID variable name and then each non-MULTIPLE explanatory name.
		/// It then writes one row per record whose NQ equals m_level: the ID value, then, for each
		/// response variable in order, one prediction per non-MULTIPLE explanatory variable. Each
		/// prediction is made while only that variable holds its target constant and all others
		/// keep the record's values. With two responses and three such explanatory variables, a row
		/// has 1 + 6 fields.
		/// </summary>
		private void Process()
		{
			int nbVariablesResponse = m_vRescutResponseVariables.Length;
			int nbVariablesExplanatory = m_vRescutExplanatoryVariables.Length;
			SDBVariable[] constantes = new SDBVariable[nbVariablesExplanatory];

			string resultFileName = OutputFileName();
			string outputFile     = Path.GetTempFileName();
			// Writes to a temp file; the result file is replaced only if the last data file
			// completes without error.
			TextWriter writer = new StreamWriter(outputFile, false);

			writer.Write(m_vID.name);
			// Set after each data file finishes and cleared when one fails, so its final value
			// reflects only the last file. With no data files it stays false and nothing is
			// copied.
			bool bProcessed = false;

			for (int indexExpVariable = 0; indexExpVariable < m_vRescutExplanatoryVariables.Length; indexExpVariable++)
			{
				SDBRescutExplanatoryVariable currentExpVariable = m_vRescutExplanatoryVariables[indexExpVariable];
				string name = currentExpVariable.variable.name;
				string currentValue;
				// get target value
				m_targets.TryGetValue(name, out currentValue);
				// initialize dummy variable for value
				constantes[indexExpVariable]  = BuildConstante(currentExpVariable, currentValue);

				if (currentExpVariable.variable.type != EVariableType.MULTIPLE)
					writer.Write(";{0}",  name);
			}
			writer.WriteLine();

			// Scripts are reset and the begin scripts run before links are opened. The links are
			// closed in the outer finally whatever happens.
			m_study.ResetScripts();
			m_study.RunBeginScripts();
			m_study.OpenUsedLinks();

			try
			{
				foreach (string dataPath in study.dataFiles)
				{
					SDBDataReader dataReader = null;
					try
					{
						dataReader = SDBDataReader.GetStream(study, dataPath, true);
						if (dataReader != null)
						{
							// Cancelling stops reading but still marks the file as processed, so
							// the rows written so far reach the result file.
							while (dataReader.Read() && !m_canceled)
							{
								m_processed++;
								// filter on arena level
								if (m_study.NQ == m_level)
								{
									writer.Write((string) m_vID.currentValue[0]);

									// for all response variables
									for (int indexRespVariable = 0; indexRespVariable < nbVariablesResponse; indexRespVariable++)
									{
										SDBRescutResponseVariable currentRespVariable = m_vRescutResponseVariables[indexRespVariable];
										

										// for all explanatory variables
										for (int indexExpVariable = 0; indexExpVariable < nbVariablesExplanatory; indexExpVariable++)
										{
											SDBVariable origVariable = m_vRescutExplanatoryVariables[indexExpVariable].variable;
											if (origVariable.type != EVariableType.MULTIPLE)
											{
                                                // The prediction code below reads the shared
                                                // explanatory array, so swapping the constant into
                                                // this one slot is what makes the model see the
                                                // target. The original variable is put back once the
                                                // column is written.
                                                m_vRescutExplanatoryVariables[indexExpVariable].variable = constantes[indexExpVariable];

												bool bParsed = true;

												if (currentRespVariable.isFormatted)
												{
													// Predicts as the base class Process does, averaging
													// utilities over non-NA values with known codes and
													// sampling or printing the result. The only
													// difference is that this slot now holds the
													// constant.
													double[] codesSum = new double[currentRespVariable.nbCodes];
													for (int indexCode = 0; indexCode < currentRespVariable.nbCodes; indexCode++)
													{
														codesSum[indexCode] = 0.0;
														double nbVariablesToUse = 0.0;
														for (int indexExp = 0; indexExp < nbVariablesExplanatory; indexExp++)
														{
															SDBRescutExplanatoryVariable currentExp = m_vRescutExplanatoryVariables[indexExp];

															if (!currentExp.variable.NA)
															{
																foreach (object oneValue in currentExp.variable.currentValue)
																	if (currentExp.codes.ContainsKey(oneValue))
																	{
																		codesSum[indexCode] += m_U[indexRespVariable,indexExp][indexCode][(int) currentExp.codes[oneValue]];
																		nbVariablesToUse++;
																	}
															}
														}
														if (nbVariablesToUse == 0)
															codesSum[indexCode] = Double.NaN;
														else
															codesSum[indexCode] = codesSum[indexCode] / nbVariablesToUse;
													}

													switch (currentRespVariable.variable.type)
													{
														case EVariableType.BASE :
														{
                                                                if (codesSum[0] < m_randomGenerator.NextDouble())
																writer.Write(";1");
															else
																writer.Write(";0");
															break;
														}
														case EVariableType.SIMPLE :
														{
															double sum = 0.0;
                                                                double target = m_randomGenerator.NextDouble();
															for (int indexCode = 0; indexCode < currentRespVariable.nbCodes; indexCode++)
															{
																sum += codesSum[indexCode];
																if (target < sum)
																{
																	writer.Write(String.Format(";{0}", currentRespVariable.codesList[indexCode]));
																	bParsed = false;
																	break;
																}
															}

															if (bParsed)
																writer.Write(String.Format(";{0}", currentRespVariable.codesList[currentRespVariable.nbCodes - 1]));
															break;
														}
														case EVariableType.MULTIPLE :
														{
															int[] values = new int[currentRespVariable.maxCodes];
															for (int indexCode = 0; indexCode < currentRespVariable.nbCodes; indexCode++)
															{
                                                                    if (m_randomGenerator.NextDouble() < codesSum[indexCode])
																	values[(int) currentRespVariable.codesList[indexCode] - 1] = 1;
															}

															writer.Write(";");
															for (int indexCode = 0; indexCode < currentRespVariable.maxCodes; indexCode++)
															{
																writer.Write(values[indexCode]);
															}

															break;
														}
													}
												}
												else
												{
													double sumOfCodes = 0.0;
													double nbVariablesToUse = 0.0;

													for (int indexExp = 0; indexExp < nbVariablesExplanatory; indexExp++)
													{
														SDBRescutExplanatoryVariable currentExp = m_vRescutExplanatoryVariables[indexExp];

														if (!currentExp.variable.NA)
														{
															foreach (object oneValue in currentExp.variable.currentValue)
																if (currentExp.codes.ContainsKey(oneValue))
																{
																	sumOfCodes += m_U[indexRespVariable,indexExp][0][(int) currentExp.codes[oneValue]];
																	nbVariablesToUse++;
																}
														}
													}

													if (currentRespVariable.variable.type == EVariableType.BASE)
													{
                                                            if (nbVariablesToUse != 0 && m_randomGenerator.NextDouble() < (sumOfCodes / nbVariablesToUse))
															writer.Write(";1");
														else
															writer.Write(";0");
													}
													else
														if (nbVariablesToUse == 0)
															writer.Write(";");
														else
															writer.Write(String.Format(";{0:0.00000}", sumOfCodes / nbVariablesToUse).Replace(',','.'));
												}
                        
												// restore current cell content
                                                m_vRescutExplanatoryVariables[indexExpVariable].variable = origVariable;
											}
										}
									}
									writer.WriteLine();
								}
							}
						}
						bProcessed = true;
					}
					catch (System.Exception)
					{
						bProcessed = false;
						SDBMessages.DisplayError(m_title, "Rescut.Failed.WriteResult", new string[] {resultFileName});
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
				SDBMessages.DisplayError(m_title, "Rescut.Failed.WriteResult", new string[] {resultFileName});
			}
			finally
			{
				if (writer != null)
					writer.Close();
				m_study.CloseUsedLinks();

				// Only then is the temp file copied over any earlier result file. Otherwise the
				// existing result file is left as it was.
				if (bProcessed)
				{
					File.Copy(outputFile, resultFileName, true);
					File.Delete(outputFile);
				}
			}
		}

		/// <summary>
		/// LoadUtilities must run before Check, because Check reads the loaded variable arrays to
		/// compute m_level, and Process needs both. On either failure m_running is reset and
		/// nothing is written. The arrays and ID variable are dropped afterwards, so each run
		/// rereads the model file.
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

            Process();


			m_vRescutExplanatoryVariables = null;
			m_vRescutResponseVariables    = null;
			m_vID                         = null;

			m_running = false;
		}

		/// <summary>
		/// Copies the title, model path, ID variable name and a new dictionary of the same targets,
		/// so editing the clone's targets leaves this request alone. The date and transaction
		/// snapshots are not copied.
		/// </summary>
		public override SDBRescutModelRequest Clone()
		{
			SDBRescutModelSimulationRequest clone    = new SDBRescutModelSimulationRequest(m_study);
			clone.title                              = m_title;
			clone.SourceModel                        = m_sourceModel;
			clone.ID                                 = m_id;
			clone.m_targets                          = new Dictionary<string, string>(m_targets);
			return clone;
		}

	}
}
