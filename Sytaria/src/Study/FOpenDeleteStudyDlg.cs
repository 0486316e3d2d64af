/*
 * Shows a folder tree and, for the selected folder, a detailed list of studies. Loading the form
 * fills the tree, and each selection reloads the list through the overridable ReloadList. OK or
 * activating a study calls OnOK, and the dialog closes with an OK result only when that returns
 * true.
 */
using SDBListView;
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sytaria.Study
{
	public class FOpenDeleteStudyDlg : Form
	{
		protected SDBDirectoryTree treeViewDirectory;
		protected SDBDirectoryStudiesList listViewStudies;
		protected Button buttonOK;
		protected Button buttonCancel;
		/// <summary>
		/// Returned as the same instance by paths, so callers see whatever a subclass adds; it
		/// starts empty.
		/// </summary>
		protected ArrayList m_paths = new ArrayList();
		private Container components;

		public ArrayList paths
		{
			get
			{
				return m_paths;
			}
		}

		public FOpenDeleteStudyDlg()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FOpenDeleteStudyDlg));
			buttonOK = new Button();
			treeViewDirectory = new SDBDirectoryTree();
			listViewStudies = new SDBDirectoryStudiesList();
			buttonCancel = new Button();
			SuspendLayout();
			resources.ApplyResources(buttonOK, "buttonOK");
			buttonOK.DialogResult = DialogResult.None;
			buttonOK.Name = "buttonOK";
			buttonOK.Click += new EventHandler(buttonOK_Click);
			resources.ApplyResources(treeViewDirectory, "treeViewDirectory");
			treeViewDirectory.HideSelection = false;
			treeViewDirectory.ItemHeight = 16;
			treeViewDirectory.Name = "treeViewDirectory";
			treeViewDirectory.AfterSelect += new TreeViewEventHandler(treeViewDirectory_AfterSelect);
			resources.ApplyResources(listViewStudies, "listViewStudies");
			listViewStudies.FullRowSelect = true;
			listViewStudies.Name = "listViewStudies";
			listViewStudies.UseCompatibleStateImageBehavior = false;
			listViewStudies.View = View.Details;
			listViewStudies.ItemActivate += new EventHandler(listViewStudies_ItemActivate);
			resources.ApplyResources(buttonCancel, "buttonCancel");
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Name = "buttonCancel";
			AcceptButton = buttonOK;
			resources.ApplyResources(this, "$this");
			CancelButton = buttonCancel;
			ControlBox = false;
			Controls.Add(buttonCancel);
			Controls.Add(listViewStudies);
			Controls.Add(treeViewDirectory);
			Controls.Add(buttonOK);
			Name = "FOpenDeleteStudyDlg";
			ShowInTaskbar = false;
			SizeGripStyle = SizeGripStyle.Hide;
			Load += new EventHandler(FOpenStudyDlg_Load);
			ResumeLayout(false);
		}

		private void FOpenStudyDlg_Load(object sender, EventArgs e)
		{
			treeViewDirectory.Load();
		}

		private void treeViewDirectory_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Each tree node's Tag holds its folder path.
			string path = (string)e.Node.Tag;
			ReloadList(path);
		}

		protected virtual void ReloadList(string path)
		{
			listViewStudies.Load(path);
		}

		/// <summary>
		/// buttonOK has DialogResult.None, so Enter or a click closes the dialog only when OnOK
		/// returns true.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (OnOK())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// The base accepts nothing; subclasses override this to collect the chosen paths and
		/// return true to close.
		/// </summary>
		protected virtual bool OnOK()
		{
			return false;
		}

		private void listViewStudies_ItemActivate(object sender, EventArgs e)
		{
			// Activating a study goes through the accept button, so it passes the same OnOK check
			// as clicking OK.
			AcceptButton.PerformClick();
		}
	}
}
