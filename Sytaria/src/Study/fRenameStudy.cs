/*
 * Dialog that edits an SDBStudy's title, CSV separator, delimiter and escape characters, two cache
 * options and its list of data files. Load copies the study's values into the controls, and the OK
 * handler copies them back; Cancel writes nothing. Each character is chosen by combo index. The
 * switches in Load and buttonOK_Click must map the same index to the same string, in the order of
 * the combo items loaded from resources. The add and remove buttons change only the list box until
 * OK replaces the study's list with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Sytaria.Misc;

//! Sytaria.Study namespace.
namespace Sytaria.Study
{
   //! Form that allows to set the study's title, CSV properties and data files.
   public class FRenameStudy : Form
	{
	   //! Form controls.
      private Label m_labelStudyTitle;
	   private TextBox m_textBoxStudyTitle;
	   private Button m_buttonOK;
	   private Button m_buttonCancel;
	   private System.ComponentModel.Container components;
      private Label m_labelDefaultCSVSeparator;
      private ComboBox m_comboBoxTorriraStudySeparator;
      private GroupBox m_groupBoxProperties;
      /// <summary>
      /// The study being edited; it is read in Load and written in the OK handler.
      /// </summary>
      private SDBStudy m_study;
      private ComboBox m_comboBoxTorriraStudyDelimitor;
      private Label m_labelTorriraStudyDelimitor;
      private CheckBox m_checkBoxStudyUseCache;
      private CheckBox m_checkBoxRestoreUsedVariablesOnly;
      private GroupBox m_groupBoxFiles;
      private ListBox m_listBoxFiles;
      private Button m_buttonAddFile;
      private Button m_buttonRemoveFile;
      private OpenFileDialog m_openFileDialog;
      private Label m_label1;
      private ComboBox m_comboBoxTorriraStudyEscape;
      private Hashtable m_separators = new Hashtable();

    /// <summary>
    /// The controls are filled in the Load handler, not here, so they hold designer values until
    /// the form is first shown.
    /// </summary>
    public FRenameStudy(SDBStudy study)
		{
			InitializeComponent();
         m_study = study;      
      }

    protected override void Dispose(bool disposing)
		{
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

    private void InitializeComponent()
		{
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRenameStudy));
         this.m_labelStudyTitle = new System.Windows.Forms.Label();
         this.m_textBoxStudyTitle = new System.Windows.Forms.TextBox();
         this.m_buttonOK = new System.Windows.Forms.Button();
         this.m_buttonCancel = new System.Windows.Forms.Button();
         this.m_labelDefaultCSVSeparator = new System.Windows.Forms.Label();
         this.m_comboBoxTorriraStudySeparator = new System.Windows.Forms.ComboBox();
         this.m_groupBoxProperties = new System.Windows.Forms.GroupBox();
         this.m_label1 = new System.Windows.Forms.Label();
         this.m_comboBoxTorriraStudyEscape = new System.Windows.Forms.ComboBox();
         this.m_comboBoxTorriraStudyDelimitor = new System.Windows.Forms.ComboBox();
         this.m_labelTorriraStudyDelimitor = new System.Windows.Forms.Label();
         this.m_checkBoxStudyUseCache = new System.Windows.Forms.CheckBox();
         this.m_checkBoxRestoreUsedVariablesOnly = new System.Windows.Forms.CheckBox();
         this.m_groupBoxFiles = new System.Windows.Forms.GroupBox();
         this.m_buttonRemoveFile = new System.Windows.Forms.Button();
         this.m_buttonAddFile = new System.Windows.Forms.Button();
         this.m_listBoxFiles = new System.Windows.Forms.ListBox();
         this.m_openFileDialog = new System.Windows.Forms.OpenFileDialog();
         this.m_groupBoxProperties.SuspendLayout();
         this.m_groupBoxFiles.SuspendLayout();
         this.SuspendLayout();
         // 
         // m_labelStudyTitle
         // 
         resources.ApplyResources(this.m_labelStudyTitle, "labelStudyTitle");
         this.m_labelStudyTitle.Name = "labelStudyTitle";
         // 
         // m_textBoxStudyTitle
         // 
         resources.ApplyResources(this.m_textBoxStudyTitle, "textBoxStudyTitle");
         this.m_textBoxStudyTitle.Name = "textBoxStudyTitle";
         // 
         // m_buttonOK
         // 
         resources.ApplyResources(this.m_buttonOK, "buttonOK");
         this.m_buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
         this.m_buttonOK.Name = "buttonOK";
         this.m_buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
         // 
         // m_buttonCancel
         // 
         resources.ApplyResources(this.m_buttonCancel, "buttonCancel");
         this.m_buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.m_buttonCancel.Name = "buttonCancel";
         // 
         // m_labelDefaultCSVSeparator
         // 
         resources.ApplyResources(this.m_labelDefaultCSVSeparator, "labelDefaultCSVSeparator");
         this.m_labelDefaultCSVSeparator.Name = "labelDefaultCSVSeparator";
         // 
         // m_comboBoxTorriraStudySeparator
         // 
         this.m_comboBoxTorriraStudySeparator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         resources.ApplyResources(this.m_comboBoxTorriraStudySeparator, "comboBoxTorriraStudySeparator");
         this.m_comboBoxTorriraStudySeparator.Items.AddRange(new object[] {
            resources.GetString("comboBoxTorriraStudySeparator.Items"),
            resources.GetString("comboBoxTorriraStudySeparator.Items1"),
            resources.GetString("comboBoxTorriraStudySeparator.Items2"),
            resources.GetString("comboBoxTorriraStudySeparator.Items3")});
         this.m_comboBoxTorriraStudySeparator.Name = "comboBoxTorriraStudySeparator";
         // 
         // m_groupBoxProperties
         // 
         resources.ApplyResources(this.m_groupBoxProperties, "groupBoxProperties");
         this.m_groupBoxProperties.Controls.Add(this.m_label1);
         this.m_groupBoxProperties.Controls.Add(this.m_comboBoxTorriraStudyEscape);
         this.m_groupBoxProperties.Controls.Add(this.m_comboBoxTorriraStudyDelimitor);
         this.m_groupBoxProperties.Controls.Add(this.m_labelTorriraStudyDelimitor);
         this.m_groupBoxProperties.Controls.Add(this.m_textBoxStudyTitle);
         this.m_groupBoxProperties.Controls.Add(this.m_comboBoxTorriraStudySeparator);
         this.m_groupBoxProperties.Controls.Add(this.m_labelStudyTitle);
         this.m_groupBoxProperties.Controls.Add(this.m_labelDefaultCSVSeparator);
         this.m_groupBoxProperties.Name = "groupBoxProperties";
         this.m_groupBoxProperties.TabStop = false;
         // 
         // m_label1
         // 
         resources.ApplyResources(this.m_label1, "label1");
         this.m_label1.Name = "label1";
         // 
         // m_comboBoxTorriraStudyEscape
         // 
         this.m_comboBoxTorriraStudyEscape.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         resources.ApplyResources(this.m_comboBoxTorriraStudyEscape, "comboBoxTorriraStudyEscape");
         this.m_comboBoxTorriraStudyEscape.Items.AddRange(new object[] {
            resources.GetString("comboBoxTorriraStudyEscape.Items"),
            resources.GetString("comboBoxTorriraStudyEscape.Items1"),
            resources.GetString("comboBoxTorriraStudyEscape.Items2"),
            resources.GetString("comboBoxTorriraStudyEscape.Items3")});
         this.m_comboBoxTorriraStudyEscape.Name = "comboBoxTorriraStudyEscape";
         // 
         // m_comboBoxTorriraStudyDelimitor
         // 
         this.m_comboBoxTorriraStudyDelimitor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         resources.ApplyResources(this.m_comboBoxTorriraStudyDelimitor, "comboBoxTorriraStudyDelimitor");
         this.m_comboBoxTorriraStudyDelimitor.Items.AddRange(new object[] {
            resources.GetString("comboBoxTorriraStudyDelimitor.Items"),
            resources.GetString("comboBoxTorriraStudyDelimitor.Items1"),
            resources.GetString("comboBoxTorriraStudyDelimitor.Items2")});
         this.m_comboBoxTorriraStudyDelimitor.Name = "comboBoxTorriraStudyDelimitor";
         // 
         // m_labelTorriraStudyDelimitor
         // 
         resources.ApplyResources(this.m_labelTorriraStudyDelimitor, "labelTorriraStudyDelimitor");
         this.m_labelTorriraStudyDelimitor.Name = "labelTorriraStudyDelimitor";
         // 
         // m_checkBoxStudyUseCache
         // 
         resources.ApplyResources(this.m_checkBoxStudyUseCache, "checkBoxStudyUseCache");
         this.m_checkBoxStudyUseCache.Name = "checkBoxStudyUseCache";
         this.m_checkBoxStudyUseCache.CheckedChanged += new System.EventHandler(this.checkBoxStudyUseCache_CheckedChanged);
         // 
         // m_checkBoxRestoreUsedVariablesOnly
         // 
         resources.ApplyResources(this.m_checkBoxRestoreUsedVariablesOnly, "checkBoxRestoreUsedVariablesOnly");
         this.m_checkBoxRestoreUsedVariablesOnly.Name = "checkBoxRestoreUsedVariablesOnly";
         // 
         // m_groupBoxFiles
         // 
         resources.ApplyResources(this.m_groupBoxFiles, "groupBoxFiles");
         this.m_groupBoxFiles.Controls.Add(this.m_buttonRemoveFile);
         this.m_groupBoxFiles.Controls.Add(this.m_buttonAddFile);
         this.m_groupBoxFiles.Controls.Add(this.m_listBoxFiles);
         this.m_groupBoxFiles.Name = "groupBoxFiles";
         this.m_groupBoxFiles.TabStop = false;
         // 
         // m_buttonRemoveFile
         // 
         resources.ApplyResources(this.m_buttonRemoveFile, "buttonRemoveFile");
         this.m_buttonRemoveFile.Name = "buttonRemoveFile";
         this.m_buttonRemoveFile.UseVisualStyleBackColor = true;
         this.m_buttonRemoveFile.Click += new System.EventHandler(this.buttonRemoveFile_Click);
         // 
         // m_buttonAddFile
         // 
         resources.ApplyResources(this.m_buttonAddFile, "buttonAddFile");
         this.m_buttonAddFile.Name = "buttonAddFile";
         this.m_buttonAddFile.UseVisualStyleBackColor = true;
         this.m_buttonAddFile.Click += new System.EventHandler(this.buttonAddFile_Click);
         // 
         // m_listBoxFiles
         // 
         resources.ApplyResources(this.m_listBoxFiles, "listBoxFiles");
         this.m_listBoxFiles.FormattingEnabled = true;
         this.m_listBoxFiles.Items.AddRange(new object[] {
            resources.GetString("listBoxFiles.Items"),
            resources.GetString("listBoxFiles.Items1")});
         this.m_listBoxFiles.Name = "listBoxFiles";
         this.m_listBoxFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
         // 
         // m_openFileDialog
         // 
         this.m_openFileDialog.Multiselect = true;
         // 
         // FRenameStudy
         // 
         this.AcceptButton = this.m_buttonOK;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.m_buttonCancel;
         this.ControlBox = false;
         this.Controls.Add(this.m_groupBoxFiles);
         this.Controls.Add(this.m_checkBoxRestoreUsedVariablesOnly);
         this.Controls.Add(this.m_checkBoxStudyUseCache);
         this.Controls.Add(this.m_groupBoxProperties);
         this.Controls.Add(this.m_buttonCancel);
         this.Controls.Add(this.m_buttonOK);
         this.Name = "FRenameStudy";
         this.ShowInTaskbar = false;
         this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
         this.Load += new System.EventHandler(this.FRenameStudy_Load);
         this.m_groupBoxProperties.ResumeLayout(false);
         this.m_groupBoxProperties.PerformLayout();
         this.m_groupBoxFiles.ResumeLayout(false);
         this.ResumeLayout(false);

		}

		private void FRenameStudy_Load(object sender, EventArgs e)
		{
			m_textBoxStudyTitle.Text = m_study.title;
         // A separator other than these four matches no case, so the combo stays at index -1. The
         // OK handler then matches no case either and keeps the study's separator. Example: a "|"
         // separator shows as blank and survives OK unchanged.
         string separator = m_study.separator;
         switch(separator)
         {
            case " ": 
               m_comboBoxTorriraStudySeparator.SelectedIndex = 0;
               break;
            case "\t": 
               m_comboBoxTorriraStudySeparator.SelectedIndex = 1;
               break;
            case ";": 
               m_comboBoxTorriraStudySeparator.SelectedIndex = 2;
               break;
            case ",": 
               m_comboBoxTorriraStudySeparator.SelectedIndex = 3;
               break;
         }

         string delimitor = m_study.delimitor;
         switch (delimitor)
         {
            case "": 
               m_comboBoxTorriraStudyDelimitor.SelectedIndex = 0;
               break;
            case "\"": 
               m_comboBoxTorriraStudyDelimitor.SelectedIndex = 1;
               break;
            case "'": 
               m_comboBoxTorriraStudyDelimitor.SelectedIndex = 2;
               break;
         }

         string escape = m_study.escape;
         switch (escape)
         {
            case "":
               m_comboBoxTorriraStudyEscape.SelectedIndex = 0;
               break;
            case "\\":
               m_comboBoxTorriraStudyEscape.SelectedIndex = 1;
               break;
            case "\"":
               m_comboBoxTorriraStudyEscape.SelectedIndex = 2;
               break;
            case "'":
               m_comboBoxTorriraStudyEscape.SelectedIndex = 3;
               break;
         }

         m_checkBoxStudyUseCache.Checked                = m_study.UseCacheWhenPossible;
         m_checkBoxRestoreUsedVariablesOnly.Checked     = m_study.RestoreUsedVariablesOnly;
         // Drops the placeholder items that the designer loaded from resources before listing the
         // study's files.
         m_listBoxFiles.Items.Clear();
         foreach (string file in m_study.dataFiles)
         {
            m_listBoxFiles.Items.Add(file);            
         }
      }

      /// <summary>
      /// Runs before the dialog closes because the OK button's DialogResult is OK. Title and
      /// options are written back without any checks.
      /// </summary>
      private void buttonOK_Click(object sender, EventArgs e)
      {
         m_study.title = m_textBoxStudyTitle.Text;

         int selectedIndex = m_comboBoxTorriraStudySeparator.SelectedIndex;
         switch(selectedIndex)
         {
            case 0 : m_study.separator = " ";
               break;
            case 1 : m_study.separator = "\t";
               break;
            case 2 : m_study.separator = ";";
               break;
            case 3 : m_study.separator = ",";
               break;
         }

         selectedIndex = m_comboBoxTorriraStudyDelimitor.SelectedIndex;
         switch(selectedIndex)
         {
            case 0: m_study.delimitor = "";
               break;
            case 1: m_study.delimitor = "\"";
               break;
            case 2: m_study.delimitor = "'";
               break;
         }

         selectedIndex = m_comboBoxTorriraStudyEscape.SelectedIndex;
         switch(selectedIndex)
         {
            case 0: m_study.escape = "";
               break;
            case 1: m_study.escape = "\\";
               break;
            case 2: m_study.escape = "\"";
               break;
            case 3: m_study.escape = "'";
               break;
         }

         m_study.UseCacheWhenPossible = m_checkBoxStudyUseCache.Checked;
         m_study.RestoreUsedVariablesOnly = m_checkBoxRestoreUsedVariablesOnly.Checked;
         // The study's list is replaced as a whole, so removals made in the dialog take effect and
         // the order follows the list box.
         m_study.dataFiles.Clear();

         foreach (string file in m_listBoxFiles.Items)
         {
            m_study.dataFiles.Add(file);
         }

      }

      private void checkBoxStudyUseCache_CheckedChanged(object sender, EventArgs e)
      {
         // Fires only when the Checked state actually changes. The restore option is therefore
         // enabled or disabled as the cache option is toggled.
         m_checkBoxRestoreUsedVariablesOnly.Enabled = m_checkBoxStudyUseCache.Checked;   
      }

      private void buttonAddFile_Click(object sender, EventArgs e)
      {
         m_openFileDialog.Title = m_groupBoxFiles.Text;

         if (m_openFileDialog.ShowDialog() == DialogResult.OK)
         {
            foreach (string fileName in m_openFileDialog.FileNames)
            {
               // Files are appended without a duplicate check, so picking the same file twice
               // lists it twice.
               m_listBoxFiles.Items.Add(fileName);
            }
         }
      }

      private void buttonRemoveFile_Click(object sender, EventArgs e)
      {
         // With extended multi-selection, SelectedIndex gives the lowest selected item, and
         // removing it shifts later items up. Example: with items 1 and 3 selected, item 1 is
         // removed first. The old item 3 is now at index 2 and still selected, so it is removed
         // next, and SelectedIndex becomes -1.
         while (m_listBoxFiles.SelectedIndex != -1)
         {
            m_listBoxFiles.Items.RemoveAt(m_listBoxFiles.SelectedIndex);
         }
      }
      
   }
}
