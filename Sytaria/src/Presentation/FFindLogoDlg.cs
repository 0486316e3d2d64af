/*
 * Collects an image path and a zoom percentage, which the caller reads through fileName and zoom
 * after ShowDialog. The path is typed or picked with the browse button. OK has no DialogResult of
 * its own, so the form closes with OK only when its click handler finds the file; otherwise a
 * warning appears and the dialog stays open.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Chooses the image file and the zoom (a percentage) of a logo field. OK is accepted only for
	/// an existing file.
	/// </summary>
	public class FFindLogoDlg : Form
	{
		private TextBox textBoxFile;
		private NumericUpDown numericZoom;

		/// <summary>
		/// Raw text box content, neither trimmed nor checked; only after an OK result is it known
		/// to have named an existing file when OK was pressed.
		/// </summary>
		public string fileName
		{
			get { return textBoxFile.Text; }
		}

		/// <summary>
		/// The decimal Value is cast to int; with no DecimalPlaces set the control holds whole
		/// numbers, so nothing is lost.
		/// </summary>
		public int zoom
		{
			get { return (int)numericZoom.Value; }
		}

		public FFindLogoDlg()
		{
			this.Text = "Logo";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(420, 110);

			Label labelFile = new Label();
			labelFile.Text = "Image file:";
			labelFile.Location = new Point(12, 14);
			labelFile.Size = new Size(80, 20);

			textBoxFile = new TextBox();
			textBoxFile.Location = new Point(95, 12);
			textBoxFile.Size = new Size(275, 20);

			Button buttonBrowse = new Button();
			buttonBrowse.Text = "...";
			buttonBrowse.Location = new Point(376, 11);
			buttonBrowse.Size = new Size(32, 22);
			buttonBrowse.Click += new EventHandler(buttonBrowse_Click);

			Label labelZoom = new Label();
			labelZoom.Text = "Zoom (%):";
			labelZoom.Location = new Point(12, 44);
			labelZoom.Size = new Size(80, 20);

			numericZoom = new NumericUpDown();
			numericZoom.Location = new Point(95, 42);
			numericZoom.Size = new Size(80, 20);
			// Range 1 to 1000 with 100 as the start value, so zoom is never zero or negative.
			numericZoom.Minimum = 1;
			numericZoom.Maximum = 1000;
			numericZoom.Value = 100;

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(252, 76);
			// No DialogResult is set here, unlike Cancel; Enter reaches the same handler through
			// AcceptButton, so both pass the file check.
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(334, 76);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { labelFile, textBoxFile, buttonBrowse, labelZoom, numericZoom, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = "Images (*.bmp;*.gif;*.jpg;*.jpeg;*.png)|*.bmp;*.gif;*.jpg;*.jpeg;*.png|All files (*.*)|*.*";
				// The dialog opens on the typed path, and the text box changes only if the user
				// confirms a file.
				dlg.FileName = textBoxFile.Text;
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					textBoxFile.Text = dlg.FileName;
				}
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// File.Exists gives false for an empty text, a directory or a path it cannot check, so
			// each of these shows the warning.
			if (File.Exists(textBoxFile.Text))
			{
				this.DialogResult = DialogResult.OK;
			}
			else
			{
				MessageBox.Show(this, "File not found: " + textBoxFile.Text, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
	}
}
