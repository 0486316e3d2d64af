/*
 * A modal editor dialog sets up an input function on a study variable. Display takes the variable
 * from the list item and shows the form. Load opens a transaction on it, copies any existing
 * SDBFunctionInput settings into the controls, and enables or disables controls by the variable's
 * dimension and type and by whether the study has record types. OK builds a fresh input function
 * from every control, sets the variable size and commits. Cancel, or closing without OK, rolls
 * back. m_transactionOpen makes sure the transaction ends exactly once.
 */
namespace Sytaria.Study {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    using System.Text.RegularExpressions;
    using SDBListView;
    using Sytaria.Study;
    using Sytaria.Functions;
    using Sytaria.Misc;
    using Sytaria.Utils;

    public class FFunctionInputDlg : SDBListViewButtonEditorDlg {
        private Button buttonOk;
        private Button buttonCancel;
        private RadioButton radioButtonValue;
        private RadioButton radioButtonRank;
        private GroupBox groupBoxRecords;
        private Label labelRecordTypes;
        private Label labelRecordsFrom;
        private CheckBox checkBoxSpacesToZero;
        private GroupBox groupBoxByValue;
        private Label labelValuesStep;
        private Label labelNumberOfValues;
        /// <summary>
        /// Edited variable. The constructor takes it from the base class's m_object, and Display
        /// replaces it with the list item's data before the form is shown.
        /// </summary>
        private SDBVariable m_variable;
        private TextBox textBoxRecordTypes;
        private NumericUpDown numericUpDownNumberOfValues;
        private NumericUpDown numericUpDownValuesStep;
        private Label labelOccurStep;
        private NumericUpDown numericUpDownOccurStep;
        private NumericUpDown numericUpDownFrom;
        private Label labelRecordsTo;
        private NumericUpDown numericUpDownTo;
        private GroupBox groupBoxMultiResponses;
        /// <summary>
        /// True from Load's StartTransaction until Commit or Rollback. The Closed handler checks it
        /// so that it does not roll back a transaction that OK or Cancel has already ended.
        /// </summary>
        private bool m_transactionOpen = false;

        private System.ComponentModel.Container components = null;

        public FFunctionInputDlg() {
            InitializeComponent();
            this.Closed += new System.EventHandler(this.FFunctionInputDlg_Closed);
            m_variable = (SDBVariable)m_object;
        }

        protected override void Dispose( bool disposing ) {
            if ( disposing )
                if(components != null)
                {
                    components.Dispose();
                }
            base.Dispose( disposing );
        }

