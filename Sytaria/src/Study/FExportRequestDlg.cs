/*
 * Modal editor for a study's export study image requests. On load it opens a transaction on the
 * request collection and fills the list view; the buttons and their matching context-menu items
 * pass insert, update, delete, duplicate and run on to that list view. OK commits in its click
 * handler before the form closes with DialogResult OK, while Closing rolls back only when the
 * result is Cancel. The study passed to the constructor must therefore be set before Load runs.
 */
namespace Sytaria.Study
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sytaria.Utils;

    /// <summary>
    /// Summary description for FExportRequestDlg.
    /// </summary>
    public class FExportRequestDlg : System.Windows.Forms.Form
	{
        private System.Windows.Forms.GroupBox groupBoxExportRequests;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;
		private SDBListViewExportStudyImageRequests listViewExportRequests;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.MenuItem menuItemExportRequestNew;
		private System.Windows.Forms.MenuItem menuItemExportRequestUpdate;
		private System.Windows.Forms.MenuItem menuItemExportRequestDelete;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItemExportRequestRun;
		private System.Windows.Forms.Button buttonExportRequestAdd;
		private System.Windows.Forms.Button buttonExportRequestUpdate;
		private System.Windows.Forms.Button buttonExportRequestDelete;
		private System.Windows.Forms.Button buttonExportRequestRun;
        private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
		private System.Windows.Forms.ColumnHeader ExportRequestsCH1;
		private System.Windows.Forms.ColumnHeader ExportRequestsCH2;
		private System.Windows.Forms.Button buttonExportRequestDuplicate;
		private System.Windows.Forms.MenuItem menuItemExportRequestDuplicate;
        /// <summary>
        /// Study whose request collection and data files the dialog edits; set once by the
        /// constructor and read by every handler.
        /// </summary>
        private SDBStudy m_study;

		public FExportRequestDlg(SDBStudy study)
		{
            InitializeComponent();
			m_study = study;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FExportRequestDlg));
			this.groupBoxExportRequests = new System.Windows.Forms.GroupBox();
			this.listViewExportRequests = new Sytaria.Study.SDBListViewExportStudyImageRequests();
			this.ExportRequestsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ExportRequestsCH2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenu = new System.Windows.Forms.ContextMenu();
			this.menuItemExportRequestNew = new System.Windows.Forms.MenuItem();
			this.menuItemExportRequestUpdate = new System.Windows.Forms.MenuItem();
			this.menuItemExportRequestDelete = new System.Windows.Forms.MenuItem();
			this.menuItemExportRequestDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemExportRequestRun = new System.Windows.Forms.MenuItem();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonExportRequestAdd = new System.Windows.Forms.Button();
			this.buttonExportRequestUpdate = new System.Windows.Forms.Button();
			this.buttonExportRequestDelete = new System.Windows.Forms.Button();
			this.buttonExportRequestRun = new System.Windows.Forms.Button();
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
			this.buttonExportRequestDuplicate = new System.Windows.Forms.Button();
			this.groupBoxExportRequests.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxExportRequests
			// 
			this.groupBoxExportRequests.AccessibleDescription = null;
			this.groupBoxExportRequests.AccessibleName = null;
			resources.ApplyResources(this.groupBoxExportRequests, "groupBoxExportRequests");
			this.groupBoxExportRequests.BackgroundImage = null;
			this.groupBoxExportRequests.Controls.Add(this.listViewExportRequests);
			this.groupBoxExportRequests.Font = null;
			this.groupBoxExportRequests.Name = "groupBoxExportRequests";
			this.groupBoxExportRequests.TabStop = false;
			// 
			// listViewExportRequests
			// 
			this.listViewExportRequests.AccessibleDescription = null;
			this.listViewExportRequests.AccessibleName = null;
			resources.ApplyResources(this.listViewExportRequests, "listViewExportRequests");
			this.listViewExportRequests.AllowReplace = true;
			this.listViewExportRequests.BackgroundImage = null;
			this.listViewExportRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									this.ExportRequestsCH1,
																									this.ExportRequestsCH2});
			this.listViewExportRequests.ContextMenu = this.contextMenu;
			this.listViewExportRequests.DeleteTagEvent = null;
			this.listViewExportRequests.Find = null;
			this.listViewExportRequests.Font = null;
			this.listViewExportRequests.FullRowSelect = true;
			this.listViewExportRequests.MeasureItem = null;
			this.listViewExportRequests.Name = "listViewExportRequests";
			this.listViewExportRequests.NewTagEvent = null;
			this.listViewExportRequests.selectedColumn = 0;
			this.listViewExportRequests.UseCompatibleStateImageBehavior = false;
			this.listViewExportRequests.View = System.Windows.Forms.View.Details;
			this.listViewExportRequests.DoubleClick += new System.EventHandler(this.listViewExportRequests_DoubleClick);
			// 
			// ExportRequestsCH1
			// 
			resources.ApplyResources(this.ExportRequestsCH1, "ExportRequestsCH1");
			// 
			// ExportRequestsCH2
			// 
			resources.ApplyResources(this.ExportRequestsCH2, "ExportRequestsCH2");
			// 
			// contextMenu
			// 
			this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItemExportRequestNew,
																						this.menuItemExportRequestUpdate,
																						this.menuItemExportRequestDelete,
																						this.menuItemExportRequestDuplicate,
																						this.menuItem1,
																						this.menuItemExportRequestRun});
			resources.ApplyResources(this.contextMenu, "contextMenu");
			// 
			// menuItemExportRequestNew
			// 
			resources.ApplyResources(this.menuItemExportRequestNew, "menuItemExportRequestNew");
			this.menuItemExportRequestNew.Index = 0;
			this.menuItemExportRequestNew.Click += new System.EventHandler(this.menuItemExportRequestNew_Click);
			// 
			// menuItemExportRequestUpdate
			// 
			resources.ApplyResources(this.menuItemExportRequestUpdate, "menuItemExportRequestUpdate");
			this.menuItemExportRequestUpdate.Index = 1;
			this.menuItemExportRequestUpdate.Click += new System.EventHandler(this.menuItemExportRequestUpdate_Click);
			// 
			// menuItemExportRequestDelete
			// 
			resources.ApplyResources(this.menuItemExportRequestDelete, "menuItemExportRequestDelete");
			this.menuItemExportRequestDelete.Index = 2;
			this.menuItemExportRequestDelete.Click += new System.EventHandler(this.menuItemExportRequestDelete_Click);
			// 
			// menuItemExportRequestDuplicate
			// 
			resources.ApplyResources(this.menuItemExportRequestDuplicate, "menuItemExportRequestDuplicate");
			this.menuItemExportRequestDuplicate.Index = 3;
			this.menuItemExportRequestDuplicate.Click += new System.EventHandler(this.menuItemExportRequestDuplicate_Click);
			// 
			// menuItem1
			// 
			resources.ApplyResources(this.menuItem1, "menuItem1");
			this.menuItem1.Index = 4;
			// 
			// menuItemExportRequestRun
			// 
			resources.ApplyResources(this.menuItemExportRequestRun, "menuItemExportRequestRun");
			this.menuItemExportRequestRun.Index = 5;
			this.menuItemExportRequestRun.Click += new System.EventHandler(this.menuItemExportRequestRun_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = null;
			this.buttonOK.AccessibleName = null;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.BackgroundImage = null;
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Font = null;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = null;
			this.buttonCancel.AccessibleName = null;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.BackgroundImage = null;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Font = null;
			this.buttonCancel.Name = "buttonCancel";
			// 
			// buttonExportRequestAdd
			// 
			this.buttonExportRequestAdd.AccessibleDescription = null;
			this.buttonExportRequestAdd.AccessibleName = null;
			resources.ApplyResources(this.buttonExportRequestAdd, "buttonExportRequestAdd");
			this.buttonExportRequestAdd.BackgroundImage = null;
			this.buttonExportRequestAdd.Font = null;
			this.buttonExportRequestAdd.Name = "buttonExportRequestAdd";
			this.buttonExportRequestAdd.Click += new System.EventHandler(this.buttonExportRequestAdd_Click);
			// 
			// buttonExportRequestUpdate
			// 
			this.buttonExportRequestUpdate.AccessibleDescription = null;
			this.buttonExportRequestUpdate.AccessibleName = null;
			resources.ApplyResources(this.buttonExportRequestUpdate, "buttonExportRequestUpdate");
			this.buttonExportRequestUpdate.BackgroundImage = null;
			this.buttonExportRequestUpdate.Font = null;
			this.buttonExportRequestUpdate.Name = "buttonExportRequestUpdate";
			this.buttonExportRequestUpdate.Click += new System.EventHandler(this.buttonExportRequestUpdate_Click);
			// 
			// buttonExportRequestDelete
			// 
			this.buttonExportRequestDelete.AccessibleDescription = null;
			this.buttonExportRequestDelete.AccessibleName = null;
			resources.ApplyResources(this.buttonExportRequestDelete, "buttonExportRequestDelete");
			this.buttonExportRequestDelete.BackgroundImage = null;
			this.buttonExportRequestDelete.Font = null;
			this.buttonExportRequestDelete.Name = "buttonExportRequestDelete";
			this.buttonExportRequestDelete.Click += new System.EventHandler(this.buttonExportRequestDelete_Click);
			// 
			// buttonExportRequestRun
			// 
			this.buttonExportRequestRun.AccessibleDescription = null;
			this.buttonExportRequestRun.AccessibleName = null;
			resources.ApplyResources(this.buttonExportRequestRun, "buttonExportRequestRun");
			this.buttonExportRequestRun.BackgroundImage = null;
			this.buttonExportRequestRun.Font = null;
			this.buttonExportRequestRun.Name = "buttonExportRequestRun";
			this.buttonExportRequestRun.Click += new System.EventHandler(this.buttonExportRequestRun_Click);
			// 
			// openFileDialogStudyPreview
			// 
			resources.ApplyResources(this.openFileDialogStudyPreview, "openFileDialogStudyPreview");
			this.openFileDialogStudyPreview.Multiselect = true;
			// 
			// buttonExportRequestDuplicate
			// 
			this.buttonExportRequestDuplicate.AccessibleDescription = null;
			this.buttonExportRequestDuplicate.AccessibleName = null;
			resources.ApplyResources(this.buttonExportRequestDuplicate, "buttonExportRequestDuplicate");
			this.buttonExportRequestDuplicate.BackgroundImage = null;
			this.buttonExportRequestDuplicate.Font = null;
			this.buttonExportRequestDuplicate.Name = "buttonExportRequestDuplicate";
			this.buttonExportRequestDuplicate.Click += new System.EventHandler(this.buttonExportRequestDuplicate_Click);
			// 
			// FExportRequestDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.buttonExportRequestDuplicate);
			this.Controls.Add(this.buttonExportRequestRun);
			this.Controls.Add(this.buttonExportRequestDelete);
			this.Controls.Add(this.buttonExportRequestUpdate);
			this.Controls.Add(this.buttonExportRequestAdd);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxExportRequests);
			this.Font = null;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = null;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FExportRequestDlg";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FExportRequestDlg_Load);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FExportRequestDlg_Closing);
			this.groupBoxExportRequests.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

		private void FExportRequestDlg_Load(object sender, System.EventArgs e)
		{
			// Started before the list view loads, so edits made while the dialog is open fall in
			// one transaction that OK commits and Cancel rolls back.
			m_study.ExportStudyImageRequests.StartTransaction();
			listViewExportRequests.Load(m_study);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{		
			// Runs on the click, before the form closes with the button's DialogResult OK, so the
			// Closing handler sees OK and skips its rollback.
			m_study.ExportStudyImageRequests.Commit();
		}
		
		private void FExportRequestDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel covers the Cancel button, whose DialogResult is Cancel, and the Escape key
			// through CancelButton.
			if(DialogResult == DialogResult.Cancel )
			{
				m_study.ExportStudyImageRequests.Rollback();
			}
		}
		
		private void menuItemExportRequestNew_Click(object sender, System.EventArgs e)
		{		
			listViewExportRequests.Insert();
		}

		private void menuItemExportRequestUpdate_Click(object sender, System.EventArgs e)
		{		
			listViewExportRequests.UpdateRow();
		}

		private void menuItemExportRequestDelete_Click(object sender, System.EventArgs e)
		{		
			listViewExportRequests.Delete();
		}

		private void buttonExportRequestAdd_Click(object sender, System.EventArgs e)
		{		
			listViewExportRequests.Insert();
		}

		private void buttonExportRequestUpdate_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.UpdateRow();
		}

		private void buttonExportRequestDelete_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.Delete();
		}

		private void buttonExportRequestRun_Click(object sender, System.EventArgs e)
		{
			// The file picker opens only when the study has no data files; if it is dismissed,
			// Execute still runs with the empty list. If files A and B are chosen, dataFiles
			// becomes [A, B] and keeps them, so later runs skip the picker.
			if( m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK )
			{
				m_study.dataFiles.Clear();
				m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames );
			}				
		
			listViewExportRequests.Execute( m_study.dataFiles );
		}

		/// <summary>
		/// Double-clicking a row edits it, the same as the Update button and menu item.
		/// </summary>
		private void listViewExportRequests_DoubleClick(object sender, System.EventArgs e)
		{
			listViewExportRequests.UpdateRow();
		}

		/// <summary>
		/// Same steps as the Run button handler; a change to one should be made to both.
		/// </summary>
		private void menuItemExportRequestRun_Click(object sender, System.EventArgs e)
		{
			if( m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK )
			{
				m_study.dataFiles.Clear();
				m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames );
			}				
		
			listViewExportRequests.Execute( m_study.dataFiles );
		}

		private void buttonExportRequestDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.Duplicate();
		}

		private void menuItemExportRequestDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.Duplicate();
		}
	}
}
