/*
 * Opens on the item's current filter: each label of the item's variable is listed, checked when
 * its number is already in the filter, and the radio buttons show the stored mode. The OK handler
 * then rebuilds the label set from the checked rows, and Cancel writes nothing back.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sytaria.Study;

namespace Sytaria.Requests
{
	/// <summary>
	/// Edits the labels filter of a request item: the checked labels of the item's variable are
	/// either left out of the table or the only ones kept. The filter changes only on OK.
	/// </summary>
	public class FRequestItemFilterEditor : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckedListBox checkedListBoxLabels;
		private System.Windows.Forms.RadioButton radioButtonExclude;
		private System.Windows.Forms.RadioButton radioButtonKeep;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;

		private SDBRequestItem m_item;
		/// <summary>
		/// The labels in list order, so a checked index gives its label number.
		/// </summary>
		private ArrayList m_labels = new ArrayList();

		public FRequestItemFilterEditor(SDBRequestItem item)
		{
			InitializeComponent();

			m_item = item;
			SDBStudy study = item.request.study;
			SDBVariable variable = study.GetVariable(item.variable);
			SDBLabels labels = study.GetLabels(variable.labels);

			this.Text = "Filter : " + variable.name;
			foreach (SDBLabel label in labels)
			{
				// Added at the same position as its list row, so row i and m_labels[i] stay paired
				// when OK maps checked indices back to label numbers.
				m_labels.Add(label);
				checkedListBoxLabels.Items.Add(label.label, item.labelsFilter.labels.Contains(label.number));
			}
			// Exactly one radio button starts checked, taken from the stored mode.
			radioButtonExclude.Checked = item.labelsFilter.excludeSelection;
			radioButtonKeep.Checked = !item.labelsFilter.excludeSelection;
		}

		private void InitializeComponent()
		{
			checkedListBoxLabels = new System.Windows.Forms.CheckedListBox();
			radioButtonExclude = new System.Windows.Forms.RadioButton();
			radioButtonKeep = new System.Windows.Forms.RadioButton();
			buttonOK = new System.Windows.Forms.Button();
			buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			//
			// checkedListBoxLabels
			//
			checkedListBoxLabels.CheckOnClick = true;
			checkedListBoxLabels.Location = new System.Drawing.Point(8, 8);
			checkedListBoxLabels.Name = "checkedListBoxLabels";
			checkedListBoxLabels.Size = new System.Drawing.Size(320, 244);
			checkedListBoxLabels.TabIndex = 0;
			//
			// radioButtonExclude
			//
			radioButtonExclude.Location = new System.Drawing.Point(8, 258);
			radioButtonExclude.Name = "radioButtonExclude";
			radioButtonExclude.Size = new System.Drawing.Size(320, 20);
			radioButtonExclude.TabIndex = 1;
			radioButtonExclude.Text = "Exclude the checked labels";
			//
			// radioButtonKeep
			//
			radioButtonKeep.Location = new System.Drawing.Point(8, 280);
			radioButtonKeep.Name = "radioButtonKeep";
			radioButtonKeep.Size = new System.Drawing.Size(320, 20);
			radioButtonKeep.TabIndex = 2;
			radioButtonKeep.Text = "Keep only the checked labels";
			//
			// buttonOK
			//
			buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			buttonOK.Location = new System.Drawing.Point(172, 308);
			buttonOK.Name = "buttonOK";
			buttonOK.Size = new System.Drawing.Size(75, 23);
			buttonOK.TabIndex = 3;
			buttonOK.Text = "OK";
			buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			buttonCancel.Location = new System.Drawing.Point(253, 308);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Size = new System.Drawing.Size(75, 23);
			buttonCancel.TabIndex = 4;
			buttonCancel.Text = "Cancel";
			//
			// FRequestItemFilterEditor
			//
			this.AcceptButton = buttonOK;
			this.CancelButton = buttonCancel;
			this.ClientSize = new System.Drawing.Size(336, 339);
			this.Controls.Add(checkedListBoxLabels);
			this.Controls.Add(radioButtonExclude);
			this.Controls.Add(radioButtonKeep);
			this.Controls.Add(buttonOK);
			this.Controls.Add(buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FRequestItemFilterEditor";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Replaces the filter's labels by the checked ones and sets its mode from the radio buttons.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			SDBRequestItemFilter filter = m_item.labelsFilter;
			// Clearing first makes the checked rows the whole new set: checking rows 0 and 2
			// leaves only those two labels' numbers.
			filter.labels.Clear();
			foreach (int index in checkedListBoxLabels.CheckedIndices)
			{
				filter.labels.Add(((SDBLabel)m_labels[index]).number);
			}
			filter.excludeSelection = radioButtonExclude.Checked;
		}
	}
}
