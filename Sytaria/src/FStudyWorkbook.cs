/*
 * Hosts one study in an MDI child window with three tabs (variables, models and requests) and
 * sends menu clicks and toolbar button indexes to the list or panel that the selected tab shows.
 * Most edit commands go through GetActiveList, which maps the tab index to a list; each command
 * then acts on that list or does nothing when it gets null. Check and Run validate the study
 * before executing requests against data files. The errors they leave in the study appear in a
 * console panel, and selecting one moves to the faulty item through the shared error marker.
 * Loading fills the three editors from the study, activation asks the main window for a toolbar
 * suited to the current tab, and closing asks whether to save before unloading the study.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using Sytaria.Misc;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Rectification;
using Sytaria.Export;
using Sytaria.Rescut;
using Sytaria.Reports;
using Sytaria.Study;
using SDBListView;

namespace Sytaria
{
	/// <summary>
	/// The parent window is expected to be FMain: UpdateToolbar, GetWorkbook and the Deactivate
	/// handler cast TopLevelControl or MdiParent to FMain.
	/// </summary>
	public class FStudyWorkbook : System.Windows.Forms.Form
	{
		/// <summary>
		/// The single study that every editor, command and dialog in this form reads or changes.
		/// </summary>
		private Sytaria.Study.SDBStudy m_study;
        private System.Windows.Forms.TabPage tabPageStudyVariables;
        private System.Windows.Forms.TabPage tabPageStudyModels;
        private System.Windows.Forms.TabControl tabControlStudyWorkbook;
        private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;
        private System.Windows.Forms.ImageList imageListModels;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        /// <summary>
        /// Container that the designer fills with the image list and main menu; Dispose releases it
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenuStudyWorkbook;
        private System.Windows.Forms.MenuItem menuItem7;
        private System.Windows.Forms.MenuItem menuItemWorkbookClose;
        private System.Windows.Forms.MenuItem menuItemWorkbookSave;
        private System.Windows.Forms.MenuItem menuItemWorkbookSaveAs;
        private System.Windows.Forms.MenuItem menuItemDelete;
        private System.Windows.Forms.MenuItem menuItem8;
        private System.Windows.Forms.MenuItem menuItemCopy;
        private System.Windows.Forms.MenuItem menuItemPaste;
        private System.Windows.Forms.MenuItem menuItemInsert;
        private System.Windows.Forms.MenuItem menuItem5;
        private System.Windows.Forms.MenuItem menuItemMoveUp;
        private System.Windows.Forms.MenuItem menuItemMoveDown;
        private System.Windows.Forms.MenuItem menuItem11;
        private System.Windows.Forms.MenuItem menuItemFile;
        private System.Windows.Forms.MenuItem menuItemEdition;
        private System.Windows.Forms.MenuItem menuItemTools;
        private System.Windows.Forms.MenuItem menuItemStudyImport;
        private System.Windows.Forms.MenuItem menuItemDuplicate;
        private System.Windows.Forms.Panel panelConsole;
        /// <summary>
        /// Console list that shows the study's error collection; its study is assigned each time
        /// the console is opened.
        /// </summary>
        private Sytaria.Misc.SDBListViewErrors listViewConsole;
        private System.Windows.Forms.ColumnHeader ConsoleCH1;
        private System.Windows.Forms.ColumnHeader ConsoleCH2;
        private System.Windows.Forms.Panel panelHeader;
        private System.Windows.Forms.Label labelConsoleTitle;
        private System.Windows.Forms.Button buttonConsoleClose;
        private System.Windows.Forms.MenuItem menuItemPreferences;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.TabPage tabPageStudyRequests;
        private Sytaria.Requests.SDBRequestPanel sdbRequestPanel;
        private Sytaria.Study.SDBVariablesEditor sdbVariablesEditor;
        private System.Windows.Forms.MenuItem menuItemTablePageSettings;
        private System.Windows.Forms.MenuItem menuItemExternalTables;
        private System.Windows.Forms.MenuItem menuItemFormatFromData;
        private System.Windows.Forms.MenuItem menuItemResetCache;
        private System.Windows.Forms.MenuItem menuItemUtilities;
        private System.Windows.Forms.MenuItem menuItemPreview;
        private System.Windows.Forms.MenuItem menuItemExportData;
        private System.Windows.Forms.MenuItem menuItemWeoghtingFactor;
        private System.Windows.Forms.MenuItem menuItemFrequency;
        private System.Windows.Forms.MenuItem menuItemStudyProperties;
        private System.Windows.Forms.MenuItem menuItemRescutModelBuilding;
        private System.Windows.Forms.MenuItem menuItemRescutModelUsing;
        private System.Windows.Forms.MenuItem menuItemExportStudyImage;
        private System.Windows.Forms.MenuItem menuItemReports;
        private System.Windows.Forms.MenuItem DefaultLabelsFont;
        private System.Windows.Forms.MenuItem menuItemSimulation;
        /// <summary>
        /// The variables tab holds the variables editor in Panel1 and the data-entry wizard in
        /// Panel2, which stays collapsed until StartDataEntry opens it.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainerVariables;
        private Sytaria.DataEntry.UCDataEntryWizard ucDataEntryPanel;
        private System.Windows.Forms.MenuItem menuItemDataEntry;
        private Sytaria.Models.SDBModelsEditor sdbModelsEditor;

        public Sytaria.Study.SDBStudy study
        {
            get
            {
                return m_study;
            }
        }

        /// <summary>
        /// Marker for the error item currently highlighted. It is cleared with Set(null, 0) before
        /// each check or console reload and passed to the editors' Locate methods.
        /// </summary>
        public SDBErrorMarker marker
        {
            get
            {
                return m_marker;
            }
        }
        private SDBErrorMarker m_marker = new SDBErrorMarker();
        

		/// <summary>
		/// Stores the study before the designer layout is built, so Load can use it.
		/// </summary>
		public FStudyWorkbook(Sytaria.Study.SDBStudy study)
		{
			m_study = study;
            InitAll();
		}

        /// <summary>
        /// Leaves m_study null.
        /// </summary>
        public FStudyWorkbook()
        {
            InitAll();
        }

        /// <summary>
        /// Builds the designer layout first, because the loops below need the menu items it
        /// creates. Each item in the four submenus is shown only if SDBAllowedActions allows its
        /// Tag string; an item with no Tag passes null to IsAllowed. The image export item sits in
        /// the Utilities submenu, so the line after the loops overrides its Tag result with a
        /// separate check.
        /// </summary>
        private void InitAll()
        {
            InitializeComponent();
            System.Drawing.Icon icon = SDBSkin.GetIcon();
            // The designer's icon is kept when the skin provides none.
            if (icon != null) Icon = icon;
            foreach ( MenuItem menu in menuItemFile.MenuItems) menu.Visible = SDBAllowedActions.IsAllowed(menu.Tag as string);
            foreach (MenuItem menu in menuItemEdition.MenuItems) menu.Visible = SDBAllowedActions.IsAllowed(menu.Tag as string);
            foreach (MenuItem menu in menuItemTools.MenuItems) menu.Visible = SDBAllowedActions.IsAllowed(menu.Tag as string);
            foreach (MenuItem menu in menuItemUtilities.MenuItems) menu.Visible = SDBAllowedActions.IsAllowed(menu.Tag as string);
            menuItemExportStudyImage.Visible = SDBAllowedActions.IsImageExportAllowed();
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FStudyWorkbook));
            this.splitContainerVariables = new System.Windows.Forms.SplitContainer();
            this.sdbVariablesEditor = new Sytaria.Study.SDBVariablesEditor();
            this.ucDataEntryPanel = new Sytaria.DataEntry.UCDataEntryWizard();
            this.tabControlStudyWorkbook = new System.Windows.Forms.TabControl();
            this.tabPageStudyVariables = new System.Windows.Forms.TabPage();
            this.tabPageStudyModels = new System.Windows.Forms.TabPage();
            this.sdbModelsEditor = new Sytaria.Models.SDBModelsEditor();
            this.tabPageStudyRequests = new System.Windows.Forms.TabPage();
            this.sdbRequestPanel = new Sytaria.Requests.SDBRequestPanel();
            this.imageListModels = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader23 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader24 = new System.Windows.Forms.ColumnHeader();
            this.mainMenuStudyWorkbook = new System.Windows.Forms.MainMenu(this.components);
            this.menuItemFile = new System.Windows.Forms.MenuItem();
            this.menuItemWorkbookClose = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuItemWorkbookSave = new System.Windows.Forms.MenuItem();
            this.menuItemWorkbookSaveAs = new System.Windows.Forms.MenuItem();
            this.menuItemEdition = new System.Windows.Forms.MenuItem();
            this.menuItemInsert = new System.Windows.Forms.MenuItem();
            this.menuItemDelete = new System.Windows.Forms.MenuItem();
            this.menuItemDuplicate = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuItemCopy = new System.Windows.Forms.MenuItem();
            this.menuItemPaste = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuItemMoveUp = new System.Windows.Forms.MenuItem();
            this.menuItemMoveDown = new System.Windows.Forms.MenuItem();
            this.menuItemTools = new System.Windows.Forms.MenuItem();
            this.menuItemStudyImport = new System.Windows.Forms.MenuItem();
            this.menuItemExternalTables = new System.Windows.Forms.MenuItem();
            this.menuItemFormatFromData = new System.Windows.Forms.MenuItem();
            this.menuItemResetCache = new System.Windows.Forms.MenuItem();
            this.menuItem11 = new System.Windows.Forms.MenuItem();
            this.menuItemPreferences = new System.Windows.Forms.MenuItem();
            this.menuItemTablePageSettings = new System.Windows.Forms.MenuItem();
            this.menuItemStudyProperties = new System.Windows.Forms.MenuItem();
            this.DefaultLabelsFont = new System.Windows.Forms.MenuItem();
            this.menuItemUtilities = new System.Windows.Forms.MenuItem();
            this.menuItemPreview = new System.Windows.Forms.MenuItem();
            this.menuItemDataEntry = new System.Windows.Forms.MenuItem();
            this.menuItemExportData = new System.Windows.Forms.MenuItem();
            this.menuItemWeoghtingFactor = new System.Windows.Forms.MenuItem();
            this.menuItemFrequency = new System.Windows.Forms.MenuItem();
            this.menuItemRescutModelBuilding = new System.Windows.Forms.MenuItem();
            this.menuItemRescutModelUsing = new System.Windows.Forms.MenuItem();
            this.menuItemSimulation = new System.Windows.Forms.MenuItem();
            this.menuItemReports = new System.Windows.Forms.MenuItem();
            this.menuItemExportStudyImage = new System.Windows.Forms.MenuItem();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.panelConsole = new System.Windows.Forms.Panel();
            this.listViewConsole = new Sytaria.Misc.SDBListViewErrors();
            this.ConsoleCH1 = new System.Windows.Forms.ColumnHeader();
            this.ConsoleCH2 = new System.Windows.Forms.ColumnHeader();
            this.panelHeader = new System.Windows.Forms.Panel();
            this.buttonConsoleClose = new System.Windows.Forms.Button();
            this.labelConsoleTitle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVariables)).BeginInit();
            this.splitContainerVariables.Panel1.SuspendLayout();
            this.splitContainerVariables.Panel2.SuspendLayout();
            this.splitContainerVariables.SuspendLayout();
            this.tabControlStudyWorkbook.SuspendLayout();
            this.tabPageStudyVariables.SuspendLayout();
            this.tabPageStudyModels.SuspendLayout();
            this.tabPageStudyRequests.SuspendLayout();
            this.panelConsole.SuspendLayout();
            this.panelHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerVariables
            // 
            resources.ApplyResources(this.splitContainerVariables, "splitContainerVariables");
            this.splitContainerVariables.Name = "splitContainerVariables";
            // 
            // splitContainerVariables.Panel1
            // 
            this.splitContainerVariables.Panel1.Controls.Add(this.sdbVariablesEditor);
            // 
            // splitContainerVariables.Panel2
            // 
            this.splitContainerVariables.Panel2.Controls.Add(this.ucDataEntryPanel);
            this.splitContainerVariables.Panel2Collapsed = true;
            // 
            // sdbVariablesEditor
            // 
            resources.ApplyResources(this.sdbVariablesEditor, "sdbVariablesEditor");
            this.sdbVariablesEditor.Name = "sdbVariablesEditor";
            this.sdbVariablesEditor.study = null;
            // 
            // ucDataEntryPanel
            // 
            resources.ApplyResources(this.ucDataEntryPanel, "ucDataEntryPanel");
            this.ucDataEntryPanel.Name = "ucDataEntryPanel";
            // 
            // tabControlStudyWorkbook
            // 
            resources.ApplyResources(this.tabControlStudyWorkbook, "tabControlStudyWorkbook");
            this.tabControlStudyWorkbook.Controls.Add(this.tabPageStudyVariables);
            this.tabControlStudyWorkbook.Controls.Add(this.tabPageStudyModels);
            this.tabControlStudyWorkbook.Controls.Add(this.tabPageStudyRequests);
            this.tabControlStudyWorkbook.ImageList = this.imageListModels;
            this.tabControlStudyWorkbook.Name = "tabControlStudyWorkbook";
            this.tabControlStudyWorkbook.SelectedIndex = 0;
            this.tabControlStudyWorkbook.SelectedIndexChanged += new System.EventHandler(this.tabControlStudyWorkbook_SelectedIndexChanged);
            // 
            // tabPageStudyVariables
            // 
            this.tabPageStudyVariables.Controls.Add(this.splitContainerVariables);
            resources.ApplyResources(this.tabPageStudyVariables, "tabPageStudyVariables");
            this.tabPageStudyVariables.Name = "tabPageStudyVariables";
            // 
            // tabPageStudyModels
            // 
            this.tabPageStudyModels.Controls.Add(this.sdbModelsEditor);
            resources.ApplyResources(this.tabPageStudyModels, "tabPageStudyModels");
            this.tabPageStudyModels.Name = "tabPageStudyModels";
            // 
            // sdbModelsEditor
            // 
            resources.ApplyResources(this.sdbModelsEditor, "sdbModelsEditor");
            this.sdbModelsEditor.Name = "sdbModelsEditor";
            // 
            // tabPageStudyRequests
            // 
            this.tabPageStudyRequests.Controls.Add(this.sdbRequestPanel);
            resources.ApplyResources(this.tabPageStudyRequests, "tabPageStudyRequests");
            this.tabPageStudyRequests.Name = "tabPageStudyRequests";
            // 
            // sdbRequestPanel
            // 
            this.sdbRequestPanel.currentFolder = null;
            this.sdbRequestPanel.currentRequest = null;
            resources.ApplyResources(this.sdbRequestPanel, "sdbRequestPanel");
            this.sdbRequestPanel.Name = "sdbRequestPanel";
            // 
            // imageListModels
            // 
            this.imageListModels.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListModels.ImageStream")));
            this.imageListModels.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListModels.Images.SetKeyName(0, "");
            this.imageListModels.Images.SetKeyName(1, "");
            // 
            // openFileDialogStudyPreview
            // 
            this.openFileDialogStudyPreview.Multiselect = true;
            // 
            // columnHeader17
            // 
            resources.ApplyResources(this.columnHeader17, "columnHeader17");
            // 
            // columnHeader18
            // 
            resources.ApplyResources(this.columnHeader18, "columnHeader18");
            // 
            // columnHeader19
            // 
            resources.ApplyResources(this.columnHeader19, "columnHeader19");
            // 
            // columnHeader20
            // 
            resources.ApplyResources(this.columnHeader20, "columnHeader20");
            // 
            // columnHeader21
            // 
            resources.ApplyResources(this.columnHeader21, "columnHeader21");
            // 
            // columnHeader22
            // 
            resources.ApplyResources(this.columnHeader22, "columnHeader22");
            // 
            // columnHeader23
            // 
            resources.ApplyResources(this.columnHeader23, "columnHeader23");
            // 
            // columnHeader24
            // 
            resources.ApplyResources(this.columnHeader24, "columnHeader24");
            // 
            // mainMenuStudyWorkbook
            // 
            this.mainMenuStudyWorkbook.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItemEdition,
            this.menuItemTools,
            this.menuItemUtilities});
            // 
            // menuItemFile
            // 
            this.menuItemFile.Index = 0;
            this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemWorkbookClose,
            this.menuItem7,
            this.menuItemWorkbookSave,
            this.menuItemWorkbookSaveAs});
            this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
            resources.ApplyResources(this.menuItemFile, "menuItemFile");
            // 
            // menuItemWorkbookClose
            // 
            this.menuItemWorkbookClose.Index = 0;
            this.menuItemWorkbookClose.MergeOrder = 5;
            this.menuItemWorkbookClose.Tag = "CloseStudy";
            resources.ApplyResources(this.menuItemWorkbookClose, "menuItemWorkbookClose");
            this.menuItemWorkbookClose.Click += new System.EventHandler(this.menuItemWorkbookClose_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 1;
            this.menuItem7.MergeOrder = 6;
            resources.ApplyResources(this.menuItem7, "menuItem7");
            // 
            // menuItemWorkbookSave
            // 
            this.menuItemWorkbookSave.Index = 2;
            this.menuItemWorkbookSave.MergeOrder = 7;
            this.menuItemWorkbookSave.Tag = "SaveStudy";
            resources.ApplyResources(this.menuItemWorkbookSave, "menuItemWorkbookSave");
            this.menuItemWorkbookSave.Click += new System.EventHandler(this.menuItemWorkbookSave_Click);
            // 
            // menuItemWorkbookSaveAs
            // 
            this.menuItemWorkbookSaveAs.Index = 3;
            this.menuItemWorkbookSaveAs.MergeOrder = 8;
            this.menuItemWorkbookSaveAs.Tag = "SaveStudyAs";
            resources.ApplyResources(this.menuItemWorkbookSaveAs, "menuItemWorkbookSaveAs");
            this.menuItemWorkbookSaveAs.Click += new System.EventHandler(this.menuItemWorkbookSaveAs_Click);
            // 
            // menuItemEdition
            // 
            this.menuItemEdition.Index = 1;
            this.menuItemEdition.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemInsert,
            this.menuItemDelete,
            this.menuItemDuplicate,
            this.menuItem8,
            this.menuItemCopy,
            this.menuItemPaste,
            this.menuItem5,
            this.menuItemMoveUp,
            this.menuItemMoveDown});
            this.menuItemEdition.MergeOrder = 1;
            resources.ApplyResources(this.menuItemEdition, "menuItemEdition");
            // 
            // menuItemInsert
            // 
            this.menuItemInsert.Index = 0;
            resources.ApplyResources(this.menuItemInsert, "menuItemInsert");
            this.menuItemInsert.Click += new System.EventHandler(this.menuItemInsert_Click);
            // 
            // menuItemDelete
            // 
            this.menuItemDelete.Index = 1;
            resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
            this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
            // 
            // menuItemDuplicate
            // 
            this.menuItemDuplicate.Index = 2;
            resources.ApplyResources(this.menuItemDuplicate, "menuItemDuplicate");
            this.menuItemDuplicate.Click += new System.EventHandler(this.menuItemDuplicate_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 3;
            resources.ApplyResources(this.menuItem8, "menuItem8");
            // 
            // menuItemCopy
            // 
            this.menuItemCopy.Index = 4;
            resources.ApplyResources(this.menuItemCopy, "menuItemCopy");
            this.menuItemCopy.Click += new System.EventHandler(this.menuItemCopy_Click);
            // 
            // menuItemPaste
            // 
            this.menuItemPaste.Index = 5;
            resources.ApplyResources(this.menuItemPaste, "menuItemPaste");
            this.menuItemPaste.Click += new System.EventHandler(this.menuItemPaste_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 6;
            resources.ApplyResources(this.menuItem5, "menuItem5");
            // 
            // menuItemMoveUp
            // 
            this.menuItemMoveUp.Index = 7;
            resources.ApplyResources(this.menuItemMoveUp, "menuItemMoveUp");
            this.menuItemMoveUp.Click += new System.EventHandler(this.menuItemMoveUp_Click);
            // 
            // menuItemMoveDown
            // 
            this.menuItemMoveDown.Index = 8;
            resources.ApplyResources(this.menuItemMoveDown, "menuItemMoveDown");
            this.menuItemMoveDown.Click += new System.EventHandler(this.menuItemMoveDown_Click);
            // 
            // menuItemTools
            // 
            this.menuItemTools.Index = 2;
            this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemStudyImport,
            this.menuItemExternalTables,
            this.menuItemFormatFromData,
            this.menuItemResetCache,
            this.menuItem11,
            this.menuItemPreferences,
            this.menuItemTablePageSettings,
            this.menuItemStudyProperties,
            this.DefaultLabelsFont});
            this.menuItemTools.MergeOrder = 2;
            this.menuItemTools.MergeType = System.Windows.Forms.MenuMerge.Replace;
            resources.ApplyResources(this.menuItemTools, "menuItemTools");
            // 
            // menuItemStudyImport
            // 
            this.menuItemStudyImport.Index = 0;
            this.menuItemStudyImport.Tag = "ImportStudy";
            resources.ApplyResources(this.menuItemStudyImport, "menuItemStudyImport");
            this.menuItemStudyImport.Click += new System.EventHandler(this.menuItemStudyImport_Click);
            // 
            // menuItemExternalTables
            // 
            this.menuItemExternalTables.Index = 1;
            this.menuItemExternalTables.Tag = "ExternalTables";
            resources.ApplyResources(this.menuItemExternalTables, "menuItemExternalTables");
            this.menuItemExternalTables.Click += new System.EventHandler(this.menuItemExternalTables_Click);
            // 
            // menuItemFormatFromData
            // 
            this.menuItemFormatFromData.Index = 2;
            this.menuItemFormatFromData.Tag = "CreateFormatsFromData";
            resources.ApplyResources(this.menuItemFormatFromData, "menuItemFormatFromData");
            this.menuItemFormatFromData.Click += new System.EventHandler(this.menuItemFormatFromData_Click);
            // 
            // menuItemResetCache
            // 
            this.menuItemResetCache.Index = 3;
            this.menuItemResetCache.Tag = "ResetCache";
            resources.ApplyResources(this.menuItemResetCache, "menuItemResetCache");
            this.menuItemResetCache.Click += new System.EventHandler(this.menuItemResetCache_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Index = 4;
            resources.ApplyResources(this.menuItem11, "menuItem11");
            // 
            // menuItemPreferences
            // 
            this.menuItemPreferences.Index = 5;
            this.menuItemPreferences.Tag = "Preferences";
            resources.ApplyResources(this.menuItemPreferences, "menuItemPreferences");
            this.menuItemPreferences.Click += new System.EventHandler(this.menuItemPreferences_Click);
            // 
            // menuItemTablePageSettings
            // 
            this.menuItemTablePageSettings.Index = 6;
            this.menuItemTablePageSettings.Tag = "TablePageSettings";
            resources.ApplyResources(this.menuItemTablePageSettings, "menuItemTablePageSettings");
            this.menuItemTablePageSettings.Click += new System.EventHandler(this.menuItemTablePageSettings_Click);
            // 
            // menuItemStudyProperties
            // 
            this.menuItemStudyProperties.Index = 7;
            this.menuItemStudyProperties.Tag = "Properties";
            resources.ApplyResources(this.menuItemStudyProperties, "menuItemStudyProperties");
            this.menuItemStudyProperties.Click += new System.EventHandler(this.menuItemWorkbookRename2_Click);
            // 
            // DefaultLabelsFont
            // 
            this.DefaultLabelsFont.Index = 8;
            resources.ApplyResources(this.DefaultLabelsFont, "DefaultLabelsFont");
            this.DefaultLabelsFont.Click += new System.EventHandler(this.DefaultLabelsFont_Click);
            // 
            // menuItemUtilities
            // 
            this.menuItemUtilities.Index = 3;
            this.menuItemUtilities.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPreview,
            this.menuItemDataEntry,
            this.menuItemExportData,
            this.menuItemWeoghtingFactor,
            this.menuItemFrequency,
            this.menuItemRescutModelBuilding,
            this.menuItemRescutModelUsing,
            this.menuItemSimulation,
            this.menuItemReports,
            this.menuItemExportStudyImage});
            this.menuItemUtilities.MergeOrder = 3;
            resources.ApplyResources(this.menuItemUtilities, "menuItemUtilities");
            // 
            // menuItemPreview
            // 
            this.menuItemPreview.Index = 0;
            this.menuItemPreview.RadioCheck = true;
            resources.ApplyResources(this.menuItemPreview, "menuItemPreview");
            this.menuItemPreview.Click += new System.EventHandler(this.menuItemStudyPreview_Click);
            // 
            // menuItemDataEntry
            // 
            this.menuItemDataEntry.Index = 1;
            this.menuItemDataEntry.Tag = "DataEntry";
            resources.ApplyResources(this.menuItemDataEntry, "menuItemDataEntry");
            this.menuItemDataEntry.Click += new System.EventHandler(this.menuItemDataEntry_Click);
            // 
            // menuItemExportData
            // 
            this.menuItemExportData.Index = 2;
            this.menuItemExportData.Tag = "ExportData";
            resources.ApplyResources(this.menuItemExportData, "menuItemExportData");
            this.menuItemExportData.Click += new System.EventHandler(this.menuItemExportRequests_Click);
            // 
            // menuItemWeoghtingFactor
            // 
            this.menuItemWeoghtingFactor.Index = 3;
            this.menuItemWeoghtingFactor.Tag = "WeightingFactor";
            resources.ApplyResources(this.menuItemWeoghtingFactor, "menuItemWeoghtingFactor");
            this.menuItemWeoghtingFactor.Click += new System.EventHandler(this.menuItemRectificationRequests_Click);
            // 
            // menuItemFrequency
            // 
            this.menuItemFrequency.Index = 4;
            this.menuItemFrequency.Tag = "FrequencyTable";
            resources.ApplyResources(this.menuItemFrequency, "menuItemFrequency");
            this.menuItemFrequency.Click += new System.EventHandler(this.menuItemFrequencyTable_Click);
            // 
            // menuItemRescutModelBuilding
            // 
            this.menuItemRescutModelBuilding.Index = 5;
            this.menuItemRescutModelBuilding.Tag = "PMBuilding";
            resources.ApplyResources(this.menuItemRescutModelBuilding, "menuItemRescutModelBuilding");
            this.menuItemRescutModelBuilding.Click += new System.EventHandler(this.menuItemRescutModelBuilding_Click);
            // 
            // menuItemRescutModelUsing
            // 
            this.menuItemRescutModelUsing.Index = 6;
            this.menuItemRescutModelUsing.Tag = "PMUsing";
            resources.ApplyResources(this.menuItemRescutModelUsing, "menuItemRescutModelUsing");
            this.menuItemRescutModelUsing.Click += new System.EventHandler(this.menuItemRescutModelUsing_Click);
            // 
            // menuItemSimulation
            // 
            this.menuItemSimulation.Index = 7;
            this.menuItemSimulation.Tag = "PMSimulation";
            resources.ApplyResources(this.menuItemSimulation, "menuItemSimulation");
            this.menuItemSimulation.Click += new System.EventHandler(this.menuItemSimulation_Click);
            // 
            // menuItemReports
            // 
            this.menuItemReports.Index = 8;
            resources.ApplyResources(this.menuItemReports, "menuItemReports");
            this.menuItemReports.Click += new System.EventHandler(this.menuItemReports_Click);
            // 
            // menuItemExportStudyImage
            // 
            this.menuItemExportStudyImage.Index = 9;
            this.menuItemExportStudyImage.Tag = "ExportImage";
            resources.ApplyResources(this.menuItemExportStudyImage, "menuItemExportStudyImage");
            this.menuItemExportStudyImage.Click += new System.EventHandler(this.menuItemExportStudyImage_Click);
            // 
            // folderBrowserDialog
            // 
            this.folderBrowserDialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
            // 
            // panelConsole
            // 
            this.panelConsole.BackColor = System.Drawing.SystemColors.Control;
            this.panelConsole.Controls.Add(this.listViewConsole);
            this.panelConsole.Controls.Add(this.panelHeader);
            resources.ApplyResources(this.panelConsole, "panelConsole");
            this.panelConsole.Name = "panelConsole";
            // 
            // listViewConsole
            // 
            this.listViewConsole.AllowReplace = true;
            this.listViewConsole.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ConsoleCH1,
            this.ConsoleCH2});
            this.listViewConsole.DeleteTagEvent = null;
            resources.ApplyResources(this.listViewConsole, "listViewConsole");
            this.listViewConsole.Find = null;
            this.listViewConsole.FullRowSelect = true;
            this.listViewConsole.MeasureItem = null;
            this.listViewConsole.Name = "listViewConsole";
            this.listViewConsole.NewTagEvent = null;
            this.listViewConsole.selectedColumn = 0;
            this.listViewConsole.study = null;
            this.listViewConsole.UseCompatibleStateImageBehavior = false;
            this.listViewConsole.View = System.Windows.Forms.View.Details;
            this.listViewConsole.SelectedIndexChanged += new System.EventHandler(this.listViewConsole_SelectedIndexChanged);
            this.listViewConsole.DoubleClick += new System.EventHandler(this.listViewConsole_DoubleClick);
            // 
            // ConsoleCH1
            // 
            resources.ApplyResources(this.ConsoleCH1, "ConsoleCH1");
            // 
            // ConsoleCH2
            // 
            resources.ApplyResources(this.ConsoleCH2, "ConsoleCH2");
            // 
            // panelHeader
            // 
            this.panelHeader.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelHeader.Controls.Add(this.buttonConsoleClose);
            this.panelHeader.Controls.Add(this.labelConsoleTitle);
            resources.ApplyResources(this.panelHeader, "panelHeader");
            this.panelHeader.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.panelHeader.Name = "panelHeader";
            // 
            // buttonConsoleClose
            // 
            this.buttonConsoleClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonConsoleClose, "buttonConsoleClose");
            this.buttonConsoleClose.Name = "buttonConsoleClose";
            this.buttonConsoleClose.Click += new System.EventHandler(this.buttonConsoleClose_Click);
            // 
            // labelConsoleTitle
            // 
            this.labelConsoleTitle.BackColor = System.Drawing.SystemColors.ActiveCaption;
            resources.ApplyResources(this.labelConsoleTitle, "labelConsoleTitle");
            this.labelConsoleTitle.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelConsoleTitle.Name = "labelConsoleTitle";
            // 
            // FStudyWorkbook
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tabControlStudyWorkbook);
            this.Controls.Add(this.panelConsole);
            this.Menu = this.mainMenuStudyWorkbook;
            this.Name = "FStudyWorkbook";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.FStudyWorkbook_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FStudyWorkbook_Closing);
            this.Deactivate += new System.EventHandler(this.FStudyWorkbook_Deactivate);
            this.Load += new System.EventHandler(this.FStudyWorkbook_Load);
            this.splitContainerVariables.Panel1.ResumeLayout(false);
            this.splitContainerVariables.Panel2.ResumeLayout(false);
            this.splitContainerVariables.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerVariables)).EndInit();
            this.splitContainerVariables.ResumeLayout(false);
            this.tabControlStudyWorkbook.ResumeLayout(false);
            this.tabPageStudyVariables.ResumeLayout(false);
            this.tabPageStudyModels.ResumeLayout(false);
            this.tabPageStudyRequests.ResumeLayout(false);
            this.panelConsole.ResumeLayout(false);
            this.panelHeader.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
        

		/// <summary>
		/// Runs before the form is first shown. The caption is built as "title [number]", e.g.
		/// "Survey [12]". Levels are hidden before the variables editor receives the study. Both
		/// editors are given their references before the three lists are loaded.
		/// </summary>
		private void FStudyWorkbook_Load(object sender, System.EventArgs e)
		{
            this.Text = m_study.title + " [" + m_study.number.ToString() + "]";
            if (!m_study.hasLevels)
            {
                sdbVariablesEditor.HideLevels();
            }
            // The models editor gets a back reference to this workbook before LoadModels fills it.
            this.sdbModelsEditor.WorkBook = this;
            sdbVariablesEditor.study = m_study;
            LoadVariables();
            LoadModels(0);
            LoadFolders();
		}

        private void LoadVariables()
        {
            sdbVariablesEditor.Reload();
        }

        /// <summary>
        /// Passes only the study to the models editor; the index argument does not reach it.
        /// </summary>
        private void LoadModels(int selectedIndex)
        {
            sdbModelsEditor.LoadModels(m_study);
        }
		
        /// <summary>
        /// Reloads the model list and passes selectedModel to the editor, which NewModel uses after
        /// creating a model.
        /// </summary>
        private void LoadModels(SDBModel selectedModel)
        {
            sdbModelsEditor.LoadModels(m_study, selectedModel);
        }

        private void LoadFolders()
        {
            sdbRequestPanel.LoadFolders(m_study);
        }

        /// <summary>
        /// Returns false when there is no study; otherwise returns the study's own Save result.
        /// </summary>
        public bool Save()
        {
            if (m_study != null)
            {
                return m_study.Save();
            }
            return false;
        }

        /// <summary>
        /// Asks for a repository, number and title. Returns false when there is no study or the
        /// dialog is not confirmed with OK; otherwise returns the result of SDBStudy.SaveAs with
        /// the chosen values.
        /// </summary>
        public bool SaveAs()
        {
            if (m_study != null)
            {
                FSaveStudyAsDlg dlg = new FSaveStudyAsDlg(m_study);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    return m_study.SaveAs(dlg.repository, dlg.number, dlg.title);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the study's Check result, or false when there is no study. The variables editor
        /// is refreshed in both cases so its display follows the check.
        /// </summary>
        public bool Build()
        {
            bool ret = false;
            if (m_study != null)
            {
                ret = m_study.Check();
            }
            sdbVariablesEditor.Refresh();
            return ret;
        }



        /// <summary>
        /// Chooses the data file to preview. An existing given path is returned unchanged.
        /// Otherwise the study's existing DefaultDataFile is used; failing that, the first entry of
        /// dataFiles is used, and when that list is empty the user picks files, which replace the
        /// list. In that fallback the result also becomes DefaultDataFile. Example: a missing
        /// "a.dat", no default and dataFiles = [b, c] gives b and stores b as the default. If the
        /// dialog is cancelled, the original value is returned and stored as the default.
        /// </summary>
        private string GetDataFile(string dataFile)
        {
            if (String.IsNullOrEmpty(dataFile) || !File.Exists(dataFile))
            {
                if (!String.IsNullOrEmpty(m_study.DefaultDataFile) && File.Exists(m_study.DefaultDataFile))
                {
                    dataFile = m_study.DefaultDataFile;
                }
                else
                {
                    if (m_study.dataFiles.Count == 0)
                    {
                        if (openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
                        {
                            m_study.dataFiles.Clear();
                            m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
                            dataFile = (string)m_study.dataFiles[0];
                        }
                    }
                    else
                    {
                        dataFile = (string)m_study.dataFiles[0];
                    }
                    m_study.DefaultDataFile = dataFile;
                }
            }

            return dataFile;
        }

        /// <summary>
        /// Does nothing when there is no study. Resolves the file through GetDataFile, starts the
        /// study's preview, checks the preview menu item and refreshes the variables editor. The
        /// console opens only when the preview left errors; after an error-free preview it stays as
        /// it was.
        /// </summary>
        public void StartPreview(string dataFile)
        {
            if (m_study == null) return;
            dataFile = GetDataFile(dataFile);
            m_study.StartPreview(dataFile);
            menuItemPreview.Checked = true;
            sdbVariablesEditor.Refresh();
            if (m_study.errors.Count > 0)
            {
                m_marker.Set(null, 0);
                panelConsole.Visible = true;
                listViewConsole.study = m_study;
                listViewConsole.Reload();
            }
        }

        /// <summary>
        /// Stops the preview, unchecks the menu item and repaints the whole form.
        /// </summary>
        public void EndPreview()
        {
            m_study.EndPreview();
            menuItemPreview.Checked = false;
            this.Refresh();
        }

		/// <summary>
		/// Builds variable formats from the data files. Files are asked for only when the study has
		/// none. If there are still none, for example after a cancelled dialog, it returns before
		/// any check. Variables are checked first, and any error opens the console and returns
		/// before SDBStudy.InitFormats runs.
		/// </summary>
		public void InitFormats()
		{
            // The && stops the dialog from opening when files are already set.
            if (m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
			{
                m_study.dataFiles.Clear();
                m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
			}

            if (m_study.dataFiles.Count == 0)
			{
				return;
			}

			m_study.CheckVariables(true);
			if (m_study.errors.Count > 0)
			{
                m_marker.Set(null, 0);
				this.panelConsole.Visible = true;
				this.listViewConsole.study = m_study;
				this.listViewConsole.Reload();
				return;
			}

			m_study.InitFormats();
            sdbVariablesEditor.Refresh();
        }

        /// <summary>
        /// Returns true when closing must be cancelled. Yes saves and No discards, and both unload
        /// the study, except that a failed save keeps it loaded and the window open. Cancel keeps
        /// the study loaded and the window open.
        /// </summary>
        public bool CloseWorkbook()
        {
            DialogResult answer = DialogResult.No;
            bool cancel = false;
            // The two keys name message resources. An answer other than the three cases below
            // leaves cancel false, so the study is unloaded.
            answer = SDBMessages.DisplayYesNoCancel("Study.OnClose.SaveTitle", "Study.OnClose.SaveQuestion", null);
            switch (answer)
            {
                case DialogResult.Yes:
                    // A failed save cancels the close, so the window stays open and the study
                    // stays loaded.
                    cancel = !m_study.Save();
                    break;
                case DialogResult.No:
                    cancel = false;
                    break;
                case DialogResult.Cancel:
                    cancel = true;
                    break;
            }
            if (!cancel && m_study != null)
            {
                m_study.Unload();
            }
            return cancel;
        }

		/// <summary>
		/// Every close attempt goes through CloseWorkbook, whether it comes from the Close menu
		/// item or the window frame, so the save question is asked each time.
		/// </summary>
		private void FStudyWorkbook_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            e.Cancel = CloseWorkbook();
		}

        


        /// <summary>
        /// Opens the new-model dialog. On OK it reloads the model list and passes the created model
        /// so it can be selected.
        /// </summary>
        public void NewModel()
        {
            FNewModelDlg dlg = new FNewModelDlg(m_study);
            SetLocalDlgParams(dlg);
            if (dlg.Display() == DialogResult.OK)
            {
                LoadModels(dlg.model);
            }
        }

        private void DuplicateModel()
        {
        }

        private void RenameModel()
        {
        }

        /// <summary>
        /// After an import is confirmed with OK, reloads the models and passes the last index,
        /// models.Count - 1.
        /// </summary>
        private void ImportModel()
        {
            FImportModelsDlg dlg = new FImportModelsDlg(m_study);
            SetLocalDlgParams(dlg);
            if (dlg.Display() == DialogResult.OK)
            {
                LoadModels(m_study.models.Count - 1);
            }
        }

        private void comboBoxModels_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void SetLocalDlgParams(Form dlg)
        {
        }


        /// <summary>
        /// Maps the selected tab to the list that edit commands act on: 0 is the variables list, 1
        /// the models editor's active list and 2 the request panel's active list. Any other index,
        /// such as -1 when no tab is selected, gives null, and every caller treats null as nothing
        /// to do.
        /// </summary>
        private SDBListView.SDBListView GetActiveList()
        {
            switch (this.tabControlStudyWorkbook.SelectedIndex)
            {
                case 0:
                    return sdbVariablesEditor.variablesList;
                case 1:
                    return sdbModelsEditor.GetActiveList();
                case 2:
                    return this.sdbRequestPanel.GetActiveList();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Goes from any control to its top-level form, casts that form to FMain and returns its
        /// active MDI child as a workbook. The control must sit inside an FMain. A null active
        /// child gives null, and an active child of another type makes the cast throw.
        /// </summary>
        public static FStudyWorkbook GetWorkbook(Control control)
        {
            return (FStudyWorkbook)((FMain)control.TopLevelControl).ActiveMdiChild;
        }

        /// <summary>
        /// One editor instance shared by all callers, created on first request; the Deactivate
        /// handler closes it.
        /// </summary>
        private FRequestItemVariableEditor m_requestItemVariableEditor = null;
        /// <summary>
        /// Creates the editor on first use as a topmost window and returns that same instance on
        /// later calls.
        /// </summary>
        public FRequestItemVariableEditor GetRequestItemVariableEditor()
        {
            if (m_requestItemVariableEditor == null)
            {
                m_requestItemVariableEditor = new FRequestItemVariableEditor();
                m_requestItemVariableEditor.TopMost = true;
            }
            return m_requestItemVariableEditor;
        }
        


        /// <summary>
        /// Rebuilds the toolbar for the new tab. The request panel is refreshed here when tab 2
        /// opens, and UpdateToolbar refreshes it again for that tab.
        /// </summary>
        private void tabControlStudyWorkbook_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            int selectedIndex = tabControlStudyWorkbook.SelectedIndex;
            UpdateToolbar(selectedIndex);
            if (selectedIndex == 2)
            {
                sdbRequestPanel.Refresh();
            }
        }

        /// <summary>
        /// Asks FMain to show the toolbar configured for the tab. The three flags differ per tab,
        /// the fourth argument is always m_study.IsImage, and only the requests tab passes the
        /// request panel's selected view (the others pass -1). Tabs 0 and 1 move focus to their
        /// editor. Indexes other than 0 to 2 change nothing.
        /// </summary>
        private void UpdateToolbar(int selectedIndex)
        {
            switch (selectedIndex)
            {
                case 0:
                    ((FMain)this.TopLevelControl).ShowWorkbookToolbar(true, true, false, m_study.IsImage, -1);
                    this.sdbVariablesEditor.Focus();
                    break;
                case 1:
                    ((FMain)this.TopLevelControl).ShowWorkbookToolbar(true, false, false, m_study.IsImage, -1);
                    this.sdbModelsEditor.Focus();
                    break;
                case 2:
                    ((FMain)this.TopLevelControl).ShowWorkbookToolbar(true, true, true, m_study.IsImage, this.sdbRequestPanel.selectedIndex);
                    this.sdbRequestPanel.Refresh();
                    break;
            }
        }

		private void menuItemWorkbookClose_Click(object sender, System.EventArgs e)
		{
            this.Close();
		}

        private void menuItemWorkbookSave_Click(object sender, System.EventArgs e)
        {
            Save();
        }

        private void menuItemWorkbookSaveAs_Click(object sender, System.EventArgs e)
        {
            SaveAs();
        }

        /// <summary>
        /// Insert, Delete, MoveUp, MoveDown, Copy and Paste all follow the same steps: get the
        /// active list, forward the command, and do nothing when no list applies.
        /// </summary>
        private void Insert()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Insert();
            }
        }

        private void menuItemInsert_Click(object sender, System.EventArgs e)
        {
            Insert();
        }

        private void Delete()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Delete();
            }
        }

        private void menuItemDelete_Click(object sender, System.EventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// Rebuilds the toolbar for the current tab each time the window gains focus. This pairs
        /// with Deactivate, which hides it.
        /// </summary>
        private void FStudyWorkbook_Activated(object sender, System.EventArgs e)
        {
            UpdateToolbar(tabControlStudyWorkbook.SelectedIndex);
        }

        /// <summary>
        /// The toolbar belongs to the active workbook, so it is hidden when this window loses
        /// focus. The floating request-item editor is closed at the same time. Mono raises this after
        /// a newly shown workbook's Activated, so the toolbar that one set is kept.
        /// </summary>
        private void FStudyWorkbook_Deactivate(object sender, System.EventArgs e)
        {
            // When another workbook has taken focus, ActiveMdiChild already points to it, so the
            // toolbar is hidden only when there is no active child or this one is still active.
            Form active = this.MdiParent.ActiveMdiChild;
            if (active == null || active == this)
                ((FMain)this.MdiParent).HideWorkbookToolbar();
            if (m_requestItemVariableEditor != null)
            {
                m_requestItemVariableEditor.Close();
            }
        }




        private void MoveUp()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.MoveUp();
            }
        }

        private void MoveDown()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.MoveDown();
            }
        }

        private void Copy()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Copy();
            }
        }

        private void menuItemCopy_Click(object sender, System.EventArgs e)
        {
            Copy();
        }

        private void Paste()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Paste();
            }
        }

        private void menuItemPaste_Click(object sender, System.EventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// Dispatches a toolbar button by its position: indexes 0 to 18 map to the commands below,
        /// and any other index does nothing. target is used only by Run (index 9) as the data file
        /// path; null or empty means the study's own files are used.
        /// </summary>
        public void ProcessToolbarButton(int index, string target = null)
        {
            switch (index)
            {
                case 0:  // save
                    Save();
                    break;
                case 1:  // insert
                    Insert();
                    break;
                case 2:  // delete
                    Delete();
                    break;
                case 3: // duplicate
                    Duplicate();
                    break;
                case 4:  // copy
                    Copy();
                    break;
                case 5:  // paste
                    Paste();
                    break;
                case 6:  // up
                    MoveUp();
                    break;
                case 7:  // down
                    MoveDown();
                    break;
                case 8:  // check
                    Check();
                    break;
                case 9:  // run
                    Run(target);
                    break;
                 case 10: // back
                     Back();
                    break;
                 case 11: // table preview
                     RequestPreview();
                    break;
                 case 12: // table settings
                     TableSettings();
                    break;
                 case 13: // page settings
                     PageSettings();
                    break;
                 case 14: // page index
                     PageIndex();
                    break;
                 case 15: //  print preview
                     PrintPreviewRequest();
                    break;
                 case 16: // print
                     PrintRequest();
                    break;
                 case 17: // export
                    Export();
                    break;
                case 18:
                    DefineFileStructure();
                    break;
            }
        }

        /// <summary>
        /// Import acts on the list of the current tab, the same way as the other edit commands.
        /// </summary>
        private void menuItemStudyImport_Click(object sender, System.EventArgs e)
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Import();
            }
        }

        /// <summary>
        /// Public so that toolbar index 3 can call it; the Duplicate menu handler repeats the same
        /// lookup.
        /// </summary>
        public void Duplicate()
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Duplicate();
            }
        }

        private void menuItemDuplicate_Click(object sender, System.EventArgs e)
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.Duplicate();
            }
        }

        private void menuItemMoveUp_Click(object sender, System.EventArgs e)
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.MoveUp();
            }
        }

        private void menuItemMoveDown_Click(object sender, System.EventArgs e)
        {
            SDBListView.SDBListView list = this.GetActiveList();
            if (list != null)
            {
                list.MoveDown();
            }
        }

        /// <summary>
        /// Clears the marker, runs the checks suited to the current tab and then always opens the
        /// console, even when no errors were found. On the requests tab, views 1 and 2 check
        /// currentRequest. View 0 checks the current folder or each selected request, depending on
        /// the active list's Tag. Every request check is preceded by a variables check with true
        /// and a models check with false.
        /// </summary>
        public void Check()
        {
            m_marker.Set(null, 0);
            switch (this.tabControlStudyWorkbook.SelectedIndex)
            {
                case 0: // variables
                    m_study.CheckVariables(true);
                    break;
                case 1: // models
                    m_study.CheckModels(true);
                    break;
                case 2:
                    if ((sdbRequestPanel.selectedIndex == 1) || (sdbRequestPanel.selectedIndex == 2))
                    {
                        m_study.CheckVariables(true);
                        m_study.CheckModels(false);
                        sdbRequestPanel.currentRequest.Check();
                    }
                    else if (sdbRequestPanel.selectedIndex == 0)
                    {
                        SDBListView.SDBListView list = sdbRequestPanel.GetActiveList();
                        // If the active list is missing or has no Tag, only the marker reset and
                        // the console reload happen.
                        if ((list != null) && (list.Tag != null))
                        {
                            if ((list.Tag as string).Equals("folders"))
                            {
                                m_study.CheckVariables(true);
                                m_study.CheckModels(false);
                                sdbRequestPanel.currentFolder.Check();
                            }
                            else if ((list.Tag as string).Equals("requests"))
                            {
                                m_study.CheckVariables(true);
                                m_study.CheckModels(false);
                                foreach (System.Windows.Forms.ListViewItem item in list.SelectedItems)
                                {
                                    // Each item's Tag wraps a data object; a "requests" list is
                                    // expected to hold an SDBRequest in every selected item.
                                    SDBListViewItemWrapper wrapper = item.Tag as SDBListViewItemWrapper;
                                    SDBRequest request = (SDBRequest)wrapper.data;
                                    request.Check();
                                }
                            }
                        }
                    }
                    break;
            }

            panelConsole.Visible = true;
            listViewConsole.study = m_study;
            listViewConsole.Reload();
        }

        /// <summary>
        /// Executes the work of the current tab. Tab 0 starts a preview with dataFile, tab 1 does
        /// nothing, and tab 2 builds a file list and runs requests or folders. A non-empty dataFile
        /// becomes the only file. Otherwise the study's dataFiles are copied, after asking for
        /// files when there are none. Nothing is executed while checks leave entries in
        /// m_study.errors.
        /// </summary>
        public void Run(string dataFile)
        {
            System.Collections.ArrayList dataFiles;
            switch (this.tabControlStudyWorkbook.SelectedIndex)
            {
                case 0:  // variables
                    StartPreview(dataFile);
                    break;
                case 1: // models
                    break;
                case 2: // requests
                    dataFiles = new System.Collections.ArrayList();

                    if (!String.IsNullOrEmpty(dataFile))
                    {
                        dataFiles.Add(dataFile);
                    }
                    else
                    {
                        if (m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
                        {
                            m_study.dataFiles.Clear();
                            m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
                        }
                        dataFiles.AddRange(m_study.dataFiles);
                    }
                    if ((sdbRequestPanel.selectedIndex == 1) || (sdbRequestPanel.selectedIndex == 2))
                    {
                        m_study.CheckVariables(true);
                        m_study.CheckModels(false);
                        sdbRequestPanel.currentRequest.Check();
                        // Execution requires an empty error list after all three checks, and
                        // ResetScripts is called just before each Execute.
                        if (m_study.errors.Count == 0)
                        {
                            m_study.ResetScripts();
                            sdbRequestPanel.currentRequest.Execute(dataFiles, "");
                        }
                        sdbRequestPanel.Refresh();
                    }
                    else if (sdbRequestPanel.selectedIndex == 0)
                    {
                        SDBListView.SDBListView list = sdbRequestPanel.GetActiveList();
                        if ((list != null) && (list.Tag != null))
                        {
                            if ((list.Tag as string).Equals("folders"))
                            {
                                m_study.CheckVariables(true);
                                m_study.CheckModels(false);
                                // The error test comes after each folder's own check, so each
                                // selected folder runs only if the error list is empty at that
                                // point.
                                foreach (System.Windows.Forms.ListViewItem item in list.SelectedItems)
                                {
                                    SDBListViewItemWrapper wrapper = item.Tag as SDBListViewItemWrapper;
                                    SDBRequestFolder folder = (SDBRequestFolder)wrapper.data;
                                    folder.Check();
                                    if (m_study.errors.Count == 0)
                                    {
                                        folder.Execute(dataFiles);
                                    }
                                }
                            }
                            else if ((list.Tag as string).Equals("requests"))
                            {
                                m_study.CheckVariables(true);
                                m_study.CheckModels(false);
                                // Variables and models must pass before any selected request is
                                // looked at. Each request then runs only if the error list is
                                // still empty after its own check.
                                if (m_study.errors.Count == 0)
                                {
                                    foreach (System.Windows.Forms.ListViewItem item in list.SelectedItems)
                                    {
                                        SDBListViewItemWrapper wrapper = item.Tag as SDBListViewItemWrapper;
                                        SDBRequest request = (SDBRequest)wrapper.data;
                                        request.Check();
                                        if (m_study.errors.Count == 0)
                                        {
                                            m_study.ResetScripts();
                                            request.Execute(dataFiles, "");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
        }

        private void buttonConsoleClose_Click(object sender, System.EventArgs e)
        {
            panelConsole.Visible = false;
        }

        /// <summary>
        /// Same steps as the error branches elsewhere: clear the marker, show the panel, assign the
        /// study and reload the list.
        /// </summary>
        private void showConsole()
        {
            m_marker.Set(null, 0);
            panelConsole.Visible = true;
            listViewConsole.study = m_study;
            listViewConsole.Reload();
        }

        /// <summary>
        /// Runs on both selection change and double click. Clears the marker, then for the first
        /// selected error switches to the tab that owns its type and lets that editor place the
        /// marker. VARIABLE goes to tab 0, MODELITEM to tab 1, and the three request types to tab
        /// 2; any other type only clears the marker.
        /// </summary>
        private void Locate()
        {
            m_marker.Set(null, 0);
            if (listViewConsole.SelectedItems.Count > 0)
            {
                SDBErrorWrapper lvwrp = (SDBErrorWrapper)this.listViewConsole.SelectedItems[0].Tag;
                SDBError error = (SDBError)lvwrp.data;
                switch (error.type)
                {
                    case EErrorType.VARIABLE:
                        this.tabControlStudyWorkbook.SelectedIndex = 0;
                        this.sdbVariablesEditor.Locate(m_marker, error);
                        break;
                    case EErrorType.MODELITEM:
                        this.tabControlStudyWorkbook.SelectedIndex = 1;
                        this.sdbModelsEditor.Locate(m_marker, error);
                        break;
                    case EErrorType.REQUESTWEIGHT:
                    case EErrorType.REQUESTUNIVERSE:
                    case EErrorType.REQUESTITEM:
                        this.tabControlStudyWorkbook.SelectedIndex = 2;
                        this.sdbRequestPanel.Locate(m_marker, error);
                        break;
                }
                // A tab change runs UpdateToolbar, which focuses an editor on tabs 0 and 1, so
                // focus is handed back to the console list here.
                this.listViewConsole.Focus();
            }
        }

        private void listViewConsole_DoubleClick(object sender, System.EventArgs e)
        {
            Locate();
        }

        private void listViewConsole_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Locate();
        }

        /// <summary>
        /// Saves the study before switching the request panel back to view 0.
        /// </summary>
        public void Back()
        {
            m_study.Save();
            this.sdbRequestPanel.DisplayPanel(0);
        }

        public void RequestPreview()
        {
            this.sdbRequestPanel.Preview();
        }

        /// <summary>
        /// Acts only while the request panel is visible. In views 1 and 2 the dialog edits
        /// currentRequest's settings directly. Otherwise it edits the settings of the first
        /// selected request and, on OK, copies them with InitFrom(0, ...) into every selected
        /// request, including the first. View 2 is refreshed whatever the dialog result.
        /// </summary>
        public void TableSettings()
        {
            if (this.sdbRequestPanel.Visible)
            {
                ArrayList requests = new ArrayList();
                SDBTableSettingsData settings = null;
                if ((this.sdbRequestPanel.selectedIndex == 1) || (this.sdbRequestPanel.selectedIndex == 2))
                {
                    settings = this.sdbRequestPanel.currentRequest.tableSettingsData;
                }
                else
                {
                    this.sdbRequestPanel.SelectedRequests(requests);
                    // When no requests are selected, settings stays null and no dialog opens.
                    if (requests.Count > 0)
                    {
                        settings = (requests[0] as SDBRequest).tableSettingsData;
                    }
                }
                if (settings != null)
                {
                    FTableSettingsDlg dlg = new FTableSettingsDlg(FTableSettingsDlg.startupPage.table, settings, this.sdbRequestPanel);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        if (requests.Count > 0)
                        {
                            foreach (SDBRequest request in requests)
                            {
                                request.tableSettingsData.InitFrom(0, settings);
                            }
                        }
                    }
                }
                if (this.sdbRequestPanel.selectedIndex == 2)
                {
                    this.sdbRequestPanel.Refresh();
                }
            }
        }

        /// <summary>
        /// Like TableSettings, but the dialog opens on its page section. Outside views 1 and 2 it
        /// edits the first request of the current folder and, on OK, copies the result with
        /// InitFrom(1, ...) into every request of that folder, not only the selected ones.
        /// </summary>
        public void PageSettings()
        {
            if (this.sdbRequestPanel.Visible)
            {
                bool copyToFolder = false;
                SDBTableSettingsData settings = null;
                if ((this.sdbRequestPanel.selectedIndex == 1) || (this.sdbRequestPanel.selectedIndex == 2))
                {
                    settings = this.sdbRequestPanel.currentRequest.tableSettingsData;
                }
                else
                {
                    if ((this.sdbRequestPanel.currentFolder !=null) && (this.sdbRequestPanel.currentFolder.requests.Count > 0))
                    {
                        settings = (this.sdbRequestPanel.currentFolder.requests[0] as SDBRequest).tableSettingsData;
                    }
                    // Set even when the folder is empty or missing. The copy loop runs only when
                    // settings is non-null, which requires at least one request.
                    copyToFolder = true;
                }
                if (settings != null)
                {
                    FTableSettingsDlg dlg = new FTableSettingsDlg(FTableSettingsDlg.startupPage.page, settings, this.sdbRequestPanel);
                    if (dlg.ShowDialog() == DialogResult.OK && copyToFolder)
                    {
                        foreach (SDBRequest request in this.sdbRequestPanel.currentFolder.requests)
                        {
                                request.tableSettingsData.InitFrom(1, settings);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Opens the table index dialog only in views 1 and 2, using currentRequest's settings;
        /// other views do nothing.
        /// </summary>
        public void PageIndex()
        {
            if (this.sdbRequestPanel.Visible)
            {
                if ((this.sdbRequestPanel.selectedIndex == 1) || (this.sdbRequestPanel.selectedIndex == 2))
                {
                    FTableIndexDlg dlg = new FTableIndexDlg(this.sdbRequestPanel.currentRequest.tableSettingsData);
                    dlg.ShowDialog();
                }
            }
        }

        public void PrintPreviewRequest()
        {
            this.sdbRequestPanel.PrintPreview();
        }

        public void PrintRequest()
        {
            this.sdbRequestPanel.Print();
        }

        public void Export()
        {
            this.sdbRequestPanel.Export();
        }

        public void DefineFileStructure()
        {
            FFileStructureDlg dlg = new FFileStructureDlg(m_study);
            dlg.ShowDialog();
        }

        private void menuItemWorkbookRename_Click(object sender, System.EventArgs e)
        {
            FRenameStudy dlg = new FRenameStudy(m_study);
            dlg.ShowDialog();
        }

		/// <summary>
		/// Wired to the Properties menu item. After the dialog the caption is rebuilt in the same
		/// way as in Load, whatever the dialog result.
		/// </summary>
		private void menuItemWorkbookRename2_Click(object sender, System.EventArgs e)
		{
            FRenameStudy dlg = new FRenameStudy(m_study);
            dlg.ShowDialog();
            this.Text = m_study.title + " [" + m_study.number.ToString() + "]";
		}

		private void menuItemPreferences_Click(object sender, System.EventArgs e)
		{
			FPreferences dlg = new FPreferences();
			dlg.ShowDialog();
		}

		private void domainUpDownPages_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
		}

		private void domainUpDownPages_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void menuItemTablePageSettings_Click(object sender, System.EventArgs e)
		{
			FTablePageModelsManager dlg = new FTablePageModelsManager();
			dlg.ShowDialog();
		}

		private void menuItemExternalTables_Click(object sender, System.EventArgs e)
		{
			// Passes m_study by ref, so the dialog can replace the study that this form holds.
			Sytaria.Study.FExternalTablesDlg dlg = new Sytaria.Study.FExternalTablesDlg(ref m_study);
			dlg.ShowDialog();
        }

        private void menuItemFormatFromData_Click(object sender, System.EventArgs e)
        {
            InitFormats();
        }

		/// <summary>
		/// The menu check mark serves as the preview state: checked ends the preview, and unchecked
		/// starts one with null so that GetDataFile chooses the file.
		/// </summary>
		private void menuItemStudyPreview_Click(object sender, System.EventArgs e)
		{
      if (menuItemPreview.Checked)
      {
        EndPreview();
      }
      else
      {
        StartPreview(null);
      }
      this.Refresh();
		}

		private void menuItemExportRequests_Click(object sender, System.EventArgs e)
		{
			Sytaria.Export.FExportRequestDlg dlg = new Sytaria.Export.FExportRequestDlg(m_study);
			dlg.ShowDialog();
		}

		private void menuItemRectificationRequests_Click(object sender, System.EventArgs e)
		{
			FRectificationRequestDlg dlg = new FRectificationRequestDlg(m_study);
			dlg.ShowDialog();
        }

        private void menuItemResetCache_Click(object sender, System.EventArgs e)
        {
            SDBCacheManager.ResetCache(m_study);
        }

        /// <summary>
        /// Builds and shows tables only after OK with a non-empty selection. Files are asked for
        /// only when the study has none. The builder then runs over the study's dataFiles, and the
        /// viewer receives the same selection list that the builder was given.
        /// </summary>
        private void menuItemFrequencyTable_Click(object sender, System.EventArgs e)
        {
            Sytaria.FrequencyTable.FFrequencyTable dlg = new Sytaria.FrequencyTable.FFrequencyTable(m_study);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                ArrayList selection = dlg.Selection;
                if (selection.Count > 0)
                {
                    if (m_study.dataFiles.Count == 0 && openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
                    {
                        m_study.dataFiles.Clear();
                        m_study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
                    }
                    Sytaria.FrequencyTable.SDBFrequencyTableBuilder builder = new Sytaria.FrequencyTable.SDBFrequencyTableBuilder(m_study, selection);
                    builder.Execute(m_study.dataFiles);
                    Sytaria.FrequencyTable.FFrequencyTableViewer viewer = new Sytaria.FrequencyTable.FFrequencyTableViewer(selection);
                    viewer.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The three handlers that open FRescutModelRequestDlg differ only in the menu item text,
        /// the study's request collection and the new/update dialog they pass.
        /// </summary>
        private void menuItemRescutModelBuilding_Click(object sender, System.EventArgs e)
        {
            FRescutModelRequestDlg dlg = new FRescutModelRequestDlg(menuItemRescutModelBuilding.Text, m_study, m_study.RescutModelBuildingRequests, new FNewUpdateRescutModelBuildingRequestDlg());
            dlg.ShowDialog();
        }

        private void menuItemRescutModelUsing_Click(object sender, System.EventArgs e)
        {
            FRescutModelRequestDlg dlg = new FRescutModelRequestDlg(menuItemRescutModelUsing.Text, m_study, m_study.RescutModelUsingRequests, new FNewUpdateRescutModelUsingRequestDlg());
            dlg.ShowDialog();
        }

        private void menuItemExportStudyImage_Click(object sender, System.EventArgs e)
        {
            Sytaria.Study.FExportRequestDlg dlg = new Sytaria.Study.FExportRequestDlg(m_study);
            dlg.ShowDialog();
        }

        private void menuItemReports_Click(object sender, System.EventArgs e)
        {
            FReportsDlg dlg = new FReportsDlg(m_study);
            dlg.ShowDialog();
        }

        /// <summary>
        /// Fills the dialog with the stored default label font. On OK each font property is written
        /// into the SDBFontData read from preferences, and the preferences are then saved. The size
        /// is truncated to int, so 10.5 pt is stored as 10.
        /// </summary>
        private void DefaultLabelsFont_Click(object sender, System.EventArgs e)
        {
            FontDialog dlg = new FontDialog();
            dlg.Font = new Sytaria.SDBGraphics.SDBFont(SDBPreferences.instance.DefaultLabelFont).font;
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                Sytaria.SDBGraphics.SDBFontData data = SDBPreferences.instance.DefaultLabelFont;
                data.bold = dlg.Font.Bold;
                data.italic = dlg.Font.Italic;
                data.family = dlg.Font.Name;
                data.size = (int)dlg.Font.Size;
                data.underline = dlg.Font.Underline;
                data.strikeOut = dlg.Font.Strikeout;

                SDBPreferences.instance.Save();
            }
        }

        private void menuItemSimulation_Click(object sender, System.EventArgs e)
        {
            FRescutModelRequestDlg dlg = new FRescutModelRequestDlg(menuItemSimulation.Text, m_study, m_study.RescutModelSimulationRequests, new FNewUpdateRescutModelSimulationRequestDlg());
            dlg.ShowDialog();
        }

        /// <summary>
        /// Checks variables with false. If errors remain, a message is shown and the panel stays
        /// collapsed; otherwise Panel2 opens, the menu item is checked and the wizard is
        /// initialised with the study and the variables editor.
        /// </summary>
        private void StartDataEntry()
        {
            m_study.CheckVariables(false);
            if (m_study.errors.Count > 0)
            {
                MessageBox.Show(SDBMessages.GetMessage("Study.Errors.HasErrors"));
            }
            else
            {
                splitContainerVariables.Panel2Collapsed = false;
                this.menuItemDataEntry.Checked = true;
                ucDataEntryPanel.Init(m_study, sdbVariablesEditor);
            }
        }

        /// <summary>
        /// Collapses the wizard panel and clears the menu check mark, reversing the visible steps
        /// of StartDataEntry.
        /// </summary>
        private void EndDataEntry()
        {
            splitContainerVariables.Panel2Collapsed = true;
            menuItemDataEntry.Checked = false;
        }

        private void menuItemDataEntry_Click(object sender, System.EventArgs e)
        {
        }
               
       
    }
}
