using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Sytaria.Utils;

namespace Sytaria.Misc
{
	/// <summary>
	/// Runs a long task on a worker thread while showing its progress (records processed, and the
	/// iteration for tasks that loop), lets the user cancel it, and reports the error that ends
	/// it. The dialog closes by itself when the task is over: OK when it ran to its end, Cancel
	/// when it was canceled or failed.
	/// </summary>
	public class FRequestExecutionDlg : Form
	{
		private readonly IRunningThread m_runner;
		private Thread m_thread;
		private volatile bool m_done;
		private Exception m_error;

		private Label labelProcessed;
		private Label labelIteration;
		private ProgressBar progressBar;
		private Button buttonCancel;
		private System.Windows.Forms.Timer timer;

		public FRequestExecutionDlg(IRunningThread runner, string title)
		{
			m_runner = runner;

			labelProcessed = new Label();
			labelProcessed.Location = new Point(12, 12);
			labelProcessed.Size = new Size(296, 20);
			labelIteration = new Label();
			labelIteration.Location = new Point(12, 36);
			labelIteration.Size = new Size(296, 20);
			progressBar = new ProgressBar();
			progressBar.Location = new Point(12, 62);
			progressBar.Size = new Size(296, 18);
			progressBar.Style = ProgressBarStyle.Marquee;
			buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(233, 92);
			buttonCancel.Size = new Size(75, 24);
			buttonCancel.Click += new EventHandler(buttonCancel_Click);
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += new EventHandler(timer_Tick);

			Text = String.IsNullOrEmpty(title) ? SDBSkin.GetApplication() : title;
			ClientSize = new Size(320, 128);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Controls.Add(labelProcessed);
			Controls.Add(labelIteration);
			Controls.Add(progressBar);
			Controls.Add(buttonCancel);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			ShowProgress();
			m_thread = new Thread(new ThreadStart(Run));
			m_thread.IsBackground = true;
			m_thread.Start();
			timer.Start();
		}

		/// <summary>
		/// Worker thread body. A cancel raised as SDBCancelProcessingException ends the task
		/// quietly; any other exception is kept and reported when the dialog closes.
		/// </summary>
		private void Run()
		{
			try
			{
				m_runner.Execute();
			}
			catch (SDBCancelProcessingException)
			{
				m_runner.Canceled();
			}
			catch (Exception ex)
			{
				m_error = ex;
			}
			finally
			{
				m_done = true;
			}
		}

		private void ShowProgress()
		{
			labelProcessed.Text = String.Format("Records processed: {0}", m_runner.Processed());
			int iteration = m_runner.Iteration();
			labelIteration.Text = iteration >= 0 ? String.Format("Iteration: {0}", iteration) : "";
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			ShowProgress();
			if (!m_done)
				return;

			timer.Stop();
			if (m_error != null)
			{
				Logger.Error(m_error);
				MessageBox.Show(this, m_error.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			DialogResult = (m_error == null && !m_runner.IsCanceled()) ? DialogResult.OK : DialogResult.Cancel;
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			m_runner.Canceled();
			buttonCancel.Enabled = false;
		}

		/// <summary>
		/// The dialog stays open until the worker has stopped; closing it asks the task to cancel.
		/// </summary>
		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (!m_done)
			{
				m_runner.Canceled();
				buttonCancel.Enabled = false;
				e.Cancel = true;
			}
			base.OnFormClosing(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
