/*
 * Builds the About box in code: the application name in bold, the editor and the licence line
 * stacked above a single OK button. The licence line shows either the licence kind, customer and
 * expiry, or, in red, the line limit that applies without a licence.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravara;
using GalvaVik.Common;
using Sytaria.Misc;

namespace Sytaria
{
	/// <summary>
	/// Help > About: the application and editor names from SDBSkin and the licence state from
	/// SDBSytariaLicense (licensed until a date, or unlicensed with its line limit).
	/// </summary>
	public class FAboutCotabDlg : Form
	{
		public FAboutCotabDlg()
		{
			Label labelApplication = new Label();
			labelApplication.Location = new Point(12, 12);
			labelApplication.Size = new Size(336, 24);
			labelApplication.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
			labelApplication.Text = SDBSkin.GetApplication();

			Label labelEditor = new Label();
			labelEditor.Location = new Point(12, 40);
			labelEditor.Size = new Size(336, 20);
			labelEditor.Text = SDBSkin.GetEditor();

			Label labelLicense = new Label();
			labelLicense.Location = new Point(12, 68);
			labelLicense.Size = new Size(336, 40);
			// The licence state is read once, when the dialog is built, so a change made while the
			// dialog is open is not shown.
			if (SDBSytariaLicense.isLicensed())
			{
				// ValidityDate is converted by LicensingHelper.ToDateTime and printed as a short
				// date in the current culture.
				labelLicense.Text = String.Format("{0} licence of {1}, valid until {2}",
					SDBSytariaLicense.IsNetworkLicense ? "Network" : "Standalone",
					SDBSytariaLicense.CustomerID,
					LicensingHelper.ToDateTime(SDBSytariaLicense.ValidityDate).ToShortDateString());
			}
			else
			{
				labelLicense.ForeColor = Color.Red;
				labelLicense.Text = String.Format("Not licensed: data files are read up to {0} lines.",
					SDBSytariaLicense.maxLines());
			}

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(273, 116);
			buttonOK.Size = new Size(75, 24);

			// If the skin has no icon, the form keeps the default Windows Forms icon.
			Icon icon = SDBSkin.GetIcon();
			if (icon != null)
				Icon = icon;
			Text = "About " + SDBSkin.GetApplication();
			ClientSize = new Size(360, 152);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			// OK is both the accept and the cancel button, so Enter and Escape both close the box
			// with DialogResult.OK.
			AcceptButton = buttonOK;
			CancelButton = buttonOK;
			Controls.Add(labelApplication);
			Controls.Add(labelEditor);
			Controls.Add(labelLicense);
			Controls.Add(buttonOK);
		}
	}
}
