/*
 * Edits the conversion function stored in a target variable: the user picks one source variable,
 * then radio buttons, a length and a decimal count set how the source value is converted to the
 * target's type. Load opens a transaction on the target and restores any stored settings. Setting
 * the source text triggers TextChanged, which shows only the controls that fit the target/source
 * type pair and then rebuilds the title preview. The radio-button and decimals handlers recompute
 * that preview from XML labels in a string resource. OK writes a fresh function and commits;
 * Cancel, or closing with any result other than OK, rolls back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions {
	/// <summary>
	/// Dialog that edits the CONV function stored in m_variable.run. Edits happen inside a
	/// transaction opened in Load, which OK commits and Cancel rolls back.
	/// </summary>
	public class FFunctionConv : SDBListViewButtonEditorDlg {
		private Button buttonCancel;
		private Button buttonOk;
		private Button buttonVariable;
		private ToolTip toolTipVar;
		private TextBox textBoxVar;
		private IContainer components;
		/// <summary>
		/// Starts false and is only ever set to true, so Cancel closes without a question until a
		/// source has been accepted.
		/// </summary>
		private bool m_modified = false;
		/// <summary>
		/// Target of the edit: its run property holds the function object, and its
		/// StartTransaction, Commit and Rollback bracket everything the dialog changes.
		/// </summary>
		private SDBVariable m_variable;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.Label labelVarLength;
		private System.Windows.Forms.GroupBox groupBox3_4;
		private System.Windows.Forms.Label labelFormat;
        /// <summary>
        /// Same study object as m_variable.study. Load uses it to render the stored name with its
        /// title, and the chooser uses it to check that a remembered name still exists.
        /// </summary>
        private SDBStudy m_study;
        private System.Windows.Forms.Label labelNbOfDecimals;
        private System.Windows.Forms.NumericUpDown numericUpDownDecimals;
        private System.Windows.Forms.NumericUpDown numericUpDownVarLength;
        /// <summary>
        /// Form title without any preview suffix. It stays empty until Load copies Text into it.
        /// </summary>
        private string m_titre = "";
        /// <summary>
        /// Copy of numericUpDownDecimals.Value that the NUMERIC previews read. Its initial 0
        /// matches the control's default.
        /// </summary>
        int m_decimals=0;

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		public FFunctionConv(object v) {
			// Controls must exist before the casts below. The designer sets Checked before hooking
			// CheckedChanged, so no handler runs here while m_variable is still null.
			InitializeComponent();
            // v must be a SDBVariableDisplayWrapper whose data is a SDBVariable, or these casts
            // throw InvalidCastException.
            SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
            m_variable = (SDBVariable)wrapper.data;
			// Reads the same wrapper data as m_variable, so the study is the target variable's own
			// study.
			m_study = ((SDBVariable)wrapper.data).study;
        }
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		// Clean up any resources being used.
		protected override void Dispose(bool disposing) {
			// components holds the tooltip; the other controls are disposed through the form's
			// control collection by the base class.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
#region Windows Form Designer generated code
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionConv));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonVariable = new System.Windows.Forms.Button();
            this.textBoxVar = new System.Windows.Forms.TextBox();
            this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.numericUpDownVarLength = new System.Windows.Forms.NumericUpDown();
            this.labelVarLength = new System.Windows.Forms.Label();
            this.groupBox3_4 = new System.Windows.Forms.GroupBox();
            this.labelFormat = new System.Windows.Forms.Label();
            this.labelNbOfDecimals = new System.Windows.Forms.Label();
            this.numericUpDownDecimals = new System.Windows.Forms.NumericUpDown();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVarLength)).BeginInit();
            this.groupBox3_4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).BeginInit();
            this.SuspendLayout();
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
            this.toolTipVar.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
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
            this.toolTipVar.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
            this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonVariable
            // 
            this.buttonVariable.AccessibleDescription = resources.GetString("buttonVariable.AccessibleDescription");
            this.buttonVariable.AccessibleName = resources.GetString("buttonVariable.AccessibleName");
            this.buttonVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVariable.Anchor")));
            this.buttonVariable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVariable.BackgroundImage")));
            this.buttonVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVariable.Dock")));
            this.buttonVariable.Enabled = ((bool)(resources.GetObject("buttonVariable.Enabled")));
            this.buttonVariable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVariable.FlatStyle")));
            this.buttonVariable.Font = ((System.Drawing.Font)(resources.GetObject("buttonVariable.Font")));
            this.buttonVariable.Image = ((System.Drawing.Image)(resources.GetObject("buttonVariable.Image")));
            this.buttonVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.ImageAlign")));
            this.buttonVariable.ImageIndex = ((int)(resources.GetObject("buttonVariable.ImageIndex")));
            this.buttonVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVariable.ImeMode")));
            this.buttonVariable.Location = ((System.Drawing.Point)(resources.GetObject("buttonVariable.Location")));
            this.buttonVariable.Name = "buttonVariable";
            this.buttonVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVariable.RightToLeft")));
            this.buttonVariable.Size = ((System.Drawing.Size)(resources.GetObject("buttonVariable.Size")));
            this.buttonVariable.TabIndex = ((int)(resources.GetObject("buttonVariable.TabIndex")));
            this.buttonVariable.Text = resources.GetString("buttonVariable.Text");
            this.buttonVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonVariable, resources.GetString("buttonVariable.ToolTip"));
            this.buttonVariable.Visible = ((bool)(resources.GetObject("buttonVariable.Visible")));
            this.buttonVariable.Click += new System.EventHandler(this.buttonVariable_Click);
            // 
            // textBoxVar
            // 
            this.textBoxVar.AccessibleDescription = resources.GetString("textBoxVar.AccessibleDescription");
            this.textBoxVar.AccessibleName = resources.GetString("textBoxVar.AccessibleName");
            this.textBoxVar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVar.Anchor")));
            this.textBoxVar.AutoSize = ((bool)(resources.GetObject("textBoxVar.AutoSize")));
            this.textBoxVar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVar.BackgroundImage")));
            this.textBoxVar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVar.Dock")));
            this.textBoxVar.Enabled = ((bool)(resources.GetObject("textBoxVar.Enabled")));
            this.textBoxVar.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVar.Font")));
            this.textBoxVar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVar.ImeMode")));
            this.textBoxVar.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVar.Location")));
            this.textBoxVar.MaxLength = ((int)(resources.GetObject("textBoxVar.MaxLength")));
            this.textBoxVar.Multiline = ((bool)(resources.GetObject("textBoxVar.Multiline")));
            this.textBoxVar.Name = "textBoxVar";
            this.textBoxVar.PasswordChar = ((char)(resources.GetObject("textBoxVar.PasswordChar")));
            this.textBoxVar.ReadOnly = true;
            this.textBoxVar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVar.RightToLeft")));
            this.textBoxVar.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVar.ScrollBars")));
            this.textBoxVar.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVar.Size")));
            this.textBoxVar.TabIndex = ((int)(resources.GetObject("textBoxVar.TabIndex")));
            this.textBoxVar.Text = resources.GetString("textBoxVar.Text");
            this.textBoxVar.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVar.TextAlign")));
            this.toolTipVar.SetToolTip(this.textBoxVar, resources.GetString("textBoxVar.ToolTip"));
            this.textBoxVar.Visible = ((bool)(resources.GetObject("textBoxVar.Visible")));
            this.textBoxVar.WordWrap = ((bool)(resources.GetObject("textBoxVar.WordWrap")));
            this.textBoxVar.TextChanged += new System.EventHandler(this.textBoxVar_TextChanged);
            // 
            // radioButton1
            // 
            this.radioButton1.AccessibleDescription = resources.GetString("radioButton1.AccessibleDescription");
            this.radioButton1.AccessibleName = resources.GetString("radioButton1.AccessibleName");
            this.radioButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButton1.Anchor")));
            this.radioButton1.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButton1.Appearance")));
            this.radioButton1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButton1.BackgroundImage")));
            this.radioButton1.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton1.CheckAlign")));
            this.radioButton1.Checked = true;
            this.radioButton1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButton1.Dock")));
            this.radioButton1.Enabled = ((bool)(resources.GetObject("radioButton1.Enabled")));
            this.radioButton1.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButton1.FlatStyle")));
            this.radioButton1.Font = ((System.Drawing.Font)(resources.GetObject("radioButton1.Font")));
            this.radioButton1.Image = ((System.Drawing.Image)(resources.GetObject("radioButton1.Image")));
            this.radioButton1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton1.ImageAlign")));
            this.radioButton1.ImageIndex = ((int)(resources.GetObject("radioButton1.ImageIndex")));
            this.radioButton1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButton1.ImeMode")));
            this.radioButton1.Location = ((System.Drawing.Point)(resources.GetObject("radioButton1.Location")));
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButton1.RightToLeft")));
            this.radioButton1.Size = ((System.Drawing.Size)(resources.GetObject("radioButton1.Size")));
            this.radioButton1.TabIndex = ((int)(resources.GetObject("radioButton1.TabIndex")));
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = resources.GetString("radioButton1.Text");
            this.radioButton1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton1.TextAlign")));
            this.toolTipVar.SetToolTip(this.radioButton1, resources.GetString("radioButton1.ToolTip"));
            this.radioButton1.Visible = ((bool)(resources.GetObject("radioButton1.Visible")));
            this.radioButton1.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioButton2
            // 
            this.radioButton2.AccessibleDescription = resources.GetString("radioButton2.AccessibleDescription");
            this.radioButton2.AccessibleName = resources.GetString("radioButton2.AccessibleName");
            this.radioButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButton2.Anchor")));
            this.radioButton2.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButton2.Appearance")));
            this.radioButton2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButton2.BackgroundImage")));
            this.radioButton2.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton2.CheckAlign")));
            this.radioButton2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButton2.Dock")));
            this.radioButton2.Enabled = ((bool)(resources.GetObject("radioButton2.Enabled")));
            this.radioButton2.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButton2.FlatStyle")));
            this.radioButton2.Font = ((System.Drawing.Font)(resources.GetObject("radioButton2.Font")));
            this.radioButton2.Image = ((System.Drawing.Image)(resources.GetObject("radioButton2.Image")));
            this.radioButton2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton2.ImageAlign")));
            this.radioButton2.ImageIndex = ((int)(resources.GetObject("radioButton2.ImageIndex")));
            this.radioButton2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButton2.ImeMode")));
            this.radioButton2.Location = ((System.Drawing.Point)(resources.GetObject("radioButton2.Location")));
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButton2.RightToLeft")));
            this.radioButton2.Size = ((System.Drawing.Size)(resources.GetObject("radioButton2.Size")));
            this.radioButton2.TabIndex = ((int)(resources.GetObject("radioButton2.TabIndex")));
            this.radioButton2.Text = resources.GetString("radioButton2.Text");
            this.radioButton2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton2.TextAlign")));
            this.toolTipVar.SetToolTip(this.radioButton2, resources.GetString("radioButton2.ToolTip"));
            this.radioButton2.Visible = ((bool)(resources.GetObject("radioButton2.Visible")));
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // radioButton3
            // 
            this.radioButton3.AccessibleDescription = resources.GetString("radioButton3.AccessibleDescription");
            this.radioButton3.AccessibleName = resources.GetString("radioButton3.AccessibleName");
            this.radioButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButton3.Anchor")));
            this.radioButton3.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButton3.Appearance")));
            this.radioButton3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButton3.BackgroundImage")));
            this.radioButton3.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton3.CheckAlign")));
            this.radioButton3.Checked = true;
            this.radioButton3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButton3.Dock")));
            this.radioButton3.Enabled = ((bool)(resources.GetObject("radioButton3.Enabled")));
            this.radioButton3.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButton3.FlatStyle")));
            this.radioButton3.Font = ((System.Drawing.Font)(resources.GetObject("radioButton3.Font")));
            this.radioButton3.Image = ((System.Drawing.Image)(resources.GetObject("radioButton3.Image")));
            this.radioButton3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton3.ImageAlign")));
            this.radioButton3.ImageIndex = ((int)(resources.GetObject("radioButton3.ImageIndex")));
            this.radioButton3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButton3.ImeMode")));
            this.radioButton3.Location = ((System.Drawing.Point)(resources.GetObject("radioButton3.Location")));
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButton3.RightToLeft")));
            this.radioButton3.Size = ((System.Drawing.Size)(resources.GetObject("radioButton3.Size")));
            this.radioButton3.TabIndex = ((int)(resources.GetObject("radioButton3.TabIndex")));
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = resources.GetString("radioButton3.Text");
            this.radioButton3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton3.TextAlign")));
            this.toolTipVar.SetToolTip(this.radioButton3, resources.GetString("radioButton3.ToolTip"));
            this.radioButton3.Visible = ((bool)(resources.GetObject("radioButton3.Visible")));
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton4
            // 
            this.radioButton4.AccessibleDescription = resources.GetString("radioButton4.AccessibleDescription");
            this.radioButton4.AccessibleName = resources.GetString("radioButton4.AccessibleName");
            this.radioButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButton4.Anchor")));
            this.radioButton4.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButton4.Appearance")));
            this.radioButton4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButton4.BackgroundImage")));
            this.radioButton4.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton4.CheckAlign")));
            this.radioButton4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButton4.Dock")));
            this.radioButton4.Enabled = ((bool)(resources.GetObject("radioButton4.Enabled")));
            this.radioButton4.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButton4.FlatStyle")));
            this.radioButton4.Font = ((System.Drawing.Font)(resources.GetObject("radioButton4.Font")));
            this.radioButton4.Image = ((System.Drawing.Image)(resources.GetObject("radioButton4.Image")));
            this.radioButton4.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton4.ImageAlign")));
            this.radioButton4.ImageIndex = ((int)(resources.GetObject("radioButton4.ImageIndex")));
            this.radioButton4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButton4.ImeMode")));
            this.radioButton4.Location = ((System.Drawing.Point)(resources.GetObject("radioButton4.Location")));
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButton4.RightToLeft")));
            this.radioButton4.Size = ((System.Drawing.Size)(resources.GetObject("radioButton4.Size")));
            this.radioButton4.TabIndex = ((int)(resources.GetObject("radioButton4.TabIndex")));
            this.radioButton4.Text = resources.GetString("radioButton4.Text");
            this.radioButton4.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButton4.TextAlign")));
            this.toolTipVar.SetToolTip(this.radioButton4, resources.GetString("radioButton4.ToolTip"));
            this.radioButton4.Visible = ((bool)(resources.GetObject("radioButton4.Visible")));
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged);
            // 
            // numericUpDownVarLength
            // 
            this.numericUpDownVarLength.AccessibleDescription = resources.GetString("numericUpDownVarLength.AccessibleDescription");
            this.numericUpDownVarLength.AccessibleName = resources.GetString("numericUpDownVarLength.AccessibleName");
            this.numericUpDownVarLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownVarLength.Anchor")));
            this.numericUpDownVarLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownVarLength.Dock")));
            this.numericUpDownVarLength.Enabled = ((bool)(resources.GetObject("numericUpDownVarLength.Enabled")));
            this.numericUpDownVarLength.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownVarLength.Font")));
            this.numericUpDownVarLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownVarLength.ImeMode")));
            this.numericUpDownVarLength.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownVarLength.Location")));
            this.numericUpDownVarLength.Name = "numericUpDownVarLength";
            this.numericUpDownVarLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownVarLength.RightToLeft")));
            this.numericUpDownVarLength.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownVarLength.Size")));
            this.numericUpDownVarLength.TabIndex = ((int)(resources.GetObject("numericUpDownVarLength.TabIndex")));
            this.numericUpDownVarLength.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownVarLength.TextAlign")));
            this.numericUpDownVarLength.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownVarLength.ThousandsSeparator")));
            this.toolTipVar.SetToolTip(this.numericUpDownVarLength, resources.GetString("numericUpDownVarLength.ToolTip"));
            this.numericUpDownVarLength.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownVarLength.UpDownAlign")));
            this.numericUpDownVarLength.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownVarLength.Visible = ((bool)(resources.GetObject("numericUpDownVarLength.Visible")));
            // 
            // labelVarLength
            // 
            this.labelVarLength.AccessibleDescription = resources.GetString("labelVarLength.AccessibleDescription");
            this.labelVarLength.AccessibleName = resources.GetString("labelVarLength.AccessibleName");
            this.labelVarLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelVarLength.Anchor")));
            this.labelVarLength.AutoSize = ((bool)(resources.GetObject("labelVarLength.AutoSize")));
            this.labelVarLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelVarLength.Dock")));
            this.labelVarLength.Enabled = ((bool)(resources.GetObject("labelVarLength.Enabled")));
            this.labelVarLength.Font = ((System.Drawing.Font)(resources.GetObject("labelVarLength.Font")));
            this.labelVarLength.Image = ((System.Drawing.Image)(resources.GetObject("labelVarLength.Image")));
            this.labelVarLength.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVarLength.ImageAlign")));
            this.labelVarLength.ImageIndex = ((int)(resources.GetObject("labelVarLength.ImageIndex")));
            this.labelVarLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelVarLength.ImeMode")));
            this.labelVarLength.Location = ((System.Drawing.Point)(resources.GetObject("labelVarLength.Location")));
            this.labelVarLength.Name = "labelVarLength";
            this.labelVarLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelVarLength.RightToLeft")));
            this.labelVarLength.Size = ((System.Drawing.Size)(resources.GetObject("labelVarLength.Size")));
            this.labelVarLength.TabIndex = ((int)(resources.GetObject("labelVarLength.TabIndex")));
            this.labelVarLength.Text = resources.GetString("labelVarLength.Text");
            this.labelVarLength.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVarLength.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelVarLength, resources.GetString("labelVarLength.ToolTip"));
            this.labelVarLength.Visible = ((bool)(resources.GetObject("labelVarLength.Visible")));
            // 
            // groupBox3_4
            // 
            this.groupBox3_4.AccessibleDescription = resources.GetString("groupBox3_4.AccessibleDescription");
            this.groupBox3_4.AccessibleName = resources.GetString("groupBox3_4.AccessibleName");
            this.groupBox3_4.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox3_4.Anchor")));
            this.groupBox3_4.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox3_4.BackgroundImage")));
            this.groupBox3_4.Controls.Add(this.radioButton3);
            this.groupBox3_4.Controls.Add(this.radioButton4);
            this.groupBox3_4.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox3_4.Dock")));
            this.groupBox3_4.Enabled = ((bool)(resources.GetObject("groupBox3_4.Enabled")));
            this.groupBox3_4.Font = ((System.Drawing.Font)(resources.GetObject("groupBox3_4.Font")));
            this.groupBox3_4.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox3_4.ImeMode")));
            this.groupBox3_4.Location = ((System.Drawing.Point)(resources.GetObject("groupBox3_4.Location")));
            this.groupBox3_4.Name = "groupBox3_4";
            this.groupBox3_4.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox3_4.RightToLeft")));
            this.groupBox3_4.Size = ((System.Drawing.Size)(resources.GetObject("groupBox3_4.Size")));
            this.groupBox3_4.TabIndex = ((int)(resources.GetObject("groupBox3_4.TabIndex")));
            this.groupBox3_4.TabStop = false;
            this.groupBox3_4.Text = resources.GetString("groupBox3_4.Text");
            this.toolTipVar.SetToolTip(this.groupBox3_4, resources.GetString("groupBox3_4.ToolTip"));
            this.groupBox3_4.Visible = ((bool)(resources.GetObject("groupBox3_4.Visible")));
            // 
            // labelFormat
            // 
            this.labelFormat.AccessibleDescription = resources.GetString("labelFormat.AccessibleDescription");
            this.labelFormat.AccessibleName = resources.GetString("labelFormat.AccessibleName");
            this.labelFormat.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFormat.Anchor")));
            this.labelFormat.AutoSize = ((bool)(resources.GetObject("labelFormat.AutoSize")));
            this.labelFormat.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFormat.Dock")));
            this.labelFormat.Enabled = ((bool)(resources.GetObject("labelFormat.Enabled")));
            this.labelFormat.Font = ((System.Drawing.Font)(resources.GetObject("labelFormat.Font")));
            this.labelFormat.Image = ((System.Drawing.Image)(resources.GetObject("labelFormat.Image")));
            this.labelFormat.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormat.ImageAlign")));
            this.labelFormat.ImageIndex = ((int)(resources.GetObject("labelFormat.ImageIndex")));
            this.labelFormat.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFormat.ImeMode")));
            this.labelFormat.Location = ((System.Drawing.Point)(resources.GetObject("labelFormat.Location")));
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFormat.RightToLeft")));
            this.labelFormat.Size = ((System.Drawing.Size)(resources.GetObject("labelFormat.Size")));
            this.labelFormat.TabIndex = ((int)(resources.GetObject("labelFormat.TabIndex")));
            this.labelFormat.Text = resources.GetString("labelFormat.Text");
            this.labelFormat.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormat.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelFormat, resources.GetString("labelFormat.ToolTip"));
            this.labelFormat.Visible = ((bool)(resources.GetObject("labelFormat.Visible")));
            // 
            // labelNbOfDecimals
            // 
            this.labelNbOfDecimals.AccessibleDescription = resources.GetString("labelNbOfDecimals.AccessibleDescription");
            this.labelNbOfDecimals.AccessibleName = resources.GetString("labelNbOfDecimals.AccessibleName");
            this.labelNbOfDecimals.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNbOfDecimals.Anchor")));
            this.labelNbOfDecimals.AutoSize = ((bool)(resources.GetObject("labelNbOfDecimals.AutoSize")));
            this.labelNbOfDecimals.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNbOfDecimals.Dock")));
            this.labelNbOfDecimals.Enabled = ((bool)(resources.GetObject("labelNbOfDecimals.Enabled")));
            this.labelNbOfDecimals.Font = ((System.Drawing.Font)(resources.GetObject("labelNbOfDecimals.Font")));
            this.labelNbOfDecimals.Image = ((System.Drawing.Image)(resources.GetObject("labelNbOfDecimals.Image")));
            this.labelNbOfDecimals.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNbOfDecimals.ImageAlign")));
            this.labelNbOfDecimals.ImageIndex = ((int)(resources.GetObject("labelNbOfDecimals.ImageIndex")));
            this.labelNbOfDecimals.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNbOfDecimals.ImeMode")));
            this.labelNbOfDecimals.Location = ((System.Drawing.Point)(resources.GetObject("labelNbOfDecimals.Location")));
            this.labelNbOfDecimals.Name = "labelNbOfDecimals";
            this.labelNbOfDecimals.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNbOfDecimals.RightToLeft")));
            this.labelNbOfDecimals.Size = ((System.Drawing.Size)(resources.GetObject("labelNbOfDecimals.Size")));
            this.labelNbOfDecimals.TabIndex = ((int)(resources.GetObject("labelNbOfDecimals.TabIndex")));
            this.labelNbOfDecimals.Text = resources.GetString("labelNbOfDecimals.Text");
            this.labelNbOfDecimals.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNbOfDecimals.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelNbOfDecimals, resources.GetString("labelNbOfDecimals.ToolTip"));
            this.labelNbOfDecimals.Visible = ((bool)(resources.GetObject("labelNbOfDecimals.Visible")));
            // 
            // numericUpDownDecimals
            // 
            this.numericUpDownDecimals.AccessibleDescription = resources.GetString("numericUpDownDecimals.AccessibleDescription");
            this.numericUpDownDecimals.AccessibleName = resources.GetString("numericUpDownDecimals.AccessibleName");
            this.numericUpDownDecimals.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownDecimals.Anchor")));
            this.numericUpDownDecimals.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownDecimals.Dock")));
            this.numericUpDownDecimals.Enabled = ((bool)(resources.GetObject("numericUpDownDecimals.Enabled")));
            this.numericUpDownDecimals.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownDecimals.Font")));
            this.numericUpDownDecimals.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownDecimals.ImeMode")));
            this.numericUpDownDecimals.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownDecimals.Location")));
            this.numericUpDownDecimals.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericUpDownDecimals.Name = "numericUpDownDecimals";
            this.numericUpDownDecimals.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownDecimals.RightToLeft")));
            this.numericUpDownDecimals.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownDecimals.Size")));
            this.numericUpDownDecimals.TabIndex = ((int)(resources.GetObject("numericUpDownDecimals.TabIndex")));
            this.numericUpDownDecimals.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownDecimals.TextAlign")));
            this.numericUpDownDecimals.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownDecimals.ThousandsSeparator")));
            this.toolTipVar.SetToolTip(this.numericUpDownDecimals, resources.GetString("numericUpDownDecimals.ToolTip"));
            this.numericUpDownDecimals.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownDecimals.UpDownAlign")));
            this.numericUpDownDecimals.Visible = ((bool)(resources.GetObject("numericUpDownDecimals.Visible")));
            this.numericUpDownDecimals.ValueChanged += new System.EventHandler(this.numericUpDownDecimals_ValueChanged);
            // 
            // FFunctionConv
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.labelNbOfDecimals);
            this.Controls.Add(this.numericUpDownDecimals);
            this.Controls.Add(this.labelFormat);
            this.Controls.Add(this.groupBox3_4);
            this.Controls.Add(this.labelVarLength);
            this.Controls.Add(this.numericUpDownVarLength);
            this.Controls.Add(this.radioButton2);
            this.Controls.Add(this.radioButton1);
            this.Controls.Add(this.textBoxVar);
            this.Controls.Add(this.buttonVariable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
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
            this.Name = "FFunctionConv";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FFunctionConv_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVarLength)).EndInit();
            this.groupBox3_4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimals)).EndInit();
            this.ResumeLayout(false);

		}
#endregion

		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void FFunctionConv_Load(object sender, System.EventArgs e) {
			// Paired with Commit in buttonOk_Click and Rollback in buttonCancel_Click.
			m_variable.StartTransaction();
            // Keep the designer title before any preview is appended. Every preview rebuilds Text
            // from m_titre, so suffixes never pile up.
            m_titre = Text;
			// Settings are restored only when a source variable is stored. Otherwise the designer
			// defaults stay: radioButton1 and radioButton3 checked, length 1, decimals 0.
			if ( !string.IsNullOrEmpty(((SDBFunctionConv) m_variable.run).Var) ) {
				// Setting the text raises TextChanged, which lays out the controls for the source
				// type before the radio buttons below are restored.
				textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionConv) m_variable.run).Var, m_study);
				// For a TEXT target from a SIMPLE or NUMERIC source, checking radioButton1 forces
				// radioButton3, and checking radioButton4 forces radioButton2. Because of that
				// coupling, the order of these four assignments decides which stored flag takes
				// effect.
				radioButton1.Checked = ((SDBFunctionConv)m_variable.run).RadioButton1;
				// radioButton1/2 sit on the form and radioButton3/4 in groupBox3_4, so each pair
				// is exclusive only within its own container. Both buttons of a pair are set
				// explicitly.
				radioButton2.Checked = ! ((SDBFunctionConv)m_variable.run).RadioButton1;
				// Set after radioButton1, so the stored alignment overrides the radioButton3 that
				// radioButton1_CheckedChanged may have just forced.
				radioButton3.Checked = ((SDBFunctionConv)m_variable.run).RadioButton3;
				// If the stored flag is false, this is the assignment that actually changes state
				// and raises radioButton4_CheckedChanged.
				radioButton4.Checked = ! ((SDBFunctionConv)m_variable.run).RadioButton3;
				// NumericUpDown throws ArgumentOutOfRangeException outside Minimum..Maximum. For
				// decimals that range is 0..6.
				numericUpDownVarLength.Value = ((SDBFunctionConv)m_variable.run).VarLength;
                // Raises ValueChanged, which copies the value into m_decimals and refreshes the
                // title preview.
                numericUpDownDecimals.Value = ((SDBFunctionConv)m_variable.run).Decimals;
            }
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void buttonVariable_Click(object sender, System.EventArgs e) {
			// The allowed source types depend on the target type. Any other target type leaves the
			// list empty.
			ArrayList listVarType = new ArrayList();
			// Example: a SIMPLE target offers MULTIPLE, NUMERIC and TEXT sources, and a BASE
			// target also accepts SIMPLE.
			switch ( m_variable.type ) {
				case EVariableType.SIMPLE:
					listVarType.Add(EVariableType.MULTIPLE);
					listVarType.Add(EVariableType.NUMERIC);
					listVarType.Add(EVariableType.TEXT);
					break;
				case EVariableType.BASE:
					listVarType.Add(EVariableType.MULTIPLE);
					listVarType.Add(EVariableType.NUMERIC);
					listVarType.Add(EVariableType.TEXT);
					listVarType.Add(EVariableType.SIMPLE);
					break;
                case EVariableType.TEXT:
                    listVarType.Add(EVariableType.SIMPLE);
                    listVarType.Add(EVariableType.NUMERIC);
                    listVarType.Add(EVariableType.MULTIPLE);
                    break;
			}
			// The text box holds "name" plus a title. Only the name part is used for the study
			// lookup.
			string varName = "";
			if ( textBoxVar.Text != "" ) {
				varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			}
			FChooseVariable fChooseVariable;
			// Pre-select the current source only if its name still exists in the study.
			if ( varName != "" && m_study.variablesHT.ContainsKey(varName) ) {
				// Both constructors get the same type list and constraint values. They differ only
				// in whether a name is pre-selected.
				fChooseVariable = new FChooseVariable(m_variable, varName, listVarType, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME);
			} else {
				fChooseVariable = new FChooseVariable(m_variable, listVarType, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME);
			}
			// Nothing changes unless the chooser returns OK with a selection. Confirming with no
			// selection leaves the text and m_modified as they were.
			if ( fChooseVariable.ShowDialog() == DialogResult.OK ) {
				if ( fChooseVariable.listViewVariables.SelectedIndices.Count > 0 ) {
					// Only the first selected row is used.
					ListViewItem item = fChooseVariable.listViewVariables.Items[ fChooseVariable.listViewVariables.SelectedIndices[0] ];
					string varNameAndTitle = fChooseVariable.GetVariableNameAndTitle(item);
					// A multi-dimensional source is refused for a one-dimensional target. The text
					// box keeps its previous value.
					if ( fChooseVariable.IsMoreThanOneDimension(item) && m_variable.dimension == 1 ) {
						// The early return leaves textBoxVar and m_modified unchanged, so the
						// previous source and layout remain.
						SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed");
						return;
					}
					varName = SDBFunction.VarNameWithoutTitle(varNameAndTitle);
					// The dimension test below needs the source's own dimension count, so the
					// chosen name is resolved to its variable.
					SDBVariable variable = m_variable.study.GetVariable(varName);
					// When source and target both have more than one dimension, the counts must be
					// equal.
					if ( variable.dimension > 1 && m_variable.dimension > 1 && m_variable.dimension != variable.dimension && fChooseVariable.IsMoreThanOneDimension(item) ) {
						// Example: a target with 3 dimensions and a source with 2 land here. A
						// source with 1 dimension passes for any target, and so does 2 against 2.
						SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch");
						return;
					}
					// Raises TextChanged, which redoes the layout and the title preview for the
					// new source.
					textBoxVar.Text = fChooseVariable.GetVariableNameAndTitle(item);
					// Only choosing a variable sets this flag, so Cancel asks for confirmation
					// only after a variable was chosen.
					m_modified = true;
				}
			}
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void textBoxVar_TextChanged(object sender, System.EventArgs e) {
			// The surrounding code sets this property only from string values. The else branch is
			// reached only if it is null.
			if ( textBoxVar.Text != null ) {
				string varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
				// Reset to a default state first. Each case below then shows only what its
				// conversion needs.
				labelFormat.Visible = true;
                labelNbOfDecimals.Visible = false;
                numericUpDownDecimals.Visible = false;
				// Every case below switches on this variable's type, so the name must resolve to a
				// variable in the study.
				SDBVariable variable = m_variable.study.GetVariable(varName);
				// reset label
                ResourceManager rm = new ResourceManager(typeof(FFunctionConv));
				// The MULTIPLE by-value preview replaces this label's text, so a new source must
				// restore the designer text.
				labelVarLength.Text = rm.GetString("labelVarLength.Text");
				// read xml file: strings.xml
				string sXML = "";
				// The "Data" string is an XML document. If a node queried below is missing,
				// SelectSingleNode returns null and .Value throws NullReferenceException.
				ResourceManager m_RM = new ResourceManager("Sytaria.Resources.strings", System.Reflection.Assembly.GetExecutingAssembly());
				// The same resource load and parse is repeated in both preview handlers. Each call
				// reads fresh labels rather than caching them.
				if (m_RM != null) {
                    sXML = m_RM.GetString("Data");
				}
				System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                // Parsed on every text change. Labels are then read with //node/text() queries.
                xDoc.LoadXml(sXML);
				// Layout is chosen by target type, then by source type. Combinations not listed
				// keep the reset state set above.
				switch ( m_variable.type ) {
					// For a SIMPLE target, only a NUMERIC source offers a choice: rounded or
					// truncated. TEXT and MULTIPLE sources hide every option.
					case EVariableType.SIMPLE:
						switch ( variable.type ) {
							case EVariableType.NUMERIC:
								radioButton1.Text = xDoc.SelectSingleNode("//rounded/text()").Value;
								radioButton2.Text = xDoc.SelectSingleNode("//truncated/text()").Value;
								radioButton1.Visible = true;
								radioButton2.Visible = true;
								groupBox3_4.Visible = false;
								numericUpDownVarLength.Visible = false;
								labelVarLength.Visible = false;
								break;
							case EVariableType.TEXT:
								labelFormat.Visible = false;
								radioButton1.Visible = false;
								radioButton2.Visible = false;
								groupBox3_4.Visible = false;
								numericUpDownVarLength.Visible = false;
								labelVarLength.Visible = false;
                                labelNbOfDecimals.Visible = false;
                                numericUpDownDecimals.Visible = false;
								break;
							// The decimal controls are not touched here; they were already hidden
							// by the reset above.
							case EVariableType.MULTIPLE:
								labelFormat.Visible = false;
								radioButton1.Visible = false;
								radioButton2.Visible = false;
								groupBox3_4.Visible = false;
								numericUpDownVarLength.Visible = false;
								labelVarLength.Visible = false;
								break;
						}
						break;
					// For a TEXT target, the padding style (radioButton1/2), alignment
					// (groupBox3_4) and length are shown for SIMPLE and NUMERIC sources. MULTIPLE
					// gets by-value or by-rank instead.
					case EVariableType.TEXT:
						switch ( variable.type ) {
							case EVariableType.SIMPLE:
								// Literal examples: zero padding versus blank padding of the value
								// 13.
								radioButton1.Text = "\"0013\"";
								radioButton2.Text = "\"    13\"";
								radioButton3.Text = xDoc.SelectSingleNode("//toRight/text()").Value;
								radioButton4.Text = xDoc.SelectSingleNode("//toLeft/text()").Value;
								radioButton1.Visible = true;
								radioButton2.Visible = true;
								groupBox3_4.Visible = true;
								numericUpDownVarLength.Visible = true;
								labelVarLength.Visible = true;
                                break;
                            // This is the only pair that shows the decimal count, because only a
                            // NUMERIC source has a fractional part to format.
                            case EVariableType.NUMERIC:
                                radioButton1.Text = "\"0013.5\"";
                                radioButton2.Text = "\"    13.5\"";
                                radioButton3.Text = xDoc.SelectSingleNode("//toRight/text()").Value;
                                radioButton4.Text = xDoc.SelectSingleNode("//toLeft/text()").Value;
                                radioButton1.Visible = true;
                                radioButton2.Visible = true;
                                groupBox3_4.Visible = true;
                                numericUpDownVarLength.Visible = true;
                                labelVarLength.Visible = true;
                                labelNbOfDecimals.Visible = true;
                                numericUpDownDecimals.Visible = true;
                                break;
							case EVariableType.MULTIPLE:
								radioButton1.Text = xDoc.SelectSingleNode("//byValue/text()").Value;
								radioButton2.Text = xDoc.SelectSingleNode("//byRank/text()").Value;
								radioButton1.Visible = true;
								radioButton2.Visible = true;
								groupBox3_4.Visible = false;
								// By-value or by-rank text uses a length but has no alignment
								// choice, so groupBox3_4 stays hidden.
								numericUpDownVarLength.Visible = true;
								labelVarLength.Visible = true;
                                break;
						}
						break;
					// A BASE target hides every option, whatever the source type is.
					case EVariableType.BASE:
						labelFormat.Visible = false;
						radioButton1.Visible = false;
						radioButton2.Visible = false;
						groupBox3_4.Visible = false;
						numericUpDownVarLength.Visible = false;
						labelVarLength.Visible = false;
                        labelNbOfDecimals.Visible = false;
                        numericUpDownDecimals.Visible = false;
						break;
				}
			} else {
				// Every option control is hidden, matching the BASE layout.
				labelFormat.Visible = false;
				radioButton1.Visible = false;
				radioButton2.Visible = false;
				groupBox3_4.Visible = false;
				numericUpDownVarLength.Visible = false;
				labelVarLength.Visible = false;
                labelNbOfDecimals.Visible = false;
                numericUpDownDecimals.Visible = false;
            }
            // Rebuild the title preview for the newly chosen source.
            radioButton2_CheckedChanged(sender, e);
            // Runs after the radioButton2 preview. For a TEXT target from a SIMPLE or NUMERIC
            // source it writes the same title again; for other pairs it leaves the title as
            // radioButton2_CheckedChanged set it.
            radioButton3_CheckedChanged(sender, e);
        }
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void radioButton2_CheckedChanged(object sender, System.EventArgs e) {
			// Rebuilds the title as m_titre plus a label for the current target/source pair. It is
			// also called directly from other handlers, so it reads every button's state rather
			// than the sender.
			string varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			SDBVariable variable = m_variable.study.GetVariable(varName);
			// read xml file: strings.xml
			string sXML = "";
			ResourceManager m_RM = new ResourceManager("Sytaria.Resources.strings", System.Reflection.Assembly.GetExecutingAssembly());
			if (m_RM != null) {
				sXML = m_RM.GetString("Data");
			}
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.LoadXml(sXML);
			// Re-enables the length controls for any TEXT target. Whether they are visible is
			// still decided by the layout in textBoxVar_TextChanged.
			if ( m_variable.type == EVariableType.TEXT ) {
				numericUpDownVarLength.Enabled = true;
				labelVarLength.Enabled = true;
				switch ( variable.type ) {
					case EVariableType.SIMPLE:
						// Example for source value 13: blank padding with right alignment shows "
						// 13", with left alignment "13    ". Zero padding shows "0013" whatever
						// the alignment.
						if ( radioButton2.Checked ) {
                            if ( radioButton3.Checked ) {
                                Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextBlank/text()").Value + "13 => \"    13\"";
                            } else {
                                Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextBlank/text()").Value + "13 => \"13    \"";
                            }
						} else {
							Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextZero/text()").Value + "13 => \"0013\"";
						}
						break;
                    case EVariableType.NUMERIC:
                        // Example: with m_decimals = 2 the format is "00.00" and 13.555555 gives
                        // "13.56". Blank padding to 11 gives "      13.56", zero padding gives
                        // "00000013.56". With m_decimals = 0, "00" gives "14".
                        double d = 13.555555;
                        if ( radioButton2.Checked ) {
                            string format1 = "00";
                            if (m_decimals > 0)
                                format1 += ".";
                            // Adds one 0 per decimal. With m_decimals = 3 the format is "00.000",
                            // and 13.555555 gives "13.556".
                            for (int i = 0; i < m_decimals; i++) {
                                format1 += "0";
                            }
                            // The culture in SDBConfiguration.ci decides the decimal separator
                            // shown.
                            string s = d.ToString(format1, SDBConfiguration.ci);
                            if ( radioButton3.Checked ) {
                                // radioButton3 means right alignment, so blanks go on the left.
                                s = s.PadLeft(11);
                            } else {
                                // Left alignment puts the blanks on the right. With 2 decimals the
                                // result is "13.56      ", 11 characters.
                                s = s.PadRight(11);
                            }
                            Text = m_titre + xDoc.SelectSingleNode("//QuantityToText/text()").Value + "13.555555 => \"" + s + "\"";
                        } else {
                            string format = "00";
                            if (m_decimals > 0)
                                format += ".";
                            for (int i = 0; i < m_decimals; i++) {
                                format += "0";
                            }
                            string s = d.ToString(format, SDBConfiguration.ci);
                            // Zero padding always pads on the left, whatever the alignment buttons
                            // say.
                            s = s.PadLeft(11, '0');
                            Text = m_titre + xDoc.SelectSingleNode("//QuantityToText/text()").Value + "13.555555 => \"" + s + "\"";
                        }
                        break;
                    case EVariableType.MULTIPLE:
                        // By value swaps the length label for a dedicated XML label. By rank
                        // restores the designer text, as the reset in textBoxVar_TextChanged does.
                        if ( radioButton1.Checked ) {
                            Text = m_titre + xDoc.SelectSingleNode("//MultipleToTextByValue/text()").Value;
                            labelVarLength.Text = xDoc.SelectSingleNode("//MultipleToTextByValueLengthLabel/text()").Value;
                        } else {
                            Text = m_titre + xDoc.SelectSingleNode("//MultipleToTextByRank/text()").Value;
                            ResourceManager rm = new ResourceManager(typeof(FFunctionConv));
                            labelVarLength.Text = rm.GetString("labelVarLength.Text");
                        }
                        // Forces the length controls visible and enabled whichever of the two is
                        // chosen.
                        numericUpDownVarLength.Visible = true;
                        labelVarLength.Visible = true;
                        numericUpDownVarLength.Enabled = true;
                        labelVarLength.Enabled = true;
                        break;
				}
			} else if ( m_variable.type == EVariableType.SIMPLE ) {
				// Only a NUMERIC source depends on a button here. radioButton2, the truncated
				// label, selects the truncated title, and anything else gives the rounded one.
				switch ( variable.type ) {
					case EVariableType.TEXT:
						Text = m_titre + xDoc.SelectSingleNode("//TextToSimple/text()").Value;
						break;
					case EVariableType.NUMERIC:
						if ( radioButton2.Checked ) {
							Text = m_titre + xDoc.SelectSingleNode("//QuantityToSimpleTruncated/text()").Value;
						} else {
							Text = m_titre +  xDoc.SelectSingleNode("//QuantityToSimpleRounded/text()").Value;
						}
						break;
                    case EVariableType.MULTIPLE:
						Text = m_titre + xDoc.SelectSingleNode("//MultipleToSimple/text()").Value;
						break;
				}
			} else {
				// Remaining target type: BASE, which the layout in textBoxVar_TextChanged also
				// handles separately.
				switch ( variable.type ) {
					// The BASE title depends only on the source type. No option control is read.
					case EVariableType.SIMPLE:
						Text = m_titre + xDoc.SelectSingleNode("//SimpleToBase/text()").Value;
						break;
					case EVariableType.TEXT:
						Text = m_titre + xDoc.SelectSingleNode("//TextToBase/text()").Value;
						break;
					case EVariableType.NUMERIC:
						Text = m_titre + xDoc.SelectSingleNode("//QuantityToBase/text()").Value;
						break;
					case EVariableType.MULTIPLE:
						Text = m_titre + xDoc.SelectSingleNode("//MultipleToToBase/text()").Value;
						break;
				}
			}
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void radioButton3_CheckedChanged(object sender, System.EventArgs e) {
            // Rebuilds the title only for a TEXT target from a SIMPLE or NUMERIC source, using the
            // same rules as radioButton2_CheckedChanged. Every other pair leaves the title
            // unchanged.
            string varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
            SDBVariable variable = m_variable.study.GetVariable(varName);
			// read xml file: strings.xml
			string sXML = "";
			ResourceManager m_RM = new ResourceManager("Sytaria.Resources.strings", System.Reflection.Assembly.GetExecutingAssembly());
			if (m_RM != null) {
				sXML = m_RM.GetString("Data");
			}
			System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
			xDoc.LoadXml(sXML);
			// Alignment matters only for blank padding. The zero-padding branches below ignore
			// radioButton3.
			if ( m_variable.type == EVariableType.TEXT ) {
				switch ( variable.type ) {
					case EVariableType.SIMPLE:
						if ( radioButton2.Checked ) {
                            if ( radioButton3.Checked ) {
                                Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextBlank/text()").Value + "13 => \"    13\"";
                            } else {
                                Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextBlank/text()").Value + "13 => \"13    \"";
                            }
						} else {
							Text = m_titre + xDoc.SelectSingleNode("//SimpleToTextZero/text()").Value + "13 => \"0013\"";
						}
						break;
                    case EVariableType.NUMERIC:
                        double d = 13.555555;
                        if ( radioButton2.Checked ) {
                            string format1 = "00";
                            if (m_decimals > 0)
                                format1 += ".";
                            for (int i = 0; i < m_decimals; i++) {
                                format1 += "0";
                            }
                            string s = d.ToString(format1, SDBConfiguration.ci);
                            if ( radioButton3.Checked ) {
                                s = s.PadLeft(11);
                            } else {
                                s = s.PadRight(11);
                            }
                            Text = m_titre + xDoc.SelectSingleNode("//QuantityToText/text()").Value + "13.555555 => \"" + s + "\"";
                        } else {
                            string format = "00";
                            if (m_decimals > 0)
                                format += ".";
                            for (int i = 0; i < m_decimals; i++) {
                                format += "0";
                            }
                            string s = d.ToString(format, SDBConfiguration.ci);
                            s = s.PadLeft(11, '0');
                            Text = m_titre + xDoc.SelectSingleNode("//QuantityToText/text()").Value + "13.555555 => \"" + s + "\"";
                        }
                        break;
				}
			}
		}


        /// <summary>
        /// Also raised from Load when the stored decimals differ from the control. NumericUpDown
        /// raises ValueChanged only on an actual change, so a stored 0 leaves m_decimals at its
        /// initial 0, which is already correct.
        /// </summary>
        private void numericUpDownDecimals_ValueChanged(object sender, EventArgs e) {
            // m_decimals must be updated before the previews run, since they read it rather than
            // the control.
            m_decimals = (int) numericUpDownDecimals.Value;
            // Both previews run so the title reflects the new count, whichever of them applies to
            // the current pair.
            radioButton2_CheckedChanged(sender, e);
            radioButton3_CheckedChanged(sender, e);
        }
        //~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
        private void radioButton1_CheckedChanged(object sender, System.EventArgs e) {
			// For a TEXT target from a NUMERIC or SIMPLE source, choosing zero padding forces
			// right alignment, since zero padding always pads on the left.
			string varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			SDBVariable variable = m_variable.study.GetVariable(varName);
			if ( m_variable.type == EVariableType.TEXT ) {
				if ( variable.type == EVariableType.NUMERIC || variable.type == EVariableType.SIMPLE ) {
					if ( radioButton1.Checked ) {
						// Checking radioButton3 raises its own handler only if the value changes.
						// The explicit calls below refresh the title even when it was already
						// checked.
						radioButton3.Checked = true;
						radioButton2_CheckedChanged(sender, e);
						radioButton3_CheckedChanged(sender, e);
					}
				}
			}
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void radioButton4_CheckedChanged(object sender, System.EventArgs e) {
			// The mirror rule: for the same pairs, choosing left alignment forces blank padding,
			// because zero padding cannot be left aligned.
			string varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			SDBVariable variable = m_variable.study.GetVariable(varName);
			if ( m_variable.type == EVariableType.TEXT ) {
				if ( variable.type == EVariableType.NUMERIC || variable.type == EVariableType.SIMPLE ) {
					if ( radioButton4.Checked ) {
						// Checking radioButton2 clears radioButton1 in the same container. The
						// calls below refresh the title even if radioButton2 was already checked.
						radioButton2.Checked = true;
						radioButton2_CheckedChanged(sender, e);
						radioButton3_CheckedChanged(sender, e);
					}
				}
			}
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void buttonOk_Click(object sender, System.EventArgs e) {
			// A fresh function replaces the stored one before the empty-variable question. A later
			// Cancel's Rollback undoes this replacement.
			m_variable.run = SDBFunction.newFunction(EFunctionType.CONV, m_variable);
			// An empty text means no source. The fresh function is then kept without a source if
			// the user answers Yes.
			if ( textBoxVar.Text != "" ) {
				((SDBFunctionConv)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
				// Clear first so only the current source is recorded as used.
				m_variable.VarsUsedHT.Clear();
				// Receives the full text with its title, whereas Var above stores only the name
				// part.
				m_variable.AddToVarsUsed(textBoxVar.Text);
				((SDBFunctionConv)m_variable.run).RadioButton1 = radioButton1.Checked;
				((SDBFunctionConv)m_variable.run).RadioButton3 = radioButton3.Checked;
				((SDBFunctionConv)m_variable.run).VarLength = (int)numericUpDownVarLength.Value;
                ((SDBFunctionConv)m_variable.run).Decimals = (int)numericUpDownDecimals.Value;
            } else {
				// The second message is passed as the box caption and the first as its text.
				string sConfirm1 = FMain.message("Warning.NoVariableChoosen");
				string sConfirm2 = FMain.message("Warning.SaveAsIs");
				DialogResult result = MessageBox.Show(this, sConfirm1, sConfirm2, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if ( result == DialogResult.No ) {
					// buttonOk carries DialogResult.OK, so resetting it to None keeps the dialog
					// open.
					DialogResult = DialogResult.None;
					return;
				}
			}
			// Commit happens before Close. OnClosed then sees DialogResult OK and skips Rollback,
			// so the committed change stands.
			m_variable.Commit();
			Close();
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		protected override void OnClosed(EventArgs e) {
			// Closing by the title-bar box rolls back the transaction opened in Load; after OK
			// commits in its Click, which Mono runs after Closed; after Cancel none is left.
			if (DialogResult != DialogResult.OK)
				m_variable.Rollback();
			// Raises the Closed event after the transaction has been settled.
			base.OnClosed(e);
		}
		//~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~
		private void buttonCancel_Click(object sender, System.EventArgs e) {
			// Both messages are looked up even when no question is shown. The second one becomes
			// the caption.
			string sConfirm1 = FMain.message("Warning.Quit.AskConfirmation");
			string sConfirm2 = FMain.message("Warning.CancelModifications");
			// Confirmation is asked only when a variable was chosen in this session.
			if ( m_modified ) {
				DialogResult result = MessageBox.Show(this, sConfirm1, sConfirm2, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				if ( result == DialogResult.No ) {
					// buttonCancel carries DialogResult.Cancel. Resetting it to None keeps the
					// dialog open with its edits.
					DialogResult = DialogResult.None;
					return;
				}
			}
			// Discards everything changed since StartTransaction in Load.
			m_variable.Rollback();
			Close();
		}
	}
}
