/*
 * Modal editor for a study variable computed as the time between a more recent and an older
 * moment, plus a unit picked in a combo box. Each moment is given either by a TEXT variable from
 * the study or by a constant date and time. Load opens a transaction on the variable and fills the
 * controls from its current function. Picking a variable clears that side's constant, and clicking
 * a date picker clears that side's variable. OK rebuilds the function, warns about each missing
 * part, records the variables used and commits; Cancel or closing the window otherwise rolls the
 * transaction back.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Misc;
using Sytaria.Utils;
using Sytaria.Study;
using Sytaria.Functions;

namespace Sytaria.Functions {

	public class FFunctionDiffTime : SDBListViewButtonEditorDlg {

		private Button buttonCancel;
		private Button buttonOk;
		private ToolTip toolTipVar;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set by picking a variable or by clicking a date picker; read only by Cancel, to decide
		/// whether to ask for confirmation.
		/// </summary>
		private bool m_modified;

		/// <summary>
		/// Variable being edited. It owns the transaction, and its run holds the
		/// SDBFunctionDiffTime that Load reads and OK replaces.
		/// </summary>
		private SDBVariable m_variable;
        private GroupBox groupBoxRecent;
        private Label labelCstRecent;
        private DateTimePicker timePickerRecent;
        private DateTimePicker datePickerRecent;
        private TextBox textBoxVarRecent;
        private Button buttonVarRecent;
        private GroupBox groupBoxOldTime;
        private Label labelCstOld;
        private DateTimePicker timePickerOld;
        private DateTimePicker datePickerOld;
        private TextBox textBoxVarOld;
        private Button buttonVarOld;
        private ComboBox comboBoxDiff;
        private Label labelDiff;

		/// <summary>
		/// Study of m_variable, used to check that a previously chosen name still exists.
		/// </summary>
		private SDBStudy m_study;

		/// <summary>
		/// Expects the display wrapper of a variable; its data must be an SDBVariable, otherwise
		/// the casts throw.
		/// </summary>
		public FFunctionDiffTime(object v) {
            InitializeComponent();
            SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
            this.m_variable = (SDBVariable)wrapper.data;
            this.m_study = ((SDBVariable)wrapper.data).study;


		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components owns the tooltip, so the tooltip is released here before the base form
			// disposes the controls.
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
            base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionDiffTime));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxRecent = new System.Windows.Forms.GroupBox();
            this.labelCstRecent = new System.Windows.Forms.Label();
            this.timePickerRecent = new System.Windows.Forms.DateTimePicker();
            this.datePickerRecent = new System.Windows.Forms.DateTimePicker();
            this.textBoxVarRecent = new System.Windows.Forms.TextBox();
            this.buttonVarRecent = new System.Windows.Forms.Button();
            this.groupBoxOldTime = new System.Windows.Forms.GroupBox();
            this.labelCstOld = new System.Windows.Forms.Label();
            this.timePickerOld = new System.Windows.Forms.DateTimePicker();
            this.datePickerOld = new System.Windows.Forms.DateTimePicker();
            this.textBoxVarOld = new System.Windows.Forms.TextBox();
            this.buttonVarOld = new System.Windows.Forms.Button();
            this.comboBoxDiff = new System.Windows.Forms.ComboBox();
            this.labelDiff = new System.Windows.Forms.Label();
            this.groupBoxRecent.SuspendLayout();
            this.groupBoxOldTime.SuspendLayout();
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
            // groupBoxRecent
            // 
            this.groupBoxRecent.AccessibleDescription = resources.GetString("groupBoxRecent.AccessibleDescription");
            this.groupBoxRecent.AccessibleName = resources.GetString("groupBoxRecent.AccessibleName");
            this.groupBoxRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRecent.Anchor")));
            this.groupBoxRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRecent.BackgroundImage")));
            this.groupBoxRecent.Controls.Add(this.labelCstRecent);
            this.groupBoxRecent.Controls.Add(this.timePickerRecent);
            this.groupBoxRecent.Controls.Add(this.datePickerRecent);
            this.groupBoxRecent.Controls.Add(this.textBoxVarRecent);
            this.groupBoxRecent.Controls.Add(this.buttonVarRecent);
            this.groupBoxRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRecent.Dock")));
            this.groupBoxRecent.Enabled = ((bool)(resources.GetObject("groupBoxRecent.Enabled")));
            this.groupBoxRecent.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRecent.Font")));
            this.groupBoxRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRecent.ImeMode")));
            this.groupBoxRecent.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRecent.Location")));
            this.groupBoxRecent.Name = "groupBoxRecent";
            this.groupBoxRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRecent.RightToLeft")));
            this.groupBoxRecent.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRecent.Size")));
            this.groupBoxRecent.TabIndex = ((int)(resources.GetObject("groupBoxRecent.TabIndex")));
            this.groupBoxRecent.TabStop = false;
            this.groupBoxRecent.Text = resources.GetString("groupBoxRecent.Text");
            this.toolTipVar.SetToolTip(this.groupBoxRecent, resources.GetString("groupBoxRecent.ToolTip"));
            this.groupBoxRecent.Visible = ((bool)(resources.GetObject("groupBoxRecent.Visible")));
            // 
            // labelCstRecent
            // 
            this.labelCstRecent.AccessibleDescription = resources.GetString("labelCstRecent.AccessibleDescription");
            this.labelCstRecent.AccessibleName = resources.GetString("labelCstRecent.AccessibleName");
            this.labelCstRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstRecent.Anchor")));
            this.labelCstRecent.AutoSize = ((bool)(resources.GetObject("labelCstRecent.AutoSize")));
            this.labelCstRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstRecent.Dock")));
            this.labelCstRecent.Enabled = ((bool)(resources.GetObject("labelCstRecent.Enabled")));
            this.labelCstRecent.Font = ((System.Drawing.Font)(resources.GetObject("labelCstRecent.Font")));
            this.labelCstRecent.Image = ((System.Drawing.Image)(resources.GetObject("labelCstRecent.Image")));
            this.labelCstRecent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstRecent.ImageAlign")));
            this.labelCstRecent.ImageIndex = ((int)(resources.GetObject("labelCstRecent.ImageIndex")));
            this.labelCstRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstRecent.ImeMode")));
            this.labelCstRecent.Location = ((System.Drawing.Point)(resources.GetObject("labelCstRecent.Location")));
            this.labelCstRecent.Name = "labelCstRecent";
            this.labelCstRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstRecent.RightToLeft")));
            this.labelCstRecent.Size = ((System.Drawing.Size)(resources.GetObject("labelCstRecent.Size")));
            this.labelCstRecent.TabIndex = ((int)(resources.GetObject("labelCstRecent.TabIndex")));
            this.labelCstRecent.Text = resources.GetString("labelCstRecent.Text");
            this.labelCstRecent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstRecent.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelCstRecent, resources.GetString("labelCstRecent.ToolTip"));
            this.labelCstRecent.Visible = ((bool)(resources.GetObject("labelCstRecent.Visible")));
            // 
            // timePickerRecent
            // 
            this.timePickerRecent.AccessibleDescription = resources.GetString("timePickerRecent.AccessibleDescription");
            this.timePickerRecent.AccessibleName = resources.GetString("timePickerRecent.AccessibleName");
            this.timePickerRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timePickerRecent.Anchor")));
            this.timePickerRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timePickerRecent.BackgroundImage")));
            this.timePickerRecent.CalendarFont = ((System.Drawing.Font)(resources.GetObject("timePickerRecent.CalendarFont")));
            this.timePickerRecent.CustomFormat = "";
            this.timePickerRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timePickerRecent.Dock")));
            this.timePickerRecent.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("timePickerRecent.DropDownAlign")));
            this.timePickerRecent.Enabled = ((bool)(resources.GetObject("timePickerRecent.Enabled")));
            this.timePickerRecent.Font = ((System.Drawing.Font)(resources.GetObject("timePickerRecent.Font")));
            this.timePickerRecent.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timePickerRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timePickerRecent.ImeMode")));
            this.timePickerRecent.Location = ((System.Drawing.Point)(resources.GetObject("timePickerRecent.Location")));
            this.timePickerRecent.Name = "timePickerRecent";
            this.timePickerRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timePickerRecent.RightToLeft")));
            this.timePickerRecent.ShowUpDown = true;
            this.timePickerRecent.Size = ((System.Drawing.Size)(resources.GetObject("timePickerRecent.Size")));
            this.timePickerRecent.TabIndex = ((int)(resources.GetObject("timePickerRecent.TabIndex")));
            this.toolTipVar.SetToolTip(this.timePickerRecent, resources.GetString("timePickerRecent.ToolTip"));
            this.timePickerRecent.Visible = ((bool)(resources.GetObject("timePickerRecent.Visible")));
            // 
            // datePickerRecent
            // 
            this.datePickerRecent.AccessibleDescription = resources.GetString("datePickerRecent.AccessibleDescription");
            this.datePickerRecent.AccessibleName = resources.GetString("datePickerRecent.AccessibleName");
            this.datePickerRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("datePickerRecent.Anchor")));
            this.datePickerRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("datePickerRecent.BackgroundImage")));
            this.datePickerRecent.CalendarFont = ((System.Drawing.Font)(resources.GetObject("datePickerRecent.CalendarFont")));
            this.datePickerRecent.Checked = false;
            this.datePickerRecent.CustomFormat = "long";
            this.datePickerRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("datePickerRecent.Dock")));
            this.datePickerRecent.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("datePickerRecent.DropDownAlign")));
            this.datePickerRecent.Enabled = ((bool)(resources.GetObject("datePickerRecent.Enabled")));
            this.datePickerRecent.Font = ((System.Drawing.Font)(resources.GetObject("datePickerRecent.Font")));
            this.datePickerRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("datePickerRecent.ImeMode")));
            this.datePickerRecent.Location = ((System.Drawing.Point)(resources.GetObject("datePickerRecent.Location")));
            this.datePickerRecent.Name = "datePickerRecent";
            this.datePickerRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("datePickerRecent.RightToLeft")));
            this.datePickerRecent.ShowCheckBox = true;
            this.datePickerRecent.Size = ((System.Drawing.Size)(resources.GetObject("datePickerRecent.Size")));
            this.datePickerRecent.TabIndex = ((int)(resources.GetObject("datePickerRecent.TabIndex")));
            this.toolTipVar.SetToolTip(this.datePickerRecent, resources.GetString("datePickerRecent.ToolTip"));
            this.datePickerRecent.Visible = ((bool)(resources.GetObject("datePickerRecent.Visible")));
            this.datePickerRecent.MouseUp += new System.Windows.Forms.MouseEventHandler(this.datePickerRecent_MouseUp);
            // 
            // textBoxVarRecent
            // 
            this.textBoxVarRecent.AccessibleDescription = resources.GetString("textBoxVarRecent.AccessibleDescription");
            this.textBoxVarRecent.AccessibleName = resources.GetString("textBoxVarRecent.AccessibleName");
            this.textBoxVarRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarRecent.Anchor")));
            this.textBoxVarRecent.AutoSize = ((bool)(resources.GetObject("textBoxVarRecent.AutoSize")));
            this.textBoxVarRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarRecent.BackgroundImage")));
            this.textBoxVarRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarRecent.Dock")));
            this.textBoxVarRecent.Enabled = ((bool)(resources.GetObject("textBoxVarRecent.Enabled")));
            this.textBoxVarRecent.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarRecent.Font")));
            this.textBoxVarRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarRecent.ImeMode")));
            this.textBoxVarRecent.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarRecent.Location")));
            this.textBoxVarRecent.MaxLength = ((int)(resources.GetObject("textBoxVarRecent.MaxLength")));
            this.textBoxVarRecent.Multiline = ((bool)(resources.GetObject("textBoxVarRecent.Multiline")));
            this.textBoxVarRecent.Name = "textBoxVarRecent";
            this.textBoxVarRecent.PasswordChar = ((char)(resources.GetObject("textBoxVarRecent.PasswordChar")));
            this.textBoxVarRecent.ReadOnly = true;
            this.textBoxVarRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarRecent.RightToLeft")));
            this.textBoxVarRecent.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarRecent.ScrollBars")));
            this.textBoxVarRecent.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarRecent.Size")));
            this.textBoxVarRecent.TabIndex = ((int)(resources.GetObject("textBoxVarRecent.TabIndex")));
            this.textBoxVarRecent.Text = resources.GetString("textBoxVarRecent.Text");
            this.textBoxVarRecent.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarRecent.TextAlign")));
            this.toolTipVar.SetToolTip(this.textBoxVarRecent, resources.GetString("textBoxVarRecent.ToolTip"));
            this.textBoxVarRecent.Visible = ((bool)(resources.GetObject("textBoxVarRecent.Visible")));
            this.textBoxVarRecent.WordWrap = ((bool)(resources.GetObject("textBoxVarRecent.WordWrap")));
            // 
            // buttonVarRecent
            // 
            this.buttonVarRecent.AccessibleDescription = resources.GetString("buttonVarRecent.AccessibleDescription");
            this.buttonVarRecent.AccessibleName = resources.GetString("buttonVarRecent.AccessibleName");
            this.buttonVarRecent.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarRecent.Anchor")));
            this.buttonVarRecent.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarRecent.BackgroundImage")));
            this.buttonVarRecent.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarRecent.Dock")));
            this.buttonVarRecent.Enabled = ((bool)(resources.GetObject("buttonVarRecent.Enabled")));
            this.buttonVarRecent.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarRecent.FlatStyle")));
            this.buttonVarRecent.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarRecent.Font")));
            this.buttonVarRecent.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarRecent.Image")));
            this.buttonVarRecent.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarRecent.ImageAlign")));
            this.buttonVarRecent.ImageIndex = ((int)(resources.GetObject("buttonVarRecent.ImageIndex")));
            this.buttonVarRecent.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarRecent.ImeMode")));
            this.buttonVarRecent.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarRecent.Location")));
            this.buttonVarRecent.Name = "buttonVarRecent";
            this.buttonVarRecent.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarRecent.RightToLeft")));
            this.buttonVarRecent.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarRecent.Size")));
            this.buttonVarRecent.TabIndex = ((int)(resources.GetObject("buttonVarRecent.TabIndex")));
            this.buttonVarRecent.Text = resources.GetString("buttonVarRecent.Text");
            this.buttonVarRecent.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarRecent.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonVarRecent, resources.GetString("buttonVarRecent.ToolTip"));
            this.buttonVarRecent.Visible = ((bool)(resources.GetObject("buttonVarRecent.Visible")));
            this.buttonVarRecent.Click += new System.EventHandler(this.buttonVarRecent_Click);
            // 
            // groupBoxOldTime
            // 
            this.groupBoxOldTime.AccessibleDescription = resources.GetString("groupBoxOldTime.AccessibleDescription");
            this.groupBoxOldTime.AccessibleName = resources.GetString("groupBoxOldTime.AccessibleName");
            this.groupBoxOldTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxOldTime.Anchor")));
            this.groupBoxOldTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxOldTime.BackgroundImage")));
            this.groupBoxOldTime.Controls.Add(this.labelCstOld);
            this.groupBoxOldTime.Controls.Add(this.timePickerOld);
            this.groupBoxOldTime.Controls.Add(this.datePickerOld);
            this.groupBoxOldTime.Controls.Add(this.textBoxVarOld);
            this.groupBoxOldTime.Controls.Add(this.buttonVarOld);
            this.groupBoxOldTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxOldTime.Dock")));
            this.groupBoxOldTime.Enabled = ((bool)(resources.GetObject("groupBoxOldTime.Enabled")));
            this.groupBoxOldTime.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxOldTime.Font")));
            this.groupBoxOldTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxOldTime.ImeMode")));
            this.groupBoxOldTime.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxOldTime.Location")));
            this.groupBoxOldTime.Name = "groupBoxOldTime";
            this.groupBoxOldTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxOldTime.RightToLeft")));
            this.groupBoxOldTime.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxOldTime.Size")));
            this.groupBoxOldTime.TabIndex = ((int)(resources.GetObject("groupBoxOldTime.TabIndex")));
            this.groupBoxOldTime.TabStop = false;
            this.groupBoxOldTime.Text = resources.GetString("groupBoxOldTime.Text");
            this.toolTipVar.SetToolTip(this.groupBoxOldTime, resources.GetString("groupBoxOldTime.ToolTip"));
            this.groupBoxOldTime.Visible = ((bool)(resources.GetObject("groupBoxOldTime.Visible")));
            // 
            // labelCstOld
            // 
            this.labelCstOld.AccessibleDescription = resources.GetString("labelCstOld.AccessibleDescription");
            this.labelCstOld.AccessibleName = resources.GetString("labelCstOld.AccessibleName");
            this.labelCstOld.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstOld.Anchor")));
            this.labelCstOld.AutoSize = ((bool)(resources.GetObject("labelCstOld.AutoSize")));
            this.labelCstOld.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstOld.Dock")));
            this.labelCstOld.Enabled = ((bool)(resources.GetObject("labelCstOld.Enabled")));
            this.labelCstOld.Font = ((System.Drawing.Font)(resources.GetObject("labelCstOld.Font")));
            this.labelCstOld.Image = ((System.Drawing.Image)(resources.GetObject("labelCstOld.Image")));
            this.labelCstOld.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstOld.ImageAlign")));
            this.labelCstOld.ImageIndex = ((int)(resources.GetObject("labelCstOld.ImageIndex")));
            this.labelCstOld.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstOld.ImeMode")));
            this.labelCstOld.Location = ((System.Drawing.Point)(resources.GetObject("labelCstOld.Location")));
            this.labelCstOld.Name = "labelCstOld";
            this.labelCstOld.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstOld.RightToLeft")));
            this.labelCstOld.Size = ((System.Drawing.Size)(resources.GetObject("labelCstOld.Size")));
            this.labelCstOld.TabIndex = ((int)(resources.GetObject("labelCstOld.TabIndex")));
            this.labelCstOld.Text = resources.GetString("labelCstOld.Text");
            this.labelCstOld.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstOld.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelCstOld, resources.GetString("labelCstOld.ToolTip"));
            this.labelCstOld.Visible = ((bool)(resources.GetObject("labelCstOld.Visible")));
            // 
            // timePickerOld
            // 
            this.timePickerOld.AccessibleDescription = resources.GetString("timePickerOld.AccessibleDescription");
            this.timePickerOld.AccessibleName = resources.GetString("timePickerOld.AccessibleName");
            this.timePickerOld.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("timePickerOld.Anchor")));
            this.timePickerOld.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("timePickerOld.BackgroundImage")));
            this.timePickerOld.CalendarFont = ((System.Drawing.Font)(resources.GetObject("timePickerOld.CalendarFont")));
            this.timePickerOld.CustomFormat = "";
            this.timePickerOld.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("timePickerOld.Dock")));
            this.timePickerOld.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("timePickerOld.DropDownAlign")));
            this.timePickerOld.Enabled = ((bool)(resources.GetObject("timePickerOld.Enabled")));
            this.timePickerOld.Font = ((System.Drawing.Font)(resources.GetObject("timePickerOld.Font")));
            this.timePickerOld.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.timePickerOld.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("timePickerOld.ImeMode")));
            this.timePickerOld.Location = ((System.Drawing.Point)(resources.GetObject("timePickerOld.Location")));
            this.timePickerOld.Name = "timePickerOld";
            this.timePickerOld.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("timePickerOld.RightToLeft")));
            this.timePickerOld.ShowUpDown = true;
            this.timePickerOld.Size = ((System.Drawing.Size)(resources.GetObject("timePickerOld.Size")));
            this.timePickerOld.TabIndex = ((int)(resources.GetObject("timePickerOld.TabIndex")));
            this.toolTipVar.SetToolTip(this.timePickerOld, resources.GetString("timePickerOld.ToolTip"));
            this.timePickerOld.Visible = ((bool)(resources.GetObject("timePickerOld.Visible")));
            // 
            // datePickerOld
            // 
            this.datePickerOld.AccessibleDescription = resources.GetString("datePickerOld.AccessibleDescription");
            this.datePickerOld.AccessibleName = resources.GetString("datePickerOld.AccessibleName");
            this.datePickerOld.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("datePickerOld.Anchor")));
            this.datePickerOld.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("datePickerOld.BackgroundImage")));
            this.datePickerOld.CalendarFont = ((System.Drawing.Font)(resources.GetObject("datePickerOld.CalendarFont")));
            this.datePickerOld.Checked = false;
            this.datePickerOld.CustomFormat = "long";
            this.datePickerOld.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("datePickerOld.Dock")));
            this.datePickerOld.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("datePickerOld.DropDownAlign")));
            this.datePickerOld.Enabled = ((bool)(resources.GetObject("datePickerOld.Enabled")));
            this.datePickerOld.Font = ((System.Drawing.Font)(resources.GetObject("datePickerOld.Font")));
            this.datePickerOld.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("datePickerOld.ImeMode")));
            this.datePickerOld.Location = ((System.Drawing.Point)(resources.GetObject("datePickerOld.Location")));
            this.datePickerOld.Name = "datePickerOld";
            this.datePickerOld.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("datePickerOld.RightToLeft")));
            this.datePickerOld.ShowCheckBox = true;
            this.datePickerOld.Size = ((System.Drawing.Size)(resources.GetObject("datePickerOld.Size")));
            this.datePickerOld.TabIndex = ((int)(resources.GetObject("datePickerOld.TabIndex")));
            this.toolTipVar.SetToolTip(this.datePickerOld, resources.GetString("datePickerOld.ToolTip"));
            this.datePickerOld.Visible = ((bool)(resources.GetObject("datePickerOld.Visible")));
            this.datePickerOld.MouseUp += new System.Windows.Forms.MouseEventHandler(this.datePickerOld_MouseUp);
            // 
            // textBoxVarOld
            // 
            this.textBoxVarOld.AccessibleDescription = resources.GetString("textBoxVarOld.AccessibleDescription");
            this.textBoxVarOld.AccessibleName = resources.GetString("textBoxVarOld.AccessibleName");
            this.textBoxVarOld.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarOld.Anchor")));
            this.textBoxVarOld.AutoSize = ((bool)(resources.GetObject("textBoxVarOld.AutoSize")));
            this.textBoxVarOld.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarOld.BackgroundImage")));
            this.textBoxVarOld.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarOld.Dock")));
            this.textBoxVarOld.Enabled = ((bool)(resources.GetObject("textBoxVarOld.Enabled")));
            this.textBoxVarOld.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarOld.Font")));
            this.textBoxVarOld.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarOld.ImeMode")));
            this.textBoxVarOld.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarOld.Location")));
            this.textBoxVarOld.MaxLength = ((int)(resources.GetObject("textBoxVarOld.MaxLength")));
            this.textBoxVarOld.Multiline = ((bool)(resources.GetObject("textBoxVarOld.Multiline")));
            this.textBoxVarOld.Name = "textBoxVarOld";
            this.textBoxVarOld.PasswordChar = ((char)(resources.GetObject("textBoxVarOld.PasswordChar")));
            this.textBoxVarOld.ReadOnly = true;
            this.textBoxVarOld.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarOld.RightToLeft")));
            this.textBoxVarOld.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarOld.ScrollBars")));
            this.textBoxVarOld.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarOld.Size")));
            this.textBoxVarOld.TabIndex = ((int)(resources.GetObject("textBoxVarOld.TabIndex")));
            this.textBoxVarOld.Text = resources.GetString("textBoxVarOld.Text");
            this.textBoxVarOld.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarOld.TextAlign")));
            this.toolTipVar.SetToolTip(this.textBoxVarOld, resources.GetString("textBoxVarOld.ToolTip"));
            this.textBoxVarOld.Visible = ((bool)(resources.GetObject("textBoxVarOld.Visible")));
            this.textBoxVarOld.WordWrap = ((bool)(resources.GetObject("textBoxVarOld.WordWrap")));
            // 
            // buttonVarOld
            // 
            this.buttonVarOld.AccessibleDescription = resources.GetString("buttonVarOld.AccessibleDescription");
            this.buttonVarOld.AccessibleName = resources.GetString("buttonVarOld.AccessibleName");
            this.buttonVarOld.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarOld.Anchor")));
            this.buttonVarOld.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarOld.BackgroundImage")));
            this.buttonVarOld.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarOld.Dock")));
            this.buttonVarOld.Enabled = ((bool)(resources.GetObject("buttonVarOld.Enabled")));
            this.buttonVarOld.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarOld.FlatStyle")));
            this.buttonVarOld.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarOld.Font")));
            this.buttonVarOld.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarOld.Image")));
            this.buttonVarOld.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarOld.ImageAlign")));
            this.buttonVarOld.ImageIndex = ((int)(resources.GetObject("buttonVarOld.ImageIndex")));
            this.buttonVarOld.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarOld.ImeMode")));
            this.buttonVarOld.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarOld.Location")));
            this.buttonVarOld.Name = "buttonVarOld";
            this.buttonVarOld.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarOld.RightToLeft")));
            this.buttonVarOld.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarOld.Size")));
            this.buttonVarOld.TabIndex = ((int)(resources.GetObject("buttonVarOld.TabIndex")));
            this.buttonVarOld.Text = resources.GetString("buttonVarOld.Text");
            this.buttonVarOld.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarOld.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonVarOld, resources.GetString("buttonVarOld.ToolTip"));
            this.buttonVarOld.Visible = ((bool)(resources.GetObject("buttonVarOld.Visible")));
            this.buttonVarOld.Click += new System.EventHandler(this.buttonVarOld_Click);
            // 
            // comboBoxDiff
            // 
            this.comboBoxDiff.AccessibleDescription = resources.GetString("comboBoxDiff.AccessibleDescription");
            this.comboBoxDiff.AccessibleName = resources.GetString("comboBoxDiff.AccessibleName");
            this.comboBoxDiff.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxDiff.Anchor")));
            this.comboBoxDiff.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxDiff.BackgroundImage")));
            this.comboBoxDiff.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxDiff.Dock")));
            this.comboBoxDiff.Enabled = ((bool)(resources.GetObject("comboBoxDiff.Enabled")));
            this.comboBoxDiff.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxDiff.Font")));
            this.comboBoxDiff.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxDiff.ImeMode")));
            this.comboBoxDiff.IntegralHeight = ((bool)(resources.GetObject("comboBoxDiff.IntegralHeight")));
            this.comboBoxDiff.ItemHeight = ((int)(resources.GetObject("comboBoxDiff.ItemHeight")));
            this.comboBoxDiff.Items.AddRange(new object[] {
            resources.GetString("comboBoxDiff.Items"),
            resources.GetString("comboBoxDiff.Items1"),
            resources.GetString("comboBoxDiff.Items2"),
            resources.GetString("comboBoxDiff.Items3"),
            resources.GetString("comboBoxDiff.Items4"),
            resources.GetString("comboBoxDiff.Items5"),
            resources.GetString("comboBoxDiff.Items6"),
            resources.GetString("comboBoxDiff.Items7")});
            this.comboBoxDiff.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxDiff.Location")));
            this.comboBoxDiff.MaxDropDownItems = ((int)(resources.GetObject("comboBoxDiff.MaxDropDownItems")));
            this.comboBoxDiff.MaxLength = ((int)(resources.GetObject("comboBoxDiff.MaxLength")));
            this.comboBoxDiff.Name = "comboBoxDiff";
            this.comboBoxDiff.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxDiff.RightToLeft")));
            this.comboBoxDiff.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxDiff.Size")));
            this.comboBoxDiff.TabIndex = ((int)(resources.GetObject("comboBoxDiff.TabIndex")));
            this.comboBoxDiff.Text = resources.GetString("comboBoxDiff.Text");
            this.toolTipVar.SetToolTip(this.comboBoxDiff, resources.GetString("comboBoxDiff.ToolTip"));
            this.comboBoxDiff.Visible = ((bool)(resources.GetObject("comboBoxDiff.Visible")));
            // 
            // labelDiff
            // 
            this.labelDiff.AccessibleDescription = resources.GetString("labelDiff.AccessibleDescription");
            this.labelDiff.AccessibleName = resources.GetString("labelDiff.AccessibleName");
            this.labelDiff.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelDiff.Anchor")));
            this.labelDiff.AutoSize = ((bool)(resources.GetObject("labelDiff.AutoSize")));
            this.labelDiff.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelDiff.Dock")));
            this.labelDiff.Enabled = ((bool)(resources.GetObject("labelDiff.Enabled")));
            this.labelDiff.Font = ((System.Drawing.Font)(resources.GetObject("labelDiff.Font")));
            this.labelDiff.Image = ((System.Drawing.Image)(resources.GetObject("labelDiff.Image")));
            this.labelDiff.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDiff.ImageAlign")));
            this.labelDiff.ImageIndex = ((int)(resources.GetObject("labelDiff.ImageIndex")));
            this.labelDiff.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelDiff.ImeMode")));
            this.labelDiff.Location = ((System.Drawing.Point)(resources.GetObject("labelDiff.Location")));
            this.labelDiff.Name = "labelDiff";
            this.labelDiff.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelDiff.RightToLeft")));
            this.labelDiff.Size = ((System.Drawing.Size)(resources.GetObject("labelDiff.Size")));
            this.labelDiff.TabIndex = ((int)(resources.GetObject("labelDiff.TabIndex")));
            this.labelDiff.Text = resources.GetString("labelDiff.Text");
            this.labelDiff.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDiff.TextAlign")));
            this.toolTipVar.SetToolTip(this.labelDiff, resources.GetString("labelDiff.ToolTip"));
            this.labelDiff.Visible = ((bool)(resources.GetObject("labelDiff.Visible")));
            // 
            // FFunctionDiffTime
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.labelDiff);
            this.Controls.Add(this.comboBoxDiff);
            this.Controls.Add(this.groupBoxOldTime);
            this.Controls.Add(this.groupBoxRecent);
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
            this.Name = "FFunctionDiffTime";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Click += new System.EventHandler(this.buttonVarRecent_Click);
            this.Load += new System.EventHandler(this.FFunctionDiffTime_Load);
            this.groupBoxRecent.ResumeLayout(false);
            this.groupBoxOldTime.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Starts the transaction that OK commits or Cancel and OnClosed roll back, so it must run
		/// before any edit. Each stored field is applied only when it is non-null and non-empty.
		/// The casts assume the run is already an SDBFunctionDiffTime.
		/// </summary>
		private void FFunctionDiffTime_Load(object sender, System.EventArgs e) {
			m_variable.StartTransaction();

			string var;

			var = ((SDBFunctionDiffTime)m_variable.run).VarRecent;
			if (var != null && ! "".Equals(var))
				textBoxVarRecent.Text = SDBFunction.VarNameAndTitle(var, m_study);

			var = ((SDBFunctionDiffTime)m_variable.run).VarOld;
			if (var != null && ! "".Equals(var))
				textBoxVarOld.Text = SDBFunction.VarNameAndTitle(var, m_study);

			var = ((SDBFunctionDiffTime)m_variable.run).CstRecent;
			if (var != null && ! "".Equals(var)) {
				// The same stored string feeds both pickers: the date picker shows its date part,
				// and the time picker, formatted as Time, shows its time part. DateTime.Parse
				// reads it in the current culture, as ToShortDateString and ToLongTimeString write
				// it in OK.
				datePickerRecent.Value = DateTime.Parse(var);
                timePickerRecent.Value = DateTime.Parse(var);
			    // A checked date box marks this side as a constant, which OK relies on when the
			    // variable box is empty.
			    datePickerRecent.Checked = true;
				timePickerRecent.Enabled = true;
			}

			var = ((SDBFunctionDiffTime)m_variable.run).CstOld;
			if (var != null && ! "".Equals(var)) {
				datePickerOld.Value = DateTime.Parse(var);
                timePickerOld.Value = DateTime.Parse(var);
			    datePickerOld.Checked = true;
				timePickerOld.Enabled = true;
			}

			var = ((SDBFunctionDiffTime)m_variable.run).DiffUnit;
			if (var != null && ! "".Equals(var)) {
				comboBoxDiff.Text = var;
			}
		}

		/// <summary>
		/// Lets the user pick a single-dimension TEXT variable as the recent moment. The form's own
		/// Click event is also wired here, so clicking the dialog background opens the chooser as
		/// well.
		/// </summary>
		private void buttonVarRecent_Click(object sender, System.EventArgs e) {
			FChooseVariable variableChooser;
			ArrayList variableTypes = new ArrayList();
			variableTypes.Add(EVariableType.TEXT);
			string varName = "";
			if (! "".Equals(textBoxVarRecent.Text))
				varName = SDBFunction.VarNameWithoutTitle(textBoxVarRecent.Text);

			// The chooser reopens on the current variable only if the name in the box still exists
			// in the study.
			if (! "".Equals(varName) && m_study.variablesHT.ContainsKey(varName)) {
				variableChooser = new FChooseVariable(m_variable, varName, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			} else {
				variableChooser = new FChooseVariable(m_variable, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			// Both an OK result and a selected row are needed; otherwise nothing changes.
			if (variableChooser.ShowDialog() == DialogResult.OK && variableChooser.listViewVariables.SelectedIndices.Count > 0) {
				ListViewItem itemSelected = variableChooser.listViewVariables.Items[variableChooser.listViewVariables.SelectedIndices[0]];
				// A variable with more than one dimension is refused, and the previous choice is
				// kept.
				if (variableChooser.IsMoreThanOneDimension(itemSelected)) {
					SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
					return;
				}
				varName = SDBFunction.VarNameWithoutTitle(variableChooser.GetVariableNameWithoutDimension(itemSelected));
				m_variable.study.GetVariable(varName);
				textBoxVarRecent.Text = variableChooser.GetVariableNameAndTitle(itemSelected);
				// A chosen variable replaces any constant for this side.
				datePickerRecent.Checked = false;
				timePickerRecent.Enabled = false;
				m_modified = true;
			}
		}
		/// <summary>
		/// Same flow as the recent side, applied to the old-moment controls.
		/// </summary>
		private void buttonVarOld_Click(object sender, System.EventArgs e) {
			FChooseVariable variableChooser;
			ArrayList variableTypes = new ArrayList();
			variableTypes.Add(EVariableType.TEXT);
			string varName = "";
			if (! "".Equals(textBoxVarOld.Text))
				varName = SDBFunction.VarNameWithoutTitle(textBoxVarOld.Text);

			if (! "".Equals(varName) && m_study.variablesHT.ContainsKey(varName)) {
				variableChooser = new FChooseVariable(m_variable, varName, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			} else {
				variableChooser = new FChooseVariable(m_variable, variableTypes, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			if (variableChooser.ShowDialog() == DialogResult.OK && variableChooser.listViewVariables.SelectedIndices.Count > 0) {
				ListViewItem itemSelected = variableChooser.listViewVariables.Items[variableChooser.listViewVariables.SelectedIndices[0]];
				if (variableChooser.IsMoreThanOneDimension(itemSelected)) {
					SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
					return;
				}
 				varName = SDBFunction.VarNameWithoutTitle(variableChooser.GetVariableNameWithoutDimension(itemSelected));
				m_variable.study.GetVariable(varName);
				textBoxVarOld.Text = variableChooser.GetVariableNameAndTitle(itemSelected);
				datePickerOld.Checked = false;
				timePickerOld.Enabled = false;
				m_modified = true;
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e) {
			// The run is replaced before any check. A declined warning only keeps the dialog open,
			// and the transaction from Load stays pending.
			m_variable.run = SDBFunction.newFunction(EFunctionType.DIFFTIME, m_variable);

			// A variable name in the text box wins over a checked date. The constant is stored as
			// the short date, a space, then the long time.
			if (! "".Equals(textBoxVarRecent.Text)) {
				((SDBFunctionDiffTime)m_variable.run).VarRecent = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVarRecent.Text);;
			} else if (datePickerRecent.Checked) {
			    ((SDBFunctionDiffTime) m_variable.run).CstRecent = datePickerRecent.Value.ToShortDateString();
			    ((SDBFunctionDiffTime) m_variable.run).CstRecent = ((SDBFunctionDiffTime) m_variable.run).CstRecent + " " + timePickerRecent.Value.ToLongTimeString();
			} else {
				// With neither a variable nor a checked date, Yes saves without a recent moment.
				// No clears the DialogResult the OK button set, so the dialog stays open.
				string question = FMain.message("Warning.NoRecentVariableOrConstChoosen");
				string title = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, question,title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			if (! "".Equals(textBoxVarOld.Text)) {
				((SDBFunctionDiffTime)m_variable.run).VarOld = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVarOld.Text);
			} else if (datePickerOld.Checked) {
			    ((SDBFunctionDiffTime)m_variable.run).CstOld = datePickerOld.Value.ToShortDateString() ;
			    ((SDBFunctionDiffTime)m_variable.run).CstOld = ((SDBFunctionDiffTime)m_variable.run).CstOld + " " + timePickerOld.Value.ToLongTimeString();
			} else {
				string question = FMain.message("Warning.NoOldVariableOrConstChoosen");
				string title = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, question,title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			// The combo allows typed text, so any non-empty text is accepted as the unit.
			if (! "".Equals(comboBoxDiff.Text)) {
				((SDBFunctionDiffTime)m_variable.run).DiffUnit = SDBFunction.VarNameWithoutTitleOccurOK(comboBoxDiff.Text);;
			} else {
				string question = FMain.message("Warning.NoDiffUnitChoosen");
				string title = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, question,title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			// The used-variable list is rebuilt from both boxes, so a replaced variable is no
			// longer recorded as used.
			m_variable.VarsUsedHT.Clear();
			m_variable.AddToVarsUsed(textBoxVarRecent.Text);
			m_variable.AddToVarsUsed(textBoxVarOld.Text);
			m_variable.Commit();
			this.Close();
		}
		protected override void OnClosed(EventArgs e) {
			// Closing by the title-bar box rolls back the transaction opened in Load; after OK
			// commits in its Click, which Mono runs after Closed; after Cancel none is left.
			if (DialogResult != DialogResult.OK)
				m_variable.Rollback();
			base.OnClosed(e);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e) {
			string msg = FMain.message("Warning.Quit.AskConfirmation");
			string title = FMain.message("Warning.CancelModifications");
			// Confirmation is asked only when m_modified is set. Answering No clears DialogResult
			// so the dialog stays open.
			if (m_modified && (MessageBox.Show(this, msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)) {
				this.DialogResult = DialogResult.None;
				return;
			}
			m_variable.Rollback();
			this.Close();
		}

		/// <summary>
		/// MouseUp fires after the click has toggled the checkbox, so the time picker follows the
		/// new state. Any mouse release on the date picker clears the chosen variable and switches
		/// this side to constant entry.
		/// </summary>
		private void datePickerRecent_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			timePickerRecent.Enabled = datePickerRecent.Checked;
			textBoxVarRecent.Text = "";
			m_modified = true;
		}
		/// <summary>
		/// Mirror of the recent-side handler for the old moment.
		/// </summary>
		private void datePickerOld_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
			timePickerOld.Enabled = datePickerOld.Checked;
			textBoxVarOld.Text = "";
			m_modified = true;
		}
	}
}
