#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Sytaria.Misc;
using Sytaria.Utils;

using Sytaria.Study;

#endregion

namespace Sytaria.Models
{
	/// <summary>
	/// Composite editor for models.
	/// It is composed from two lists: one list with all the models of the
	/// study; and one list with all the items of the selected model.
	/// </summary>
	public class SDBModelsEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// List with models in the study book.
		/// </summary>
		private SDBListViewModels listViewModels;

		/// <summary>
		/// Column heading 1 in the models' list, a number.
		/// </summary>
		private System.Windows.Forms.ColumnHeader StudyModelCH1;

		/// <summary>
		/// Column heading 2 in the models' list, the name of the model.
		/// </summary>
		private System.Windows.Forms.ColumnHeader StudyModelCH2;

		/// <summary>
		/// Column heading 3 in the models' list, a color.
		/// </summary>
		private System.Windows.Forms.ColumnHeader StudyModelCH3;

		/// <summary>
		/// Splitter between the list with models and the list with model items.
		/// </summary>
		private System.Windows.Forms.Splitter splitter1;

		/// <summary>
		/// Composite editor for the model items.
		/// </summary>
		private SDBListViewModelItems listViewModelItems;

		/// <summary>
		/// Column 1 in the models items' list, the id of the model item, in case
		/// the model item is in the topleft area. Empty in other cases.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH1;

		/// <summary>
		/// Column 2 in the models items' list, the heading of the model item.
		/// Only filled when the model item is a proper heading.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH2;

		/// <summary>
		/// Column 3 in the models items' list, the body of the model item.
		/// Only filled when the model item is a proper body cell.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH3;

		/// <summary>
		/// Column 4 in the models items' list, the range of the model item.
		/// Only filled when the model item is a range.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH4;

		/// <summary>
		/// Column 5 in the models items' list, the formatting of the model item.
		/// Only filled when the model item has a custom formatting.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH5;

		/// <summary>
		/// Column 6 in the models items' list, the rule pointer of the model item.
		/// Only filled when the model item has a validation text.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH6;

		/// <summary>
		/// Column 7 in the models items' list, the edit rule of the model item.
		/// Only filled when the model item has a validation rule. The rest of the
		/// area is for the custom editing code, if any.
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH7;

		/// <summary>
		/// Column 8 in the models items' list, the special formula of the model
		/// item. 
		/// </summary>
		private System.Windows.Forms.ColumnHeader ModelItemsCH8;

		/// <summary>
		/// Context menu for the models' list.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenuModels;

		/// <summary>
		/// Context menu item for new (insert action), in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsNew;

		/// <summary>
		/// Context menu item for delete, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsDelete;

		/// <summary>
		/// Context menu item for duplicate, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsDuplicate;

		/// <summary>
		/// Context menu item for a separator, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem2;

		/// <summary>
		/// Context menu item for copy, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsCopy;

		/// <summary>
		/// Context menu item for paste, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsPaste;

		/// <summary>
		/// Context menu item for reset, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsReset;

		/// <summary>
		/// Context menu item for a separator, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItem9;

		/// <summary>
		/// Context menu item for rename, in the models' list.
		/// </summary>
		private System.Windows.Forms.MenuItem menuItemModelsRename;
		private System.Windows.Forms.MenuItem menuItemModelsImport;
		private System.Windows.Forms.MenuItem menuItemModelsSetDefault;
		private System.Windows.Forms.ContextMenu contextMenuModelItems;
		private System.Windows.Forms.MenuItem menuItemModelItemsInsert;
		private System.Windows.Forms.MenuItem menuItemModelItemsDelete;
		private System.Windows.Forms.MenuItem menuItemModelItemsDuplicate;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItemModelItemsCopy;
		private System.Windows.Forms.MenuItem menuItemModelItemsPaste;
		private System.Windows.Forms.MenuItem menuItemModelItemsReset;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem menuItemModelItemsFont;
		private System.Windows.Forms.MenuItem menuItemModelItemsBold;
		private System.Windows.Forms.MenuItem menuItemModelItemsItalic;
		private System.Windows.Forms.FontDialog fontDialogLabels;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		/// <summary>
		/// Update the work book.
		/// </summary>
		public FStudyWorkbook WorkBook
		{
			set
			{
				listViewModels.WorkBook = value;
			}
		}


