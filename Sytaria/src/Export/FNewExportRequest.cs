/*
 * Dialog that edits one export request. On load it starts a transaction on the request and copies
 * its title, variables, target settings and universe into the controls. UpdateRequest copies them
 * back: the selected tab decides which target's settings are kept. OK writes back and commits, and
 * any close whose DialogResult is Cancel rolls back. Execute and auto-size also write back first,
 * ask for data files when the study lists none, and then run the export or the formatter over
 * those files. If the study has levels, the universe is edited in a separate per-level dialog;
 * otherwise it is one variable picked from a combo box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Sytaria.Export
{
	public class FNewExportRequest : Form
	{
		private Label labelTitle;
		private TextBox textBoxTitle;
		private Button buttonOK;
		private Button buttonCancel;
		private Container components;
		private Label labelUniverse;
		/// <summary>
		/// Filled from the request in Load; its context menu items call Insert and Delete, and
		/// auto-size refreshes it after the formatter runs.
		/// </summary>
		private SDBListViewExportRequestVariables listViewVariables;
		private GroupBox groupBoxVariables;
		private ColumnHeader ExportRequestVariableCH1;
		private ColumnHeader ExportRequestVariableCH2;
		private ColumnHeader ExportRequestVariableCH3;
		private ColumnHeader ExportRequestVariableCH4;
		private ColumnHeader ExportRequestVariableCH5;
		private ColumnHeader ExportRequestVariableCH6;
		private ColumnHeader ExportRequestVariableCH7;
		private ColumnHeader ExportRequestVariableCH8;
		private ContextMenu contextMenu;
		private MenuItem menuItemExportRequestVariableNew;
		private MenuItem menuItemExportRequestVariableDelete;
		private Button buttonExportRequestExecute;
		private TabPage tabPageSytaRia;
		private TabPage tabPageSPSS;
		private TextBox textBoxTorriraStudyPath;
		/// <summary>
		/// InitializeComponent caps this at 1000. Setting Value outside the control's Minimum and
		/// Maximum throws ArgumentOutOfRangeException, which matters wherever code assigns Value.
		/// </summary>
		private NumericUpDown numericUpDownTorriraStudyNumber;
		private Label labelTorriraStudyNumber;
		private Label labelTorriraStudySeparator;
		private Label labelTorriraStudyFileFormat;
		private Label labelTorriraStudyDelimitor;
		private CheckBox checkBoxTorriraStudyCodeToLabel;
		private ComboBox comboBoxTorriraStudyFileFormat;
		private ComboBox comboBoxTorriraStudySeparator;
		private ComboBox comboBoxTorriraStudyDelimitor;
		private Label labelTorriraStudyPath;
		private Button buttonTorriraStudyNumberGuess;
		/// <summary>
		/// Made visible by CheckStudyNumber whenever a study file already exists for the chosen
		/// path and number.
		/// </summary>
		private Label labelTorriraStudyNumberWarning;
		/// <summary>
		/// Tabs are added in the order SytaRia, SPSS, Cosi, SPAD. UpdateRequest casts SelectedIndex
		/// to EExportTarget and Load sets SelectedIndex from the target, so this order must match
		/// the enum's numeric values.
		/// </summary>
		private TabControl tabControlTarget;
		private Button buttonTorriraStudyRepositoryOpenFolderDlg;
		/// <summary>
		/// Shared by the SPSS, Cosi SCT, Cosi data and SPAD browse buttons; each one seeds FileName
		/// from its own text box first.
		/// </summary>
		private SaveFileDialog saveFileDialog;
		private FolderBrowserDialog folderBrowserDialog;
		private TextBox textBoxUniverse;
		private Button buttonUniverse;
		private TextBox textBoxSPSSFileName;
		private Label labelSPSSFileName;
		private Button buttonSPSSFileName;
		private CheckBox checkBoxTorriraStudyMultiLevels;
		private ComboBox comboBoxUniverse;
		private Button buttonExportRequestAutoSize;
		private TabPage tabPageCosi;
		private Button buttonCosiSCTFile;
		private TextBox textBoxCosiSCTFile;
		private Label labelCosiSCTFile;
		private Button buttonCosiDataFile;
		private TextBox textBoxCosiDataFile;
		private Label labelCosiDataFile;
		private TabPage tabPageSPAD;
		private Button buttonSPADSDAFile;
		private TextBox textBoxSPADSDAFile;
		private Label labelSPADSDAFile;
		private CheckBox checkBoxTorriraStudyUTF8;
		/// <summary>
		/// The request this dialog edits; every handler reads or writes it.
		/// </summary>
		private SDBExportRequest m_request;

		/// <summary>
		/// Only stores the request. Nothing is read from it until the Load event, which also starts
		/// the transaction.
		/// </summary>
		public FNewExportRequest(SDBExportRequest request)
		{
			this.InitializeComponent();
			this.m_request = request;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FNewExportRequest));
			this.labelTitle = new Label();
			this.textBoxTitle = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.contextMenu = new ContextMenu();
			this.menuItemExportRequestVariableNew = new MenuItem();
			this.menuItemExportRequestVariableDelete = new MenuItem();
			this.labelUniverse = new Label();
			this.groupBoxVariables = new GroupBox();
			this.listViewVariables = new SDBListViewExportRequestVariables();
			this.ExportRequestVariableCH1 = new ColumnHeader();
			this.ExportRequestVariableCH2 = new ColumnHeader();
			this.ExportRequestVariableCH3 = new ColumnHeader();
			this.ExportRequestVariableCH4 = new ColumnHeader();
			this.ExportRequestVariableCH5 = new ColumnHeader();
			this.ExportRequestVariableCH6 = new ColumnHeader();
			this.ExportRequestVariableCH7 = new ColumnHeader();
			this.ExportRequestVariableCH8 = new ColumnHeader();
			this.labelTorriraStudySeparator = new Label();
			this.labelTorriraStudyFileFormat = new Label();
			this.labelTorriraStudyDelimitor = new Label();
			this.checkBoxTorriraStudyCodeToLabel = new CheckBox();
			this.comboBoxTorriraStudyFileFormat = new ComboBox();
			this.comboBoxTorriraStudySeparator = new ComboBox();
			this.comboBoxTorriraStudyDelimitor = new ComboBox();
			this.buttonExportRequestExecute = new Button();
			this.tabControlTarget = new TabControl();
			this.tabPageSytaRia = new TabPage();
			this.checkBoxTorriraStudyUTF8 = new CheckBox();
			this.checkBoxTorriraStudyMultiLevels = new CheckBox();
			this.buttonTorriraStudyRepositoryOpenFolderDlg = new Button();
			this.labelTorriraStudyNumber = new Label();
			this.buttonTorriraStudyNumberGuess = new Button();
			this.labelTorriraStudyNumberWarning = new Label();
			this.numericUpDownTorriraStudyNumber = new NumericUpDown();
			this.textBoxTorriraStudyPath = new TextBox();
			this.labelTorriraStudyPath = new Label();
			this.tabPageSPSS = new TabPage();
			this.buttonSPSSFileName = new Button();
			this.textBoxSPSSFileName = new TextBox();
			this.labelSPSSFileName = new Label();
			this.tabPageCosi = new TabPage();
			this.buttonCosiDataFile = new Button();
			this.textBoxCosiDataFile = new TextBox();
			this.labelCosiDataFile = new Label();
			this.buttonCosiSCTFile = new Button();
			this.textBoxCosiSCTFile = new TextBox();
			this.labelCosiSCTFile = new Label();
			this.tabPageSPAD = new TabPage();
			this.buttonSPADSDAFile = new Button();
			this.textBoxSPADSDAFile = new TextBox();
			this.labelSPADSDAFile = new Label();
			this.saveFileDialog = new SaveFileDialog();
			this.folderBrowserDialog = new FolderBrowserDialog();
			this.textBoxUniverse = new TextBox();
			this.buttonUniverse = new Button();
			this.comboBoxUniverse = new ComboBox();
			this.buttonExportRequestAutoSize = new Button();
			this.groupBoxVariables.SuspendLayout();
			this.tabControlTarget.SuspendLayout();
			this.tabPageSytaRia.SuspendLayout();
			((ISupportInitialize)this.numericUpDownTorriraStudyNumber).BeginInit();
			this.tabPageSPSS.SuspendLayout();
			this.tabPageCosi.SuspendLayout();
			this.tabPageSPAD.SuspendLayout();
			base.SuspendLayout();
			resources.ApplyResources(this.labelTitle, "labelTitle");
			this.labelTitle.Name = "labelTitle";
			resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
			this.textBoxTitle.Name = "textBoxTitle";
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.DialogResult = DialogResult.OK;
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Name = "buttonCancel";
			this.contextMenu.MenuItems.AddRange(new MenuItem[]
			{
				this.menuItemExportRequestVariableNew,
				this.menuItemExportRequestVariableDelete
			});
			this.menuItemExportRequestVariableNew.Index = 0;
			resources.ApplyResources(this.menuItemExportRequestVariableNew, "menuItemExportRequestVariableNew");
			this.menuItemExportRequestVariableNew.Click += new EventHandler(this.menuItemExportRequestVariableNew_Click);
			this.menuItemExportRequestVariableDelete.Index = 1;
			resources.ApplyResources(this.menuItemExportRequestVariableDelete, "menuItemExportRequestVariableDelete");
			this.menuItemExportRequestVariableDelete.Click += new EventHandler(this.menuItemExportRequestVariableDelete_Click);
			resources.ApplyResources(this.labelUniverse, "labelUniverse");
			this.labelUniverse.Name = "labelUniverse";
			resources.ApplyResources(this.groupBoxVariables, "groupBoxVariables");
			this.groupBoxVariables.Controls.Add(this.listViewVariables);
			this.groupBoxVariables.Name = "groupBoxVariables";
			this.groupBoxVariables.TabStop = false;
			this.listViewVariables.AllowReplace = true;
			resources.ApplyResources(this.listViewVariables, "listViewVariables");
			this.listViewVariables.Columns.AddRange(new ColumnHeader[]
			{
				this.ExportRequestVariableCH1,
				this.ExportRequestVariableCH2,
				this.ExportRequestVariableCH3,
				this.ExportRequestVariableCH4,
				this.ExportRequestVariableCH5,
				this.ExportRequestVariableCH6,
				this.ExportRequestVariableCH7,
				this.ExportRequestVariableCH8
			});
			this.listViewVariables.ContextMenu = this.contextMenu;
			this.listViewVariables.DeleteTagEvent = null;
			this.listViewVariables.Find = null;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.MeasureItem = null;
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.NewTagEvent = null;
			this.listViewVariables.selectedColumn = 0;
			this.listViewVariables.UseCompatibleStateImageBehavior = false;
			this.listViewVariables.View = View.Details;
			resources.ApplyResources(this.ExportRequestVariableCH1, "ExportRequestVariableCH1");
			resources.ApplyResources(this.ExportRequestVariableCH2, "ExportRequestVariableCH2");
			resources.ApplyResources(this.ExportRequestVariableCH3, "ExportRequestVariableCH3");
			resources.ApplyResources(this.ExportRequestVariableCH4, "ExportRequestVariableCH4");
			resources.ApplyResources(this.ExportRequestVariableCH5, "ExportRequestVariableCH5");
			resources.ApplyResources(this.ExportRequestVariableCH6, "ExportRequestVariableCH6");
			resources.ApplyResources(this.ExportRequestVariableCH7, "ExportRequestVariableCH7");
			resources.ApplyResources(this.ExportRequestVariableCH8, "ExportRequestVariableCH8");
			resources.ApplyResources(this.labelTorriraStudySeparator, "labelTorriraStudySeparator");
			this.labelTorriraStudySeparator.Name = "labelTorriraStudySeparator";
			resources.ApplyResources(this.labelTorriraStudyFileFormat, "labelTorriraStudyFileFormat");
			this.labelTorriraStudyFileFormat.Name = "labelTorriraStudyFileFormat";
			resources.ApplyResources(this.labelTorriraStudyDelimitor, "labelTorriraStudyDelimitor");
			this.labelTorriraStudyDelimitor.Name = "labelTorriraStudyDelimitor";
			resources.ApplyResources(this.checkBoxTorriraStudyCodeToLabel, "checkBoxTorriraStudyCodeToLabel");
			this.checkBoxTorriraStudyCodeToLabel.Name = "checkBoxTorriraStudyCodeToLabel";
			this.comboBoxTorriraStudyFileFormat.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTorriraStudyFileFormat, "comboBoxTorriraStudyFileFormat");
			this.comboBoxTorriraStudyFileFormat.Items.AddRange(new object[]
			{
				resources.GetString("comboBoxTorriraStudyFileFormat.Items"),
				resources.GetString("comboBoxTorriraStudyFileFormat.Items1")
			});
			this.comboBoxTorriraStudyFileFormat.Name = "comboBoxTorriraStudyFileFormat";
			this.comboBoxTorriraStudyFileFormat.SelectedIndexChanged += new EventHandler(this.comboBoxTorriraStudyFileFormat_SelectedIndexChanged);
			this.comboBoxTorriraStudySeparator.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTorriraStudySeparator, "comboBoxTorriraStudySeparator");
			this.comboBoxTorriraStudySeparator.Items.AddRange(new object[]
			{
				resources.GetString("comboBoxTorriraStudySeparator.Items"),
				resources.GetString("comboBoxTorriraStudySeparator.Items1"),
				resources.GetString("comboBoxTorriraStudySeparator.Items2"),
				resources.GetString("comboBoxTorriraStudySeparator.Items3")
			});
			this.comboBoxTorriraStudySeparator.Name = "comboBoxTorriraStudySeparator";
			this.comboBoxTorriraStudyDelimitor.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxTorriraStudyDelimitor, "comboBoxTorriraStudyDelimitor");
			this.comboBoxTorriraStudyDelimitor.Items.AddRange(new object[]
			{
				resources.GetString("comboBoxTorriraStudyDelimitor.Items"),
				resources.GetString("comboBoxTorriraStudyDelimitor.Items1"),
				resources.GetString("comboBoxTorriraStudyDelimitor.Items2")
			});
			this.comboBoxTorriraStudyDelimitor.Name = "comboBoxTorriraStudyDelimitor";
			resources.ApplyResources(this.buttonExportRequestExecute, "buttonExportRequestExecute");
			this.buttonExportRequestExecute.Name = "buttonExportRequestExecute";
			this.buttonExportRequestExecute.Click += new EventHandler(this.buttonExportRequestExecute_Click);
			this.tabControlTarget.Controls.Add(this.tabPageSytaRia);
			this.tabControlTarget.Controls.Add(this.tabPageSPSS);
			this.tabControlTarget.Controls.Add(this.tabPageCosi);
			this.tabControlTarget.Controls.Add(this.tabPageSPAD);
			resources.ApplyResources(this.tabControlTarget, "tabControlTarget");
			this.tabControlTarget.Name = "tabControlTarget";
			this.tabControlTarget.SelectedIndex = 0;
			this.tabPageSytaRia.Controls.Add(this.checkBoxTorriraStudyUTF8);
			this.tabPageSytaRia.Controls.Add(this.checkBoxTorriraStudyMultiLevels);
			this.tabPageSytaRia.Controls.Add(this.buttonTorriraStudyRepositoryOpenFolderDlg);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudyNumber);
			this.tabPageSytaRia.Controls.Add(this.buttonTorriraStudyNumberGuess);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudyNumberWarning);
			this.tabPageSytaRia.Controls.Add(this.numericUpDownTorriraStudyNumber);
			this.tabPageSytaRia.Controls.Add(this.textBoxTorriraStudyPath);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudyPath);
			this.tabPageSytaRia.Controls.Add(this.comboBoxTorriraStudyDelimitor);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudyFileFormat);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudySeparator);
			this.tabPageSytaRia.Controls.Add(this.checkBoxTorriraStudyCodeToLabel);
			this.tabPageSytaRia.Controls.Add(this.comboBoxTorriraStudyFileFormat);
			this.tabPageSytaRia.Controls.Add(this.comboBoxTorriraStudySeparator);
			this.tabPageSytaRia.Controls.Add(this.labelTorriraStudyDelimitor);
			resources.ApplyResources(this.tabPageSytaRia, "tabPageSytaRia");
			this.tabPageSytaRia.Name = "tabPageSytaRia";
			this.tabPageSytaRia.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.checkBoxTorriraStudyUTF8, "checkBoxTorriraStudyUTF8");
			this.checkBoxTorriraStudyUTF8.Name = "checkBoxTorriraStudyUTF8";
			resources.ApplyResources(this.checkBoxTorriraStudyMultiLevels, "checkBoxTorriraStudyMultiLevels");
			this.checkBoxTorriraStudyMultiLevels.Name = "checkBoxTorriraStudyMultiLevels";
			resources.ApplyResources(this.buttonTorriraStudyRepositoryOpenFolderDlg, "buttonTorriraStudyRepositoryOpenFolderDlg");
			this.buttonTorriraStudyRepositoryOpenFolderDlg.Name = "buttonTorriraStudyRepositoryOpenFolderDlg";
			this.buttonTorriraStudyRepositoryOpenFolderDlg.Click += new EventHandler(this.buttonTorriraStudyRepositoryOpenFolderDlg_Click);
			resources.ApplyResources(this.labelTorriraStudyNumber, "labelTorriraStudyNumber");
			this.labelTorriraStudyNumber.Name = "labelTorriraStudyNumber";
			resources.ApplyResources(this.buttonTorriraStudyNumberGuess, "buttonTorriraStudyNumberGuess");
			this.buttonTorriraStudyNumberGuess.Name = "buttonTorriraStudyNumberGuess";
			this.buttonTorriraStudyNumberGuess.Click += new EventHandler(this.buttonTorriraStudyNumberGuess_Click);
			this.labelTorriraStudyNumberWarning.BackColor = SystemColors.ActiveCaption;
			this.labelTorriraStudyNumberWarning.ForeColor = SystemColors.ActiveCaptionText;
			resources.ApplyResources(this.labelTorriraStudyNumberWarning, "labelTorriraStudyNumberWarning");
			this.labelTorriraStudyNumberWarning.Name = "labelTorriraStudyNumberWarning";
			resources.ApplyResources(this.numericUpDownTorriraStudyNumber, "numericUpDownTorriraStudyNumber");
			this.numericUpDownTorriraStudyNumber.Maximum = new decimal(new int[]
			{
				1000,
				0,
				0,
				0
			});
			this.numericUpDownTorriraStudyNumber.Name = "numericUpDownTorriraStudyNumber";
			this.numericUpDownTorriraStudyNumber.ValueChanged += new EventHandler(this.numericUpDownTorriraStudyNumber_ValueChanged);
			this.numericUpDownTorriraStudyNumber.KeyUp += new KeyEventHandler(this.numericUpDownTorriraStudyNumber_KeyUp);
			resources.ApplyResources(this.textBoxTorriraStudyPath, "textBoxTorriraStudyPath");
			this.textBoxTorriraStudyPath.Name = "textBoxTorriraStudyPath";
			resources.ApplyResources(this.labelTorriraStudyPath, "labelTorriraStudyPath");
			this.labelTorriraStudyPath.Name = "labelTorriraStudyPath";
			this.tabPageSPSS.Controls.Add(this.buttonSPSSFileName);
			this.tabPageSPSS.Controls.Add(this.textBoxSPSSFileName);
			this.tabPageSPSS.Controls.Add(this.labelSPSSFileName);
			resources.ApplyResources(this.tabPageSPSS, "tabPageSPSS");
			this.tabPageSPSS.Name = "tabPageSPSS";
			this.tabPageSPSS.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.buttonSPSSFileName, "buttonSPSSFileName");
			this.buttonSPSSFileName.Name = "buttonSPSSFileName";
			this.buttonSPSSFileName.Click += new EventHandler(this.buttonSPSSFileName_Click);
			resources.ApplyResources(this.textBoxSPSSFileName, "textBoxSPSSFileName");
			this.textBoxSPSSFileName.Name = "textBoxSPSSFileName";
			resources.ApplyResources(this.labelSPSSFileName, "labelSPSSFileName");
			this.labelSPSSFileName.Name = "labelSPSSFileName";
			this.tabPageCosi.Controls.Add(this.buttonCosiDataFile);
			this.tabPageCosi.Controls.Add(this.textBoxCosiDataFile);
			this.tabPageCosi.Controls.Add(this.labelCosiDataFile);
			this.tabPageCosi.Controls.Add(this.buttonCosiSCTFile);
			this.tabPageCosi.Controls.Add(this.textBoxCosiSCTFile);
			this.tabPageCosi.Controls.Add(this.labelCosiSCTFile);
			resources.ApplyResources(this.tabPageCosi, "tabPageCosi");
			this.tabPageCosi.Name = "tabPageCosi";
			this.tabPageCosi.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.buttonCosiDataFile, "buttonCosiDataFile");
			this.buttonCosiDataFile.Name = "buttonCosiDataFile";
			this.buttonCosiDataFile.Click += new EventHandler(this.buttonCosiDataFile_Click);
			resources.ApplyResources(this.textBoxCosiDataFile, "textBoxCosiDataFile");
			this.textBoxCosiDataFile.Name = "textBoxCosiDataFile";
			resources.ApplyResources(this.labelCosiDataFile, "labelCosiDataFile");
			this.labelCosiDataFile.Name = "labelCosiDataFile";
			resources.ApplyResources(this.buttonCosiSCTFile, "buttonCosiSCTFile");
			this.buttonCosiSCTFile.Name = "buttonCosiSCTFile";
			this.buttonCosiSCTFile.Click += new EventHandler(this.buttonCosiSCTFile_Click);
			resources.ApplyResources(this.textBoxCosiSCTFile, "textBoxCosiSCTFile");
			this.textBoxCosiSCTFile.Name = "textBoxCosiSCTFile";
			resources.ApplyResources(this.labelCosiSCTFile, "labelCosiSCTFile");
			this.labelCosiSCTFile.Name = "labelCosiSCTFile";
			this.tabPageSPAD.Controls.Add(this.buttonSPADSDAFile);
			this.tabPageSPAD.Controls.Add(this.textBoxSPADSDAFile);
			this.tabPageSPAD.Controls.Add(this.labelSPADSDAFile);
			resources.ApplyResources(this.tabPageSPAD, "tabPageSPAD");
			this.tabPageSPAD.Name = "tabPageSPAD";
			this.tabPageSPAD.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.buttonSPADSDAFile, "buttonSPADSDAFile");
			this.buttonSPADSDAFile.Name = "buttonSPADSDAFile";
			this.buttonSPADSDAFile.Click += new EventHandler(this.buttonSPADSDAFile_Click);
			resources.ApplyResources(this.textBoxSPADSDAFile, "textBoxSPADSDAFile");
			this.textBoxSPADSDAFile.Name = "textBoxSPADSDAFile";
			resources.ApplyResources(this.labelSPADSDAFile, "labelSPADSDAFile");
			this.labelSPADSDAFile.Name = "labelSPADSDAFile";
			resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
			resources.ApplyResources(this.textBoxUniverse, "textBoxUniverse");
			this.textBoxUniverse.Name = "textBoxUniverse";
			resources.ApplyResources(this.buttonUniverse, "buttonUniverse");
			this.buttonUniverse.Name = "buttonUniverse";
			this.buttonUniverse.Click += new EventHandler(this.buttonUniverse_Click);
			this.comboBoxUniverse.DropDownStyle = ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.comboBoxUniverse, "comboBoxUniverse");
			this.comboBoxUniverse.Name = "comboBoxUniverse";
			resources.ApplyResources(this.buttonExportRequestAutoSize, "buttonExportRequestAutoSize");
			this.buttonExportRequestAutoSize.Name = "buttonExportRequestAutoSize";
			this.buttonExportRequestAutoSize.Click += new EventHandler(this.buttonExportRequestAutoSize_Click);
			resources.ApplyResources(this, "$this");
			base.Controls.Add(this.buttonExportRequestAutoSize);
			base.Controls.Add(this.comboBoxUniverse);
			base.Controls.Add(this.buttonUniverse);
			base.Controls.Add(this.textBoxUniverse);
			base.Controls.Add(this.textBoxTitle);
			base.Controls.Add(this.tabControlTarget);
			base.Controls.Add(this.buttonExportRequestExecute);
			base.Controls.Add(this.groupBoxVariables);
			base.Controls.Add(this.labelUniverse);
			base.Controls.Add(this.buttonCancel);
			base.Controls.Add(this.buttonOK);
			base.Controls.Add(this.labelTitle);
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FNewExportRequest";
			base.ShowInTaskbar = false;
			base.Closing += new CancelEventHandler(this.FNewExportRequest_Closing);
			base.Load += new EventHandler(this.FNewExportRequest_Load);
			this.groupBoxVariables.ResumeLayout(false);
			this.tabControlTarget.ResumeLayout(false);
			this.tabPageSytaRia.ResumeLayout(false);
			this.tabPageSytaRia.PerformLayout();
			((ISupportInitialize)this.numericUpDownTorriraStudyNumber).EndInit();
			this.tabPageSPSS.ResumeLayout(false);
			this.tabPageSPSS.PerformLayout();
			this.tabPageCosi.ResumeLayout(false);
			this.tabPageCosi.PerformLayout();
			this.tabPageSPAD.ResumeLayout(false);
			this.tabPageSPAD.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		/// <summary>
		/// Copies every control into m_request without committing; only buttonOK_Click calls
		/// Commit. It is called before OK, Execute and auto-size so each works on what is on
		/// screen.
		/// </summary>
		private void UpdateRequest()
		{
			this.m_request.title = this.textBoxTitle.Text;
			EExportTarget target = (EExportTarget)((short)this.tabControlTarget.SelectedIndex);
			SDBExportTargetData targetData = null;
			switch (target)
			{
			case EExportTarget.SYTARIA:
			{
				// A new target data object is built on each call, so settings typed on the other,
				// unselected tabs are not kept.
				targetData = new SDBExportSytaRiaData();
				SDBExportSytaRiaData vTData = (SDBExportSytaRiaData)targetData;
				vTData.repository = this.textBoxTorriraStudyPath.Text;
				vTData.number = (int)this.numericUpDownTorriraStudyNumber.Value;
				vTData.fileFormat = this.comboBoxTorriraStudyFileFormat.SelectedIndex;
				vTData.separator = this.comboBoxTorriraStudySeparator.SelectedIndex;
				vTData.delimitor = this.comboBoxTorriraStudyDelimitor.SelectedIndex;
				vTData.codeToLabel = this.checkBoxTorriraStudyCodeToLabel.Checked;
				vTData.useUTF8 = this.checkBoxTorriraStudyUTF8.Checked;
				// Multilevel needs all three conditions, e.g. fileFormat 1 with the box checked
				// still stores false.
				vTData.multilevel = (vTData.fileFormat == 0 && this.m_request.study.hasLevels && this.checkBoxTorriraStudyMultiLevels.Checked);
				// With file format 1 every variable's length is forced to 1; with any other format
				// only MULTIPLE variables not exported by values are.
				if (vTData.fileFormat == 1)
				{
					foreach (object raw_variables in this.m_request.variables)
					{
						SDBExportRequestVariable variables = (SDBExportRequestVariable)raw_variables;
						variables.length = 1;
					}
				}
				else
				{
					foreach (SDBExportRequestVariable exportRequestVariables in this.m_request.variables)
					{
						Sytaria.Study.SDBVariable variable = exportRequestVariables.variable;
						// Variables whose study variable is null are left unchanged.
						if (variable != null && variable.type == Sytaria.Study.EVariableType.MULTIPLE && !exportRequestVariables.ByValues)
						{
							exportRequestVariables.length = 1;
						}
					}
				}
				break;
			}
			case EExportTarget.SPSS:
			{
				targetData = new SDBExportSPSSData();
				SDBExportSPSSData sPSSData = (SDBExportSPSSData)targetData;
				sPSSData.fileName = this.textBoxSPSSFileName.Text;
				break;
			}
			case EExportTarget.COSI:
			{
				targetData = new SDBExportCosiData();
				SDBExportCosiData cosiData = (SDBExportCosiData)targetData;
				cosiData.SCTFileName = this.textBoxCosiSCTFile.Text;
				cosiData.DataFileName = this.textBoxCosiDataFile.Text;
				break;
			}
			case EExportTarget.SPAD:
			{
				targetData = new SDBExportSPADData();
				SDBExportSPADData sPADData = (SDBExportSPADData)targetData;
				sPADData.fileName = this.textBoxSPADSDAFile.Text;
				break;
			}
			}
			// If the tab index maps to none of the four cases, targetData stays null and the
			// request loses its target data.
			this.m_request.targetData = targetData;
			// With levels, the universe is left alone here; it is edited through
			// SDBUniversePerLevel instead.
			if (!this.m_request.study.hasLevels)
			{
				this.m_request.universe.Clear();
				// The universe is rebuilt from the combo each time: no selection (-1) leaves it
				// empty, otherwise it holds exactly one name.
				if (this.comboBoxUniverse.SelectedIndex != -1)
				{
					this.m_request.universe.Add((string)this.comboBoxUniverse.SelectedItem);
				}
			}
		}

		/// <summary>
		/// buttonOK has DialogResult.OK, so the Closing handler does not roll back after this
		/// commit.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.UpdateRequest();
			this.m_request.Commit();
			base.Close();
		}

		private void FNewExportRequest_Load(object sender, EventArgs e)
		{
			// Must run before any edit. The matching Commit is in buttonOK_Click and the Rollback
			// is in FNewExportRequest_Closing.
			this.m_request.StartTransaction();
			this.checkBoxTorriraStudyMultiLevels.Visible = this.m_request.study.hasLevels;
			this.listViewVariables.Load(this.m_request);
			this.textBoxTitle.Text = this.m_request.title;
			// Defaults are set before the saved values so that a request with no target data, or a
			// non-SytaRia target, still has valid combo selections.
			this.comboBoxTorriraStudyFileFormat.SelectedIndex = 0;
			this.comboBoxTorriraStudyDelimitor.SelectedIndex = 0;
			this.comboBoxTorriraStudySeparator.SelectedIndex = 0;
			// With no target data the defaults above stay and the first tab remains selected.
			if (this.m_request.targetData != null)
			{
				EExportTarget target = this.m_request.targetData.target;
				if (target != EExportTarget.SYTARIA)
				{
					if (target != EExportTarget.SPSS)
					{
						if (target != EExportTarget.COSI)
						{
							if (target == EExportTarget.SPAD)
							{
								SDBExportSPADData sPADData = (SDBExportSPADData)this.m_request.targetData;
								this.textBoxSPADSDAFile.Text = sPADData.fileName;
							}
						}
						else
						{
							SDBExportCosiData cosiData = (SDBExportCosiData)this.m_request.targetData;
							this.textBoxCosiSCTFile.Text = cosiData.SCTFileName;
							this.textBoxCosiDataFile.Text = cosiData.DataFileName;
						}
					}
					else
					{
						SDBExportSPSSData sPSSData = (SDBExportSPSSData)this.m_request.targetData;
						this.textBoxSPSSFileName.Text = sPSSData.fileName;
					}
				}
				else
				{
					SDBExportSytaRiaData vTData = (SDBExportSytaRiaData)this.m_request.targetData;
					// The path is set before the number because setting Value raises ValueChanged,
					// and CheckStudyNumber reads this path.
					this.textBoxTorriraStudyPath.Text = vTData.repository;
					this.numericUpDownTorriraStudyNumber.Value = vTData.number;
					// Raises comboBoxTorriraStudyFileFormat_SelectedIndexChanged, which enables or
					// disables the separator, delimitor and multilevel controls; the Checked value
					// is then restored from the saved data.
					this.comboBoxTorriraStudyFileFormat.SelectedIndex = vTData.fileFormat;
					this.comboBoxTorriraStudySeparator.SelectedIndex = vTData.separator;
					this.comboBoxTorriraStudyDelimitor.SelectedIndex = vTData.delimitor;
					this.checkBoxTorriraStudyCodeToLabel.Checked = vTData.codeToLabel;
					this.checkBoxTorriraStudyMultiLevels.Checked = vTData.multilevel;
					this.checkBoxTorriraStudyUTF8.Checked = vTData.useUTF8;
				}
				// Selects the tab of the saved target; this relies on the tab order described at
				// tabControlTarget.
				this.tabControlTarget.SelectedIndex = (int)((short)this.m_request.targetData.target);
			}
			// With levels, the text box is disabled and the button opens the per-level dialog.
			// Without levels, both are hidden and the combo is used instead.
			if (this.m_request.study.hasLevels)
			{
				this.textBoxUniverse.Enabled = false;
				this.buttonUniverse.Enabled = true;
				this.comboBoxUniverse.Visible = false;
				return;
			}
			this.textBoxUniverse.Visible = false;
			this.buttonUniverse.Visible = false;
			this.comboBoxUniverse.Visible = true;
			this.comboBoxUniverse.Items.Add("");
			foreach (Sytaria.Study.SDBVariable variable in this.m_request.study.VariablesForUniverse())
			{
				this.comboBoxUniverse.Items.Add(variable.name);
			}
			// Only the first universe entry is shown, since the combo path stores at most one.
			if (this.m_request.universe.Count > 0)
			{
				string text = (string)this.m_request.universe[0];
				if (text != null)
				{
					this.comboBoxUniverse.SelectedItem = text;
				}
			}
		}

		/// <summary>
		/// Writes the controls back, then runs the export over the study's data files.
		/// </summary>
		private void buttonExportRequestExecute_Click(object sender, EventArgs e)
		{
			this.UpdateRequest();
			// The file picker appears only when the study lists no data files; picked files
			// replace the list.
			if (this.m_request.study.dataFiles.Count == 0)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Multiselect = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.m_request.study.dataFiles.Clear();
					this.m_request.study.dataFiles.InsertRange(0, openFileDialog.FileNames);
				}
				openFileDialog.Dispose();
			}
			// If the picker is cancelled, Execute still runs, with the empty list.
			this.m_request.Execute(this.m_request.study.dataFiles);
		}

		private void menuItemExportRequestVariableNew_Click(object sender, EventArgs e)
		{
			this.listViewVariables.Insert();
		}

		private void menuItemExportRequestVariableDelete_Click(object sender, EventArgs e)
		{
			this.listViewVariables.Delete();
		}

		private void buttonTorriraStudyRepositoryOpenFolderDlg_Click(object sender, EventArgs e)
		{
			// Opens the folder browser at the typed path and copies the choice back only on OK.
			this.folderBrowserDialog.SelectedPath = this.textBoxTorriraStudyPath.Text;
			if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxTorriraStudyPath.Text = this.folderBrowserDialog.SelectedPath;
			}
		}

		private void buttonTorriraStudyNumberGuess_Click(object sender, EventArgs e)
		{
			// The guess starts from the typed path and the current number. Assigning a different
			// Value raises ValueChanged, which re-runs the existing-file check.
			int number = Sytaria.Study.SDBStudy.GuessStudyNumber(this.textBoxTorriraStudyPath.Text, Convert.ToInt32(this.numericUpDownTorriraStudyNumber.Value));
			this.numericUpDownTorriraStudyNumber.Value = number;
		}

		/// <summary>
		/// Builds the study file name from the path and the number and toggles the warning on
		/// whether that file exists.
		/// </summary>
		private void CheckStudyNumber()
		{
			if (File.Exists(Sytaria.Study.SDBStudy.FileName(this.textBoxTorriraStudyPath.Text, Convert.ToInt32(this.numericUpDownTorriraStudyNumber.Value))))
			{
				this.labelTorriraStudyNumberWarning.Visible = true;
				return;
			}
			this.labelTorriraStudyNumberWarning.Visible = false;
		}

		private void numericUpDownTorriraStudyNumber_ValueChanged(object sender, EventArgs e)
		{
			this.CheckStudyNumber();
		}

		/// <summary>
		/// Re-runs the check while the user types, so the warning tracks the edit text as well as
		/// committed value changes.
		/// </summary>
		private void numericUpDownTorriraStudyNumber_KeyUp(object sender, KeyEventArgs e)
		{
			this.CheckStudyNumber();
		}

		/// <summary>
		/// Format 0 disables the separator and delimitor and allows multilevel. Format 1 enables
		/// them and forces multilevel off. Any other index changes nothing.
		/// </summary>
		private void comboBoxTorriraStudyFileFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (this.comboBoxTorriraStudyFileFormat.SelectedIndex)
			{
			case 0:
				this.comboBoxTorriraStudySeparator.Enabled = false;
				this.comboBoxTorriraStudyDelimitor.Enabled = false;
				this.checkBoxTorriraStudyMultiLevels.Enabled = true;
				return;
			case 1:
				this.comboBoxTorriraStudySeparator.Enabled = true;
				this.comboBoxTorriraStudyDelimitor.Enabled = true;
				// Unchecked before disabling, so a disabled box is not left checked; UpdateRequest
				// also stores false for any format other than 0.
				this.checkBoxTorriraStudyMultiLevels.Checked = false;
				this.checkBoxTorriraStudyMultiLevels.Enabled = false;
				return;
			default:
				return;
			}
		}

		private void buttonUniverse_Click(object sender, EventArgs e)
		{
			// The dialog gets the request itself; this form reads nothing back from it.
			SDBUniversePerLevel universePerLevel = new SDBUniversePerLevel(this.m_request);
			universePerLevel.ShowDialog();
		}

		private void buttonSPSSFileName_Click(object sender, EventArgs e)
		{
			this.saveFileDialog.FileName = this.textBoxSPSSFileName.Text;
			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxSPSSFileName.Text = this.saveFileDialog.FileName;
			}
		}

		private void FNewExportRequest_Closing(object sender, CancelEventArgs e)
		{
			// Cancel, whether from the Cancel button or any other close that leaves DialogResult
			// at Cancel, undoes everything since StartTransaction.
			if (base.DialogResult == DialogResult.Cancel)
			{
				this.m_request.Rollback();
			}
		}

		/// <summary>
		/// Same write-back and data-file prompt as Execute, but it runs SDBExportRequestFormatter
		/// and then refreshes the list so its results appear.
		/// </summary>
		private void buttonExportRequestAutoSize_Click(object sender, EventArgs e)
		{
			this.UpdateRequest();
			if (this.m_request.study.dataFiles.Count == 0)
			{
				OpenFileDialog openFileDialog = new OpenFileDialog();
				openFileDialog.Multiselect = true;
				if (openFileDialog.ShowDialog() == DialogResult.OK)
				{
					this.m_request.study.dataFiles.Clear();
					this.m_request.study.dataFiles.InsertRange(0, openFileDialog.FileNames);
					openFileDialog.Dispose();
				}
			}
			SDBExportRequestFormatter formatter = new SDBExportRequestFormatter(this.m_request);
			formatter.Execute(this.m_request.study.dataFiles);
			this.listViewVariables.Refresh();
		}

		/// <summary>
		/// Seeds the shared save dialog with the current SCT path and keeps the choice only on OK.
		/// </summary>
		private void buttonCosiSCTFile_Click(object sender, EventArgs e)
		{
			this.saveFileDialog.FileName = this.textBoxCosiSCTFile.Text;
			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxCosiSCTFile.Text = this.saveFileDialog.FileName;
			}
		}

		private void buttonCosiDataFile_Click(object sender, EventArgs e)
		{
			this.saveFileDialog.FileName = this.textBoxCosiDataFile.Text;
			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxCosiDataFile.Text = this.saveFileDialog.FileName;
			}
		}

		private void buttonSPADSDAFile_Click(object sender, EventArgs e)
		{
			this.saveFileDialog.FileName = this.textBoxSPADSDAFile.Text;
			if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxSPADSDAFile.Text = this.saveFileDialog.FileName;
			}
		}
	}
}
