/*
 * Edits the autoHeight flag and the fixed height of a header or footer line. The check box only
 * enables or disables the height field, and OK writes both values either way.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Height of one header or footer line: automatic (the tallest cell) or fixed, in millimetres.
	/// OK writes both values to the line; Cancel leaves it unchanged.
	/// </summary>
	public class FHeaderFooterHeight : Form
	{
		private SDBHeaderFooterLineData m_line;
		private CheckBox checkBoxAuto;
		private NumericUpDown numericHeight;

		public FHeaderFooterHeight(SDBHeaderFooterLineData line)
		{
			m_line = line;

			this.Text = "Line height";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(260, 110);

			checkBoxAuto = new CheckBox();
			checkBoxAuto.Text = "Automatic height";
			checkBoxAuto.Location = new Point(12, 12);
			checkBoxAuto.Size = new Size(230, 20);
			checkBoxAuto.Checked = line.autoHeight;
			checkBoxAuto.CheckedChanged += new EventHandler(checkBoxAuto_CheckedChanged);

			Label label = new Label();
			label.Text = "Height (mm):";
			label.Location = new Point(12, 42);
			label.Size = new Size(100, 20);

			numericHeight = new NumericUpDown();
			numericHeight.Location = new Point(120, 40);
			numericHeight.Size = new Size(80, 20);
			numericHeight.Minimum = 0;
			numericHeight.Maximum = 1000;
			// Clamped because setting Value outside Minimum and Maximum throws; a stored 1500
			// shows as 1000, and -5 shows as 0.
			numericHeight.Value = Math.Max(0, Math.Min(1000, line.height));
			// Set by hand because the handler is attached after Checked was set, so no
			// CheckedChanged event ran for the start value.
			numericHeight.Enabled = !line.autoHeight;

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(92, 76);
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(174, 76);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { checkBoxAuto, label, numericHeight, buttonOK, buttonCancel });
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
		}

		private void checkBoxAuto_CheckedChanged(object sender, EventArgs e)
		{
			// Disabling keeps the value, so it is still written on OK.
			numericHeight.Enabled = !checkBoxAuto.Checked;
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// Both fields are written together; the height is kept even when automatic height is
			// on.
			m_line.autoHeight = checkBoxAuto.Checked;
			m_line.height = (int)numericHeight.Value;
		}
	}
}
