/*
 * Main MDI window: it builds the menus and toolbar, shows a splash screen on its own thread, and
 * hides every menu item and toolbar button whose Tag the permission check rejects. It opens each
 * study as an FStudyWorkbook child, whether the study is created or imported through FNewStudyDlg,
 * loaded from disk, picked from the recent list or passed in at startup. A five-slot recent menu
 * is kept in step with SDBStudyHistory through its Update event. Toolbar clicks are dispatched by
 * button image index: the first two are handled here and the rest go to the active workbook.
 * ShowWorkbookToolbar and HideWorkbookToolbar set which workbook buttons are visible, and
 * FMain_Load starts with them hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;


using Sytaria.SDBGraphics;
using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;


namespace Sytaria
{
	/// <summary>
	/// RÃ©sume de FMain.
	/// </summary>
	public class FMain : System.Windows.Forms.Form
	{ 
		private System.Windows.Forms.MainMenu			mainMenu;
		private System.Windows.Forms.MenuItem			menuItemFile;
		private System.Windows.Forms.MenuItem			menuItemNewStudy;
		private System.Windows.Forms.MenuItem			menuItemOpenStudy;
		private System.Windows.Forms.MenuItem			menuItemQuit;
		private System.Windows.Forms.MenuItem			menuItem3;
		private System.Windows.Forms.MenuItem			menuItemImport;
		private System.Windows.Forms.MenuItem			menuItemImportCosi;
		private System.Windows.Forms.MenuItem			menuItemConversoft;
		private System.Windows.Forms.OpenFileDialog		openFileDialogNewStudy;
		private System.Windows.Forms.ImageList			imageListUtils;
		private System.Windows.Forms.MenuItem			menuItemAboutCotab;
		private System.Windows.Forms.MenuItem			menuItem1;
		private MenuItem                                menuItemLicensingWizard;
		private System.Windows.Forms.ContextMenu		contextMenuImport;
		private System.Windows.Forms.MenuItem			menuItemImportFromCosi;
		private System.Windows.Forms.MenuItem			menuItemImportFromConversoft;
		private System.Windows.Forms.ToolBar			toolBarMain;
		private System.Windows.Forms.ToolBarButton		toolBarButtonNewStudy;
		private System.Windows.Forms.ToolBarButton		toolBarButtonOpenStudy;
		private System.Windows.Forms.ToolBarButton		toolBarButtonSaveStudy;
		private System.Windows.Forms.ToolBarButton		toolBarButtonSep1;
		private System.Windows.Forms.ToolBarButton		toolBarButtonInsert;
		private System.Windows.Forms.ToolBarButton		toolBarButtonDelete;
		private System.Windows.Forms.ToolBarButton		toolBarButtonCopy;
		private System.Windows.Forms.ToolBarButton		toolBarButtonPaste;
		private System.Windows.Forms.ToolBarButton		toolBarButtonMoveUp;
		private System.Windows.Forms.ToolBarButton		toolBarButtonMoveDown;
		private System.Windows.Forms.MenuItem			menuItemHelp;
		private System.Windows.Forms.MenuItem			menuItemWindows;
		private System.Windows.Forms.MenuItem			menuItemCascade;
		private System.Windows.Forms.MenuItem			menuItemTileHorizontal;
		private System.Windows.Forms.MenuItem			menuItemTileVertical;
		private System.Windows.Forms.MenuItem			menuItemDelete;
		private System.Windows.Forms.ToolBarButton		toolBarButtonDuplicate;
		private System.Windows.Forms.ToolBarButton		toolBarButtonSep2;
		private System.Windows.Forms.ToolBarButton		toolBarButtonCheck;
		private System.Windows.Forms.ToolBarButton		toolBarButtonSep3;
		private System.Windows.Forms.ToolBarButton		toolBarButtonBack;
		private System.Windows.Forms.ToolBarButton		toolBarButtonRun;
		private System.Windows.Forms.ToolBarButton		toolBarButtonPreview;
		private System.Windows.Forms.MenuItem			menuItem2;
		private System.Windows.Forms.MenuItem			menuItemPreferences;
		private System.Windows.Forms.ToolBarButton		toolBarButtonPrint;
		private System.Windows.Forms.ToolBarButton		toolBarButtonTableSettings;
		private System.Windows.Forms.ToolBarButton		toolBarButtonPageSettings;
		private System.Windows.Forms.ToolBarButton		toolBarButtonPageIndex;
		/// <summary>
		/// Variable nÃ©cessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuItemTablePageSettings;
		private System.Windows.Forms.ToolBarButton toolBarButtonExport;
		private System.Windows.Forms.ToolBarButton toolBarButtonDefineStructure;

		private System.Windows.Forms.MenuItem					menuItemImportSPSS;
		private System.Windows.Forms.MenuItem					menuItemImportQuancept;
		private System.Windows.Forms.MenuItem					menuItemImportTripleSXMLV11;
		private System.Windows.Forms.ToolBarButton				toolBarButtonSep4;
		private System.Windows.Forms.ToolBarButton				toolBarButtonPrintPreview;
		private System.Windows.Forms.MenuItem					menuItemRecentSep;
		private System.Windows.Forms.MenuItem					menuItemRecent5;
		private System.Windows.Forms.MenuItem					menuItemRecent4;
		private System.Windows.Forms.MenuItem					menuItemRecent3;
		private System.Windows.Forms.MenuItem					menuItemRecent2;
		private System.Windows.Forms.MenuItem					menuItemRecent1;



		private System.Windows.Forms.MenuItem menuItemImportTripleSTXT;

		/// <summary>
		/// Thread running the splash screen started in InitAll; nothing in this class joins or
		/// stops it.
		/// </summary>
		private Thread				   m_splashThread	= null;		
		private System.Windows.Forms.MenuItem menuItemImportExcelFile;
		private System.Windows.Forms.MenuItem menuItemDefaultLabelsFont;
		/// <summary>
		/// Recent-file slots in menu order, filled in InitAll so SDBStudyHistory_Update can address
		/// them by position.
		/// </summary>
		private MenuItem[] menuItemRecents = new MenuItem[5];
		private System.Windows.Forms.ContextMenu contextMenuFiles;
		/// <summary>
		/// Null when the parameterless constructor is used, in which case FMain_Load opens nothing
		/// at startup.
		/// </summary>
		IList<SDBStudy> _studiesToOpenOnStartup;
		/// <summary>
		/// The list is only stored here and read later in FMain_Load, which runs once the form
		/// loads, after construction has finished.
		/// </summary>
		public FMain(IList<SDBStudy> studies)
		{
			InitAll();
			_studiesToOpenOnStartup = studies;
		}

		public FMain()
		{
			InitAll();
		}

		/// <summary>
		/// Shared setup for both constructors: splash first, then designer controls, then skin
		/// overrides, configuration and the permission-based visibility pass, which can only run
		/// once InitializeComponent has created the controls.
		/// </summary>
		public void InitAll()
		{
			FSplashScreen ssScreen = new FSplashScreen(this);
			// The splash runs on a separate thread, and the one-second sleep blocks this thread so
			// the splash can appear before the slower control creation starts.
			m_splashThread = new Thread(new ThreadStart(ssScreen.Run));
			m_splashThread.Start();
			Thread.Sleep(1000);

			//
			// Nécessaire pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// The skin icon and title replace the resource values only when non-null; otherwise
			// the designer values stay.
			Icon icn = SDBSkin.GetIcon();
			if (icn != null)
				this.Icon = icn;

			// Must follow InitializeComponent, since the recent menu item fields are null before
			// it runs.
			menuItemRecents[0] = menuItemRecent1;
			menuItemRecents[1] = menuItemRecent2;
			menuItemRecents[2] = menuItemRecent3;
			menuItemRecents[3] = menuItemRecent4;
			menuItemRecents[4] = menuItemRecent5;

			string name = SDBSkin.GetApplication();
			if (name != null)
				this.Text = name;


			// The culture is set after InitializeComponent has already applied this form's
			// resources, so it affects forms and resources loaded later rather than this form's
			// own texts.
			SDBConfiguration.Init();
			// if language has changed
			System.Threading.Thread.CurrentThread.CurrentUICulture = SDBConfiguration.ci ;

			// Each File item becomes visible only if IsAllowed accepts its Tag, and the chained
			// assignment ORs every result into the flag; items with no string Tag pass null.
			bool bOneIsAllowedInMenuFile = false;
			for (int i = 0; i < menuItemFile.MenuItems.Count; i++)
			{
				bOneIsAllowedInMenuFile |= menuItemFile.MenuItems[i].Visible = SDBAllowedActions.IsAllowed((menuItemFile.MenuItems[i].Tag as string));
			}
			// The recent separator is itself in the loop above and is overwritten here, and later
			// again by SDBStudyHistory_Update in FMain_Load.
			menuItemRecentSep.Visible = bOneIsAllowedInMenuFile;

			// Same pass for the toolbar; FMain_Load then hides the workbook buttons again whatever
			// this pass decided.
			for (int i = 0; i < toolBarMain.Buttons.Count; i++)
			{
				toolBarMain.Buttons[i].Visible = SDBAllowedActions.IsAllowed((toolBarMain.Buttons[i].Tag as string));
			}

			// The licensing item is in the Help menu, so the File loop does not reach it.
			menuItemLicensingWizard.Visible = SDBAllowedActions.IsAllowed((menuItemLicensingWizard.Tag as string));
		}

		/// <summary>
		/// Nettoyage des ressources utilisÃ©es.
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

		#region Code gÃ©nÃ©rÃ© par le Concepteur Windows Form
		/// <summary>
		/// MÃ©thode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette mÃ©thode avec l'Ã©diteur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
			this.mainMenu = new System.Windows.Forms.MainMenu(this.components);
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNewStudy = new System.Windows.Forms.MenuItem();
			this.menuItemOpenStudy = new System.Windows.Forms.MenuItem();
			this.menuItemImport = new System.Windows.Forms.MenuItem();
			this.menuItemImportCosi = new System.Windows.Forms.MenuItem();
			this.menuItemConversoft = new System.Windows.Forms.MenuItem();
			this.menuItemImportSPSS = new System.Windows.Forms.MenuItem();
			this.menuItemImportQuancept = new System.Windows.Forms.MenuItem();
			this.menuItemImportTripleSXMLV11 = new System.Windows.Forms.MenuItem();
			this.menuItemImportTripleSTXT = new System.Windows.Forms.MenuItem();
			this.menuItemImportExcelFile = new System.Windows.Forms.MenuItem();
			this.menuItemDelete = new System.Windows.Forms.MenuItem();
			this.menuItemRecentSep = new System.Windows.Forms.MenuItem();
			this.menuItemRecent1 = new System.Windows.Forms.MenuItem();
			this.menuItemRecent2 = new System.Windows.Forms.MenuItem();
			this.menuItemRecent3 = new System.Windows.Forms.MenuItem();
			this.menuItemRecent4 = new System.Windows.Forms.MenuItem();
			this.menuItemRecent5 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItemQuit = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItemPreferences = new System.Windows.Forms.MenuItem();
			this.menuItemTablePageSettings = new System.Windows.Forms.MenuItem();
			this.menuItemDefaultLabelsFont = new System.Windows.Forms.MenuItem();
			this.menuItemWindows = new System.Windows.Forms.MenuItem();
			this.menuItemCascade = new System.Windows.Forms.MenuItem();
			this.menuItemTileHorizontal = new System.Windows.Forms.MenuItem();
			this.menuItemTileVertical = new System.Windows.Forms.MenuItem();
			this.menuItemHelp = new System.Windows.Forms.MenuItem();
			this.menuItemLicensingWizard = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItemAboutCotab = new System.Windows.Forms.MenuItem();
			this.openFileDialogNewStudy = new System.Windows.Forms.OpenFileDialog();
			this.imageListUtils = new System.Windows.Forms.ImageList(this.components);
			this.contextMenuImport = new System.Windows.Forms.ContextMenu();
			this.menuItemImportFromCosi = new System.Windows.Forms.MenuItem();
			this.menuItemImportFromConversoft = new System.Windows.Forms.MenuItem();
			this.toolBarMain = new System.Windows.Forms.ToolBar();
			this.toolBarButtonNewStudy = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonOpenStudy = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSaveStudy = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSep1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonInsert = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonDelete = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonDuplicate = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCopy = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPaste = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonMoveUp = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonMoveDown = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSep2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonDefineStructure = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonCheck = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonRun = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSep3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonBack = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPreview = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonTableSettings = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPageSettings = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPageIndex = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonSep4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPrintPreview = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonPrint = new System.Windows.Forms.ToolBarButton();
			this.toolBarButtonExport = new System.Windows.Forms.ToolBarButton();
			this.contextMenuFiles = new System.Windows.Forms.ContextMenu();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemFile,
            this.menuItem2,
            this.menuItemWindows,
            this.menuItemHelp});
			resources.ApplyResources(this.mainMenu, "mainMenu");
			// 
			// menuItemFile
			// 
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemNewStudy,
            this.menuItemOpenStudy,
            this.menuItemImport,
            this.menuItemDelete,
            this.menuItemRecentSep,
            this.menuItemRecent1,
            this.menuItemRecent2,
            this.menuItemRecent3,
            this.menuItemRecent4,
            this.menuItemRecent5,
            this.menuItem3,
            this.menuItemQuit});
			this.menuItemFile.MergeType = System.Windows.Forms.MenuMerge.MergeItems;
			resources.ApplyResources(this.menuItemFile, "menuItemFile");
			// 
			// menuItemNewStudy
			// 
			this.menuItemNewStudy.Index = 0;
			this.menuItemNewStudy.MergeOrder = 1;
			this.menuItemNewStudy.Tag = "NewStudy";
			this.menuItemNewStudy.Click += new System.EventHandler(this.menuItemNewStudy_Click);
			resources.ApplyResources(this.menuItemNewStudy, "menuItemNewStudy");
			// 
			// menuItemOpenStudy
			// 
			this.menuItemOpenStudy.Index = 1;
			this.menuItemOpenStudy.MergeOrder = 2;
			this.menuItemOpenStudy.Tag = "OpenStudy";
			this.menuItemOpenStudy.Click += new System.EventHandler(this.menuItemOpenStudy_Click);
			resources.ApplyResources(this.menuItemOpenStudy, "menuItemOpenStudy");
			// 
			// menuItemImport
			// 
			this.menuItemImport.Index = 2;
			this.menuItemImport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemImportCosi,
            this.menuItemConversoft,
            this.menuItemImportSPSS,
            this.menuItemImportQuancept,
            this.menuItemImportTripleSXMLV11,
            this.menuItemImportTripleSTXT,
            this.menuItemImportExcelFile});
			this.menuItemImport.MergeOrder = 3;
			this.menuItemImport.Tag = "ImportStudy";
			resources.ApplyResources(this.menuItemImport, "menuItemImport");
			// 
			// menuItemImportCosi
			// 
			this.menuItemImportCosi.Index = 0;
			this.menuItemImportCosi.Click += new System.EventHandler(this.menuItemImportCosi_Click);
			resources.ApplyResources(this.menuItemImportCosi, "menuItemImportCosi");
			// 
			// menuItemConversoft
			// 
			this.menuItemConversoft.Index = 1;
			this.menuItemConversoft.Click += new System.EventHandler(this.menuItemConversoft_Click);
			resources.ApplyResources(this.menuItemConversoft, "menuItemConversoft");
			// 
			// menuItemImportSPSS
			// 
			this.menuItemImportSPSS.Index = 2;
			this.menuItemImportSPSS.Click += new System.EventHandler(this.menuItemImportSPSS_Click);
			resources.ApplyResources(this.menuItemImportSPSS, "menuItemImportSPSS");
			// 
			// menuItemImportQuancept
			// 
			this.menuItemImportQuancept.Index = 3;
			this.menuItemImportQuancept.Click += new System.EventHandler(this.menuItemImportQuancept_Click);
			resources.ApplyResources(this.menuItemImportQuancept, "menuItemImportQuancept");
			// 
			// menuItemImportTripleSXMLV11
			// 
			this.menuItemImportTripleSXMLV11.Index = 4;
			this.menuItemImportTripleSXMLV11.Click += new System.EventHandler(this.menuItemImportTripleSXMLV11_Click);
			resources.ApplyResources(this.menuItemImportTripleSXMLV11, "menuItemImportTripleSXMLV11");
			// 
			// menuItemImportTripleSTXT
			// 
			this.menuItemImportTripleSTXT.Index = 5;
			this.menuItemImportTripleSTXT.Click += new System.EventHandler(this.menuItemImportTripleSTXT_Click);
			resources.ApplyResources(this.menuItemImportTripleSTXT, "menuItemImportTripleSTXT");
			// 
			// menuItemImportExcelFile
			// 
			this.menuItemImportExcelFile.Index = 6;
			this.menuItemImportExcelFile.Click += new System.EventHandler(this.menuItemImportExcelFile_Click);
			resources.ApplyResources(this.menuItemImportExcelFile, "menuItemImportExcelFile");
			// 
			// menuItemDelete
			// 
			this.menuItemDelete.Index = 3;
			this.menuItemDelete.MergeOrder = 4;
			this.menuItemDelete.Tag = "DeleteStudy";
			this.menuItemDelete.Click += new System.EventHandler(this.menuItemDelete_Click);
			resources.ApplyResources(this.menuItemDelete, "menuItemDelete");
			// 
			// menuItemRecentSep
			// 
			this.menuItemRecentSep.Index = 4;
			this.menuItemRecentSep.MergeOrder = 100;
			resources.ApplyResources(this.menuItemRecentSep, "menuItemRecentSep");
			// 
			// menuItemRecent1
			// 
			this.menuItemRecent1.Index = 5;
			this.menuItemRecent1.MergeOrder = 101;
			this.menuItemRecent1.Click += new System.EventHandler(this.processItemRecentClick);
			resources.ApplyResources(this.menuItemRecent1, "menuItemRecent1");
			// 
			// menuItemRecent2
			// 
			this.menuItemRecent2.Index = 6;
			this.menuItemRecent2.MergeOrder = 102;
			this.menuItemRecent2.Click += new System.EventHandler(this.processItemRecentClick);
			resources.ApplyResources(this.menuItemRecent2, "menuItemRecent2");
			// 
			// menuItemRecent3
			// 
			this.menuItemRecent3.Index = 7;
			this.menuItemRecent3.MergeOrder = 103;
			this.menuItemRecent3.Click += new System.EventHandler(this.processItemRecentClick);
			resources.ApplyResources(this.menuItemRecent3, "menuItemRecent3");
			// 
			// menuItemRecent4
			// 
			this.menuItemRecent4.Index = 8;
			this.menuItemRecent4.MergeOrder = 104;
			this.menuItemRecent4.Click += new System.EventHandler(this.processItemRecentClick);
			resources.ApplyResources(this.menuItemRecent4, "menuItemRecent4");
			// 
			// menuItemRecent5
			// 
			this.menuItemRecent5.Index = 9;
			this.menuItemRecent5.MergeOrder = 105;
			this.menuItemRecent5.Click += new System.EventHandler(this.processItemRecentClick);
			resources.ApplyResources(this.menuItemRecent5, "menuItemRecent5");
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 10;
			this.menuItem3.MergeOrder = 200;
			resources.ApplyResources(this.menuItem3, "menuItem3");
			// 
			// menuItemQuit
			// 
			this.menuItemQuit.Index = 11;
			this.menuItemQuit.MergeOrder = 201;
			this.menuItemQuit.Click += new System.EventHandler(this.menuItemQuit_Click);
			resources.ApplyResources(this.menuItemQuit, "menuItemQuit");
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemPreferences,
            this.menuItemTablePageSettings,
            this.menuItemDefaultLabelsFont});
			this.menuItem2.MergeOrder = 2;
			this.menuItem2.MergeType = System.Windows.Forms.MenuMerge.Remove;
			resources.ApplyResources(this.menuItem2, "menuItem2");
			// 
			// menuItemPreferences
			// 
			this.menuItemPreferences.Index = 0;
			this.menuItemPreferences.Click += new System.EventHandler(this.menuItemPreferences_Click);
			resources.ApplyResources(this.menuItemPreferences, "menuItemPreferences");
			// 
			// menuItemTablePageSettings
			// 
			this.menuItemTablePageSettings.Index = 1;
			this.menuItemTablePageSettings.Click += new System.EventHandler(this.menuItemTablePageSettings_Click);
			resources.ApplyResources(this.menuItemTablePageSettings, "menuItemTablePageSettings");
			// 
			// menuItemDefaultLabelsFont
			// 
			this.menuItemDefaultLabelsFont.Index = 2;
			this.menuItemDefaultLabelsFont.Click += new System.EventHandler(this.menuItemDefaultLabelsFont_Click);
			resources.ApplyResources(this.menuItemDefaultLabelsFont, "menuItemDefaultLabelsFont");
			// 
			// menuItemWindows
			// 
			this.menuItemWindows.Index = 2;
			this.menuItemWindows.MdiList = true;
			this.menuItemWindows.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemCascade,
            this.menuItemTileHorizontal,
            this.menuItemTileVertical});
			this.menuItemWindows.MergeOrder = 98;
			resources.ApplyResources(this.menuItemWindows, "menuItemWindows");
			// 
			// menuItemCascade
			// 
			this.menuItemCascade.Index = 0;
			this.menuItemCascade.Click += new System.EventHandler(this.menuItemCascade_Click);
			resources.ApplyResources(this.menuItemCascade, "menuItemCascade");
			// 
			// menuItemTileHorizontal
			// 
			this.menuItemTileHorizontal.Index = 1;
			this.menuItemTileHorizontal.Click += new System.EventHandler(this.menuItemTileHorizontal_Click);
			resources.ApplyResources(this.menuItemTileHorizontal, "menuItemTileHorizontal");
			// 
			// menuItemTileVertical
			// 
			this.menuItemTileVertical.Index = 2;
			this.menuItemTileVertical.Click += new System.EventHandler(this.menuItemTileVertical_Click);
			resources.ApplyResources(this.menuItemTileVertical, "menuItemTileVertical");
			// 
			// menuItemHelp
			// 
			this.menuItemHelp.Index = 3;
			this.menuItemHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemLicensingWizard,
            this.menuItem1,
            this.menuItemAboutCotab});
			this.menuItemHelp.MergeOrder = 99;
			resources.ApplyResources(this.menuItemHelp, "menuItemHelp");
			// 
			// menuItemLicensingWizard
			// 
			this.menuItemLicensingWizard.Index = 0;
			this.menuItemLicensingWizard.Tag = "LicensingWizard";
			this.menuItemLicensingWizard.Click += new System.EventHandler(this.menuItemLicensingWizard_Click);
			resources.ApplyResources(this.menuItemLicensingWizard, "menuItemLicensingWizard");
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			resources.ApplyResources(this.menuItem1, "menuItem1");
			// 
			// menuItemAboutCotab
			// 
			this.menuItemAboutCotab.Index = 2;
			this.menuItemAboutCotab.Click += new System.EventHandler(this.menuItemAboutCotab_Click);
			resources.ApplyResources(this.menuItemAboutCotab, "menuItemAboutCotab");
			// 
			// openFileDialogNewStudy
			// 
			resources.ApplyResources(this.openFileDialogNewStudy, "openFileDialogNewStudy");
			// 
			// imageListUtils
			// 
			this.imageListUtils.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUtils.ImageStream")));
			this.imageListUtils.TransparentColor = System.Drawing.SystemColors.Window;
			this.imageListUtils.Images.SetKeyName(0, "");
			this.imageListUtils.Images.SetKeyName(1, "");
			this.imageListUtils.Images.SetKeyName(2, "");
			this.imageListUtils.Images.SetKeyName(3, "");
			this.imageListUtils.Images.SetKeyName(4, "");
			this.imageListUtils.Images.SetKeyName(5, "");
			this.imageListUtils.Images.SetKeyName(6, "");
			this.imageListUtils.Images.SetKeyName(7, "");
			this.imageListUtils.Images.SetKeyName(8, "");
			this.imageListUtils.Images.SetKeyName(9, "");
			this.imageListUtils.Images.SetKeyName(10, "");
			this.imageListUtils.Images.SetKeyName(11, "");
			this.imageListUtils.Images.SetKeyName(12, "");
			this.imageListUtils.Images.SetKeyName(13, "");
			this.imageListUtils.Images.SetKeyName(14, "");
			this.imageListUtils.Images.SetKeyName(15, "");
			this.imageListUtils.Images.SetKeyName(16, "");
			this.imageListUtils.Images.SetKeyName(17, "");
			this.imageListUtils.Images.SetKeyName(18, "");
			this.imageListUtils.Images.SetKeyName(19, "");
			this.imageListUtils.Images.SetKeyName(20, "");
			// 
			// contextMenuImport
			// 
			this.contextMenuImport.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItemImportFromCosi,
            this.menuItemImportFromConversoft});
			resources.ApplyResources(this.contextMenuImport, "contextMenuImport");
			// 
			// menuItemImportFromCosi
			// 
			this.menuItemImportFromCosi.Index = 0;
			this.menuItemImportFromCosi.Click += new System.EventHandler(this.menuItemImportFromCosi_Click);
			resources.ApplyResources(this.menuItemImportFromCosi, "menuItemImportFromCosi");
			// 
			// menuItemImportFromConversoft
			// 
			this.menuItemImportFromConversoft.Index = 1;
			this.menuItemImportFromConversoft.Click += new System.EventHandler(this.menuItemImportFromConversoft_Click);
			resources.ApplyResources(this.menuItemImportFromConversoft, "menuItemImportFromConversoft");
			// 
			// toolBarMain
			// 
			this.toolBarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.toolBarButtonNewStudy,
            this.toolBarButtonOpenStudy,
            this.toolBarButtonSaveStudy,
            this.toolBarButtonSep1,
            this.toolBarButtonInsert,
            this.toolBarButtonDelete,
            this.toolBarButtonDuplicate,
            this.toolBarButtonCopy,
            this.toolBarButtonPaste,
            this.toolBarButtonMoveUp,
            this.toolBarButtonMoveDown,
            this.toolBarButtonSep2,
            this.toolBarButtonDefineStructure,
            this.toolBarButtonCheck,
            this.toolBarButtonRun,
            this.toolBarButtonSep3,
            this.toolBarButtonBack,
            this.toolBarButtonPreview,
            this.toolBarButtonTableSettings,
            this.toolBarButtonPageSettings,
            this.toolBarButtonPageIndex,
            this.toolBarButtonSep4,
            this.toolBarButtonPrintPreview,
            this.toolBarButtonPrint,
            this.toolBarButtonExport});
			this.toolBarMain.ImageList = this.imageListUtils;
			this.toolBarMain.Name = "toolBarMain";
			this.toolBarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBarMain_ButtonClick);
			resources.ApplyResources(this.toolBarMain, "toolBarMain");
			// 
			// toolBarButtonNewStudy
			// 
			this.toolBarButtonNewStudy.Name = "toolBarButtonNewStudy";
			this.toolBarButtonNewStudy.Tag = "NewStudy";
			resources.ApplyResources(this.toolBarButtonNewStudy, "toolBarButtonNewStudy");
			// 
			// toolBarButtonOpenStudy
			// 
			this.toolBarButtonOpenStudy.Name = "toolBarButtonOpenStudy";
			this.toolBarButtonOpenStudy.Tag = "OpenStudy";
			resources.ApplyResources(this.toolBarButtonOpenStudy, "toolBarButtonOpenStudy");
			// 
			// toolBarButtonSaveStudy
			// 
			this.toolBarButtonSaveStudy.Name = "toolBarButtonSaveStudy";
			resources.ApplyResources(this.toolBarButtonSaveStudy, "toolBarButtonSaveStudy");
			// 
			// toolBarButtonSep1
			// 
			this.toolBarButtonSep1.Name = "toolBarButtonSep1";
			this.toolBarButtonSep1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButtonSep1, "toolBarButtonSep1");
			// 
			// toolBarButtonInsert
			// 
			this.toolBarButtonInsert.Name = "toolBarButtonInsert";
			resources.ApplyResources(this.toolBarButtonInsert, "toolBarButtonInsert");
			// 
			// toolBarButtonDelete
			// 
			this.toolBarButtonDelete.Name = "toolBarButtonDelete";
			resources.ApplyResources(this.toolBarButtonDelete, "toolBarButtonDelete");
			// 
			// toolBarButtonDuplicate
			// 
			this.toolBarButtonDuplicate.Name = "toolBarButtonDuplicate";
			resources.ApplyResources(this.toolBarButtonDuplicate, "toolBarButtonDuplicate");
			// 
			// toolBarButtonCopy
			// 
			this.toolBarButtonCopy.Name = "toolBarButtonCopy";
			resources.ApplyResources(this.toolBarButtonCopy, "toolBarButtonCopy");
			// 
			// toolBarButtonPaste
			// 
			this.toolBarButtonPaste.Name = "toolBarButtonPaste";
			resources.ApplyResources(this.toolBarButtonPaste, "toolBarButtonPaste");
			// 
			// toolBarButtonMoveUp
			// 
			this.toolBarButtonMoveUp.Name = "toolBarButtonMoveUp";
			resources.ApplyResources(this.toolBarButtonMoveUp, "toolBarButtonMoveUp");
			// 
			// toolBarButtonMoveDown
			// 
			this.toolBarButtonMoveDown.Name = "toolBarButtonMoveDown";
			resources.ApplyResources(this.toolBarButtonMoveDown, "toolBarButtonMoveDown");
			// 
			// toolBarButtonSep2
			// 
			this.toolBarButtonSep2.Name = "toolBarButtonSep2";
			this.toolBarButtonSep2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButtonSep2, "toolBarButtonSep2");
			// 
			// toolBarButtonDefineStructure
			// 
			this.toolBarButtonDefineStructure.Name = "toolBarButtonDefineStructure";
			resources.ApplyResources(this.toolBarButtonDefineStructure, "toolBarButtonDefineStructure");
			// 
			// toolBarButtonCheck
			// 
			this.toolBarButtonCheck.Name = "toolBarButtonCheck";
			resources.ApplyResources(this.toolBarButtonCheck, "toolBarButtonCheck");
			// 
			// toolBarButtonRun
			// 
			this.toolBarButtonRun.DropDownMenu = this.contextMenuFiles;
			this.toolBarButtonRun.Name = "toolBarButtonRun";
			this.toolBarButtonRun.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			resources.ApplyResources(this.toolBarButtonRun, "toolBarButtonRun");
			// 
			// toolBarButtonSep3
			// 
			this.toolBarButtonSep3.Name = "toolBarButtonSep3";
			this.toolBarButtonSep3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButtonSep3, "toolBarButtonSep3");
			// 
			// toolBarButtonBack
			// 
			this.toolBarButtonBack.Name = "toolBarButtonBack";
			resources.ApplyResources(this.toolBarButtonBack, "toolBarButtonBack");
			// 
			// toolBarButtonPreview
			// 
			this.toolBarButtonPreview.Name = "toolBarButtonPreview";
			this.toolBarButtonPreview.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			resources.ApplyResources(this.toolBarButtonPreview, "toolBarButtonPreview");
			// 
			// toolBarButtonTableSettings
			// 
			this.toolBarButtonTableSettings.Name = "toolBarButtonTableSettings";
			resources.ApplyResources(this.toolBarButtonTableSettings, "toolBarButtonTableSettings");
			// 
			// toolBarButtonPageSettings
			// 
			this.toolBarButtonPageSettings.Name = "toolBarButtonPageSettings";
			resources.ApplyResources(this.toolBarButtonPageSettings, "toolBarButtonPageSettings");
			// 
			// toolBarButtonPageIndex
			// 
			this.toolBarButtonPageIndex.Name = "toolBarButtonPageIndex";
			resources.ApplyResources(this.toolBarButtonPageIndex, "toolBarButtonPageIndex");
			// 
			// toolBarButtonSep4
			// 
			this.toolBarButtonSep4.Name = "toolBarButtonSep4";
			this.toolBarButtonSep4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			resources.ApplyResources(this.toolBarButtonSep4, "toolBarButtonSep4");
			// 
			// toolBarButtonPrintPreview
			// 
			this.toolBarButtonPrintPreview.Name = "toolBarButtonPrintPreview";
			resources.ApplyResources(this.toolBarButtonPrintPreview, "toolBarButtonPrintPreview");
			// 
			// toolBarButtonPrint
			// 
			this.toolBarButtonPrint.Name = "toolBarButtonPrint";
			resources.ApplyResources(this.toolBarButtonPrint, "toolBarButtonPrint");
			// 
			// toolBarButtonExport
			// 
			this.toolBarButtonExport.Name = "toolBarButtonExport";
			resources.ApplyResources(this.toolBarButtonExport, "toolBarButtonExport");
			// 
			// contextMenuFiles
			// 
			resources.ApplyResources(this.contextMenuFiles, "contextMenuFiles");
			this.contextMenuFiles.Popup += new System.EventHandler(this.contextMenuFiles_Popup);
			// 
			// FMain
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.toolBarMain);
			this.IsMdiContainer = true;
			this.Menu = this.mainMenu;
			this.Name = "FMain";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.FMain_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Order matters: the handler is subscribed before the history loads, so any Update raised
		/// during Load refreshes the menu, and it is also called directly so the menu matches the
		/// history either way.
		/// </summary>
		private void FMain_Load(object sender, System.EventArgs e)
		{
			HideWorkbookToolbar();
			SDBStudyHistory.Update += SDBStudyHistory_Update;
			SDBStudyHistory.Load();
			SDBStudyHistory_Update();
			if (_studiesToOpenOnStartup != null)
			{
				// Startup studies are opened maximized, one workbook per study, in list order.
				foreach (var study in _studiesToOpenOnStartup)
				{
					FStudyWorkbook workbook = new FStudyWorkbook(study);
					workbook.MdiParent = this;
					workbook.WindowState = FormWindowState.Maximized;
					workbook.Show();
				}
			}
			
		}

		/// <summary>
		/// Pattern shared by the new and import handlers: a fresh study is passed by ref to
		/// FNewStudyDlg, whose first argument is the value that tells the handlers apart, and a
		/// workbook opens only when the dialog returns OK. Only this handler also maximizes the
		/// workbook.
		/// </summary>
		private void menuItemImportCosi_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(1, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.WindowState = FormWindowState.Maximized;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same as the other import handlers, with a different dialog argument; the workbook keeps
		/// its default window state.
		/// </summary>
		private void menuItemConversoft_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(2, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same flow as the import handlers, with dialog argument 0.
		/// </summary>
		private void menuItemNewStudy_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(0, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}


		private void menuItemLanguageEnglish_Click(object sender, System.EventArgs e)
		{
		}

		private void menuItemLanguageFrench_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Each workbook is closed in turn, its Closing handler asking once whether to save; a
		/// workbook whose close is cancelled stops the whole quit, and the remaining workbooks
		/// stay open.
		/// </summary>
		private void menuItemQuit_Click(object sender, System.EventArgs e)
		{
			foreach (System.Windows.Forms.Form f in this.MdiChildren)
			{
				f.Close();
				// A child whose Closing handler cancels is not disposed, which is how a refused
				// close is detected; MdiChildren returns an array, so closing children while
				// looping over it is allowed.
				if (!f.IsDisposed)
				{
					return;
				}
			}

			// Reached only when every child closed, including when there were none.
			this.Close();
			return;
		}


		/// <summary>
		/// Closes the active child; does nothing when no child is active.
		/// </summary>
		private void menuItemCloseStudy_Click(object sender, System.EventArgs e)
		{
			if (ActiveMdiChild != null)
			{
				ActiveMdiChild.Close();
			}
		}

		/// <summary>
		/// Static shortcut to SDBMessages.GetMessage for the given message code.
		/// </summary>
		public static string message(string code)
		{
			return SDBMessages.GetMessage(code);
		}

		/// <summary>
		/// The cast assumes every MDI child is an FStudyWorkbook; any other child type would throw
		/// InvalidCastException.
		/// </summary>
		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			if (ActiveMdiChild != null)
			{
				((FStudyWorkbook)ActiveMdiChild).Save();
			}
		}

		/// <summary>
		/// Each selected path is loaded separately; a path whose Load returns false is skipped
		/// without a message and the others still open. Unlike processItemRecentClick, it does not
		/// look for a workbook that already has the file open.
		/// </summary>
		private void menuItemOpenStudy_Click(object sender, System.EventArgs e)
		{
			FOpenStudyDlg dlg = new FOpenStudyDlg();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				foreach (string item in dlg.paths)
				{
					SDBStudy study = new SDBStudy();
					if (study.Load(item))
					{
						FStudyWorkbook workbook = new FStudyWorkbook(study);
						workbook.MdiParent = this;
						workbook.Show();
					}
				}				
			}
		}

		private void menuItemStudyBuild_Click(object sender, System.EventArgs e)
		{
			if (ActiveMdiChild != null)
			{
				((FStudyWorkbook)ActiveMdiChild).Build();
			}
		}

		private void menuItemStudyPreview_Click(object sender, System.EventArgs e)
		{
			if (ActiveMdiChild != null)
			{
				((FStudyWorkbook)ActiveMdiChild).StartPreview(null);
			}
		}

		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			if (ActiveMdiChild != null)
			{
				((FStudyWorkbook)ActiveMdiChild).SaveAs();
			}
		}

		private void menuItemAboutCotab_Click(object sender, System.EventArgs e)
		{
			FAboutCotabDlg dlg = new FAboutCotabDlg();
			dlg.ShowDialog(this);
		}

		private void menuItemLicensingWizard_Click(object sender, System.EventArgs e)
		{
			FLicensingWizardDlg dlg = new FLicensingWizardDlg();
			dlg.ShowDialog();
		}

		/// <summary>
		/// The image index doubles as the command code: 0 and 1 are handled here, and any other
		/// index is shifted down by 2 before going to the active workbook, so image index 5 becomes
		/// command 3. Reordering the image list changes which command a button sends. With no
		/// active child the click does nothing.
		/// </summary>
		private void toolBarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			int idx = e.Button.ImageIndex;
			switch (idx)
			{
				case 0: // new study
					menuItemNewStudy_Click(null, null);
					break;
				case 1: // open study
					menuItemOpenStudy_Click(null, null);
					break;
				default:
					FStudyWorkbook wbk = (FStudyWorkbook) ActiveMdiChild;
					if (wbk != null)
					{
						wbk.ProcessToolbarButton(idx - 2, null);
					}
					break;
			}
		}

		/// <summary>
		/// Context-menu entries forward to the matching File &gt; Import handlers.
		/// </summary>
		private void menuItemImportFromCosi_Click(object sender, System.EventArgs e)
		{
			menuItemImportCosi_Click(null, null);
		}

		private void menuItemImportFromConversoft_Click(object sender, System.EventArgs e)
		{
			menuItemConversoft_Click(null, null);
		}

		/// <summary>
		/// Arranges minimized MDI children through the standard MDI layout.
		/// </summary>
		private void menuItemArrangeIcons_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.ArrangeIcons);
		}

		private void menuItemCascade_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);
		}

		private void menuItemTileHorizontal_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}

		private void menuItemTileVertical_Click(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileVertical);
		}

		/// <summary>
		/// Toggles only the third separator and the Back button; the other navigation buttons are
		/// left as they are.
		/// </summary>
		public void ShowNavigationBar(bool visible)
		{
			this.toolBarButtonSep3.Visible			= visible;

			this.toolBarButtonBack.Visible			= visible;
		}
		/**************************************/
		public void ShowWorkbookToolbar(bool check, bool run, bool print,bool studyIsAnImage, int selectedIndex)
		{
			// selectedIndex drives two flags. -1 gives neither. 0 gives only the table and page
			// settings group. 1 gives both groups. 2 gives both groups and also shows Preview
			// pressed.
			bool showExcel = selectedIndex != 0 && selectedIndex != -1;
			bool showRib = selectedIndex != -1;

			// The chained assignment makes all editing buttons visible whenever a workbook toolbar
			// is shown.
			this.toolBarButtonSaveStudy.Visible	=
			this.toolBarButtonSep1.Visible		=
			this.toolBarButtonInsert.Visible	=
			this.toolBarButtonDelete.Visible	=
			this.toolBarButtonDuplicate.Visible	=
			this.toolBarButtonCopy.Visible		=
			this.toolBarButtonPaste.Visible		=
			this.toolBarButtonMoveUp.Visible	=
			this.toolBarButtonMoveDown.Visible	= true;

			this.toolBarButtonSep2.Visible = check;
			// Define Structure depends only on whether the study is an image, not on the check
			// flag.
			this.toolBarButtonDefineStructure.Visible = !studyIsAnImage;

			this.toolBarButtonCheck.Visible		= check;
			this.toolBarButtonRun.Visible		= run;

			// The separator shows if either group after it is visible; for example, selectedIndex
			// 0 shows it along with only the settings buttons.
			this.toolBarButtonSep3.Visible		= showExcel | showRib;
			this.toolBarButtonBack.Visible		=
			this.toolBarButtonPreview.Visible	= showExcel;

			this.toolBarButtonPreview.Pushed    = selectedIndex == 2;

			this.toolBarButtonTableSettings.Visible		=
			this.toolBarButtonPageSettings.Visible		= showRib;
			this.toolBarButtonPageIndex.Visible			= showExcel;

			this.toolBarButtonSep4.Visible				=
			this.toolBarButtonPrintPreview.Visible		=
			this.toolBarButtonPrint.Visible				=
			this.toolBarButtonExport.Visible			= print;
		}
		/**************************************/
		public void HideWorkbookToolbar()
		{
			// One chained assignment hides every workbook button; New and Open are not in the
			// chain and keep their visibility.
			this.toolBarButtonSaveStudy.Visible		=
			this.toolBarButtonSep1.Visible			=
			this.toolBarButtonInsert.Visible		=
			this.toolBarButtonDelete.Visible		=
			this.toolBarButtonDuplicate.Visible		=
			this.toolBarButtonCopy.Visible			=
			this.toolBarButtonPaste.Visible			=
			this.toolBarButtonMoveUp.Visible		=
			this.toolBarButtonMoveDown.Visible		=
			
			this.toolBarButtonSep2.Visible			=
			this.toolBarButtonDefineStructure.Visible =
			this.toolBarButtonCheck.Visible			=
			this.toolBarButtonRun.Visible			=
			
			this.toolBarButtonSep3.Visible			=
			this.toolBarButtonBack.Visible			=
			this.toolBarButtonPreview.Visible		=
			
			this.toolBarButtonTableSettings.Visible	=
			this.toolBarButtonPageSettings.Visible	=
			this.toolBarButtonPageIndex.Visible		=

			this.toolBarButtonSep4.Visible			=
			this.toolBarButtonPrintPreview.Visible	=
			this.toolBarButtonPrint.Visible			=
			this.toolBarButtonExport.Visible		= false;
		}
		/**************************************/
		private void menuItemDelete_Click(object sender, System.EventArgs e)
		{
			// Each selected path is confirmed separately, so answering No skips only that file.
			// File.Delete exceptions are not caught, and open workbooks are not checked.
			FDeleteStudyDlg dlg = new FDeleteStudyDlg();
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				foreach (string item in dlg.paths)
				{
					if (SDBMessages.DisplayWarning("Delete Study", 
						"Study.Delete.Askconfirmation", new string[] { item }) == DialogResult.Yes)
					{
						System.IO.File.Delete(item);
					}
				}	
			}				
		}

		/// <summary>
		/// Modal dialog shown without an owner; nothing here reads its result.
		/// </summary>
		private void menuItemPreferences_Click(object sender, System.EventArgs e)
		{
			FPreferences pref = new FPreferences();
			pref.ShowDialog();
		}

		/// <summary>
		/// Modal dialog with no owner; its result is not checked.
		/// </summary>
		private void menuItemTablePageSettings_Click(object sender, System.EventArgs e)
		{
			FTablePageModelsManager fpm = new FTablePageModelsManager();
			fpm.ShowDialog();
		}

		/// <summary>
		/// Import through FNewStudyDlg with argument 3, following the shared new-study flow.
		/// </summary>
		private void menuItemImportSPSS_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(3, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same flow with dialog argument 4.
		/// </summary>
		private void menuItemImportQuancept_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(4, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same flow with dialog argument 5.
		/// </summary>
		private void menuItemImportTripleSXMLV11_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(5, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}



		/// <summary>
		/// Rebuilds the recent slots from the history queue in ToArray order, oldest entry first.
		/// For example, three entries fill slots 0 to 2 and hide slots 3 and 4, and an empty queue
		/// hides the separator and all five slots.
		/// </summary>
		private void SDBStudyHistory_Update()
		{
			Queue files = SDBStudyHistory.Recents;

			if (files.Count == 0)
			{
				menuItemRecentSep.Visible = false;
                foreach (MenuItem item in menuItemRecents)
                    item.Visible = false;
			}
			else
			{
				menuItemRecentSep.Visible = true;

				// copy files name to recent menuItems
				{					
					var recs = files.ToArray();
					int i = 0;
					for (; i < recs.Length; i++)
					{
						menuItemRecents[i].Visible = true;
						string path = recs[i] as string;
						// The full path is stored as the menu text because processItemRecentClick
						// reads it back from Text.
						menuItemRecents[i].Text = path;
					}
					while (i < menuItemRecents.Length)
					{
						menuItemRecents[i++].Visible = false;
					}
				}
			}
		}

		/// <summary>
		/// Matches the clicked path against each open workbook's FileName by exact string
		/// comparison and brings the first match to the front instead of loading a second copy. The
		/// foreach casts every MDI child to FStudyWorkbook.
		/// </summary>
		private void processItemRecentClick(object sender, System.EventArgs e)
		{
			string path = (sender as System.Windows.Forms.MenuItem).Text;
			foreach (FStudyWorkbook openWorkbook in this.MdiChildren)
				if (openWorkbook.study.FileName() == path)
				{
					openWorkbook.BringToFront();
					return;
				}

			SDBStudy study = new SDBStudy();
			// A failed Load opens nothing and shows nothing here.
			if (study.Load(path))
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same flow with dialog argument 6.
		/// </summary>
		private void menuItemImportTripleSTXT_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(6, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// Same flow with dialog argument 7.
		/// </summary>
		private void menuItemImportExcelFile_Click(object sender, System.EventArgs e)
		{
			SDBStudy study = new SDBStudy();
			FNewStudyDlg dlg = new FNewStudyDlg(7, ref study);
			if (dlg.ShowDialog(this) == DialogResult.OK)
			{
				FStudyWorkbook workbook = new FStudyWorkbook(study);
				workbook.MdiParent = this;
				workbook.Show();
			}
		}

		/// <summary>
		/// The dialog starts from the saved default label font; on OK its style, family and size
		/// are copied into the DefaultLabelFont value and the preferences are saved.
		/// </summary>
		private void menuItemDefaultLabelsFont_Click(object sender, System.EventArgs e)
		{
			FontDialog fd = new FontDialog();
			fd.Font = new Sytaria.SDBGraphics.SDBFont(SDBPreferences.instance.DefaultLabelFont).font;
			if (fd.ShowDialog(this) == DialogResult.OK)
			{
				SDBFontData fdata = SDBPreferences.instance.DefaultLabelFont;
				fdata.bold = fd.Font.Bold;
				fdata.italic = fd.Font.Italic;
				fdata.family = fd.Font.Name;
				// The size is truncated to an integer, so a 10.5 pt choice is stored as 10.
				fdata.size = (int)fd.Font.Size;
				fdata.underline = fd.Font.Underline;
				fdata.strikeOut = fd.Font.Strikeout;
				SDBPreferences.instance.Save();
			}
		}

		#region Run with parameters

		/// <summary>
		/// Rebuilt on every popup so entries from a previously active workbook never remain. With
		/// no active workbook or no data files the menu stays empty.
		/// </summary>
		private void contextMenuFiles_Popup(object sender, System.EventArgs e)
		{
			contextMenuFiles.MenuItems.Clear();
			FStudyWorkbook wbk = (FStudyWorkbook)ActiveMdiChild;
			if (wbk == null) return;
			ArrayList lstDataFiles = wbk.study.dataFiles;

			if (lstDataFiles == null || lstDataFiles.Count == 0) return;

			foreach (string file in lstDataFiles)
			{
				// Text shows only the file name, while Tag keeps the full path that the click
				// handler reads back.
				MenuItem fileItem = new MenuItem(Path.GetFileName(file), (item, args) =>
				{
					try
					{
						// The click sets the chosen file as the default data file of the workbook
						// active at click time, then sends command 9 with that file to the
						// workbook captured when the menu opened.
						string dataFile = (string)((MenuItem)item).Tag;
						FStudyWorkbook selWbk = (FStudyWorkbook)ActiveMdiChild;
						if (selWbk == null)
						{
							Logger.Info("Invalid target workbook");
							return;
						}
						selWbk.study.DefaultDataFile = dataFile;
						wbk.ProcessToolbarButton(9, dataFile);
					}
					catch (Exception ex)
					{
						// Errors from the click are logged and not rethrown, so a failed run
						// leaves the UI running.
						Logger.Error(ex);
					}
				})
				{ Tag = file };
				contextMenuFiles.MenuItems.Add(fileItem);
			}


		}

		#endregion Run with parameters
	} // class FMain
} // namespace Sytaria
