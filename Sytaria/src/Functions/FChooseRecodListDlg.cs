/*
 * Builds a resizable picker that lists every label of a format, followed by a final entry marked
 * with "@" for the NA code. The list box is public so that the caller can read its selected items
 * after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Lists the codes of a format, one "code label" line each, followed by the NA code, so that
	/// several can be picked for a recodification.
	/// </summary>
	public class FChooseRecodListDlg : Form
	{
		public ListBox listBoxCodes;
		private Button buttonOK;
		private Button buttonCancel;

		public FChooseRecodListDlg(SDBLabels labels)
		{
			listBoxCodes = new ListBox();
			listBoxCodes.Location = new Point(12, 12);
			listBoxCodes.Size = new Size(296, 264);
			// MultiExtended lets Shift and Ctrl extend the selection.
			listBoxCodes.SelectionMode = SelectionMode.MultiExtended;
			listBoxCodes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			foreach (SDBLabel label in labels.labels)
			{
				// Each entry is the code value and its label joined by one space.
				listBoxCodes.Items.Add(label.values + " " + label.label);
			}
			// The "@" prefix sets the NA entry apart from the coded entries, and it is always the
			// last item.
			listBoxCodes.Items.Add("@" + SDBMessages.GetMessage("Study.NA"));
			buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(152, 286);
			buttonOK.Size = new Size(75, 24);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(233, 286);
			buttonCancel.Size = new Size(75, 24);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			// The window title is the format's key.
			Text = labels.key;
			ClientSize = new Size(320, 322);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(listBoxCodes);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}
	}
}
