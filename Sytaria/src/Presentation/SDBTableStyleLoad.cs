using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Applies a named style of the preferences to the table settings: mode 0 picks among the
	/// table styles and copies the display settings, mode 1 among the page styles and copies the
	/// page layout (SDBTableSettingsData.InitFrom(mode, style)).
	/// </summary>
	public class SDBTableStyleLoad : Form
	{
		private int m_mode;
		private SDBTableSettingsData m_table;
		private ListBox listBoxStyles;

		public SDBTableStyleLoad(int mode, SDBTableSettingsData table)
		{
			m_mode = mode;
			m_table = table;

			this.Text = "Load style";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(300, 240);

			listBoxStyles = new ListBox();
			listBoxStyles.Location = new Point(12, 12);
			listBoxStyles.Size = new Size(276, 180);
			foreach (SDBTableSettingsData style in (mode == FTableSettingsDlg.startupPage.page ? SDBPreferences.instance.pages : SDBPreferences.instance.tables))
			{
				// The list shows ToString, which is the style name.
				listBoxStyles.Items.Add(style);
			}
			listBoxStyles.DoubleClick += new EventHandler(buttonOK_Click);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(132, 206);
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(213, 206);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { listBoxStyles, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			SDBTableSettingsData style = listBoxStyles.SelectedItem as SDBTableSettingsData;
			if (style == null)
				return;

			m_table.InitFrom(m_mode, style);
			this.DialogResult = DialogResult.OK;
		}
	}
}
