/*
 * Runs a frequency-table pass over a study's data files and reports its progress through
 * IRunningThread. Execute(ArrayList) resets the counters and flags and checks the study's
 * variables. When there are no errors it resets scripts and shows FRequestExecutionDlg with this
 * builder. The parameterless Execute does the work: begin scripts, opened links, then a read of
 * every record of every data file. Each record is processed by the tables at level m_study.NQ, and
 * after that the links are closed and every table is post-processed.
 */
#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

#endregion

namespace Sytaria.FrequencyTable
{
	public class SDBFrequencyTableBuilder : IRunningThread
	{
		private SDBStudy m_study;
        private ArrayList m_dataFile = new ArrayList();
		private ArrayList m_selection;
		/// <summary>
		/// Counts records read across all data files in the run, not per file.
		/// </summary>
		private int m_processed;
		/// <summary>
		/// Nothing in this class assigns it, so Iteration always returns -1.
		/// </summary>
		private int m_iteration = -1;
		private bool m_started;
		private bool m_running;
		private bool m_canceled;

		public bool IsCanceled
		{
			get
			{
				return m_canceled;
			}
		}

		public SDBFrequencyTableBuilder(SDBStudy study, ArrayList selection)
		{
			m_study = study;
			m_selection = selection;
		}

		public int Iteration()
		{
			return m_iteration;
		}
		
		public int Processed()
		{
			return m_processed;
		}

		/// <summary>
		/// Sets the flag that the read loop tests, together with Read, before each record.
		/// </summary>
		public void Canceled()
		{
			m_canceled = true;
		}

		bool IRunningThread.IsCanceled()
		{
			return m_canceled;
		}

		public bool Started()
		{
			return m_started;
		}

		public bool Running()
		{
			return m_running;
		}

		/// <summary>
		/// Resets the counters and flags so the same builder can be run again. If CheckVariables
		/// leaves errors, no dialog opens and an error is shown instead.
		/// </summary>
		public void Execute(ArrayList dataFile)
		{
            m_dataFile = dataFile;
			m_canceled = false;
			m_started = false;
			m_running = false;
			m_processed = 0;

			m_study.CheckVariables(true);
			if (m_study.errors.Count == 0)
			{
				m_study.ResetScripts();

				FRequestExecutionDlg dlgExec = new FRequestExecutionDlg(this, "");
				dlgExec.ShowDialog();
			}
			else
			{
				SDBMessages.DisplayError(m_study.title, "Study.Errors.HasErrors", null);
			}
		}

		/// <summary>
		/// Only tables whose Level equals the given level are processed; the others are skipped for
		/// this record.
		/// </summary>
		public void ProcessVariables(int level)
		{
            foreach (SDBVariableFrequencyTable freqTable in m_selection)
			{
                if (level == freqTable.Level)
                {
                    freqTable.Process();
                }
			}
		}

        public void PostProcessVariables()
        {
            foreach (SDBVariableFrequencyTable freqTable in m_selection)
            {
                freqTable.PostProcess();
            }
        }

		public void Execute()
		{
			m_running = true;
			m_started = true;

			m_study.RunBeginScripts();
			
            m_study.OpenUsedLinks();
			foreach(String file in m_study.dataFiles)
			{
				SDBDataReader stream = null;
				try
				{
					stream = SDBDataReader.GetStream(m_study, file, true);
					if (stream != null)
					{
						// Read is called before the flag is tested, so after a cancel one more
						// record is read but not processed. Each remaining file is still opened
						// and read once.
						while (stream.Read() && !m_canceled)
						{
							m_processed += 1;

                            ProcessVariables(m_study.NQ);
						}
					}
				}
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                    SDBMessages.DisplayError(m_study.title, "Request.Execute.Failed", new string[] { file });
                }
				finally
				{
					// Closes the stream on success, failure or cancel alike.
					if (stream != null)
					{
						stream.Close();
					}
				}
			}
            m_study.CloseUsedLinks();

            // Runs on every selected table, even after a cancel, and only after the links are
            // closed.
            PostProcessVariables();
			
            m_running = false;
		}
	}
}
