/*
 * Takes names from GetNames, which subclasses may override, sorts them, and shows one row per name
 * with the title of the matching study variable. Each row keeps that variable, or null, in its
 * Tag. A double-click uses the Tag to move the selection in the study's variable list that was
 * passed in. The window title is the variable's name.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Study
{
	/// <summary>
	/// Lists the variables that a variable's function uses (names that match no variable are
	/// listed too, without a title). Double-clicking a row selects that variable in the study's
	/// variable list.
	/// </summary>
	public class FVariableReferences : Form
	{
		private ListView listViewVariables;
		private ColumnHeader VariablesCH1;
		private ColumnHeader VariablesCH2;
		private Button buttonClose;

		protected SDBVariable m_variable;
		protected SDBListViewVariables m_studyVariables;

		public FVariableReferences(SDBVariable variable, SDBListViewVariables studyVariables)
		{
			m_variable = variable;
			m_studyVariables = studyVariables;
			InitializeComponent();
			this.Text = variable.name;
		}

		private void InitializeComponent()
		{
			this.listViewVariables = new ListView();
			this.VariablesCH1 = new ColumnHeader();
			this.VariablesCH2 = new ColumnHeader();
			this.buttonClose = new Button();
			this.SuspendLayout();
			// 
			// listViewVariables
			// 
			this.VariablesCH1.Text = "Name";
			this.VariablesCH1.Width = 120;
			this.VariablesCH2.Text = "Title";
			this.VariablesCH2.Width = 260;
			this.listViewVariables.Columns.AddRange(new ColumnHeader[] { this.VariablesCH1, this.VariablesCH2 });
			this.listViewVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.MultiSelect = false;
			this.listViewVariables.Location = new Point(8, 8);
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.Size = new Size(400, 240);
			this.listViewVariables.View = View.Details;
			this.listViewVariables.DoubleClick += new EventHandler(this.listViewVariables_DoubleClick);
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new Point(333, 256);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(75, 24);
			this.buttonClose.Text = "Close";
			this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
			// 
			// FVariableReferences
			// 
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(416, 288);
			this.Controls.Add(this.listViewVariables);
			this.Controls.Add(this.buttonClose);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "FVariableReferences";
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.FVariableReferences_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// The names the variable's function uses; a variable with no function uses none.
		/// </summary>
		protected virtual ICollection GetNames()
		{
			// Only the keys of the two tables that Parameters fills are used. The used keys come
			// first, but the load sorts the names afterwards anyway.
			Hashtable used = new Hashtable();
			Hashtable notFound = new Hashtable();
			if (m_variable.run != null)
			{
				m_variable.run.Parameters(used, notFound);
			}
			ArrayList names = new ArrayList(used.Keys);
			names.AddRange(notFound.Keys);
			return names;
		}

		private void FVariableReferences_Load(object sender, EventArgs e)
		{
			ArrayList names = new ArrayList(GetNames());
			// The default comparer puts the rows in ascending name order, whichever table each
			// name came from.
			names.Sort();
			listViewVariables.Items.Clear();
			foreach (string name in names)
			{
				SDBVariable variable = m_variable.study.GetVariable(name);
				ListViewItem item = listViewVariables.Items.Add(name);
				item.SubItems.Add(variable != null ? variable.title : "");
				item.Tag = variable;
			}
		}

		private void listViewVariables_DoubleClick(object sender, EventArgs e)
		{
			if (listViewVariables.SelectedItems.Count == 0)
			{
				return;
			}
			object variable = listViewVariables.SelectedItems[0].Tag;
			// A name that matched no variable has a null Tag, so double-clicking its row does
			// nothing.
			if (variable == null)
			{
				return;
			}
			foreach (ListViewItem item in m_studyVariables.Items)
			{
				SDBListView.SDBListViewItemWrapper wrapper = item.Tag as SDBListView.SDBListViewItemWrapper;
				// Every row is assigned here, so earlier selections are cleared. Only the row
				// whose data is the same object reference stays selected.
				item.Selected = (wrapper != null && (object)wrapper.data == variable);
				if (item.Selected)
				{
					item.EnsureVisible();
				}
			}
		}

		private void buttonClose_Click(object sender, EventArgs e)
		{
			Close();
		}
	}
}
