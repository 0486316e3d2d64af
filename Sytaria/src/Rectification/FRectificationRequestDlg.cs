/*
 * Edits a study's rectification requests inside one transaction. On Load the dialog opens a
 * transaction on the study's RectificationRequests and fills the list view from the study. OK
 * commits that transaction, and closing with a Cancel result rolls it back. Every button,
 * context-menu item and the double-click handler passes its action to the list view: Insert,
 * UpdateRow, Delete, Duplicate or Execute. Before Execute, the Run actions ask the user for data
 * files when the study has none yet.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Sytaria.Rectification
{
	public class FRectificationRequestDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonRectificationRequestDuplicate;
		private System.Windows.Forms.Button buttonRectificationRequestRun;
		private System.Windows.Forms.Button buttonRectificationRequestDelete;
		private System.Windows.Forms.Button buttonRectificationRequestUpdate;
		private System.Windows.Forms.Button buttonRectificationRequestAdd;
        private System.Windows.Forms.GroupBox groupBoxRectificationRequests;
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.Container components;
		/// <summary>
		/// Shared by both Run handlers; Multiselect lets the user pick several data files at once,
		/// which come back through FileNames.
		/// </summary>
		private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemRectificationRequestNew;
		private System.Windows.Forms.MenuItem menuItemRectificationRequestUpdate;
		private System.Windows.Forms.MenuItem menuItemRectificationRequestDelete;
		private System.Windows.Forms.MenuItem menuItemRectificationRequestDuplicate;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemRectificationRequestRun;
		private System.Windows.Forms.ColumnHeader RectificationRequestsCH1;
		private System.Windows.Forms.ColumnHeader RectificationRequestsCH2;
		/// <summary>
		/// All add, edit, delete, duplicate and run actions go through this control, which keeps
		/// its own reference to the study once Load has run.
		/// </summary>
		private Sytaria.Rectification.SDBListViewRectificationRequests listViewRectificationRequests;

		/// <summary>
		/// Set once in the constructor and read only from event handlers, so it must be non-null by
		/// the time the form loads.
		/// </summary>
		Sytaria.Study.SDBStudy m_study = null;

		public FRectificationRequestDlg(Sytaria.Study.SDBStudy study)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Form
			//
			InitializeComponent();
			m_study = study;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
            // The designer code never assigns components, so it can stay null; the check keeps
            // Dispose from failing in that case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRectificationRequestDlg));
            this.listViewRectificationRequests = new Sytaria.Rectification.SDBListViewRectificationRequests();
            this.RectificationRequestsCH1 = new System.Windows.Forms.ColumnHeader();
            this.RectificationRequestsCH2 = new System.Windows.Forms.ColumnHeader();
            this.buttonRectificationRequestDuplicate = new System.Windows.Forms.Button();
            this.buttonRectificationRequestRun = new System.Windows.Forms.Button();
            this.buttonRectificationRequestDelete = new System.Windows.Forms.Button();
            this.buttonRectificationRequestUpdate = new System.Windows.Forms.Button();
            this.buttonRectificationRequestAdd = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxRectificationRequests = new System.Windows.Forms.GroupBox();
            this.contextMenu = new System.Windows.Forms.ContextMenu();
            this.menuItemRectificationRequestNew = new System.Windows.Forms.MenuItem();
            this.menuItemRectificationRequestUpdate = new System.Windows.Forms.MenuItem();
            this.menuItemRectificationRequestDelete = new System.Windows.Forms.MenuItem();
            this.menuItemRectificationRequestDuplicate = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuItemRectificationRequestRun = new System.Windows.Forms.MenuItem();
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxRectificationRequests.SuspendLayout();
            this.SuspendLayout();
            // 
            // listViewRectificationRequests
            // 
            this.listViewRectificationRequests.AllowReplace = true;
            this.listViewRectificationRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.RectificationRequestsCH1,
            this.RectificationRequestsCH2});
            this.listViewRectificationRequests.DeleteTagEvent = null;
            this.listViewRectificationRequests.Find = null;
            this.listViewRectificationRequests.FullRowSelect = true;
            resources.ApplyResources(this.listViewRectificationRequests, "listViewRectificationRequests");
            this.listViewRectificationRequests.MeasureItem = null;
            this.listViewRectificationRequests.Name = "listViewRectificationRequests";
            this.listViewRectificationRequests.NewTagEvent = null;
            this.listViewRectificationRequests.selectedColumn = 0;
            this.listViewRectificationRequests.UseCompatibleStateImageBehavior = false;
            this.listViewRectificationRequests.View = System.Windows.Forms.View.Details;
            this.listViewRectificationRequests.DoubleClick += new System.EventHandler(this.listViewRectificationRequests_DoubleClick);
            // 
            // RectificationRequestsCH1
            // 
            resources.ApplyResources(this.RectificationRequestsCH1, "RectificationRequestsCH1");
            // 
            // RectificationRequestsCH2
            // 
            resources.ApplyResources(this.RectificationRequestsCH2, "RectificationRequestsCH2");
            // 
            // buttonRectificationRequestDuplicate
            // 
            resources.ApplyResources(this.buttonRectificationRequestDuplicate, "buttonRectificationRequestDuplicate");
            this.buttonRectificationRequestDuplicate.Name = "buttonRectificationRequestDuplicate";
            this.buttonRectificationRequestDuplicate.Click += new System.EventHandler(this.buttonRectificationRequestDuplicate_Click);
            // 
            // buttonRectificationRequestRun
            // 
            resources.ApplyResources(this.buttonRectificationRequestRun, "buttonRectificationRequestRun");
            this.buttonRectificationRequestRun.Name = "buttonRectificationRequestRun";
            this.buttonRectificationRequestRun.Click += new System.EventHandler(this.buttonRectificationRequestRun_Click);
            // 
            // buttonRectificationRequestDelete
            // 
            resources.ApplyResources(this.buttonRectificationRequestDelete, "buttonRectificationRequestDelete");
            this.buttonRectificationRequestDelete.Name = "buttonRectificationRequestDelete";
            this.buttonRectificationRequestDelete.Click += new System.EventHandler(this.buttonRectificationRequestDelete_Click);
            // 
            // buttonRectificationRequestUpdate
            // 
            resources.ApplyResources(this.buttonRectificationRequestUpdate, "buttonRectificationRequestUpdate");
            this.buttonRectificationRequestUpdate.Name = "buttonRectificationRequestUpdate";
            this.buttonRectificationRequestUpdate.Click += new System.EventHandler(this.buttonRectificationRequestUpdate_Click);
            // 
            // buttonRectificationRequestAdd
            // 
            resources.ApplyResources(this.buttonRectificationRequestAdd, "buttonRectificationRequestAdd");
            this.buttonRectificationRequestAdd.Name = "buttonRectificationRequestAdd";
            this.buttonRectificationRequestAdd.Click += new System.EventHandler(this.buttonRectificationRequestAdd_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxRectificationRequests
            // 
            this.groupBoxRectificationRequests.Controls.Add(this.listViewRectificationRequests);
            resources.ApplyResources(this.groupBoxRectificationRequests, "groupBoxRectificationRequests");
            this.groupBoxRectificationRequests.Name = "groupBoxRectificationRequests";
            this.groupBoxRectificationRequests.TabStop = false;
            // 
            // contextMenu
            // 
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemRectificationRequestNew,
            this.menuItemRectificationRequestUpdate,
            this.menuItemRectificationRequestDelete,
            this.menuItemRectificationRequestDuplicate,
            this.menuItem1,
            this.menuItemRectificationRequestRun});
            // 
            // menuItemRectificationRequestNew
            // 
            this.menuItemRectificationRequestNew.Index = 0;
            resources.ApplyResources(this.menuItemRectificationRequestNew, "menuItemRectificationRequestNew");
            this.menuItemRectificationRequestNew.Click += new System.EventHandler(this.menuItemRectificationRequestNew_Click);
            // 
            // menuItemRectificationRequestUpdate
            // 
            this.menuItemRectificationRequestUpdate.Index = 1;
            resources.ApplyResources(this.menuItemRectificationRequestUpdate, "menuItemRectificationRequestUpdate");
            this.menuItemRectificationRequestUpdate.Click += new System.EventHandler(this.menuItemRectificationRequestUpdate_Click);
            // 
            // menuItemRectificationRequestDelete
            // 
            this.menuItemRectificationRequestDelete.Index = 2;
            resources.ApplyResources(this.menuItemRectificationRequestDelete, "menuItemRectificationRequestDelete");
            this.menuItemRectificationRequestDelete.Click += new System.EventHandler(this.menuItemRectificationRequestDelete_Click);
            // 
            // menuItemRectificationRequestDuplicate
            // 
            this.menuItemRectificationRequestDuplicate.Index = 3;
            resources.ApplyResources(this.menuItemRectificationRequestDuplicate, "menuItemRectificationRequestDuplicate");
            this.menuItemRectificationRequestDuplicate.Click += new System.EventHandler(this.menuItemRectificationRequestDuplicate_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 4;
            resources.ApplyResources(this.menuItem1, "menuItem1");
            // 
            // menuItemRectificationRequestRun
            // 
            this.menuItemRectificationRequestRun.Index = 5;
            resources.ApplyResources(this.menuItemRectificationRequestRun, "menuItemRectificationRequestRun");
            this.menuItemRectificationRequestRun.Click += new System.EventHandler(this.menuItemRectificationRequestRun_Click);
            // 
            // openFileDialogStudyPreview
            // 
            this.openFileDialogStudyPreview.Multiselect = true;
            // 
            // FRectificationRequestDlg
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonRectificationRequestDuplicate);
            this.Controls.Add(this.buttonRectificationRequestRun);
            this.Controls.Add(this.buttonRectificationRequestDelete);
            this.Controls.Add(this.buttonRectificationRequestUpdate);
            this.Controls.Add(this.buttonRectificationRequestAdd);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxRectificationRequests);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FRectificationRequestDlg";
            this.ShowInTaskbar = false;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FRectificationRequestDlg_Closing);
            this.Load += new System.EventHandler(this.FRectificationRequestDlg_Load);
            this.groupBoxRectificationRequests.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void FRectificationRequestDlg_Load(object sender, EventArgs e)
        {
            // The transaction is opened before the rows are built and before any edit is possible,
            // so the Commit in the OK handler and the Rollback in Closing both find it open.
            this.m_study.RectificationRequests.StartTransaction();
			listViewRectificationRequests.Load(m_study);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // buttonOK carries DialogResult.OK, so after this Commit the form closes, and the
            // Closing handler sees OK and skips the rollback.
            this.m_study.RectificationRequests.Commit();
        }

        private void FRectificationRequestDlg_Closing(object sender, CancelEventArgs e)
        {
            // Cancel comes from buttonCancel or from the Escape key through CancelButton; any
            // other result leaves the committed state untouched.
            if (this.DialogResult == DialogResult.Cancel)
            {
                this.m_study.RectificationRequests.Rollback();
            }
        }

		private void menuItemRectificationRequestNew_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.Insert();
		}

		private void menuItemRectificationRequestUpdate_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.UpdateRow();
		}

		private void menuItemRectificationRequestDelete_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.Delete();
		}

		private void buttonRectificationRequestAdd_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.Insert();
		}

		private void buttonRectificationRequestUpdate_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.UpdateRow();
		}

		private void buttonRectificationRequestDelete_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.Delete();
		}

		private void buttonRectificationRequestRun_Click(object sender, System.EventArgs e)
		{
			// Files are asked for only when the study has none; if the user cancels the file
			// dialog, Execute still runs, with the list still empty.
			if(this.m_study.dataFiles.Count == 0)
			{
				if(openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
				{
					this.m_study.dataFiles.Clear();
					// The chosen paths are stored in the study itself, so later runs reuse them
					// without asking again.
					this.m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
				}
			}
			this.listViewRectificationRequests.Execute(this.m_study.dataFiles);
		}

		/// <summary>
		/// Double-click behaves like the Update button: the first selected request opens for
		/// editing.
		/// </summary>
		private void listViewRectificationRequests_DoubleClick(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.UpdateRow();
		}

		/// <summary>
		/// Same steps as buttonRectificationRequestRun_Click; keep the two in step when changing
		/// either one.
		/// </summary>
		private void menuItemRectificationRequestRun_Click(object sender, System.EventArgs e)
		{
			if(this.m_study.dataFiles.Count == 0)
			{
				if(openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
				{
					this.m_study.dataFiles.Clear();
					this.m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
				}
			}
			this.listViewRectificationRequests.Execute(this.m_study.dataFiles);
		}

        private void buttonRectificationRequestDuplicate_Click(object sender, EventArgs e)
        {
            this.listViewRectificationRequests.Duplicate();
        }

		private void menuItemRectificationRequestDuplicate_Click(object sender, System.EventArgs e)
		{
			this.listViewRectificationRequests.Duplicate();
		}
	}
}
