using System;
using System.Collections;
using System.Data;
using Sytaria.Misc;
using Sytaria.Study;
using Microsoft.CSharp;
using Sytaria.Utils;

namespace Sytaria.Export
{
	/// <summary>
	/// Runs one export request over every data file of the study and reports progress and
	/// cancellation through IRunningThread.
	/// </summary>
	public class SDBExportRequestFormatter : IRunningThread
	{
		// private variables
		private SDBExportRequest m_request;
		private int m_processed;
		private bool m_started;
		private bool m_running;
		private bool m_canceled;

		private ArrayList m_dataFile = new ArrayList();

		private int m_iteration = -1;
	
		// constructor
		public SDBExportRequestFormatter(SDBExportRequest request)
		{
			m_request = request;
		}

		// execute request : first display progression dialog
		public void Execute(ArrayList dataFile)
		{
			// The list passed in replaces the stored one; all counters and flags are reset so the
			// dialog sees a fresh run.
			m_dataFile = dataFile;

			m_canceled = false;
			m_started = false;
			m_running = false;
			m_processed = 0;

			// The dialog is modal and drives the run, so Execute returns only once the dialog
			// closes.
			FRequestExecutionDlg dlg = new FRequestExecutionDlg(this, "");
			dlg.ShowDialog();
		}

		// interface
        #region IRunningThread Members

        public int Iteration()
		{
			return m_iteration;
		}

		public int Processed()
		{
			return m_processed;
		}

		public bool IsCanceled()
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
        #endregion

        // user cancels the request
        public void Canceled()
		{
			m_canceled = true;
		}

		////////// execution
		// open output
		// run scripts and open used links

		// for each data file of the study do
		//			get reader
		//			for each row of the reader do
		//				update progression count
		//				write everything
		//			close reader

		// close the links and the output

		public void Execute()
		{
			try
			{
				m_running = true;
				m_started = true;
				// When the request fails its check, running is cleared before returning so the
				// dialog can see the run is over.
				if (! m_request.Check(true))
				{
					m_running = false;
					return;
				}

				SDBExportWriter writer = new SDBExportFormatWriter(m_request);
				if (writer.Open())
				{
					SDBStudy study = m_request.study;

					// run scripts
					study.ResetScripts();
					study.RunBeginScripts();

					// open links of the main study and get a DataReader for each data file
					// AND RELEASE ALL THE READERS AFTER THEIR USE
					study.OpenUsedLinks();
					foreach (string dataFile in study.dataFiles)
					{
						SDBDataReader reader = null;
						try
						{
							reader = SDBDataReader.GetStream(study, dataFile, true);
							reader.buildKeys = true;
							if (reader != null)
							{
								// Cancel is tested on every row, so a cancel stops the current
								// file and every later file is opened but reads no rows.
								while (reader.Read() && (!  m_canceled))
								{
									m_processed++;

									// Every row read is counted, but only rows the request
									// displays at the current NQ are written.
									if (m_request.Display(study.NQ)) writer.Write();
								}
							}
						}
						catch (Exception)
						{
							// A failure in one data file is reported and the loop goes on to the
							// next file.
							SDBMessages.DisplayError(m_request.title, "ExportRequest.Failed", new string[] { dataFile });
						}
						finally
						{
							if (reader != null) reader.Close();
						}
						if (reader != null) reader.Close();
					}

					study.CloseUsedLinks();
					writer.Close();
				}

				// IMPORTANT
				m_running = false;
			}
			catch (Exception e)
			{
				Logger.Error(e);
				m_running = false;
			}
		}
	}
}
