/*
 * Evaluates gamma once in the constructor and keeps the results for both the on-screen list and
 * the CSV export. Nothing recomputes them afterwards, so each export matches what the list shows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Sytaria.Presentation.Data;

namespace Sytaria.Presentation
{
	/// <summary>
	/// Goodman and Kruskal's gamma of each pair of line and column groups, for every page: shown in
	/// a list and saved as CSV (SDBGammaTestLine.ToCSV, one line per result, after a header line).
	/// </summary>
	public class FGammaTest : Form
	{
		/// <summary>
		/// Filled only by EvalGamma below; the foreach loops cast every item to SDBGammaTestLine.
		/// </summary>
		private ArrayList m_results = new ArrayList();
		private ListView listView;

		public FGammaTest(SDBTableSettingsData table)
		{
			// Must run before the list view is filled; with no results the file gets only its
			// header line.
			table.EvalGamma(m_results);

			this.Text = "Gamma test";
			this.StartPosition = FormStartPosition.CenterParent;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(560, 360);

			listView = new ListView();
			listView.View = View.Details;
			listView.FullRowSelect = true;
			listView.GridLines = true;
			listView.Location = new Point(8, 8);
			listView.Size = new Size(544, 310);
			listView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			// Four columns of 130 pixels, in the order of the subitems and of the CSV header.
			foreach (string title in new string[] { "Page", "Line", "Column", "Gamma" })
			{
				listView.Columns.Add(title, 130, HorizontalAlignment.Left);
			}
			foreach (SDBGammaTestLine line in m_results)
			{
				// Gamma is shown with four decimals, e.g. 0.5 becomes "0.5000".
				listView.Items.Add(new ListViewItem(new string[] { line.page, line.line, line.column, line.value.ToString("0.0000") }));
			}

			Button buttonSave = new Button();
			buttonSave.Text = "Save as CSV...";
			buttonSave.Location = new Point(8, 326);
			buttonSave.Size = new Size(110, 24);
			buttonSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			buttonSave.Click += new EventHandler(buttonSave_Click);

			Button buttonClose = new Button();
			buttonClose.Text = "Close";
			buttonClose.Location = new Point(477, 326);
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
					// Overwrites an existing file and writes in the platform default encoding.
					using (StreamWriter writer = new StreamWriter(dlg.FileName, false, Encoding.Default))
					{
						writer.WriteLine("\"Page\";\"Line\";\"Column\";\"Gamma\"");
						foreach (SDBGammaTestLine line in m_results)
						{
							writer.WriteLine(line.ToCSV());
						}
					}
				}
			}
		}
	}
}
