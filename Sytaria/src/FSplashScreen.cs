using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria
{
	/// <summary>
	/// Splash screen shown while the main form is built: SDBSkin's splash image (or, without one,
	/// the application name). Run is the body of its own thread; the splash closes as soon as the
	/// main form is shown.
	/// </summary>
	public class FSplashScreen : Form
	{
		private readonly object m_lock = new object();
		private bool m_mainFormShown;
		private bool m_closePosted;

		public FSplashScreen(Form mainForm)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			TopMost = true;

			Image splash = SDBSkin.GetSplash();
			if (splash != null)
			{
				BackgroundImage = splash;
				ClientSize = splash.Size;
			}
			else
			{
				ClientSize = new Size(400, 120);
				Label labelName = new Label();
				labelName.Dock = DockStyle.Fill;
				labelName.TextAlign = ContentAlignment.MiddleCenter;
				labelName.Font = new Font(FontFamily.GenericSansSerif, 16F);
				labelName.Text = SDBSkin.GetApplication();
				Controls.Add(labelName);
			}

			mainForm.Shown += new EventHandler(mainForm_Shown);
		}

		/// <summary>
		/// Message loop of the splash thread; returns at once if the main form is already up.
		/// </summary>
		public void Run()
		{
			lock (m_lock)
			{
				if (m_mainFormShown)
					return;
			}
			Application.Run(this);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			lock (m_lock)
			{
				if (m_mainFormShown)
					PostClose();
			}
		}

		/// <summary>
		/// Raised on the main form's thread: the splash is closed on its own thread.
		/// </summary>
		private void mainForm_Shown(object sender, EventArgs e)
		{
			((Form)sender).Shown -= new EventHandler(mainForm_Shown);
			lock (m_lock)
			{
				m_mainFormShown = true;
				if (IsHandleCreated)
					PostClose();
			}
		}

		/// <summary>
		/// Called under the lock; the close runs once, on the splash thread.
		/// </summary>
		private void PostClose()
		{
			if (m_closePosted)
				return;
			m_closePosted = true;
			BeginInvoke(new MethodInvoker(Close));
		}
	}
}
