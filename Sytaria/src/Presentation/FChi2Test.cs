/*
 * Computes the results once in the constructor, then shows them in a details list view and, on
 * request, writes the same list to a file the user picks. Nothing refills the list after
 * construction, so the view and every saved file reflect the table as it was when the form was
 * opened.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Chi2 test of each elementary table of the request: one line per table, shown in a list and
	/// saved as CSV (SDBArrayChi2TestLine.ToCSV, one line per result, after a header line).
	/// </summary>
	public class FChi2Test : Form
	{
		/// <summary>
		/// Filled only by EvalArrayChi2 below and read by both the list view and the CSV writer;
		/// each foreach casts the items to SDBArrayChi2TestLine, so an item of another type would
		/// throw InvalidCastException.
		/// </summary>
		private ArrayList m_results = new ArrayList();
		private ListView listView;

		public FChi2Test(SDBTableSettingsData table)
		{
			// Must run before the list view is filled; with no results the view is empty and a
			// saved file holds only the header line.
			table.EvalArrayChi2(m_results);

			this.Text = "Chi2 test";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(760, 360);

			listView = new ListView();
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.Location = new Point(8, 8);
			listView.Size = new Size(744, 310);
			listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Eight columns of 90 pixels, in the same order as the subitems built below and the
			// CSV header written on save, so a change to one needs the same change to the others.
			foreach (string title in new string[] { "Page", "Line", "Column", "Chi2", "df", "U", "Fitting", "Valid" })
			{
				listView.Columns.Add(title, 90, HorizontalAlignment.Left);
			}
			foreach (SDBArrayChi2TestLine line in m_results)
			{
				// Chi2 and U are shown with four decimals, e.g. 3.14159 becomes "3.1416"; the
				// Valid column shows a message-table text chosen by IsValid.
				listView.Items.Add(new ListViewItem(new string[] {
					line.Page, line.Line, line.Column, line.Value.ToString("0.0000"), line.Df.ToString(), line.U.ToString("0.0000"), line.Fitting,
					line.IsValid ? SDBMessages.GetMessage("Chi2Test.Valid") : SDBMessages.GetMessage("Chi2Test.Invalid") }));
			}

			Button buttonSave = new Button();
			buttonSave.Text = "Save as CSV...";
			buttonSave.Location = new Point(8, 326);
			buttonSave.Size = new Size(110, 24);
			buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonSave.Click += new EventHandler(buttonSave_Click);

			Button buttonClose = new Button();
			buttonClose.Text = "Close";
			buttonClose.Location = new Point(677, 326);
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonClose.DialogResult = DialogResult.Cancel;

			this.Controls.AddRange(new Control[] { listView, buttonSave, buttonClose });
			this.CancelButton = buttonClose;
		}

		private void buttonSave_Click(object sender, EventArgs e)
		{
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.Filter = "CSV (*.csv)|*.csv";
				dlg.DefaultExt = "csv";
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					// Passing false overwrites any existing file, and the text is written in
					// Encoding.Default, the platform default encoding.
					using (StreamWriter writer = new StreamWriter(dlg.FileName, false, Encoding.Default))
					{
						// Quoted, semicolon-separated names in the list view's column order.
						writer.WriteLine("\"Page\";\"Line\";\"Column\";\"Chi2\";\"df\";\"U\";\"Fitting\";\"Valid\"");
						foreach (SDBArrayChi2TestLine line in m_results)
						{
							writer.WriteLine(line.ToCSV());
						}
					}
				}
			}
		}
	}
}
