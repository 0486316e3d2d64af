/*
 * Edits a copy of the expression in a multiline text box and writes it back to the cell only from
 * the OK click handler, so Cancel or closing the window leaves the cell unchanged. The field codes
 * are read once from the keys of the fields map when the form is built. Double-clicking a code and
 * pressing Insert run the same handler.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Presentation.Data;
using Sytaria.Presentation.Expressions;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Edits the expression of one header or footer cell: free text with fields written
	/// "&amp;[code]". The list holds the codes of the fields map; Insert puts the selected one at
	/// the caret. OK writes the expression to the cell; Cancel leaves it unchanged.
	/// </summary>
	public class FHeaderFooterExpressionEditor : Form
	{
		/// <summary>
		/// The caller's cell object; its expression is replaced in place on OK.
		/// </summary>
		private SDBHeaderFooterCellData m_cellData;
		private TextBox textBoxExpression;
		private ListBox listBoxFields;

		public FHeaderFooterExpressionEditor(SDBHeaderFooterCellData cellData)
		{
			m_cellData = cellData;

			this.Text = "Header / footer expression";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(480, 250);

			textBoxExpression = new TextBox();
			textBoxExpression.Multiline = true;
			textBoxExpression.ScrollBars = ScrollBars.Vertical;
			textBoxExpression.Location = new Point(12, 12);
			textBoxExpression.Size = new Size(290, 190);
			textBoxExpression.Text = cellData.expression;

			listBoxFields = new ListBox();
			listBoxFields.Location = new Point(312, 12);
			listBoxFields.Size = new Size(156, 160);
			// Sorted, so the display order does not depend on the key order of the fields map.
			listBoxFields.Sorted = true;
			foreach (string code in SDBFieldsMap.instance.fields.Keys)
			{
				listBoxFields.Items.Add(code);
			}
			// Double-clicking reuses the Insert handler, which ignores the sender.
			listBoxFields.DoubleClick += new EventHandler(buttonInsert_Click);

			Button buttonInsert = new Button();
			buttonInsert.Text = "Insert";
			buttonInsert.Location = new Point(312, 178);
			buttonInsert.Size = new Size(156, 24);
			buttonInsert.Click += new EventHandler(buttonInsert_Click);

			Button buttonOK = new Button();
			buttonOK.Text = "OK";
			buttonOK.Location = new Point(312, 216);
			buttonOK.DialogResult = DialogResult.OK;
			// The button's DialogResult closes the form, and this Click handler still runs first,
			// so the expression is stored before the caller sees OK.
			buttonOK.Click += new EventHandler(buttonOK_Click);

			Button buttonCancel = new Button();
			buttonCancel.Text = "Cancel";
			buttonCancel.Location = new Point(393, 216);
			buttonCancel.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { textBoxExpression, listBoxFields, buttonInsert, buttonOK, buttonCancel });
			this.CancelButton = buttonCancel;
		}

		private void buttonInsert_Click(object sender, EventArgs e)
		{
			// With nothing selected the click does nothing.
			if (listBoxFields.SelectedItem != null)
			{
				// Setting SelectedText replaces any selection or inserts at the caret; a selected
				// code Page gives "&[Page]".
				textBoxExpression.SelectedText = "&[" + listBoxFields.SelectedItem.ToString() + "]";
				// Focus goes back to the text box so the user can keep typing after the inserted
				// field.
				textBoxExpression.Focus();
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			// The whole text is stored as typed; field codes are not checked here.
			m_cellData.expression = textBoxExpression.Text;
		}
	}
}
