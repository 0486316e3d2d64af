/*
 * Fills empty value lists for SIMPLE, MULTIPLE and TEXT variables from the values found in the
 * study's data. Execute first picks the variables that have no labels name or an empty label set,
 * creating and attaching a uniquely named label set where there is none. It then resets scripts,
 * runs the begin scripts, opens used links and reads every data file row by row, adding each
 * distinct non-NA value through Process, and finally sorts each filled label set. Progress, cancel
 * and state are exposed through the IRunningThread methods.
 */
using System;
using System.Collections.Generic;
using Sytaria.Misc;
using Sytaria.Utils;
using System.Collections;

namespace Sytaria.Study
{
	public class SDBFormatGenerator : IRunningThread
	{
		private SDBStudy m_study;
		private Int32 m_iteration = -1;
		private Int32 m_processed = 0;
		private Boolean m_canceled = false;
		private Boolean m_started = false;
		private Boolean m_running = false;
        private IList<SDBVariable> m_variables;
		public SDBFormatGenerator(SDBStudy study)
		{
			m_study = study;
		}

		public SDBFormatGenerator(SDBStudy study, IList<SDBVariable> variables)
        {
            m_study = study;
            m_variables = variables;
        }

        public int Iteration()
		{
			return m_iteration;
		}
		public int Processed()
		{
			return m_processed;
		}
		public void Canceled()
		{
			m_canceled = true;
		}
		public Boolean IsCanceled()
		{
			return m_canceled;
		}
		public Boolean Started()
		{
			return m_started;
		}
		public Boolean Running()
		{
			return m_running;
		}
		/// <summary>
		/// Text values become keys in double quotes with inner quotes escaped, and the raw value
		/// becomes the label: He said "hi" gives the key "He said \"hi\"". Keys already present are
		/// skipped, so each distinct value is added once.
		/// </summary>
		private void Process(SDBVariable v, SDBLabels labels)
		{
			foreach (Object o in v.currentValue)
			{
				if (!v.NA && o != null)
				{
					String s = o.ToString();
					String s1 = s;
					if (labels.type == EVariableType.TEXT)
					{
						s = "\"" + s.Replace("\"","\\\"") + "\"";
					}
					if (!labels.simpleEditableLabels.ContainsKey(s))
					{
						labels.simpleEditableLabels.Add(s, s1);
						labels.AddKey(s, s1);
					}
				}
			}
		}
		public void Execute()
		{
			m_canceled = false;
			m_running = true;
			m_started = true;
			m_processed = 0;
			ArrayList variables = new ArrayList();
			// Without an explicit list, all study variables are used; the list is stored, so later
			// runs reuse it.
			if (m_variables == null)
			{
				m_variables = new List<SDBVariable>();
				foreach (SDBVariable studyVariable in m_study.variables)
				{
					m_variables.Add(studyVariable);
				}
			}
			foreach (SDBVariable v in m_variables)
			{
				if ((v.type == EVariableType.SIMPLE) || (v.type == EVariableType.MULTIPLE) || (v.type == EVariableType.TEXT))
				{
					if ((v.labels == null) || (v.labels.Length == 0) || (v.vLabels.labels.Count == 0))
					{
						if (v.vLabels == null)
						{
							String key = v.name;
							int i = 0;
							// Takes the first free label key: the variable name, then name1, name2
							// and so on.
							while (true)
							{
								if (!m_study.labels.ContainsKey(key))
								{
									v.labels = key;
									v.vLabels = m_study.AddLabels(key);
									v.vLabels.type = v.type;
									break;
								}
								key = v.name + (++i).ToString();
							}
						}
						variables.Add(v);
					}
				}
			}
            m_study.ResetScripts();
            m_study.RunBeginScripts();
            m_study.OpenUsedLinks();
			foreach (String s in m_study.dataFiles)
			{
				SDBDataReader d = null;
				try
				{
					d = SDBDataReader.GetStream(m_study, s, false);
					if (d != null)
					{
						while (d.Read() && !m_canceled)
						{
							m_processed++;
							foreach (SDBVariable v in variables)
							{
								// A variable with several occurrences feeds every occurrence into
								// its own label set.
								if (v.dimension > 1)
								{
									for (int i = 0; i < v.occurences.Count; i++)
									{
										Process((SDBVariable)v.occurences[i], v.vLabels);
									}
								}
								else
								{
									Process(v, v.vLabels);
								}
							}
						}
					}
				}
				catch (Exception e)
				{
					// A failure in one data file is reported and the remaining files are still
					// read.
					SDBMessages.DisplayError(m_study.title, "FormatGenerator.Execute.Failed", s);
				}
				finally
				{
					if (d != null)
						d.Close();
				}
			}
			m_study.CloseUsedLinks();
			foreach (SDBVariable v in variables)
			{
				v.vLabels.Sort();
			}
			m_running = false;
		}
	}
}
