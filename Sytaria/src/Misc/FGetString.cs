using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Misc
{
	/// <summary>
	/// Asks for one string: the title names what is asked, the box starts with the given value,
	/// and value holds what was typed once the dialog returns OK.
	/// </summary>
	public class FGetString : Form
	{
		private TextBox textBoxValue;
		private Button buttonOK;
		private Button buttonCancel;

		public FGetString(string title, string value)
		{
			textBoxValue = new TextBox();
			textBoxValue.Location = new Point(12, 12);
			textBoxValue.Size = new Size(296, 20);
			textBoxValue.Text = value;
			buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(152, 44);
			buttonOK.Size = new Size(75, 24);
			buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(233, 44);
			buttonCancel.Size = new Size(75, 24);

			Text = title;
			ClientSize = new Size(320, 80);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(textBoxValue);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		public string value
		{
			get { return textBoxValue.Text; }
		}
	}
}