		/// <summary>
		/// Create the editor.
		/// </summary>
		public SDBModelsEditor()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Under Mono a context menu or the main toolbar takes the keyboard focus before its
			// Click runs, and a click into a list may raise Enter without GotFocus, so the list
			// entered last also counts as focused.
			listViewModels.Enter += delegate(object s, EventArgs e) { m_focusedList = listViewModels; };
			listViewModelItems.Enter += delegate(object s, EventArgs e) { m_focusedList = listViewModelItems; };
		}

		private SDBListView.SDBListView m_focusedList;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initialize via the Windows Forms Designer.
		/// DO NOT EDIT, all changes will be overwritten!.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SDBModelsEditor));
			this.listViewModels = new Sytaria.Models.SDBListViewModels();
			this.StudyModelCH1 = new System.Windows.Forms.ColumnHeader();
			this.StudyModelCH2 = new System.Windows.Forms.ColumnHeader();
			this.StudyModelCH3 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuModels = new System.Windows.Forms.ContextMenu();
			this.menuItemModelsNew = new System.Windows.Forms.MenuItem();
			this.menuItemModelsDelete = new System.Windows.Forms.MenuItem();
			this.menuItemModelsDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemModelsCopy = new System.Windows.Forms.MenuItem();
			this.menuItemModelsPaste = new System.Windows.Forms.MenuItem();
			this.menuItemModelsReset = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItemModelsRename = new System.Windows.Forms.MenuItem();
			this.menuItemModelsImport = new System.Windows.Forms.MenuItem();
			this.menuItemModelsSetDefault = new System.Windows.Forms.MenuItem();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.listViewModelItems = new Sytaria.Models.SDBListViewModelItems();
			this.ModelItemsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH2 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH3 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH4 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH5 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH6 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH7 = new System.Windows.Forms.ColumnHeader();
			this.ModelItemsCH8 = new System.Windows.Forms.ColumnHeader();
			this.contextMenuModelItems = new System.Windows.Forms.ContextMenu();
			this.menuItemModelItemsInsert = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsDelete = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsDuplicate = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsCopy = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsPaste = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsReset = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsFont = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsBold = new System.Windows.Forms.MenuItem();
			this.menuItemModelItemsItalic = new System.Windows.Forms.MenuItem();
			this.fontDialogLabels = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();
			// 
			// listViewModels
			// 
			this.listViewModels.AccessibleDescription = resources.GetString("listViewModels.AccessibleDescription");
			this.listViewModels.AccessibleName = resources.GetString("listViewModels.AccessibleName");
			this.listViewModels.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewModels.Alignment")));
			this.listViewModels.AllowReplace = true;
			this.listViewModels.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewModels.Anchor")));
			this.listViewModels.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewModels.BackgroundImage")));
			this.listViewModels.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.StudyModelCH1,
																							  this.StudyModelCH2,
																							  this.StudyModelCH3});
			this.listViewModels.ContextMenu = this.contextMenuModels;
			this.listViewModels.DeleteTagEvent = null;
			this.listViewModels.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewModels.Dock")));
			this.listViewModels.Enabled = ((bool)(resources.GetObject("listViewModels.Enabled")));
			this.listViewModels.Find = null;
			this.listViewModels.Font = ((System.Drawing.Font)(resources.GetObject("listViewModels.Font")));
			this.listViewModels.FullRowSelect = true;
			this.listViewModels.HideSelection = false;
			this.listViewModels.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewModels.ImeMode")));
			this.listViewModels.LabelWrap = ((bool)(resources.GetObject("listViewModels.LabelWrap")));
			this.listViewModels.Location = ((System.Drawing.Point)(resources.GetObject("listViewModels.Location")));
			this.listViewModels.MeasureItem = null;
			this.listViewModels.Name = "listViewModels";
			this.listViewModels.NewTagEvent = null;
			this.listViewModels.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewModels.RightToLeft")));
			this.listViewModels.selectedColumn = 0;
			this.listViewModels.Size = ((System.Drawing.Size)(resources.GetObject("listViewModels.Size")));
			this.listViewModels.TabIndex = ((int)(resources.GetObject("listViewModels.TabIndex")));
			this.listViewModels.Text = resources.GetString("listViewModels.Text");
			this.listViewModels.View = System.Windows.Forms.View.Details;
			this.listViewModels.Visible = ((bool)(resources.GetObject("listViewModels.Visible")));
			this.listViewModels.WorkBook = null;
			this.listViewModels.DoubleClick += new System.EventHandler(this.listViewModels_DoubleClick);
			this.listViewModels.SelectedIndexChanged += new System.EventHandler(this.listViewModels_SelectedIndexChanged);
			// 
			// StudyModelCH1
			// 
			this.StudyModelCH1.Text = resources.GetString("StudyModelCH1.Text");
			this.StudyModelCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StudyModelCH1.TextAlign")));
			this.StudyModelCH1.Width = ((int)(resources.GetObject("StudyModelCH1.Width")));
			// 
			// StudyModelCH2
			// 
			this.StudyModelCH2.Text = resources.GetString("StudyModelCH2.Text");
			this.StudyModelCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StudyModelCH2.TextAlign")));
			this.StudyModelCH2.Width = ((int)(resources.GetObject("StudyModelCH2.Width")));
			// 
			// StudyModelCH3
			// 
			this.StudyModelCH3.Text = resources.GetString("StudyModelCH3.Text");
			this.StudyModelCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("StudyModelCH3.TextAlign")));
			this.StudyModelCH3.Width = ((int)(resources.GetObject("StudyModelCH3.Width")));
			// 
			// contextMenuModels
			// 
			this.contextMenuModels.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItemModelsNew,
																							  this.menuItemModelsDelete,
																							  this.menuItemModelsDuplicate,
																							  this.menuItem2,
																							  this.menuItemModelsCopy,
																							  this.menuItemModelsPaste,
																							  this.menuItemModelsReset,
																							  this.menuItem9,
																							  this.menuItemModelsRename,
																							  this.menuItemModelsImport,
																							  this.menuItemModelsSetDefault});
			this.contextMenuModels.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuModels.RightToLeft")));
			this.contextMenuModels.Popup += new System.EventHandler(this.contextMenuModels_Popup);
			// 
			// menuItemModelsNew
			// 
			this.menuItemModelsNew.Enabled = ((bool)(resources.GetObject("menuItemModelsNew.Enabled")));
			this.menuItemModelsNew.Index = 0;
			this.menuItemModelsNew.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsNew.Shortcut")));
			this.menuItemModelsNew.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsNew.ShowShortcut")));
			this.menuItemModelsNew.Text = resources.GetString("menuItemModelsNew.Text");
			this.menuItemModelsNew.Visible = ((bool)(resources.GetObject("menuItemModelsNew.Visible")));
			this.menuItemModelsNew.Click += new System.EventHandler(this.menuItemModelsNew_Click);
			// 
			// menuItemModelsDelete
			// 
			this.menuItemModelsDelete.Enabled = ((bool)(resources.GetObject("menuItemModelsDelete.Enabled")));
			this.menuItemModelsDelete.Index = 1;
			this.menuItemModelsDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsDelete.Shortcut")));
			this.menuItemModelsDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsDelete.ShowShortcut")));
			this.menuItemModelsDelete.Text = resources.GetString("menuItemModelsDelete.Text");
			this.menuItemModelsDelete.Visible = ((bool)(resources.GetObject("menuItemModelsDelete.Visible")));
			this.menuItemModelsDelete.Click += new System.EventHandler(this.menuItemModelsDelete_Click);
			// 
			// menuItemModelsDuplicate
			// 
			this.menuItemModelsDuplicate.Enabled = ((bool)(resources.GetObject("menuItemModelsDuplicate.Enabled")));
			this.menuItemModelsDuplicate.Index = 2;
			this.menuItemModelsDuplicate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsDuplicate.Shortcut")));
			this.menuItemModelsDuplicate.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsDuplicate.ShowShortcut")));
			this.menuItemModelsDuplicate.Text = resources.GetString("menuItemModelsDuplicate.Text");
			this.menuItemModelsDuplicate.Visible = ((bool)(resources.GetObject("menuItemModelsDuplicate.Visible")));
			this.menuItemModelsDuplicate.Click += new System.EventHandler(this.menuItemModelsDuplicate_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Enabled = ((bool)(resources.GetObject("menuItem2.Enabled")));
			this.menuItem2.Index = 3;
			this.menuItem2.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem2.Shortcut")));
			this.menuItem2.ShowShortcut = ((bool)(resources.GetObject("menuItem2.ShowShortcut")));
			this.menuItem2.Text = resources.GetString("menuItem2.Text");
			this.menuItem2.Visible = ((bool)(resources.GetObject("menuItem2.Visible")));
			// 
			// menuItemModelsCopy
			// 
			this.menuItemModelsCopy.Enabled = ((bool)(resources.GetObject("menuItemModelsCopy.Enabled")));
			this.menuItemModelsCopy.Index = 4;
			this.menuItemModelsCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsCopy.Shortcut")));
			this.menuItemModelsCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsCopy.ShowShortcut")));
			this.menuItemModelsCopy.Text = resources.GetString("menuItemModelsCopy.Text");
			this.menuItemModelsCopy.Visible = ((bool)(resources.GetObject("menuItemModelsCopy.Visible")));
			this.menuItemModelsCopy.Click += new System.EventHandler(this.menuItemModelsCopy_Click);
			// 
			// menuItemModelsPaste
			// 
			this.menuItemModelsPaste.Enabled = ((bool)(resources.GetObject("menuItemModelsPaste.Enabled")));
			this.menuItemModelsPaste.Index = 5;
			this.menuItemModelsPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsPaste.Shortcut")));
			this.menuItemModelsPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsPaste.ShowShortcut")));
			this.menuItemModelsPaste.Text = resources.GetString("menuItemModelsPaste.Text");
			this.menuItemModelsPaste.Visible = ((bool)(resources.GetObject("menuItemModelsPaste.Visible")));
			this.menuItemModelsPaste.Click += new System.EventHandler(this.menuItemModelsPaste_Click);
			// 
			// menuItemModelsReset
			// 
			this.menuItemModelsReset.Enabled = ((bool)(resources.GetObject("menuItemModelsReset.Enabled")));
			this.menuItemModelsReset.Index = 6;
			this.menuItemModelsReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsReset.Shortcut")));
			this.menuItemModelsReset.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsReset.ShowShortcut")));
			this.menuItemModelsReset.Text = resources.GetString("menuItemModelsReset.Text");
			this.menuItemModelsReset.Visible = ((bool)(resources.GetObject("menuItemModelsReset.Visible")));
			this.menuItemModelsReset.Click += new System.EventHandler(this.menuItemModelsReset_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Enabled = ((bool)(resources.GetObject("menuItem9.Enabled")));
			this.menuItem9.Index = 7;
			this.menuItem9.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem9.Shortcut")));
			this.menuItem9.ShowShortcut = ((bool)(resources.GetObject("menuItem9.ShowShortcut")));
			this.menuItem9.Text = resources.GetString("menuItem9.Text");
			this.menuItem9.Visible = ((bool)(resources.GetObject("menuItem9.Visible")));
			// 
			// menuItemModelsRename
			// 
			this.menuItemModelsRename.Enabled = ((bool)(resources.GetObject("menuItemModelsRename.Enabled")));
			this.menuItemModelsRename.Index = 8;
			this.menuItemModelsRename.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsRename.Shortcut")));
			this.menuItemModelsRename.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsRename.ShowShortcut")));
			this.menuItemModelsRename.Text = resources.GetString("menuItemModelsRename.Text");
			this.menuItemModelsRename.Visible = ((bool)(resources.GetObject("menuItemModelsRename.Visible")));
			this.menuItemModelsRename.Click += new System.EventHandler(this.menuItemModelsRename_Click);
			// 
			// menuItemModelsImport
			// 
			this.menuItemModelsImport.Enabled = ((bool)(resources.GetObject("menuItemModelsImport.Enabled")));
			this.menuItemModelsImport.Index = 9;
			this.menuItemModelsImport.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsImport.Shortcut")));
			this.menuItemModelsImport.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsImport.ShowShortcut")));
			this.menuItemModelsImport.Text = resources.GetString("menuItemModelsImport.Text");
			this.menuItemModelsImport.Visible = ((bool)(resources.GetObject("menuItemModelsImport.Visible")));
			this.menuItemModelsImport.Click += new System.EventHandler(this.menuItemModelsImport_Click);
			// 
			// menuItemModelsSetDefault
			// 
			this.menuItemModelsSetDefault.Enabled = ((bool)(resources.GetObject("menuItemModelsSetDefault.Enabled")));
			this.menuItemModelsSetDefault.Index = 10;
			this.menuItemModelsSetDefault.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelsSetDefault.Shortcut")));
			this.menuItemModelsSetDefault.ShowShortcut = ((bool)(resources.GetObject("menuItemModelsSetDefault.ShowShortcut")));
			this.menuItemModelsSetDefault.Text = resources.GetString("menuItemModelsSetDefault.Text");
			this.menuItemModelsSetDefault.Visible = ((bool)(resources.GetObject("menuItemModelsSetDefault.Visible")));
			this.menuItemModelsSetDefault.Click += new System.EventHandler(this.menuItemModelsSetDefault_Click);
			// 
			// splitter1
			// 
			this.splitter1.AccessibleDescription = resources.GetString("splitter1.AccessibleDescription");
			this.splitter1.AccessibleName = resources.GetString("splitter1.AccessibleName");
			this.splitter1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("splitter1.Anchor")));
			this.splitter1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("splitter1.BackgroundImage")));
			this.splitter1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("splitter1.Dock")));
			this.splitter1.Enabled = ((bool)(resources.GetObject("splitter1.Enabled")));
			this.splitter1.Font = ((System.Drawing.Font)(resources.GetObject("splitter1.Font")));
			this.splitter1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("splitter1.ImeMode")));
			this.splitter1.Location = ((System.Drawing.Point)(resources.GetObject("splitter1.Location")));
			this.splitter1.MinExtra = ((int)(resources.GetObject("splitter1.MinExtra")));
			this.splitter1.MinSize = ((int)(resources.GetObject("splitter1.MinSize")));
			this.splitter1.Name = "splitter1";
			this.splitter1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("splitter1.RightToLeft")));
			this.splitter1.Size = ((System.Drawing.Size)(resources.GetObject("splitter1.Size")));
			this.splitter1.TabIndex = ((int)(resources.GetObject("splitter1.TabIndex")));
			this.splitter1.TabStop = false;
			this.splitter1.Visible = ((bool)(resources.GetObject("splitter1.Visible")));
			// 
			// listViewModelItems
			// 
			this.listViewModelItems.AccessibleDescription = resources.GetString("listViewModelItems.AccessibleDescription");
			this.listViewModelItems.AccessibleName = resources.GetString("listViewModelItems.AccessibleName");
			this.listViewModelItems.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewModelItems.Alignment")));
			this.listViewModelItems.AllowReplace = true;
			this.listViewModelItems.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewModelItems.Anchor")));
			this.listViewModelItems.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewModelItems.BackgroundImage")));
			this.listViewModelItems.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								  this.ModelItemsCH1,
																								  this.ModelItemsCH2,
																								  this.ModelItemsCH3,
																								  this.ModelItemsCH4,
																								  this.ModelItemsCH5,
																								  this.ModelItemsCH6,
																								  this.ModelItemsCH7,
																								  this.ModelItemsCH8});
			this.listViewModelItems.ContextMenu = this.contextMenuModelItems;
			this.listViewModelItems.DeleteTagEvent = null;
			this.listViewModelItems.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewModelItems.Dock")));
			this.listViewModelItems.Enabled = ((bool)(resources.GetObject("listViewModelItems.Enabled")));
			this.listViewModelItems.Find = null;
			this.listViewModelItems.Font = ((System.Drawing.Font)(resources.GetObject("listViewModelItems.Font")));
			this.listViewModelItems.FullRowSelect = true;
			this.listViewModelItems.HideSelection = false;
			this.listViewModelItems.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewModelItems.ImeMode")));
			this.listViewModelItems.LabelWrap = ((bool)(resources.GetObject("listViewModelItems.LabelWrap")));
			this.listViewModelItems.Location = ((System.Drawing.Point)(resources.GetObject("listViewModelItems.Location")));
			this.listViewModelItems.MeasureItem = null;
			this.listViewModelItems.model = null;
			this.listViewModelItems.Name = "listViewModelItems";
			this.listViewModelItems.NewTagEvent = null;
			this.listViewModelItems.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewModelItems.RightToLeft")));
			this.listViewModelItems.selectedColumn = 0;
			this.listViewModelItems.Size = ((System.Drawing.Size)(resources.GetObject("listViewModelItems.Size")));
			this.listViewModelItems.TabIndex = ((int)(resources.GetObject("listViewModelItems.TabIndex")));
			this.listViewModelItems.Text = resources.GetString("listViewModelItems.Text");
			this.listViewModelItems.View = System.Windows.Forms.View.Details;
			this.listViewModelItems.Visible = ((bool)(resources.GetObject("listViewModelItems.Visible")));
			// 
			// ModelItemsCH1
			// 
			this.ModelItemsCH1.Text = resources.GetString("ModelItemsCH1.Text");
			this.ModelItemsCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH1.TextAlign")));
			this.ModelItemsCH1.Width = ((int)(resources.GetObject("ModelItemsCH1.Width")));
			// 
			// ModelItemsCH2
			// 
			this.ModelItemsCH2.Text = resources.GetString("ModelItemsCH2.Text");
			this.ModelItemsCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH2.TextAlign")));
			this.ModelItemsCH2.Width = ((int)(resources.GetObject("ModelItemsCH2.Width")));
			// 
			// ModelItemsCH3
			// 
			this.ModelItemsCH3.Text = resources.GetString("ModelItemsCH3.Text");
			this.ModelItemsCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH3.TextAlign")));
			this.ModelItemsCH3.Width = ((int)(resources.GetObject("ModelItemsCH3.Width")));
			// 
			// ModelItemsCH4
			// 
			this.ModelItemsCH4.Text = resources.GetString("ModelItemsCH4.Text");
			this.ModelItemsCH4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH4.TextAlign")));
			this.ModelItemsCH4.Width = ((int)(resources.GetObject("ModelItemsCH4.Width")));
			// 
			// ModelItemsCH5
			// 
			this.ModelItemsCH5.Text = resources.GetString("ModelItemsCH5.Text");
			this.ModelItemsCH5.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH5.TextAlign")));
			this.ModelItemsCH5.Width = ((int)(resources.GetObject("ModelItemsCH5.Width")));
			// 
			// ModelItemsCH6
			// 
			this.ModelItemsCH6.Text = resources.GetString("ModelItemsCH6.Text");
			this.ModelItemsCH6.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH6.TextAlign")));
			this.ModelItemsCH6.Width = ((int)(resources.GetObject("ModelItemsCH6.Width")));
			// 
			// ModelItemsCH7
			// 
			this.ModelItemsCH7.Text = resources.GetString("ModelItemsCH7.Text");
			this.ModelItemsCH7.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH7.TextAlign")));
			this.ModelItemsCH7.Width = ((int)(resources.GetObject("ModelItemsCH7.Width")));
			// 
			// ModelItemsCH8
			// 
			this.ModelItemsCH8.Text = resources.GetString("ModelItemsCH8.Text");
			this.ModelItemsCH8.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ModelItemsCH8.TextAlign")));
			this.ModelItemsCH8.Width = ((int)(resources.GetObject("ModelItemsCH8.Width")));
			// 
			// contextMenuModelItems
			// 
			this.contextMenuModelItems.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								   this.menuItemModelItemsInsert,
																								   this.menuItemModelItemsDelete,
																								   this.menuItemModelItemsDuplicate,
																								   this.menuItem6,
																								   this.menuItemModelItemsCopy,
																								   this.menuItemModelItemsPaste,
																								   this.menuItemModelItemsReset,
																								   this.menuItem14,
																								   this.menuItemModelItemsFont,
																								   this.menuItemModelItemsBold,
																								   this.menuItemModelItemsItalic});
			this.contextMenuModelItems.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuModelItems.RightToLeft")));
			this.contextMenuModelItems.Popup += new System.EventHandler(this.contextMenuModelItems_Popup);
			// 
			// menuItemModelItemsInsert
			// 
			this.menuItemModelItemsInsert.Enabled = ((bool)(resources.GetObject("menuItemModelItemsInsert.Enabled")));
			this.menuItemModelItemsInsert.Index = 0;
			this.menuItemModelItemsInsert.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsInsert.Shortcut")));
			this.menuItemModelItemsInsert.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsInsert.ShowShortcut")));
			this.menuItemModelItemsInsert.Text = resources.GetString("menuItemModelItemsInsert.Text");
			this.menuItemModelItemsInsert.Visible = ((bool)(resources.GetObject("menuItemModelItemsInsert.Visible")));
			this.menuItemModelItemsInsert.Click += new System.EventHandler(this.menuItemModelItemsInsert_Click);
			// 
			// menuItemModelItemsDelete
			// 
			this.menuItemModelItemsDelete.Enabled = ((bool)(resources.GetObject("menuItemModelItemsDelete.Enabled")));
			this.menuItemModelItemsDelete.Index = 1;
			this.menuItemModelItemsDelete.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsDelete.Shortcut")));
			this.menuItemModelItemsDelete.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsDelete.ShowShortcut")));
			this.menuItemModelItemsDelete.Text = resources.GetString("menuItemModelItemsDelete.Text");
			this.menuItemModelItemsDelete.Visible = ((bool)(resources.GetObject("menuItemModelItemsDelete.Visible")));
			this.menuItemModelItemsDelete.Click += new System.EventHandler(this.menuItemModelsItemsDelete_Click);
			// 
			// menuItemModelItemsDuplicate
			// 
			this.menuItemModelItemsDuplicate.Enabled = ((bool)(resources.GetObject("menuItemModelItemsDuplicate.Enabled")));
			this.menuItemModelItemsDuplicate.Index = 2;
			this.menuItemModelItemsDuplicate.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsDuplicate.Shortcut")));
			this.menuItemModelItemsDuplicate.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsDuplicate.ShowShortcut")));
			this.menuItemModelItemsDuplicate.Text = resources.GetString("menuItemModelItemsDuplicate.Text");
			this.menuItemModelItemsDuplicate.Visible = ((bool)(resources.GetObject("menuItemModelItemsDuplicate.Visible")));
			this.menuItemModelItemsDuplicate.Click += new System.EventHandler(this.menuItemModelItemsDuplicate_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Enabled = ((bool)(resources.GetObject("menuItem6.Enabled")));
			this.menuItem6.Index = 3;
			this.menuItem6.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem6.Shortcut")));
			this.menuItem6.ShowShortcut = ((bool)(resources.GetObject("menuItem6.ShowShortcut")));
			this.menuItem6.Text = resources.GetString("menuItem6.Text");
			this.menuItem6.Visible = ((bool)(resources.GetObject("menuItem6.Visible")));
			// 
			// menuItemModelItemsCopy
			// 
			this.menuItemModelItemsCopy.Enabled = ((bool)(resources.GetObject("menuItemModelItemsCopy.Enabled")));
			this.menuItemModelItemsCopy.Index = 4;
			this.menuItemModelItemsCopy.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsCopy.Shortcut")));
			this.menuItemModelItemsCopy.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsCopy.ShowShortcut")));
			this.menuItemModelItemsCopy.Text = resources.GetString("menuItemModelItemsCopy.Text");
			this.menuItemModelItemsCopy.Visible = ((bool)(resources.GetObject("menuItemModelItemsCopy.Visible")));
			this.menuItemModelItemsCopy.Click += new System.EventHandler(this.menuItemModelItemsCopy_Click);
			// 
			// menuItemModelItemsPaste
			// 
			this.menuItemModelItemsPaste.Enabled = ((bool)(resources.GetObject("menuItemModelItemsPaste.Enabled")));
			this.menuItemModelItemsPaste.Index = 5;
			this.menuItemModelItemsPaste.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsPaste.Shortcut")));
			this.menuItemModelItemsPaste.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsPaste.ShowShortcut")));
			this.menuItemModelItemsPaste.Text = resources.GetString("menuItemModelItemsPaste.Text");
			this.menuItemModelItemsPaste.Visible = ((bool)(resources.GetObject("menuItemModelItemsPaste.Visible")));
			this.menuItemModelItemsPaste.Click += new System.EventHandler(this.menuItemModelItemsPaste_Click);
			// 
			// menuItemModelItemsReset
			// 
			this.menuItemModelItemsReset.Enabled = ((bool)(resources.GetObject("menuItemModelItemsReset.Enabled")));
			this.menuItemModelItemsReset.Index = 6;
			this.menuItemModelItemsReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsReset.Shortcut")));
			this.menuItemModelItemsReset.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsReset.ShowShortcut")));
			this.menuItemModelItemsReset.Text = resources.GetString("menuItemModelItemsReset.Text");
			this.menuItemModelItemsReset.Visible = ((bool)(resources.GetObject("menuItemModelItemsReset.Visible")));
			this.menuItemModelItemsReset.Click += new System.EventHandler(this.menuItemModelItemsReset_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Enabled = ((bool)(resources.GetObject("menuItem14.Enabled")));
			this.menuItem14.Index = 7;
			this.menuItem14.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItem14.Shortcut")));
			this.menuItem14.ShowShortcut = ((bool)(resources.GetObject("menuItem14.ShowShortcut")));
			this.menuItem14.Text = resources.GetString("menuItem14.Text");
			this.menuItem14.Visible = ((bool)(resources.GetObject("menuItem14.Visible")));
			// 
			// menuItemModelItemsFont
			// 
			this.menuItemModelItemsFont.Enabled = ((bool)(resources.GetObject("menuItemModelItemsFont.Enabled")));
			this.menuItemModelItemsFont.Index = 8;
			this.menuItemModelItemsFont.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsFont.Shortcut")));
			this.menuItemModelItemsFont.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsFont.ShowShortcut")));
			this.menuItemModelItemsFont.Text = resources.GetString("menuItemModelItemsFont.Text");
			this.menuItemModelItemsFont.Visible = ((bool)(resources.GetObject("menuItemModelItemsFont.Visible")));
			this.menuItemModelItemsFont.Click += new System.EventHandler(this.menuItemModelItemsFont_Click);
			// 
			// menuItemModelItemsBold
			// 
			this.menuItemModelItemsBold.Enabled = ((bool)(resources.GetObject("menuItemModelItemsBold.Enabled")));
			this.menuItemModelItemsBold.Index = 9;
			this.menuItemModelItemsBold.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsBold.Shortcut")));
			this.menuItemModelItemsBold.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsBold.ShowShortcut")));
			this.menuItemModelItemsBold.Text = resources.GetString("menuItemModelItemsBold.Text");
			this.menuItemModelItemsBold.Visible = ((bool)(resources.GetObject("menuItemModelItemsBold.Visible")));
			this.menuItemModelItemsBold.Click += new System.EventHandler(this.menuItemModelItemsBold_Click);
			// 
			// menuItemModelItemsItalic
			// 
			this.menuItemModelItemsItalic.Enabled = ((bool)(resources.GetObject("menuItemModelItemsItalic.Enabled")));
			this.menuItemModelItemsItalic.Index = 10;
			this.menuItemModelItemsItalic.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuItemModelItemsItalic.Shortcut")));
			this.menuItemModelItemsItalic.ShowShortcut = ((bool)(resources.GetObject("menuItemModelItemsItalic.ShowShortcut")));
			this.menuItemModelItemsItalic.Text = resources.GetString("menuItemModelItemsItalic.Text");
			this.menuItemModelItemsItalic.Visible = ((bool)(resources.GetObject("menuItemModelItemsItalic.Visible")));
			this.menuItemModelItemsItalic.Click += new System.EventHandler(this.menuItemModelItemsItalic_Click);
			// 
			// SDBModelsEditor
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.listViewModelItems);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.listViewModels);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SDBModelsEditor";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Delete the model item.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsItemsDelete_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Delete();
		}

		/// <summary>
		/// Creates a new model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsNew_Click(object sender, System.EventArgs e)
		{
			listViewModels.Insert();
		}

		/// <summary>
		/// Delete the model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsDelete_Click(object sender, System.EventArgs e)
		{
			listViewModels.Delete();
		}

		/// <summary>
		/// Duplicate the selected model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewModels.Duplicate();
		}

		/// <summary>
		/// Copy the model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsCopy_Click(object sender, System.EventArgs e)
		{
			listViewModels.Copy();
		}
 
		/// <summary>
		/// Paste the model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsPaste_Click(object sender, System.EventArgs e)
		{
			listViewModels.Paste();
		}

		/// <summary>
		/// Rename the model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsRename_Click(object sender, System.EventArgs e)
		{
			listViewModels.UpdateRow();
		}
 
		
		
		/// <summary>
		/// Import a model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsImport_Click(object sender, System.EventArgs e)
		{
			listViewModels.Import();
		}
		
		/// <summary>
		/// Sets the selected model as default for the study.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsSetDefault_Click(object sender, System.EventArgs e)
		{
			SDBModel model = listViewModels.model;
			if (model == null) {
				return;
			}
			model.study.SetDefaultModel(model.number);
			listViewModels.Invalidate();			
			listViewModels.Update();
		}
 
		/// <summary>
		/// Reset the selected models to the default models. 
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelsReset_Click(object sender, System.EventArgs e)
		{
			listViewModels.Delete();
		}
 
		/// <summary>
		/// Setup the context menu upon opening it.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void contextMenuModels_Popup(object sender, System.EventArgs e)
		{
			switch (listViewModels.selectedColumn) {				
				case 0:
					for (int index = 0; index < contextMenuModels.MenuItems.Count; index ++) {
						contextMenuModels.MenuItems[index].Visible = (index != 6);
					}
					break;

				case 1:
					for (int index = 0; index < contextMenuModels.MenuItems.Count; index ++) {
						contextMenuModels.MenuItems[index].Visible = false;
					}
					break;

				case 2:
					for (int index = 0; index < contextMenuModels.MenuItems.Count; index ++) {
						contextMenuModels.MenuItems[index].Visible = (index >= 4) && (index <= 6);
					}
					break;
			}
		}

		/// <summary>
		/// Reset the selected model items.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsReset_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Delete();		
		}

		/// <summary>
		/// Insert a new model item.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsInsert_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Insert();
		}


		/// <summary>
		/// Choose the font of the selected model items.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsFont_Click(object sender, System.EventArgs e)
		{
			if (listViewModelItems.SelectedItems.Count > 0) {
				SDBModelItemHeading heading = ((SDBModelItem) ((SDBListView.SDBListViewItemWrapper) listViewModelItems.SelectedItems[0].Tag).data).heading;
				fontDialogLabels.Font = GetFont(heading);
			}
			if (fontDialogLabels.ShowDialog(this) == DialogResult.OK) {
				foreach (ListViewItem item in listViewModelItems.SelectedItems) {
					SDBModelItemHeading heading = ((SDBModelItem) ((SDBListView.SDBListViewItemWrapper) item.Tag).data).heading;
					heading.bold = fontDialogLabels.Font.Bold;
					heading.italic = fontDialogLabels.Font.Italic;
					heading.family = fontDialogLabels.Font.Name;
					heading.size = (int) fontDialogLabels.Font.Size;
					listViewModelItems.Invalidate(item.Bounds);
				}
				listViewModelItems.Update();
			}		
		}


		/// <summary>
		/// Setup the context menu upon opening it.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void contextMenuModelItems_Popup(object sender, System.EventArgs e)
		{
			switch (listViewModelItems.selectedColumn) {
				case 0:
					for (int index = 0; index < contextMenuModelItems.MenuItems.Count; index ++) {
						contextMenuModelItems.MenuItems[index].Visible = (index != 6);
					}
					break;

				case 1:
				case 6:
					for (int index = 0; index < contextMenuModelItems.MenuItems.Count; index ++) {
						contextMenuModelItems.MenuItems[index].Visible = (index == 4) || (index == 5);
					}
					break;

				case 2:
				case 5:
					for (int index = 0; index < contextMenuModelItems.MenuItems.Count; index ++) {
						contextMenuModelItems.MenuItems[index].Visible = (index == 4) || (index == 5) || (index == 6);
					}
					break;

				case 3:
				case 7:
					for (int index = 0; index < contextMenuModelItems.MenuItems.Count; index ++) {
						contextMenuModelItems.MenuItems[index].Visible = false;
					}
					break;

				case 4:
					for (int index = 0; index < contextMenuModelItems.MenuItems.Count; index ++) {
						contextMenuModelItems.MenuItems[index].Visible = (index >= 4);
					}
					break;
			}
		}
 
		/// <summary>
		/// Setup the default model.
		/// </summary>
		protected void SetDefaultModel()
		{
		}

		/// <summary>
		/// Toggle bold.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsBold_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listViewModelItems.SelectedItems) {
				SDBModelItemHeading heading = ((SDBModelItem) ((SDBListView.SDBListViewItemWrapper) item.Tag).data).heading;
				heading.bold = !heading.bold;
				listViewModelItems.Invalidate(item.Bounds);
			}
			listViewModelItems.Update();
		}


		/// <summary>
		/// Toggle italic.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsItalic_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listViewModelItems.SelectedItems) {
				SDBModelItemHeading heading = ((SDBModelItem) ((SDBListView.SDBListViewItemWrapper) item.Tag).data).heading;
				heading.italic = !heading.italic;
				listViewModelItems.Invalidate(item.Bounds);
			}
			listViewModelItems.Update();
		}


		/// <summary>
		/// Duplicate the model item.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsDuplicate_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Duplicate();
		}


		/// <summary>
		/// Copy the model items.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsCopy_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Copy();
		}


		/// <summary>
		/// Paste the model item.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void menuItemModelItemsPaste_Click(object sender, System.EventArgs e)
		{
			listViewModelItems.Paste();
		}

		/// <summary>
		/// Convert a model item heading style description to regular
		/// font information.
		/// </summary>
		/// <param name="heading">The model item heading style description.</param>
		/// <returns>The font information.</returns>
		public System.Drawing.Font GetFont(SDBModelItemHeading heading)
		{		
			FontStyle style;
			if (heading.bold) {
				style = FontStyle.Bold;
			} else {
				style = FontStyle.Regular;
			}
			if (heading.italic) {
				style |= FontStyle.Italic;
			}
			return new Font(heading.family, (float) heading.size, style);
		}


		/// <summary>
		/// Load the models of the study.
		/// </summary>
		/// <param name="study">The study.</param>
		public void LoadModels(Sytaria.Study.SDBStudy study)
		{
			listViewModels.Load(study);
		}

		/// <summary>
		/// Load the models of the study and select the given model.
		/// </summary>
		/// <param name="study">The study.</param>
		/// <param name="selected">The model to select.</param>
		public void LoadModels(SDBStudy study, SDBModel selected)
		{
			listViewModels.Load(study, selected);
		}		
		
		/// <summary>
		/// Get the active list.
		/// There can be only one active list, requirement of the <see cref="SDBListView"/>.
		/// </summary>
		/// <returns>The active list, if any.</returns>
		public SDBListView.SDBListView GetActiveList()
		{
			if (listViewModelItems.Focused || m_focusedList == listViewModelItems) {
				return listViewModelItems;
			} else if (listViewModels.Focused || m_focusedList == listViewModels) {
				return listViewModels;
			} else {
				return null;
			}
		}

		/// <summary>
		/// Show the items of the selected model.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The event data.</param>
		private void listViewModels_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewModels.model != null) {
				listViewModelItems.model = listViewModels.model;
				listViewModelItems.Reload();
			}
		}

		/// <summary>
		/// Edit the selected model.
		/// </summary>
		/// <param name="sender">Source of the event.</param>
		/// <param name="e">The event data.</param>
		private void listViewModels_DoubleClick(object sender, System.EventArgs e)
		{
			listViewModels.UpdateRow();
		}
		
		/// <summary>
		/// Locates the selected model and the selected model item in the lists.
		/// </summary>
		/// <param name="marker">The marker for the located model item.</param>
		/// <param name="error">The error on the model item.</param>
		public void Locate(SDBListView.SDBErrorMarker marker, Sytaria.Misc.SDBError error)
		{
			SDBModelItem modelItem = (SDBModelItem) error.on;

			listViewModels.SelectedItems.Clear();
			int selectedIndex = listViewModels.FindObject(modelItem.model);
			if (selectedIndex >= 0) {
				listViewModels.Items[selectedIndex].Selected = true;
			}

			listViewModelItems.SelectedItems.Clear();
			selectedIndex = listViewModelItems.FindObject(error.on);
			if (selectedIndex >= 0) {
				listViewModelItems.EnsureVisible(selectedIndex);
				marker.Set(listViewModelItems, selectedIndex);
			}
		}
	}
}
