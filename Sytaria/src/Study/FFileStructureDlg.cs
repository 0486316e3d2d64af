/*
 * Lets the user edit a study's record types and file structure items, each inside its own
 * transaction. Load opens both transactions and fills the two list views. The context menus and
 * double-click pass inserts, deletes and edits to those views, or to a record type dialog. OK
 * checks the structure rows and commits both collections only when every check passes. Cancel, or
 * any close while changes are still pending, rolls both back; m_pending stops a second rollback
 * after OK or Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SDBListView;
using Sytaria.Misc;

namespace Sytaria.Study
{
	public class FFileStructureDlg : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components;
		private System.Windows.Forms.GroupBox groupBoxRecordTypes;
		private System.Windows.Forms.GroupBox groupBox;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.ColumnHeader columnHeaderRecordTypeNumber;
		private System.Windows.Forms.ColumnHeader columnHeaderRecordTypeText;
		private System.Windows.Forms.ContextMenu contextMenuRecordType;
		private System.Windows.Forms.MenuItem menuItemRecordTypeNew;
		private System.Windows.Forms.MenuItem menuItemRecordTypeEdit;
		private System.Windows.Forms.MenuItem menuItemRecordTypeDelete;
		private SDBListViewRecordTypes listViewRecordTypes;
		private SDBListViewFileStructureItems listViewStructure;
		private System.Windows.Forms.ColumnHeader FileStructureCH1;
		private System.Windows.Forms.ColumnHeader FileStructureCH2;
		private System.Windows.Forms.ColumnHeader FileStructureCH3;
		private System.Windows.Forms.ColumnHeader FileStructureCH4;
		private System.Windows.Forms.ColumnHeader FileStructureCH5;
		private System.Windows.Forms.ColumnHeader FileStructureCH6;
		private System.Windows.Forms.ColumnHeader FileStructureCH7;
		private System.Windows.Forms.ContextMenu contextMenuFileStructure;
		private System.Windows.Forms.MenuItem menuItemFileStructureNew;
		private System.Windows.Forms.MenuItem menuItemFileStructureDelete;

		SDBStudy m_study;
		/// <summary>
		/// While false, Closing cancels the close; OK after its checks pass, Cancel, and Closing
		/// itself set it back to true.
		/// </summary>
		private bool m_canClose = true;
		/// <summary>
		/// True from Load until a commit or rollback ends both transactions.
		/// </summary>
		private bool m_pending = false;

		public FFileStructureDlg(SDBStudy study)
		{
			//
			// Windows Form Designer support
			//
			InitializeComponent();
			// OK closes the dialog itself once its checks pass: a DialogResult on the button makes
			// Mono run Closing before them, and a refused value would close the dialog anyway.
			buttonOK.DialogResult = DialogResult.None;
			
			m_study = study;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFileStructureDlg));
			this.groupBoxRecordTypes = new System.Windows.Forms.GroupBox();
			this.listViewRecordTypes = new Sytaria.Study.SDBListViewRecordTypes();
			this.columnHeaderRecordTypeNumber = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRecordTypeText = new System.Windows.Forms.ColumnHeader();
			this.contextMenuRecordType = new System.Windows.Forms.ContextMenu();
			this.menuItemRecordTypeNew = new System.Windows.Forms.MenuItem();
			this.menuItemRecordTypeEdit = new System.Windows.Forms.MenuItem();
			this.menuItemRecordTypeDelete = new System.Windows.Forms.MenuItem();
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.listViewStructure = new Sytaria.Study.SDBListViewFileStructureItems();
			this.FileStructureCH1 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH2 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH3 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH4 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH5 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH6 = new System.Windows.Forms.ColumnHeader();
			this.FileStructureCH7 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuFileStructure = new System.Windows.Forms.ContextMenu();
			this.menuItemFileStructureNew = new System.Windows.Forms.MenuItem();
			this.menuItemFileStructureDelete = new System.Windows.Forms.MenuItem();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxRecordTypes.SuspendLayout();
			this.groupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxRecordTypes
			// 
			this.groupBoxRecordTypes.AccessibleDescription = resources.GetString("groupBoxRecordTypes.AccessibleDescription");
			this.groupBoxRecordTypes.AccessibleName = resources.GetString("groupBoxRecordTypes.AccessibleName");
			this.groupBoxRecordTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRecordTypes.Anchor")));
			this.groupBoxRecordTypes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRecordTypes.BackgroundImage")));
			this.groupBoxRecordTypes.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                              this.listViewRecordTypes});
			this.groupBoxRecordTypes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRecordTypes.Dock")));
			this.groupBoxRecordTypes.Enabled = ((bool)(resources.GetObject("groupBoxRecordTypes.Enabled")));
			this.groupBoxRecordTypes.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRecordTypes.Font")));
			this.groupBoxRecordTypes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRecordTypes.ImeMode")));
			this.groupBoxRecordTypes.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRecordTypes.Location")));
			this.groupBoxRecordTypes.Name = "groupBoxRecordTypes";
			this.groupBoxRecordTypes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRecordTypes.RightToLeft")));
			this.groupBoxRecordTypes.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRecordTypes.Size")));
			this.groupBoxRecordTypes.TabIndex = ((int)(resources.GetObject("groupBoxRecordTypes.TabIndex")));
			this.groupBoxRecordTypes.TabStop = false;
			this.groupBoxRecordTypes.Text = resources.GetString("groupBoxRecordTypes.Text");
			this.groupBoxRecordTypes.Visible = ((bool)(resources.GetObject("groupBoxRecordTypes.Visible")));
			// 
			// SDBListViewRecordTypes
			// 
			this.listViewRecordTypes.AccessibleDescription = resources.GetString("listViewRecordTypes.AccessibleDescription");
			this.listViewRecordTypes.AccessibleName = resources.GetString("listViewRecordTypes.AccessibleName");
			this.listViewRecordTypes.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewRecordTypes.Alignment")));
			this.listViewRecordTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewRecordTypes.Anchor")));
			this.listViewRecordTypes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewRecordTypes.BackgroundImage")));
			this.listViewRecordTypes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                  this.columnHeaderRecordTypeNumber,
                                                                                                  this.columnHeaderRecordTypeText});
			this.listViewRecordTypes.ContextMenu = this.contextMenuRecordType;
			this.listViewRecordTypes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewRecordTypes.Dock")));
			this.listViewRecordTypes.Enabled = ((bool)(resources.GetObject("listViewRecordTypes.Enabled")));
			this.listViewRecordTypes.Font = ((System.Drawing.Font)(resources.GetObject("listViewRecordTypes.Font")));
			this.listViewRecordTypes.FullRowSelect = true;
			this.listViewRecordTypes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewRecordTypes.ImeMode")));
			this.listViewRecordTypes.LabelWrap = ((bool)(resources.GetObject("listViewRecordTypes.LabelWrap")));
			this.listViewRecordTypes.Location = ((System.Drawing.Point)(resources.GetObject("listViewRecordTypes.Location")));
			this.listViewRecordTypes.MeasureItem = null;
			this.listViewRecordTypes.MultiSelect = false;
			this.listViewRecordTypes.Name = "listViewRecordTypes";
			this.listViewRecordTypes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewRecordTypes.RightToLeft")));
			this.listViewRecordTypes.selectedColumn = 0;
			this.listViewRecordTypes.Size = ((System.Drawing.Size)(resources.GetObject("listViewRecordTypes.Size")));
			this.listViewRecordTypes.TabIndex = ((int)(resources.GetObject("listViewRecordTypes.TabIndex")));
			this.listViewRecordTypes.Text = resources.GetString("listViewRecordTypes.Text");
			this.listViewRecordTypes.View = System.Windows.Forms.View.Details;
			this.listViewRecordTypes.Visible = ((bool)(resources.GetObject("listViewRecordTypes.Visible")));
			this.listViewRecordTypes.DoubleClick += new System.EventHandler(this.listViewRecordTypes_DoubleClick);
			// 
			// columnHeaderRecordTypeNumber
			// 
			this.columnHeaderRecordTypeNumber.Text = resources.GetString("columnHeaderRecordTypeNumber.Text");
			this.columnHeaderRecordTypeNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderRecordTypeNumber.TextAlign")));
			this.columnHeaderRecordTypeNumber.Width = ((int)(resources.GetObject("columnHeaderRecordTypeNumber.Width")));
			// 
			// columnHeaderRecordTypeText
			// 
			this.columnHeaderRecordTypeText.Text = resources.GetString("columnHeaderRecordTypeText.Text");
			this.columnHeaderRecordTypeText.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderRecordTypeText.TextAlign")));
			this.columnHeaderRecordTypeText.Width = ((int)(resources.GetObject("columnHeaderRecordTypeText.Width")));
			// 
			// contextMenuRecordType
			// 
			this.contextMenuRecordType.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                  this.menuItemRecordTypeNew,
                                                                                                  this.menuItemRecordTypeEdit,
                                                                                                  this.menuItemRecordTypeDelete});
			this.contextMenuRecordType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuRecordType.RightToLeft")));
			// 
			// menuItemRecordTypeNew
			// 
			this.menuItemRecordTypeNew.Enabled = ((bool)(resources.GetObject("menuItemRecordTypeNew.Enabled")));
			this.menuItemRecordTypeNew.Index = 0;
			this.menuItemRecordTypeNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRecordTypeNew.Shortcut")));
			this.menuItemRecordTypeNew.ShowShortcut = ((bool)(resources.GetObject("menuItemRecordTypeNew.ShowShortcut")));
			this.menuItemRecordTypeNew.Text = resources.GetString("menuItemRecordTypeNew.Text");
			this.menuItemRecordTypeNew.Visible = ((bool)(resources.GetObject("menuItemRecordTypeNew.Visible")));
			this.menuItemRecordTypeNew.Click += new System.EventHandler(this.menuItemRecordTypeNew_Click);
			// 
			// menuItemRecordTypeEdit
			// 
			this.menuItemRecordTypeEdit.Enabled = ((bool)(resources.GetObject("menuItemRecordTypeEdit.Enabled")));
			this.menuItemRecordTypeEdit.Index = 1;
			this.menuItemRecordTypeEdit.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRecordTypeEdit.Shortcut")));
			this.menuItemRecordTypeEdit.ShowShortcut = ((bool)(resources.GetObject("menuItemRecordTypeEdit.ShowShortcut")));
			this.menuItemRecordTypeEdit.Text = resources.GetString("menuItemRecordTypeEdit.Text");
			this.menuItemRecordTypeEdit.Visible = ((bool)(resources.GetObject("menuItemRecordTypeEdit.Visible")));
			this.menuItemRecordTypeEdit.Click += new System.EventHandler(this.menuItemRecordTypeEdit_Click);
			// 
			// menuItemRecordTypeDelete
			// 
			this.menuItemRecordTypeDelete.Enabled = ((bool)(resources.GetObject("menuItemRecordTypeDelete.Enabled")));
			this.menuItemRecordTypeDelete.Index = 2;
			this.menuItemRecordTypeDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRecordTypeDelete.Shortcut")));
			this.menuItemRecordTypeDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemRecordTypeDelete.ShowShortcut")));
			this.menuItemRecordTypeDelete.Text = resources.GetString("menuItemRecordTypeDelete.Text");
			this.menuItemRecordTypeDelete.Visible = ((bool)(resources.GetObject("menuItemRecordTypeDelete.Visible")));
			this.menuItemRecordTypeDelete.Click += new System.EventHandler(this.menuItemRecordTypeDelete_Click);
			// 
			// groupBox
			// 
			this.groupBox.AccessibleDescription = resources.GetString("groupBox.AccessibleDescription");
			this.groupBox.AccessibleName = resources.GetString("groupBox.AccessibleName");
			this.groupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox.Anchor")));
			this.groupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox.BackgroundImage")));
			this.groupBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                   this.listViewStructure});
			this.groupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox.Dock")));
			this.groupBox.Enabled = ((bool)(resources.GetObject("groupBox.Enabled")));
			this.groupBox.Font = ((System.Drawing.Font)(resources.GetObject("groupBox.Font")));
			this.groupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox.ImeMode")));
			this.groupBox.Location = ((System.Drawing.Point)(resources.GetObject("groupBox.Location")));
			this.groupBox.Name = "groupBox";
			this.groupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox.RightToLeft")));
			this.groupBox.Size = ((System.Drawing.Size)(resources.GetObject("groupBox.Size")));
			this.groupBox.TabIndex = ((int)(resources.GetObject("groupBox.TabIndex")));
			this.groupBox.TabStop = false;
			this.groupBox.Text = resources.GetString("groupBox.Text");
			this.groupBox.Visible = ((bool)(resources.GetObject("groupBox.Visible")));
			// 
			// SDBListViewFileStructureItems
			// 
			this.listViewStructure.AccessibleDescription = resources.GetString("listViewStructure.AccessibleDescription");
			this.listViewStructure.AccessibleName = resources.GetString("listViewStructure.AccessibleName");
			this.listViewStructure.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewStructure.Alignment")));
			this.listViewStructure.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewStructure.Anchor")));
			this.listViewStructure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewStructure.BackgroundImage")));
			this.listViewStructure.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                                this.FileStructureCH1,
                                                                                                this.FileStructureCH2,
                                                                                                this.FileStructureCH3,
                                                                                                this.FileStructureCH4,
                                                                                                this.FileStructureCH5,
                                                                                                this.FileStructureCH6,
                                                                                                this.FileStructureCH7});
			this.listViewStructure.ContextMenu = this.contextMenuFileStructure;
			this.listViewStructure.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewStructure.Dock")));
			this.listViewStructure.Enabled = ((bool)(resources.GetObject("listViewStructure.Enabled")));
			this.listViewStructure.Font = ((System.Drawing.Font)(resources.GetObject("listViewStructure.Font")));
			this.listViewStructure.FullRowSelect = true;
			this.listViewStructure.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewStructure.ImeMode")));
			this.listViewStructure.LabelWrap = ((bool)(resources.GetObject("listViewStructure.LabelWrap")));
			this.listViewStructure.Location = ((System.Drawing.Point)(resources.GetObject("listViewStructure.Location")));
			this.listViewStructure.MeasureItem = null;
			this.listViewStructure.Name = "listViewStructure";
			this.listViewStructure.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewStructure.RightToLeft")));
			this.listViewStructure.selectedColumn = 0;
			this.listViewStructure.Size = ((System.Drawing.Size)(resources.GetObject("listViewStructure.Size")));
			this.listViewStructure.TabIndex = ((int)(resources.GetObject("listViewStructure.TabIndex")));
			this.listViewStructure.Text = resources.GetString("listViewStructure.Text");
			this.listViewStructure.View = System.Windows.Forms.View.Details;
			this.listViewStructure.Visible = ((bool)(resources.GetObject("listViewStructure.Visible")));
			// 
			// FileStructureCH1
			// 
			this.FileStructureCH1.Text = resources.GetString("FileStructureCH1.Text");
			this.FileStructureCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH1.TextAlign")));
			this.FileStructureCH1.Width = ((int)(resources.GetObject("FileStructureCH1.Width")));
			// 
			// FileStructureCH2
			// 
			this.FileStructureCH2.Text = resources.GetString("FileStructureCH2.Text");
			this.FileStructureCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH2.TextAlign")));
			this.FileStructureCH2.Width = ((int)(resources.GetObject("FileStructureCH2.Width")));
			// 
			// FileStructureCH3
			// 
			this.FileStructureCH3.Text = resources.GetString("FileStructureCH3.Text");
			this.FileStructureCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH3.TextAlign")));
			this.FileStructureCH3.Width = ((int)(resources.GetObject("FileStructureCH3.Width")));
			// 
			// FileStructureCH4
			// 
			this.FileStructureCH4.Text = resources.GetString("FileStructureCH4.Text");
			this.FileStructureCH4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH4.TextAlign")));
			this.FileStructureCH4.Width = ((int)(resources.GetObject("FileStructureCH4.Width")));
			// 
			// FileStructureCH5
			// 
			this.FileStructureCH5.Text = resources.GetString("FileStructureCH5.Text");
			this.FileStructureCH5.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH5.TextAlign")));
			this.FileStructureCH5.Width = ((int)(resources.GetObject("FileStructureCH5.Width")));
			// 
			// FileStructureCH6
			// 
			this.FileStructureCH6.Text = resources.GetString("FileStructureCH6.Text");
			this.FileStructureCH6.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH6.TextAlign")));
			this.FileStructureCH6.Width = ((int)(resources.GetObject("FileStructureCH6.Width")));
			// 
			// FileStructureCH7
			// 
			this.FileStructureCH7.Text = resources.GetString("FileStructureCH7.Text");
			this.FileStructureCH7.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FileStructureCH7.TextAlign")));
			this.FileStructureCH7.Width = ((int)(resources.GetObject("FileStructureCH7.Width")));
			// 
			// contextMenuFileStructure
			// 
			this.contextMenuFileStructure.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                     this.menuItemFileStructureNew,
                                                                                                     this.menuItemFileStructureDelete});
			this.contextMenuFileStructure.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuFileStructure.RightToLeft")));
			// 
			// menuItemFileStructureNew
			// 
			this.menuItemFileStructureNew.Enabled = ((bool)(resources.GetObject("menuItemFileStructureNew.Enabled")));
			this.menuItemFileStructureNew.Index = 0;
			this.menuItemFileStructureNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFileStructureNew.Shortcut")));
			this.menuItemFileStructureNew.ShowShortcut = ((bool)(resources.GetObject("menuItemFileStructureNew.ShowShortcut")));
			this.menuItemFileStructureNew.Text = resources.GetString("menuItemFileStructureNew.Text");
			this.menuItemFileStructureNew.Visible = ((bool)(resources.GetObject("menuItemFileStructureNew.Visible")));
			this.menuItemFileStructureNew.Click += new System.EventHandler(this.menuItemFileStructureNew_Click);
			// 
			// menuItemFileStructureDelete
			// 
			this.menuItemFileStructureDelete.Enabled = ((bool)(resources.GetObject("menuItemFileStructureDelete.Enabled")));
			this.menuItemFileStructureDelete.Index = 1;
			this.menuItemFileStructureDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFileStructureDelete.Shortcut")));
			this.menuItemFileStructureDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemFileStructureDelete.ShowShortcut")));
			this.menuItemFileStructureDelete.Text = resources.GetString("menuItemFileStructureDelete.Text");
			this.menuItemFileStructureDelete.Visible = ((bool)(resources.GetObject("menuItemFileStructureDelete.Visible")));
			this.menuItemFileStructureDelete.Click += new System.EventHandler(this.menuItemFileStructureDelete_Click);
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
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// FFileStructureDlg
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
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.buttonCancel,
                                                                          this.buttonOK,
                                                                          this.groupBox,
                                                                          this.groupBoxRecordTypes});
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
			this.Name = "FFileStructureDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FFileStructureDlg_Closing);
			this.Load += new System.EventHandler(this.FFileStructureDlg_Load);
			this.groupBoxRecordTypes.ResumeLayout(false);
			this.groupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private void menuItemRecordTypeNew_Click(object sender, System.EventArgs e)
		{
			listViewRecordTypes.Insert();
		}

		private void FFileStructureDlg_Load(object sender, System.EventArgs e)
		{
			// Both transactions open, and m_pending is set, before the views load, so that any
			// later close can roll back what the user changed in them.
			m_study.RecordTypes.StartTransaction();
			m_study.FileStructureItems.StartTransaction();
			m_pending = true;
			listViewRecordTypes.Load(m_study);
			listViewStructure.Load(m_study);

		}

		private void menuItemRecordTypeDelete_Click(object sender, System.EventArgs e)
		{
			listViewRecordTypes.Delete();
		}

		private void menuItemRecordTypeEdit_Click(object sender, System.EventArgs e)
		{
			RecordTypeEdit();
		}

		private void RecordTypeEdit()
		{
			// Acts only on exactly one selection; with nothing selected it does nothing.
			if (listViewRecordTypes.SelectedItems.Count == 1)
			{
				// The selected row's Tag wraps the record type object, which the dialog receives
				// directly; the dialog's result is not checked.
				FRecordTypeDlg dlg = new FRecordTypeDlg((SDBRecordType)((SDBListViewItemWrapper)listViewRecordTypes.SelectedItems[0].Tag).data);
				dlg.ShowDialog();
			}
		}

		private void listViewRecordTypes_DoubleClick(object sender, System.EventArgs e)
		{
			this.RecordTypeEdit();
		}

		private void menuItemFileStructureDelete_Click(object sender, System.EventArgs e)
		{
			listViewStructure.Delete();
		}

		private void menuItemFileStructureNew_Click(object sender, System.EventArgs e)
		{
			listViewStructure.Insert();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SDBFileStructureItem root = null;

			// Rows are checked in list order, and the first failure returns, leaving the dialog
			// open and both transactions pending.
			foreach (ListViewItem item in listViewStructure.Items)
			{
				SDBFileStructureItem fsitem = (SDBFileStructureItem)((SDBListViewItemWrapper)item.Tag).data;

				// On a failed record type check, the row is focused and selected, and
				// selectedColumn becomes 3 when the study has levels, otherwise 2.
				if (!this.m_study.RecordTypes.Check(fsitem.recordTypes))
				{
					this.listViewStructure.Focus();
					this.listViewStructure.SelectedItems.Clear();
					this.listViewStructure.selectedColumn = m_study.hasLevels ? 3 : 2;
					item.Selected = true;
					this.listViewStructure.EnsureVisible(item.Index);
					return;
				}
				// Parent 0 marks the root, and only one row may have it. Any other parent must be
				// a row index no greater than the row's own. For example, a row at index 4 with
				// parent 5 is rejected, while parent 2 passes.
				if (fsitem.parent == 0)
				{
					if (root == null)
					{
						root = fsitem;
					}
					else
					{
						this.listViewStructure.EnsureVisible(item.Index);
						SDBMessages.DisplayError(fsitem.name, "Study.Errors.DuplicateFSItem", null);
						return;
					}
				}
				else if (fsitem.parent < 0 || fsitem.parent >= this.listViewStructure.Items.Count || fsitem.parent > item.Index)
				{
					this.listViewStructure.EnsureVisible(item.Index);
					SDBMessages.DisplayError(fsitem.name, "Study.Errors.InvalidFSItemParent", null);
					return;
				}
			}

			// A study without levels may have no root row.
			if (root == null && this.m_study.hasLevels)
			{
				SDBMessages.DisplayError(m_study.title, "Study.Errors.NoRootFSItem", null);
				return;
			}

			// Both collections commit and m_pending clears before DialogResult is set. Setting
			// DialogResult closes the form and runs Closing, which then does not roll back.
			m_study.RecordTypes.Commit();
			m_study.FileStructureItems.Commit();
			m_pending = false;
			m_canClose = true;
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// buttonCancel carries DialogResult.Cancel and is the form's CancelButton, so the form
		/// closes after this handler. Clearing m_pending keeps Closing from rolling back again.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			m_canClose = true;
			m_study.RecordTypes.Rollback();
			m_study.FileStructureItems.Rollback();
			m_pending = false;
		}

		/// <summary>
		/// A close that comes from neither button, such as the title bar, still finds m_pending
		/// true and discards the edits here.
		/// </summary>
		private void FFileStructureDlg_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (m_canClose == false)
			{
				e.Cancel = true;
			}
			else if (m_pending)
			{
				m_study.RecordTypes.Rollback();
				m_study.FileStructureItems.Rollback();
				m_pending = false;
			}
			m_canClose = true;
		}

	}
}
