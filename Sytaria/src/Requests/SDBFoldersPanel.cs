/*
 * Shows a list of request folders beside a list of the requests in the selected folder, both
 * inside a splitter panel, and wires them to an owning request panel. Selecting a folder pushes it
 * into the request list, the owning panel and m_folder, then reloads the requests. Double-clicking
 * a request hands it to the owning panel and switches the display. Context-menu items only forward
 * edit commands to their list. requestPanel must be set before either list is used, because the
 * selection and double-click handlers dereference it.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;


using Sytaria.Study;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Requests
{
	public class SDBFoldersPanel : System.Windows.Forms.UserControl, IRequestPanelPane
    {
		private System.Windows.Forms.Panel panelRequestFolder;
		private SDBListViewFolderRequests listViewFolderRequests;
		private System.Windows.Forms.Splitter splitter2;
		private SDBListViewRequestFolders listViewRequestFolders;
		private System.Windows.Forms.ColumnHeader FolderRequestsCH1;
		private System.Windows.Forms.ColumnHeader FolderRequestsCH2;
		private System.Windows.Forms.ColumnHeader RequestFoldersCH1;
		private System.Windows.Forms.ContextMenu contextMenuFolders;
		private System.Windows.Forms.MenuItem menuItemFoldersInsert;
		private System.Windows.Forms.MenuItem menuItemFoldersDelete;
		private System.Windows.Forms.MenuItem menuItemFoldersDuplicate;
		private System.Windows.Forms.MenuItem menuItem15;
		private System.Windows.Forms.MenuItem menuItemFoldersCopy;
        private System.Windows.Forms.MenuItem menuItemFoldersPaste;
        private System.Windows.Forms.MenuItem menuItem18;
        private System.Windows.Forms.MenuItem menuItemFoldersImport;
        private System.Windows.Forms.ContextMenu contextMenuRequests;
		private System.Windows.Forms.MenuItem menuItemRequestsInsert;
		private System.Windows.Forms.MenuItem menuItemRequestsDelete;
		private System.Windows.Forms.MenuItem menuItemRequestsDuplicate;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem menuItemRequestsCopy;
        private System.Windows.Forms.MenuItem menuItemRequestsPaste;
        private System.Windows.Forms.MenuItem menuItem20;
        private System.Windows.Forms.MenuItem menuItemRequestsImport;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Folder last taken from the folder list; null until a folder is selected.
		/// </summary>
		private SDBRequestFolder	m_folder;
		private SDBRequestPanel		m_requestPanel;

		public SDBFoldersPanel()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Under Mono a context menu or the main toolbar takes the keyboard focus before its
			// Click runs, and a click into a list may raise Enter without GotFocus, so the list
			// entered last also counts as focused.
			listViewRequestFolders.Enter += delegate(object s, EventArgs e) { m_focusedList = listViewRequestFolders; };
			listViewFolderRequests.Enter += delegate(object s, EventArgs e) { m_focusedList = listViewFolderRequests; };
		}

		/// <summary>
		/// List that raised Enter most recently; null until either list is entered. GetActiveList
		/// and SelectedRequests use it when neither list reports Focused.
		/// </summary>
		private SDBListView.SDBListView m_focusedList;

		/// <summary>
		/// Returns m_folder, so it is null until the user picks a folder.
		/// </summary>
		public SDBRequestFolder currentFolder
		{
			get 
			{
				return m_folder;
			}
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBFoldersPanel));
			this.panelRequestFolder = new System.Windows.Forms.Panel();
			this.listViewFolderRequests = new Sytaria.Requests.SDBListViewFolderRequests();
			this.FolderRequestsCH1 = new System.Windows.Forms.ColumnHeader();
			this.FolderRequestsCH2 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuRequests = new System.Windows.Forms.ContextMenu();
			this.menuItemRequestsInsert = new System.Windows.Forms.MenuItem();
			this.menuItemRequestsDelete = new System.Windows.Forms.MenuItem();
			this.menuItemRequestsDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.menuItemRequestsCopy = new System.Windows.Forms.MenuItem();
			this.menuItemRequestsPaste = new System.Windows.Forms.MenuItem();
			this.menuItem20 = new System.Windows.Forms.MenuItem();
            this.menuItemRequestsImport = new System.Windows.Forms.MenuItem();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.listViewRequestFolders = new Sytaria.Requests.SDBListViewRequestFolders();
			this.RequestFoldersCH1 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuFolders = new System.Windows.Forms.ContextMenu();
			this.menuItemFoldersInsert = new System.Windows.Forms.MenuItem();
			this.menuItemFoldersDelete = new System.Windows.Forms.MenuItem();
			this.menuItemFoldersDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.menuItemFoldersCopy = new System.Windows.Forms.MenuItem();
			this.menuItemFoldersPaste = new System.Windows.Forms.MenuItem();
			this.menuItem18 = new System.Windows.Forms.MenuItem();
            this.menuItemFoldersImport = new System.Windows.Forms.MenuItem();
			this.panelRequestFolder.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRequestFolder
			// 
			this.panelRequestFolder.AccessibleDescription = resources.GetString("panelRequestFolder.AccessibleDescription");
			this.panelRequestFolder.AccessibleName = resources.GetString("panelRequestFolder.AccessibleName");
			this.panelRequestFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelRequestFolder.Anchor")));
			this.panelRequestFolder.AutoScroll = ((bool)(resources.GetObject("panelRequestFolder.AutoScroll")));
			this.panelRequestFolder.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelRequestFolder.AutoScrollMargin")));
			this.panelRequestFolder.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelRequestFolder.AutoScrollMinSize")));
			this.panelRequestFolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelRequestFolder.BackgroundImage")));
			this.panelRequestFolder.Controls.AddRange(new System.Windows.Forms.Control[] {
																							  this.listViewFolderRequests,
																							  this.splitter2,
																							  this.listViewRequestFolders});
			this.panelRequestFolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelRequestFolder.Dock")));
			this.panelRequestFolder.Enabled = ((bool)(resources.GetObject("panelRequestFolder.Enabled")));
			this.panelRequestFolder.Font = ((System.Drawing.Font)(resources.GetObject("panelRequestFolder.Font")));
			this.panelRequestFolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelRequestFolder.ImeMode")));
			this.panelRequestFolder.Location = ((System.Drawing.Point)(resources.GetObject("panelRequestFolder.Location")));
			this.panelRequestFolder.Name = "panelRequestFolder";
			this.panelRequestFolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelRequestFolder.RightToLeft")));
			this.panelRequestFolder.Size = ((System.Drawing.Size)(resources.GetObject("panelRequestFolder.Size")));
			this.panelRequestFolder.TabIndex = ((int)(resources.GetObject("panelRequestFolder.TabIndex")));
			this.panelRequestFolder.Text = resources.GetString("panelRequestFolder.Text");
			this.panelRequestFolder.Visible = ((bool)(resources.GetObject("panelRequestFolder.Visible")));
			// 
			// listViewFolderRequests
			// 
			this.listViewFolderRequests.AccessibleDescription = resources.GetString("listViewFolderRequests.AccessibleDescription");
			this.listViewFolderRequests.AccessibleName = resources.GetString("listViewFolderRequests.AccessibleName");
			this.listViewFolderRequests.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewFolderRequests.Alignment")));
			this.listViewFolderRequests.AllowReplace = true;
			this.listViewFolderRequests.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewFolderRequests.Anchor")));
			this.listViewFolderRequests.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewFolderRequests.BackgroundImage")));
			this.listViewFolderRequests.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.FolderRequestsCH1,
																									  this.FolderRequestsCH2});
			this.listViewFolderRequests.ContextMenu = this.contextMenuRequests;
			this.listViewFolderRequests.DeleteTagEvent = null;
			this.listViewFolderRequests.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewFolderRequests.Dock")));
			this.listViewFolderRequests.Enabled = ((bool)(resources.GetObject("listViewFolderRequests.Enabled")));
			this.listViewFolderRequests.Find = null;
			this.listViewFolderRequests.Font = ((System.Drawing.Font)(resources.GetObject("listViewFolderRequests.Font")));
			this.listViewFolderRequests.FullRowSelect = true;
			this.listViewFolderRequests.HideSelection = false;
			this.listViewFolderRequests.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewFolderRequests.ImeMode")));
			this.listViewFolderRequests.LabelWrap = ((bool)(resources.GetObject("listViewFolderRequests.LabelWrap")));
			this.listViewFolderRequests.Location = ((System.Drawing.Point)(resources.GetObject("listViewFolderRequests.Location")));
			this.listViewFolderRequests.MeasureItem = null;
			this.listViewFolderRequests.Name = "listViewFolderRequests";
			this.listViewFolderRequests.NewTagEvent = null;
			this.listViewFolderRequests.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewFolderRequests.RightToLeft")));
			this.listViewFolderRequests.selectedColumn = 0;
			this.listViewFolderRequests.Size = ((System.Drawing.Size)(resources.GetObject("listViewFolderRequests.Size")));
			this.listViewFolderRequests.TabIndex = ((int)(resources.GetObject("listViewFolderRequests.TabIndex")));
			this.listViewFolderRequests.Tag = "requests";
			this.listViewFolderRequests.Text = resources.GetString("listViewFolderRequests.Text");
			this.listViewFolderRequests.View = System.Windows.Forms.View.Details;
			this.listViewFolderRequests.Visible = ((bool)(resources.GetObject("listViewFolderRequests.Visible")));
			this.listViewFolderRequests.DoubleClick += new System.EventHandler(this.listViewFolderRequests_DoubleClick);
			// 
			// FolderRequestsCH1
			// 
			this.FolderRequestsCH1.Text = resources.GetString("FolderRequestsCH1.Text");
			this.FolderRequestsCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FolderRequestsCH1.TextAlign")));
			this.FolderRequestsCH1.Width = ((int)(resources.GetObject("FolderRequestsCH1.Width")));
			// 
			// FolderRequestsCH2
			// 
			this.FolderRequestsCH2.Text = resources.GetString("FolderRequestsCH2.Text");
			this.FolderRequestsCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("FolderRequestsCH2.TextAlign")));
			this.FolderRequestsCH2.Width = ((int)(resources.GetObject("FolderRequestsCH2.Width")));
			// 
			// contextMenuRequests
			// 
			this.contextMenuRequests.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								 this.menuItemRequestsInsert,
																								 this.menuItemRequestsDelete,
																								 this.menuItemRequestsDuplicate,
																								 this.menuItem16,
																								 this.menuItemRequestsCopy,
																								 this.menuItemRequestsPaste,
																								 this.menuItem20,
                                                                                                 this.menuItemRequestsImport});
			this.contextMenuRequests.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuRequests.RightToLeft")));
			this.contextMenuRequests.Popup += new System.EventHandler(this.contextMenuRequests_Popup);
			// 
			// menuItemRequestsInsert
			// 
			this.menuItemRequestsInsert.Enabled = ((bool)(resources.GetObject("menuItemRequestsInsert.Enabled")));
			this.menuItemRequestsInsert.Index = 0;
			this.menuItemRequestsInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsInsert.Shortcut")));
			this.menuItemRequestsInsert.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsInsert.ShowShortcut")));
			this.menuItemRequestsInsert.Text = resources.GetString("menuItemRequestsInsert.Text");
			this.menuItemRequestsInsert.Visible = ((bool)(resources.GetObject("menuItemRequestsInsert.Visible")));
			this.menuItemRequestsInsert.Click += new System.EventHandler(this.menuItemRequestsInsert_Click);
			// 
			// menuItemRequestsDelete
			// 
			this.menuItemRequestsDelete.Enabled = ((bool)(resources.GetObject("menuItemRequestsDelete.Enabled")));
			this.menuItemRequestsDelete.Index = 1;
			this.menuItemRequestsDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsDelete.Shortcut")));
			this.menuItemRequestsDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsDelete.ShowShortcut")));
			this.menuItemRequestsDelete.Text = resources.GetString("menuItemRequestsDelete.Text");
			this.menuItemRequestsDelete.Visible = ((bool)(resources.GetObject("menuItemRequestsDelete.Visible")));
			this.menuItemRequestsDelete.Click += new System.EventHandler(this.menuItemRequestsDelete_Click);
			// 
			// menuItemRequestsDuplicate
			// 
			this.menuItemRequestsDuplicate.Enabled = ((bool)(resources.GetObject("menuItemRequestsDuplicate.Enabled")));
			this.menuItemRequestsDuplicate.Index = 2;
			this.menuItemRequestsDuplicate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsDuplicate.Shortcut")));
			this.menuItemRequestsDuplicate.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsDuplicate.ShowShortcut")));
			this.menuItemRequestsDuplicate.Text = resources.GetString("menuItemRequestsDuplicate.Text");
			this.menuItemRequestsDuplicate.Visible = ((bool)(resources.GetObject("menuItemRequestsDuplicate.Visible")));
			this.menuItemRequestsDuplicate.Click += new System.EventHandler(this.menuItemRequestsDuplicate_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Enabled = ((bool)(resources.GetObject("menuItem16.Enabled")));
			this.menuItem16.Index = 3;
			this.menuItem16.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem16.Shortcut")));
			this.menuItem16.ShowShortcut = ((bool)(resources.GetObject("menuItem16.ShowShortcut")));
			this.menuItem16.Text = resources.GetString("menuItem16.Text");
			this.menuItem16.Visible = ((bool)(resources.GetObject("menuItem16.Visible")));
			// 
			// menuItemRequestsCopy
			// 
			this.menuItemRequestsCopy.Enabled = ((bool)(resources.GetObject("menuItemRequestsCopy.Enabled")));
			this.menuItemRequestsCopy.Index = 4;
			this.menuItemRequestsCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsCopy.Shortcut")));
			this.menuItemRequestsCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsCopy.ShowShortcut")));
			this.menuItemRequestsCopy.Text = resources.GetString("menuItemRequestsCopy.Text");
			this.menuItemRequestsCopy.Visible = ((bool)(resources.GetObject("menuItemRequestsCopy.Visible")));
			this.menuItemRequestsCopy.Click += new System.EventHandler(this.menuItemRequestsCopy_Click);
			// 
			// menuItemRequestsPaste
			// 
			this.menuItemRequestsPaste.Enabled = ((bool)(resources.GetObject("menuItemRequestsPaste.Enabled")));
			this.menuItemRequestsPaste.Index = 5;
			this.menuItemRequestsPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsPaste.Shortcut")));
			this.menuItemRequestsPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsPaste.ShowShortcut")));
			this.menuItemRequestsPaste.Text = resources.GetString("menuItemRequestsPaste.Text");
			this.menuItemRequestsPaste.Visible = ((bool)(resources.GetObject("menuItemRequestsPaste.Visible")));
			this.menuItemRequestsPaste.Click += new System.EventHandler(this.menuItemRequestsPaste_Click);
			// 
			// menuItem20
			// 
			this.menuItem20.Enabled = ((bool)(resources.GetObject("menuItem20.Enabled")));
			this.menuItem20.Index = 6;
			this.menuItem20.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem20.Shortcut")));
			this.menuItem20.ShowShortcut = ((bool)(resources.GetObject("menuItem20.ShowShortcut")));
			this.menuItem20.Text = resources.GetString("menuItem20.Text");
			this.menuItem20.Visible = ((bool)(resources.GetObject("menuItem20.Visible")));
			// 
			// menuItemRequestsImport
			// 
			this.menuItemRequestsImport.Enabled = ((bool)(resources.GetObject("menuItemRequestsImport.Enabled")));
			this.menuItemRequestsImport.Index = 7;
			this.menuItemRequestsImport.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemRequestsImport.Shortcut")));
			this.menuItemRequestsImport.ShowShortcut = ((bool)(resources.GetObject("menuItemRequestsImport.ShowShortcut")));
			this.menuItemRequestsImport.Text = resources.GetString("menuItemRequestsImport.Text");
			this.menuItemRequestsImport.Visible = ((bool)(resources.GetObject("menuItemRequestsImport.Visible")));
			this.menuItemRequestsImport.Click += new System.EventHandler(this.menuItemRequestsImport_Click);
			// 
			// splitter2
			// 
			this.splitter2.AccessibleDescription = resources.GetString("splitter2.AccessibleDescription");
			this.splitter2.AccessibleName = resources.GetString("splitter2.AccessibleName");
			this.splitter2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter2.Anchor")));
			this.splitter2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter2.BackgroundImage")));
			this.splitter2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter2.Dock")));
			this.splitter2.Enabled = ((bool)(resources.GetObject("splitter2.Enabled")));
			this.splitter2.Font = ((System.Drawing.Font)(resources.GetObject("splitter2.Font")));
			this.splitter2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter2.ImeMode")));
			this.splitter2.Location = ((System.Drawing.Point)(resources.GetObject("splitter2.Location")));
			this.splitter2.MinExtra = ((int)(resources.GetObject("splitter2.MinExtra")));
			this.splitter2.MinSize = ((int)(resources.GetObject("splitter2.MinSize")));
			this.splitter2.Name = "splitter2";
			this.splitter2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter2.RightToLeft")));
			this.splitter2.Size = ((System.Drawing.Size)(resources.GetObject("splitter2.Size")));
			this.splitter2.TabIndex = ((int)(resources.GetObject("splitter2.TabIndex")));
			this.splitter2.TabStop = false;
			this.splitter2.Visible = ((bool)(resources.GetObject("splitter2.Visible")));
			// 
			// listViewRequestFolders
			// 
			this.listViewRequestFolders.AccessibleDescription = resources.GetString("listViewRequestFolders.AccessibleDescription");
			this.listViewRequestFolders.AccessibleName = resources.GetString("listViewRequestFolders.AccessibleName");
			this.listViewRequestFolders.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewRequestFolders.Alignment")));
			this.listViewRequestFolders.AllowReplace = true;
			this.listViewRequestFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewRequestFolders.Anchor")));
			this.listViewRequestFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewRequestFolders.BackgroundImage")));
			this.listViewRequestFolders.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																									  this.RequestFoldersCH1});
			this.listViewRequestFolders.ContextMenu = this.contextMenuFolders;
			this.listViewRequestFolders.DeleteTagEvent = null;
			this.listViewRequestFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewRequestFolders.Dock")));
			this.listViewRequestFolders.Enabled = ((bool)(resources.GetObject("listViewRequestFolders.Enabled")));
			this.listViewRequestFolders.Find = null;
			this.listViewRequestFolders.folder = null;
			this.listViewRequestFolders.Font = ((System.Drawing.Font)(resources.GetObject("listViewRequestFolders.Font")));
			this.listViewRequestFolders.FullRowSelect = true;
			this.listViewRequestFolders.HideSelection = false;
			this.listViewRequestFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewRequestFolders.ImeMode")));
			this.listViewRequestFolders.LabelWrap = ((bool)(resources.GetObject("listViewRequestFolders.LabelWrap")));
			this.listViewRequestFolders.Location = ((System.Drawing.Point)(resources.GetObject("listViewRequestFolders.Location")));
			this.listViewRequestFolders.MeasureItem = null;
			this.listViewRequestFolders.Name = "listViewRequestFolders";
			this.listViewRequestFolders.NewTagEvent = null;
			this.listViewRequestFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewRequestFolders.RightToLeft")));
			this.listViewRequestFolders.selectedColumn = 0;
			this.listViewRequestFolders.Size = ((System.Drawing.Size)(resources.GetObject("listViewRequestFolders.Size")));
			this.listViewRequestFolders.TabIndex = ((int)(resources.GetObject("listViewRequestFolders.TabIndex")));
			this.listViewRequestFolders.Tag = "folders";
			this.listViewRequestFolders.Text = resources.GetString("listViewRequestFolders.Text");
			this.listViewRequestFolders.View = System.Windows.Forms.View.Details;
			this.listViewRequestFolders.Visible = ((bool)(resources.GetObject("listViewRequestFolders.Visible")));
			this.listViewRequestFolders.WorkBook = null;
			this.listViewRequestFolders.SelectedIndexChanged += new System.EventHandler(this.listViewRequestFolders_SelectedIndexChanged);
			// 
			// RequestFoldersCH1
			// 
			this.RequestFoldersCH1.Text = resources.GetString("RequestFoldersCH1.Text");
			this.RequestFoldersCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("RequestFoldersCH1.TextAlign")));
			this.RequestFoldersCH1.Width = ((int)(resources.GetObject("RequestFoldersCH1.Width")));
			// 
			// contextMenuFolders
			// 
			this.contextMenuFolders.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.menuItemFoldersInsert,
																								this.menuItemFoldersDelete,
																								this.menuItemFoldersDuplicate,
																								this.menuItem15,
																								this.menuItemFoldersCopy,
																								this.menuItemFoldersPaste,
																								this.menuItem18,
                                                                                                this.menuItemFoldersImport});
			this.contextMenuFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuFolders.RightToLeft")));
			// 
			// menuItemFoldersInsert
			// 
			this.menuItemFoldersInsert.Enabled = ((bool)(resources.GetObject("menuItemFoldersInsert.Enabled")));
			this.menuItemFoldersInsert.Index = 0;
			this.menuItemFoldersInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersInsert.Shortcut")));
			this.menuItemFoldersInsert.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersInsert.ShowShortcut")));
			this.menuItemFoldersInsert.Text = resources.GetString("menuItemFoldersInsert.Text");
			this.menuItemFoldersInsert.Visible = ((bool)(resources.GetObject("menuItemFoldersInsert.Visible")));
			this.menuItemFoldersInsert.Click += new System.EventHandler(this.menuItemFoldersInsert_Click);
			// 
			// menuItemFoldersDelete
			// 
			this.menuItemFoldersDelete.Enabled = ((bool)(resources.GetObject("menuItemFoldersDelete.Enabled")));
			this.menuItemFoldersDelete.Index = 1;
			this.menuItemFoldersDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersDelete.Shortcut")));
			this.menuItemFoldersDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersDelete.ShowShortcut")));
			this.menuItemFoldersDelete.Text = resources.GetString("menuItemFoldersDelete.Text");
			this.menuItemFoldersDelete.Visible = ((bool)(resources.GetObject("menuItemFoldersDelete.Visible")));
			this.menuItemFoldersDelete.Click += new System.EventHandler(this.menuItemFoldersDelete_Click);
			// 
			// menuItemFoldersDuplicate
			// 
			this.menuItemFoldersDuplicate.Enabled = ((bool)(resources.GetObject("menuItemFoldersDuplicate.Enabled")));
			this.menuItemFoldersDuplicate.Index = 2;
			this.menuItemFoldersDuplicate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersDuplicate.Shortcut")));
			this.menuItemFoldersDuplicate.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersDuplicate.ShowShortcut")));
			this.menuItemFoldersDuplicate.Text = resources.GetString("menuItemFoldersDuplicate.Text");
			this.menuItemFoldersDuplicate.Visible = ((bool)(resources.GetObject("menuItemFoldersDuplicate.Visible")));
			this.menuItemFoldersDuplicate.Click += new System.EventHandler(this.menuItemFoldersDuplicate_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Enabled = ((bool)(resources.GetObject("menuItem15.Enabled")));
			this.menuItem15.Index = 3;
			this.menuItem15.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem15.Shortcut")));
			this.menuItem15.ShowShortcut = ((bool)(resources.GetObject("menuItem15.ShowShortcut")));
			this.menuItem15.Text = resources.GetString("menuItem15.Text");
			this.menuItem15.Visible = ((bool)(resources.GetObject("menuItem15.Visible")));
			// 
			// menuItemFoldersCopy
			// 
			this.menuItemFoldersCopy.Enabled = ((bool)(resources.GetObject("menuItemFoldersCopy.Enabled")));
			this.menuItemFoldersCopy.Index = 4;
			this.menuItemFoldersCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersCopy.Shortcut")));
			this.menuItemFoldersCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersCopy.ShowShortcut")));
			this.menuItemFoldersCopy.Text = resources.GetString("menuItemFoldersCopy.Text");
			this.menuItemFoldersCopy.Visible = ((bool)(resources.GetObject("menuItemFoldersCopy.Visible")));
			this.menuItemFoldersCopy.Click += new System.EventHandler(this.menuItemFoldersCopy_Click);
			// 
			// menuItemFoldersPaste
			// 
			this.menuItemFoldersPaste.Enabled = ((bool)(resources.GetObject("menuItemFoldersPaste.Enabled")));
			this.menuItemFoldersPaste.Index = 5;
			this.menuItemFoldersPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersPaste.Shortcut")));
			this.menuItemFoldersPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersPaste.ShowShortcut")));
			this.menuItemFoldersPaste.Text = resources.GetString("menuItemFoldersPaste.Text");
			this.menuItemFoldersPaste.Visible = ((bool)(resources.GetObject("menuItemFoldersPaste.Visible")));
			this.menuItemFoldersPaste.Click += new System.EventHandler(this.menuItemFoldersPaste_Click);
			// 
			// menuItem18
			// 
			this.menuItem18.Enabled = ((bool)(resources.GetObject("menuItem18.Enabled")));
			this.menuItem18.Index = 6;
			this.menuItem18.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem18.Shortcut")));
			this.menuItem18.ShowShortcut = ((bool)(resources.GetObject("menuItem18.ShowShortcut")));
			this.menuItem18.Text = resources.GetString("menuItem18.Text");
			this.menuItem18.Visible = ((bool)(resources.GetObject("menuItem18.Visible")));
			// 
			// menuItemFoldersImport
			// 
			this.menuItemFoldersImport.Enabled = ((bool)(resources.GetObject("menuItemFoldersImport.Enabled")));
			this.menuItemFoldersImport.Index = 7;
			this.menuItemFoldersImport.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemFoldersImport.Shortcut")));
			this.menuItemFoldersImport.ShowShortcut = ((bool)(resources.GetObject("menuItemFoldersImport.ShowShortcut")));
			this.menuItemFoldersImport.Text = resources.GetString("menuItemFoldersImport.Text");
			this.menuItemFoldersImport.Visible = ((bool)(resources.GetObject("menuItemFoldersImport.Visible")));
			this.menuItemFoldersImport.Click += new System.EventHandler(this.menuItemFoldersImport_Click);
			// 
			// SDBFoldersPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.panelRequestFolder);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SDBFoldersPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.panelRequestFolder.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Folder menu handlers only forward to the folder list, which does the editing itself.
		/// </summary>
		private void menuItemFoldersInsert_Click(object sender, EventArgs e)
		{
			listViewRequestFolders.Insert();
		}

		private void menuItemFoldersDelete_Click(object sender, EventArgs e)
		{
			listViewRequestFolders.Delete();
		}
		
		private void menuItemFoldersDuplicate_Click(object sender, EventArgs e)
		{
			listViewRequestFolders.Duplicate();
		}

        private void menuItemFoldersCopy_Click(object sender, EventArgs e)
        {
            listViewRequestFolders.Copy();
        }

        private void menuItemFoldersPaste_Click(object sender, EventArgs e)
        {
            listViewRequestFolders.Paste();
        }

        private void menuItemFoldersImport_Click(object sender, EventArgs e)
        {
            listViewRequestFolders.Import();
        }

        /// <summary>
        /// Request menu handlers forward to the request list in the same way.
        /// </summary>
        private void menuItemRequestsInsert_Click(object sender, EventArgs e)
        {
			listViewFolderRequests.Insert();
        }

		private void menuItemRequestsDelete_Click(object sender, EventArgs e)
		{
			listViewFolderRequests.Delete();
		}

        private void menuItemRequestsDuplicate_Click(object sender, EventArgs e)
        {
            listViewFolderRequests.Duplicate();
        }

        private void menuItemRequestsCopy_Click(object sender, EventArgs e)
        {
            listViewFolderRequests.Copy();
        }

        private void menuItemRequestsPaste_Click(object sender, EventArgs e)
        {
            listViewFolderRequests.Paste();
        }

        private void menuItemRequestsImport_Click(object sender, EventArgs e)
        {
            listViewFolderRequests.Import();
        }

        /// <summary>
        /// With selectedColumn 0 or an empty list, every item is shown; otherwise all items are
        /// hidden. For example, selectedColumn 1 with three rows hides every entry. The folder menu
        /// has no Popup handler, so its items keep their resource visibility.
        /// </summary>
        private void contextMenuRequests_Popup(object sender, EventArgs e)
		{
			if (listViewFolderRequests.selectedColumn == 0 || listViewFolderRequests.Items.Count == 0)
			{
				for (int i = 0; i < contextMenuRequests.MenuItems.Count; i++)
				{
					this.contextMenuRequests.MenuItems[i].Visible = true;
				}
			}
			else
			{
				for (int i = 0; i < contextMenuRequests.MenuItems.Count; i++)
				{
					this.contextMenuRequests.MenuItems[i].Visible = false;
				}
			}
		}
		
		/// <summary>
		/// Fills only the folder list from the study; the request list changes only when a folder
		/// is selected.
		/// </summary>
		public void LoadFolders(SDBStudy study)
		{
			listViewRequestFolders.Load(study);
		}

		private void listViewFolderRequests_DoubleClick(object sender, System.EventArgs e)
		{
			if (listViewFolderRequests.SelectedIndices.Count > 0)
			{
				// Takes the first selected row; its Tag must be an SDBListViewItemWrapper holding
				// an SDBRequest, or the cast throws.
				SDBRequest request = (SDBRequest)((SDBListViewItemWrapper) this.listViewFolderRequests.SelectedItems[0].Tag).data;
				// The folder is set before the request, so the owning panel holds the request's
				// own folder.
				m_requestPanel.currentFolder = request.folder;
				m_requestPanel.currentRequest = request;
				// Switches the owning panel to display index 1.
				m_requestPanel.DisplayPanel(1);
			}
		}

		private void listViewRequestFolders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A change that leaves nothing selected keeps the previous folder and request list.
			if (listViewRequestFolders.SelectedItems.Count > 0)
			{
				SDBRequestFolder folder = (SDBRequestFolder)((SDBListViewItemWrapper) this.listViewRequestFolders.SelectedItems[0].Tag).data;
				// Reselecting the folder already held does not clear the current request or reload
				// the list.
				if (!folder.Equals(m_folder))
				{
					// The chained assignment puts the same folder into the owning panel, the
					// request list and m_folder. The current request is cleared, and the request
					// list is reloaded after its folder is set.
					m_requestPanel.currentFolder = listViewFolderRequests.folder = m_folder = folder;
					m_requestPanel.currentRequest = null;
					listViewFolderRequests.Reload();
				}
			}
		}

        /// <summary>
        /// The folder list is checked first, and for each list real focus or having been entered
        /// last counts. Returns null when neither list applies.
        /// </summary>
        public SDBListView.SDBListView GetActiveList()
        {
            if (listViewRequestFolders.Focused || m_focusedList == listViewRequestFolders)
                return listViewRequestFolders;
            if (listViewFolderRequests.Focused || m_focusedList == listViewFolderRequests)
                return listViewFolderRequests;
            return null;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it. When the folder list is active, every
        /// request of each selected folder is added in folder order. When the request list is
        /// active, only the selected requests are added; otherwise nothing is added.
        /// </summary>
        public void SelectedRequests(ArrayList selection)
        {
            if (listViewRequestFolders.Focused || m_focusedList == listViewRequestFolders)
            {
                foreach (ListViewItem item in listViewRequestFolders.SelectedItems)
                {
                    SDBRequestFolder folder = (SDBRequestFolder) ((SDBListView.SDBListViewItemWrapper) item.Tag).data;
                    foreach (SDBRequest request in folder.requests)
                    {
                        selection.Add(request);
                    }
                }
            }
            else if (listViewFolderRequests.Focused || m_focusedList == listViewFolderRequests)
            {
                foreach (ListViewItem item in listViewFolderRequests.SelectedItems)
                {
                    SDBRequest request = (SDBRequest)((SDBListView.SDBListViewItemWrapper)item.Tag).data;
                    selection.Add(request);
                }
            }
        }

        #region IRequestPanelPane Members

        /// <summary>
        /// The owning panel, which receives the current folder and request.
        /// </summary>
        public SDBRequestPanel requestPanel
        {
            get
            {
                return m_requestPanel;
            }
            set
            {
                m_requestPanel = value;
            }
        }

        /// <summary>
        /// Showing or hiding is done only through Visible.
        /// </summary>
        public void DoRefreshDisplay(bool visible)
        {
            Visible = visible;
        }

        /// <summary>
        /// Re-applies the current visibility.
        /// </summary>
        public void DoRefreshDisplay()
        {
            DoRefreshDisplay(Visible);
        }


        #endregion
    }
}
