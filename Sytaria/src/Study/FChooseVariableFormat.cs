/*
 * Display takes the variable from the list-view wrapper, fills the drop-down with the names of
 * compatible sets and shows the form modally. The OK handler reads the checked radio button and
 * then does one of two things. It returns with the form still open when a source or name is
 * missing, or it writes a set name into the variable, records the operation and closes with OK.
 * The OK button has no DialogResult of its own, which is why an early return keeps the form on
 * screen. Cancel closes through its button's DialogResult and changes neither the study nor the
 * variable.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Study
{
	/// <summary>
	/// Gives a label set to a variable that has none: an existing set of a compatible type, a
	/// new empty set, a copy of an existing set, or a set of another study. After OK, operation
	/// tells which one was done (0 existing, 1 new, 2 copy, 3 imported), so that the caller can
	/// remove a set made here when its edit is cancelled.
	/// </summary>
	public class FChooseVariableFormat : SDBListView.SDBListViewButtonEditorDlg
	{
		private RadioButton radioButtonExisting;
		private RadioButton radioButtonNew;
		private RadioButton radioButtonCopy;
		private RadioButton radioButtonImport;
		private ComboBox comboBoxLabels;
		private Label labelName;
		private TextBox textBoxName;
		private Button buttonOK;
		private Button buttonCancel;

		private SDBVariable m_variable;
		/// <summary>
		/// Set only in buttonOK_Click, just before closing with OK. If the form is cancelled, it
		/// keeps its earlier value, which is 0 on a new form.
		/// </summary>
		private int m_operation;

		public int operation
		{
			get { return m_operation; }
		}

		public FChooseVariableFormat()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.radioButtonExisting = new RadioButton();
			this.radioButtonNew = new RadioButton();
			this.radioButtonCopy = new RadioButton();
			this.radioButtonImport = new RadioButton();
			this.comboBoxLabels = new ComboBox();
			this.labelName = new Label();
			this.textBoxName = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// radioButtonNew
			// 
			this.radioButtonNew.Location = new Point(12, 12);
			this.radioButtonNew.Name = "radioButtonNew";
			this.radioButtonNew.Size = new Size(300, 20);
			this.radioButtonNew.Text = "New label set";
			// 
			// radioButtonExisting
			// 
			this.radioButtonExisting.Location = new Point(12, 36);
			this.radioButtonExisting.Name = "radioButtonExisting";
			this.radioButtonExisting.Size = new Size(300, 20);
			this.radioButtonExisting.Text = "Existing label set";
			// 
			// radioButtonCopy
			// 
			this.radioButtonCopy.Location = new Point(12, 60);
			this.radioButtonCopy.Name = "radioButtonCopy";
			this.radioButtonCopy.Size = new Size(300, 20);
			this.radioButtonCopy.Text = "Copy of an existing label set";
			// 
			// radioButtonImport
			// 
			this.radioButtonImport.Location = new Point(12, 84);
			this.radioButtonImport.Name = "radioButtonImport";
			this.radioButtonImport.Size = new Size(300, 20);
			this.radioButtonImport.Text = "Label set of another study";
			// 
			// comboBoxLabels
			// 
			this.comboBoxLabels.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxLabels.Location = new Point(12, 112);
			this.comboBoxLabels.Name = "comboBoxLabels";
			this.comboBoxLabels.Size = new Size(300, 21);
			// 
			// labelName
			// 
			this.labelName.Location = new Point(12, 144);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(60, 20);
			this.labelName.Text = "Name";
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new Point(76, 142);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(236, 20);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new Point(156, 176);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(237, 176);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			// 
			// FChooseVariableFormat
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(324, 210);
			this.Controls.Add(this.radioButtonNew);
			this.Controls.Add(this.radioButtonExisting);
			this.Controls.Add(this.radioButtonCopy);
			this.Controls.Add(this.radioButtonImport);
			this.Controls.Add(this.comboBoxLabels);
			this.Controls.Add(this.labelName);
			this.Controls.Add(this.textBoxName);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FChooseVariableFormat";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Labels";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override DialogResult Display(object v)
		{
			// Throws InvalidCastException if v is not a wrapper or if its data is not an
			// SDBVariable.
			m_variable = (SDBVariable)(object)((SDBListView.SDBListViewItemWrapper)v).data;
			// Only the sets whose type fits the variable are offered, sorted by name.
			ArrayList keys = new ArrayList();
			foreach (string key in m_variable.study.labels.Keys)
			{
				if (SDBLabels.AreTypesCompatible(m_variable.study.GetLabels(key).type, m_variable.type))
				{
					keys.Add(key);
				}
			}
			keys.Sort();
			comboBoxLabels.Items.Clear();
			comboBoxLabels.Items.AddRange(keys.ToArray());
			if (comboBoxLabels.Items.Count > 0)
			{
				comboBoxLabels.SelectedIndex = 0;
			}
			// Existing and Copy both need a source set, so both are disabled when no set fits. New
			// is checked on each opening, so an earlier choice is not carried over.
			radioButtonExisting.Enabled = radioButtonCopy.Enabled = comboBoxLabels.Items.Count > 0;
			radioButtonNew.Checked = true;
			textBoxName.Text = m_variable.name;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			SDBStudy study = m_variable.study;
			string name = textBoxName.Text.Trim();
			// SelectedItem is null when the list is empty. The Existing and Copy branches test
			// that to find there is no source.
			string source = comboBoxLabels.SelectedItem as string;
			if (radioButtonImport.Checked)
			{
				// The set is added to this study by the import dialog; none ticked keeps the chooser.
				FImportLabelsDlg importDlg = new FImportLabelsDlg(m_variable);
				if (importDlg.Display() != DialogResult.OK || importDlg.labels.Length == 0)
				{
					return;
				}
				m_variable.labels = importDlg.labels;
				m_operation = 3;
			}
			else if (radioButtonExisting.Checked)
			{
				if (source == null)
				{
					return;
				}
				m_variable.labels = source;
				m_operation = 0;
			}
			else
			{
				// New also reaches this branch, and only Copy needs a source.
				if (radioButtonCopy.Checked && source == null)
				{
					return;
				}
				// The new set needs a name not used yet in the study.
				if (name.Length == 0 || study.labels.ContainsKey(name))
				{
					MessageBox.Show(this, "Give a name that no label set of the study has yet.", name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					textBoxName.Focus();
					return;
				}
				if (radioButtonCopy.Checked)
				{
					study.CloneLabels(name, source);
					m_operation = 2;
				}
				else
				{
					// AddLabels returns the new empty set, which takes the variable's type.
					// CloneLabels, above, copies the source set instead.
					study.AddLabels(name).type = m_variable.type;
					m_operation = 1;
				}
				m_variable.labels = name;
			}
			// Setting DialogResult before Close is what makes ShowDialog in Display return OK.
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