        #region Designer generated code
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionInputDlg));
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.groupBoxMultiResponses = new System.Windows.Forms.GroupBox();
            this.radioButtonRank = new System.Windows.Forms.RadioButton();
            this.radioButtonValue = new System.Windows.Forms.RadioButton();
            this.groupBoxRecords = new System.Windows.Forms.GroupBox();
            this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
            this.labelRecordsTo = new System.Windows.Forms.Label();
            this.labelRecordsFrom = new System.Windows.Forms.Label();
            this.textBoxRecordTypes = new System.Windows.Forms.TextBox();
            this.labelRecordTypes = new System.Windows.Forms.Label();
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
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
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
            this.groupBoxRecords.Controls.Add(this.numericUpDownFrom);
            this.groupBoxRecords.Controls.Add(this.numericUpDownTo);
            this.groupBoxRecords.Controls.Add(this.labelRecordsTo);
            this.groupBoxRecords.Controls.Add(this.labelRecordsFrom);
            this.groupBoxRecords.Controls.Add(this.textBoxRecordTypes);
            this.groupBoxRecords.Controls.Add(this.labelRecordTypes);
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
            // numericUpDownFrom
            // 
            this.numericUpDownFrom.AccessibleDescription = resources.GetString("numericUpDownFrom.AccessibleDescription");
            this.numericUpDownFrom.AccessibleName = resources.GetString("numericUpDownFrom.AccessibleName");
            this.numericUpDownFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownFrom.Anchor")));
            this.numericUpDownFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownFrom.Dock")));
            this.numericUpDownFrom.Enabled = ((bool)(resources.GetObject("numericUpDownFrom.Enabled")));
            this.numericUpDownFrom.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownFrom.Font")));
            this.numericUpDownFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownFrom.ImeMode")));
            this.numericUpDownFrom.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownFrom.Location")));
            this.numericUpDownFrom.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownFrom.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFrom.Name = "numericUpDownFrom";
            this.numericUpDownFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownFrom.RightToLeft")));
            this.numericUpDownFrom.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownFrom.Size")));
            this.numericUpDownFrom.TabIndex = ((int)(resources.GetObject("numericUpDownFrom.TabIndex")));
            this.numericUpDownFrom.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownFrom.TextAlign")));
            this.numericUpDownFrom.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownFrom.ThousandsSeparator")));
            this.numericUpDownFrom.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownFrom.UpDownAlign")));
            this.numericUpDownFrom.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownFrom.Visible = ((bool)(resources.GetObject("numericUpDownFrom.Visible")));
            this.numericUpDownFrom.ValueChanged += new System.EventHandler(this.numericUpDownFrom_ValueChanged);
            // 
            // numericUpDownTo
            // 
            this.numericUpDownTo.AccessibleDescription = resources.GetString("numericUpDownTo.AccessibleDescription");
            this.numericUpDownTo.AccessibleName = resources.GetString("numericUpDownTo.AccessibleName");
            this.numericUpDownTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownTo.Anchor")));
            this.numericUpDownTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownTo.Dock")));
            this.numericUpDownTo.Enabled = ((bool)(resources.GetObject("numericUpDownTo.Enabled")));
            this.numericUpDownTo.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownTo.Font")));
            this.numericUpDownTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownTo.ImeMode")));
            this.numericUpDownTo.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownTo.Location")));
            this.numericUpDownTo.Maximum = new decimal(new int[] {
            99999,
            0,
            0,
            0});
            this.numericUpDownTo.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTo.Name = "numericUpDownTo";
            this.numericUpDownTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownTo.RightToLeft")));
            this.numericUpDownTo.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownTo.Size")));
            this.numericUpDownTo.TabIndex = ((int)(resources.GetObject("numericUpDownTo.TabIndex")));
            this.numericUpDownTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownTo.TextAlign")));
            this.numericUpDownTo.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownTo.ThousandsSeparator")));
            this.numericUpDownTo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownTo.UpDownAlign")));
            this.numericUpDownTo.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTo.Visible = ((bool)(resources.GetObject("numericUpDownTo.Visible")));
            this.numericUpDownTo.ValueChanged += new System.EventHandler(this.numericUpDownTo_ValueChanged);
            // 
            // labelRecordsTo
            // 
            this.labelRecordsTo.AccessibleDescription = resources.GetString("labelRecordsTo.AccessibleDescription");
            this.labelRecordsTo.AccessibleName = resources.GetString("labelRecordsTo.AccessibleName");
            this.labelRecordsTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordsTo.Anchor")));
            this.labelRecordsTo.AutoSize = ((bool)(resources.GetObject("labelRecordsTo.AutoSize")));
            this.labelRecordsTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordsTo.Dock")));
            this.labelRecordsTo.Enabled = ((bool)(resources.GetObject("labelRecordsTo.Enabled")));
            this.labelRecordsTo.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordsTo.Font")));
            this.labelRecordsTo.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordsTo.Image")));
            this.labelRecordsTo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsTo.ImageAlign")));
            this.labelRecordsTo.ImageIndex = ((int)(resources.GetObject("labelRecordsTo.ImageIndex")));
            this.labelRecordsTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordsTo.ImeMode")));
            this.labelRecordsTo.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordsTo.Location")));
            this.labelRecordsTo.Name = "labelRecordsTo";
            this.labelRecordsTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordsTo.RightToLeft")));
            this.labelRecordsTo.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordsTo.Size")));
            this.labelRecordsTo.TabIndex = ((int)(resources.GetObject("labelRecordsTo.TabIndex")));
            this.labelRecordsTo.Text = resources.GetString("labelRecordsTo.Text");
            this.labelRecordsTo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsTo.TextAlign")));
            this.labelRecordsTo.Visible = ((bool)(resources.GetObject("labelRecordsTo.Visible")));
            // 
            // labelRecordsFrom
            // 
            this.labelRecordsFrom.AccessibleDescription = resources.GetString("labelRecordsFrom.AccessibleDescription");
            this.labelRecordsFrom.AccessibleName = resources.GetString("labelRecordsFrom.AccessibleName");
            this.labelRecordsFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordsFrom.Anchor")));
            this.labelRecordsFrom.AutoSize = ((bool)(resources.GetObject("labelRecordsFrom.AutoSize")));
            this.labelRecordsFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordsFrom.Dock")));
            this.labelRecordsFrom.Enabled = ((bool)(resources.GetObject("labelRecordsFrom.Enabled")));
            this.labelRecordsFrom.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordsFrom.Font")));
            this.labelRecordsFrom.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordsFrom.Image")));
            this.labelRecordsFrom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsFrom.ImageAlign")));
            this.labelRecordsFrom.ImageIndex = ((int)(resources.GetObject("labelRecordsFrom.ImageIndex")));
            this.labelRecordsFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordsFrom.ImeMode")));
            this.labelRecordsFrom.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordsFrom.Location")));
            this.labelRecordsFrom.Name = "labelRecordsFrom";
            this.labelRecordsFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordsFrom.RightToLeft")));
            this.labelRecordsFrom.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordsFrom.Size")));
            this.labelRecordsFrom.TabIndex = ((int)(resources.GetObject("labelRecordsFrom.TabIndex")));
            this.labelRecordsFrom.Text = resources.GetString("labelRecordsFrom.Text");
            this.labelRecordsFrom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsFrom.TextAlign")));
            this.labelRecordsFrom.Visible = ((bool)(resources.GetObject("labelRecordsFrom.Visible")));
            // 
            // textBoxRecordTypes
            // 
            this.textBoxRecordTypes.AccessibleDescription = resources.GetString("textBoxRecordTypes.AccessibleDescription");
            this.textBoxRecordTypes.AccessibleName = resources.GetString("textBoxRecordTypes.AccessibleName");
            this.textBoxRecordTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxRecordTypes.Anchor")));
            this.textBoxRecordTypes.AutoSize = ((bool)(resources.GetObject("textBoxRecordTypes.AutoSize")));
            this.textBoxRecordTypes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxRecordTypes.BackgroundImage")));
            this.textBoxRecordTypes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxRecordTypes.Dock")));
            this.textBoxRecordTypes.Enabled = ((bool)(resources.GetObject("textBoxRecordTypes.Enabled")));
            this.textBoxRecordTypes.Font = ((System.Drawing.Font)(resources.GetObject("textBoxRecordTypes.Font")));
            this.textBoxRecordTypes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxRecordTypes.ImeMode")));
            this.textBoxRecordTypes.Location = ((System.Drawing.Point)(resources.GetObject("textBoxRecordTypes.Location")));
            this.textBoxRecordTypes.MaxLength = ((int)(resources.GetObject("textBoxRecordTypes.MaxLength")));
            this.textBoxRecordTypes.Multiline = ((bool)(resources.GetObject("textBoxRecordTypes.Multiline")));
            this.textBoxRecordTypes.Name = "textBoxRecordTypes";
            this.textBoxRecordTypes.PasswordChar = ((char)(resources.GetObject("textBoxRecordTypes.PasswordChar")));
            this.textBoxRecordTypes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxRecordTypes.RightToLeft")));
            this.textBoxRecordTypes.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxRecordTypes.ScrollBars")));
            this.textBoxRecordTypes.Size = ((System.Drawing.Size)(resources.GetObject("textBoxRecordTypes.Size")));
            this.textBoxRecordTypes.TabIndex = ((int)(resources.GetObject("textBoxRecordTypes.TabIndex")));
            this.textBoxRecordTypes.Text = resources.GetString("textBoxRecordTypes.Text");
            this.textBoxRecordTypes.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxRecordTypes.TextAlign")));
            this.textBoxRecordTypes.Visible = ((bool)(resources.GetObject("textBoxRecordTypes.Visible")));
            this.textBoxRecordTypes.WordWrap = ((bool)(resources.GetObject("textBoxRecordTypes.WordWrap")));
            this.textBoxRecordTypes.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxRecordTypes_KeyPress);
            this.textBoxRecordTypes.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxRecordTypes_Validating);
            // 
            // labelRecordTypes
            // 
            this.labelRecordTypes.AccessibleDescription = resources.GetString("labelRecordTypes.AccessibleDescription");
            this.labelRecordTypes.AccessibleName = resources.GetString("labelRecordTypes.AccessibleName");
            this.labelRecordTypes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordTypes.Anchor")));
            this.labelRecordTypes.AutoSize = ((bool)(resources.GetObject("labelRecordTypes.AutoSize")));
            this.labelRecordTypes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordTypes.Dock")));
            this.labelRecordTypes.Enabled = ((bool)(resources.GetObject("labelRecordTypes.Enabled")));
            this.labelRecordTypes.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordTypes.Font")));
            this.labelRecordTypes.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordTypes.Image")));
            this.labelRecordTypes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordTypes.ImageAlign")));
            this.labelRecordTypes.ImageIndex = ((int)(resources.GetObject("labelRecordTypes.ImageIndex")));
            this.labelRecordTypes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordTypes.ImeMode")));
            this.labelRecordTypes.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordTypes.Location")));
            this.labelRecordTypes.Name = "labelRecordTypes";
            this.labelRecordTypes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordTypes.RightToLeft")));
            this.labelRecordTypes.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordTypes.Size")));
            this.labelRecordTypes.TabIndex = ((int)(resources.GetObject("labelRecordTypes.TabIndex")));
            this.labelRecordTypes.Text = resources.GetString("labelRecordTypes.Text");
            this.labelRecordTypes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordTypes.TextAlign")));
            this.labelRecordTypes.Visible = ((bool)(resources.GetObject("labelRecordTypes.Visible")));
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
            this.checkBoxSpacesToZero.CheckedChanged += new System.EventHandler(this.checkBoxSpacesToZero_CheckedChanged);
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
            this.groupBoxByValue.Enter += new System.EventHandler(this.groupBoxByValue_Enter);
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
            this.numericUpDownOccurStep.Minimum = new decimal(new int[] {
            1,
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
            this.labelOccurStep.Click += new System.EventHandler(this.labelOccurStep_Click);
            // 
            // FFunctionInputDlg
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
            this.Name = "FFunctionInputDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FFunctionInputDlg_Load);
            this.groupBoxMultiResponses.ResumeLayout(false);
            this.groupBoxRecords.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
            this.groupBoxByValue.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownValuesStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownNumberOfValues)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOccurStep)).EndInit();
            this.ResumeLayout(false);

        } // InitializeComponent
        #endregion

