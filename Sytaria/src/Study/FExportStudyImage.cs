/*
 * The form edits an SDBExportStudyImage in place. Load opens a transaction on the request and
 * copies its fields into the controls. The OK handler writes the controls back and commits. The
 * Closing handler rolls back only when the form closes with Cancel. OK also carries
 * DialogResult.OK, so after a commit Closing leaves the request alone. The variable rows are
 * handled by SDBListViewExportRequestVariables, which is loaded from the request's own list.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Requests;

namespace Sytaria.Study
{
	/// <summary>
	/// Edits one study image request: its title, the directory the image is written to, the
	/// universe (a BASE variable filtering the records), the request folders and the variables it
	/// takes. The edits happen inside the request's transaction: OK commits them, Cancel rolls
	/// them back.
	/// </summary>
	public class FExportStudyImage : Form
	{
		private Label labelTitle;
		private TextBox textBoxTitle;
		private Label labelImageDirectory;
		private TextBox textBoxImageDirectory;
		private Button buttonImageDirectory;
		private Label labelUniverse;
		private ComboBox comboBoxUniverse;
		private Label labelFolders;
		private CheckedListBox checkedListBoxFolders;
		private Label labelVariables;
		private SDBListViewExportRequestVariables listViewVariables;
		private ColumnHeader VariablesCH1;
		private ColumnHeader VariablesCH2;
		private ColumnHeader VariablesCH3;
		private ColumnHeader VariablesCH4;
		private ColumnHeader VariablesCH5;
		private ColumnHeader VariablesCH6;
		private ColumnHeader VariablesCH7;
		private Button buttonVariableAdd;
		private Button buttonVariableDelete;
		private Button buttonOK;
		private Button buttonCancel;
		private FolderBrowserDialog folderBrowserDialog;

		/// <summary>
		/// Edited directly, so every change made by this form can be undone only through the
		/// request's Rollback.
		/// </summary>
		private SDBExportStudyImage m_request;

		public FExportStudyImage(SDBExportStudyImage request)
		{
			m_request = request;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelTitle = new Label();
			this.textBoxTitle = new TextBox();
			this.labelImageDirectory = new Label();
			this.textBoxImageDirectory = new TextBox();
			this.buttonImageDirectory = new Button();
			this.labelUniverse = new Label();
			this.comboBoxUniverse = new ComboBox();
			this.labelFolders = new Label();
			this.checkedListBoxFolders = new CheckedListBox();
			this.labelVariables = new Label();
			this.listViewVariables = new SDBListViewExportRequestVariables();
			this.VariablesCH1 = new ColumnHeader();
			this.VariablesCH2 = new ColumnHeader();
			this.VariablesCH3 = new ColumnHeader();
			this.VariablesCH4 = new ColumnHeader();
			this.VariablesCH5 = new ColumnHeader();
			this.VariablesCH6 = new ColumnHeader();
			this.VariablesCH7 = new ColumnHeader();
			this.buttonVariableAdd = new Button();
			this.buttonVariableDelete = new Button();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.SuspendLayout();
			// 
			// title, image directory, universe
			// 
			this.labelTitle.Location = new Point(12, 15);
			this.labelTitle.Size = new Size(100, 20);
			this.labelTitle.Text = "Title";
			this.textBoxTitle.Location = new Point(116, 12);
			this.textBoxTitle.Size = new Size(400, 20);
			this.labelImageDirectory.Location = new Point(12, 43);
			this.labelImageDirectory.Size = new Size(100, 20);
			this.labelImageDirectory.Text = "Image directory";
			this.textBoxImageDirectory.Location = new Point(116, 40);
			this.textBoxImageDirectory.Size = new Size(368, 20);
			this.buttonImageDirectory.Location = new Point(490, 39);
			this.buttonImageDirectory.Size = new Size(26, 22);
			this.buttonImageDirectory.Text = "...";
			this.buttonImageDirectory.Click += new EventHandler(this.buttonImageDirectory_Click);
			this.labelUniverse.Location = new Point(12, 71);
			this.labelUniverse.Size = new Size(100, 20);
			this.labelUniverse.Text = "Universe";
			this.comboBoxUniverse.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxUniverse.Location = new Point(116, 68);
			this.comboBoxUniverse.Size = new Size(200, 21);
			// 
			// folders
			// 
			this.labelFolders.Location = new Point(12, 100);
			this.labelFolders.Size = new Size(200, 20);
			this.labelFolders.Text = "Request folders";
			this.checkedListBoxFolders.CheckOnClick = true;
			this.checkedListBoxFolders.Location = new Point(12, 122);
			this.checkedListBoxFolders.Size = new Size(504, 94);
			// 
			// variables
			// 
			this.labelVariables.Location = new Point(12, 224);
			this.labelVariables.Size = new Size(200, 20);
			this.labelVariables.Text = "Variables";
			this.VariablesCH1.Text = "";
			this.VariablesCH1.Width = 30;
			this.VariablesCH2.Text = "Name";
			this.VariablesCH2.Width = 100;
			this.VariablesCH3.Text = "Level";
			this.VariablesCH3.Width = 45;
			this.VariablesCH4.Text = "Dimension";
			this.VariablesCH4.Width = 65;
			this.VariablesCH5.Text = "Type";
			this.VariablesCH5.Width = 70;
			this.VariablesCH6.Text = "Labels";
			this.VariablesCH6.Width = 70;
			this.VariablesCH7.Text = "Title";
			this.VariablesCH7.Width = 200;
			this.listViewVariables.Columns.AddRange(new ColumnHeader[] {
				this.VariablesCH1, this.VariablesCH2, this.VariablesCH3, this.VariablesCH4,
				this.VariablesCH5, this.VariablesCH6, this.VariablesCH7});
			this.listViewVariables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.Location = new Point(12, 246);
			this.listViewVariables.Size = new Size(504, 220);
			this.listViewVariables.View = View.Details;
			this.buttonVariableAdd.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonVariableAdd.Location = new Point(12, 474);
			this.buttonVariableAdd.Size = new Size(75, 24);
			this.buttonVariableAdd.Text = "Add";
			this.buttonVariableAdd.Click += new EventHandler(this.buttonVariableAdd_Click);
			this.buttonVariableDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.buttonVariableDelete.Location = new Point(93, 474);
			this.buttonVariableDelete.Size = new Size(75, 24);
			this.buttonVariableDelete.Text = "Delete";
			this.buttonVariableDelete.Click += new EventHandler(this.buttonVariableDelete_Click);
			// 
			// buttonOK, buttonCancel
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Location = new Point(360, 474);
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(441, 474);
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			// 
			// FExportStudyImage
			// 
			this.AcceptButton = this.buttonOK;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(528, 508);
			this.Controls.AddRange(new Control[] {
				this.labelTitle, this.textBoxTitle, this.labelImageDirectory, this.textBoxImageDirectory,
				this.buttonImageDirectory, this.labelUniverse, this.comboBoxUniverse, this.labelFolders,
				this.checkedListBoxFolders, this.labelVariables, this.listViewVariables,
				this.buttonVariableAdd, this.buttonVariableDelete, this.buttonOK, this.buttonCancel});
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FExportStudyImage";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Study image";
			this.Load += new EventHandler(this.FExportStudyImage_Load);
			this.Closing += new CancelEventHandler(this.FExportStudyImage_Closing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void FExportStudyImage_Load(object sender, EventArgs e)
		{
			SDBStudy study = m_request.Study;
			// The transaction starts before any field is read, so every later edit made by this
			// form falls inside it.
			m_request.StartTransaction();
			textBoxTitle.Text = m_request.Title;
			textBoxImageDirectory.Text = m_request.ImageDirectory;
			comboBoxUniverse.Items.Clear();
			// The empty first entry stands for no universe and is the fallback selection.
			comboBoxUniverse.Items.Add("");
			foreach (SDBVariable v in study.variables)
			{
				if (v.type == EVariableType.BASE)
				{
					comboBoxUniverse.Items.Add(v.name);
				}
			}
			// IndexOf gives -1 when the stored universe is no longer a BASE variable, and Math.Max
			// turns that into the empty entry. A null name maps to the empty entry through the ??
			// operator.
			comboBoxUniverse.SelectedIndex = Math.Max(comboBoxUniverse.Items.IndexOf(m_request.UniverseName ?? ""), 0);
			checkedListBoxFolders.Items.Clear();
			foreach (SDBRequestFolder folder in study.folders)
			{
				// Each folder object itself is the item, so CheckedItems in the OK handler gives
				// back the folders to store. Contains sets the initial tick.
				checkedListBoxFolders.Items.Add(folder, m_request.Folders.Contains(folder));
			}
			listViewVariables.Load(study, m_request.Variables);
		}

		private void buttonImageDirectory_Click(object sender, EventArgs e)
		{
			folderBrowserDialog.SelectedPath = textBoxImageDirectory.Text;
			if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxImageDirectory.Text = folderBrowserDialog.SelectedPath;
			}
		}

		private void buttonVariableAdd_Click(object sender, EventArgs e)
		{
			listViewVariables.Insert();
		}

		private void buttonVariableDelete_Click(object sender, EventArgs e)
		{
			listViewVariables.Delete();
		}

		/// <summary>
		/// The rows are read before the request's list is refilled, because the list view reads
		/// its rows from that same list.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			m_request.Title = textBoxTitle.Text;
			m_request.ImageDirectory = textBoxImageDirectory.Text;
			// Choosing the empty entry stores an empty string, not null.
			m_request.UniverseName = (string)comboBoxUniverse.SelectedItem;
			// The folder list is rebuilt from the ticked items, so unticked folders drop out and
			// the folders keep the study's order.
			m_request.Folders.Clear();
			foreach (SDBRequestFolder folder in checkedListBoxFolders.CheckedItems)
			{
				m_request.Folders.Add(folder);
			}
			System.Collections.Generic.List<SDBVariable> variables = new System.Collections.Generic.List<SDBVariable>(listViewVariables.GetVariables());
			m_request.Variables.Clear();
			m_request.Variables.AddRange(variables);
			m_request.Commit();
		}

		private void FExportStudyImage_Closing(object sender, CancelEventArgs e)
		{
			// When the form is shown with ShowDialog, closing it with the close box also leaves
			// DialogResult at Cancel, so that path rolls back too.
			if (DialogResult == DialogResult.Cancel)
			{
				m_request.Rollback();
			}
		}
	}
}
