/*
 * Shows a list of prebuilt frequency tables one at a time and copies all of them to the clipboard
 * as semicolon-separated text. Load puts every table into a drop-down and selects the first one.
 * That selection raises SelectedIndexChanged, which rebuilds the list view for the chosen table.
 * The view gets a Value column plus one column per dimension, an NA row, six summary rows for
 * numeric variables, then one row per value. The copy button walks the same table list
 * independently of the drop-down and writes the same rows in the same order for every table.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.FrequencyTable
{
	public class FFrequencyTableViewer : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox comboBoxVariables;
		/// <summary>
		/// Its DialogResult is OK, so clicking it closes the form when it is shown as a dialog.
		/// </summary>
		private System.Windows.Forms.Button buttonClose;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.ListView listViewFrequencyTable;
		private System.Windows.Forms.Button buttonCopy;

		/// <summary>
		/// Holds SDBVariableFrequencyTable objects; both foreach loops cast each element to that
		/// type, so any other element throws InvalidCastException.
		/// </summary>
		private ArrayList m_variables;

		/// <summary>
		/// Keeps the caller's list reference; nothing is read from it until the Load handler runs.
		/// </summary>
		public FFrequencyTableViewer(ArrayList variables)
		{
			InitializeComponent();

			m_variables = variables;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFrequencyTableViewer));
			comboBoxVariables = new System.Windows.Forms.ComboBox();
			listViewFrequencyTable = new System.Windows.Forms.ListView();
			buttonClose = new System.Windows.Forms.Button();
			buttonCopy = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// comboBoxVariables
			// 
			comboBoxVariables.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(comboBoxVariables, "comboBoxVariables");
			comboBoxVariables.Name = "comboBoxVariables";
			comboBoxVariables.SelectedIndexChanged += new System.EventHandler(comboBoxVariables_SelectedIndexChanged);
			// 
			// listViewFrequencyTable
			// 
			resources.ApplyResources(listViewFrequencyTable, "listViewFrequencyTable");
			listViewFrequencyTable.GridLines = true;
			listViewFrequencyTable.Name = "listViewFrequencyTable";
			listViewFrequencyTable.UseCompatibleStateImageBehavior = false;
			listViewFrequencyTable.View = System.Windows.Forms.View.Details;
			// 
			// buttonClose
			// 
			resources.ApplyResources(buttonClose, "buttonClose");
			buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonClose.Name = "buttonClose";
			// 
			// buttonCopy
			// 
			resources.ApplyResources(buttonCopy, "buttonCopy");
			buttonCopy.Name = "buttonCopy";
			buttonCopy.Click += new System.EventHandler(buttonCopy_Click);
			// 
			// FFrequencyTableViewer
			// 
			AcceptButton = buttonClose;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(buttonCopy);
			this.Controls.Add(buttonClose);
			this.Controls.Add(listViewFrequencyTable);
			this.Controls.Add(comboBoxVariables);
			this.MinimizeBox = false;
			this.Name = "FFrequencyTableViewer";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(FFrequencyTableViewer_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Setting SelectedIndex to 0 raises SelectedIndexChanged, which draws the first table.
		/// With an empty list nothing is selected and the view stays empty.
		/// </summary>
		private void FFrequencyTableViewer_Load(object sender, System.EventArgs e)
		{
			foreach (SDBVariableFrequencyTable freqTable in m_variables)
			{
				comboBoxVariables.Items.Add(freqTable);
			}

			if (comboBoxVariables.Items.Count > 0)
			{
				comboBoxVariables.SelectedIndex = 0;
			}
		}

		private void comboBoxVariables_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedItem is null when nothing is selected, and then the view is left as it was.
			SDBVariableFrequencyTable freqTable = comboBoxVariables.SelectedItem as SDBVariableFrequencyTable;
			if (freqTable != null)
			{
				// Columns are cleared as well as rows, because the column count depends on the
				// table's Dimension.
				listViewFrequencyTable.Items.Clear();
				listViewFrequencyTable.Columns.Clear();

				ArrayList values = freqTable.GetValues();

				// The first column holds each row's label, such as NA, Sum or a value.
				listViewFrequencyTable.Columns.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Value"), 60, HorizontalAlignment.Center);

				// A multi-dimension table gets one header per dimension, so Dimension 3 gives
				// "<1>", "<2>" and "<3>". A single dimension gets one count header, so there is
				// always a value column.
				if (freqTable.Dimension > 1)
				{
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						listViewFrequencyTable.Columns.Add("<" + (dim+1).ToString() + ">", 60, HorizontalAlignment.Center);
					}
				}
                else
                {
                    listViewFrequencyTable.Columns.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Count"), 60, HorizontalAlignment.Center);
                }

				// The NA row comes first and gets one sub-item per dimension. With Dimension 1
				// that single sub-item fills the Count column.
				ListViewItem lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.NA"));
				for (int dim = 0; dim < freqTable.Dimension; ++dim)
				{
					lstItem.SubItems.Add(freqTable.GetNACount(dim));
				}

				// Only numeric variables get the six summary rows: Sum, Mean, Deviation, Q1, Q2
				// and Q3, always in that order.
				if (freqTable.Type == EVariableType.NUMERIC)
				{
					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Sum"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetSum(dim));
					}

					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Mean"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetMean(dim));
					}

					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Deviation"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetDeviation(dim));
					}

					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Q1"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetQ1(dim));
					}

					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Q2"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetQ2(dim));
					}

					lstItem = listViewFrequencyTable.Items.Add(Sytaria.Misc.SDBMessages.GetMessage("Study.Q3"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						lstItem.SubItems.Add(freqTable.GetQ3(dim));
					}
				}

				// Only the value rows are batched, as they can be many. The finally block calls
				// EndUpdate even if GetValue throws, so the list view is not left suspended.
				try
				{
					listViewFrequencyTable.BeginUpdate();
					foreach (object value in values)
					{
						// The same value object is both the row label, through ToString, and the
						// key passed to GetValue for each dimension.
						lstItem = listViewFrequencyTable.Items.Add(value.ToString());
						for (int dim = 0; dim < freqTable.Dimension ; ++dim)
						{
							lstItem.SubItems.Add(freqTable.GetValue(dim, value));
						}
					}
				}
				finally
				{
					listViewFrequencyTable.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Copies every table, not only the one on screen. Each block starts with a line holding
		/// the variable name. A multi-dimension table then gets a line of per-dimension names, each
		/// preceded by ';'. Every row after that is "label;v1;v2…", so a table with two dimensions
		/// gives an NA row like "NA;3;5".
		/// </summary>
		private void buttonCopy_Click(object sender, System.EventArgs e)
		{
			// The StringWriter writes straight into this builder, so the whole text is collected
			// before anything reaches the clipboard.
			StringBuilder clipboard = new StringBuilder();
			using (StringWriter writer = new StringWriter(clipboard))
			{
				foreach (SDBVariableFrequencyTable freqTable in m_variables)
				{
					// The parameterless GetVariableName gives the block header, while
					// GetVariableName(dim) gives each dimension's name.
					writer.WriteLine(freqTable.GetVariableName());

					// A single-dimension table has no dimension-name line, so its NA row comes
					// straight after the variable name.
					if (freqTable.Dimension > 1)
					{
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetVariableName(dim));
						}
						writer.WriteLine();
					}

					writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.NA"));
					for (int dim = 0; dim < freqTable.Dimension; ++dim)
					{
						writer.Write(";{0}", freqTable.GetNACount(dim));
					}
					writer.WriteLine();

					// These are the same six statistics, in the same order, as shown on screen.
					if (freqTable.Type == EVariableType.NUMERIC)
					{
						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Sum"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetSum(dim));
						}
						writer.WriteLine();

						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Mean"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetMean(dim));
						}
						writer.WriteLine();

						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Deviation"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetDeviation(dim));
						}
						writer.WriteLine();

						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Q1"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetQ1(dim));
						}
						writer.WriteLine();

						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Q2"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetQ2(dim));
						}
						writer.WriteLine();

						writer.Write(Sytaria.Misc.SDBMessages.GetMessage("Study.Q3"));
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetQ3(dim));
						}
						writer.WriteLine();
					}

					foreach (object value in freqTable.GetValues())
					{
						writer.Write(value.ToString());
						for (int dim = 0; dim < freqTable.Dimension; ++dim)
						{
							writer.Write(";{0}", freqTable.GetValue(dim, value));
						}
						writer.WriteLine();
					}
				}
            }

			// The clipboard is set once, after all tables are written, so an exception partway
			// through leaves it unchanged.
			Clipboard.SetDataObject(clipboard.ToString());
		}
	}
}