#region --- ISDBListViewItemEditor ---
        /// <summary>
        /// Stores the item's variable before ShowDialog, because the Load handler reads m_variable
        /// when the form first shows.
        /// </summary>
        public override DialogResult Display(System.Object v) {
            m_variable = (SDBVariable)((SDBListViewItemWrapper)v).data;
            return this.ShowDialog();
        }
#endregion --- ISDBListViewItemEditor ---

        private void FFunctionInputDlg_Load(object sender, System.EventArgs e) {
            bool bFunctionPresent=false;
            // The transaction opens before any control is changed, so that OK can commit and every
            // other exit can roll back.
            m_variable.StartTransaction();
            m_transactionOpen = true;
            if (m_variable.run!=null) {
                bFunctionPresent=true;
                // From is set before To because the From handler raises To to at least From.
                // Example: stored From 5, To 8 gives From=5, which pushes To from 1 to 5, then
                // To=8. Both handlers may also rewrite the values step, which is restored later in
                // the by-value branch. Values outside the 1 to 99999 range set in
                // InitializeComponent make NumericUpDown throw.
                numericUpDownFrom.Value = ((SDBFunctionInput)m_variable.run).From;
                numericUpDownTo.Value = ((SDBFunctionInput)m_variable.run).To;
            }
            // Dimension 0 or 1 leaves the occurrence step at its default of 1 and locks it.
            if(m_variable.dimension<=1) { // If a simple question
                numericUpDownOccurStep.Enabled = false;
                labelOccurStep.Enabled = false;
            } else {
                if(bFunctionPresent) numericUpDownOccurStep.Value = ((SDBFunctionInput)m_variable.run).OccurStep;
            }
            // For non-MULTIPLE variables both grouping boxes are locked and the spaces-to-zero box
            // is enabled here; the TEXT/BASE check further down can still disable it.
            if(EVariableType.MULTIPLE!=m_variable.type) { // If a simple question
                // Disabled the Group by Value and Group by Rank buttons
                groupBoxMultiResponses.Enabled = false;
                groupBoxByValue.Enabled = false;
                checkBoxSpacesToZero.Enabled=true;
            } 
            else {
                // ValueStep is assigned after From/To, so the span those handlers computed does
                // not replace the stored step. A MULTIPLE variable with no function keeps the
                // designer default, which is by-value checked.
                if(bFunctionPresent && ((SDBFunctionInput)m_variable.run).ByValue) {
                    radioButtonValue.Checked=true;
                    numericUpDownNumberOfValues.Value = ((SDBFunctionInput)m_variable.run).NbValues;
                    numericUpDownValuesStep.Value = ((SDBFunctionInput)m_variable.run).ValueStep;
                    checkBoxSpacesToZero.Enabled=false;
                }
                else if(bFunctionPresent && ! ((SDBFunctionInput)m_variable.run).ByValue) {
                    radioButtonRank.Checked=true;
                    groupBoxByValue.Enabled = false;
                    checkBoxSpacesToZero.Enabled=false;
                }
            }
            // A study with no record types gives the record-type filter nothing to match against,
            // so the field is locked.
            if(m_variable.study.RecordTypes.Count==0) {
                labelRecordTypes.Enabled=false;
                textBoxRecordTypes.Enabled=false;
            }
            else {
                if(bFunctionPresent) {
                    textBoxRecordTypes.Text=((SDBFunctionInput)m_variable.run).RecordTypes;
                }
            }
            // This runs last so that it overrides any earlier enabling of the spaces-to-zero box
            // for TEXT and BASE variables.
            if(EVariableType.TEXT == m_variable.type || EVariableType.BASE == m_variable.type) {
                checkBoxSpacesToZero.Enabled=false;
            } else {
                if(bFunctionPresent) checkBoxSpacesToZero.Checked=((SDBFunctionInput)m_variable.run).SpaceToZero;
            }
        }

        private void radioButtonValue_CheckedChanged(object sender, System.EventArgs e) {
            groupBoxByValue.Enabled = true;
        }

        private void radioButtonRank_CheckedChanged(object sender, System.EventArgs e) {
            groupBoxByValue.Enabled = false;
        }

        /// <summary>
        /// Keeps To at or above From. While the by-value group is enabled, the values step becomes
        /// the inclusive span, for example From 3 and To 7 give 1+7-3 = 5. Raising To here fires
        /// the To handler, which recomputes the same step.
        /// </summary>
        private void numericUpDownFrom_ValueChanged(object sender, System.EventArgs e) {
            if (numericUpDownFrom.Value>numericUpDownTo.Value) {
                numericUpDownTo.Value = numericUpDownFrom.Value;
            }
            if (groupBoxByValue.Enabled) {
                int base_to=(int)numericUpDownTo.Value;
                int base_from=(int)numericUpDownFrom.Value;
                numericUpDownValuesStep.Value = 1+base_to-base_from;
            }
        }

        /// <summary>
        /// If To is lowered below From, it is pushed back up to From. Example: From 5 and the user
        /// sets To to 3, so To returns to 5 and the step becomes 1. The reassignment fires this
        /// handler once more, and the condition is then false.
        /// </summary>
        private void numericUpDownTo_ValueChanged(object sender, System.EventArgs e) {
            if (numericUpDownFrom.Value>numericUpDownTo.Value) {
                numericUpDownTo.Value = numericUpDownFrom.Value;
            }
            if (groupBoxByValue.Enabled) {
                int base_to=(int)numericUpDownTo.Value;
                int base_from=(int)numericUpDownFrom.Value;
                numericUpDownValuesStep.Value = 1+base_to-base_from;
            }
        }

        /// <summary>
        /// Only digits, commas and control characters reach the text box. Escape is a control
        /// character, so it passes the filter and also clears the field.
        /// </summary>
        private void textBoxRecordTypes_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if(!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && ! e.KeyChar.ToString().Equals(",")) {
                e.Handled=true;
            }
            if(e.KeyChar==(char)Keys.Escape) {
                textBoxRecordTypes.Text="";
            }
        }

        private void textBoxRecordTypes_Validating(object sender, System.ComponentModel.CancelEventArgs e) {

            // Accepts an empty string or numbers of up to five digits joined by commas. A trailing
            // comma fails here, but a leading comma such as ",1" matches; the empty first piece
            // then fails Convert.ToInt32 below and is reported as a non-member.
            Regex numbers = new Regex(@"^(\d{1,5})?(,?(\d{1,5}))*$");
            if(! numbers.IsMatch(textBoxRecordTypes.Text)) {
                SDBMessages.DisplayError(textBoxRecordTypes.Text, "FunctionInput.Errors.RecordTypesFormat",null);
                e.Cancel=true;
                return;
            }
            if(textBoxRecordTypes.Text!="") {
                string[] recordNumbers=textBoxRecordTypes.Text.Split(',');
                SDBRecordTypesList recordTypes=m_variable.study.RecordTypes;
                // allInList collects results across all numbers, and inList is reset after each
                // number, so one unknown record number fails the whole list.
                bool allInList=true,inList=false;
                foreach(string s in recordNumbers) {
                    try {
                        int recordNumber=Convert.ToInt32(s);
                        foreach(SDBRecordType type in recordTypes) {
                            if(recordNumber==type.recordNumber) {
                                inList=true;
                            }
                        }
                        allInList = allInList && inList;
                        inList=false;
                    } catch (Exception ee) {
                        Logger.Error(ee.ToString());
                        allInList=false;
                    }
                }
                if(!allInList) {
                    SDBMessages.DisplayError(textBoxRecordTypes.Text, "FunctionInput.Errors.RecordTypesMember",null);
                    e.Cancel=true;
                    return;
                }
                // One occurence max of a given number
                for(int k1=0;k1<recordNumbers.Length;k1++) {
                    // Duplicates are compared as text after the membership check, so "3,3" is
                    // refused even though 3 is a valid record type.
                    string s1=recordNumbers[k1];
                    for(int k2=0;k2<recordNumbers.Length;k2++) {
                        if(k2!=k1) {
                            string s2=recordNumbers[k2];
                            if(s1==s2) {
                                SDBMessages.DisplayError(textBoxRecordTypes.Text, "FunctionInput.Errors.RecordTypesDouble",null);
                                e.Cancel=true;
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the flag stops the Closed handler from rolling back a second time. Escape also
        /// lands here because buttonCancel is the form's CancelButton.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e) {
            m_variable.Rollback();
            m_transactionOpen = false;
            this.Close();
        }

        /// <summary>
        /// Covers the title-bar close and any other close that does not come from OK or Cancel:
        /// such closes leave DialogResult other than OK, so the pending changes are rolled back.
        /// </summary>
        private void FFunctionInputDlg_Closed(object sender, System.EventArgs e) {
            if (m_transactionOpen && DialogResult != DialogResult.OK) {
                m_transactionOpen = false;
                m_variable.Rollback();
            }
        }

        private void buttonOk_Click(object sender, System.EventArgs e) {
            // A new function object always replaces any previous one. Every field is copied, even
            // from disabled controls, which still hold their loaded or default values.
            m_variable.run = SDBFunction.newFunction(EFunctionType.INPUT,m_variable);
            int base_to=(int)numericUpDownTo.Value;
            int base_from=(int)numericUpDownFrom.Value;
            ((SDBFunctionInput)m_variable.run).From = base_from;
            ((SDBFunctionInput)m_variable.run).To = base_to;
            ((SDBFunctionInput)m_variable.run).NbValues = (int)numericUpDownNumberOfValues.Value;
            ((SDBFunctionInput)m_variable.run).SpaceToZero = checkBoxSpacesToZero.Checked;
            ((SDBFunctionInput)m_variable.run).OccurStep = (int)numericUpDownOccurStep.Value;
            ((SDBFunctionInput)m_variable.run).ByValue = radioButtonValue.Checked;
            ((SDBFunctionInput)m_variable.run).RecordTypes=textBoxRecordTypes.Text;
            ((SDBFunctionInput)m_variable.run).ValueStep = (int)numericUpDownValuesStep.Value;
            // The variable size follows the number-of-values control in every mode, including rank
            // mode, where that control is disabled.
            m_variable.size = (int)numericUpDownNumberOfValues.Value;
            // The flag is cleared after Commit, and buttonOk sets DialogResult to OK, so the
            // Closed handler does not roll back.
            m_variable.Commit();
            m_transactionOpen = false;
            this.Close();
        }

        private void checkBoxSpacesToZero_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void labelOccurStep_Click(object sender, EventArgs e)
        {

        }

        private void groupBoxByValue_Enter(object sender, EventArgs e)
        {

        }
    }
}
