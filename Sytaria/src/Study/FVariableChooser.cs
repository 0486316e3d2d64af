/*
 * Fills a multi-select list from a study's variables and, on OK, collects the variables behind the
 * selected rows into selection. Each opening reloads the list and empties selection, so after
 * Cancel the property holds an empty list, not the previous choice. A double-click on the list
 * runs the OK handler and confirms the current selection.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Study
{
	/// <summary>
	/// Button-editor dialog that lists variables (and the occurrences of array variables) and lets
	/// the user pick several; after OK, selection holds the chosen SDBVariable or SDBOccurence
	/// objects in list order.
	/// </summary>
	public class FVariableChooser : SDBListView.SDBListViewButtonEditorDlg
	{
		private SDBListViewVariableChooser listViewVariables;
		private ColumnHeader VariableChooserCH1;
		private ColumnHeader VariableChooserCH2;
		private ColumnHeader VariableChooserCH3;
		private ColumnHeader VariableChooserCH4;
		private ColumnHeader VariableChooserCH5;
		private Button buttonOK;
		private Button buttonCancel;

		/// <summary>
		/// A new list replaces this one on each load and each OK, so a list read from selection
		/// earlier keeps its old contents.
		/// </summary>
		private ArrayList m_selection = new ArrayList();

		public ArrayList selection
		{
			get { return m_selection; }
		}

		public FVariableChooser(SDBStudy study) : this(study.hasLevels, study.variables)
		{
		}

		public FVariableChooser(bool hasLevels, IList variables)
		{
			InitializeComponent();
			listViewVariables.SetStudy(hasLevels, variables);
		}

		private void InitializeComponent()
		{
			this.listViewVariables = new SDBListViewVariableChooser();
			this.VariableChooserCH1 = new ColumnHeader();
			this.VariableChooserCH2 = new ColumnHeader();
			this.VariableChooserCH3 = new ColumnHeader();
			this.VariableChooserCH4 = new ColumnHeader();
			this.VariableChooserCH5 = new ColumnHeader();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// listViewVariables
			// 
			this.VariableChooserCH1.Text = "N°";
			this.VariableChooserCH1.Width = 50;
			this.VariableChooserCH2.Text = "Name";
			this.VariableChooserCH2.Width = 120;
			this.VariableChooserCH3.Text = "Level";
			this.VariableChooserCH3.Width = 50;
			this.VariableChooserCH4.Text = "Type";
			this.VariableChooserCH4.Width = 80;
			this.VariableChooserCH5.Text = "Title";
			this.VariableChooserCH5.Width = 260;
			this.listViewVariables.Columns.AddRange(new ColumnHeader[] {
				this.VariableChooserCH1, this.VariableChooserCH2, this.VariableChooserCH3,
				this.VariableChooserCH4, this.VariableChooserCH5});
			this.listViewVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.HideSelection = false;
			this.listViewVariables.MultiSelect = true;
			this.listViewVariables.Location = new Point(8, 8);
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.Size = new Size(576, 360);
			this.listViewVariables.View = View.Details;
			this.listViewVariables.DoubleClick += new EventHandler(this.listViewVariables_DoubleClick);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(428, 378);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(509, 378);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			// 
			// FVariableChooser
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(592, 410);
			this.Controls.Add(this.listViewVariables);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FVariableChooser";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Variables";
			this.Load += new EventHandler(this.FVariableChooser_Load);
			this.ResumeLayout(false);
		}

		private void FVariableChooser_Load(object sender, EventArgs e)
		{
			// Each opening starts from a fresh list and an empty selection.
			m_selection = new ArrayList();
			listViewVariables.Reload();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			m_selection = new ArrayList();
			foreach (ListViewItem item in listViewVariables.SelectedItems)
			{
				SDBListView.SDBListViewItemWrapper wrapper = item.Tag as SDBListView.SDBListViewItemWrapper;
				// Rows whose tag is not a wrapper, or whose data is not an SDBVariable, are
				// skipped. The selection can therefore be shorter than the number of selected
				// rows.
				SDBVariable variable = (wrapper != null) ? (object)wrapper.data as SDBVariable : null;
				if (variable != null)
				{
					m_selection.Add(variable);
				}
			}
			DialogResult = DialogResult.OK;
			Close();
		}

		private void listViewVariables_DoubleClick(object sender, EventArgs e)
		{
			buttonOK_Click(sender, e);
		}
	}
}
