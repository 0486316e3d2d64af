/*
 * Edits an SDBTableSettingsData live inside a transaction, showing either the table presentation
 * controls (panelGeneral) or the page layout controls (panelLayout), depending on the mode passed
 * in. On Load, Reload starts the transaction and copies the table's values into the controls with
 * m_loading set. The change handlers those assignments fire still write their values back, but
 * they do not repaint the preview. After that, most handlers write straight into m_table and call
 * RefreshDisplay to repaint the request panel; test choices also recompute the tests and update
 * the panel's vertical header. OK commits, first copying the layout fields in page mode, while
 * Cancel and a close without OK roll back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Presentation;
using Sytaria.Presentation.Data;
using Sytaria.Requests;
using Sytaria.SDBGraphics;
using Sytaria.Utils;


namespace Sytaria.Presentation
{
	/// <summary>
	/// The form holds two panels, and the constructor makes only one of them visible; nothing here
	/// switches between them later, so one instance edits either table settings or page settings,
	/// never both.
	/// </summary>
	public class FTableSettingsDlg : Form
	{
		/// <summary>
		/// Shared by every font-editing path (cell rows and header stages); ShowColor and
		/// ShowEffects are set again before each use, and Font and Color are preset from the
		/// current value so that Cancel leaves it as it was.
		/// </summary>
		private FontDialog fontDialog;

		/// <summary>
		/// Shared by the back colour, line colour, header/footer background and cell background
		/// pickers; each caller presets Color from the value being edited before ShowDialog.
		/// </summary>
		private ColorDialog colorDialog;

		private IContainer components;

		/// <summary>
		/// The settings being edited. Handlers change it immediately, so the preview shows edits at
		/// once; Commit or Rollback on this object decides whether they stay.
		/// </summary>
		private SDBTableSettingsData m_table;

		private Button buttonOK;

		private Button buttonCancel;

		private Button buttonLoad;

		private ImageList imageList;

		/// <summary>
		/// May be null; every use is null-checked, and when it is null RefreshDisplay does nothing,
		/// so edits are not previewed.
		/// </summary>
		private SDBRequestPanel m_requestPanel;

		private Button buttonSaveAs;

		private Panel panelGeneral;

		private RadioButton radioButtonMeanTestMean;

		private RadioButton radioButtonMeanTestNone;

		private Label label6;

		private CheckBox checkBoxTestMeanCompareToTotal;

		private SDBUCCellContentCfg sdbucCellContentCfgMD;

		private CheckBox checkBoxMeanDataVisible;

		private RadioButton radioButtonCountsTestNone;

		private CheckBox checkBoxCountsTestCompareProportionsToTotal;

		private RadioButton radioButtonCountsTestProportions;

		private Label label3;

		private RadioButton radioButtonCountsTestChi2;

		private SDBUCCellContentCfg sdbucCellContentCfgND;

		private CheckBox checkBoxNormalDataVisible;

		private GroupBox groupBoxBanners;

		private ComboBox comboBoxSortColumns;

		private Label labelSortColumns;

		private CheckBox checkBoxBannersSecondStageShowLabels;

		private CheckBox checkBoxBannersFirstStageShowLabels;

		private Label label2;

		private SDBComboBoxJustify comboBoxColumnsHJustify;

		private Label label1;

		private SDBComboBoxJustify comboBoxColumnsVJustify;

		private Label labelColumnJustify;

		private CheckBox checkBoxBannersDisplayEmpty;

		private Label label7;

		private SDBComboBoxLineStyle comboBoxBannersCellsSeparator;

		private SDBComboBoxLineStyle comboBoxBannersExternalBorder;

		private Label label8;

		private CheckBox checkBoxBannersSecondStageVisible;

		private CheckBox checkBoxBannersFirstStageVisible;

		private Label label9;

		private Label labelBannersFirstStageStyle;

		private GroupBox groupBoxStubs;

		private ComboBox comboBoxSortLines;

		private Label labelSortLines;

		private CheckBox checkBoxStubsSecondStageShowLabels;

		private CheckBox checkBoxStubsFirstStageShowLabels;

		private CheckBox checkBoxStubsDisplayEmpty;

		private Label labelStubsCellsSeparator;

		private SDBComboBoxLineStyle comboBoxStubsCellsSeparator;

		private SDBComboBoxLineStyle comboBoxStubsExternalBorder;

		private Label labelStubsExternalBorder;

		private CheckBox checkBoxStubsSecondStageVisible;

		private CheckBox checkBoxStubsFirstStageVisible;

		private Label labelStubsSecondStageStyle;

		private Label labelStubsFirstStageStyle;

		private NumericUpDown numericUpDownLineIndent;

		private Label labelLineIndent;

		private Button buttonStubsFirstStageStyle;

		private Button buttonStubsFirstStageBackground;

		private Button buttonBannersCellsSeparatorColor;

		private Button buttonBannersExternalBorderColor;

		private Button buttonBannersSecondStageStyle;

		private Button buttonBannersSecondStageBackground;

		private Button buttonBannersFirstStageStyle;

		private Button buttonBannersFirstStageBackground;

		private Button buttonStubsCellsSeparatorColor;

		private Button buttonStubsExternalBorderColor;

		private Button buttonStubsSecondStageStyle;

		private Button buttonStubsSecondStageBackground;

		private Button buttonStubsFirstStageLabelsBackground;

		private Button buttonStubsSecondStageLabelsBackground;

		private Button buttonBannersFirstStageLabelsBackground;

		private Button buttonBannersSecondStageLabelsBackground;

		/// <summary>
		/// True only while Reload pushes table values into controls. Those assignments fire the
		/// same handlers as user edits; this flag makes RefreshDisplay skip the repaint, and it is
		/// passed to UpdateTestLocation.
		/// </summary>
		private bool m_loading;

		private GroupBox groupBoxMeans;

		private Button buttonMeanDataStyle;

		private Button buttonMeanDataBackground;

		private GroupBox groupBoxCounts;

		private Button buttonNormalDataStyle;

		private Button buttonNormalDataBackground;

		private Panel panelLayout;

		private GroupBox groupBoxPrintingDirection;

		private RadioButton radioButtonDownRight;

		private RadioButton radioButtonRightDown;

		private GroupBox groupBoxPrintingOptions;

		private CheckBox checkBoxCenterHorizontally;

		private CheckBox checkBoxCenterVertically;

		private CheckBox checkBoxAutoAdjust;

		private GroupBox groupBoxMargins;

		private NumericUpDown numericUpDownMarginTop;

		private Label labelMarginTop;

		private NumericUpDown numericUpDownMarginLeft;

		private Label labelMarginLeft;

		private NumericUpDown numericUpDownMarginRight;

		private Label labelMarginRight;

		private NumericUpDown numericUpDownMarginBottom;

		private Label labelMarginBottom;

		private GroupBox groupBoxHeader;

		private SDBUCHeaderFooterEditor sdbucHeaderEditor;

		private SDBUCHeaderFooterEditor sdbucFooterEditor;

		private Label labelHeader;

		private Label labelFooter;

		private NumericUpDown numericUpDownHeaderHeight;

		private NumericUpDown numericUpDownFooterHeight;

		private Label labelFooterSeparator;

		private SDBComboBoxLineStyle comboBoxFooterSeparator;

		private SDBComboBoxLineStyle comboBoxHeaderSeparator;

		private Label labelHeaderSeparator;

		private Button buttonHeaderSeparatorColor;

		private Button buttonFooterSeparatorColor;

		private GroupBox groupBoxFooter;

		private Label labelHeaderBackground;

		private Button buttonHeaderBackground;

		private Button buttonFooterBackground;

		private Label labelFooterBackground;

		private Label labelHeaderSpaceAfter;

		private NumericUpDown numericUpDownHeaderSpaceAfter;

		private NumericUpDown numericUpDownFooterSpaceBefore;

		private Label labelFooterSpaceBefore;

		private Label labelPageNumberStart;

		private NumericUpDown numericUpDownPageNumberStart;

		private Label labelThreshold;

		private RadioButton radioButtonThreshold9095;

		private RadioButton radioButtonThreshold9599;

		private Label labelCharacterForEmptyCells;

		private TextBox textBoxCharacterForEmptyCells;

		private RadioButton radioButtonThreshold90;

		private RadioButton radioButtonThreshold95;

		private RadioButton radioButtonThreshold99;

		private Label labelCountsBackColor;

		private Label labelMeansBackColor;

		private CheckBox checkBoxCountsUseChi2Colors;

		private Button buttonCountChi2BackColors;

		private CheckBox checkBoxDisplayPercentSign;

		private CheckBox checkBoxAdjustPercentages;

		private RadioButton radioButtonCountsCIH;

		private RadioButton radioButtonCountsCIV;

		private RadioButton radioButtonMeanTestCI;

		/// <summary>
		/// One of the startupPage values. It chooses the visible panel and title, which fields
		/// Reload loads, and whether OK and Save As copy the layout controls into m_table.
		/// </summary>
		private int m_mode;

		/// <summary>
		/// Values of mode: the general table panel or the page layout panel.
		/// </summary>
		public static class startupPage
		{
			public const int table = 0;
			public const int page = 1;
		}

		/// <summary>
		/// InitializeComponent must run first, because it creates the panels and cell content
		/// controls used below. The table's values reach the controls later, in the Load handler. A
		/// mode other than 0 or 1 changes neither panel and leaves the title from resources.
		/// </summary>
		public FTableSettingsDlg(int mode, SDBTableSettingsData table, SDBRequestPanel requestPanel)
		{
			this.InitializeComponent();
						
			this.m_mode = mode;
			switch (this.m_mode)
			{
			case startupPage.table:
				this.panelGeneral.Visible = true;
				// The two panels keep their resource positions; the visible one is moved to the
				// top left corner of the form.
				panelGeneral.Location = new System.Drawing.Point(0, 0);
				this.panelLayout.Visible = false;
				this.Text = SDBMessages.GetMessage ("TableSettingsTitle");
				break;
			case startupPage.page:
				this.panelGeneral.Visible = false;
				this.panelLayout.Visible = true;
				this.panelLayout.Location = new System.Drawing.Point(0, 0);
				this.Text = SDBMessages.GetMessage ("PageSettingsTitle");
				break;
			default:
				break;
			}
			this.m_requestPanel = requestPanel;
			this.m_table = table;
			// The cell content controls get the MD and ND configurations here, before Load,
			// because Reload and the selection handlers read Cfg.visible and the
			// adjust-percentages flags through them.
			this.sdbucCellContentCfgMD.Cfg = this.m_table.MD;
			this.sdbucCellContentCfgND.Cfg = this.m_table.ND;
		}

		/// <summary>
		/// components owns the image list; disposing it with the form releases the images.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Designer-style construction: texts, sizes and positions come from resources through
		/// ApplyResources. Checked defaults are set before the CheckedChanged handlers are
		/// attached, so those handlers do not run here. The margin, header/footer height, space and
		/// page-number up-downs and the header/footer separator combos get no change handler; their
		/// values reach m_table only through UpdateLayoutData.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FTableSettingsDlg));
			this.fontDialog = new FontDialog();
			this.colorDialog = new ColorDialog();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.buttonLoad = new Button();
			this.imageList = new ImageList(this.components);
			this.buttonSaveAs = new Button();
			this.panelGeneral = new Panel();
			this.checkBoxDisplayPercentSign = new CheckBox();
			this.radioButtonThreshold99 = new RadioButton();
			this.radioButtonThreshold95 = new RadioButton();
			this.radioButtonThreshold90 = new RadioButton();
			this.textBoxCharacterForEmptyCells = new TextBox();
			this.labelCharacterForEmptyCells = new Label();
			this.radioButtonThreshold9599 = new RadioButton();
			this.radioButtonThreshold9095 = new RadioButton();
			this.labelThreshold = new Label();
			this.groupBoxMeans = new GroupBox();
			this.radioButtonMeanTestCI = new RadioButton();
			this.labelMeansBackColor = new Label();
			this.buttonMeanDataStyle = new Button();
			this.radioButtonMeanTestMean = new RadioButton();
			this.radioButtonMeanTestNone = new RadioButton();
			this.label6 = new Label();
			this.checkBoxTestMeanCompareToTotal = new CheckBox();
			this.sdbucCellContentCfgMD = new SDBUCCellContentCfg();
			this.checkBoxMeanDataVisible = new CheckBox();
			this.buttonMeanDataBackground = new Button();
			this.groupBoxCounts = new GroupBox();
			this.radioButtonCountsCIH = new RadioButton();
			this.radioButtonCountsCIV = new RadioButton();
			this.buttonCountChi2BackColors = new Button();
			this.checkBoxCountsUseChi2Colors = new CheckBox();
			this.labelCountsBackColor = new Label();
			this.buttonNormalDataStyle = new Button();
			this.radioButtonCountsTestNone = new RadioButton();
			this.checkBoxCountsTestCompareProportionsToTotal = new CheckBox();
			this.radioButtonCountsTestProportions = new RadioButton();
			this.label3 = new Label();
			this.radioButtonCountsTestChi2 = new RadioButton();
			this.sdbucCellContentCfgND = new SDBUCCellContentCfg();
			this.checkBoxNormalDataVisible = new CheckBox();
			this.buttonNormalDataBackground = new Button();
			this.checkBoxAdjustPercentages = new CheckBox();
			this.groupBoxBanners = new GroupBox();
			this.buttonBannersSecondStageLabelsBackground = new Button();
			this.buttonBannersFirstStageLabelsBackground = new Button();
			this.buttonBannersCellsSeparatorColor = new Button();
			this.buttonBannersExternalBorderColor = new Button();
			this.buttonBannersSecondStageStyle = new Button();
			this.buttonBannersSecondStageBackground = new Button();
			this.buttonBannersFirstStageStyle = new Button();
			this.buttonBannersFirstStageBackground = new Button();
			this.comboBoxSortColumns = new ComboBox();
			this.labelSortColumns = new Label();
			this.checkBoxBannersSecondStageShowLabels = new CheckBox();
			this.checkBoxBannersFirstStageShowLabels = new CheckBox();
			this.label2 = new Label();
			this.comboBoxColumnsHJustify = new SDBComboBoxJustify();
			this.label1 = new Label();
			this.comboBoxColumnsVJustify = new SDBComboBoxJustify();
			this.labelColumnJustify = new Label();
			this.checkBoxBannersDisplayEmpty = new CheckBox();
			this.label7 = new Label();
			this.comboBoxBannersCellsSeparator = new SDBComboBoxLineStyle();
			this.comboBoxBannersExternalBorder = new SDBComboBoxLineStyle();
			this.label8 = new Label();
			this.checkBoxBannersSecondStageVisible = new CheckBox();
			this.checkBoxBannersFirstStageVisible = new CheckBox();
			this.label9 = new Label();
			this.labelBannersFirstStageStyle = new Label();
			this.groupBoxStubs = new GroupBox();
			this.buttonStubsSecondStageLabelsBackground = new Button();
			this.buttonStubsFirstStageLabelsBackground = new Button();
			this.buttonStubsCellsSeparatorColor = new Button();
			this.buttonStubsExternalBorderColor = new Button();
			this.buttonStubsSecondStageStyle = new Button();
			this.buttonStubsSecondStageBackground = new Button();
			this.comboBoxSortLines = new ComboBox();
			this.labelSortLines = new Label();
			this.checkBoxStubsSecondStageShowLabels = new CheckBox();
			this.checkBoxStubsFirstStageShowLabels = new CheckBox();
			this.checkBoxStubsDisplayEmpty = new CheckBox();
			this.labelStubsCellsSeparator = new Label();
			this.comboBoxStubsCellsSeparator = new SDBComboBoxLineStyle();
			this.comboBoxStubsExternalBorder = new SDBComboBoxLineStyle();
			this.labelStubsExternalBorder = new Label();
			this.checkBoxStubsSecondStageVisible = new CheckBox();
			this.checkBoxStubsFirstStageVisible = new CheckBox();
			this.labelStubsSecondStageStyle = new Label();
			this.labelStubsFirstStageStyle = new Label();
			this.numericUpDownLineIndent = new NumericUpDown();
			this.labelLineIndent = new Label();
			this.buttonStubsFirstStageStyle = new Button();
			this.buttonStubsFirstStageBackground = new Button();
			this.panelLayout = new Panel();
			this.groupBoxFooter = new GroupBox();
			this.numericUpDownFooterSpaceBefore = new NumericUpDown();
			this.labelFooterSpaceBefore = new Label();
			this.buttonFooterBackground = new Button();
			this.labelFooterBackground = new Label();
			this.buttonFooterSeparatorColor = new Button();
			this.comboBoxFooterSeparator = new SDBComboBoxLineStyle();
			this.labelFooterSeparator = new Label();
			this.sdbucFooterEditor = new SDBUCHeaderFooterEditor();
			this.groupBoxHeader = new GroupBox();
			this.numericUpDownHeaderSpaceAfter = new NumericUpDown();
			this.labelHeaderSpaceAfter = new Label();
			this.buttonHeaderBackground = new Button();
			this.labelHeaderBackground = new Label();
			this.buttonHeaderSeparatorColor = new Button();
			this.comboBoxHeaderSeparator = new SDBComboBoxLineStyle();
			this.labelHeaderSeparator = new Label();
			this.sdbucHeaderEditor = new SDBUCHeaderFooterEditor();
			this.groupBoxMargins = new GroupBox();
			this.numericUpDownFooterHeight = new NumericUpDown();
			this.labelFooter = new Label();
			this.numericUpDownHeaderHeight = new NumericUpDown();
			this.labelHeader = new Label();
			this.numericUpDownMarginBottom = new NumericUpDown();
			this.labelMarginBottom = new Label();
			this.numericUpDownMarginRight = new NumericUpDown();
			this.labelMarginRight = new Label();
			this.numericUpDownMarginLeft = new NumericUpDown();
			this.labelMarginLeft = new Label();
			this.numericUpDownMarginTop = new NumericUpDown();
			this.labelMarginTop = new Label();
			this.groupBoxPrintingOptions = new GroupBox();
			this.numericUpDownPageNumberStart = new NumericUpDown();
			this.labelPageNumberStart = new Label();
			this.checkBoxCenterHorizontally = new CheckBox();
			this.checkBoxCenterVertically = new CheckBox();
			this.checkBoxAutoAdjust = new CheckBox();
			this.groupBoxPrintingDirection = new GroupBox();
			this.radioButtonDownRight = new RadioButton();
			this.radioButtonRightDown = new RadioButton();
			this.panelGeneral.SuspendLayout();
			this.groupBoxMeans.SuspendLayout();
			this.groupBoxCounts.SuspendLayout();
			this.groupBoxBanners.SuspendLayout();
			this.groupBoxStubs.SuspendLayout();
			((ISupportInitialize)this.numericUpDownLineIndent).BeginInit();
			this.panelLayout.SuspendLayout();
			this.groupBoxFooter.SuspendLayout();
			((ISupportInitialize)this.numericUpDownFooterSpaceBefore).BeginInit();
			this.groupBoxHeader.SuspendLayout();
			((ISupportInitialize)this.numericUpDownHeaderSpaceAfter).BeginInit();
			this.groupBoxMargins.SuspendLayout();
			((ISupportInitialize)this.numericUpDownFooterHeight).BeginInit();
			((ISupportInitialize)this.numericUpDownHeaderHeight).BeginInit();
			((ISupportInitialize)this.numericUpDownMarginBottom).BeginInit();
			((ISupportInitialize)this.numericUpDownMarginRight).BeginInit();
			((ISupportInitialize)this.numericUpDownMarginLeft).BeginInit();
			((ISupportInitialize)this.numericUpDownMarginTop).BeginInit();
			this.groupBoxPrintingOptions.SuspendLayout();
			((ISupportInitialize)this.numericUpDownPageNumberStart).BeginInit();
			this.groupBoxPrintingDirection.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.ImageKey = "";
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			componentResourceManager.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.ImageKey = "";
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
			componentResourceManager.ApplyResources(this.buttonLoad, "buttonLoad");
			this.buttonLoad.ImageKey = "";
			this.buttonLoad.Name = "buttonLoad";
			this.buttonLoad.Click += new EventHandler(this.buttonLoad_Click);
			this.imageList.ImageStream = (ImageListStreamer)componentResourceManager.GetObject("imageList.ImageStream");
			this.imageList.TransparentColor = Color.Transparent;
			this.imageList.Images.SetKeyName(0, "");
			this.imageList.Images.SetKeyName(1, "");
			this.imageList.Images.SetKeyName(2, "");
			componentResourceManager.ApplyResources(this.buttonSaveAs, "buttonSaveAs");
			this.buttonSaveAs.ImageKey = "";
			this.buttonSaveAs.Name = "buttonSaveAs";
			this.buttonSaveAs.Click += new EventHandler(this.buttonSaveAs_Click);
			componentResourceManager.ApplyResources(this.panelGeneral, "panelGeneral");
			this.panelGeneral.Controls.Add(this.checkBoxDisplayPercentSign);
			this.panelGeneral.Controls.Add(this.radioButtonThreshold99);
			this.panelGeneral.Controls.Add(this.radioButtonThreshold95);
			this.panelGeneral.Controls.Add(this.radioButtonThreshold90);
			this.panelGeneral.Controls.Add(this.textBoxCharacterForEmptyCells);
			this.panelGeneral.Controls.Add(this.labelCharacterForEmptyCells);
			this.panelGeneral.Controls.Add(this.radioButtonThreshold9599);
			this.panelGeneral.Controls.Add(this.radioButtonThreshold9095);
			this.panelGeneral.Controls.Add(this.labelThreshold);
			this.panelGeneral.Controls.Add(this.groupBoxMeans);
			this.panelGeneral.Controls.Add(this.groupBoxCounts);
			this.panelGeneral.Controls.Add(this.groupBoxBanners);
			this.panelGeneral.Controls.Add(this.groupBoxStubs);
			this.panelGeneral.Name = "panelGeneral";
			componentResourceManager.ApplyResources(this.checkBoxDisplayPercentSign, "checkBoxDisplayPercentSign");
			this.checkBoxDisplayPercentSign.ImageKey = "";
			this.checkBoxDisplayPercentSign.Name = "checkBoxDisplayPercentSign";
			this.checkBoxDisplayPercentSign.CheckedChanged += new EventHandler(this.checkBoxDisplayPercentSign_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonThreshold99, "radioButtonThreshold99");
			this.radioButtonThreshold99.ImageKey = "";
			this.radioButtonThreshold99.Name = "radioButtonThreshold99";
			this.radioButtonThreshold99.CheckedChanged += new EventHandler(this.radioButtonThreshold99_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonThreshold95, "radioButtonThreshold95");
			this.radioButtonThreshold95.ImageKey = "";
			this.radioButtonThreshold95.Name = "radioButtonThreshold95";
			this.radioButtonThreshold95.CheckedChanged += new EventHandler(this.radioButtonThreshold95_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonThreshold90, "radioButtonThreshold90");
			this.radioButtonThreshold90.ImageKey = "";
			this.radioButtonThreshold90.Name = "radioButtonThreshold90";
			this.radioButtonThreshold90.CheckedChanged += new EventHandler(this.radioButtonThreshold90_CheckedChanged);
			componentResourceManager.ApplyResources(this.textBoxCharacterForEmptyCells, "textBoxCharacterForEmptyCells");
			this.textBoxCharacterForEmptyCells.Name = "textBoxCharacterForEmptyCells";
			this.textBoxCharacterForEmptyCells.TextChanged += new EventHandler(this.textBoxCharacterForEmptyCells_TextChanged);
			componentResourceManager.ApplyResources(this.labelCharacterForEmptyCells, "labelCharacterForEmptyCells");
			this.labelCharacterForEmptyCells.ImageKey = "";
			this.labelCharacterForEmptyCells.Name = "labelCharacterForEmptyCells";
			componentResourceManager.ApplyResources(this.radioButtonThreshold9599, "radioButtonThreshold9599");
			this.radioButtonThreshold9599.ImageKey = "";
			this.radioButtonThreshold9599.Name = "radioButtonThreshold9599";
			this.radioButtonThreshold9599.CheckedChanged += new EventHandler(this.radioButtonThreshold9599_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonThreshold9095, "radioButtonThreshold9095");
			this.radioButtonThreshold9095.Checked = true;
			this.radioButtonThreshold9095.ImageKey = "";
			this.radioButtonThreshold9095.Name = "radioButtonThreshold9095";
			this.radioButtonThreshold9095.TabStop = true;
			this.radioButtonThreshold9095.CheckedChanged += new EventHandler(this.radioButtonThreshold9095_CheckedChanged);
			componentResourceManager.ApplyResources(this.labelThreshold, "labelThreshold");
			this.labelThreshold.ImageKey = "";
			this.labelThreshold.Name = "labelThreshold";
			componentResourceManager.ApplyResources(this.groupBoxMeans, "groupBoxMeans");
			this.groupBoxMeans.Controls.Add(this.radioButtonMeanTestCI);
			this.groupBoxMeans.Controls.Add(this.labelMeansBackColor);
			this.groupBoxMeans.Controls.Add(this.buttonMeanDataStyle);
			this.groupBoxMeans.Controls.Add(this.radioButtonMeanTestMean);
			this.groupBoxMeans.Controls.Add(this.radioButtonMeanTestNone);
			this.groupBoxMeans.Controls.Add(this.label6);
			this.groupBoxMeans.Controls.Add(this.checkBoxTestMeanCompareToTotal);
			this.groupBoxMeans.Controls.Add(this.sdbucCellContentCfgMD);
			this.groupBoxMeans.Controls.Add(this.checkBoxMeanDataVisible);
			this.groupBoxMeans.Controls.Add(this.buttonMeanDataBackground);
			this.groupBoxMeans.Name = "groupBoxMeans";
			this.groupBoxMeans.TabStop = false;
			componentResourceManager.ApplyResources(this.radioButtonMeanTestCI, "radioButtonMeanTestCI");
			this.radioButtonMeanTestCI.ImageKey = "";
			this.radioButtonMeanTestCI.Name = "radioButtonMeanTestCI";
			this.radioButtonMeanTestCI.CheckedChanged += new EventHandler(this.radioButtonMeanTestCI_CheckedChanged);
			componentResourceManager.ApplyResources(this.labelMeansBackColor, "labelMeansBackColor");
			this.labelMeansBackColor.ImageKey = "";
			this.labelMeansBackColor.Name = "labelMeansBackColor";
			componentResourceManager.ApplyResources(this.buttonMeanDataStyle, "buttonMeanDataStyle");
			this.buttonMeanDataStyle.ImageKey = "";
			this.buttonMeanDataStyle.Name = "buttonMeanDataStyle";
			this.buttonMeanDataStyle.Click += new EventHandler(this.buttonMeanDataStyle_Click);
			componentResourceManager.ApplyResources(this.radioButtonMeanTestMean, "radioButtonMeanTestMean");
			this.radioButtonMeanTestMean.ImageKey = "";
			this.radioButtonMeanTestMean.Name = "radioButtonMeanTestMean";
			this.radioButtonMeanTestMean.CheckedChanged += new EventHandler(this.radioButtonMeanTestMean_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonMeanTestNone, "radioButtonMeanTestNone");
			this.radioButtonMeanTestNone.Checked = true;
			this.radioButtonMeanTestNone.ImageKey = "";
			this.radioButtonMeanTestNone.Name = "radioButtonMeanTestNone";
			this.radioButtonMeanTestNone.TabStop = true;
			this.radioButtonMeanTestNone.CheckedChanged += new EventHandler(this.radioButtonMeanTestNone_CheckedChanged);
			componentResourceManager.ApplyResources(this.label6, "label6");
			this.label6.ImageKey = "";
			this.label6.Name = "label6";
			componentResourceManager.ApplyResources(this.checkBoxTestMeanCompareToTotal, "checkBoxTestMeanCompareToTotal");
			this.checkBoxTestMeanCompareToTotal.ImageKey = "";
			this.checkBoxTestMeanCompareToTotal.Name = "checkBoxTestMeanCompareToTotal";
			this.checkBoxTestMeanCompareToTotal.CheckedChanged += new EventHandler(this.checkBoxTestMeanCompareToTotal_CheckedChanged);
			componentResourceManager.ApplyResources(this.sdbucCellContentCfgMD, "sdbucCellContentCfgMD");
			this.sdbucCellContentCfgMD.BackColor = SystemColors.Window;
			this.sdbucCellContentCfgMD.Cfg = null;
			this.sdbucCellContentCfgMD.Name = "sdbucCellContentCfgMD";
			this.sdbucCellContentCfgMD.selectedIndex = -1;
			this.sdbucCellContentCfgMD.SelectedIndexChanged += new EventHandler(this.sdbucCellContentCfgMD_SelectedIndexChanged);
			this.sdbucCellContentCfgMD.DoubleClick += new EventHandler(this.sdbucCellContentCfgMD_DoubleClick);
			componentResourceManager.ApplyResources(this.checkBoxMeanDataVisible, "checkBoxMeanDataVisible");
			this.checkBoxMeanDataVisible.ImageKey = "";
			this.checkBoxMeanDataVisible.Name = "checkBoxMeanDataVisible";
			this.checkBoxMeanDataVisible.CheckedChanged += new EventHandler(this.checkBoxMeanDataVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.buttonMeanDataBackground, "buttonMeanDataBackground");
			this.buttonMeanDataBackground.ImageKey = "";
			this.buttonMeanDataBackground.Name = "buttonMeanDataBackground";
			this.buttonMeanDataBackground.Click += new EventHandler(this.buttonMeanDataBackground_Click);
			componentResourceManager.ApplyResources(this.groupBoxCounts, "groupBoxCounts");
			this.groupBoxCounts.Controls.Add(this.radioButtonCountsCIH);
			this.groupBoxCounts.Controls.Add(this.radioButtonCountsCIV);
			this.groupBoxCounts.Controls.Add(this.buttonCountChi2BackColors);
			this.groupBoxCounts.Controls.Add(this.checkBoxCountsUseChi2Colors);
			this.groupBoxCounts.Controls.Add(this.labelCountsBackColor);
			this.groupBoxCounts.Controls.Add(this.buttonNormalDataStyle);
			this.groupBoxCounts.Controls.Add(this.radioButtonCountsTestNone);
			this.groupBoxCounts.Controls.Add(this.checkBoxCountsTestCompareProportionsToTotal);
			this.groupBoxCounts.Controls.Add(this.radioButtonCountsTestProportions);
			this.groupBoxCounts.Controls.Add(this.label3);
			this.groupBoxCounts.Controls.Add(this.radioButtonCountsTestChi2);
			this.groupBoxCounts.Controls.Add(this.sdbucCellContentCfgND);
			this.groupBoxCounts.Controls.Add(this.checkBoxNormalDataVisible);
			this.groupBoxCounts.Controls.Add(this.buttonNormalDataBackground);
			this.groupBoxCounts.Controls.Add(this.checkBoxAdjustPercentages);
			this.groupBoxCounts.Name = "groupBoxCounts";
			this.groupBoxCounts.TabStop = false;
			componentResourceManager.ApplyResources(this.radioButtonCountsCIH, "radioButtonCountsCIH");
			this.radioButtonCountsCIH.ImageKey = "";
			this.radioButtonCountsCIH.Name = "radioButtonCountsCIH";
			this.radioButtonCountsCIH.CheckedChanged += new EventHandler(this.radioButtonCountsCIH_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonCountsCIV, "radioButtonCountsCIV");
			this.radioButtonCountsCIV.ImageKey = "";
			this.radioButtonCountsCIV.Name = "radioButtonCountsCIV";
			this.radioButtonCountsCIV.CheckedChanged += new EventHandler(this.radioButtonCountsCIV_CheckedChanged);
			componentResourceManager.ApplyResources(this.buttonCountChi2BackColors, "buttonCountChi2BackColors");
			this.buttonCountChi2BackColors.ImageKey = "";
			this.buttonCountChi2BackColors.Name = "buttonCountChi2BackColors";
			this.buttonCountChi2BackColors.Click += new EventHandler(this.buttonCountChi2BackColors_Click);
			componentResourceManager.ApplyResources(this.checkBoxCountsUseChi2Colors, "checkBoxCountsUseChi2Colors");
			this.checkBoxCountsUseChi2Colors.ImageKey = "";
			this.checkBoxCountsUseChi2Colors.Name = "checkBoxCountsUseChi2Colors";
			this.checkBoxCountsUseChi2Colors.CheckedChanged += new EventHandler(this.checkBoxCountsUseChi2Colors_CheckedChanged);
			componentResourceManager.ApplyResources(this.labelCountsBackColor, "labelCountsBackColor");
			this.labelCountsBackColor.ImageKey = "";
			this.labelCountsBackColor.Name = "labelCountsBackColor";
			componentResourceManager.ApplyResources(this.buttonNormalDataStyle, "buttonNormalDataStyle");
			this.buttonNormalDataStyle.ImageKey = "";
			this.buttonNormalDataStyle.Name = "buttonNormalDataStyle";
			this.buttonNormalDataStyle.Click += new EventHandler(this.buttonNormalDataStyle_Click);
			componentResourceManager.ApplyResources(this.radioButtonCountsTestNone, "radioButtonCountsTestNone");
			this.radioButtonCountsTestNone.Checked = true;
			this.radioButtonCountsTestNone.ImageKey = "";
			this.radioButtonCountsTestNone.Name = "radioButtonCountsTestNone";
			this.radioButtonCountsTestNone.TabStop = true;
			this.radioButtonCountsTestNone.CheckedChanged += new EventHandler(this.radioButtonCountsTestNone_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxCountsTestCompareProportionsToTotal, "checkBoxCountsTestCompareProportionsToTotal");
			this.checkBoxCountsTestCompareProportionsToTotal.ImageKey = "";
			this.checkBoxCountsTestCompareProportionsToTotal.Name = "checkBoxCountsTestCompareProportionsToTotal";
			this.checkBoxCountsTestCompareProportionsToTotal.CheckedChanged += new EventHandler(this.checkBoxCountsTestCompareProportionsToTotal_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonCountsTestProportions, "radioButtonCountsTestProportions");
			this.radioButtonCountsTestProportions.ImageKey = "";
			this.radioButtonCountsTestProportions.Name = "radioButtonCountsTestProportions";
			this.radioButtonCountsTestProportions.CheckedChanged += new EventHandler(this.radioButtonTestProportions_CheckedChanged);
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.label3.ImageKey = "";
			this.label3.Name = "label3";
			componentResourceManager.ApplyResources(this.radioButtonCountsTestChi2, "radioButtonCountsTestChi2");
			this.radioButtonCountsTestChi2.ImageKey = "";
			this.radioButtonCountsTestChi2.Name = "radioButtonCountsTestChi2";
			this.radioButtonCountsTestChi2.CheckedChanged += new EventHandler(this.radioButtonCountsTestChi2_CheckedChanged);
			componentResourceManager.ApplyResources(this.sdbucCellContentCfgND, "sdbucCellContentCfgND");
			this.sdbucCellContentCfgND.BackColor = SystemColors.Window;
			this.sdbucCellContentCfgND.Cfg = null;
			this.sdbucCellContentCfgND.Name = "sdbucCellContentCfgND";
			this.sdbucCellContentCfgND.selectedIndex = -1;
			this.sdbucCellContentCfgND.SelectedIndexChanged += new EventHandler(this.sdbucCellContentCfgND_SelectedIndexChanged);
			this.sdbucCellContentCfgND.DoubleClick += new EventHandler(this.sdbucCellContentCfgND_DoubleClick);
			componentResourceManager.ApplyResources(this.checkBoxNormalDataVisible, "checkBoxNormalDataVisible");
			this.checkBoxNormalDataVisible.ImageKey = "";
			this.checkBoxNormalDataVisible.Name = "checkBoxNormalDataVisible";
			this.checkBoxNormalDataVisible.CheckedChanged += new EventHandler(this.checkBoxNormalDataVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.buttonNormalDataBackground, "buttonNormalDataBackground");
			this.buttonNormalDataBackground.ImageKey = "";
			this.buttonNormalDataBackground.Name = "buttonNormalDataBackground";
			this.buttonNormalDataBackground.Click += new EventHandler(this.buttonNormalDataBackground_Click);
			componentResourceManager.ApplyResources(this.checkBoxAdjustPercentages, "checkBoxAdjustPercentages");
			this.checkBoxAdjustPercentages.ImageKey = "";
			this.checkBoxAdjustPercentages.Name = "checkBoxAdjustPercentages";
			this.checkBoxAdjustPercentages.CheckedChanged += new EventHandler(this.checkBoxAdjustPercents_CheckedChanged);
			componentResourceManager.ApplyResources(this.groupBoxBanners, "groupBoxBanners");
			this.groupBoxBanners.Controls.Add(this.buttonBannersSecondStageLabelsBackground);
			this.groupBoxBanners.Controls.Add(this.buttonBannersFirstStageLabelsBackground);
			this.groupBoxBanners.Controls.Add(this.buttonBannersCellsSeparatorColor);
			this.groupBoxBanners.Controls.Add(this.buttonBannersExternalBorderColor);
			this.groupBoxBanners.Controls.Add(this.buttonBannersSecondStageStyle);
			this.groupBoxBanners.Controls.Add(this.buttonBannersSecondStageBackground);
			this.groupBoxBanners.Controls.Add(this.buttonBannersFirstStageStyle);
			this.groupBoxBanners.Controls.Add(this.buttonBannersFirstStageBackground);
			this.groupBoxBanners.Controls.Add(this.comboBoxSortColumns);
			this.groupBoxBanners.Controls.Add(this.labelSortColumns);
			this.groupBoxBanners.Controls.Add(this.checkBoxBannersSecondStageShowLabels);
			this.groupBoxBanners.Controls.Add(this.checkBoxBannersFirstStageShowLabels);
			this.groupBoxBanners.Controls.Add(this.label2);
			this.groupBoxBanners.Controls.Add(this.comboBoxColumnsHJustify);
			this.groupBoxBanners.Controls.Add(this.label1);
			this.groupBoxBanners.Controls.Add(this.comboBoxColumnsVJustify);
			this.groupBoxBanners.Controls.Add(this.labelColumnJustify);
			this.groupBoxBanners.Controls.Add(this.checkBoxBannersDisplayEmpty);
			this.groupBoxBanners.Controls.Add(this.label7);
			this.groupBoxBanners.Controls.Add(this.comboBoxBannersCellsSeparator);
			this.groupBoxBanners.Controls.Add(this.comboBoxBannersExternalBorder);
			this.groupBoxBanners.Controls.Add(this.label8);
			this.groupBoxBanners.Controls.Add(this.checkBoxBannersSecondStageVisible);
			this.groupBoxBanners.Controls.Add(this.checkBoxBannersFirstStageVisible);
			this.groupBoxBanners.Controls.Add(this.label9);
			this.groupBoxBanners.Controls.Add(this.labelBannersFirstStageStyle);
			this.groupBoxBanners.Name = "groupBoxBanners";
			this.groupBoxBanners.TabStop = false;
			componentResourceManager.ApplyResources(this.buttonBannersSecondStageLabelsBackground, "buttonBannersSecondStageLabelsBackground");
			this.buttonBannersSecondStageLabelsBackground.ImageKey = "";
			this.buttonBannersSecondStageLabelsBackground.Name = "buttonBannersSecondStageLabelsBackground";
			this.buttonBannersSecondStageLabelsBackground.Click += new EventHandler(this.buttonBannersSecondStageLabelsBackground_Click);
			componentResourceManager.ApplyResources(this.buttonBannersFirstStageLabelsBackground, "buttonBannersFirstStageLabelsBackground");
			this.buttonBannersFirstStageLabelsBackground.ImageKey = "";
			this.buttonBannersFirstStageLabelsBackground.Name = "buttonBannersFirstStageLabelsBackground";
			this.buttonBannersFirstStageLabelsBackground.Click += new EventHandler(this.buttonBannersFirstStageLabelsBackground_Click);
			componentResourceManager.ApplyResources(this.buttonBannersCellsSeparatorColor, "buttonBannersCellsSeparatorColor");
			this.buttonBannersCellsSeparatorColor.ImageKey = "";
			this.buttonBannersCellsSeparatorColor.Name = "buttonBannersCellsSeparatorColor";
			this.buttonBannersCellsSeparatorColor.Click += new EventHandler(this.buttonBannersCellsSeparatorColor_Click);
			componentResourceManager.ApplyResources(this.buttonBannersExternalBorderColor, "buttonBannersExternalBorderColor");
			this.buttonBannersExternalBorderColor.ImageKey = "";
			this.buttonBannersExternalBorderColor.Name = "buttonBannersExternalBorderColor";
			this.buttonBannersExternalBorderColor.Click += new EventHandler(this.buttonBannersExternalBorderColor_Click);
			componentResourceManager.ApplyResources(this.buttonBannersSecondStageStyle, "buttonBannersSecondStageStyle");
			this.buttonBannersSecondStageStyle.ImageKey = "";
			this.buttonBannersSecondStageStyle.Name = "buttonBannersSecondStageStyle";
			this.buttonBannersSecondStageStyle.Click += new EventHandler(this.buttonBannersSecondStageStyle_Click);
			componentResourceManager.ApplyResources(this.buttonBannersSecondStageBackground, "buttonBannersSecondStageBackground");
			this.buttonBannersSecondStageBackground.ImageKey = "";
			this.buttonBannersSecondStageBackground.Name = "buttonBannersSecondStageBackground";
			this.buttonBannersSecondStageBackground.Click += new EventHandler(this.buttonBannersSecondStageBackground_Click);
			componentResourceManager.ApplyResources(this.buttonBannersFirstStageStyle, "buttonBannersFirstStageStyle");
			this.buttonBannersFirstStageStyle.ImageKey = "";
			this.buttonBannersFirstStageStyle.Name = "buttonBannersFirstStageStyle";
			this.buttonBannersFirstStageStyle.Click += new EventHandler(this.buttonBannersFirstStageStyle_Click);
			componentResourceManager.ApplyResources(this.buttonBannersFirstStageBackground, "buttonBannersFirstStageBackground");
			this.buttonBannersFirstStageBackground.ImageKey = "";
			this.buttonBannersFirstStageBackground.Name = "buttonBannersFirstStageBackground";
			this.buttonBannersFirstStageBackground.Click += new EventHandler(this.buttonBannersFirstStageBackground_Click);
			componentResourceManager.ApplyResources(this.comboBoxSortColumns, "comboBoxSortColumns");
			this.comboBoxSortColumns.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSortColumns.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxSortColumns.Items"),
				componentResourceManager.GetString("comboBoxSortColumns.Items1"),
				componentResourceManager.GetString("comboBoxSortColumns.Items2")
			});
			this.comboBoxSortColumns.Name = "comboBoxSortColumns";
			this.comboBoxSortColumns.SelectedIndexChanged += new EventHandler(this.comboBoxSortColumns_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.labelSortColumns, "labelSortColumns");
			this.labelSortColumns.ImageKey = "";
			this.labelSortColumns.Name = "labelSortColumns";
			componentResourceManager.ApplyResources(this.checkBoxBannersSecondStageShowLabels, "checkBoxBannersSecondStageShowLabels");
			this.checkBoxBannersSecondStageShowLabels.ImageKey = "";
			this.checkBoxBannersSecondStageShowLabels.Name = "checkBoxBannersSecondStageShowLabels";
			this.checkBoxBannersSecondStageShowLabels.CheckedChanged += new EventHandler(this.checkBoxBannersSecondStageShowLabels_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxBannersFirstStageShowLabels, "checkBoxBannersFirstStageShowLabels");
			this.checkBoxBannersFirstStageShowLabels.ImageKey = "";
			this.checkBoxBannersFirstStageShowLabels.Name = "checkBoxBannersFirstStageShowLabels";
			this.checkBoxBannersFirstStageShowLabels.CheckedChanged += new EventHandler(this.checkBoxBannersFirstStageShowLabels_CheckedChanged);
			componentResourceManager.ApplyResources(this.label2, "label2");
			this.label2.ImageKey = "";
			this.label2.Name = "label2";
			componentResourceManager.ApplyResources(this.comboBoxColumnsHJustify, "comboBoxColumnsHJustify");
			this.comboBoxColumnsHJustify.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxColumnsHJustify.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxColumnsHJustify.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxColumnsHJustify.Items"),
				componentResourceManager.GetString("comboBoxColumnsHJustify.Items1"),
				componentResourceManager.GetString("comboBoxColumnsHJustify.Items2")
			});
			this.comboBoxColumnsHJustify.Name = "comboBoxColumnsHJustify";
			this.comboBoxColumnsHJustify.SelectedIndexChanged += new EventHandler(this.comboBoxColumnsHJustify_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.ImageKey = "";
			this.label1.Name = "label1";
			componentResourceManager.ApplyResources(this.comboBoxColumnsVJustify, "comboBoxColumnsVJustify");
			this.comboBoxColumnsVJustify.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxColumnsVJustify.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxColumnsVJustify.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxColumnsVJustify.Items"),
				componentResourceManager.GetString("comboBoxColumnsVJustify.Items1"),
				componentResourceManager.GetString("comboBoxColumnsVJustify.Items2")
			});
			this.comboBoxColumnsVJustify.Name = "comboBoxColumnsVJustify";
			this.comboBoxColumnsVJustify.SelectedIndexChanged += new EventHandler(this.comboBoxColumnsVJustify_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.labelColumnJustify, "labelColumnJustify");
			this.labelColumnJustify.ImageKey = "";
			this.labelColumnJustify.Name = "labelColumnJustify";
			componentResourceManager.ApplyResources(this.checkBoxBannersDisplayEmpty, "checkBoxBannersDisplayEmpty");
			this.checkBoxBannersDisplayEmpty.Checked = true;
			this.checkBoxBannersDisplayEmpty.CheckState = CheckState.Checked;
			this.checkBoxBannersDisplayEmpty.ImageKey = "";
			this.checkBoxBannersDisplayEmpty.Name = "checkBoxBannersDisplayEmpty";
			this.checkBoxBannersDisplayEmpty.CheckedChanged += new EventHandler(this.checkBoxBannersDisplayEmpty_CheckedChanged);
			componentResourceManager.ApplyResources(this.label7, "label7");
			this.label7.ImageKey = "";
			this.label7.Name = "label7";
			componentResourceManager.ApplyResources(this.comboBoxBannersCellsSeparator, "comboBoxBannersCellsSeparator");
			this.comboBoxBannersCellsSeparator.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxBannersCellsSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxBannersCellsSeparator.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxBannersCellsSeparator.Items"),
				componentResourceManager.GetString("comboBoxBannersCellsSeparator.Items1"),
				componentResourceManager.GetString("comboBoxBannersCellsSeparator.Items2")
			});
			this.comboBoxBannersCellsSeparator.Name = "comboBoxBannersCellsSeparator";
			this.comboBoxBannersCellsSeparator.SelectedIndexChanged += new EventHandler(this.comboBoxBannersCellsSeparator_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.comboBoxBannersExternalBorder, "comboBoxBannersExternalBorder");
			this.comboBoxBannersExternalBorder.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxBannersExternalBorder.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxBannersExternalBorder.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxBannersExternalBorder.Items"),
				componentResourceManager.GetString("comboBoxBannersExternalBorder.Items1"),
				componentResourceManager.GetString("comboBoxBannersExternalBorder.Items2")
			});
			this.comboBoxBannersExternalBorder.Name = "comboBoxBannersExternalBorder";
			this.comboBoxBannersExternalBorder.SelectedIndexChanged += new EventHandler(this.comboBoxBannersExternalBorder_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.label8, "label8");
			this.label8.ImageKey = "";
			this.label8.Name = "label8";
			componentResourceManager.ApplyResources(this.checkBoxBannersSecondStageVisible, "checkBoxBannersSecondStageVisible");
			this.checkBoxBannersSecondStageVisible.Checked = true;
			this.checkBoxBannersSecondStageVisible.CheckState = CheckState.Checked;
			this.checkBoxBannersSecondStageVisible.ImageKey = "";
			this.checkBoxBannersSecondStageVisible.Name = "checkBoxBannersSecondStageVisible";
			this.checkBoxBannersSecondStageVisible.CheckedChanged += new EventHandler(this.checkBoxBannersSecondStageVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxBannersFirstStageVisible, "checkBoxBannersFirstStageVisible");
			this.checkBoxBannersFirstStageVisible.Checked = true;
			this.checkBoxBannersFirstStageVisible.CheckState = CheckState.Checked;
			this.checkBoxBannersFirstStageVisible.ImageKey = "";
			this.checkBoxBannersFirstStageVisible.Name = "checkBoxBannersFirstStageVisible";
			this.checkBoxBannersFirstStageVisible.CheckedChanged += new EventHandler(this.checkBoxBannersFirstStageVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.label9, "label9");
			this.label9.ImageKey = "";
			this.label9.Name = "label9";
			componentResourceManager.ApplyResources(this.labelBannersFirstStageStyle, "labelBannersFirstStageStyle");
			this.labelBannersFirstStageStyle.ImageKey = "";
			this.labelBannersFirstStageStyle.Name = "labelBannersFirstStageStyle";
			componentResourceManager.ApplyResources(this.groupBoxStubs, "groupBoxStubs");
			this.groupBoxStubs.Controls.Add(this.buttonStubsSecondStageLabelsBackground);
			this.groupBoxStubs.Controls.Add(this.buttonStubsFirstStageLabelsBackground);
			this.groupBoxStubs.Controls.Add(this.buttonStubsCellsSeparatorColor);
			this.groupBoxStubs.Controls.Add(this.buttonStubsExternalBorderColor);
			this.groupBoxStubs.Controls.Add(this.buttonStubsSecondStageStyle);
			this.groupBoxStubs.Controls.Add(this.buttonStubsSecondStageBackground);
			this.groupBoxStubs.Controls.Add(this.comboBoxSortLines);
			this.groupBoxStubs.Controls.Add(this.labelSortLines);
			this.groupBoxStubs.Controls.Add(this.checkBoxStubsSecondStageShowLabels);
			this.groupBoxStubs.Controls.Add(this.checkBoxStubsFirstStageShowLabels);
			this.groupBoxStubs.Controls.Add(this.checkBoxStubsDisplayEmpty);
			this.groupBoxStubs.Controls.Add(this.labelStubsCellsSeparator);
			this.groupBoxStubs.Controls.Add(this.comboBoxStubsCellsSeparator);
			this.groupBoxStubs.Controls.Add(this.comboBoxStubsExternalBorder);
			this.groupBoxStubs.Controls.Add(this.labelStubsExternalBorder);
			this.groupBoxStubs.Controls.Add(this.checkBoxStubsSecondStageVisible);
			this.groupBoxStubs.Controls.Add(this.checkBoxStubsFirstStageVisible);
			this.groupBoxStubs.Controls.Add(this.labelStubsSecondStageStyle);
			this.groupBoxStubs.Controls.Add(this.labelStubsFirstStageStyle);
			this.groupBoxStubs.Controls.Add(this.numericUpDownLineIndent);
			this.groupBoxStubs.Controls.Add(this.labelLineIndent);
			this.groupBoxStubs.Controls.Add(this.buttonStubsFirstStageStyle);
			this.groupBoxStubs.Controls.Add(this.buttonStubsFirstStageBackground);
			this.groupBoxStubs.Name = "groupBoxStubs";
			this.groupBoxStubs.TabStop = false;
			componentResourceManager.ApplyResources(this.buttonStubsSecondStageLabelsBackground, "buttonStubsSecondStageLabelsBackground");
			this.buttonStubsSecondStageLabelsBackground.ImageKey = "";
			this.buttonStubsSecondStageLabelsBackground.Name = "buttonStubsSecondStageLabelsBackground";
			this.buttonStubsSecondStageLabelsBackground.Click += new EventHandler(this.buttonStubsSecondStageLabelsBackground_Click);
			componentResourceManager.ApplyResources(this.buttonStubsFirstStageLabelsBackground, "buttonStubsFirstStageLabelsBackground");
			this.buttonStubsFirstStageLabelsBackground.ImageKey = "";
			this.buttonStubsFirstStageLabelsBackground.Name = "buttonStubsFirstStageLabelsBackground";
			this.buttonStubsFirstStageLabelsBackground.Click += new EventHandler(this.buttonStubsFirstStageLabelsBackground_Click);
			componentResourceManager.ApplyResources(this.buttonStubsCellsSeparatorColor, "buttonStubsCellsSeparatorColor");
			this.buttonStubsCellsSeparatorColor.ImageKey = "";
			this.buttonStubsCellsSeparatorColor.Name = "buttonStubsCellsSeparatorColor";
			this.buttonStubsCellsSeparatorColor.Click += new EventHandler(this.buttonStubsCellsSeparatorColor_Click);
			componentResourceManager.ApplyResources(this.buttonStubsExternalBorderColor, "buttonStubsExternalBorderColor");
			this.buttonStubsExternalBorderColor.ImageKey = "";
			this.buttonStubsExternalBorderColor.Name = "buttonStubsExternalBorderColor";
			this.buttonStubsExternalBorderColor.Click += new EventHandler(this.buttonStubsExternalBorderColor_Click);
			componentResourceManager.ApplyResources(this.buttonStubsSecondStageStyle, "buttonStubsSecondStageStyle");
			this.buttonStubsSecondStageStyle.ImageKey = "";
			this.buttonStubsSecondStageStyle.Name = "buttonStubsSecondStageStyle";
			this.buttonStubsSecondStageStyle.Click += new EventHandler(this.buttonStubsSecondStageStyle_Click);
			componentResourceManager.ApplyResources(this.buttonStubsSecondStageBackground, "buttonStubsSecondStageBackground");
			this.buttonStubsSecondStageBackground.ImageKey = "";
			this.buttonStubsSecondStageBackground.Name = "buttonStubsSecondStageBackground";
			this.buttonStubsSecondStageBackground.Click += new EventHandler(this.buttonStubsSecondStageBackground_Click);
			componentResourceManager.ApplyResources(this.comboBoxSortLines, "comboBoxSortLines");
			this.comboBoxSortLines.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxSortLines.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxSortLines.Items"),
				componentResourceManager.GetString("comboBoxSortLines.Items1"),
				componentResourceManager.GetString("comboBoxSortLines.Items2")
			});
			this.comboBoxSortLines.Name = "comboBoxSortLines";
			this.comboBoxSortLines.SelectedIndexChanged += new EventHandler(this.comboBoxSortLines_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.labelSortLines, "labelSortLines");
			this.labelSortLines.ImageKey = "";
			this.labelSortLines.Name = "labelSortLines";
			componentResourceManager.ApplyResources(this.checkBoxStubsSecondStageShowLabels, "checkBoxStubsSecondStageShowLabels");
			this.checkBoxStubsSecondStageShowLabels.ImageKey = "";
			this.checkBoxStubsSecondStageShowLabels.Name = "checkBoxStubsSecondStageShowLabels";
			this.checkBoxStubsSecondStageShowLabels.CheckedChanged += new EventHandler(this.checkBoxStubsSecondStageShowLabels_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxStubsFirstStageShowLabels, "checkBoxStubsFirstStageShowLabels");
			this.checkBoxStubsFirstStageShowLabels.ImageKey = "";
			this.checkBoxStubsFirstStageShowLabels.Name = "checkBoxStubsFirstStageShowLabels";
			this.checkBoxStubsFirstStageShowLabels.CheckedChanged += new EventHandler(this.checkBoxStubsFirstStageShowLabels_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxStubsDisplayEmpty, "checkBoxStubsDisplayEmpty");
			this.checkBoxStubsDisplayEmpty.Checked = true;
			this.checkBoxStubsDisplayEmpty.CheckState = CheckState.Checked;
			this.checkBoxStubsDisplayEmpty.ImageKey = "";
			this.checkBoxStubsDisplayEmpty.Name = "checkBoxStubsDisplayEmpty";
			this.checkBoxStubsDisplayEmpty.CheckedChanged += new EventHandler(this.checkBoxStubsDisplayEmpty_CheckedChanged);
			componentResourceManager.ApplyResources(this.labelStubsCellsSeparator, "labelStubsCellsSeparator");
			this.labelStubsCellsSeparator.ImageKey = "";
			this.labelStubsCellsSeparator.Name = "labelStubsCellsSeparator";
			componentResourceManager.ApplyResources(this.comboBoxStubsCellsSeparator, "comboBoxStubsCellsSeparator");
			this.comboBoxStubsCellsSeparator.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxStubsCellsSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxStubsCellsSeparator.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxStubsCellsSeparator.Items"),
				componentResourceManager.GetString("comboBoxStubsCellsSeparator.Items1"),
				componentResourceManager.GetString("comboBoxStubsCellsSeparator.Items2")
			});
			this.comboBoxStubsCellsSeparator.Name = "comboBoxStubsCellsSeparator";
			this.comboBoxStubsCellsSeparator.SelectedIndexChanged += new EventHandler(this.comboBoxStubsCellsSeparator_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.comboBoxStubsExternalBorder, "comboBoxStubsExternalBorder");
			this.comboBoxStubsExternalBorder.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxStubsExternalBorder.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxStubsExternalBorder.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxStubsExternalBorder.Items"),
				componentResourceManager.GetString("comboBoxStubsExternalBorder.Items1"),
				componentResourceManager.GetString("comboBoxStubsExternalBorder.Items2")
			});
			this.comboBoxStubsExternalBorder.Name = "comboBoxStubsExternalBorder";
			this.comboBoxStubsExternalBorder.SelectedIndexChanged += new EventHandler(this.comboBoxStubsExternalBorder_SelectedIndexChanged);
			componentResourceManager.ApplyResources(this.labelStubsExternalBorder, "labelStubsExternalBorder");
			this.labelStubsExternalBorder.ImageKey = "";
			this.labelStubsExternalBorder.Name = "labelStubsExternalBorder";
			componentResourceManager.ApplyResources(this.checkBoxStubsSecondStageVisible, "checkBoxStubsSecondStageVisible");
			this.checkBoxStubsSecondStageVisible.Checked = true;
			this.checkBoxStubsSecondStageVisible.CheckState = CheckState.Checked;
			this.checkBoxStubsSecondStageVisible.ImageKey = "";
			this.checkBoxStubsSecondStageVisible.Name = "checkBoxStubsSecondStageVisible";
			this.checkBoxStubsSecondStageVisible.CheckedChanged += new EventHandler(this.checkBoxStubsSecondStageVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxStubsFirstStageVisible, "checkBoxStubsFirstStageVisible");
			this.checkBoxStubsFirstStageVisible.Checked = true;
			this.checkBoxStubsFirstStageVisible.CheckState = CheckState.Checked;
			this.checkBoxStubsFirstStageVisible.ImageKey = "";
			this.checkBoxStubsFirstStageVisible.Name = "checkBoxStubsFirstStageVisible";
			this.checkBoxStubsFirstStageVisible.CheckedChanged += new EventHandler(this.checkBoxStubsFirstStageVisible_CheckedChanged);
			componentResourceManager.ApplyResources(this.labelStubsSecondStageStyle, "labelStubsSecondStageStyle");
			this.labelStubsSecondStageStyle.ImageKey = "";
			this.labelStubsSecondStageStyle.Name = "labelStubsSecondStageStyle";
			componentResourceManager.ApplyResources(this.labelStubsFirstStageStyle, "labelStubsFirstStageStyle");
			this.labelStubsFirstStageStyle.ImageKey = "";
			this.labelStubsFirstStageStyle.Name = "labelStubsFirstStageStyle";
			componentResourceManager.ApplyResources(this.numericUpDownLineIndent, "numericUpDownLineIndent");
			this.numericUpDownLineIndent.Name = "numericUpDownLineIndent";
			this.numericUpDownLineIndent.ValueChanged += new EventHandler(this.numericUpDownLineIndent_ValueChanged);
			componentResourceManager.ApplyResources(this.labelLineIndent, "labelLineIndent");
			this.labelLineIndent.ImageKey = "";
			this.labelLineIndent.Name = "labelLineIndent";
			componentResourceManager.ApplyResources(this.buttonStubsFirstStageStyle, "buttonStubsFirstStageStyle");
			this.buttonStubsFirstStageStyle.ImageKey = "";
			this.buttonStubsFirstStageStyle.Name = "buttonStubsFirstStageStyle";
			this.buttonStubsFirstStageStyle.Click += new EventHandler(this.buttonStubsFirstStageStyle_Click);
			componentResourceManager.ApplyResources(this.buttonStubsFirstStageBackground, "buttonStubsFirstStageBackground");
			this.buttonStubsFirstStageBackground.ImageKey = "";
			this.buttonStubsFirstStageBackground.Name = "buttonStubsFirstStageBackground";
			this.buttonStubsFirstStageBackground.Click += new EventHandler(this.buttonStubsFirstStageBackground_Click);
			componentResourceManager.ApplyResources(this.panelLayout, "panelLayout");
			this.panelLayout.Controls.Add(this.groupBoxFooter);
			this.panelLayout.Controls.Add(this.groupBoxHeader);
			this.panelLayout.Controls.Add(this.groupBoxMargins);
			this.panelLayout.Controls.Add(this.groupBoxPrintingOptions);
			this.panelLayout.Controls.Add(this.groupBoxPrintingDirection);
			this.panelLayout.Name = "panelLayout";
			componentResourceManager.ApplyResources(this.groupBoxFooter, "groupBoxFooter");
			this.groupBoxFooter.Controls.Add(this.numericUpDownFooterSpaceBefore);
			this.groupBoxFooter.Controls.Add(this.labelFooterSpaceBefore);
			this.groupBoxFooter.Controls.Add(this.buttonFooterBackground);
			this.groupBoxFooter.Controls.Add(this.labelFooterBackground);
			this.groupBoxFooter.Controls.Add(this.buttonFooterSeparatorColor);
			this.groupBoxFooter.Controls.Add(this.comboBoxFooterSeparator);
			this.groupBoxFooter.Controls.Add(this.labelFooterSeparator);
			this.groupBoxFooter.Controls.Add(this.sdbucFooterEditor);
			this.groupBoxFooter.Name = "groupBoxFooter";
			this.groupBoxFooter.TabStop = false;
			componentResourceManager.ApplyResources(this.numericUpDownFooterSpaceBefore, "numericUpDownFooterSpaceBefore");
			this.numericUpDownFooterSpaceBefore.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownFooterSpaceBefore.Name = "numericUpDownFooterSpaceBefore";
			componentResourceManager.ApplyResources(this.labelFooterSpaceBefore, "labelFooterSpaceBefore");
			this.labelFooterSpaceBefore.ImageKey = "";
			this.labelFooterSpaceBefore.Name = "labelFooterSpaceBefore";
			componentResourceManager.ApplyResources(this.buttonFooterBackground, "buttonFooterBackground");
			this.buttonFooterBackground.ImageKey = "";
			this.buttonFooterBackground.Name = "buttonFooterBackground";
			this.buttonFooterBackground.Click += new EventHandler(this.buttonFooterBackground_Click);
			componentResourceManager.ApplyResources(this.labelFooterBackground, "labelFooterBackground");
			this.labelFooterBackground.ImageKey = "";
			this.labelFooterBackground.Name = "labelFooterBackground";
			componentResourceManager.ApplyResources(this.buttonFooterSeparatorColor, "buttonFooterSeparatorColor");
			this.buttonFooterSeparatorColor.ImageKey = "";
			this.buttonFooterSeparatorColor.Name = "buttonFooterSeparatorColor";
			this.buttonFooterSeparatorColor.Click += new EventHandler(this.buttonFooterSeparatorColor_Click);
			componentResourceManager.ApplyResources(this.comboBoxFooterSeparator, "comboBoxFooterSeparator");
			this.comboBoxFooterSeparator.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxFooterSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxFooterSeparator.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxFooterSeparator.Items"),
				componentResourceManager.GetString("comboBoxFooterSeparator.Items1"),
				componentResourceManager.GetString("comboBoxFooterSeparator.Items2")
			});
			this.comboBoxFooterSeparator.Name = "comboBoxFooterSeparator";
			componentResourceManager.ApplyResources(this.labelFooterSeparator, "labelFooterSeparator");
			this.labelFooterSeparator.ImageKey = "";
			this.labelFooterSeparator.Name = "labelFooterSeparator";
			componentResourceManager.ApplyResources(this.sdbucFooterEditor, "sdbucFooterEditor");
			this.sdbucFooterEditor.data = null;
			this.sdbucFooterEditor.Name = "sdbucFooterEditor";
			componentResourceManager.ApplyResources(this.groupBoxHeader, "groupBoxHeader");
			this.groupBoxHeader.Controls.Add(this.numericUpDownHeaderSpaceAfter);
			this.groupBoxHeader.Controls.Add(this.labelHeaderSpaceAfter);
			this.groupBoxHeader.Controls.Add(this.buttonHeaderBackground);
			this.groupBoxHeader.Controls.Add(this.labelHeaderBackground);
			this.groupBoxHeader.Controls.Add(this.buttonHeaderSeparatorColor);
			this.groupBoxHeader.Controls.Add(this.comboBoxHeaderSeparator);
			this.groupBoxHeader.Controls.Add(this.labelHeaderSeparator);
			this.groupBoxHeader.Controls.Add(this.sdbucHeaderEditor);
			this.groupBoxHeader.Name = "groupBoxHeader";
			this.groupBoxHeader.TabStop = false;
			componentResourceManager.ApplyResources(this.numericUpDownHeaderSpaceAfter, "numericUpDownHeaderSpaceAfter");
			this.numericUpDownHeaderSpaceAfter.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownHeaderSpaceAfter.Name = "numericUpDownHeaderSpaceAfter";
			componentResourceManager.ApplyResources(this.labelHeaderSpaceAfter, "labelHeaderSpaceAfter");
			this.labelHeaderSpaceAfter.ImageKey = "";
			this.labelHeaderSpaceAfter.Name = "labelHeaderSpaceAfter";
			componentResourceManager.ApplyResources(this.buttonHeaderBackground, "buttonHeaderBackground");
			this.buttonHeaderBackground.ImageKey = "";
			this.buttonHeaderBackground.Name = "buttonHeaderBackground";
			this.buttonHeaderBackground.Click += new EventHandler(this.buttonHeaderBackground_Click);
			componentResourceManager.ApplyResources(this.labelHeaderBackground, "labelHeaderBackground");
			this.labelHeaderBackground.ImageKey = "";
			this.labelHeaderBackground.Name = "labelHeaderBackground";
			componentResourceManager.ApplyResources(this.buttonHeaderSeparatorColor, "buttonHeaderSeparatorColor");
			this.buttonHeaderSeparatorColor.ImageKey = "";
			this.buttonHeaderSeparatorColor.Name = "buttonHeaderSeparatorColor";
			this.buttonHeaderSeparatorColor.Click += new EventHandler(this.buttonHeaderSeparatorColor_Click);
			componentResourceManager.ApplyResources(this.comboBoxHeaderSeparator, "comboBoxHeaderSeparator");
			this.comboBoxHeaderSeparator.DrawMode = DrawMode.OwnerDrawFixed;
			this.comboBoxHeaderSeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			this.comboBoxHeaderSeparator.Items.AddRange(new object[]
			{
				componentResourceManager.GetString("comboBoxHeaderSeparator.Items"),
				componentResourceManager.GetString("comboBoxHeaderSeparator.Items1"),
				componentResourceManager.GetString("comboBoxHeaderSeparator.Items2")
			});
			this.comboBoxHeaderSeparator.Name = "comboBoxHeaderSeparator";
			componentResourceManager.ApplyResources(this.labelHeaderSeparator, "labelHeaderSeparator");
			this.labelHeaderSeparator.ImageKey = "";
			this.labelHeaderSeparator.Name = "labelHeaderSeparator";
			componentResourceManager.ApplyResources(this.sdbucHeaderEditor, "sdbucHeaderEditor");
			this.sdbucHeaderEditor.data = null;
			this.sdbucHeaderEditor.Name = "sdbucHeaderEditor";
			componentResourceManager.ApplyResources(this.groupBoxMargins, "groupBoxMargins");
			this.groupBoxMargins.Controls.Add(this.numericUpDownFooterHeight);
			this.groupBoxMargins.Controls.Add(this.labelFooter);
			this.groupBoxMargins.Controls.Add(this.numericUpDownHeaderHeight);
			this.groupBoxMargins.Controls.Add(this.labelHeader);
			this.groupBoxMargins.Controls.Add(this.numericUpDownMarginBottom);
			this.groupBoxMargins.Controls.Add(this.labelMarginBottom);
			this.groupBoxMargins.Controls.Add(this.numericUpDownMarginRight);
			this.groupBoxMargins.Controls.Add(this.labelMarginRight);
			this.groupBoxMargins.Controls.Add(this.numericUpDownMarginLeft);
			this.groupBoxMargins.Controls.Add(this.labelMarginLeft);
			this.groupBoxMargins.Controls.Add(this.numericUpDownMarginTop);
			this.groupBoxMargins.Controls.Add(this.labelMarginTop);
			this.groupBoxMargins.Name = "groupBoxMargins";
			this.groupBoxMargins.TabStop = false;
			componentResourceManager.ApplyResources(this.numericUpDownFooterHeight, "numericUpDownFooterHeight");
			this.numericUpDownFooterHeight.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownFooterHeight.Name = "numericUpDownFooterHeight";
			componentResourceManager.ApplyResources(this.labelFooter, "labelFooter");
			this.labelFooter.ImageKey = "";
			this.labelFooter.Name = "labelFooter";
			componentResourceManager.ApplyResources(this.numericUpDownHeaderHeight, "numericUpDownHeaderHeight");
			this.numericUpDownHeaderHeight.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownHeaderHeight.Name = "numericUpDownHeaderHeight";
			componentResourceManager.ApplyResources(this.labelHeader, "labelHeader");
			this.labelHeader.ImageKey = "";
			this.labelHeader.Name = "labelHeader";
			componentResourceManager.ApplyResources(this.numericUpDownMarginBottom, "numericUpDownMarginBottom");
			this.numericUpDownMarginBottom.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownMarginBottom.Name = "numericUpDownMarginBottom";
			componentResourceManager.ApplyResources(this.labelMarginBottom, "labelMarginBottom");
			this.labelMarginBottom.ImageKey = "";
			this.labelMarginBottom.Name = "labelMarginBottom";
			componentResourceManager.ApplyResources(this.numericUpDownMarginRight, "numericUpDownMarginRight");
			this.numericUpDownMarginRight.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownMarginRight.Name = "numericUpDownMarginRight";
			componentResourceManager.ApplyResources(this.labelMarginRight, "labelMarginRight");
			this.labelMarginRight.ImageKey = "";
			this.labelMarginRight.Name = "labelMarginRight";
			componentResourceManager.ApplyResources(this.numericUpDownMarginLeft, "numericUpDownMarginLeft");
			this.numericUpDownMarginLeft.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownMarginLeft.Name = "numericUpDownMarginLeft";
			componentResourceManager.ApplyResources(this.labelMarginLeft, "labelMarginLeft");
			this.labelMarginLeft.ImageKey = "";
			this.labelMarginLeft.Name = "labelMarginLeft";
			componentResourceManager.ApplyResources(this.numericUpDownMarginTop, "numericUpDownMarginTop");
			this.numericUpDownMarginTop.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownMarginTop.Name = "numericUpDownMarginTop";
			componentResourceManager.ApplyResources(this.labelMarginTop, "labelMarginTop");
			this.labelMarginTop.ImageKey = "";
			this.labelMarginTop.Name = "labelMarginTop";
			componentResourceManager.ApplyResources(this.groupBoxPrintingOptions, "groupBoxPrintingOptions");
			this.groupBoxPrintingOptions.Controls.Add(this.numericUpDownPageNumberStart);
			this.groupBoxPrintingOptions.Controls.Add(this.labelPageNumberStart);
			this.groupBoxPrintingOptions.Controls.Add(this.checkBoxCenterHorizontally);
			this.groupBoxPrintingOptions.Controls.Add(this.checkBoxCenterVertically);
			this.groupBoxPrintingOptions.Controls.Add(this.checkBoxAutoAdjust);
			this.groupBoxPrintingOptions.Name = "groupBoxPrintingOptions";
			this.groupBoxPrintingOptions.TabStop = false;
			componentResourceManager.ApplyResources(this.numericUpDownPageNumberStart, "numericUpDownPageNumberStart");
			this.numericUpDownPageNumberStart.Maximum = new decimal(new int[]
			{
				99999,
				0,
				0,
				0
			});
			this.numericUpDownPageNumberStart.Name = "numericUpDownPageNumberStart";
			this.numericUpDownPageNumberStart.Value = new decimal(new int[]
			{
				1,
				0,
				0,
				0
			});
			componentResourceManager.ApplyResources(this.labelPageNumberStart, "labelPageNumberStart");
			this.labelPageNumberStart.ImageKey = "";
			this.labelPageNumberStart.Name = "labelPageNumberStart";
			componentResourceManager.ApplyResources(this.checkBoxCenterHorizontally, "checkBoxCenterHorizontally");
			this.checkBoxCenterHorizontally.ImageKey = "";
			this.checkBoxCenterHorizontally.Name = "checkBoxCenterHorizontally";
			this.checkBoxCenterHorizontally.CheckedChanged += new EventHandler(this.checkBoxCenterHorizontally_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxCenterVertically, "checkBoxCenterVertically");
			this.checkBoxCenterVertically.ImageKey = "";
			this.checkBoxCenterVertically.Name = "checkBoxCenterVertically";
			this.checkBoxCenterVertically.CheckedChanged += new EventHandler(this.checkBoxCenterVertically_CheckedChanged);
			componentResourceManager.ApplyResources(this.checkBoxAutoAdjust, "checkBoxAutoAdjust");
			this.checkBoxAutoAdjust.ImageKey = "";
			this.checkBoxAutoAdjust.Name = "checkBoxAutoAdjust";
			this.checkBoxAutoAdjust.CheckedChanged += new EventHandler(this.checkBoxAutoAdjust_CheckedChanged);
			componentResourceManager.ApplyResources(this.groupBoxPrintingDirection, "groupBoxPrintingDirection");
			this.groupBoxPrintingDirection.Controls.Add(this.radioButtonDownRight);
			this.groupBoxPrintingDirection.Controls.Add(this.radioButtonRightDown);
			this.groupBoxPrintingDirection.Name = "groupBoxPrintingDirection";
			this.groupBoxPrintingDirection.TabStop = false;
			componentResourceManager.ApplyResources(this.radioButtonDownRight, "radioButtonDownRight");
			this.radioButtonDownRight.ImageKey = "";
			this.radioButtonDownRight.Name = "radioButtonDownRight";
			this.radioButtonDownRight.CheckedChanged += new EventHandler(this.radioButtonDownRight_CheckedChanged);
			componentResourceManager.ApplyResources(this.radioButtonRightDown, "radioButtonRightDown");
			this.radioButtonRightDown.ImageKey = "";
			this.radioButtonRightDown.Name = "radioButtonRightDown";
			this.radioButtonRightDown.CheckedChanged += new EventHandler(this.radioButtonRightDown_CheckedChanged);
			componentResourceManager.ApplyResources(this, "$this");
			base.Controls.Add(this.buttonSaveAs);
			base.Controls.Add(this.buttonLoad);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.panelGeneral);
			base.Controls.Add(this.panelLayout);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			this.Name = "FTableSettingsDlg";
			base.ShowInTaskbar = false;
			base.Load += new EventHandler(this.SDBSettingsDlg_Load);
			this.Move += new EventHandler(this.FTableSettingsDlg_Move);
			this.panelGeneral.ResumeLayout(false);
			this.panelGeneral.PerformLayout();
			this.groupBoxMeans.ResumeLayout(false);
			this.groupBoxCounts.ResumeLayout(false);
			this.groupBoxBanners.ResumeLayout(false);
			this.groupBoxStubs.ResumeLayout(false);
			((ISupportInitialize)this.numericUpDownLineIndent).EndInit();
			this.panelLayout.ResumeLayout(false);
			this.groupBoxFooter.ResumeLayout(false);
			((ISupportInitialize)this.numericUpDownFooterSpaceBefore).EndInit();
			this.groupBoxHeader.ResumeLayout(false);
			((ISupportInitialize)this.numericUpDownHeaderSpaceAfter).EndInit();
			this.groupBoxMargins.ResumeLayout(false);
			((ISupportInitialize)this.numericUpDownFooterHeight).EndInit();
			((ISupportInitialize)this.numericUpDownHeaderHeight).EndInit();
			((ISupportInitialize)this.numericUpDownMarginBottom).EndInit();
			((ISupportInitialize)this.numericUpDownMarginRight).EndInit();
			((ISupportInitialize)this.numericUpDownMarginLeft).EndInit();
			((ISupportInitialize)this.numericUpDownMarginTop).EndInit();
			this.groupBoxPrintingOptions.ResumeLayout(false);
			((ISupportInitialize)this.numericUpDownPageNumberStart).EndInit();
			this.groupBoxPrintingDirection.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Opens the font dialog for the selected normal-data row and does nothing while no row is
		/// selected (-1). An SDBFont is built over fontData[index] and preloads the dialog. On OK
		/// the wrapper receives the new colour and font, and the list and preview are repainted; on
		/// Cancel nothing is written.
		/// </summary>
		private void DisplayNDStyle()
		{
			this.fontDialog.ShowColor = true;
			this.fontDialog.ShowEffects = true;

			int index = this.sdbucCellContentCfgND.selectedIndex;
			if (index != -1)
			{
				SDBFont font = new SDBFont(this.m_table.ND.fontData[index]);
				this.fontDialog.Font = font.font;
				this.fontDialog.Color = font.color;
				if (this.fontDialog.ShowDialog() == DialogResult.OK)
				{
					font.SetColor(this.fontDialog.Color);
					font.SetFont(this.fontDialog.Font);
					this.sdbucCellContentCfgND.Refresh();
					this.RefreshDisplay();
				}
			}
		}


		/// <summary>
		/// Same steps as DisplayNDStyle, applied to the mean-data row selected in
		/// sdbucCellContentCfgMD and to m_table.MD.fontData.
		/// </summary>
		private void DisplayMDStyle()
		{
			this.fontDialog.ShowColor = true;
			this.fontDialog.ShowEffects = true;

			int index = this.sdbucCellContentCfgMD.selectedIndex;
			if (index != -1)
			{
				SDBFont font = new SDBFont(this.m_table.MD.fontData[index]);
				this.fontDialog.Font = font.font;
				this.fontDialog.Color = font.color;
				if (this.fontDialog.ShowDialog() == DialogResult.OK)
				{
					font.SetColor(this.fontDialog.Color);
					font.SetFont(this.fontDialog.Font);
					this.sdbucCellContentCfgMD.Refresh();
					this.RefreshDisplay();
				}
			}
		}

		private void buttonNormalDataStyle_Click(object sender, EventArgs e)
		{
			this.DisplayNDStyle();
		}

		/// <summary>
		/// Also fires when OnCellContentCfgNDSelectedIndexChanged sets Checked from Cfg.visible. In
		/// that case it writes back the value just read, which leaves the row's flag unchanged.
		/// </summary>
		private void checkBoxNormalDataVisible_CheckedChanged(object sender, EventArgs e)
		{
			int selectedIndex = this.sdbucCellContentCfgND.selectedIndex;
			if (selectedIndex != -1)
			{
				this.sdbucCellContentCfgND.Cfg.visible[selectedIndex] = this.checkBoxNormalDataVisible.Checked;
				this.sdbucCellContentCfgND.Refresh();
			}
			this.RefreshDisplay();
		}


		private void sdbucCellContentCfgND_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnCellContentCfgNDSelectedIndexChanged();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Syncs the visibility box and style button to the selected mean row. For index 2, Checked
		/// takes Cfg.visible[2] and both controls are enabled; for -1 both are disabled and Checked
		/// keeps its last value.
		/// </summary>
		private void OnCellContentCfgMDSelectedIndexChanged()
		{
			if (this.sdbucCellContentCfgMD.selectedIndex >= 0)
			{
				this.checkBoxMeanDataVisible.Enabled = true;
				this.checkBoxMeanDataVisible.Checked = this.sdbucCellContentCfgMD.Cfg.visible[this.sdbucCellContentCfgMD.selectedIndex];
				this.buttonMeanDataStyle.Enabled = true;
				return;
			}
			this.checkBoxMeanDataVisible.Enabled = false;
			this.buttonMeanDataStyle.Enabled = false;
		}

		/// <summary>
		/// Same syncing for the normal-data list, plus the adjust-percentages box, which applies
		/// only to rows 1 and 3 and reads its state from the count configuration.
		/// </summary>
		private void OnCellContentCfgNDSelectedIndexChanged()
		{
			int selectedIndex = this.sdbucCellContentCfgND.selectedIndex;
			if (selectedIndex >= 0)
			{
				this.checkBoxNormalDataVisible.Enabled = true;
				this.checkBoxNormalDataVisible.Checked = this.sdbucCellContentCfgND.Cfg.visible[selectedIndex];
				this.buttonNormalDataStyle.Enabled = true;
			}
			else
			{
				this.checkBoxNormalDataVisible.Enabled = false;
				this.buttonNormalDataStyle.Enabled = false;
			}
			// For example, selecting row 3 shows the box and checks it if GetAdjustPercentages(3)
			// is true; selecting row 0 or clearing the selection hides it without touching
			// Checked.
			bool adjustable = selectedIndex == 1 || selectedIndex == 3;
			this.checkBoxAdjustPercentages.Visible = adjustable;
			if (adjustable)
			{
				// The cast assumes ND's configuration is an SDBCellContentCfgDataCount; the MD
				// list has no such box.
				this.checkBoxAdjustPercentages.Checked = ((SDBCellContentCfgDataCount)this.sdbucCellContentCfgND.Cfg).GetAdjustPercentages(selectedIndex);
			}
		}

		private void sdbucCellContentCfgMD_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.OnCellContentCfgMDSelectedIndexChanged();
		}

		private void checkBoxMeanDataVisible_CheckedChanged(object sender, EventArgs e)
		{
			int selectedIndex = this.sdbucCellContentCfgMD.selectedIndex;
			if (selectedIndex != -1)
			{
				this.sdbucCellContentCfgMD.Cfg.visible[selectedIndex] = this.checkBoxMeanDataVisible.Checked;
				this.sdbucCellContentCfgMD.Refresh();
			}
			this.RefreshDisplay();
		}

		private void buttonMeanDataStyle_Click(object sender, EventArgs e)
		{
			this.DisplayMDStyle();
		}

		private void sdbucCellContentCfgND_DoubleClick(object sender, EventArgs e)
		{
			this.DisplayNDStyle();
		}

		private void sdbucCellContentCfgMD_DoubleClick(object sender, EventArgs e)
		{
			this.DisplayMDStyle();
		}

		/// <summary>
		/// Header entry 0 is the first stage and entry 2 the second; entries 1 and 3 are their
		/// label rows, handled by the ShowLabels boxes. The visible(int, bool) overload sets what
		/// visible(int) returns in Reload. The style and background buttons follow the box so that
		/// a hidden stage cannot be styled.
		/// </summary>
		private void checkBoxStubsFirstStageVisible_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonStubsFirstStageBackground.Enabled = (this.buttonStubsFirstStageStyle.Enabled = this.checkBoxStubsFirstStageVisible.Checked);
			this.m_table.hHeader.visible(0, this.checkBoxStubsFirstStageVisible.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxStubsSecondStageVisible_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonStubsSecondStageBackground.Enabled = (this.buttonStubsSecondStageStyle.Enabled = this.checkBoxStubsSecondStageVisible.Checked);
			this.m_table.hHeader.visible(2, this.checkBoxStubsSecondStageVisible.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxBannersFirstStageVisible_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonBannersFirstStageBackground.Enabled = (this.buttonBannersFirstStageStyle.Enabled = this.checkBoxBannersFirstStageVisible.Checked);
			this.m_table.vHeader.visible(0, this.checkBoxBannersFirstStageVisible.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxBannersSecondStageVisible_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonBannersSecondStageBackground.Enabled = (this.buttonBannersSecondStageStyle.Enabled = this.checkBoxBannersSecondStageVisible.Checked);
			this.m_table.vHeader.visible(2, this.checkBoxBannersSecondStageVisible.Checked);
			this.RefreshDisplay();
		}

		/// <summary>
		/// Reload runs here rather than in the constructor, so the transaction starts only when the
		/// dialog is actually loaded.
		/// </summary>
		private void SDBSettingsDlg_Load(object sender, EventArgs e)
		{
			this.Reload();
		}

		/// <summary>
		/// Starts a new transaction on every call, including after a style is loaded through
		/// buttonLoad_Click, then loads only the fields that belong to the current mode.
		/// </summary>
		private void Reload()
		{
			this.m_loading = true;
			this.m_table.StartTransaction();
			switch (this.m_mode)
			{
			case startupPage.table:
				// The owner-drawn justify combos receive the shared image list before their
				// SelectedIndex is set below.
				this.comboBoxColumnsHJustify.images = this.imageList;
				this.comboBoxColumnsVJustify.images = this.imageList;
				this.checkBoxStubsFirstStageVisible.Checked = this.m_table.hHeader.visible(0);
				this.checkBoxStubsFirstStageShowLabels.Checked = this.m_table.hHeader.visible(1);
				this.checkBoxStubsSecondStageVisible.Checked = this.m_table.hHeader.visible(2);
				this.checkBoxStubsSecondStageShowLabels.Checked = this.m_table.hHeader.visible(3);
				// The border and separator combos use the line width itself as the item index, so
				// a width of 2 selects the third of the three items added in InitializeComponent.
				this.comboBoxStubsExternalBorder.SelectedIndex = this.m_table.hHeader.externalBorder.width;
				this.comboBoxStubsCellsSeparator.SelectedIndex = this.m_table.hHeader.cellsSeparator.width;
				this.checkBoxStubsDisplayEmpty.Checked = this.m_table.hHeader.displayEmpty;
				this.comboBoxSortLines.SelectedIndex = this.m_table.hHeader.sort;
				this.numericUpDownLineIndent.Value = (decimal)this.m_table.hHeader.indent;
				this.checkBoxBannersFirstStageVisible.Checked = this.m_table.vHeader.visible(0);
				this.checkBoxBannersFirstStageShowLabels.Checked = this.m_table.vHeader.visible(1);
				this.checkBoxBannersSecondStageVisible.Checked = this.m_table.vHeader.visible(2);
				this.checkBoxBannersSecondStageShowLabels.Checked = this.m_table.vHeader.visible(3);
				this.comboBoxBannersExternalBorder.SelectedIndex = this.m_table.vHeader.externalBorder.width;
				this.comboBoxBannersCellsSeparator.SelectedIndex = this.m_table.vHeader.cellsSeparator.width;
				this.checkBoxBannersDisplayEmpty.Checked = this.m_table.vHeader.displayEmpty;
				this.comboBoxSortColumns.SelectedIndex = this.m_table.vHeader.sort;
				this.comboBoxColumnsVJustify.SelectedIndex = this.m_table.vHeader.VJustify;
				this.comboBoxColumnsHJustify.SelectedIndex = this.m_table.vHeader.HJustify;
				this.checkBoxCountsUseChi2Colors.Checked = this.m_table.UseBackColorsForChi2;
				// Setting a radio button's Checked runs its handler, which stores the test again
				// and recomputes the tests while m_loading is true. A test value with no case here
				// leaves the designer default checked. Only PROP also loads compareToTotal.
				switch (this.m_table.ND.test)
				{
				case SDBElementaryTestFactory.NONE:
					this.radioButtonCountsTestNone.Checked = true;
					break;
				case SDBElementaryTestFactory.CHI2:
					this.radioButtonCountsTestChi2.Checked = true;
					break;
				case SDBElementaryTestFactory.PROP:
					this.radioButtonCountsTestProportions.Checked = true;
					this.checkBoxCountsTestCompareProportionsToTotal.Checked = this.m_table.ND.compareToTotal;
					break;
				case SDBElementaryTestFactory.CIV:
					this.radioButtonCountsCIV.Checked = true;
					break;
				case SDBElementaryTestFactory.CIH:
					this.radioButtonCountsCIH.Checked = true;
					break;
				}

				// Same pattern for mean data: only MM loads compareToTotal into its box.
				switch (this.m_table.MD.test)
				{
				case SDBElementaryTestFactory.NONE:
					this.radioButtonMeanTestNone.Checked = true;
					break;
				case SDBElementaryTestFactory.MM:
					this.radioButtonMeanTestMean.Checked = true;
					this.checkBoxTestMeanCompareToTotal.Checked = this.m_table.MD.compareToTotal;
					break;
				case SDBElementaryTestFactory.CIM:
					this.radioButtonMeanTestCI.Checked = true;
					break;
				}

				// Threshold codes 0 to 4 map to these five radio buttons, the same mapping the
				// threshold handlers use to write the value back. Any other code keeps the 9095
				// default.
				switch (this.m_table.threshold)
				{
				case 0:
					this.radioButtonThreshold9095.Checked = true;
					break;
				case 1:
					this.radioButtonThreshold9599.Checked = true;
					break;
				case 2:
					this.radioButtonThreshold90.Checked = true;
					break;
				case 3:
					this.radioButtonThreshold95.Checked = true;
					break;
				case 4:
					this.radioButtonThreshold99.Checked = true;
					break;
				}

				this.checkBoxDisplayPercentSign.Checked = this.m_table.DisplayPercentSign;
				// The box shows the single stored character, and its TextChanged handler
				// immediately stores that first character back.
				this.textBoxCharacterForEmptyCells.Text = this.m_table.characterForEmptyCells.ToString();
				break;
			case startupPage.page:
				// Any direction other than RightDown is shown as DownRight.
				if (this.m_table.direction == ETableSplitDirection.RightDown)
				{
					this.radioButtonRightDown.Checked = true;
				}
				else
				{
					this.radioButtonDownRight.Checked = true;
				}
				this.checkBoxAutoAdjust.Checked = this.m_table.autoAdjust;
				this.checkBoxCenterVertically.Checked = this.m_table.centerV;
				this.checkBoxCenterHorizontally.Checked = this.m_table.centerH;
				// The header and footer editors receive the table's header and footer data. The
				// background buttons later read their colour through editor.data, so this must
				// happen before those buttons are usable.
				this.sdbucHeaderEditor.data = this.m_table.header;
				this.comboBoxHeaderSeparator.SelectedIndex = this.m_table.header.separator.width;
				this.numericUpDownHeaderSpaceAfter.Value = (decimal)this.m_table.header.space;
				this.sdbucFooterEditor.data = this.m_table.footer;
				this.comboBoxFooterSeparator.SelectedIndex = this.m_table.footer.separator.width;
				this.numericUpDownFooterSpaceBefore.Value = (decimal)this.m_table.footer.space;
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
				// and these boxes have a Maximum of 1000 (99999 for the page number start).
				this.numericUpDownMarginTop.Value = (decimal)this.m_table.marginTop;
				this.numericUpDownMarginBottom.Value = (decimal)this.m_table.marginBottom;
				this.numericUpDownMarginLeft.Value = (decimal)this.m_table.marginLeft;
				this.numericUpDownMarginRight.Value = (decimal)this.m_table.marginRight;
				this.numericUpDownHeaderHeight.Value = (decimal)this.m_table.header.height;
				this.numericUpDownFooterHeight.Value = (decimal)this.m_table.footer.height;
				this.numericUpDownPageNumberStart.Value = (decimal)this.m_table.pageNumberStart;
				break;
			}
			// Cleared only at the end; an exception above would leave it set, and RefreshDisplay
			// would then stay silent.
			this.m_loading = false;
		}

		/// <summary>
		/// Runs when the button is checked and again when it is unchecked. Unchecking only disables
		/// the compare-to-total box and repaints. Checking stores PROP, sets the TEST string from
		/// the button's displayed text, places the test row, recomputes the tests and refreshes the
		/// request panel's vertical header.
		/// </summary>
		private void radioButtonTestProportions_CheckedChanged(object sender, EventArgs e)
		{
			this.checkBoxCountsTestCompareProportionsToTotal.Enabled = this.radioButtonCountsTestProportions.Checked;
			if (this.radioButtonCountsTestProportions.Checked)
			{
				this.m_table.ND.test = SDBElementaryTestFactory.PROP;
				this.m_table.ND.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonCountsTestProportions.Text;
				this.m_table.ND.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			// base.Refresh repaints the dialog even while loading; the preview repaint inside
			// RefreshDisplay is skipped during Reload.
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Font entries are indexed 0 for the first stage and 1 for the second, unlike visibility
		/// and back colours, which use 0 to 3. On OK the header's SetFont stores both font and
		/// colour; Cancel changes nothing.
		/// </summary>
		private void SelectFont(SDBTableHeaderData header, int index)
		{
			SDBFont font = new SDBFont(header.fontData[index]);
			this.fontDialog.ShowColor = true;
			this.fontDialog.ShowEffects = true;
			this.fontDialog.Font = font.font;
			this.fontDialog.Color = font.color;
			if (this.fontDialog.ShowDialog() == DialogResult.OK)
			{
				header.SetFont(index, this.fontDialog.Font, this.fontDialog.Color);
				this.RefreshDisplay();
			}
		}

		private void buttonStubsFirstStageStyle_Click(object sender, EventArgs e)
		{
			this.SelectFont(this.m_table.hHeader, 0);
		}

		private void radioButtonMeanTestMean_CheckedChanged(object sender, EventArgs e)
		{
			this.checkBoxTestMeanCompareToTotal.Enabled = this.radioButtonMeanTestMean.Checked;
			if (this.radioButtonMeanTestMean.Checked)
			{
				this.m_table.MD.test = SDBElementaryTestFactory.MM;
				this.m_table.MD.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonMeanTestMean.Text;
				this.m_table.MD.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Clears the TEST string and hides the TEST field in ND. If row 2 of the list is selected,
		/// it is deselected and the dependent controls are resynced, which disables them for -1.
		/// UpdateTestLocation is not called on this path.
		/// </summary>
		private void radioButtonCountsTestNone_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonCountsTestNone.Checked)
			{
				this.m_table.ND.test = SDBElementaryTestFactory.NONE;
				this.m_table.ND.strings[(int)SDBCellContentData.EStringField.TEST] = "";
				this.m_table.ND.visible[(int)SDBCellContentData.EStringField.TEST] = false;
				if (this.sdbucCellContentCfgND.selectedIndex == 2)
				{
					this.sdbucCellContentCfgND.selectedIndex = -1;
					this.OnCellContentCfgNDSelectedIndexChanged();
				}
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// The chi-square colour controls are enabled only while this button is checked; the
		/// unchecked event disables them without touching ND.test, which the newly checked button
		/// sets.
		/// </summary>
		private void radioButtonCountsTestChi2_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonCountsTestChi2.Checked)
			{
				this.m_table.ND.test = SDBElementaryTestFactory.CHI2;
				this.m_table.ND.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonCountsTestChi2.Text;
				this.m_table.ND.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
				this.checkBoxCountsUseChi2Colors.Enabled = true;
				this.buttonCountChi2BackColors.Enabled = true;
			}
			else
			{
				this.checkBoxCountsUseChi2Colors.Enabled = false;
				this.buttonCountChi2BackColors.Enabled = false;
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Mean counterpart of radioButtonCountsTestNone_CheckedChanged: clears and hides the TEST
		/// field in MD and deselects row 2 if it is selected.
		/// </summary>
		private void radioButtonMeanTestNone_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonMeanTestNone.Checked)
			{
				this.m_table.MD.test = SDBElementaryTestFactory.NONE;
				this.m_table.MD.strings[(int)SDBCellContentData.EStringField.TEST] = "";
				this.m_table.MD.visible[(int)SDBCellContentData.EStringField.TEST] = false;
				if (this.sdbucCellContentCfgMD.selectedIndex == 2)
				{
					this.sdbucCellContentCfgMD.selectedIndex = -1;
					this.OnCellContentCfgMDSelectedIndexChanged();
				}
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Label rows use header entries 1 (first stage) and 3 (second stage); the matching
		/// background button is usable only while the labels are shown.
		/// </summary>
		private void checkBoxStubsFirstStageShowLabels_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonStubsFirstStageLabelsBackground.Enabled = this.checkBoxStubsFirstStageShowLabels.Checked;
			this.m_table.hHeader.visible(1, this.checkBoxStubsFirstStageShowLabels.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxStubsSecondStageShowLabels_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonStubsSecondStageLabelsBackground.Enabled = this.checkBoxStubsSecondStageShowLabels.Checked;
			this.m_table.hHeader.visible(3, this.checkBoxStubsSecondStageShowLabels.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxBannersFirstStageShowLabels_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonBannersFirstStageLabelsBackground.Enabled = this.checkBoxBannersFirstStageShowLabels.Checked;
			this.m_table.vHeader.visible(1, this.checkBoxBannersFirstStageShowLabels.Checked);
			this.RefreshDisplay();
		}

		private void checkBoxBannersSecondStageShowLabels_CheckedChanged(object sender, EventArgs e)
		{
			this.buttonBannersSecondStageLabelsBackground.Enabled = this.checkBoxBannersSecondStageShowLabels.Checked;
			this.m_table.vHeader.visible(3, this.checkBoxBannersSecondStageShowLabels.Checked);
			this.RefreshDisplay();
		}

		/// <summary>
		/// The combo's item index is stored directly as the line width; the border colour is set
		/// separately by SetLineColor.
		/// </summary>
		private void comboBoxStubsExternalBorder_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.hHeader.externalBorder.width = this.comboBoxStubsExternalBorder.SelectedIndex;
			this.RefreshDisplay();
		}

		private void comboBoxStubsCellsSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.hHeader.cellsSeparator.width = this.comboBoxStubsCellsSeparator.SelectedIndex;
			this.RefreshDisplay();
		}

		private void comboBoxBannersExternalBorder_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.externalBorder.width = this.comboBoxBannersExternalBorder.SelectedIndex;
			this.RefreshDisplay();
		}

		private void comboBoxBannersCellsSeparator_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.cellsSeparator.width = this.comboBoxBannersCellsSeparator.SelectedIndex;
			this.RefreshDisplay();
		}

		/// <summary>
		/// The decimal is truncated toward zero when cast to int, so a value of 2.7 would store an
		/// indent of 2.
		/// </summary>
		private void numericUpDownLineIndent_ValueChanged(object sender, EventArgs e)
		{
			this.m_table.hHeader.indent = (int)this.numericUpDownLineIndent.Value;
			this.RefreshDisplay();
		}

		private void comboBoxColumnsVJustify_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.VJustify = this.comboBoxColumnsVJustify.SelectedIndex;
			this.RefreshDisplay();
		}

		private void comboBoxColumnsHJustify_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.HJustify = this.comboBoxColumnsHJustify.SelectedIndex;
			this.RefreshDisplay();
		}

		/// <summary>
		/// Showing or hiding empty rows changes which pages exist, so the request panel reloads its
		/// pages instead of only repainting.
		/// </summary>
		private void checkBoxStubsDisplayEmpty_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.hHeader.displayEmpty = this.checkBoxStubsDisplayEmpty.Checked;
			if (this.m_requestPanel != null)
			{
				this.m_requestPanel.ReloadPages();
			}
			this.RefreshDisplay();
		}

		private void checkBoxBannersDisplayEmpty_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.displayEmpty = this.checkBoxBannersDisplayEmpty.Checked;
			if (this.m_requestPanel != null)
			{
				this.m_requestPanel.ReloadPages();
			}
			this.RefreshDisplay();
		}

		/// <summary>
		/// Repaints the request panel preview and then this dialog. It does nothing while Reload
		/// runs or when no panel was supplied.
		/// </summary>
		private void RefreshDisplay()
		{
			if (!this.m_loading && this.m_requestPanel != null)
			{
				this.m_requestPanel.Refresh();
				base.Refresh();
			}
		}
		/// <summary>
		/// Rollback restores the values saved when Reload started the transaction, and the repaint
		/// shows them. The button's DialogResult closes the form afterwards.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.m_table.Rollback();
			this.RefreshDisplay();
		}

		protected override void OnClosed(EventArgs e)
		{
			// Closing by the title-bar box rolls back the transaction opened in Reload and repaints
			// the preview; OK commits in its Click, which Mono runs after Closed.
			if (this.DialogResult != DialogResult.OK)
			{
				this.m_table.Rollback();
				this.RefreshDisplay();
			}
			base.OnClosed(e);
		}

		/// <summary>
		/// Copies the page layout controls into m_table. Most of them have no change handler; the
		/// three check boxes are written again here. Up-down values are truncated to int, and
		/// marginUnits is set to 0.
		/// </summary>
		private void UpdateLayoutData()
		{
			this.m_table.autoAdjust = this.checkBoxAutoAdjust.Checked;
			this.m_table.centerV = this.checkBoxCenterVertically.Checked;
			this.m_table.centerH = this.checkBoxCenterHorizontally.Checked;
			this.m_table.marginTop = (int)this.numericUpDownMarginTop.Value;
			this.m_table.marginBottom = (int)this.numericUpDownMarginBottom.Value;
			this.m_table.marginLeft = (int)this.numericUpDownMarginLeft.Value;
			this.m_table.marginRight = (int)this.numericUpDownMarginRight.Value;

			this.m_table.header.height = (int)this.numericUpDownHeaderHeight.Value;
			this.m_table.header.separator.width = this.comboBoxHeaderSeparator.SelectedIndex;
			this.m_table.header.space = (int)this.numericUpDownHeaderSpaceAfter.Value;

			this.m_table.footer.height = (int)this.numericUpDownFooterHeight.Value;
			this.m_table.footer.separator.width = this.comboBoxFooterSeparator.SelectedIndex;
			this.m_table.footer.space = (int)this.numericUpDownFooterSpaceBefore.Value;
			this.m_table.pageNumberStart = (int)this.numericUpDownPageNumberStart.Value;

			this.m_table.marginUnits = 0;
		}

		/// <summary>
		/// In table mode every control has already written its value, so only Commit is needed;
		/// page mode must first copy the up-downs and separator combos that have no handlers.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			switch (this.m_mode)
			{
			case startupPage.table:
				break;
			case startupPage.page:
				this.UpdateLayoutData();
				break;
			}
			this.m_table.Commit();
		}

		private void buttonSaveAs_Click(object sender, EventArgs e)
		{
			// Only the layout mode copies the layout controls into m_table; in other modes they
			// were never loaded from the table.
			if (this.m_mode == startupPage.page)
			{
				this.UpdateLayoutData();
			}

			// The save dialog receives the mode and the table in its current, uncommitted state,
			// including edits made in this session.
			SDBTableStyleSaveAs dialog = new SDBTableStyleSaveAs(this.m_mode, this.m_table);
			dialog.ShowDialog();
		}

		/// <summary>
		/// After a successful load, Reload pulls the new values back into the controls and starts a
		/// new transaction before the dialog and preview are repainted; a cancelled load changes
		/// nothing here.
		/// </summary>
		private void buttonLoad_Click(object sender, EventArgs e)
		{
			SDBTableStyleLoad dialog = new SDBTableStyleLoad(this.m_mode, this.m_table);
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.Reload();
				base.Refresh();
				this.RefreshDisplay();
			}
		}

		/// <summary>
		/// The sort code must be stored before SortLines runs, because the reorder uses the new
		/// value.
		/// </summary>
		private void comboBoxSortLines_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.hHeader.sort = this.comboBoxSortLines.SelectedIndex;
			this.m_table.SortLines();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Same order for columns: store the sort code, then reorder with SortColumns.
		/// </summary>
		private void comboBoxSortColumns_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.m_table.vHeader.sort = this.comboBoxSortColumns.SelectedIndex;
			this.m_table.SortColumns();
			this.RefreshDisplay();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			this.colorDialog.SolidColorOnly = true;
			this.colorDialog.ShowDialog();
		}

		/// <summary>
		/// Back colour entries follow the visibility indices: 0 first stage, 1 its labels, 2 second
		/// stage, 3 its labels. On OK SetBackColor stores the colour and the preview is repainted.
		/// </summary>
		private void SelectBackColor(SDBTableHeaderData header, int index)
		{
			this.colorDialog.Color = header.backColor[index].color;
			if (this.colorDialog.ShowDialog() == DialogResult.OK)
			{
				header.SetBackColor(index, this.colorDialog.Color);
				this.RefreshDisplay();
			}
		}

		private void buttonStubsFirstStageBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.hHeader, 0);
		}

		private void buttonStubsSecondStageStyle_Click(object sender, EventArgs e)
		{
			this.SelectFont(this.m_table.hHeader, 1);
		}

		private void buttonBannersFirstStageStyle_Click(object sender, EventArgs e)
		{
			this.SelectFont(this.m_table.vHeader, 0);
		}

		private void buttonBannersSecondStageStyle_Click(object sender, EventArgs e)
		{
			this.SelectFont(this.m_table.vHeader, 1);
		}

		private void buttonStubsFirstStageLabelsBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.hHeader, 1);
		}

		private void buttonStubsSecondStageBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.hHeader, 2);
		}

		private void buttonStubsSecondStageLabelsBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.hHeader, 3);
		}

		private void buttonBannersFirstStageBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.vHeader, 0);
		}

		private void buttonBannersFirstStageLabelsBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.vHeader, 1);
		}

		private void buttonBannersSecondStageBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.vHeader, 2);
		}

		private void buttonBannersSecondStageLabelsBackground_Click(object sender, EventArgs e)
		{
			this.SelectBackColor(this.m_table.vHeader, 3);
		}

		/// <summary>
		/// Changes only the line's colour; its width comes from the matching style combo.
		/// </summary>
		private void SetLineColor(SDBLineData line)
		{
			this.colorDialog.Color = line.color.color;
			if (this.colorDialog.ShowDialog() == DialogResult.OK)
			{
				line.color.SetColor(this.colorDialog.Color);
				this.RefreshDisplay();
			}
		}

		private void buttonStubsExternalBorderColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.hHeader.externalBorder);
		}

		private void buttonStubsCellsSeparatorColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.hHeader.cellsSeparator);
		}

		private void buttonBannersExternalBorderColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.vHeader.externalBorder);
		}

		private void buttonBannersCellsSeparatorColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.vHeader.cellsSeparator);
		}

		/// <summary>
		/// This box is enabled only while the proportions test is checked. Toggling it recomputes
		/// the tests and refreshes the vertical header, just as choosing a test does.
		/// </summary>
		private void checkBoxCountsTestCompareProportionsToTotal_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.ND.compareToTotal = this.checkBoxCountsTestCompareProportionsToTotal.Checked;
			this.m_table.ComputeTests();
			if (this.m_requestPanel != null)
			{
				this.m_requestPanel.UpdateVHeader();
			}
			this.RefreshDisplay();
		}

		/// <summary>
		/// Mean counterpart, enabled only while the mean test is checked.
		/// </summary>
		private void checkBoxTestMeanCompareToTotal_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.MD.compareToTotal = this.checkBoxTestMeanCompareToTotal.Checked;
			this.m_table.ComputeTests();
			if (this.m_requestPanel != null)
			{
				this.m_requestPanel.UpdateVHeader();
			}
			this.RefreshDisplay();
		}


		/// <summary>
		/// index is fixed at 0, so this always edits the first back color entry of cfg, whatever row
		/// is selected.
		/// </summary>
		private void SelectCellBackColor(SDBUCCellContentCfg display, SDBCellContentCfgData cfg)
		{
			int index = 0;
			if (index != -1)
			{
				this.colorDialog.Color = cfg.backColorData[index].color;
				if (this.colorDialog.ShowDialog() == DialogResult.OK)
				{
					cfg.backColorData[index].SetColor(this.colorDialog.Color);
					display.Refresh();
					this.RefreshDisplay();
				}
			}
		}

		private void buttonNormalDataBackground_Click(object sender, EventArgs e)
		{
			this.SelectCellBackColor(this.sdbucCellContentCfgND, this.m_table.ND);
		}

		private void buttonMeanDataBackground_Click(object sender, EventArgs e)
		{
			this.SelectCellBackColor(this.sdbucCellContentCfgMD, this.m_table.MD);
		}

		/// <summary>
		/// Both direction buttons fire on every switch; only the one being checked writes, so the
		/// direction is set exactly once per change.
		/// </summary>
		private void radioButtonRightDown_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonRightDown.Checked)
			{
				this.m_table.direction = ETableSplitDirection.RightDown;
			}
		}

		private void radioButtonDownRight_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonDownRight.Checked)
			{
				this.m_table.direction = ETableSplitDirection.DownRight;
			}
		}

		/// <summary>
		/// Written live; in page mode UpdateLayoutData writes the same value again before Commit.
		/// No preview repaint follows.
		/// </summary>
		private void checkBoxAutoAdjust_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.autoAdjust = this.checkBoxAutoAdjust.Checked;
		}

		private void checkBoxCenterVertically_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.centerV = this.checkBoxCenterVertically.Checked;
		}

		private void checkBoxCenterHorizontally_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.centerH = this.checkBoxCenterHorizontally.Checked;
		}

		private void buttonHeaderSeparatorColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.header.separator);
		}

		private void buttonFooterSeparatorColor_Click(object sender, EventArgs e)
		{
			this.SetLineColor(this.m_table.footer.separator);
		}

		/// <summary>
		/// The colour goes through the editor's SetBackColor, and only the editor is repainted; the
		/// request panel preview is not refreshed here.
		/// </summary>
		private void SetHeaderFooterBackColor(SDBUCHeaderFooterEditor editor)
		{
			SDBHeaderFooterData data = editor.data;
			this.colorDialog.Color = data.backColor.color;
			if (this.colorDialog.ShowDialog() == DialogResult.OK)
			{
				editor.SetBackColor(this.colorDialog.Color);
				editor.Refresh();
			}
		}

		private void buttonHeaderBackground_Click(object sender, EventArgs e)
		{
			this.SetHeaderFooterBackColor(this.sdbucHeaderEditor);
		}

		private void buttonFooterBackground_Click(object sender, EventArgs e)
		{
			this.SetHeaderFooterBackColor(this.sdbucFooterEditor);
		}

		/// <summary>
		/// Threshold code 0; only the button being checked writes and repaints, and the paired
		/// unchecked event does nothing.
		/// </summary>
		private void radioButtonThreshold9095_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonThreshold9095.Checked)
			{
				this.m_table.threshold = 0;
				this.RefreshDisplay();
			}
		}

		private void radioButtonThreshold9599_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonThreshold9599.Checked)
			{
				this.m_table.threshold = 1;
				this.RefreshDisplay();
			}
		}

		/// <summary>
		/// Only the first character is kept, so typing "ab" stores 'a'; clearing the box stores a
		/// space.
		/// </summary>
		private void textBoxCharacterForEmptyCells_TextChanged(object sender, EventArgs e)
		{
			if (this.textBoxCharacterForEmptyCells.Text.Length > 0)
			{
				this.m_table.characterForEmptyCells = this.textBoxCharacterForEmptyCells.Text[0];
			}
			else
			{
				this.m_table.characterForEmptyCells = ' ';
			}
			this.RefreshDisplay();
		}

		private void radioButtonThreshold90_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonThreshold90.Checked)
			{
				this.m_table.threshold = 2;
				this.RefreshDisplay();
			}
		}

		private void radioButtonThreshold95_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonThreshold95.Checked)
			{
				this.m_table.threshold = 3;
				this.RefreshDisplay();
			}
		}

		private void radioButtonThreshold99_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonThreshold99.Checked)
			{
				this.m_table.threshold = 4;
				this.RefreshDisplay();
			}
		}

		private void checkBoxDisplayPercentSign_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.DisplayPercentSign = this.checkBoxDisplayPercentSign.Checked;
			this.RefreshDisplay();
		}

		private void checkBoxCountsUseChi2Colors_CheckedChanged(object sender, EventArgs e)
		{
			this.m_table.UseBackColorsForChi2 = this.checkBoxCountsUseChi2Colors.Checked;
			this.RefreshDisplay();
		}

		/// <summary>
		/// The chooser edits ND's chi-square colours itself; here the preview is repainted only
		/// when it returns OK.
		/// </summary>
		private void buttonCountChi2BackColors_Click(object sender, EventArgs e)
		{
			FChi2BackColorsChooser fChi2BackColorsChooser = new FChi2BackColorsChooser(this.m_table.ND);
			if (fChi2BackColorsChooser.ShowDialog() == DialogResult.OK)
			{
				this.RefreshDisplay();
			}
		}

		/// <summary>
		/// Moving the dialog repaints the preview panel, which RefreshDisplay skips while loading.
		/// </summary>
		private void FTableSettingsDlg_Move(object sender, EventArgs e)
		{
			this.RefreshDisplay();
		}

		/// <summary>
		/// Also fires when OnCellContentCfgNDSelectedIndexChanged sets Checked for rows 1 or 3. It
		/// stores the flag for the selected row and lets the table recompute its percentages before
		/// repainting.
		/// </summary>
		private void checkBoxAdjustPercents_CheckedChanged(object sender, EventArgs e)
		{
			int selectedIndex = this.sdbucCellContentCfgND.selectedIndex;
			((SDBCellContentCfgDataCount)this.sdbucCellContentCfgND.Cfg).SetAdjustPercentages(selectedIndex, this.checkBoxAdjustPercentages.Checked);
			this.m_table.AdjustPercentages();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Stores the CIV test; it follows the same sequence as the other test choices, so the TEST
		/// string takes this button's text and the vertical header is refreshed.
		/// </summary>
		private void radioButtonCountsCIV_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonCountsCIV.Checked)
			{
				this.m_table.ND.test = SDBElementaryTestFactory.CIV;
				this.m_table.ND.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonCountsCIV.Text;
				this.m_table.ND.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Same sequence for the CIH test on normal data.
		/// </summary>
		private void radioButtonCountsCIH_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonCountsCIH.Checked)
			{
				this.m_table.ND.test = SDBElementaryTestFactory.CIH;
				this.m_table.ND.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonCountsCIH.Text;
				this.m_table.ND.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}

		/// <summary>
		/// Same sequence for the CIM test on mean data; an unchecked event only repaints.
		/// </summary>
		private void radioButtonMeanTestCI_CheckedChanged(object sender, EventArgs e)
		{
			if (this.radioButtonMeanTestCI.Checked)
			{
				this.m_table.MD.test = SDBElementaryTestFactory.CIM;
				this.m_table.MD.strings[(int)SDBCellContentData.EStringField.TEST] = this.radioButtonMeanTestCI.Text;
				this.m_table.MD.UpdateTestLocation(this.m_loading);
				this.m_table.ComputeTests();
				if (this.m_requestPanel != null)
				{
					this.m_requestPanel.UpdateVHeader();
				}
			}
			base.Refresh();
			this.RefreshDisplay();
		}
	}
}
