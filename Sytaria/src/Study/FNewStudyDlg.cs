/*
 * A Windows Forms dialog that collects the settings for a new study, or for a study imported from
 * another format, and writes them into the SDBStudy passed to its constructor. On Load, the mode
 * passed in picks the window title, which single group box is shown at a fixed top, how much the
 * form grows, and whether the encoding and levels controls appear. Browse buttons copy chosen
 * paths into text boxes, and every change to the repository or number re-checks whether that study
 * file already exists. On OK, the repository and number are validated first. Then one switch on
 * the same mode fills the data file list and calls the matching import before the dialog closes
 * with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sytaria.Misc;
using Dravara;
using Sytaria.Study;
namespace Sytaria.Study
{
    /// <summary>
    /// Dlg to create a new study
    /// </summary>
    public class FNewStudyDlg : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label labelStudyRepository;
        private System.Windows.Forms.Label labelStudyNumber;
        private System.Windows.Forms.Label labelStudyTitle;
        private System.Windows.Forms.TextBox textBoxStudyRepository;
        private System.Windows.Forms.NumericUpDown numericUpDownStudyNumber;
        private System.Windows.Forms.TextBox textBoxStudyTitle;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonStudyRepositoryOpenFolderDlg;
        private System.Windows.Forms.GroupBox groupBoxStudyStandard;
        private System.Windows.Forms.Label labelStudyStandardDataFile;
        private System.Windows.Forms.Label labelStudyStandardDataFileFormat;
        private System.Windows.Forms.GroupBox groupBoxStudyCosi;
        private System.Windows.Forms.GroupBox groupBoxStudyConversoft;
        private System.Windows.Forms.Label labelStudyConversoftSXD;
        private System.Windows.Forms.TextBox textBoxStudyConversoftSXD;
        private System.Windows.Forms.Label labelStudyConversoftSCO;
        private System.Windows.Forms.Label labelStudyConversoftSCI;
        private System.Windows.Forms.TextBox textBoxStudyConversoftSCO;
        private System.Windows.Forms.TextBox textBoxStudyConversoftSCI;
        private System.Windows.Forms.Button buttonStudyConversoftSCIOpenFileDlg;
        private System.Windows.Forms.Button buttonConversoftSCOOpenFileDlg;
        private System.Windows.Forms.Label labelStudyCosiScript;
        private System.Windows.Forms.Label labelStudyCosiData;
        private System.Windows.Forms.TextBox textBoxStudyCosiScript;
        private System.Windows.Forms.TextBox textBoxStudyCosiData;
        private System.Windows.Forms.Button buttonStudyCosiScriptOpenFileDlg;
        private System.Windows.Forms.Button buttonStudyCosiDataOpenFileDlg;
        private System.Windows.Forms.ComboBox comboBoxStudyDataFileFormat;
        private System.Windows.Forms.TextBox textBoxStudyStandardDataFile;
        private System.Windows.Forms.Button buttonStudyConversoftSXDOpenFileDlg;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonStudyStandardDataFileOpenFileDlg;
        private System.Windows.Forms.ImageList imageListUtils;
        private System.Windows.Forms.Label labelStudyNumberWarning;
        private System.Windows.Forms.Button buttonStudyNumberGuess;
        private System.Windows.Forms.CheckBox checkBoxHasLevels;
        private System.Windows.Forms.GroupBox groupBoxStudySPSS;
        private System.Windows.Forms.Button buttonStudySPSSOpenFileDialog;
        private System.Windows.Forms.TextBox textBoxStudySPSSFileName;
        private System.Windows.Forms.Label labelStudySPSSFileName;
        private System.Windows.Forms.GroupBox groupBoxStudyQuancept;
        private System.Windows.Forms.Label labelStudyQuanceptCOL;
        private System.Windows.Forms.Label labelStudyQuanceptQDI;
        private System.Windows.Forms.Button buttonQuanceptCOLOpenFileDlg;
        private System.Windows.Forms.Button buttonQuanceptQDIOpenFileDlg;
        private System.Windows.Forms.TextBox textBoxStudyQuanceptCOL;
        private System.Windows.Forms.TextBox textBoxStudyQuanceptQDI;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxStudyTripleSXMLV11;
        private System.Windows.Forms.Button buttonTripleSXMLV11StudyOpenFileDlg;
        private System.Windows.Forms.TextBox textBoxStudyTripleSXMLV11;
        private System.Windows.Forms.CheckBox checkBoxConversoftImportByRank;
        private System.Windows.Forms.GroupBox groupBoxStudyExcel;
        private System.Windows.Forms.Button buttonStudyFromExcel;
        private System.Windows.Forms.TextBox textBoxStudyExcelFile;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown numericUpDownStudyFromExcelWorksheetNum;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkBoxForceEncoding;
        private System.Windows.Forms.ComboBox comboBoxEncoding;
        private System.Windows.Forms.ComboBox comboBoxTripleSDataFormat;
        private System.Windows.Forms.Label label4;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Each Show method adds this to the form height after the panel height. Nothing in this
        /// class sets it, so it keeps its default of 0 and the form grows by exactly the panel
        /// height.
        /// </summary>
        private int m_topButtonsMargin;
        /// <summary>
        /// Top position given to whichever group box is shown, so the single visible panel sits at
        /// y = 80 in every mode.
        /// </summary>
        private int m_groupBoxTop = 80;

        /// <summary>
        /// Compared against the SDBStudy mode constants both in FNewStudyDlg_Load and in
        /// buttonOK_Click, so the shown panel and the fields read on OK always come from the same
        /// case. A value matching no case shows no panel and saves only repository, number and
        /// title.
        /// </summary>
        private int m_mode;
        /// <summary>
        /// Object that buttonOK_Click fills in. Every branch there writes into it before the dialog
        /// closes with OK.
        /// </summary>
        private SDBStudy m_study;

        /// <summary>
        /// The mode and study are stored before InitializeComponent runs, but they are only read
        /// later, by the Load handler and by buttonOK_Click.
        /// </summary>
        public FNewStudyDlg(int mode, ref SDBStudy study)
        {
            m_mode = mode;
            m_study = study;

            InitializeComponent();            
        }

        /// <summary>
        /// This constructor leaves m_study null and m_mode 0, so buttonOK_Click needs the other
        /// constructor to have a study to write into.
        /// </summary>
        public FNewStudyDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components such as the image list are released only on an explicit dispose.
            // The base class is still called in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewStudyDlg));
            this.labelStudyRepository = new System.Windows.Forms.Label();
            this.labelStudyNumber = new System.Windows.Forms.Label();
            this.labelStudyTitle = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textBoxStudyRepository = new System.Windows.Forms.TextBox();
            this.numericUpDownStudyNumber = new System.Windows.Forms.NumericUpDown();
            this.textBoxStudyTitle = new System.Windows.Forms.TextBox();
            this.buttonStudyRepositoryOpenFolderDlg = new System.Windows.Forms.Button();
            this.imageListUtils = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxStudyCosi = new System.Windows.Forms.GroupBox();
            this.buttonStudyCosiDataOpenFileDlg = new System.Windows.Forms.Button();
            this.buttonStudyCosiScriptOpenFileDlg = new System.Windows.Forms.Button();
            this.textBoxStudyCosiData = new System.Windows.Forms.TextBox();
            this.textBoxStudyCosiScript = new System.Windows.Forms.TextBox();
            this.labelStudyCosiData = new System.Windows.Forms.Label();
            this.labelStudyCosiScript = new System.Windows.Forms.Label();
            this.groupBoxStudyConversoft = new System.Windows.Forms.GroupBox();
            this.checkBoxConversoftImportByRank = new System.Windows.Forms.CheckBox();
            this.buttonStudyConversoftSXDOpenFileDlg = new System.Windows.Forms.Button();
            this.buttonConversoftSCOOpenFileDlg = new System.Windows.Forms.Button();
            this.buttonStudyConversoftSCIOpenFileDlg = new System.Windows.Forms.Button();
            this.textBoxStudyConversoftSCI = new System.Windows.Forms.TextBox();
            this.textBoxStudyConversoftSCO = new System.Windows.Forms.TextBox();
            this.textBoxStudyConversoftSXD = new System.Windows.Forms.TextBox();
            this.labelStudyConversoftSCI = new System.Windows.Forms.Label();
            this.labelStudyConversoftSCO = new System.Windows.Forms.Label();
            this.labelStudyConversoftSXD = new System.Windows.Forms.Label();
            this.groupBoxStudyStandard = new System.Windows.Forms.GroupBox();
            this.buttonStudyStandardDataFileOpenFileDlg = new System.Windows.Forms.Button();
            this.comboBoxStudyDataFileFormat = new System.Windows.Forms.ComboBox();
            this.textBoxStudyStandardDataFile = new System.Windows.Forms.TextBox();
            this.labelStudyStandardDataFile = new System.Windows.Forms.Label();
            this.labelStudyStandardDataFileFormat = new System.Windows.Forms.Label();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.labelStudyNumberWarning = new System.Windows.Forms.Label();
            this.buttonStudyNumberGuess = new System.Windows.Forms.Button();
            this.checkBoxHasLevels = new System.Windows.Forms.CheckBox();
            this.groupBoxStudySPSS = new System.Windows.Forms.GroupBox();
            this.buttonStudySPSSOpenFileDialog = new System.Windows.Forms.Button();
            this.textBoxStudySPSSFileName = new System.Windows.Forms.TextBox();
            this.labelStudySPSSFileName = new System.Windows.Forms.Label();
            this.groupBoxStudyQuancept = new System.Windows.Forms.GroupBox();
            this.buttonQuanceptCOLOpenFileDlg = new System.Windows.Forms.Button();
            this.buttonQuanceptQDIOpenFileDlg = new System.Windows.Forms.Button();
            this.textBoxStudyQuanceptCOL = new System.Windows.Forms.TextBox();
            this.textBoxStudyQuanceptQDI = new System.Windows.Forms.TextBox();
            this.labelStudyQuanceptCOL = new System.Windows.Forms.Label();
            this.labelStudyQuanceptQDI = new System.Windows.Forms.Label();
            this.groupBoxStudyTripleSXMLV11 = new System.Windows.Forms.GroupBox();
            this.comboBoxTripleSDataFormat = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonTripleSXMLV11StudyOpenFileDlg = new System.Windows.Forms.Button();
            this.textBoxStudyTripleSXMLV11 = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxStudyExcel = new System.Windows.Forms.GroupBox();
            this.numericUpDownStudyFromExcelWorksheetNum = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.buttonStudyFromExcel = new System.Windows.Forms.Button();
            this.textBoxStudyExcelFile = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBoxForceEncoding = new System.Windows.Forms.CheckBox();
            this.comboBoxEncoding = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyNumber)).BeginInit();
            this.groupBoxStudyCosi.SuspendLayout();
            this.groupBoxStudyConversoft.SuspendLayout();
            this.groupBoxStudyStandard.SuspendLayout();
            this.groupBoxStudySPSS.SuspendLayout();
            this.groupBoxStudyQuancept.SuspendLayout();
            this.groupBoxStudyTripleSXMLV11.SuspendLayout();
            this.groupBoxStudyExcel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyFromExcelWorksheetNum)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStudyRepository
            // 
            resources.ApplyResources(this.labelStudyRepository, "labelStudyRepository");
            this.labelStudyRepository.Name = "labelStudyRepository";
            // 
            // labelStudyNumber
            // 
            resources.ApplyResources(this.labelStudyNumber, "labelStudyNumber");
            this.labelStudyNumber.Name = "labelStudyNumber";
            // 
            // labelStudyTitle
            // 
            resources.ApplyResources(this.labelStudyTitle, "labelStudyTitle");
            this.labelStudyTitle.Name = "labelStudyTitle";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textBoxStudyRepository
            // 
            resources.ApplyResources(this.textBoxStudyRepository, "textBoxStudyRepository");
            this.textBoxStudyRepository.Name = "textBoxStudyRepository";
            // 
            // numericUpDownStudyNumber
            // 
            resources.ApplyResources(this.numericUpDownStudyNumber, "numericUpDownStudyNumber");
            this.numericUpDownStudyNumber.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownStudyNumber.Name = "numericUpDownStudyNumber";
            this.numericUpDownStudyNumber.ValueChanged += new System.EventHandler(this.numericUpDownStudyNumber_ValueChanged);
            this.numericUpDownStudyNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDownStudyNumber_KeyUp);
            // 
            // textBoxStudyTitle
            // 
            resources.ApplyResources(this.textBoxStudyTitle, "textBoxStudyTitle");
            this.textBoxStudyTitle.Name = "textBoxStudyTitle";
            // 
            // buttonStudyRepositoryOpenFolderDlg
            // 
            resources.ApplyResources(this.buttonStudyRepositoryOpenFolderDlg, "buttonStudyRepositoryOpenFolderDlg");
            this.buttonStudyRepositoryOpenFolderDlg.ImageList = this.imageListUtils;
            this.buttonStudyRepositoryOpenFolderDlg.Name = "buttonStudyRepositoryOpenFolderDlg";
            this.buttonStudyRepositoryOpenFolderDlg.Click += new System.EventHandler(this.buttonStudyRepositoryOpenFolderDlg_Click);
            // 
            // imageListUtils
            // 
            this.imageListUtils.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListUtils.ImageStream")));
            this.imageListUtils.TransparentColor = System.Drawing.Color.Magenta;
            this.imageListUtils.Images.SetKeyName(0, "");
            this.imageListUtils.Images.SetKeyName(1, "");
            this.imageListUtils.Images.SetKeyName(2, "");
            this.imageListUtils.Images.SetKeyName(3, "");
            this.imageListUtils.Images.SetKeyName(4, "");
            // 
            // groupBoxStudyCosi
            // 
            resources.ApplyResources(this.groupBoxStudyCosi, "groupBoxStudyCosi");
            this.groupBoxStudyCosi.Controls.Add(this.buttonStudyCosiDataOpenFileDlg);
            this.groupBoxStudyCosi.Controls.Add(this.buttonStudyCosiScriptOpenFileDlg);
            this.groupBoxStudyCosi.Controls.Add(this.textBoxStudyCosiData);
            this.groupBoxStudyCosi.Controls.Add(this.textBoxStudyCosiScript);
            this.groupBoxStudyCosi.Controls.Add(this.labelStudyCosiData);
            this.groupBoxStudyCosi.Controls.Add(this.labelStudyCosiScript);
            this.groupBoxStudyCosi.Name = "groupBoxStudyCosi";
            this.groupBoxStudyCosi.TabStop = false;
            // 
            // buttonStudyCosiDataOpenFileDlg
            // 
            resources.ApplyResources(this.buttonStudyCosiDataOpenFileDlg, "buttonStudyCosiDataOpenFileDlg");
            this.buttonStudyCosiDataOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonStudyCosiDataOpenFileDlg.Name = "buttonStudyCosiDataOpenFileDlg";
            this.buttonStudyCosiDataOpenFileDlg.Click += new System.EventHandler(this.buttonStudyCosiDataOpenFileDlg_Click);
            // 
            // buttonStudyCosiScriptOpenFileDlg
            // 
            resources.ApplyResources(this.buttonStudyCosiScriptOpenFileDlg, "buttonStudyCosiScriptOpenFileDlg");
            this.buttonStudyCosiScriptOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonStudyCosiScriptOpenFileDlg.Name = "buttonStudyCosiScriptOpenFileDlg";
            this.buttonStudyCosiScriptOpenFileDlg.Click += new System.EventHandler(this.buttonStudyCosiScriptOpenFileDlg_Click);
            // 
            // textBoxStudyCosiData
            // 
            resources.ApplyResources(this.textBoxStudyCosiData, "textBoxStudyCosiData");
            this.textBoxStudyCosiData.Name = "textBoxStudyCosiData";
            // 
            // textBoxStudyCosiScript
            // 
            resources.ApplyResources(this.textBoxStudyCosiScript, "textBoxStudyCosiScript");
            this.textBoxStudyCosiScript.Name = "textBoxStudyCosiScript";
            // 
            // labelStudyCosiData
            // 
            resources.ApplyResources(this.labelStudyCosiData, "labelStudyCosiData");
            this.labelStudyCosiData.Name = "labelStudyCosiData";
            // 
            // labelStudyCosiScript
            // 
            resources.ApplyResources(this.labelStudyCosiScript, "labelStudyCosiScript");
            this.labelStudyCosiScript.Name = "labelStudyCosiScript";
            // 
            // groupBoxStudyConversoft
            // 
            resources.ApplyResources(this.groupBoxStudyConversoft, "groupBoxStudyConversoft");
            this.groupBoxStudyConversoft.Controls.Add(this.checkBoxConversoftImportByRank);
            this.groupBoxStudyConversoft.Controls.Add(this.buttonStudyConversoftSXDOpenFileDlg);
            this.groupBoxStudyConversoft.Controls.Add(this.buttonConversoftSCOOpenFileDlg);
            this.groupBoxStudyConversoft.Controls.Add(this.buttonStudyConversoftSCIOpenFileDlg);
            this.groupBoxStudyConversoft.Controls.Add(this.textBoxStudyConversoftSCI);
            this.groupBoxStudyConversoft.Controls.Add(this.textBoxStudyConversoftSCO);
            this.groupBoxStudyConversoft.Controls.Add(this.textBoxStudyConversoftSXD);
            this.groupBoxStudyConversoft.Controls.Add(this.labelStudyConversoftSCI);
            this.groupBoxStudyConversoft.Controls.Add(this.labelStudyConversoftSCO);
            this.groupBoxStudyConversoft.Controls.Add(this.labelStudyConversoftSXD);
            this.groupBoxStudyConversoft.Name = "groupBoxStudyConversoft";
            this.groupBoxStudyConversoft.TabStop = false;
            // 
            // checkBoxConversoftImportByRank
            // 
            resources.ApplyResources(this.checkBoxConversoftImportByRank, "checkBoxConversoftImportByRank");
            this.checkBoxConversoftImportByRank.Name = "checkBoxConversoftImportByRank";
            // 
            // buttonStudyConversoftSXDOpenFileDlg
            // 
            resources.ApplyResources(this.buttonStudyConversoftSXDOpenFileDlg, "buttonStudyConversoftSXDOpenFileDlg");
            this.buttonStudyConversoftSXDOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonStudyConversoftSXDOpenFileDlg.Name = "buttonStudyConversoftSXDOpenFileDlg";
            this.buttonStudyConversoftSXDOpenFileDlg.Click += new System.EventHandler(this.buttonStudyConversoftSXDOpenFileDlg_Click);
            // 
            // buttonConversoftSCOOpenFileDlg
            // 
            resources.ApplyResources(this.buttonConversoftSCOOpenFileDlg, "buttonConversoftSCOOpenFileDlg");
            this.buttonConversoftSCOOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonConversoftSCOOpenFileDlg.Name = "buttonConversoftSCOOpenFileDlg";
            this.buttonConversoftSCOOpenFileDlg.Click += new System.EventHandler(this.buttonConversoftSCOOpenFileDlg_Click);
            // 
            // buttonStudyConversoftSCIOpenFileDlg
            // 
            resources.ApplyResources(this.buttonStudyConversoftSCIOpenFileDlg, "buttonStudyConversoftSCIOpenFileDlg");
            this.buttonStudyConversoftSCIOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonStudyConversoftSCIOpenFileDlg.Name = "buttonStudyConversoftSCIOpenFileDlg";
            this.buttonStudyConversoftSCIOpenFileDlg.Click += new System.EventHandler(this.buttonStudyConversoftSCIOpenFileDlg_Click);
            // 
            // textBoxStudyConversoftSCI
            // 
            resources.ApplyResources(this.textBoxStudyConversoftSCI, "textBoxStudyConversoftSCI");
            this.textBoxStudyConversoftSCI.Name = "textBoxStudyConversoftSCI";
            // 
            // textBoxStudyConversoftSCO
            // 
            resources.ApplyResources(this.textBoxStudyConversoftSCO, "textBoxStudyConversoftSCO");
            this.textBoxStudyConversoftSCO.Name = "textBoxStudyConversoftSCO";
            // 
            // textBoxStudyConversoftSXD
            // 
            resources.ApplyResources(this.textBoxStudyConversoftSXD, "textBoxStudyConversoftSXD");
            this.textBoxStudyConversoftSXD.Name = "textBoxStudyConversoftSXD";
            // 
            // labelStudyConversoftSCI
            // 
            resources.ApplyResources(this.labelStudyConversoftSCI, "labelStudyConversoftSCI");
            this.labelStudyConversoftSCI.Name = "labelStudyConversoftSCI";
            // 
            // labelStudyConversoftSCO
            // 
            resources.ApplyResources(this.labelStudyConversoftSCO, "labelStudyConversoftSCO");
            this.labelStudyConversoftSCO.Name = "labelStudyConversoftSCO";
            // 
            // labelStudyConversoftSXD
            // 
            resources.ApplyResources(this.labelStudyConversoftSXD, "labelStudyConversoftSXD");
            this.labelStudyConversoftSXD.Name = "labelStudyConversoftSXD";
            // 
            // groupBoxStudyStandard
            // 
            resources.ApplyResources(this.groupBoxStudyStandard, "groupBoxStudyStandard");
            this.groupBoxStudyStandard.Controls.Add(this.buttonStudyStandardDataFileOpenFileDlg);
            this.groupBoxStudyStandard.Controls.Add(this.comboBoxStudyDataFileFormat);
            this.groupBoxStudyStandard.Controls.Add(this.textBoxStudyStandardDataFile);
            this.groupBoxStudyStandard.Controls.Add(this.labelStudyStandardDataFile);
            this.groupBoxStudyStandard.Controls.Add(this.labelStudyStandardDataFileFormat);
            this.groupBoxStudyStandard.Name = "groupBoxStudyStandard";
            this.groupBoxStudyStandard.TabStop = false;
            // 
            // buttonStudyStandardDataFileOpenFileDlg
            // 
            resources.ApplyResources(this.buttonStudyStandardDataFileOpenFileDlg, "buttonStudyStandardDataFileOpenFileDlg");
            this.buttonStudyStandardDataFileOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonStudyStandardDataFileOpenFileDlg.Name = "buttonStudyStandardDataFileOpenFileDlg";
            this.buttonStudyStandardDataFileOpenFileDlg.Click += new System.EventHandler(this.buttonStudyStandardDataFileOpenFileDlg_Click);
            // 
            // comboBoxStudyDataFileFormat
            // 
            resources.ApplyResources(this.comboBoxStudyDataFileFormat, "comboBoxStudyDataFileFormat");
            this.comboBoxStudyDataFileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStudyDataFileFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxStudyDataFileFormat.Items")});
            this.comboBoxStudyDataFileFormat.Name = "comboBoxStudyDataFileFormat";
            // 
            // textBoxStudyStandardDataFile
            // 
            resources.ApplyResources(this.textBoxStudyStandardDataFile, "textBoxStudyStandardDataFile");
            this.textBoxStudyStandardDataFile.Name = "textBoxStudyStandardDataFile";
            // 
            // labelStudyStandardDataFile
            // 
            resources.ApplyResources(this.labelStudyStandardDataFile, "labelStudyStandardDataFile");
            this.labelStudyStandardDataFile.Name = "labelStudyStandardDataFile";
            // 
            // labelStudyStandardDataFileFormat
            // 
            resources.ApplyResources(this.labelStudyStandardDataFileFormat, "labelStudyStandardDataFileFormat");
            this.labelStudyStandardDataFileFormat.Name = "labelStudyStandardDataFileFormat";
            // 
            // folderBrowserDialog
            // 
            resources.ApplyResources(this.folderBrowserDialog, "folderBrowserDialog");
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // labelStudyNumberWarning
            // 
            resources.ApplyResources(this.labelStudyNumberWarning, "labelStudyNumberWarning");
            this.labelStudyNumberWarning.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.labelStudyNumberWarning.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labelStudyNumberWarning.Name = "labelStudyNumberWarning";
            // 
            // buttonStudyNumberGuess
            // 
            resources.ApplyResources(this.buttonStudyNumberGuess, "buttonStudyNumberGuess");
            this.buttonStudyNumberGuess.ImageList = this.imageListUtils;
            this.buttonStudyNumberGuess.Name = "buttonStudyNumberGuess";
            this.buttonStudyNumberGuess.Click += new System.EventHandler(this.buttonStudyNumberGuess_Click);
            // 
            // checkBoxHasLevels
            // 
            resources.ApplyResources(this.checkBoxHasLevels, "checkBoxHasLevels");
            this.checkBoxHasLevels.Name = "checkBoxHasLevels";
            // 
            // groupBoxStudySPSS
            // 
            resources.ApplyResources(this.groupBoxStudySPSS, "groupBoxStudySPSS");
            this.groupBoxStudySPSS.Controls.Add(this.buttonStudySPSSOpenFileDialog);
            this.groupBoxStudySPSS.Controls.Add(this.textBoxStudySPSSFileName);
            this.groupBoxStudySPSS.Controls.Add(this.labelStudySPSSFileName);
            this.groupBoxStudySPSS.Name = "groupBoxStudySPSS";
            this.groupBoxStudySPSS.TabStop = false;
            // 
            // buttonStudySPSSOpenFileDialog
            // 
            resources.ApplyResources(this.buttonStudySPSSOpenFileDialog, "buttonStudySPSSOpenFileDialog");
            this.buttonStudySPSSOpenFileDialog.ImageList = this.imageListUtils;
            this.buttonStudySPSSOpenFileDialog.Name = "buttonStudySPSSOpenFileDialog";
            this.buttonStudySPSSOpenFileDialog.Click += new System.EventHandler(this.buttonStudySPSSOpenFileDialog_Click);
            // 
            // textBoxStudySPSSFileName
            // 
            resources.ApplyResources(this.textBoxStudySPSSFileName, "textBoxStudySPSSFileName");
            this.textBoxStudySPSSFileName.Name = "textBoxStudySPSSFileName";
            // 
            // labelStudySPSSFileName
            // 
            resources.ApplyResources(this.labelStudySPSSFileName, "labelStudySPSSFileName");
            this.labelStudySPSSFileName.Name = "labelStudySPSSFileName";
            // 
            // groupBoxStudyQuancept
            // 
            resources.ApplyResources(this.groupBoxStudyQuancept, "groupBoxStudyQuancept");
            this.groupBoxStudyQuancept.Controls.Add(this.buttonQuanceptCOLOpenFileDlg);
            this.groupBoxStudyQuancept.Controls.Add(this.buttonQuanceptQDIOpenFileDlg);
            this.groupBoxStudyQuancept.Controls.Add(this.textBoxStudyQuanceptCOL);
            this.groupBoxStudyQuancept.Controls.Add(this.textBoxStudyQuanceptQDI);
            this.groupBoxStudyQuancept.Controls.Add(this.labelStudyQuanceptCOL);
            this.groupBoxStudyQuancept.Controls.Add(this.labelStudyQuanceptQDI);
            this.groupBoxStudyQuancept.Name = "groupBoxStudyQuancept";
            this.groupBoxStudyQuancept.TabStop = false;
            // 
            // buttonQuanceptCOLOpenFileDlg
            // 
            resources.ApplyResources(this.buttonQuanceptCOLOpenFileDlg, "buttonQuanceptCOLOpenFileDlg");
            this.buttonQuanceptCOLOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonQuanceptCOLOpenFileDlg.Name = "buttonQuanceptCOLOpenFileDlg";
            this.buttonQuanceptCOLOpenFileDlg.Click += new System.EventHandler(this.buttonQuanceptCOLOpenFileDlg_Click);
            // 
            // buttonQuanceptQDIOpenFileDlg
            // 
            resources.ApplyResources(this.buttonQuanceptQDIOpenFileDlg, "buttonQuanceptQDIOpenFileDlg");
            this.buttonQuanceptQDIOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonQuanceptQDIOpenFileDlg.Name = "buttonQuanceptQDIOpenFileDlg";
            this.buttonQuanceptQDIOpenFileDlg.Click += new System.EventHandler(this.buttonQuanceptQDIOpenFileDlg_Click);
            // 
            // textBoxStudyQuanceptCOL
            // 
            resources.ApplyResources(this.textBoxStudyQuanceptCOL, "textBoxStudyQuanceptCOL");
            this.textBoxStudyQuanceptCOL.Name = "textBoxStudyQuanceptCOL";
            // 
            // textBoxStudyQuanceptQDI
            // 
            resources.ApplyResources(this.textBoxStudyQuanceptQDI, "textBoxStudyQuanceptQDI");
            this.textBoxStudyQuanceptQDI.Name = "textBoxStudyQuanceptQDI";
            // 
            // labelStudyQuanceptCOL
            // 
            resources.ApplyResources(this.labelStudyQuanceptCOL, "labelStudyQuanceptCOL");
            this.labelStudyQuanceptCOL.Name = "labelStudyQuanceptCOL";
            // 
            // labelStudyQuanceptQDI
            // 
            resources.ApplyResources(this.labelStudyQuanceptQDI, "labelStudyQuanceptQDI");
            this.labelStudyQuanceptQDI.Name = "labelStudyQuanceptQDI";
            // 
            // groupBoxStudyTripleSXMLV11
            // 
            resources.ApplyResources(this.groupBoxStudyTripleSXMLV11, "groupBoxStudyTripleSXMLV11");
            this.groupBoxStudyTripleSXMLV11.Controls.Add(this.comboBoxTripleSDataFormat);
            this.groupBoxStudyTripleSXMLV11.Controls.Add(this.label4);
            this.groupBoxStudyTripleSXMLV11.Controls.Add(this.buttonTripleSXMLV11StudyOpenFileDlg);
            this.groupBoxStudyTripleSXMLV11.Controls.Add(this.textBoxStudyTripleSXMLV11);
            this.groupBoxStudyTripleSXMLV11.Controls.Add(this.label1);
            this.groupBoxStudyTripleSXMLV11.Name = "groupBoxStudyTripleSXMLV11";
            this.groupBoxStudyTripleSXMLV11.TabStop = false;
            // 
            // comboBoxTripleSDataFormat
            // 
            resources.ApplyResources(this.comboBoxTripleSDataFormat, "comboBoxTripleSDataFormat");
            this.comboBoxTripleSDataFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTripleSDataFormat.Items.AddRange(new object[] {
            resources.GetString("comboBoxTripleSDataFormat.Items"),
            resources.GetString("comboBoxTripleSDataFormat.Items1")});
            this.comboBoxTripleSDataFormat.Name = "comboBoxTripleSDataFormat";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // buttonTripleSXMLV11StudyOpenFileDlg
            // 
            resources.ApplyResources(this.buttonTripleSXMLV11StudyOpenFileDlg, "buttonTripleSXMLV11StudyOpenFileDlg");
            this.buttonTripleSXMLV11StudyOpenFileDlg.ImageList = this.imageListUtils;
            this.buttonTripleSXMLV11StudyOpenFileDlg.Name = "buttonTripleSXMLV11StudyOpenFileDlg";
            this.buttonTripleSXMLV11StudyOpenFileDlg.Click += new System.EventHandler(this.buttonTripleSV11StudyOpenFileDlg_Click);
            // 
            // textBoxStudyTripleSXMLV11
            // 
            resources.ApplyResources(this.textBoxStudyTripleSXMLV11, "textBoxStudyTripleSXMLV11");
            this.textBoxStudyTripleSXMLV11.Name = "textBoxStudyTripleSXMLV11";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBoxStudyExcel
            // 
            resources.ApplyResources(this.groupBoxStudyExcel, "groupBoxStudyExcel");
            this.groupBoxStudyExcel.Controls.Add(this.numericUpDownStudyFromExcelWorksheetNum);
            this.groupBoxStudyExcel.Controls.Add(this.label3);
            this.groupBoxStudyExcel.Controls.Add(this.buttonStudyFromExcel);
            this.groupBoxStudyExcel.Controls.Add(this.textBoxStudyExcelFile);
            this.groupBoxStudyExcel.Controls.Add(this.label2);
            this.groupBoxStudyExcel.Name = "groupBoxStudyExcel";
            this.groupBoxStudyExcel.TabStop = false;
            // 
            // numericUpDownStudyFromExcelWorksheetNum
            // 
            resources.ApplyResources(this.numericUpDownStudyFromExcelWorksheetNum, "numericUpDownStudyFromExcelWorksheetNum");
            this.numericUpDownStudyFromExcelWorksheetNum.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDownStudyFromExcelWorksheetNum.Name = "numericUpDownStudyFromExcelWorksheetNum";
            this.numericUpDownStudyFromExcelWorksheetNum.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // buttonStudyFromExcel
            // 
            resources.ApplyResources(this.buttonStudyFromExcel, "buttonStudyFromExcel");
            this.buttonStudyFromExcel.ImageList = this.imageListUtils;
            this.buttonStudyFromExcel.Name = "buttonStudyFromExcel";
            this.buttonStudyFromExcel.Click += new System.EventHandler(this.buttonStudyFromExcel_Click);
            // 
            // textBoxStudyExcelFile
            // 
            resources.ApplyResources(this.textBoxStudyExcelFile, "textBoxStudyExcelFile");
            this.textBoxStudyExcelFile.Name = "textBoxStudyExcelFile";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBoxForceEncoding
            // 
            resources.ApplyResources(this.checkBoxForceEncoding, "checkBoxForceEncoding");
            this.checkBoxForceEncoding.Name = "checkBoxForceEncoding";
            this.checkBoxForceEncoding.CheckedChanged += new System.EventHandler(this.checkBoxForceEncoding_CheckedChanged);
            // 
            // comboBoxEncoding
            // 
            resources.ApplyResources(this.comboBoxEncoding, "comboBoxEncoding");
            this.comboBoxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncoding.FormattingEnabled = true;
            this.comboBoxEncoding.Name = "comboBoxEncoding";
            this.comboBoxEncoding.Sorted = true;
            // 
            // FNewStudyDlg
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.buttonCancel;
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxStudyExcel);
            this.Controls.Add(this.groupBoxStudyTripleSXMLV11);
            this.Controls.Add(this.groupBoxStudyQuancept);
            this.Controls.Add(this.groupBoxStudySPSS);
            this.Controls.Add(this.checkBoxHasLevels);
            this.Controls.Add(this.comboBoxEncoding);
            this.Controls.Add(this.checkBoxForceEncoding);
            this.Controls.Add(this.buttonStudyNumberGuess);
            this.Controls.Add(this.labelStudyNumberWarning);
            this.Controls.Add(this.groupBoxStudyStandard);
            this.Controls.Add(this.buttonStudyRepositoryOpenFolderDlg);
            this.Controls.Add(this.textBoxStudyTitle);
            this.Controls.Add(this.textBoxStudyRepository);
            this.Controls.Add(this.numericUpDownStudyNumber);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelStudyTitle);
            this.Controls.Add(this.labelStudyNumber);
            this.Controls.Add(this.labelStudyRepository);
            this.Controls.Add(this.groupBoxStudyCosi);
            this.Controls.Add(this.groupBoxStudyConversoft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNewStudyDlg";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FNewStudyDlg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyNumber)).EndInit();
            this.groupBoxStudyCosi.ResumeLayout(false);
            this.groupBoxStudyCosi.PerformLayout();
            this.groupBoxStudyConversoft.ResumeLayout(false);
            this.groupBoxStudyConversoft.PerformLayout();
            this.groupBoxStudyStandard.ResumeLayout(false);
            this.groupBoxStudyStandard.PerformLayout();
            this.groupBoxStudySPSS.ResumeLayout(false);
            this.groupBoxStudySPSS.PerformLayout();
            this.groupBoxStudyQuancept.ResumeLayout(false);
            this.groupBoxStudyQuancept.PerformLayout();
            this.groupBoxStudyTripleSXMLV11.ResumeLayout(false);
            this.groupBoxStudyTripleSXMLV11.PerformLayout();
            this.groupBoxStudyExcel.ResumeLayout(false);
            this.groupBoxStudyExcel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStudyFromExcelWorksheetNum)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region Prefill the panel

        /// <summary>
        /// LoadEncodings has to run before the Show methods, because SetDefaultEncoding searches
        /// the combo's items and would find nothing in an empty list.
        /// </summary>
        private void FNewStudyDlg_Load(object sender, System.EventArgs e)
        {
            LoadEncodings();

            switch(m_mode)
            {
                case SDBStudy.NEW_RUN: ShowStandard(); break;
                case SDBStudy.IMPORT_COSI: ShowCosi(); break;
                case SDBStudy.IMPORT_CONVERSOFT: ShowConversoft(); break;
                case SDBStudy.IMPORT_SPSS: ShowSPSS(); break;
                case SDBStudy.IMPORT_QUANCEPT: ShowQuancept(); break;
                case SDBStudy.IMPORT_TRIPLES_XML_V11: ShowTripleSXMLV11(); break;
                case SDBStudy.IMPORT_TRIPLES_TXT: ShowTripleSText(); break;
                case SDBStudy.IMPORT_EXCEL: ShowExcel(); break;
            }
        }

        /// <summary>
        /// This is the only mode whose levels checkbox can be visible, and only when the license
        /// allows levels. The format combo gets index 0, its single resource item, so a format is
        /// always selected.
        /// </summary>
        private void ShowStandard()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.New");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = true;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudyExcel.Visible = false;

            // place panels
            groupBoxStudyStandard.Top = m_groupBoxTop;

            // choose default dataFile
            comboBoxStudyDataFileFormat.SelectedIndex = 0;

            // move form
            this.Height += groupBoxStudyStandard.Height + m_topButtonsMargin;

            // Allow levels?
            checkBoxHasLevels.Visible = SDBSytariaLicense.AllowLevels;
            // The encoding controls are hidden because the NEW_RUN branch of buttonOK_Click never
            // passes the encoding on.
            checkBoxForceEncoding.Visible = false;
            comboBoxEncoding.Visible = false;
        }

        /// <summary>
        /// Encoding controls are shown here because ImportFromCosi receives the forced encoding, or
        /// null when none is forced.
        /// </summary>
        private void ShowCosi()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromCosi");
            groupBoxStudyCosi.Visible = true;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudyExcel.Visible = false;

            // place panels
            this.groupBoxStudyCosi.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyCosi.Height + m_topButtonsMargin;

            // no levels
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = true;
            comboBoxEncoding.Visible = true;
        }

        /// <summary>
        /// Both the SXD and SCO paths are read on OK along with the SCI data path, which becomes
        /// the study's only data file.
        /// </summary>
        private void ShowConversoft()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromConversoft");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = true;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudyExcel.Visible = false;
           
            // place panels
            this.groupBoxStudyConversoft.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyConversoft.Height + m_topButtonsMargin;
            
            // no levels
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = true;
            comboBoxEncoding.Visible = true;
        }

        /// <summary>
        /// Encoding controls are hidden because the SPSS branch of buttonOK_Click calls
        /// ImportFromSPSS without an encoding.
        /// </summary>
        private void ShowSPSS()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromSPSS");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudySPSS.Visible = true;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudyExcel.Visible = false;
           
            // place panels
            this.groupBoxStudySPSS.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudySPSS.Height + m_topButtonsMargin;

            // no levels
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = false;
            comboBoxEncoding.Visible = false;
        }

        /// <summary>
        /// The Quancept import takes the QDI and COL paths plus the encoding; no data file is added
        /// to the study before it runs.
        /// </summary>
        private void ShowQuancept()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromQuancept");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudyQuancept.Visible = true;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyExcel.Visible = false;
           
            // place panels
            this.groupBoxStudyQuancept.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyQuancept.Height + m_topButtonsMargin;

            // no levels
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = true;
            comboBoxEncoding.Visible = true;
        }

        /// <summary>
        /// The combo is sorted by name, so the position of "utf-8" is not fixed and has to be
        /// searched for. It compares EncodingInfo.Name and stops at the first match. If no item
        /// matches, SelectedIndex stays -1 and a forced encoding on OK resolves to null.
        /// </summary>
        private void SetDefaultEncoding()
        {
            for (int i = 0; i < comboBoxEncoding.Items.Count; i++)
            {
                if ((comboBoxEncoding.Items[i] as EncodingInfo).Name == "utf-8")
                {
                    comboBoxEncoding.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// The utf-8 preselection only matters once the user ticks the force checkbox, because
        /// buttonOK_Click ignores the combo otherwise.
        /// </summary>
        private void ShowTripleSXMLV11()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromTripleSXML11");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = true;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyExcel.Visible = false;
           
            // place panels
            this.groupBoxStudyTripleSXMLV11.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyTripleSXMLV11.Height + m_topButtonsMargin;
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = true;
            comboBoxEncoding.Visible = true;
            SetDefaultEncoding();
        }

        /// <summary>
        /// The text import reuses the XML group box and the same title key, so both modes read the
        /// file from textBoxStudyTripleSXMLV11. The data format combo stays visible here, but the
        /// TXT branch on OK never reads it.
        /// </summary>
        private void ShowTripleSText()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromTripleSXML11");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = true;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyExcel.Visible = false;

            // place panels
            this.groupBoxStudyTripleSXMLV11.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyTripleSXMLV11.Height + m_topButtonsMargin;
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = true;
            comboBoxEncoding.Visible = true;
            SetDefaultEncoding();
        }

        /// <summary>
        /// The Excel import takes a file and a worksheet number and no encoding, so the encoding
        /// controls are hidden.
        /// </summary>
        private void ShowExcel()
        {
            this.Text = FMain.message("FNewStudyDlg.Title.ImportFromExcel");
            groupBoxStudyCosi.Visible = false;
            groupBoxStudyStandard.Visible = false;
            groupBoxStudyConversoft.Visible = false;
            groupBoxStudyQuancept.Visible = false;
            groupBoxStudyTripleSXMLV11.Visible = false;
            groupBoxStudySPSS.Visible = false;
            groupBoxStudyExcel.Visible = true;
           
            // place panels
            this.groupBoxStudyExcel.Top = m_groupBoxTop;

            // move form
            this.Height += groupBoxStudyExcel.Height + m_topButtonsMargin;
            checkBoxHasLevels.Visible = false;
            checkBoxForceEncoding.Visible = false;
            comboBoxEncoding.Visible = false;
        }

        #endregion

        #region Panels event handlers
        /// <summary>
        /// The existing-study check depends on the repository, so picking a folder re-runs it. A
        /// cancelled dialog leaves the text and the warning as they were.
        /// </summary>
        private void buttonStudyRepositoryOpenFolderDlg_Click(object sender, System.EventArgs e)
        {
            if ((folderBrowserDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyRepository.Text = folderBrowserDialog.SelectedPath;
                CheckStudyNumber();
            }
        }

        /// <summary>
        /// All browse buttons share one OpenFileDialog instance, so each opens with whatever the
        /// previous pick left in its properties, such as FileName.
        /// </summary>
        private void buttonStudyStandardDataFileOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyStandardDataFile.Text = openFileDialog.FileName;
            }
        }

        private void buttonStudyCosiScriptOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyCosiScript.Text = openFileDialog.FileName;
            }
        }

        private void buttonStudyCosiDataOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyCosiData.Text = openFileDialog.FileName;
            }
        }


        private void buttonStudyConversoftSXDOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyConversoftSXD.Text = openFileDialog.FileName;
            }
        }

        private void buttonConversoftSCOOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyConversoftSCO.Text = openFileDialog.FileName;
            }
        }

        private void buttonStudyConversoftSCIOpenFileDlg_Click(object sender, System.EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyConversoftSCI.Text = openFileDialog.FileName;
            }
        }
        #endregion

        #region Button handlers

        /// <summary>
        /// buttonCancel is also the form's CancelButton with DialogResult.Cancel, so Escape takes
        /// the same exit.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Each check returns early and leaves the dialog open with focus on the faulty field.
        /// Fields already copied into m_study keep the rejected value. The existing-file warning
        /// does not block OK, and the title is not checked, so it may be empty.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // Repository
            m_study.repository = textBoxStudyRepository.Text;
            if (!System.IO.Directory.Exists(m_study.repository))
            {
                SDBMessages.DisplayError(
                    this.Text,
                    "Study.Errors.InvalidRepository",
                    null);
                textBoxStudyRepository.Focus();
                return;
            }

            // Number
            m_study.number = (int) numericUpDownStudyNumber.Value;
            if (!SDBStudy.IsValidStudyNumber(m_study.number))
            {
                SDBMessages.DisplayError(
                    this.Text,
                    "Study.Errors.InvalidNumber",
                    new string[] { m_study.number.ToString() });
                numericUpDownStudyNumber.Focus();
                return;
            }

            // Title
            m_study.title = textBoxStudyTitle.Text;

            // Encoding if forced
            Encoding encoding = null;
            // The encoding stays null unless the force box is ticked and an item is selected. Only
            // the COSI, Conversoft, Quancept and both Triple-S branches pass it on.
            if (checkBoxForceEncoding.Checked)
            {
                EncodingInfo info = comboBoxEncoding.SelectedItem as EncodingInfo;
                if (info != null)
                {
                    encoding = info.GetEncoding();
                }
            }

            // Data Files depending on study type
            switch (m_mode)
            {
                #region New Run
                    // NEW_RUN 
                case (SDBStudy.NEW_RUN):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    (m_study.dataFiles).Clear();
                
                    // Add data file
                    (m_study.dataFiles).Add(textBoxStudyStandardDataFile.Text);

                    // Has levels?
                    m_study.hasLevels = this.checkBoxHasLevels.Checked;
                    // In NEW_RUN the data file path is stored as typed, so an empty text box adds
                    // an empty string as the single data file.
                    break;
                #endregion New Run

                #region COSI
                // IMPORT_COSI
                case (SDBStudy.IMPORT_COSI):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    (m_study.dataFiles).Clear();

                    // Add data file
                    (m_study.dataFiles).Add(textBoxStudyCosiData.Text);

                    // Import data and variable definitions
                    m_study.ImportFromCosi(
                        textBoxStudyCosiScript.Text,
                        encoding);

                    // no levels
                    m_study.hasLevels = false;
                    // The COSI data path goes into dataFiles before ImportFromCosi is called with
                    // the script path.
                    break;
                #endregion COSI

                #region Conversoft
                // IMPORT_CONVERSOFT
                case (SDBStudy.IMPORT_CONVERSOFT):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    (m_study.dataFiles).Clear();

                    // Add data file
                    (m_study.dataFiles).Add(textBoxStudyConversoftSCI.Text);

                    // Import data and variable definitions
                    m_study.ImportFromConversoft(
                        textBoxStudyConversoftSXD.Text,
                        textBoxStudyConversoftSCO.Text,
                        this.checkBoxConversoftImportByRank.Checked,
                        encoding);

                    // no levels
                    m_study.hasLevels = false;
                    // The import-by-rank checkbox only reaches the import in this branch. The SCI
                    // file is the data file and the other two paths go to the import.
                    break;
                #endregion Conversoft

                #region SPSS
                // The SPSS data file is not chosen by the user. It is derived from the repository
                // and number, which is why both must pass validation above before this point.
                case (SDBStudy.IMPORT_SPSS):
                    // Set default data File
                    m_study.dataFileType = EDataFileType.ASCII;
                    m_study.dataFiles.Clear();
                    string tmpDataFile = SDBStudy.DataFileName(
                        m_study.repository,
                        m_study.number);
                    // The derived path is added to the study and also handed to ImportFromSPSS as
                    // its second argument.
                    m_study.dataFiles.Add(tmpDataFile);

                    // Import data and variable definitions
                    m_study.ImportFromSPSS(
                        textBoxStudySPSSFileName.Text,
                        tmpDataFile);

                    // no levels
                    m_study.hasLevels = false;
                    break;
                #endregion SPSS

                #region Quancept
                // IMPORT_QUANCEPT
                case (SDBStudy.IMPORT_QUANCEPT):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    (m_study.dataFiles).Clear();

                    // Import data and variable definitions
                    m_study.ImportFromQuancept(
                        textBoxStudyQuanceptQDI.Text,
                        textBoxStudyQuanceptCOL.Text,
                        encoding);

                    // no levels
                    m_study.hasLevels = false;
                    // The Quancept branch clears the data file list and adds nothing itself.
                    break;
                #endregion Quancept

                #region TripleSXMLV11
                // The format combo has no initial selection in the designer. Unless the user picks
                // one of its two resource items, SelectedItem is null and "ASCII" is passed.
                // Otherwise the item's text is passed unchanged.
                case (SDBStudy.IMPORT_TRIPLES_XML_V11):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    m_study.dataFiles.Clear();

                    // Import data and variable definitions
                    string testType = (comboBoxTripleSDataFormat.SelectedItem != null) ?
                        comboBoxTripleSDataFormat.SelectedItem.ToString() :
                        "ASCII";

                    m_study.ImportFromTripleSXMLV11(textBoxStudyTripleSXMLV11.Text,testType, encoding);

                    // no levels
                    m_study.hasLevels = false;
                    break;
                #endregion TripleSXMLV11

                #region TripleSTXT
                // The text import reads the path from the XML text box, because both Triple-S
                // modes share that panel.
                case (SDBStudy.IMPORT_TRIPLES_TXT):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    m_study.dataFiles.Clear();

                    // Import data and variable definitions

                    m_study.ImportFromTripleSTXT(textBoxStudyTripleSXMLV11.Text, 
                        encoding);

                    // no levels
                    m_study.hasLevels = false;
                    break;
                #endregion TripleSTXT

                #region Excel
                // The worksheet number comes from a control that starts at 1 and allows values up
                // to 1000.
                case (SDBStudy.IMPORT_EXCEL):
                    // Clear data file(s)
                    m_study.dataFileType = EDataFileType.ASCII;
                    m_study.dataFiles.Clear();

                    // Import data and variable definitions
                    m_study.ImportFromExcelFile(
                        this.textBoxStudyExcelFile.Text,
                        (int)this.numericUpDownStudyFromExcelWorksheetNum.Value);

                    // no levels
                    m_study.hasLevels = false;
                    break;
                #endregion Excel

            }

            // Return that the study has been created
            this.DialogResult = DialogResult.OK;
            // This is reached only when no branch throws. DialogResult.OK tells the caller that
            // m_study now holds the new study.
            this.Close(); 
        }
        #endregion

        #region Some other controls
        /// <summary>
        /// This fires on spinner clicks and on code assignments, including the one in
        /// buttonStudyNumberGuess_Click, so the warning follows every value change.
        /// </summary>
        private void numericUpDownStudyNumber_ValueChanged(object sender, System.EventArgs e)
        {
            CheckStudyNumber();
        }

        /// <summary>
        /// This only toggles a warning and never blocks OK. File.Exists returns false rather than
        /// throwing for an empty or invalid repository path, so the warning then hides.
        /// Convert.ToInt32 rounds a decimal to the nearest value (2.5 gives 2), while
        /// buttonOK_Click casts and truncates; the two agree for whole values.
        /// </summary>
        private void CheckStudyNumber()
        {
            // Check whether a study with that number already exists
            string strFileName = SDBStudy.FileName(
                this.textBoxStudyRepository.Text,
                Convert.ToInt32(numericUpDownStudyNumber.Value));
            if (System.IO.File.Exists(strFileName))
            {
                // Display warning
                labelStudyNumberWarning.Visible = true;
            }
            else
            {
                // Make the warning invisible
                labelStudyNumberWarning.Visible = false;
            }
        }

        /// <summary>
        /// Reading Value makes the control parse its typed text, so the warning updates on each
        /// keystroke instead of waiting for focus to leave.
        /// </summary>
        private void numericUpDownStudyNumber_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            CheckStudyNumber();
            // The key is still passed on to the control's own handling.
            e.Handled = false;
        }

        /// <summary>
        /// GuessStudyNumber is given the repository and the current number. Assigning its result to
        /// Value throws if the result falls outside the control's range (maximum 1000), and it
        /// triggers ValueChanged, which re-runs the existence check.
        /// </summary>
        private void buttonStudyNumberGuess_Click(object sender, System.EventArgs e)
        {
            // Get a study number following the study number
            int nextNumber = SDBStudy.GuessStudyNumber(
                this.textBoxStudyRepository.Text,
                Convert.ToInt32(numericUpDownStudyNumber.Value));
            numericUpDownStudyNumber.Value = nextNumber;
        }
        #endregion

        #region New imports
        /// <summary>
        /// The chosen SPSS file is read by ImportFromSPSS on OK. Its converted data goes to the
        /// derived data file.
        /// </summary>
        private void buttonStudySPSSOpenFileDialog_Click(object sender, EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudySPSSFileName.Text = openFileDialog.FileName;
            }
        }
        #endregion New imports

        #region New SDF ASCII Imports
        /// <summary>
        /// The QDI path is passed as the first file argument of ImportFromQuancept.
        /// </summary>
        private void buttonQuanceptQDIOpenFileDlg_Click(object sender, EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyQuanceptQDI.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// The COL path is passed as the second file argument of ImportFromQuancept.
        /// </summary>
        private void buttonQuanceptCOLOpenFileDlg_Click(object sender, EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyQuanceptCOL.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// InitializeComponent wires this to buttonTripleSXMLV11StudyOpenFileDlg. It serves both
        /// Triple-S modes, which share this text box.
        /// </summary>
        private void buttonTripleSV11StudyOpenFileDlg_Click(object sender, EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyTripleSXMLV11.Text = openFileDialog.FileName;
            }
        }

        #endregion New SDF ASCII Imports

        #region New Excel Imports

        /// <summary>
        /// The chosen path is passed to ImportFromExcelFile along with the worksheet number.
        /// </summary>
        private void buttonStudyFromExcel_Click(object sender, EventArgs e)
        {
            if ((openFileDialog.ShowDialog(this)) == DialogResult.OK)
            {
                this.textBoxStudyExcelFile.Text = openFileDialog.FileName;
            }
        }
        #endregion

        /// <summary>
        /// The combo is enabled only while the box is ticked. buttonOK_Click tests the same box, so
        /// a selection made while it is unticked has no effect.
        /// </summary>
        private void checkBoxForceEncoding_CheckedChanged(object sender, EventArgs e)
        {
            this.comboBoxEncoding.Enabled = this.checkBoxForceEncoding.Checked;
        }

        /// <summary>
        /// The list is cleared first so that repeated calls do not add duplicates. With
        /// DisplayMember set to "Name" and Sorted on, the items are ordered by EncodingInfo.Name,
        /// which is why SetDefaultEncoding searches by name rather than using a fixed index.
        /// </summary>
        private void LoadEncodings()
        {
            comboBoxEncoding.Items.Clear();

            comboBoxEncoding.DisplayMember = "Name";

            foreach (EncodingInfo encoding in Encoding.GetEncodings())
            {
                comboBoxEncoding.Items.Add(encoding);
            }
        }


    }
}
