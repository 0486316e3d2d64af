/*
 * Configures how a study variable is filled from a CSV-backed import link, then stores the
 * settings as a new import-CSV function on that variable. Display takes the variable from the
 * list-view item and shows the dialog. Load opens a transaction on the variable, reads back any
 * existing function's settings and calls LoadLinks to fill the combo box with compatible links.
 * LoadLinks builds two lists: the names of every CSV-keyed link it examined, and one
 * matching-dimension flag per combo entry, which the selection handler uses to lock the occurrence
 * step. OK commits the transaction; Cancel, or closing the dialog any other way, rolls it back.
 */
namespace Sytaria.Study
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SDBListView;
    using Sytaria.Functions;

    /// <summary>
    /// Summary description for FFunctionImportCsvDlg.
    /// </summary>
    public class FFunctionImportCsvDlg : SDBListViewButtonEditorDlg
    {
        #region Designer
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Position in m_linkName of the link saved in the existing function, or -1 when there is
        /// none; Load passes it to LoadLinks so that link is preselected.
        /// </summary>
        private int m_initialIndex = -1;
        /// <summary>
        /// True from StartTransaction in Load until Commit or Rollback; the Closed handler checks
        /// it so a transaction is never rolled back twice or after a commit.
        /// </summary>
        private bool m_transactionOpen = false;
        private System.Windows.Forms.RadioButton radioButtonValue;
        private System.Windows.Forms.RadioButton radioButtonRank;
        private System.Windows.Forms.GroupBox groupBoxRecords;
        private System.Windows.Forms.CheckBox checkBoxSpacesToZero;
        private System.Windows.Forms.GroupBox groupBoxByValue;
        private System.Windows.Forms.Label labelValuesStep;
        private System.Windows.Forms.Label labelNumberOfValues;
        /// <summary>
        /// The variable being edited; the constructor casts it from the base's m_object and Display
        /// overwrites it with the list-view item's data.
        /// </summary>
        private SDBVariable m_variable;
        private System.Windows.Forms.NumericUpDown numericUpDownNumberOfValues;
        private System.Windows.Forms.NumericUpDown numericUpDownValuesStep;
        private System.Windows.Forms.Label labelOccurStep;
        private System.Windows.Forms.NumericUpDown numericUpDownOccurStep;
        private System.Windows.Forms.GroupBox groupBoxMultiResponses;
        private System.Windows.Forms.Label labelImportCsvLink;
        private System.Windows.Forms.ComboBox comboBoxImportLinks;
        // lists the csv files from the study
        private System.Collections.ArrayList m_dimLink = new ArrayList();
        /// <summary>
        /// Names of every link whose first external key is a CSV key, including links later
        /// rejected for level or dimension; the saved ImportCsvLinkIndex counts positions in this
        /// list, not in the combo box.
        /// </summary>
        private System.Collections.ArrayList m_linkName = new ArrayList();
        private System.Windows.Forms.NumericUpDown numericUpDownField;
        private System.Windows.Forms.Label labelFieldNumber;
        #endregion

        #region Constructors & destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FFunctionImportCsvDlg"/> class.
        /// </summary>
        public FFunctionImportCsvDlg()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            this.m_variable = (SDBVariable)this.m_object;
            // Subscribed so that closing the window without the buttons still reaches the rollback
            // check.
            this.Closed += new System.EventHandler(this.FFunctionImportCsvDlg_Closed);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Methods

        #region Designer generated methods
        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionImportCsvDlg));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxMultiResponses = new System.Windows.Forms.GroupBox();
            this.radioButtonRank = new System.Windows.Forms.RadioButton();
            this.radioButtonValue = new System.Windows.Forms.RadioButton();
            this.groupBoxRecords = new System.Windows.Forms.GroupBox();
            this.numericUpDownField = new System.Windows.Forms.NumericUpDown();
            this.labelFieldNumber = new System.Windows.Forms.Label();
            this.comboBoxImportLinks = new System.Windows.Forms.ComboBox();
            this.labelImportCsvLink = new System.Windows.Forms.Label();
            this.checkBoxSpacesToZero = new System.Windows.Forms.CheckBox();
            this.groupBoxByValue = new System.Windows.Forms.GroupBox();
            this.numericUpDownValuesStep = new System.Windows.Forms.NumericUpDown();
            this.labelValuesStep = new System.Windows.Forms.Label();
            this.labelNumberOfValues = new System.Windows.Forms.Label();
            this.numericUpDownNumberOfValues = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownOccurStep = new System.Windows.Forms.NumericUpDown();
            this.labelOccurStep = new System.Windows.Forms.Label();
            this.groupBoxMultiResponses.SuspendLayout();
            this.groupBoxRecords.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownField)).BeginInit();
            this.groupBoxByValue.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValuesStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfValues)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOccurStep)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
            this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOk.Anchor")));
            this.buttonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOk.BackgroundImage")));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOk.Dock")));
            this.buttonOk.Enabled = ((bool)(resources.GetObject("buttonOk.Enabled")));
            this.buttonOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOk.FlatStyle")));
            this.buttonOk.Font = ((System.Drawing.Font)(resources.GetObject("buttonOk.Font")));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.ImageAlign")));
            this.buttonOk.ImageIndex = ((int)(resources.GetObject("buttonOk.ImageIndex")));
            this.buttonOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOk.ImeMode")));
            this.buttonOk.Location = ((System.Drawing.Point)(resources.GetObject("buttonOk.Location")));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOk.RightToLeft")));
            this.buttonOk.Size = ((System.Drawing.Size)(resources.GetObject("buttonOk.Size")));
            this.buttonOk.TabIndex = ((int)(resources.GetObject("buttonOk.TabIndex")));
            this.buttonOk.Text = resources.GetString("buttonOk.Text");
            this.buttonOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.TextAlign")));
            this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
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
            // groupBoxMultiResponses
            // 
            this.groupBoxMultiResponses.AccessibleDescription = resources.GetString("groupBoxMultiResponses.AccessibleDescription");
            this.groupBoxMultiResponses.AccessibleName = resources.GetString("groupBoxMultiResponses.AccessibleName");
            this.groupBoxMultiResponses.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxMultiResponses.Anchor")));
            this.groupBoxMultiResponses.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxMultiResponses.BackgroundImage")));
            this.groupBoxMultiResponses.Controls.Add(this.radioButtonRank);
            this.groupBoxMultiResponses.Controls.Add(this.radioButtonValue);
            this.groupBoxMultiResponses.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxMultiResponses.Dock")));
            this.groupBoxMultiResponses.Enabled = ((bool)(resources.GetObject("groupBoxMultiResponses.Enabled")));
            this.groupBoxMultiResponses.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxMultiResponses.Font")));
            this.groupBoxMultiResponses.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxMultiResponses.ImeMode")));
            this.groupBoxMultiResponses.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxMultiResponses.Location")));
            this.groupBoxMultiResponses.Name = "groupBoxMultiResponses";
            this.groupBoxMultiResponses.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxMultiResponses.RightToLeft")));
            this.groupBoxMultiResponses.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxMultiResponses.Size")));
            this.groupBoxMultiResponses.TabIndex = ((int)(resources.GetObject("groupBoxMultiResponses.TabIndex")));
            this.groupBoxMultiResponses.TabStop = false;
            this.groupBoxMultiResponses.Text = resources.GetString("groupBoxMultiResponses.Text");
            this.groupBoxMultiResponses.Visible = ((bool)(resources.GetObject("groupBoxMultiResponses.Visible")));
            // 
            // radioButtonRank
            // 
            this.radioButtonRank.AccessibleDescription = resources.GetString("radioButtonRank.AccessibleDescription");
            this.radioButtonRank.AccessibleName = resources.GetString("radioButtonRank.AccessibleName");
            this.radioButtonRank.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonRank.Anchor")));
            this.radioButtonRank.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonRank.Appearance")));
            this.radioButtonRank.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonRank.BackgroundImage")));
            this.radioButtonRank.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRank.CheckAlign")));
            this.radioButtonRank.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonRank.Dock")));
            this.radioButtonRank.Enabled = ((bool)(resources.GetObject("radioButtonRank.Enabled")));
            this.radioButtonRank.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonRank.FlatStyle")));
            this.radioButtonRank.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonRank.Font")));
            this.radioButtonRank.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonRank.Image")));
            this.radioButtonRank.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRank.ImageAlign")));
            this.radioButtonRank.ImageIndex = ((int)(resources.GetObject("radioButtonRank.ImageIndex")));
            this.radioButtonRank.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonRank.ImeMode")));
            this.radioButtonRank.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonRank.Location")));
            this.radioButtonRank.Name = "radioButtonRank";
            this.radioButtonRank.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonRank.RightToLeft")));
            this.radioButtonRank.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonRank.Size")));
            this.radioButtonRank.TabIndex = ((int)(resources.GetObject("radioButtonRank.TabIndex")));
            this.radioButtonRank.Text = resources.GetString("radioButtonRank.Text");
            this.radioButtonRank.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRank.TextAlign")));
            this.radioButtonRank.Visible = ((bool)(resources.GetObject("radioButtonRank.Visible")));
            this.radioButtonRank.CheckedChanged += new System.EventHandler(this.radioButtonRank_CheckedChanged);
            // 
            // radioButtonValue
            // 
            this.radioButtonValue.AccessibleDescription = resources.GetString("radioButtonValue.AccessibleDescription");
            this.radioButtonValue.AccessibleName = resources.GetString("radioButtonValue.AccessibleName");
            this.radioButtonValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonValue.Anchor")));
            this.radioButtonValue.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonValue.Appearance")));
            this.radioButtonValue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonValue.BackgroundImage")));
            this.radioButtonValue.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonValue.CheckAlign")));
            this.radioButtonValue.Checked = true;
            this.radioButtonValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonValue.Dock")));
            this.radioButtonValue.Enabled = ((bool)(resources.GetObject("radioButtonValue.Enabled")));
            this.radioButtonValue.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonValue.FlatStyle")));
            this.radioButtonValue.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonValue.Font")));
            this.radioButtonValue.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonValue.Image")));
            this.radioButtonValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonValue.ImageAlign")));
            this.radioButtonValue.ImageIndex = ((int)(resources.GetObject("radioButtonValue.ImageIndex")));
            this.radioButtonValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonValue.ImeMode")));
            this.radioButtonValue.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonValue.Location")));
            this.radioButtonValue.Name = "radioButtonValue";
            this.radioButtonValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonValue.RightToLeft")));
            this.radioButtonValue.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonValue.Size")));
            this.radioButtonValue.TabIndex = ((int)(resources.GetObject("radioButtonValue.TabIndex")));
            this.radioButtonValue.TabStop = true;
            this.radioButtonValue.Text = resources.GetString("radioButtonValue.Text");
            this.radioButtonValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonValue.TextAlign")));
            this.radioButtonValue.Visible = ((bool)(resources.GetObject("radioButtonValue.Visible")));
            this.radioButtonValue.CheckedChanged += new System.EventHandler(this.radioButtonValue_CheckedChanged);
            // 
            // groupBoxRecords
            // 
            this.groupBoxRecords.AccessibleDescription = resources.GetString("groupBoxRecords.AccessibleDescription");
            this.groupBoxRecords.AccessibleName = resources.GetString("groupBoxRecords.AccessibleName");
            this.groupBoxRecords.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRecords.Anchor")));
            this.groupBoxRecords.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRecords.BackgroundImage")));
            this.groupBoxRecords.Controls.Add(this.numericUpDownField);
            this.groupBoxRecords.Controls.Add(this.labelFieldNumber);
            this.groupBoxRecords.Controls.Add(this.comboBoxImportLinks);
            this.groupBoxRecords.Controls.Add(this.labelImportCsvLink);
            this.groupBoxRecords.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRecords.Dock")));
            this.groupBoxRecords.Enabled = ((bool)(resources.GetObject("groupBoxRecords.Enabled")));
            this.groupBoxRecords.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRecords.Font")));
            this.groupBoxRecords.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRecords.ImeMode")));
            this.groupBoxRecords.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRecords.Location")));
            this.groupBoxRecords.Name = "groupBoxRecords";
            this.groupBoxRecords.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRecords.RightToLeft")));
            this.groupBoxRecords.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRecords.Size")));
            this.groupBoxRecords.TabIndex = ((int)(resources.GetObject("groupBoxRecords.TabIndex")));
            this.groupBoxRecords.TabStop = false;
            this.groupBoxRecords.Text = resources.GetString("groupBoxRecords.Text");
            this.groupBoxRecords.Visible = ((bool)(resources.GetObject("groupBoxRecords.Visible")));
            // 
            // numericUpDownField
            // 
            this.numericUpDownField.AccessibleDescription = resources.GetString("numericUpDownField.AccessibleDescription");
            this.numericUpDownField.AccessibleName = resources.GetString("numericUpDownField.AccessibleName");
            this.numericUpDownField.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownField.Anchor")));
            this.numericUpDownField.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownField.Dock")));
            this.numericUpDownField.Enabled = ((bool)(resources.GetObject("numericUpDownField.Enabled")));
            this.numericUpDownField.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownField.Font")));
            this.numericUpDownField.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownField.ImeMode")));
            this.numericUpDownField.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownField.Location")));
            this.numericUpDownField.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownField.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownField.Name = "numericUpDownField";
            this.numericUpDownField.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownField.RightToLeft")));
            this.numericUpDownField.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownField.Size")));
            this.numericUpDownField.TabIndex = ((int)(resources.GetObject("numericUpDownField.TabIndex")));
            this.numericUpDownField.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownField.TextAlign")));
            this.numericUpDownField.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownField.ThousandsSeparator")));
            this.numericUpDownField.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownField.UpDownAlign")));
            this.numericUpDownField.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownField.Visible = ((bool)(resources.GetObject("numericUpDownField.Visible")));
            // 
            // labelFieldNumber
            // 
            this.labelFieldNumber.AccessibleDescription = resources.GetString("labelFieldNumber.AccessibleDescription");
            this.labelFieldNumber.AccessibleName = resources.GetString("labelFieldNumber.AccessibleName");
            this.labelFieldNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFieldNumber.Anchor")));
            this.labelFieldNumber.AutoSize = ((bool)(resources.GetObject("labelFieldNumber.AutoSize")));
            this.labelFieldNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFieldNumber.Dock")));
            this.labelFieldNumber.Enabled = ((bool)(resources.GetObject("labelFieldNumber.Enabled")));
            this.labelFieldNumber.Font = ((System.Drawing.Font)(resources.GetObject("labelFieldNumber.Font")));
            this.labelFieldNumber.Image = ((System.Drawing.Image)(resources.GetObject("labelFieldNumber.Image")));
            this.labelFieldNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFieldNumber.ImageAlign")));
            this.labelFieldNumber.ImageIndex = ((int)(resources.GetObject("labelFieldNumber.ImageIndex")));
            this.labelFieldNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFieldNumber.ImeMode")));
            this.labelFieldNumber.Location = ((System.Drawing.Point)(resources.GetObject("labelFieldNumber.Location")));
            this.labelFieldNumber.Name = "labelFieldNumber";
            this.labelFieldNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFieldNumber.RightToLeft")));
            this.labelFieldNumber.Size = ((System.Drawing.Size)(resources.GetObject("labelFieldNumber.Size")));
            this.labelFieldNumber.TabIndex = ((int)(resources.GetObject("labelFieldNumber.TabIndex")));
            this.labelFieldNumber.Text = resources.GetString("labelFieldNumber.Text");
            this.labelFieldNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFieldNumber.TextAlign")));
            this.labelFieldNumber.Visible = ((bool)(resources.GetObject("labelFieldNumber.Visible")));
            // 
            // comboBoxImportLinks
            // 
            this.comboBoxImportLinks.AccessibleDescription = resources.GetString("comboBoxImportLinks.AccessibleDescription");
            this.comboBoxImportLinks.AccessibleName = resources.GetString("comboBoxImportLinks.AccessibleName");
            this.comboBoxImportLinks.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxImportLinks.Anchor")));
            this.comboBoxImportLinks.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxImportLinks.BackgroundImage")));
            this.comboBoxImportLinks.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxImportLinks.Dock")));
            this.comboBoxImportLinks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxImportLinks.Enabled = ((bool)(resources.GetObject("comboBoxImportLinks.Enabled")));
            this.comboBoxImportLinks.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxImportLinks.Font")));
            this.comboBoxImportLinks.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxImportLinks.ImeMode")));
            this.comboBoxImportLinks.IntegralHeight = ((bool)(resources.GetObject("comboBoxImportLinks.IntegralHeight")));
            this.comboBoxImportLinks.ItemHeight = ((int)(resources.GetObject("comboBoxImportLinks.ItemHeight")));
            this.comboBoxImportLinks.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxImportLinks.Location")));
            this.comboBoxImportLinks.MaxDropDownItems = ((int)(resources.GetObject("comboBoxImportLinks.MaxDropDownItems")));
            this.comboBoxImportLinks.MaxLength = ((int)(resources.GetObject("comboBoxImportLinks.MaxLength")));
            this.comboBoxImportLinks.Name = "comboBoxImportLinks";
            this.comboBoxImportLinks.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxImportLinks.RightToLeft")));
            this.comboBoxImportLinks.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxImportLinks.Size")));
            this.comboBoxImportLinks.TabIndex = ((int)(resources.GetObject("comboBoxImportLinks.TabIndex")));
            this.comboBoxImportLinks.Text = resources.GetString("comboBoxImportLinks.Text");
            this.comboBoxImportLinks.Visible = ((bool)(resources.GetObject("comboBoxImportLinks.Visible")));
            this.comboBoxImportLinks.SelectedIndexChanged += new System.EventHandler(this.comboBoxImportLinks_SelectedIndexChanged);
            // 
            // labelImportCsvLink
            // 
            this.labelImportCsvLink.AccessibleDescription = resources.GetString("labelImportCsvLink.AccessibleDescription");
            this.labelImportCsvLink.AccessibleName = resources.GetString("labelImportCsvLink.AccessibleName");
            this.labelImportCsvLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelImportCsvLink.Anchor")));
            this.labelImportCsvLink.AutoSize = ((bool)(resources.GetObject("labelImportCsvLink.AutoSize")));
            this.labelImportCsvLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelImportCsvLink.Dock")));
            this.labelImportCsvLink.Enabled = ((bool)(resources.GetObject("labelImportCsvLink.Enabled")));
            this.labelImportCsvLink.Font = ((System.Drawing.Font)(resources.GetObject("labelImportCsvLink.Font")));
            this.labelImportCsvLink.Image = ((System.Drawing.Image)(resources.GetObject("labelImportCsvLink.Image")));
            this.labelImportCsvLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelImportCsvLink.ImageAlign")));
            this.labelImportCsvLink.ImageIndex = ((int)(resources.GetObject("labelImportCsvLink.ImageIndex")));
            this.labelImportCsvLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelImportCsvLink.ImeMode")));
            this.labelImportCsvLink.Location = ((System.Drawing.Point)(resources.GetObject("labelImportCsvLink.Location")));
            this.labelImportCsvLink.Name = "labelImportCsvLink";
            this.labelImportCsvLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelImportCsvLink.RightToLeft")));
            this.labelImportCsvLink.Size = ((System.Drawing.Size)(resources.GetObject("labelImportCsvLink.Size")));
            this.labelImportCsvLink.TabIndex = ((int)(resources.GetObject("labelImportCsvLink.TabIndex")));
            this.labelImportCsvLink.Text = resources.GetString("labelImportCsvLink.Text");
            this.labelImportCsvLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelImportCsvLink.TextAlign")));
            this.labelImportCsvLink.Visible = ((bool)(resources.GetObject("labelImportCsvLink.Visible")));
            // 
            // checkBoxSpacesToZero
            // 
            this.checkBoxSpacesToZero.AccessibleDescription = resources.GetString("checkBoxSpacesToZero.AccessibleDescription");
            this.checkBoxSpacesToZero.AccessibleName = resources.GetString("checkBoxSpacesToZero.AccessibleName");
            this.checkBoxSpacesToZero.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxSpacesToZero.Anchor")));
            this.checkBoxSpacesToZero.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxSpacesToZero.Appearance")));
            this.checkBoxSpacesToZero.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxSpacesToZero.BackgroundImage")));
            this.checkBoxSpacesToZero.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.CheckAlign")));
            this.checkBoxSpacesToZero.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxSpacesToZero.Dock")));
            this.checkBoxSpacesToZero.Enabled = ((bool)(resources.GetObject("checkBoxSpacesToZero.Enabled")));
            this.checkBoxSpacesToZero.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxSpacesToZero.FlatStyle")));
            this.checkBoxSpacesToZero.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxSpacesToZero.Font")));
            this.checkBoxSpacesToZero.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxSpacesToZero.Image")));
            this.checkBoxSpacesToZero.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.ImageAlign")));
            this.checkBoxSpacesToZero.ImageIndex = ((int)(resources.GetObject("checkBoxSpacesToZero.ImageIndex")));
            this.checkBoxSpacesToZero.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxSpacesToZero.ImeMode")));
            this.checkBoxSpacesToZero.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxSpacesToZero.Location")));
            this.checkBoxSpacesToZero.Name = "checkBoxSpacesToZero";
            this.checkBoxSpacesToZero.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxSpacesToZero.RightToLeft")));
            this.checkBoxSpacesToZero.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxSpacesToZero.Size")));
            this.checkBoxSpacesToZero.TabIndex = ((int)(resources.GetObject("checkBoxSpacesToZero.TabIndex")));
            this.checkBoxSpacesToZero.Text = resources.GetString("checkBoxSpacesToZero.Text");
            this.checkBoxSpacesToZero.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxSpacesToZero.TextAlign")));
            this.checkBoxSpacesToZero.Visible = ((bool)(resources.GetObject("checkBoxSpacesToZero.Visible")));
            //
            // groupBoxByValue
            //
            this.groupBoxByValue.AccessibleDescription = resources.GetString("groupBoxByValue.AccessibleDescription");
            this.groupBoxByValue.AccessibleName = resources.GetString("groupBoxByValue.AccessibleName");
            this.groupBoxByValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxByValue.Anchor")));
            this.groupBoxByValue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxByValue.BackgroundImage")));
            this.groupBoxByValue.Controls.Add(this.numericUpDownValuesStep);
            this.groupBoxByValue.Controls.Add(this.labelValuesStep);
            this.groupBoxByValue.Controls.Add(this.labelNumberOfValues);
            this.groupBoxByValue.Controls.Add(this.numericUpDownNumberOfValues);
            this.groupBoxByValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxByValue.Dock")));
            this.groupBoxByValue.Enabled = ((bool)(resources.GetObject("groupBoxByValue.Enabled")));
            this.groupBoxByValue.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxByValue.Font")));
            this.groupBoxByValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxByValue.ImeMode")));
            this.groupBoxByValue.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxByValue.Location")));
            this.groupBoxByValue.Name = "groupBoxByValue";
            this.groupBoxByValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxByValue.RightToLeft")));
            this.groupBoxByValue.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxByValue.Size")));
            this.groupBoxByValue.TabIndex = ((int)(resources.GetObject("groupBoxByValue.TabIndex")));
            this.groupBoxByValue.TabStop = false;
            this.groupBoxByValue.Text = resources.GetString("groupBoxByValue.Text");
            this.groupBoxByValue.Visible = ((bool)(resources.GetObject("groupBoxByValue.Visible")));
            // 
            // numericUpDownValuesStep
            // 
            this.numericUpDownValuesStep.AccessibleDescription = resources.GetString("numericUpDownValuesStep.AccessibleDescription");
            this.numericUpDownValuesStep.AccessibleName = resources.GetString("numericUpDownValuesStep.AccessibleName");
            this.numericUpDownValuesStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownValuesStep.Anchor")));
            this.numericUpDownValuesStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownValuesStep.Dock")));
            this.numericUpDownValuesStep.Enabled = ((bool)(resources.GetObject("numericUpDownValuesStep.Enabled")));
            this.numericUpDownValuesStep.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownValuesStep.Font")));
            this.numericUpDownValuesStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownValuesStep.ImeMode")));
            this.numericUpDownValuesStep.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownValuesStep.Location")));
            this.numericUpDownValuesStep.Maximum = new decimal(new int[] {
                                                                             99999,
                                                                             0,
                                                                             0,
                                                                             0});
            this.numericUpDownValuesStep.Minimum = new decimal(new int[] {
                                                                             1,
                                                                             0,
                                                                             0,
                                                                             0});
            this.numericUpDownValuesStep.Name = "numericUpDownValuesStep";
            this.numericUpDownValuesStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownValuesStep.RightToLeft")));
            this.numericUpDownValuesStep.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownValuesStep.Size")));
            this.numericUpDownValuesStep.TabIndex = ((int)(resources.GetObject("numericUpDownValuesStep.TabIndex")));
            this.numericUpDownValuesStep.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownValuesStep.TextAlign")));
            this.numericUpDownValuesStep.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownValuesStep.ThousandsSeparator")));
            this.numericUpDownValuesStep.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownValuesStep.UpDownAlign")));
            this.numericUpDownValuesStep.Value = new decimal(new int[] {
                                                                           1,
                                                                           0,
                                                                           0,
                                                                           0});
            this.numericUpDownValuesStep.Visible = ((bool)(resources.GetObject("numericUpDownValuesStep.Visible")));
            // 
            // labelValuesStep
            // 
            this.labelValuesStep.AccessibleDescription = resources.GetString("labelValuesStep.AccessibleDescription");
            this.labelValuesStep.AccessibleName = resources.GetString("labelValuesStep.AccessibleName");
            this.labelValuesStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelValuesStep.Anchor")));
            this.labelValuesStep.AutoSize = ((bool)(resources.GetObject("labelValuesStep.AutoSize")));
            this.labelValuesStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelValuesStep.Dock")));
            this.labelValuesStep.Enabled = ((bool)(resources.GetObject("labelValuesStep.Enabled")));
            this.labelValuesStep.Font = ((System.Drawing.Font)(resources.GetObject("labelValuesStep.Font")));
            this.labelValuesStep.Image = ((System.Drawing.Image)(resources.GetObject("labelValuesStep.Image")));
            this.labelValuesStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValuesStep.ImageAlign")));
            this.labelValuesStep.ImageIndex = ((int)(resources.GetObject("labelValuesStep.ImageIndex")));
            this.labelValuesStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelValuesStep.ImeMode")));
            this.labelValuesStep.Location = ((System.Drawing.Point)(resources.GetObject("labelValuesStep.Location")));
            this.labelValuesStep.Name = "labelValuesStep";
            this.labelValuesStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelValuesStep.RightToLeft")));
            this.labelValuesStep.Size = ((System.Drawing.Size)(resources.GetObject("labelValuesStep.Size")));
            this.labelValuesStep.TabIndex = ((int)(resources.GetObject("labelValuesStep.TabIndex")));
            this.labelValuesStep.Text = resources.GetString("labelValuesStep.Text");
            this.labelValuesStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValuesStep.TextAlign")));
            this.labelValuesStep.Visible = ((bool)(resources.GetObject("labelValuesStep.Visible")));
            // 
            // labelNumberOfValues
            // 
            this.labelNumberOfValues.AccessibleDescription = resources.GetString("labelNumberOfValues.AccessibleDescription");
            this.labelNumberOfValues.AccessibleName = resources.GetString("labelNumberOfValues.AccessibleName");
            this.labelNumberOfValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNumberOfValues.Anchor")));
            this.labelNumberOfValues.AutoSize = ((bool)(resources.GetObject("labelNumberOfValues.AutoSize")));
            this.labelNumberOfValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNumberOfValues.Dock")));
            this.labelNumberOfValues.Enabled = ((bool)(resources.GetObject("labelNumberOfValues.Enabled")));
            this.labelNumberOfValues.Font = ((System.Drawing.Font)(resources.GetObject("labelNumberOfValues.Font")));
            this.labelNumberOfValues.Image = ((System.Drawing.Image)(resources.GetObject("labelNumberOfValues.Image")));
            this.labelNumberOfValues.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfValues.ImageAlign")));
            this.labelNumberOfValues.ImageIndex = ((int)(resources.GetObject("labelNumberOfValues.ImageIndex")));
            this.labelNumberOfValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNumberOfValues.ImeMode")));
            this.labelNumberOfValues.Location = ((System.Drawing.Point)(resources.GetObject("labelNumberOfValues.Location")));
            this.labelNumberOfValues.Name = "labelNumberOfValues";
            this.labelNumberOfValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNumberOfValues.RightToLeft")));
            this.labelNumberOfValues.Size = ((System.Drawing.Size)(resources.GetObject("labelNumberOfValues.Size")));
            this.labelNumberOfValues.TabIndex = ((int)(resources.GetObject("labelNumberOfValues.TabIndex")));
            this.labelNumberOfValues.Text = resources.GetString("labelNumberOfValues.Text");
            this.labelNumberOfValues.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNumberOfValues.TextAlign")));
            this.labelNumberOfValues.Visible = ((bool)(resources.GetObject("labelNumberOfValues.Visible")));
            // 
            // numericUpDownNumberOfValues
            // 
            this.numericUpDownNumberOfValues.AccessibleDescription = resources.GetString("numericUpDownNumberOfValues.AccessibleDescription");
            this.numericUpDownNumberOfValues.AccessibleName = resources.GetString("numericUpDownNumberOfValues.AccessibleName");
            this.numericUpDownNumberOfValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownNumberOfValues.Anchor")));
            this.numericUpDownNumberOfValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownNumberOfValues.Dock")));
            this.numericUpDownNumberOfValues.Enabled = ((bool)(resources.GetObject("numericUpDownNumberOfValues.Enabled")));
            this.numericUpDownNumberOfValues.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownNumberOfValues.Font")));
            this.numericUpDownNumberOfValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownNumberOfValues.ImeMode")));
            this.numericUpDownNumberOfValues.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownNumberOfValues.Location")));
            this.numericUpDownNumberOfValues.Maximum = new decimal(new int[] {
                                                                                 99999,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.numericUpDownNumberOfValues.Minimum = new decimal(new int[] {
                                                                                 1,
                                                                                 0,
                                                                                 0,
                                                                                 0});
            this.numericUpDownNumberOfValues.Name = "numericUpDownNumberOfValues";
            this.numericUpDownNumberOfValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownNumberOfValues.RightToLeft")));
            this.numericUpDownNumberOfValues.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownNumberOfValues.Size")));
            this.numericUpDownNumberOfValues.TabIndex = ((int)(resources.GetObject("numericUpDownNumberOfValues.TabIndex")));
            this.numericUpDownNumberOfValues.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownNumberOfValues.TextAlign")));
            this.numericUpDownNumberOfValues.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownNumberOfValues.ThousandsSeparator")));
            this.numericUpDownNumberOfValues.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownNumberOfValues.UpDownAlign")));
            this.numericUpDownNumberOfValues.Value = new decimal(new int[] {
                                                                               1,
                                                                               0,
                                                                               0,
                                                                               0});
            this.numericUpDownNumberOfValues.Visible = ((bool)(resources.GetObject("numericUpDownNumberOfValues.Visible")));
            // 
            // numericUpDownOccurStep
            // 
            this.numericUpDownOccurStep.AccessibleDescription = resources.GetString("numericUpDownOccurStep.AccessibleDescription");
            this.numericUpDownOccurStep.AccessibleName = resources.GetString("numericUpDownOccurStep.AccessibleName");
            this.numericUpDownOccurStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownOccurStep.Anchor")));
            this.numericUpDownOccurStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownOccurStep.Dock")));
            this.numericUpDownOccurStep.Enabled = ((bool)(resources.GetObject("numericUpDownOccurStep.Enabled")));
            this.numericUpDownOccurStep.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownOccurStep.Font")));
            this.numericUpDownOccurStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownOccurStep.ImeMode")));
            this.numericUpDownOccurStep.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownOccurStep.Location")));
            this.numericUpDownOccurStep.Maximum = new decimal(new int[] {
                                                                            99999,
                                                                            0,
                                                                            0,
                                                                            0});
            this.numericUpDownOccurStep.Name = "numericUpDownOccurStep";
            this.numericUpDownOccurStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownOccurStep.RightToLeft")));
            this.numericUpDownOccurStep.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownOccurStep.Size")));
            this.numericUpDownOccurStep.TabIndex = ((int)(resources.GetObject("numericUpDownOccurStep.TabIndex")));
            this.numericUpDownOccurStep.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownOccurStep.TextAlign")));
            this.numericUpDownOccurStep.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownOccurStep.ThousandsSeparator")));
            this.numericUpDownOccurStep.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownOccurStep.UpDownAlign")));
            this.numericUpDownOccurStep.Value = new decimal(new int[] {
                                                                          1,
                                                                          0,
                                                                          0,
                                                                          0});
            this.numericUpDownOccurStep.Visible = ((bool)(resources.GetObject("numericUpDownOccurStep.Visible")));
            // 
            // labelOccurStep
            // 
            this.labelOccurStep.AccessibleDescription = resources.GetString("labelOccurStep.AccessibleDescription");
            this.labelOccurStep.AccessibleName = resources.GetString("labelOccurStep.AccessibleName");
            this.labelOccurStep.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelOccurStep.Anchor")));
            this.labelOccurStep.AutoSize = ((bool)(resources.GetObject("labelOccurStep.AutoSize")));
            this.labelOccurStep.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelOccurStep.Dock")));
            this.labelOccurStep.Enabled = ((bool)(resources.GetObject("labelOccurStep.Enabled")));
            this.labelOccurStep.Font = ((System.Drawing.Font)(resources.GetObject("labelOccurStep.Font")));
            this.labelOccurStep.Image = ((System.Drawing.Image)(resources.GetObject("labelOccurStep.Image")));
            this.labelOccurStep.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOccurStep.ImageAlign")));
            this.labelOccurStep.ImageIndex = ((int)(resources.GetObject("labelOccurStep.ImageIndex")));
            this.labelOccurStep.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelOccurStep.ImeMode")));
            this.labelOccurStep.Location = ((System.Drawing.Point)(resources.GetObject("labelOccurStep.Location")));
            this.labelOccurStep.Name = "labelOccurStep";
            this.labelOccurStep.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelOccurStep.RightToLeft")));
            this.labelOccurStep.Size = ((System.Drawing.Size)(resources.GetObject("labelOccurStep.Size")));
            this.labelOccurStep.TabIndex = ((int)(resources.GetObject("labelOccurStep.TabIndex")));
            this.labelOccurStep.Text = resources.GetString("labelOccurStep.Text");
            this.labelOccurStep.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelOccurStep.TextAlign")));
            this.labelOccurStep.Visible = ((bool)(resources.GetObject("labelOccurStep.Visible")));
            // 
            // FFunctionImportCsvDlg
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.groupBoxByValue);
            this.Controls.Add(this.checkBoxSpacesToZero);
            this.Controls.Add(this.labelOccurStep);
            this.Controls.Add(this.groupBoxRecords);
            this.Controls.Add(this.groupBoxMultiResponses);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.numericUpDownOccurStep);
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
            this.Name = "FFunctionImportCsvDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FFunctionImportCsvDlg_Load);
            this.groupBoxMultiResponses.ResumeLayout(false);
            this.groupBoxRecords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownField)).EndInit();
            this.groupBoxByValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValuesStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOccurStep)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion Designer generated methods
        /// <summary>
        /// Required by SDBListViewButtonEditorDlg. Displays the component and its
        /// properties.
        /// </summary>
        /// <param name="v">
        /// Object to edit.
        /// </param>
        /// <returns>
        /// The dialog result.
        /// </returns>
        public override System.Windows.Forms.DialogResult Display(object v)
        {
            // The argument must be an SDBListViewItemWrapper whose data is an SDBVariable,
            // otherwise the cast throws InvalidCastException.
            this.m_variable = (SDBVariable)((SDBListViewItemWrapper)v).data;
            return base.ShowDialog();
        }

        /// <summary>
        /// Method to get the informations for the function import csv from the study.
        /// </summary>
        /// <param name="index"> index of the import link to select in comboBoxImportLinks.SelectedIndex
        /// </param>
        private void LoadLinks(int index)
        {
            foreach (SDBImportLink link in m_variable.study.ImportLinks)
            {
                // displays a link only if the link is linked with a csv file
                bool sameDim = false;
                bool integrity = true;
                bool done = false;
                foreach (SDBExternalKey extKey in link.ExternalKeys)
                {
                    // Only the first key's type is tested, and done stops the loop after one pass,
                    // so only the first key's variable is checked for level and dimension.
                    if (link.ExternalKeys[0].GetType().Name != "SDBExternalCsvKey" || done)
                    {
                        break;
                    }
                    else
                    {
                        done = true;
                        // The name is recorded before the compatibility checks, which is why
                        // m_linkName also holds links that never reach the combo box.
                        m_linkName.Add(link.Name);
                        SDBVariable linkvar = m_variable.study.GetVariable(extKey.Variable);
                        // checks that the level of the relevant variable is the same or
                        // lower than the variable's level
                        if (linkvar.level <= m_variable.level || !m_variable.study.hasLevels)
                        {
                            // Example with this variable at dimension 3: a key variable of
                            // dimension 3 is accepted with sameDim true, dimension 1 is accepted
                            // with sameDim false, and dimension 2 is rejected. A key variable of
                            // dimension 2 against a variable of dimension 1 is also rejected.
                            if ((linkvar.dimension != m_variable.dimension && m_variable.dimension > 1 && linkvar.dimension > 1)
                                || (linkvar.dimension > 1 && m_variable.dimension == 1))
                            {
                                integrity = false;
                                break;
                            }
                            else if (linkvar.dimension == m_variable.dimension && m_variable.dimension > 1 && linkvar.dimension > 1)
                            {
                                sameDim = true;
                            }
                        }
                        else
                        {
                            // The key variable sits at a higher level than this variable in a
                            // study that has levels, so the link is rejected.
                            integrity = false;
                            break;
                        }
                    }
                }
                // displays a link only if its external key has a dimension compatible
                // with the field to import
                if (integrity && link.ExternalKeys[0].GetType().Name == "SDBExternalCsvKey")
                {
                    // The item and its flag are added together so combo indices and m_dimLink
                    // indices stay aligned.
                    comboBoxImportLinks.Items.Add(link.Name);
                    m_dimLink.Add(sameDim);
                }
            }
            // A variable of dimension 1 has no occurrences to step through, so the occurrence step
            // controls are disabled.
            if (m_variable.dimension == 1)
            {
                this.labelOccurStep.Enabled = false;
                this.numericUpDownOccurStep.Enabled = false;
            }
            // The saved index points into m_linkName and is mapped to a combo position by name. A
            // rejected link or an out-of-range index gives -1 and leaves nothing selected.
            int comboIndex = (index >= 0 && index < m_linkName.Count) ? comboBoxImportLinks.Items.IndexOf(m_linkName[index]) : -1;
            if (comboIndex >= 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, which applies the sameDim
                // lock on the occurrence step.
                comboBoxImportLinks.SelectedIndex = comboIndex;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Event handler for the loading of the dialog.
        /// </summary>
        /// <param name="sender">
        /// The <see cref="System.Object"/> that generated the event.
        /// </param>
        /// <param name="e">
        /// The details of the event.
        /// </param>
        private void FFunctionImportCsvDlg_Load(object sender, System.EventArgs e)
        {
            // With no import links the dialog closes before any transaction is opened, so there is
            // nothing to roll back.
            if (this.m_variable.study.ImportLinks.Count == 0)
            {
                this.Close();
                return;
            }
            bool runChanged = false;
            this.m_variable.StartTransaction();
            m_transactionOpen = true;

            if (this.m_variable.run != null)
            {
                // When a run exists, the saved settings are read back into the controls.
                runChanged = true;
                // already run => then loads the parameters
                // retrieves the link, the field, the space to zero boolean
                int alreadySelectedLink = ((SDBFunctionImportCsv)m_variable.run).ImportCsvLinkIndex;
                // The run is cast to SDBFunctionImportCsv, so an existing function of another type
                // would throw here.
                if (-1 != alreadySelectedLink)
                {
                    m_initialIndex = alreadySelectedLink;
                }
            }
            // Links load before Field and OccurStep are restored, so the saved OccurStep
            // overwrites the 0 the selection handler may have set.
            LoadLinks(m_initialIndex);

            // fills the fields in the dialogs with the former informations
            if (runChanged)
            {
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum;
                // the Field box accepts only 1 to 99999.
                numericUpDownField.Value = ((SDBFunctionImportCsv)m_variable.run).Field;
                numericUpDownOccurStep.Value = ((SDBFunctionImportCsv)m_variable.run).OccurStep;
            }
            // A non-multiple variable uses neither the value nor the rank settings, so both groups
            // are disabled.
            if (EVariableType.MULTIPLE != this.m_variable.type)
            {
                this.groupBoxMultiResponses.Enabled = false;
                this.groupBoxByValue.Enabled = false;
                this.checkBoxSpacesToZero.Enabled = true;
            }
            else if (runChanged && ((SDBFunctionImportCsv)this.m_variable.run).ByValue)
            {
                this.radioButtonValue.Checked = true;
                this.numericUpDownNumberOfValues.Value = ((SDBFunctionImportCsv)this.m_variable.run).NbValues;
                this.numericUpDownValuesStep.Value = ((SDBFunctionImportCsv)this.m_variable.run).ValueStep;
                // In either multiple-response mode the spaces-to-zero option is disabled.
                this.checkBoxSpacesToZero.Enabled = false;
            }
            else if (runChanged && !((SDBFunctionImportCsv)this.m_variable.run).ByValue)
            {
                this.radioButtonRank.Checked = true;
                this.numericUpDownNumberOfValues.Value = ((SDBFunctionImportCsv)this.m_variable.run).NbValues;
                this.numericUpDownNumberOfValues.Enabled = false;
                this.numericUpDownValuesStep.Enabled = false;
                this.labelValuesStep.Enabled = false;
                this.checkBoxSpacesToZero.Enabled = false;
            }
            // For text and base variables the return also skips restoring the saved spaces-to-zero
            // flag.
            if (EVariableType.TEXT == this.m_variable.type || EVariableType.BASE == this.m_variable.type)
            {
                // for text variables checkBoxSpacesToZero is disabled
                this.checkBoxSpacesToZero.Enabled = false;
                return;
            }
            // restores the recorded space to zero setting
            if (runChanged) this.checkBoxSpacesToZero.Checked = ((SDBFunctionImportCsv)this.m_variable.run).SpaceToZero;
        }

        /// <summary>
        /// Neither radio handler reads Checked, so each one runs both when its button is checked
        /// and when it is unchecked.
        /// </summary>
        private void radioButtonValue_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownNumberOfValues.Enabled = true;
            this.numericUpDownValuesStep.Enabled = true;
            this.labelValuesStep.Enabled = true;
        }

        private void radioButtonRank_CheckedChanged(object sender, System.EventArgs e)
        {
            this.numericUpDownNumberOfValues.Enabled = false;
            this.numericUpDownValuesStep.Enabled = false;
            this.labelValuesStep.Enabled = false;
        }

        // cancel button clicked
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            // The flag is cleared so the Closed handler that follows does not roll back a second
            // time.
            this.m_variable.Rollback();
            m_transactionOpen = false;
            this.Close();
        }

        // window closed without OK or Cancel
        private void FFunctionImportCsvDlg_Closed(object sender, System.EventArgs e)
        {
            // A result of OK means buttonOk_Click already committed, so only other closes with an
            // open transaction roll back.
            if (m_transactionOpen && DialogResult != DialogResult.OK)
            {
                this.m_variable.Rollback();
                m_transactionOpen = false;
            }
        }

        // ok button clicked
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // update the import function with the new values
            // creates a new import from a csv function
            this.m_variable.run = SDBFunction.newFunction(EFunctionType.IMPORTCSV, this.m_variable);
            ((SDBFunctionImportCsv)this.m_variable.run).Field = (int)numericUpDownField.Value;
            ((SDBFunctionImportCsv)this.m_variable.run).NbValues = (int)numericUpDownNumberOfValues.Value;
            ((SDBFunctionImportCsv)this.m_variable.run).SpaceToZero = checkBoxSpacesToZero.Checked;
            ((SDBFunctionImportCsv)this.m_variable.run).OccurStep = (int)numericUpDownOccurStep.Value;
            ((SDBFunctionImportCsv)this.m_variable.run).ByValue = radioButtonValue.Checked;
            ((SDBFunctionImportCsv)this.m_variable.run).ValueStep = (int)numericUpDownValuesStep.Value;
            ((SDBFunctionImportCsv)this.m_variable.run).ImportCsvLinkIndex = comboBoxImportLinks.SelectedIndex >= 0 ? m_linkName.IndexOf(comboBoxImportLinks.Items[comboBoxImportLinks.SelectedIndex]) : -1;
            // The size always takes the number-of-values box, even when it is disabled. For a
            // non-multiple variable with no saved function, this is the designer default of 1.
            this.m_variable.size = (int)numericUpDownNumberOfValues.Value;
            // Commit runs only after every field of the new function is set. The stored link index
            // is a position in m_linkName, which is how LoadLinks reads it back.
            this.m_variable.Commit();
            m_transactionOpen = false;
            this.Close();
        }

        private void comboBoxImportLinks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.m_variable.dimension > 1)
            {
                // The combo index lines up with m_dimLink because LoadLinks adds each item and its
                // flag together.
                bool sameDim = (bool)m_dimLink[comboBoxImportLinks.SelectedIndex];
                if (sameDim)
                {
                    this.labelOccurStep.Enabled = false;
                    this.numericUpDownOccurStep.Enabled = false;
                    // A matching dimension needs no occurrence step, so it is forced to 0, which
                    // the box allows because its Minimum is left at the default of 0.
                    this.numericUpDownOccurStep.Value = 0;
                }
                else
                {
                    // Re-enabling keeps whatever value the box already held.
                    this.labelOccurStep.Enabled = true;
                    this.numericUpDownOccurStep.Enabled = true;
                }
            }
        }
        #endregion
    }
}
