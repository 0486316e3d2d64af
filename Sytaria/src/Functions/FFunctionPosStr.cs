/*
 * Runs a modal dialog that edits the settings of a variable's string-position function. The
 * settings are where to search (a text variable or a constant), what to search for, the start
 * position, and the case and whole-word options. Load opens a transaction on the variable and
 * fills the controls from its current SDBFunctionPosStr. OK builds a fresh function from the
 * controls, rebuilds the variable's used-variables list and commits. Cancel, or any other close
 * that isn't OK, rolls back. The m_transactionOpen flag links these paths so that only one of
 * Commit or Rollback ends the transaction.
 */
namespace Sytaria.Functions
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Sytaria.Study;
	using Sytaria.Misc;

	public class FFunctionPosStr : SDBListView.SDBListViewButtonEditorDlg
	{
		#region UI OBJECTS

		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;

		private System.Windows.Forms.ToolTip toolTipVar;
		private System.ComponentModel.IContainer components;
		#endregion 
		#region PRIVATE MEMBERS
		/// <summary>
		/// Set by the variable pickers and the constant text boxes. Only Cancel reads it, to decide
		/// whether to ask before discarding. Load fills the constant boxes, which raises
		/// TextChanged, so the flag is already true whenever a saved constant exists.
		/// </summary>
		private bool				m_modified;
		private SDBVariable					m_variable;
		private System.Windows.Forms.GroupBox groupBoxSearchIn;
		private System.Windows.Forms.Label labelCstSearchIn;
		private System.Windows.Forms.TextBox textBoxVarSearchIn;
		private System.Windows.Forms.Button buttonVarSearchIn;
		private System.Windows.Forms.TextBox textBoxCstSearchIn;
		private System.Windows.Forms.GroupBox groupBoxSearchFor;
		private System.Windows.Forms.TextBox textBoxCstSearchFor;
		private System.Windows.Forms.Label labelCstSearchFor;
		private System.Windows.Forms.TextBox textBoxVarSearchFor;
		private System.Windows.Forms.Button buttonVarSearchFor;
		private System.Windows.Forms.Label labelBeginAt;
		private System.Windows.Forms.NumericUpDown numericUpDownBeginAt;
		private System.Windows.Forms.CheckBox checkBoxCaseUnsensitive;
		private System.Windows.Forms.CheckBox checkBoxWordOnly;
		private SDBStudy m_study;
		/// <summary>
		/// True from StartTransaction in Load until OK commits or Cancel rolls back. OnClosing
		/// checks it so a close by any other route still rolls back, and does so only once.
		/// </summary>
		private bool m_transactionOpen;
		#endregion PRIVATE MEMBERS


		#region INIT

		/// <summary>
		/// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or the casts throw.
		/// The study is kept for looking up variable names and titles.
		/// </summary>
		public FFunctionPosStr(object v)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			#region INIT VARIABLES
			Sytaria.Study.SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper) v;
			this.m_variable	= (SDBVariable) wrapper.data;
			this.m_study = this.m_variable.study;
			#endregion INIT VARIABLES
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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
		/// Nearly every layout value comes from the form's resources. The values fixed in code are
		/// the OK and Cancel dialog results, the read-only variable boxes and the begin-at range of
		/// 1 to 1,000,000 starting at 1. OK's DialogResult closes the form unless a handler resets
		/// it to None.
		/// </summary>
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionPosStr));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
			this.groupBoxSearchIn = new System.Windows.Forms.GroupBox();
			this.textBoxCstSearchIn = new System.Windows.Forms.TextBox();
			this.labelCstSearchIn = new System.Windows.Forms.Label();
			this.textBoxVarSearchIn = new System.Windows.Forms.TextBox();
			this.buttonVarSearchIn = new System.Windows.Forms.Button();
			this.groupBoxSearchFor = new System.Windows.Forms.GroupBox();
			this.textBoxCstSearchFor = new System.Windows.Forms.TextBox();
			this.labelCstSearchFor = new System.Windows.Forms.Label();
			this.textBoxVarSearchFor = new System.Windows.Forms.TextBox();
			this.buttonVarSearchFor = new System.Windows.Forms.Button();
			this.labelBeginAt = new System.Windows.Forms.Label();
			this.numericUpDownBeginAt = new System.Windows.Forms.NumericUpDown();
			this.checkBoxCaseUnsensitive = new System.Windows.Forms.CheckBox();
			this.checkBoxWordOnly = new System.Windows.Forms.CheckBox();
			this.groupBoxSearchIn.SuspendLayout();
			this.groupBoxSearchFor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBeginAt)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = ((string)(resources.GetObject("buttonCancel.AccessibleDescription")));
			this.buttonCancel.AccessibleName = ((string)(resources.GetObject("buttonCancel.AccessibleName")));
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
			this.buttonCancel.Click += new System.EventHandler (this.buttonCancel_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.AccessibleDescription = ((string)(resources.GetObject("buttonOk.AccessibleDescription")));
			this.buttonOk.AccessibleName = ((string)(resources.GetObject("buttonOk.AccessibleName")));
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
			this.buttonOk.Click += new System.EventHandler (this.buttonOk_Click);
			// 
			// groupBoxSearchIn
			// 
			this.groupBoxSearchIn.AccessibleDescription = ((string)(resources.GetObject("groupBoxSearchIn.AccessibleDescription")));
			this.groupBoxSearchIn.AccessibleName = ((string)(resources.GetObject("groupBoxSearchIn.AccessibleName")));
			this.groupBoxSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxSearchIn.Anchor")));
			this.groupBoxSearchIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxSearchIn.BackgroundImage")));
			this.groupBoxSearchIn.Controls.Add(this.textBoxCstSearchIn);
			this.groupBoxSearchIn.Controls.Add(this.labelCstSearchIn);
			this.groupBoxSearchIn.Controls.Add(this.textBoxVarSearchIn);
			this.groupBoxSearchIn.Controls.Add(this.buttonVarSearchIn);
			this.groupBoxSearchIn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxSearchIn.Dock")));
			this.groupBoxSearchIn.Enabled = ((bool)(resources.GetObject("groupBoxSearchIn.Enabled")));
			this.groupBoxSearchIn.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxSearchIn.Font")));
			this.groupBoxSearchIn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxSearchIn.ImeMode")));
			this.groupBoxSearchIn.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxSearchIn.Location")));
			this.groupBoxSearchIn.Name = "groupBoxSearchIn";
			this.groupBoxSearchIn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxSearchIn.RightToLeft")));
			this.groupBoxSearchIn.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxSearchIn.Size")));
			this.groupBoxSearchIn.TabIndex = ((int)(resources.GetObject("groupBoxSearchIn.TabIndex")));
			this.groupBoxSearchIn.TabStop = false;
			this.groupBoxSearchIn.Text = resources.GetString("groupBoxSearchIn.Text");
			this.toolTipVar.SetToolTip(this.groupBoxSearchIn, resources.GetString("groupBoxSearchIn.ToolTip"));
			this.groupBoxSearchIn.Visible = ((bool)(resources.GetObject("groupBoxSearchIn.Visible")));
			// 
			// textBoxCstSearchIn
			// 
			this.textBoxCstSearchIn.AccessibleDescription = ((string)(resources.GetObject("textBoxCstSearchIn.AccessibleDescription")));
			this.textBoxCstSearchIn.AccessibleName = ((string)(resources.GetObject("textBoxCstSearchIn.AccessibleName")));
			this.textBoxCstSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCstSearchIn.Anchor")));
			this.textBoxCstSearchIn.AutoSize = ((bool)(resources.GetObject("textBoxCstSearchIn.AutoSize")));
			this.textBoxCstSearchIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCstSearchIn.BackgroundImage")));
			this.textBoxCstSearchIn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCstSearchIn.Dock")));
			this.textBoxCstSearchIn.Enabled = ((bool)(resources.GetObject("textBoxCstSearchIn.Enabled")));
			this.textBoxCstSearchIn.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCstSearchIn.Font")));
			this.textBoxCstSearchIn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCstSearchIn.ImeMode")));
			this.textBoxCstSearchIn.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCstSearchIn.Location")));
			this.textBoxCstSearchIn.MaxLength = ((int)(resources.GetObject("textBoxCstSearchIn.MaxLength")));
			this.textBoxCstSearchIn.Multiline = ((bool)(resources.GetObject("textBoxCstSearchIn.Multiline")));
			this.textBoxCstSearchIn.Name = "textBoxCstSearchIn";
			this.textBoxCstSearchIn.PasswordChar = ((char)(resources.GetObject("textBoxCstSearchIn.PasswordChar")));
			this.textBoxCstSearchIn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCstSearchIn.RightToLeft")));
			this.textBoxCstSearchIn.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCstSearchIn.ScrollBars")));
			this.textBoxCstSearchIn.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCstSearchIn.Size")));
			this.textBoxCstSearchIn.TabIndex = ((int)(resources.GetObject("textBoxCstSearchIn.TabIndex")));
			this.textBoxCstSearchIn.Text = resources.GetString("textBoxCstSearchIn.Text");
			this.textBoxCstSearchIn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCstSearchIn.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxCstSearchIn, resources.GetString("textBoxCstSearchIn.ToolTip"));
			this.textBoxCstSearchIn.Visible = ((bool)(resources.GetObject("textBoxCstSearchIn.Visible")));
			this.textBoxCstSearchIn.WordWrap = ((bool)(resources.GetObject("textBoxCstSearchIn.WordWrap")));
			this.textBoxCstSearchIn.TextChanged += new System.EventHandler (this.textBoxCstSearchIn_TextChanged);
			// 
			// labelCstSearchIn
			// 
			this.labelCstSearchIn.AccessibleDescription = ((string)(resources.GetObject("labelCstSearchIn.AccessibleDescription")));
			this.labelCstSearchIn.AccessibleName = ((string)(resources.GetObject("labelCstSearchIn.AccessibleName")));
			this.labelCstSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstSearchIn.Anchor")));
			this.labelCstSearchIn.AutoSize = ((bool)(resources.GetObject("labelCstSearchIn.AutoSize")));
			this.labelCstSearchIn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstSearchIn.Dock")));
			this.labelCstSearchIn.Enabled = ((bool)(resources.GetObject("labelCstSearchIn.Enabled")));
			this.labelCstSearchIn.Font = ((System.Drawing.Font)(resources.GetObject("labelCstSearchIn.Font")));
			this.labelCstSearchIn.Image = ((System.Drawing.Image)(resources.GetObject("labelCstSearchIn.Image")));
			this.labelCstSearchIn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstSearchIn.ImageAlign")));
			this.labelCstSearchIn.ImageIndex = ((int)(resources.GetObject("labelCstSearchIn.ImageIndex")));
			this.labelCstSearchIn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstSearchIn.ImeMode")));
			this.labelCstSearchIn.Location = ((System.Drawing.Point)(resources.GetObject("labelCstSearchIn.Location")));
			this.labelCstSearchIn.Name = "labelCstSearchIn";
			this.labelCstSearchIn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstSearchIn.RightToLeft")));
			this.labelCstSearchIn.Size = ((System.Drawing.Size)(resources.GetObject("labelCstSearchIn.Size")));
			this.labelCstSearchIn.TabIndex = ((int)(resources.GetObject("labelCstSearchIn.TabIndex")));
			this.labelCstSearchIn.Text = resources.GetString("labelCstSearchIn.Text");
			this.labelCstSearchIn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstSearchIn.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelCstSearchIn, resources.GetString("labelCstSearchIn.ToolTip"));
			this.labelCstSearchIn.Visible = ((bool)(resources.GetObject("labelCstSearchIn.Visible")));
			// 
			// textBoxVarSearchIn
			// 
			this.textBoxVarSearchIn.AccessibleDescription = ((string)(resources.GetObject("textBoxVarSearchIn.AccessibleDescription")));
			this.textBoxVarSearchIn.AccessibleName = ((string)(resources.GetObject("textBoxVarSearchIn.AccessibleName")));
			this.textBoxVarSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarSearchIn.Anchor")));
			this.textBoxVarSearchIn.AutoSize = ((bool)(resources.GetObject("textBoxVarSearchIn.AutoSize")));
			this.textBoxVarSearchIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarSearchIn.BackgroundImage")));
			this.textBoxVarSearchIn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarSearchIn.Dock")));
			this.textBoxVarSearchIn.Enabled = ((bool)(resources.GetObject("textBoxVarSearchIn.Enabled")));
			this.textBoxVarSearchIn.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarSearchIn.Font")));
			this.textBoxVarSearchIn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarSearchIn.ImeMode")));
			this.textBoxVarSearchIn.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarSearchIn.Location")));
			this.textBoxVarSearchIn.MaxLength = ((int)(resources.GetObject("textBoxVarSearchIn.MaxLength")));
			this.textBoxVarSearchIn.Multiline = ((bool)(resources.GetObject("textBoxVarSearchIn.Multiline")));
			this.textBoxVarSearchIn.Name = "textBoxVarSearchIn";
			this.textBoxVarSearchIn.PasswordChar = ((char)(resources.GetObject("textBoxVarSearchIn.PasswordChar")));
			this.textBoxVarSearchIn.ReadOnly = true;
			this.textBoxVarSearchIn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarSearchIn.RightToLeft")));
			this.textBoxVarSearchIn.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarSearchIn.ScrollBars")));
			this.textBoxVarSearchIn.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarSearchIn.Size")));
			this.textBoxVarSearchIn.TabIndex = ((int)(resources.GetObject("textBoxVarSearchIn.TabIndex")));
			this.textBoxVarSearchIn.Text = resources.GetString("textBoxVarSearchIn.Text");
			this.textBoxVarSearchIn.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarSearchIn.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarSearchIn, resources.GetString("textBoxVarSearchIn.ToolTip"));
			this.textBoxVarSearchIn.Visible = ((bool)(resources.GetObject("textBoxVarSearchIn.Visible")));
			this.textBoxVarSearchIn.WordWrap = ((bool)(resources.GetObject("textBoxVarSearchIn.WordWrap")));
			// 
			// buttonVarSearchIn
			// 
			this.buttonVarSearchIn.AccessibleDescription = ((string)(resources.GetObject("buttonVarSearchIn.AccessibleDescription")));
			this.buttonVarSearchIn.AccessibleName = ((string)(resources.GetObject("buttonVarSearchIn.AccessibleName")));
			this.buttonVarSearchIn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarSearchIn.Anchor")));
			this.buttonVarSearchIn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarSearchIn.BackgroundImage")));
			this.buttonVarSearchIn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarSearchIn.Dock")));
			this.buttonVarSearchIn.Enabled = ((bool)(resources.GetObject("buttonVarSearchIn.Enabled")));
			this.buttonVarSearchIn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarSearchIn.FlatStyle")));
			this.buttonVarSearchIn.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarSearchIn.Font")));
			this.buttonVarSearchIn.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarSearchIn.Image")));
			this.buttonVarSearchIn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSearchIn.ImageAlign")));
			this.buttonVarSearchIn.ImageIndex = ((int)(resources.GetObject("buttonVarSearchIn.ImageIndex")));
			this.buttonVarSearchIn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarSearchIn.ImeMode")));
			this.buttonVarSearchIn.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarSearchIn.Location")));
			this.buttonVarSearchIn.Name = "buttonVarSearchIn";
			this.buttonVarSearchIn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarSearchIn.RightToLeft")));
			this.buttonVarSearchIn.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarSearchIn.Size")));
			this.buttonVarSearchIn.TabIndex = ((int)(resources.GetObject("buttonVarSearchIn.TabIndex")));
			this.buttonVarSearchIn.Text = resources.GetString("buttonVarSearchIn.Text");
			this.buttonVarSearchIn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSearchIn.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonVarSearchIn, resources.GetString("buttonVarSearchIn.ToolTip"));
			this.buttonVarSearchIn.Visible = ((bool)(resources.GetObject("buttonVarSearchIn.Visible")));
			this.buttonVarSearchIn.Click += new System.EventHandler (this.buttonVarSearchIn_Click);
			// 
			// groupBoxSearchFor
			// 
			this.groupBoxSearchFor.AccessibleDescription = ((string)(resources.GetObject("groupBoxSearchFor.AccessibleDescription")));
			this.groupBoxSearchFor.AccessibleName = ((string)(resources.GetObject("groupBoxSearchFor.AccessibleName")));
			this.groupBoxSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxSearchFor.Anchor")));
			this.groupBoxSearchFor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxSearchFor.BackgroundImage")));
			this.groupBoxSearchFor.Controls.Add(this.textBoxCstSearchFor);
			this.groupBoxSearchFor.Controls.Add(this.labelCstSearchFor);
			this.groupBoxSearchFor.Controls.Add(this.textBoxVarSearchFor);
			this.groupBoxSearchFor.Controls.Add(this.buttonVarSearchFor);
			this.groupBoxSearchFor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxSearchFor.Dock")));
			this.groupBoxSearchFor.Enabled = ((bool)(resources.GetObject("groupBoxSearchFor.Enabled")));
			this.groupBoxSearchFor.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxSearchFor.Font")));
			this.groupBoxSearchFor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxSearchFor.ImeMode")));
			this.groupBoxSearchFor.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxSearchFor.Location")));
			this.groupBoxSearchFor.Name = "groupBoxSearchFor";
			this.groupBoxSearchFor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxSearchFor.RightToLeft")));
			this.groupBoxSearchFor.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxSearchFor.Size")));
			this.groupBoxSearchFor.TabIndex = ((int)(resources.GetObject("groupBoxSearchFor.TabIndex")));
			this.groupBoxSearchFor.TabStop = false;
			this.groupBoxSearchFor.Text = resources.GetString("groupBoxSearchFor.Text");
			this.toolTipVar.SetToolTip(this.groupBoxSearchFor, resources.GetString("groupBoxSearchFor.ToolTip"));
			this.groupBoxSearchFor.Visible = ((bool)(resources.GetObject("groupBoxSearchFor.Visible")));
			// 
			// textBoxCstSearchFor
			// 
			this.textBoxCstSearchFor.AccessibleDescription = ((string)(resources.GetObject("textBoxCstSearchFor.AccessibleDescription")));
			this.textBoxCstSearchFor.AccessibleName = ((string)(resources.GetObject("textBoxCstSearchFor.AccessibleName")));
			this.textBoxCstSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCstSearchFor.Anchor")));
			this.textBoxCstSearchFor.AutoSize = ((bool)(resources.GetObject("textBoxCstSearchFor.AutoSize")));
			this.textBoxCstSearchFor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCstSearchFor.BackgroundImage")));
			this.textBoxCstSearchFor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCstSearchFor.Dock")));
			this.textBoxCstSearchFor.Enabled = ((bool)(resources.GetObject("textBoxCstSearchFor.Enabled")));
			this.textBoxCstSearchFor.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCstSearchFor.Font")));
			this.textBoxCstSearchFor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCstSearchFor.ImeMode")));
			this.textBoxCstSearchFor.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCstSearchFor.Location")));
			this.textBoxCstSearchFor.MaxLength = ((int)(resources.GetObject("textBoxCstSearchFor.MaxLength")));
			this.textBoxCstSearchFor.Multiline = ((bool)(resources.GetObject("textBoxCstSearchFor.Multiline")));
			this.textBoxCstSearchFor.Name = "textBoxCstSearchFor";
			this.textBoxCstSearchFor.PasswordChar = ((char)(resources.GetObject("textBoxCstSearchFor.PasswordChar")));
			this.textBoxCstSearchFor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCstSearchFor.RightToLeft")));
			this.textBoxCstSearchFor.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCstSearchFor.ScrollBars")));
			this.textBoxCstSearchFor.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCstSearchFor.Size")));
			this.textBoxCstSearchFor.TabIndex = ((int)(resources.GetObject("textBoxCstSearchFor.TabIndex")));
			this.textBoxCstSearchFor.Text = resources.GetString("textBoxCstSearchFor.Text");
			this.textBoxCstSearchFor.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCstSearchFor.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxCstSearchFor, resources.GetString("textBoxCstSearchFor.ToolTip"));
			this.textBoxCstSearchFor.Visible = ((bool)(resources.GetObject("textBoxCstSearchFor.Visible")));
			this.textBoxCstSearchFor.WordWrap = ((bool)(resources.GetObject("textBoxCstSearchFor.WordWrap")));
			this.textBoxCstSearchFor.TextChanged += new System.EventHandler (this.textBoxCstSearchFor_TextChanged);
			// 
			// labelCstSearchFor
			// 
			this.labelCstSearchFor.AccessibleDescription = ((string)(resources.GetObject("labelCstSearchFor.AccessibleDescription")));
			this.labelCstSearchFor.AccessibleName = ((string)(resources.GetObject("labelCstSearchFor.AccessibleName")));
			this.labelCstSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstSearchFor.Anchor")));
			this.labelCstSearchFor.AutoSize = ((bool)(resources.GetObject("labelCstSearchFor.AutoSize")));
			this.labelCstSearchFor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstSearchFor.Dock")));
			this.labelCstSearchFor.Enabled = ((bool)(resources.GetObject("labelCstSearchFor.Enabled")));
			this.labelCstSearchFor.Font = ((System.Drawing.Font)(resources.GetObject("labelCstSearchFor.Font")));
			this.labelCstSearchFor.Image = ((System.Drawing.Image)(resources.GetObject("labelCstSearchFor.Image")));
			this.labelCstSearchFor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstSearchFor.ImageAlign")));
			this.labelCstSearchFor.ImageIndex = ((int)(resources.GetObject("labelCstSearchFor.ImageIndex")));
			this.labelCstSearchFor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstSearchFor.ImeMode")));
			this.labelCstSearchFor.Location = ((System.Drawing.Point)(resources.GetObject("labelCstSearchFor.Location")));
			this.labelCstSearchFor.Name = "labelCstSearchFor";
			this.labelCstSearchFor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstSearchFor.RightToLeft")));
			this.labelCstSearchFor.Size = ((System.Drawing.Size)(resources.GetObject("labelCstSearchFor.Size")));
			this.labelCstSearchFor.TabIndex = ((int)(resources.GetObject("labelCstSearchFor.TabIndex")));
			this.labelCstSearchFor.Text = resources.GetString("labelCstSearchFor.Text");
			this.labelCstSearchFor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstSearchFor.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelCstSearchFor, resources.GetString("labelCstSearchFor.ToolTip"));
			this.labelCstSearchFor.Visible = ((bool)(resources.GetObject("labelCstSearchFor.Visible")));
			// 
			// textBoxVarSearchFor
			// 
			this.textBoxVarSearchFor.AccessibleDescription = ((string)(resources.GetObject("textBoxVarSearchFor.AccessibleDescription")));
			this.textBoxVarSearchFor.AccessibleName = ((string)(resources.GetObject("textBoxVarSearchFor.AccessibleName")));
			this.textBoxVarSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarSearchFor.Anchor")));
			this.textBoxVarSearchFor.AutoSize = ((bool)(resources.GetObject("textBoxVarSearchFor.AutoSize")));
			this.textBoxVarSearchFor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarSearchFor.BackgroundImage")));
			this.textBoxVarSearchFor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarSearchFor.Dock")));
			this.textBoxVarSearchFor.Enabled = ((bool)(resources.GetObject("textBoxVarSearchFor.Enabled")));
			this.textBoxVarSearchFor.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarSearchFor.Font")));
			this.textBoxVarSearchFor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarSearchFor.ImeMode")));
			this.textBoxVarSearchFor.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarSearchFor.Location")));
			this.textBoxVarSearchFor.MaxLength = ((int)(resources.GetObject("textBoxVarSearchFor.MaxLength")));
			this.textBoxVarSearchFor.Multiline = ((bool)(resources.GetObject("textBoxVarSearchFor.Multiline")));
			this.textBoxVarSearchFor.Name = "textBoxVarSearchFor";
			this.textBoxVarSearchFor.PasswordChar = ((char)(resources.GetObject("textBoxVarSearchFor.PasswordChar")));
			this.textBoxVarSearchFor.ReadOnly = true;
			this.textBoxVarSearchFor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarSearchFor.RightToLeft")));
			this.textBoxVarSearchFor.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarSearchFor.ScrollBars")));
			this.textBoxVarSearchFor.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarSearchFor.Size")));
			this.textBoxVarSearchFor.TabIndex = ((int)(resources.GetObject("textBoxVarSearchFor.TabIndex")));
			this.textBoxVarSearchFor.Text = resources.GetString("textBoxVarSearchFor.Text");
			this.textBoxVarSearchFor.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarSearchFor.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarSearchFor, resources.GetString("textBoxVarSearchFor.ToolTip"));
			this.textBoxVarSearchFor.Visible = ((bool)(resources.GetObject("textBoxVarSearchFor.Visible")));
			this.textBoxVarSearchFor.WordWrap = ((bool)(resources.GetObject("textBoxVarSearchFor.WordWrap")));
			// 
			// buttonVarSearchFor
			// 
			this.buttonVarSearchFor.AccessibleDescription = ((string)(resources.GetObject("buttonVarSearchFor.AccessibleDescription")));
			this.buttonVarSearchFor.AccessibleName = ((string)(resources.GetObject("buttonVarSearchFor.AccessibleName")));
			this.buttonVarSearchFor.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarSearchFor.Anchor")));
			this.buttonVarSearchFor.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarSearchFor.BackgroundImage")));
			this.buttonVarSearchFor.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarSearchFor.Dock")));
			this.buttonVarSearchFor.Enabled = ((bool)(resources.GetObject("buttonVarSearchFor.Enabled")));
			this.buttonVarSearchFor.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarSearchFor.FlatStyle")));
			this.buttonVarSearchFor.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarSearchFor.Font")));
			this.buttonVarSearchFor.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarSearchFor.Image")));
			this.buttonVarSearchFor.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSearchFor.ImageAlign")));
			this.buttonVarSearchFor.ImageIndex = ((int)(resources.GetObject("buttonVarSearchFor.ImageIndex")));
			this.buttonVarSearchFor.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarSearchFor.ImeMode")));
			this.buttonVarSearchFor.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarSearchFor.Location")));
			this.buttonVarSearchFor.Name = "buttonVarSearchFor";
			this.buttonVarSearchFor.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarSearchFor.RightToLeft")));
			this.buttonVarSearchFor.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarSearchFor.Size")));
			this.buttonVarSearchFor.TabIndex = ((int)(resources.GetObject("buttonVarSearchFor.TabIndex")));
			this.buttonVarSearchFor.Text = resources.GetString("buttonVarSearchFor.Text");
			this.buttonVarSearchFor.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSearchFor.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonVarSearchFor, resources.GetString("buttonVarSearchFor.ToolTip"));
			this.buttonVarSearchFor.Visible = ((bool)(resources.GetObject("buttonVarSearchFor.Visible")));
			this.buttonVarSearchFor.Click += new System.EventHandler (this.buttonVarSearchFor_Click);
			// 
			// labelBeginAt
			// 
			this.labelBeginAt.AccessibleDescription = ((string)(resources.GetObject("labelBeginAt.AccessibleDescription")));
			this.labelBeginAt.AccessibleName = ((string)(resources.GetObject("labelBeginAt.AccessibleName")));
			this.labelBeginAt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelBeginAt.Anchor")));
			this.labelBeginAt.AutoSize = ((bool)(resources.GetObject("labelBeginAt.AutoSize")));
			this.labelBeginAt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelBeginAt.Dock")));
			this.labelBeginAt.Enabled = ((bool)(resources.GetObject("labelBeginAt.Enabled")));
			this.labelBeginAt.Font = ((System.Drawing.Font)(resources.GetObject("labelBeginAt.Font")));
			this.labelBeginAt.Image = ((System.Drawing.Image)(resources.GetObject("labelBeginAt.Image")));
			this.labelBeginAt.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBeginAt.ImageAlign")));
			this.labelBeginAt.ImageIndex = ((int)(resources.GetObject("labelBeginAt.ImageIndex")));
			this.labelBeginAt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelBeginAt.ImeMode")));
			this.labelBeginAt.Location = ((System.Drawing.Point)(resources.GetObject("labelBeginAt.Location")));
			this.labelBeginAt.Name = "labelBeginAt";
			this.labelBeginAt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelBeginAt.RightToLeft")));
			this.labelBeginAt.Size = ((System.Drawing.Size)(resources.GetObject("labelBeginAt.Size")));
			this.labelBeginAt.TabIndex = ((int)(resources.GetObject("labelBeginAt.TabIndex")));
			this.labelBeginAt.Text = resources.GetString("labelBeginAt.Text");
			this.labelBeginAt.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelBeginAt.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelBeginAt, resources.GetString("labelBeginAt.ToolTip"));
			this.labelBeginAt.Visible = ((bool)(resources.GetObject("labelBeginAt.Visible")));
			// 
			// numericUpDownBeginAt
			// 
			this.numericUpDownBeginAt.AccessibleDescription = ((string)(resources.GetObject("numericUpDownBeginAt.AccessibleDescription")));
			this.numericUpDownBeginAt.AccessibleName = ((string)(resources.GetObject("numericUpDownBeginAt.AccessibleName")));
			this.numericUpDownBeginAt.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownBeginAt.Anchor")));
			this.numericUpDownBeginAt.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownBeginAt.Dock")));
			this.numericUpDownBeginAt.Enabled = ((bool)(resources.GetObject("numericUpDownBeginAt.Enabled")));
			this.numericUpDownBeginAt.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownBeginAt.Font")));
			this.numericUpDownBeginAt.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownBeginAt.ImeMode")));
			this.numericUpDownBeginAt.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownBeginAt.Location")));
			this.numericUpDownBeginAt.Maximum = new decimal(new int[] {
																		  1000000,
																		  0,
																		  0,
																		  0});
			this.numericUpDownBeginAt.Minimum = new decimal(new int[] {
																		  1,
																		  0,
																		  0,
																		  0});
			this.numericUpDownBeginAt.Name = "numericUpDownBeginAt";
			this.numericUpDownBeginAt.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownBeginAt.RightToLeft")));
			this.numericUpDownBeginAt.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownBeginAt.Size")));
			this.numericUpDownBeginAt.TabIndex = ((int)(resources.GetObject("numericUpDownBeginAt.TabIndex")));
			this.numericUpDownBeginAt.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownBeginAt.TextAlign")));
			this.numericUpDownBeginAt.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownBeginAt.ThousandsSeparator")));
			this.toolTipVar.SetToolTip(this.numericUpDownBeginAt, resources.GetString("numericUpDownBeginAt.ToolTip"));
			this.numericUpDownBeginAt.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownBeginAt.UpDownAlign")));
			this.numericUpDownBeginAt.Value = new decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.numericUpDownBeginAt.Visible = ((bool)(resources.GetObject("numericUpDownBeginAt.Visible")));
			// 
			// checkBoxCaseUnsensitive
			// 
			this.checkBoxCaseUnsensitive.AccessibleDescription = ((string)(resources.GetObject("checkBoxCaseUnsensitive.AccessibleDescription")));
			this.checkBoxCaseUnsensitive.AccessibleName = ((string)(resources.GetObject("checkBoxCaseUnsensitive.AccessibleName")));
			this.checkBoxCaseUnsensitive.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxCaseUnsensitive.Anchor")));
			this.checkBoxCaseUnsensitive.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxCaseUnsensitive.Appearance")));
			this.checkBoxCaseUnsensitive.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxCaseUnsensitive.BackgroundImage")));
			this.checkBoxCaseUnsensitive.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCaseUnsensitive.CheckAlign")));
			this.checkBoxCaseUnsensitive.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxCaseUnsensitive.Dock")));
			this.checkBoxCaseUnsensitive.Enabled = ((bool)(resources.GetObject("checkBoxCaseUnsensitive.Enabled")));
			this.checkBoxCaseUnsensitive.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxCaseUnsensitive.FlatStyle")));
			this.checkBoxCaseUnsensitive.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxCaseUnsensitive.Font")));
			this.checkBoxCaseUnsensitive.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxCaseUnsensitive.Image")));
			this.checkBoxCaseUnsensitive.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCaseUnsensitive.ImageAlign")));
			this.checkBoxCaseUnsensitive.ImageIndex = ((int)(resources.GetObject("checkBoxCaseUnsensitive.ImageIndex")));
			this.checkBoxCaseUnsensitive.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxCaseUnsensitive.ImeMode")));
			this.checkBoxCaseUnsensitive.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxCaseUnsensitive.Location")));
			this.checkBoxCaseUnsensitive.Name = "checkBoxCaseUnsensitive";
			this.checkBoxCaseUnsensitive.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxCaseUnsensitive.RightToLeft")));
			this.checkBoxCaseUnsensitive.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxCaseUnsensitive.Size")));
			this.checkBoxCaseUnsensitive.TabIndex = ((int)(resources.GetObject("checkBoxCaseUnsensitive.TabIndex")));
			this.checkBoxCaseUnsensitive.Text = resources.GetString("checkBoxCaseUnsensitive.Text");
			this.checkBoxCaseUnsensitive.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxCaseUnsensitive.TextAlign")));
			this.toolTipVar.SetToolTip(this.checkBoxCaseUnsensitive, resources.GetString("checkBoxCaseUnsensitive.ToolTip"));
			this.checkBoxCaseUnsensitive.Visible = ((bool)(resources.GetObject("checkBoxCaseUnsensitive.Visible")));
			// 
			// checkBoxWordOnly
			// 
			this.checkBoxWordOnly.AccessibleDescription = ((string)(resources.GetObject("checkBoxWordOnly.AccessibleDescription")));
			this.checkBoxWordOnly.AccessibleName = ((string)(resources.GetObject("checkBoxWordOnly.AccessibleName")));
			this.checkBoxWordOnly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxWordOnly.Anchor")));
			this.checkBoxWordOnly.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxWordOnly.Appearance")));
			this.checkBoxWordOnly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxWordOnly.BackgroundImage")));
			this.checkBoxWordOnly.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxWordOnly.CheckAlign")));
			this.checkBoxWordOnly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxWordOnly.Dock")));
			this.checkBoxWordOnly.Enabled = ((bool)(resources.GetObject("checkBoxWordOnly.Enabled")));
			this.checkBoxWordOnly.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxWordOnly.FlatStyle")));
			this.checkBoxWordOnly.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxWordOnly.Font")));
			this.checkBoxWordOnly.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxWordOnly.Image")));
			this.checkBoxWordOnly.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxWordOnly.ImageAlign")));
			this.checkBoxWordOnly.ImageIndex = ((int)(resources.GetObject("checkBoxWordOnly.ImageIndex")));
			this.checkBoxWordOnly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxWordOnly.ImeMode")));
			this.checkBoxWordOnly.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxWordOnly.Location")));
			this.checkBoxWordOnly.Name = "checkBoxWordOnly";
			this.checkBoxWordOnly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxWordOnly.RightToLeft")));
			this.checkBoxWordOnly.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxWordOnly.Size")));
			this.checkBoxWordOnly.TabIndex = ((int)(resources.GetObject("checkBoxWordOnly.TabIndex")));
			this.checkBoxWordOnly.Text = resources.GetString("checkBoxWordOnly.Text");
			this.checkBoxWordOnly.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxWordOnly.TextAlign")));
			this.toolTipVar.SetToolTip(this.checkBoxWordOnly, resources.GetString("checkBoxWordOnly.ToolTip"));
			this.checkBoxWordOnly.Visible = ((bool)(resources.GetObject("checkBoxWordOnly.Visible")));
			// 
			// FFunctionPosStr
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.checkBoxWordOnly);
			this.Controls.Add(this.checkBoxCaseUnsensitive);
			this.Controls.Add(this.numericUpDownBeginAt);
			this.Controls.Add(this.labelBeginAt);
			this.Controls.Add(this.groupBoxSearchFor);
			this.Controls.Add(this.groupBoxSearchIn);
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
			this.Name = "FFunctionPosStr";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler (this.FFunctionPosStr_Load);
			this.groupBoxSearchIn.ResumeLayout(false);
			this.groupBoxSearchFor.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownBeginAt)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion INIT

		#region FILL DIALOG
		/// <summary>
		/// Fill the dialog with the current parameters of the function.
		/// </summary>
		private void FFunctionPosStr_Load(object sender, EventArgs e) 
		{
			string varName;

			// Every path out of the dialog must close this transaction, either by Commit in OK or
			// by Rollback in Cancel or OnClosing.
			m_variable.StartTransaction();
			m_transactionOpen = true;

			// Assumes run is already an SDBFunctionPosStr. Each setting is copied only if it is
			// non-empty. Variable names are shown with their title through VarNameAndTitle, while
			// constants are shown as they are.
			varName = ((SDBFunctionPosStr) m_variable.run).VarSearchIn;
			if (varName != null && "" != varName)
			{
				this.textBoxVarSearchIn.Text = SDBFunction.VarNameAndTitle(varName, this.m_study);
			}
			varName = ((SDBFunctionPosStr) m_variable.run).CstSearchIn;
			if (varName != null && "" != varName)
			{
				this.textBoxCstSearchIn.Text = varName;
			}

			varName = ((SDBFunctionPosStr) m_variable.run).VarSearchFor;
			if (varName != null && "" != varName)
			{
				this.textBoxVarSearchFor.Text = SDBFunction.VarNameAndTitle(varName, this.m_study);
			}
			varName = ((SDBFunctionPosStr) m_variable.run).CstSearchFor;
			if (varName != null && "" != varName)
			{
				this.textBoxCstSearchFor.Text = varName;
			}

			// A stored BeginAt outside 1 to 1,000,000 would make NumericUpDown.Value throw
			// ArgumentOutOfRangeException.
			this.numericUpDownBeginAt.Value = (decimal) ((SDBFunctionPosStr) m_variable.run).BeginAt;
			this.checkBoxCaseUnsensitive.Checked = ((SDBFunctionPosStr) m_variable.run).CaseUnsensitive;
			this.checkBoxWordOnly.Checked = ((SDBFunctionPosStr) m_variable.run).WordOnly;
		}
		#endregion FILL DIALOG

		#region HANDLERS

		/// <summary>
		/// Opens the variable chooser limited to TEXT variables. It preselects the current choice
		/// if the box text, with its title stripped, still names a key in the study's variablesHT.
		/// </summary>
		private void buttonVarSearchIn_Click(object sender, System.EventArgs e)
		{
			FChooseVariable form;
			ArrayList types = new ArrayList();
			types.Add(EVariableType.TEXT);
			string selectedVarName = "";
			if ("" != this.textBoxVarSearchIn.Text)
			{
				selectedVarName = SDBFunction.VarNameWithoutTitle(this.textBoxVarSearchIn.Text);
			}

			if ("" != selectedVarName && this.m_study.variablesHT.ContainsKey(selectedVarName))
			{
				form = new FChooseVariable(this.m_variable, selectedVarName, types, 4+2, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				form = new FChooseVariable(this.m_variable, types, 4+2, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			if (form.ShowDialog() == DialogResult.OK)
			{
				if (form.listViewVariables.SelectedIndices.Count > 0)
				{
					ListViewItem varSel = form.listViewVariables.Items[form.listViewVariables.SelectedIndices[0]];
					// When the edited variable has dimension 1, a pick with more than one
					// dimension is refused and the box is left unchanged. For any other dimension,
					// the name is shown without its occurrence.
					if (form.IsMoreThanOneDimension(varSel) && m_variable.dimension == 1)
					{
						SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
						return;
					}
					if (1 == m_variable.dimension)
					{
						this.textBoxVarSearchIn.Text = form.GetVariableNameAndTitle(varSel);
					}
					else
					{
						this.textBoxVarSearchIn.Text = form.GetVariableNameAndTitleWithoutOccurence(varSel);
					}

					this.m_modified = true;
				}
			}
		}

		/// <summary>
		/// Same flow as the search-in picker, but the chooser is called with
		/// EDimensionConstraint.SINGLE.
		/// </summary>
		private void buttonVarSearchFor_Click(object sender, System.EventArgs e)
		{
			FChooseVariable form;
			ArrayList types = new ArrayList();
			types.Add(EVariableType.TEXT);
			string selectedVarName = "";
			if ("" != this.textBoxVarSearchFor.Text)
			{
				selectedVarName = SDBFunction.VarNameWithoutTitle(this.textBoxVarSearchFor.Text);
			}

			if ("" != selectedVarName && this.m_study.variablesHT.ContainsKey(selectedVarName))
			{
				form = new FChooseVariable(this.m_variable, selectedVarName, types, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				form = new FChooseVariable(this.m_variable, types, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			if (form.ShowDialog() == DialogResult.OK)
			{
				if (form.listViewVariables.SelectedIndices.Count > 0)
				{
					ListViewItem varSel = form.listViewVariables.Items[form.listViewVariables.SelectedIndices[0]];
					if (form.IsMoreThanOneDimension(varSel) && m_variable.dimension == 1)
					{
						SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
						return;
					}
					if (1 == m_variable.dimension)
					{
						this.textBoxVarSearchFor.Text = form.GetVariableNameAndTitle(varSel);
					}
					else
					{
						this.textBoxVarSearchFor.Text = form.GetVariableNameAndTitleWithoutOccurence(varSel);
					}
					this.m_modified = true;
				}
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// newFunction replaces run with a new object, so any setting not assigned below keeps
			// the new object's default rather than its previous value. If both a variable and a
			// constant are filled in, only the variable is stored.
			this.m_variable.run = SDBFunction.newFunction(EFunctionType.POSSTR, m_variable);

			// set the method's parameters
			if ("" != this.textBoxVarSearchIn.Text) {
				((SDBFunctionPosStr) m_variable.run).VarSearchIn = SDBFunction.VarNameWithoutTitleOccurOK(this.textBoxVarSearchIn.Text);
			} else if ("" != this.textBoxCstSearchIn.Text) {
				((SDBFunctionPosStr) m_variable.run).CstSearchIn = this.textBoxCstSearchIn.Text;
			} else {
				string strWarning = FMain.message("Warning.NoSearchInVariableOrConstChoosen");
				string caption = FMain.message("Warning.SaveAsIs");
				// Answering No resets DialogResult to None so the form stays open. Answering Yes
				// saves without a search-in value.
				if (MessageBox.Show(this, strWarning, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					// stay in function edition
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			if ("" != this.textBoxVarSearchFor.Text) {
				// A "[" in the name-and-title form of the text is treated as a dimensioned
				// variable. In that case VarSearchFor is not stored, and answering Yes saves
				// without it.
				if (SDBFunction.VarNameAndTitle(this.textBoxVarSearchFor.Text, this.m_study).IndexOf("[") == -1) 
				{
					((SDBFunctionPosStr) m_variable.run).VarSearchFor = SDBFunction.VarNameWithoutTitleOccurOK(this.textBoxVarSearchFor.Text);
				}
				else
				{
					string strWarning = "Dimensioned variables not allowed!";
					string caption = FMain.message("Warning.SaveAsIs");
					if (MessageBox.Show(this, strWarning, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
					{
						// stay in function edition
						this.DialogResult = DialogResult.None;
						return;
					}
				}
			} else if ("" != this.textBoxCstSearchFor.Text) {
				((SDBFunctionPosStr) m_variable.run).CstSearchFor = this.textBoxCstSearchFor.Text;
			} else {
				string strWarning = FMain.message("Warning.NoSearchForVariableOrConstChoosen");
				string caption = FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this, strWarning, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					// stay in function edition
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			((SDBFunctionPosStr) m_variable.run).BeginAt = (int) this.numericUpDownBeginAt.Value;
			((SDBFunctionPosStr) m_variable.run).CaseUnsensitive = this.checkBoxCaseUnsensitive.Checked;
			((SDBFunctionPosStr) m_variable.run).WordOnly = this.checkBoxWordOnly.Checked;

			// The used-variables list is rebuilt from the display text of the two variable boxes
			// only. Constants never enter it.
			this.m_variable.VarsUsedHT.Clear();
			this.m_variable.AddToVarsUsed(this.textBoxVarSearchIn.Text); 
			this.m_variable.AddToVarsUsed(this.textBoxVarSearchFor.Text); 

			// The flag is cleared before Close so OnClosing does not also roll back.
			this.m_variable.Commit();
			m_transactionOpen = false;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Confirmation is asked only when m_modified is set. Otherwise Cancel discards the
			// changes at once.
			string strConfirmation = FMain.message("Warning.Quit.AskConfirmation");
			string caption = FMain.message("Warning.CancelModifications");
			if (this.m_modified && (MessageBox.Show(this, strConfirmation, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No))
			{
				// stay in function edition
				this.DialogResult = DialogResult.None;
				return;
			}

			// The flag is cleared before Close so that OnClosing's rollback does not run a second
			// time.
			this.m_variable.Rollback();
			m_transactionOpen = false;
			this.Close();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Base handlers run first and may cancel the close. Rollback then covers closes that
			// bypass both buttons, such as the title-bar close box. A result of OK skips it
			// because OK has already committed.
			if (!e.Cancel && m_transactionOpen && DialogResult != DialogResult.OK)
			{
				this.m_variable.Rollback();
				m_transactionOpen = false;
			}
		}

		/// <summary>
		/// A non-empty constant clears the chosen variable, so typing a constant replaces it.
		/// Emptying the constant leaves the variable box as it is.
		/// </summary>
		private void textBoxCstSearchIn_TextChanged(object sender, System.EventArgs e)
		{
			if (this.textBoxCstSearchIn.Text != "")
			{
				this.textBoxVarSearchIn.Text = "";
			}
			this.m_modified = true;
		}

		private void textBoxCstSearchFor_TextChanged(object sender, System.EventArgs e)
		{
			if (this.textBoxCstSearchFor.Text != "")
			{
				this.textBoxVarSearchFor.Text = "";
			}
			this.m_modified = true;
		}

		#endregion HANDLERS
	}
}
