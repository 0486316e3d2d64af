/*
 * A dialog for editing a study's export requests inside one transaction. Load starts a transaction
 * on the study's ExportRequests and fills the list view from the study. OK commits, and a close
 * whose DialogResult is Cancel rolls back. Each button has a matching context-menu item, and both
 * hand the same work to the list view. Running a request first asks for data files if the study
 * has none.
 */
namespace Sytaria.Export
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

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
		private Sytaria.Export.SDBListViewExportRequests listViewExportRequests;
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
		/// Study whose ExportRequests and dataFiles every handler reads; set by the constructor
		/// before the form can be shown.
		/// </summary>
		Sytaria.Study.SDBStudy m_study;
		
		public FExportRequestDlg(Sytaria.Study.SDBStudy study)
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
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FExportRequestDlg));
			this.groupBoxExportRequests = new System.Windows.Forms.GroupBox();
			this.listViewExportRequests = new Sytaria.Export.SDBListViewExportRequests();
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
			this.groupBoxExportRequests.AccessibleDescription = resources.GetString("groupBoxExportRequests.AccessibleDescription");
			this.groupBoxExportRequests.AccessibleName = resources.GetString("groupBoxExportRequests.AccessibleName");
			this.groupBoxExportRequests.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxExportRequests.Anchor")));
			this.groupBoxExportRequests.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxExportRequests.BackgroundImage")));
			this.groupBoxExportRequests.Controls.Add(this.listViewExportRequests);
			this.groupBoxExportRequests.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxExportRequests.Dock")));
			this.groupBoxExportRequests.Enabled = ((bool)(resources.GetObject("groupBoxExportRequests.Enabled")));
			this.groupBoxExportRequests.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxExportRequests.Font")));
			this.groupBoxExportRequests.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxExportRequests.ImeMode")));
			this.groupBoxExportRequests.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxExportRequests.Location")));
			this.groupBoxExportRequests.Name = "groupBoxExportRequests";
			this.groupBoxExportRequests.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxExportRequests.RightToLeft")));
			this.groupBoxExportRequests.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxExportRequests.Size")));
			this.groupBoxExportRequests.TabIndex = ((int)(resources.GetObject("groupBoxExportRequests.TabIndex")));
			this.groupBoxExportRequests.TabStop = false;
			this.groupBoxExportRequests.Text = resources.GetString("groupBoxExportRequests.Text");
			this.groupBoxExportRequests.Visible = ((bool)(resources.GetObject("groupBoxExportRequests.Visible")));
			// 
			// listViewExportRequests
			// 
			this.listViewExportRequests.AccessibleDescription = resources.GetString("listViewExportRequests.AccessibleDescription");
			this.listViewExportRequests.AccessibleName = resources.GetString("listViewExportRequests.AccessibleName");
			this.listViewExportRequests.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewExportRequests.Alignment")));
			this.listViewExportRequests.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewExportRequests.Anchor")));
			this.listViewExportRequests.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewExportRequests.BackgroundImage")));
			this.listViewExportRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.ExportRequestsCH1,
																									  this.ExportRequestsCH2});
			this.listViewExportRequests.ContextMenu = this.contextMenu;
			this.listViewExportRequests.DeleteTagEvent = null;
			this.listViewExportRequests.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewExportRequests.Dock")));
			this.listViewExportRequests.Enabled = ((bool)(resources.GetObject("listViewExportRequests.Enabled")));
			this.listViewExportRequests.Find = null;
			this.listViewExportRequests.Font = ((System.Drawing.Font)(resources.GetObject("listViewExportRequests.Font")));
			this.listViewExportRequests.FullRowSelect = true;
			this.listViewExportRequests.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewExportRequests.ImeMode")));
			this.listViewExportRequests.LabelWrap = ((bool)(resources.GetObject("listViewExportRequests.LabelWrap")));
			this.listViewExportRequests.Location = ((System.Drawing.Point)(resources.GetObject("listViewExportRequests.Location")));
			this.listViewExportRequests.MeasureItem = null;
			this.listViewExportRequests.Name = "listViewExportRequests";
			this.listViewExportRequests.NewTagEvent = null;
			this.listViewExportRequests.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewExportRequests.RightToLeft")));
			this.listViewExportRequests.selectedColumn = 0;
			this.listViewExportRequests.Size = ((System.Drawing.Size)(resources.GetObject("listViewExportRequests.Size")));
			this.listViewExportRequests.TabIndex = ((int)(resources.GetObject("listViewExportRequests.TabIndex")));
			this.listViewExportRequests.Text = resources.GetString("listViewExportRequests.Text");
			this.listViewExportRequests.View = System.Windows.Forms.View.Details;
			this.listViewExportRequests.Visible = ((bool)(resources.GetObject("listViewExportRequests.Visible")));
			this.listViewExportRequests.DoubleClick += new System.EventHandler(this.listViewExportRequests_DoubleClick);
			// 
			// ExportRequestsCH1
			// 
			this.ExportRequestsCH1.Text = resources.GetString("ExportRequestsCH1.Text");
			this.ExportRequestsCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ExportRequestsCH1.TextAlign")));
			this.ExportRequestsCH1.Width = ((int)(resources.GetObject("ExportRequestsCH1.Width")));
			// 
			// ExportRequestsCH2
			// 
			this.ExportRequestsCH2.Text = resources.GetString("ExportRequestsCH2.Text");
			this.ExportRequestsCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ExportRequestsCH2.TextAlign")));
			this.ExportRequestsCH2.Width = ((int)(resources.GetObject("ExportRequestsCH2.Width")));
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
			this.contextMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenu.RightToLeft")));
			// 
			// menuItemExportRequestNew
			// 
			this.menuItemExportRequestNew.Enabled = ((bool)(resources.GetObject("menuItemExportRequestNew.Enabled")));
			this.menuItemExportRequestNew.Index = 0;
			this.menuItemExportRequestNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportRequestNew.Shortcut")));
			this.menuItemExportRequestNew.ShowShortcut = ((bool)(resources.GetObject("menuItemExportRequestNew.ShowShortcut")));
			this.menuItemExportRequestNew.Text = resources.GetString("menuItemExportRequestNew.Text");
			this.menuItemExportRequestNew.Visible = ((bool)(resources.GetObject("menuItemExportRequestNew.Visible")));
			this.menuItemExportRequestNew.Click += new System.EventHandler(this.menuItemExportRequestNew_Click);
			// 
			// menuItemExportRequestUpdate
			// 
			this.menuItemExportRequestUpdate.Enabled = ((bool)(resources.GetObject("menuItemExportRequestUpdate.Enabled")));
			this.menuItemExportRequestUpdate.Index = 1;
			this.menuItemExportRequestUpdate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportRequestUpdate.Shortcut")));
			this.menuItemExportRequestUpdate.ShowShortcut = ((bool)(resources.GetObject("menuItemExportRequestUpdate.ShowShortcut")));
			this.menuItemExportRequestUpdate.Text = resources.GetString("menuItemExportRequestUpdate.Text");
			this.menuItemExportRequestUpdate.Visible = ((bool)(resources.GetObject("menuItemExportRequestUpdate.Visible")));
			this.menuItemExportRequestUpdate.Click += new System.EventHandler(this.menuItemExportRequestUpdate_Click);
			// 
			// menuItemExportRequestDelete
			// 
			this.menuItemExportRequestDelete.Enabled = ((bool)(resources.GetObject("menuItemExportRequestDelete.Enabled")));
			this.menuItemExportRequestDelete.Index = 2;
			this.menuItemExportRequestDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportRequestDelete.Shortcut")));
			this.menuItemExportRequestDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemExportRequestDelete.ShowShortcut")));
			this.menuItemExportRequestDelete.Text = resources.GetString("menuItemExportRequestDelete.Text");
			this.menuItemExportRequestDelete.Visible = ((bool)(resources.GetObject("menuItemExportRequestDelete.Visible")));
			this.menuItemExportRequestDelete.Click += new System.EventHandler(this.menuItemExportRequestDelete_Click);
			// 
			// menuItemExportRequestDuplicate
			// 
			this.menuItemExportRequestDuplicate.Enabled = ((bool)(resources.GetObject("menuItemExportRequestDuplicate.Enabled")));
			this.menuItemExportRequestDuplicate.Index = 3;
			this.menuItemExportRequestDuplicate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportRequestDuplicate.Shortcut")));
			this.menuItemExportRequestDuplicate.ShowShortcut = ((bool)(resources.GetObject("menuItemExportRequestDuplicate.ShowShortcut")));
			this.menuItemExportRequestDuplicate.Text = resources.GetString("menuItemExportRequestDuplicate.Text");
			this.menuItemExportRequestDuplicate.Visible = ((bool)(resources.GetObject("menuItemExportRequestDuplicate.Visible")));
			this.menuItemExportRequestDuplicate.Click += new System.EventHandler(this.menuItemExportRequestDuplicate_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Enabled = ((bool)(resources.GetObject("menuItem1.Enabled")));
			this.menuItem1.Index = 4;
			this.menuItem1.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem1.Shortcut")));
			this.menuItem1.ShowShortcut = ((bool)(resources.GetObject("menuItem1.ShowShortcut")));
			this.menuItem1.Text = resources.GetString("menuItem1.Text");
			this.menuItem1.Visible = ((bool)(resources.GetObject("menuItem1.Visible")));
			// 
			// menuItemExportRequestRun
			// 
			this.menuItemExportRequestRun.Enabled = ((bool)(resources.GetObject("menuItemExportRequestRun.Enabled")));
			this.menuItemExportRequestRun.Index = 5;
			this.menuItemExportRequestRun.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemExportRequestRun.Shortcut")));
			this.menuItemExportRequestRun.ShowShortcut = ((bool)(resources.GetObject("menuItemExportRequestRun.ShowShortcut")));
			this.menuItemExportRequestRun.Text = resources.GetString("menuItemExportRequestRun.Text");
			this.menuItemExportRequestRun.Visible = ((bool)(resources.GetObject("menuItemExportRequestRun.Visible")));
			this.menuItemExportRequestRun.Click += new System.EventHandler(this.menuItemExportRequestRun_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
			this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
			this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
			this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
			this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
			this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
			this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
			this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
			this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
			this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
			this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
			this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
			this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
			this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
			this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
			this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
			// 
			// buttonExportRequestAdd
			// 
			this.buttonExportRequestAdd.AccessibleDescription = resources.GetString("buttonExportRequestAdd.AccessibleDescription");
			this.buttonExportRequestAdd.AccessibleName = resources.GetString("buttonExportRequestAdd.AccessibleName");
			this.buttonExportRequestAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonExportRequestAdd.Anchor")));
			this.buttonExportRequestAdd.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestAdd.BackgroundImage")));
			this.buttonExportRequestAdd.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonExportRequestAdd.Dock")));
			this.buttonExportRequestAdd.Enabled = ((bool)(resources.GetObject("buttonExportRequestAdd.Enabled")));
			this.buttonExportRequestAdd.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonExportRequestAdd.FlatStyle")));
			this.buttonExportRequestAdd.Font = ((System.Drawing.Font)(resources.GetObject("buttonExportRequestAdd.Font")));
			this.buttonExportRequestAdd.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestAdd.Image")));
			this.buttonExportRequestAdd.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestAdd.ImageAlign")));
			this.buttonExportRequestAdd.ImageIndex = ((int)(resources.GetObject("buttonExportRequestAdd.ImageIndex")));
			this.buttonExportRequestAdd.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonExportRequestAdd.ImeMode")));
			this.buttonExportRequestAdd.Location = ((System.Drawing.Point)(resources.GetObject("buttonExportRequestAdd.Location")));
			this.buttonExportRequestAdd.Name = "buttonExportRequestAdd";
			this.buttonExportRequestAdd.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonExportRequestAdd.RightToLeft")));
			this.buttonExportRequestAdd.Size = ((System.Drawing.Size)(resources.GetObject("buttonExportRequestAdd.Size")));
			this.buttonExportRequestAdd.TabIndex = ((int)(resources.GetObject("buttonExportRequestAdd.TabIndex")));
			this.buttonExportRequestAdd.Text = resources.GetString("buttonExportRequestAdd.Text");
			this.buttonExportRequestAdd.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestAdd.TextAlign")));
			this.buttonExportRequestAdd.Visible = ((bool)(resources.GetObject("buttonExportRequestAdd.Visible")));
			this.buttonExportRequestAdd.Click += new System.EventHandler(this.buttonExportRequestAdd_Click);
			// 
			// buttonExportRequestUpdate
			// 
			this.buttonExportRequestUpdate.AccessibleDescription = resources.GetString("buttonExportRequestUpdate.AccessibleDescription");
			this.buttonExportRequestUpdate.AccessibleName = resources.GetString("buttonExportRequestUpdate.AccessibleName");
			this.buttonExportRequestUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonExportRequestUpdate.Anchor")));
			this.buttonExportRequestUpdate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestUpdate.BackgroundImage")));
			this.buttonExportRequestUpdate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonExportRequestUpdate.Dock")));
			this.buttonExportRequestUpdate.Enabled = ((bool)(resources.GetObject("buttonExportRequestUpdate.Enabled")));
			this.buttonExportRequestUpdate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonExportRequestUpdate.FlatStyle")));
			this.buttonExportRequestUpdate.Font = ((System.Drawing.Font)(resources.GetObject("buttonExportRequestUpdate.Font")));
			this.buttonExportRequestUpdate.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestUpdate.Image")));
			this.buttonExportRequestUpdate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestUpdate.ImageAlign")));
			this.buttonExportRequestUpdate.ImageIndex = ((int)(resources.GetObject("buttonExportRequestUpdate.ImageIndex")));
			this.buttonExportRequestUpdate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonExportRequestUpdate.ImeMode")));
			this.buttonExportRequestUpdate.Location = ((System.Drawing.Point)(resources.GetObject("buttonExportRequestUpdate.Location")));
			this.buttonExportRequestUpdate.Name = "buttonExportRequestUpdate";
			this.buttonExportRequestUpdate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonExportRequestUpdate.RightToLeft")));
			this.buttonExportRequestUpdate.Size = ((System.Drawing.Size)(resources.GetObject("buttonExportRequestUpdate.Size")));
			this.buttonExportRequestUpdate.TabIndex = ((int)(resources.GetObject("buttonExportRequestUpdate.TabIndex")));
			this.buttonExportRequestUpdate.Text = resources.GetString("buttonExportRequestUpdate.Text");
			this.buttonExportRequestUpdate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestUpdate.TextAlign")));
			this.buttonExportRequestUpdate.Visible = ((bool)(resources.GetObject("buttonExportRequestUpdate.Visible")));
			this.buttonExportRequestUpdate.Click += new System.EventHandler(this.buttonExportRequestUpdate_Click);
			// 
			// buttonExportRequestDelete
			// 
			this.buttonExportRequestDelete.AccessibleDescription = resources.GetString("buttonExportRequestDelete.AccessibleDescription");
			this.buttonExportRequestDelete.AccessibleName = resources.GetString("buttonExportRequestDelete.AccessibleName");
			this.buttonExportRequestDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonExportRequestDelete.Anchor")));
			this.buttonExportRequestDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestDelete.BackgroundImage")));
			this.buttonExportRequestDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonExportRequestDelete.Dock")));
			this.buttonExportRequestDelete.Enabled = ((bool)(resources.GetObject("buttonExportRequestDelete.Enabled")));
			this.buttonExportRequestDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonExportRequestDelete.FlatStyle")));
			this.buttonExportRequestDelete.Font = ((System.Drawing.Font)(resources.GetObject("buttonExportRequestDelete.Font")));
			this.buttonExportRequestDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestDelete.Image")));
			this.buttonExportRequestDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestDelete.ImageAlign")));
			this.buttonExportRequestDelete.ImageIndex = ((int)(resources.GetObject("buttonExportRequestDelete.ImageIndex")));
			this.buttonExportRequestDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonExportRequestDelete.ImeMode")));
			this.buttonExportRequestDelete.Location = ((System.Drawing.Point)(resources.GetObject("buttonExportRequestDelete.Location")));
			this.buttonExportRequestDelete.Name = "buttonExportRequestDelete";
			this.buttonExportRequestDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonExportRequestDelete.RightToLeft")));
			this.buttonExportRequestDelete.Size = ((System.Drawing.Size)(resources.GetObject("buttonExportRequestDelete.Size")));
			this.buttonExportRequestDelete.TabIndex = ((int)(resources.GetObject("buttonExportRequestDelete.TabIndex")));
			this.buttonExportRequestDelete.Text = resources.GetString("buttonExportRequestDelete.Text");
			this.buttonExportRequestDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestDelete.TextAlign")));
			this.buttonExportRequestDelete.Visible = ((bool)(resources.GetObject("buttonExportRequestDelete.Visible")));
			this.buttonExportRequestDelete.Click += new System.EventHandler(this.buttonExportRequestDelete_Click);
			// 
			// buttonExportRequestRun
			// 
			this.buttonExportRequestRun.AccessibleDescription = resources.GetString("buttonExportRequestRun.AccessibleDescription");
			this.buttonExportRequestRun.AccessibleName = resources.GetString("buttonExportRequestRun.AccessibleName");
			this.buttonExportRequestRun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonExportRequestRun.Anchor")));
			this.buttonExportRequestRun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestRun.BackgroundImage")));
			this.buttonExportRequestRun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonExportRequestRun.Dock")));
			this.buttonExportRequestRun.Enabled = ((bool)(resources.GetObject("buttonExportRequestRun.Enabled")));
			this.buttonExportRequestRun.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonExportRequestRun.FlatStyle")));
			this.buttonExportRequestRun.Font = ((System.Drawing.Font)(resources.GetObject("buttonExportRequestRun.Font")));
			this.buttonExportRequestRun.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestRun.Image")));
			this.buttonExportRequestRun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestRun.ImageAlign")));
			this.buttonExportRequestRun.ImageIndex = ((int)(resources.GetObject("buttonExportRequestRun.ImageIndex")));
			this.buttonExportRequestRun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonExportRequestRun.ImeMode")));
			this.buttonExportRequestRun.Location = ((System.Drawing.Point)(resources.GetObject("buttonExportRequestRun.Location")));
			this.buttonExportRequestRun.Name = "buttonExportRequestRun";
			this.buttonExportRequestRun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonExportRequestRun.RightToLeft")));
			this.buttonExportRequestRun.Size = ((System.Drawing.Size)(resources.GetObject("buttonExportRequestRun.Size")));
			this.buttonExportRequestRun.TabIndex = ((int)(resources.GetObject("buttonExportRequestRun.TabIndex")));
			this.buttonExportRequestRun.Text = resources.GetString("buttonExportRequestRun.Text");
			this.buttonExportRequestRun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestRun.TextAlign")));
			this.buttonExportRequestRun.Visible = ((bool)(resources.GetObject("buttonExportRequestRun.Visible")));
			this.buttonExportRequestRun.Click += new System.EventHandler(this.buttonExportRequestRun_Click);
			// 
			// openFileDialogStudyPreview
			// 
			this.openFileDialogStudyPreview.Filter = resources.GetString("openFileDialogStudyPreview.Filter");
			this.openFileDialogStudyPreview.Multiselect = true;
			this.openFileDialogStudyPreview.Title = resources.GetString("openFileDialogStudyPreview.Title");
			// 
			// buttonExportRequestDuplicate
			// 
			this.buttonExportRequestDuplicate.AccessibleDescription = resources.GetString("buttonExportRequestDuplicate.AccessibleDescription");
			this.buttonExportRequestDuplicate.AccessibleName = resources.GetString("buttonExportRequestDuplicate.AccessibleName");
			this.buttonExportRequestDuplicate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonExportRequestDuplicate.Anchor")));
			this.buttonExportRequestDuplicate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestDuplicate.BackgroundImage")));
			this.buttonExportRequestDuplicate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonExportRequestDuplicate.Dock")));
			this.buttonExportRequestDuplicate.Enabled = ((bool)(resources.GetObject("buttonExportRequestDuplicate.Enabled")));
			this.buttonExportRequestDuplicate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonExportRequestDuplicate.FlatStyle")));
			this.buttonExportRequestDuplicate.Font = ((System.Drawing.Font)(resources.GetObject("buttonExportRequestDuplicate.Font")));
			this.buttonExportRequestDuplicate.Image = ((System.Drawing.Image)(resources.GetObject("buttonExportRequestDuplicate.Image")));
			this.buttonExportRequestDuplicate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestDuplicate.ImageAlign")));
			this.buttonExportRequestDuplicate.ImageIndex = ((int)(resources.GetObject("buttonExportRequestDuplicate.ImageIndex")));
			this.buttonExportRequestDuplicate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonExportRequestDuplicate.ImeMode")));
			this.buttonExportRequestDuplicate.Location = ((System.Drawing.Point)(resources.GetObject("buttonExportRequestDuplicate.Location")));
			this.buttonExportRequestDuplicate.Name = "buttonExportRequestDuplicate";
			this.buttonExportRequestDuplicate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonExportRequestDuplicate.RightToLeft")));
			this.buttonExportRequestDuplicate.Size = ((System.Drawing.Size)(resources.GetObject("buttonExportRequestDuplicate.Size")));
			this.buttonExportRequestDuplicate.TabIndex = ((int)(resources.GetObject("buttonExportRequestDuplicate.TabIndex")));
			this.buttonExportRequestDuplicate.Text = resources.GetString("buttonExportRequestDuplicate.Text");
			this.buttonExportRequestDuplicate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonExportRequestDuplicate.TextAlign")));
			this.buttonExportRequestDuplicate.Visible = ((bool)(resources.GetObject("buttonExportRequestDuplicate.Visible")));
			this.buttonExportRequestDuplicate.Click += new System.EventHandler(this.buttonExportRequestDuplicate_Click);
			// 
			// FExportRequestDlg
			// 
			this.AcceptButton = this.buttonOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonExportRequestDuplicate);
			this.Controls.Add(this.buttonExportRequestRun);
			this.Controls.Add(this.buttonExportRequestDelete);
			this.Controls.Add(this.buttonExportRequestUpdate);
			this.Controls.Add(this.buttonExportRequestAdd);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxExportRequests);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FExportRequestDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FExportRequestDlg_Closing);
			this.Load += new System.EventHandler(this.FExportRequestDlg_Load);
			this.groupBoxExportRequests.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FExportRequestDlg_Load(object sender, System.EventArgs e)
		{
			// The transaction opens before the list loads, so that changes to ExportRequests made
			// while the dialog is open can be kept by Commit or undone by Rollback.
			m_study.ExportRequests.StartTransaction();
			listViewExportRequests.Load(m_study);
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// buttonOK carries DialogResult.OK, so the form closes after this commit and the
			// Closing handler does not roll back.
			m_study.ExportRequests.Commit();		
		}

		private void FExportRequestDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Cancel comes from buttonCancel or the Esc key through CancelButton; any other result
			// leaves the transaction as it is.
			if (this.DialogResult == DialogResult.Cancel)
			{
				m_study.ExportRequests.Rollback();
			}
		}

		/// <summary>
		/// Context-menu twin of buttonExportRequestAdd_Click.
		/// </summary>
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
			// The file dialog appears only when the study has no data files. For example, with
			// three files already stored it is skipped; with none, two chosen files become the
			// study's list. If the user cancels the dialog, Execute still runs with the empty
			// list.
			if ((m_study.dataFiles.Count == 0) && (openFileDialogStudyPreview.ShowDialog() == DialogResult.OK))
			{
				m_study.dataFiles.Clear();
				// The chosen names are stored on the study, so later runs reuse them without
				// asking again.
				m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
			}
			listViewExportRequests.Execute(m_study.dataFiles);		
		}

		/// <summary>
		/// Double-clicking a row edits it, as the Update button does.
		/// </summary>
		private void listViewExportRequests_DoubleClick(object sender, System.EventArgs e)
		{
			listViewExportRequests.UpdateRow();
		}

		/// <summary>
		/// Same steps as buttonExportRequestRun_Click, so a change to one should be made to both.
		/// </summary>
		private void menuItemExportRequestRun_Click(object sender, System.EventArgs e)
		{
			if ((m_study.dataFiles.Count == 0) && (openFileDialogStudyPreview.ShowDialog() == DialogResult.OK))
			{
				m_study.dataFiles.Clear();
				m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
			}
			listViewExportRequests.Execute(m_study.dataFiles);		
		}

		private void buttonExportRequestDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.Duplicate();
		}

		/// <summary>
		/// Context-menu twin of buttonExportRequestDuplicate_Click.
		/// </summary>
		private void menuItemExportRequestDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewExportRequests.Duplicate();
		}
	}
}
