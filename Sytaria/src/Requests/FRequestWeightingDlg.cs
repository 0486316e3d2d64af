/*
 * Lists each numeric variable of the request's study as a weighting choice, and after each
 * variable of dimension above one, one row per occurrence, the last of which is flagged. The
 * constructor parses the request's current weighting to preselect a row. OnOK writes the chosen
 * row back to the request, as the variable's text or as name<key>. A double click runs the same
 * OnOK and closes with OK.
 */
#region Using
using System;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Study;
#endregion

namespace Sytaria.Requests
{
	public class FRequestWeightingDlg : SDBListView.SDBExcelLikeDlg
	{
		private System.Windows.Forms.ColumnHeader RequestWeightingCH1;
		private System.Windows.Forms.ColumnHeader RequestWeightingCH2;
		private System.Windows.Forms.ColumnHeader RequestWeightingCH3;
		private SDBListViewWeightingVariables listViewWeights;

		private SDBRequest	m_request;

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRequestWeightingDlg));
			this.listViewWeights = new SDBListViewWeightingVariables();
			this.RequestWeightingCH1 = new System.Windows.Forms.ColumnHeader();
			this.RequestWeightingCH2 = new System.Windows.Forms.ColumnHeader();
			this.RequestWeightingCH3 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// listViewWeights
			// 
			this.listViewWeights.AccessibleDescription = ((string)(resources.GetObject("listViewWeights.AccessibleDescription")));
			this.listViewWeights.AccessibleName = ((string)(resources.GetObject("listViewWeights.AccessibleName")));
			this.listViewWeights.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewWeights.Alignment")));
			this.listViewWeights.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewWeights.Anchor")));
			this.listViewWeights.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewWeights.BackgroundImage")));
			this.listViewWeights.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.RequestWeightingCH1,
																							  this.RequestWeightingCH2,
																							  this.RequestWeightingCH3});
			this.listViewWeights.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewWeights.Dock")));
			this.listViewWeights.Enabled = ((bool)(resources.GetObject("listViewWeights.Enabled")));
			this.listViewWeights.Font = ((System.Drawing.Font)(resources.GetObject("listViewWeights.Font")));
			this.listViewWeights.FullRowSelect = true;
			this.listViewWeights.HideSelection = false;
			this.listViewWeights.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewWeights.ImeMode")));
			this.listViewWeights.LabelWrap = ((bool)(resources.GetObject("listViewWeights.LabelWrap")));
			this.listViewWeights.Location = ((System.Drawing.Point)(resources.GetObject("listViewWeights.Location")));
			this.listViewWeights.MultiSelect = false;
			this.listViewWeights.Name = "listViewWeights";
			this.listViewWeights.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewWeights.RightToLeft")));
			this.listViewWeights.selectedColumn = -1;
			this.listViewWeights.Size = ((System.Drawing.Size)(resources.GetObject("listViewWeights.Size")));
			this.listViewWeights.TabIndex = ((int)(resources.GetObject("listViewWeights.TabIndex")));
			this.listViewWeights.Text = resources.GetString("listViewWeights.Text");
			this.listViewWeights.View = System.Windows.Forms.View.Details;
			this.listViewWeights.Visible = ((bool)(resources.GetObject("listViewWeights.Visible")));
			this.listViewWeights.DoubleClick += new System.EventHandler(this.listViewWeights_DoubleClick);
			// 
			// RequestWeightingCH1
			// 
			this.RequestWeightingCH1.Text = resources.GetString("RequestWeightingCH1.Text");
			this.RequestWeightingCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RequestWeightingCH1.TextAlign")));
			this.RequestWeightingCH1.Width = ((int)(resources.GetObject("RequestWeightingCH1.Width")));
			// 
			// RequestWeightingCH2
			// 
			this.RequestWeightingCH2.Text = resources.GetString("RequestWeightingCH2.Text");
			this.RequestWeightingCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RequestWeightingCH2.TextAlign")));
			this.RequestWeightingCH2.Width = ((int)(resources.GetObject("RequestWeightingCH2.Width")));
			// 
			// RequestWeightingCH3
			// 
			this.RequestWeightingCH3.Text = resources.GetString("RequestWeightingCH3.Text");
			this.RequestWeightingCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RequestWeightingCH3.TextAlign")));
			this.RequestWeightingCH3.Width = ((int)(resources.GetObject("RequestWeightingCH3.Width")));
			// 
			// FRequestWeightingDlg
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.listViewWeights);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FRequestWeightingDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FRequestWeightingDlg_Load);
			this.Controls.SetChildIndex(this.listViewWeights, 0);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Holds the request's weighting text while the list is built, then the text chosen on OK.
		/// </summary>
		private string		m_variable = "";

		public FRequestWeightingDlg(SDBRequest request)
		{
			InitializeComponent();
			// Mono rescales a form that has an AutoScaleBaseSize when it loads, which would undo
			// the width the request editor gives this drop-down.
			this.AutoScale = false;

			this.m_variable = request.weighting;

			int					key = 0;
			string				variable = "";
			// If nothing matches, idx stays 0 and the first row is preselected.
			int					idx = 0;

			// A whole variable is preselected only when key is -1; an element only when its key
			// and variable name both match.
			SDBOccurence.ParseArraySyntax(m_variable, ref key, ref variable);

			foreach (SDBVariable var in request.study.variables)
			{
				if (var.type == EVariableType.NUMERIC)
				{
					// Read before Add, so idx is the index of the row about to be added.
					if (key == -1 && var.name.Equals(variable))
						idx = this.listViewWeights.Items.Count;

					ListViewItem item = this.listViewWeights.Items.Add("");
							
					item.Tag = new SDBWeightingVariableWrapper(
						this.listViewWeights, var,
						SDBWeightingVariableTemplate.Get());

					if (var.dimension > 1)
					{
						// Occurrence rows follow their variable's row; after this loop item refers
						// to the last of them, which is the one flagged last.
						foreach (SDBOccurence occurence in var.occurences)
						{
							// Convert.ToInt32 needs the key to be an integer value or integer
							// text.
							if (key == Convert.ToInt32(occurence.key) && occurence.variable.name.Equals(variable))
								idx = this.listViewWeights.Items.Count;

							item = this.listViewWeights.Items.Add("");
							
							item.Tag = new SDBWeightingVariableOccurenceWrapper(
								this.listViewWeights, occurence, 
								SDBWeightingVariableOccurenceTemplate.Get());
						}

						((SDBWeightingVariableOccurenceWrapper)item.Tag).last = true;
					}
				}
			}

			// Guards the case where the study has no numeric variables and the list is empty.
			if (idx < this.listViewWeights.Items.Count)
				this.listViewWeights.Items[idx].Selected = true;

			this.listViewWeights.Focus();

			// OnOK writes to this request, so it has to be set before the dialog can be confirmed.
			this.m_request = request;
		}

		protected override bool OnOK() 
		{
			if (this.listViewWeights.SelectedItems.Count > 0)
			{
				SDBListView.SDBListViewItemWrapper wrapper = 
					(SDBListView.SDBListViewItemWrapper)
					this.listViewWeights.SelectedItems[0].Tag;

				// Any other row is a whole variable, and the value its wrapper gives for column 1
				// is stored.
				if (wrapper is SDBWeightingVariableOccurenceWrapper)
				{
					SDBOccurence occ = (SDBOccurence)((SDBWeightingVariableOccurenceWrapper)wrapper).data;
					// Stored as name<key>, for example W<2>, which is the form parsed in the
					// constructor.
					this.m_variable = occ.variable.name + "<" + occ.key + ">";
				}
				else
					this.m_variable = ((SDBWeightingVariableWrapper)wrapper).GetValue(1).ToString();

				// With no selection the request keeps its weighting, yet OK still closes the
				// dialog.
				this.m_request.weighting = m_variable;
			}

			return true;
		}

		private void FRequestWeightingDlg_Load(object sender, System.EventArgs e)
		{
			// Focus is repeated here because focusing a control before its form is shown has no
			// effect.
			this.listViewWeights.SetSelectedColumn(0);
			this.listViewWeights.Focus();
		}

		private void listViewWeights_DoubleClick(object sender, System.EventArgs e)
		{
			// OnOK returns true on every path, so a double click always applies any selection and
			// closes with OK.
			if (OnOK())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
