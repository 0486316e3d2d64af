/*
 * Asks the user how to resolve an imported or linked variable, offering ignore, override or
 * rename, and records the choice for the caller to read through action and name after the dialog
 * closes. The constructor sets the title, and Load fills the name label and the rename box from
 * the variable. The rename radio button and the name box select each other. OK turns the checked
 * option into one of the int constants, and a rename is accepted only if the study has no variable
 * with that name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for VariableImportOrLinkOverrideDlg.
	/// </summary>
	public class FVariableImportOrLinkOverrideDlg : FImportOverrideDlg
	{
		private System.Windows.Forms.Label labelWarningMsg;
		private System.Windows.Forms.Label labelVariableName;
		private System.Windows.Forms.Label labelVariable;
		private System.Windows.Forms.GroupBox groupBoxAction;
		private System.Windows.Forms.RadioButton radioButtonRenameImported;
		private System.Windows.Forms.RadioButton radioButtonOverrideExisting;
		private System.Windows.Forms.RadioButton radioButtonIgnoreImported;
		private System.Windows.Forms.Button buttonOK;
		/// <summary>
		/// Holds one of the NORMAL to RENAME constants and stays NORMAL until OK succeeds.
		/// </summary>
		private int m_action;
		/// <summary>
		/// Written only on the rename path, including a rejected rename, so it is meaningful only
		/// when m_action is RENAME.
		/// </summary>
		private string m_name;
		private SDBVariable m_variable;
		private System.Windows.Forms.TextBox textBoxVariableName;
		public const int NORMAL = 0;
		public const int IGNORE = 1;
		public const int OVERRIDE = 2;
		public const int RENAME = 3;

		private System.Windows.Forms.Label labelErrorMsg;
		private System.ComponentModel.Container components;

		public EAction action
		{
			get
			{
				return (EAction)m_action;
			}
		}

		public string name
		{
			get
			{
				return m_name;
			}
		}

		public FVariableImportOrLinkOverrideDlg( SDBVariable variable, string mainAction )
		{
			InitializeComponent();

			m_variable = variable;
			m_action = NORMAL;

			// The message key ends with mainAction; a null lookup keeps the title loaded from
			// resources.
			string text = SDBMessages.GetMessage( "FImportOrLinkVariablesDlg.OverrideDlgTitle." + mainAction );
			
			if ( text != null )
			{
				this.Text = text;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FVariableImportOrLinkOverrideDlg));
			this.labelWarningMsg = new System.Windows.Forms.Label();
			this.labelVariableName = new System.Windows.Forms.Label();
			this.labelVariable = new System.Windows.Forms.Label();
			this.groupBoxAction = new System.Windows.Forms.GroupBox();
			this.textBoxVariableName = new System.Windows.Forms.TextBox();
			this.radioButtonRenameImported = new System.Windows.Forms.RadioButton();
			this.radioButtonOverrideExisting = new System.Windows.Forms.RadioButton();
			this.radioButtonIgnoreImported = new System.Windows.Forms.RadioButton();
			this.buttonOK = new System.Windows.Forms.Button();
			this.labelErrorMsg = new System.Windows.Forms.Label();
			this.groupBoxAction.SuspendLayout();
			this.SuspendLayout();
			// 
			// labelWarningMsg
			// 
			this.labelWarningMsg.AccessibleDescription = resources.GetString("labelWarningMsg.AccessibleDescription");
			this.labelWarningMsg.AccessibleName = resources.GetString("labelWarningMsg.AccessibleName");
			this.labelWarningMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelWarningMsg.Anchor")));
			this.labelWarningMsg.AutoSize = ((bool)(resources.GetObject("labelWarningMsg.AutoSize")));
			this.labelWarningMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelWarningMsg.Dock")));
			this.labelWarningMsg.Enabled = ((bool)(resources.GetObject("labelWarningMsg.Enabled")));
			this.labelWarningMsg.Font = ((System.Drawing.Font)(resources.GetObject("labelWarningMsg.Font")));
			this.labelWarningMsg.ForeColor = System.Drawing.SystemColors.Desktop;
			this.labelWarningMsg.Image = ((System.Drawing.Image)(resources.GetObject("labelWarningMsg.Image")));
			this.labelWarningMsg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningMsg.ImageAlign")));
			this.labelWarningMsg.ImageIndex = ((int)(resources.GetObject("labelWarningMsg.ImageIndex")));
			this.labelWarningMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelWarningMsg.ImeMode")));
			this.labelWarningMsg.Location = ((System.Drawing.Point)(resources.GetObject("labelWarningMsg.Location")));
			this.labelWarningMsg.Name = "labelWarningMsg";
			this.labelWarningMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelWarningMsg.RightToLeft")));
			this.labelWarningMsg.Size = ((System.Drawing.Size)(resources.GetObject("labelWarningMsg.Size")));
			this.labelWarningMsg.TabIndex = ((int)(resources.GetObject("labelWarningMsg.TabIndex")));
			this.labelWarningMsg.Text = resources.GetString("labelWarningMsg.Text");
			this.labelWarningMsg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelWarningMsg.TextAlign")));
			this.labelWarningMsg.Visible = ((bool)(resources.GetObject("labelWarningMsg.Visible")));
			// 
			// labelVariableName
			// 
			this.labelVariableName.AccessibleDescription = resources.GetString("labelVariableName.AccessibleDescription");
			this.labelVariableName.AccessibleName = resources.GetString("labelVariableName.AccessibleName");
			this.labelVariableName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelVariableName.Anchor")));
			this.labelVariableName.AutoSize = ((bool)(resources.GetObject("labelVariableName.AutoSize")));
			this.labelVariableName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelVariableName.Dock")));
			this.labelVariableName.Enabled = ((bool)(resources.GetObject("labelVariableName.Enabled")));
			this.labelVariableName.Font = ((System.Drawing.Font)(resources.GetObject("labelVariableName.Font")));
			this.labelVariableName.Image = ((System.Drawing.Image)(resources.GetObject("labelVariableName.Image")));
			this.labelVariableName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVariableName.ImageAlign")));
			this.labelVariableName.ImageIndex = ((int)(resources.GetObject("labelVariableName.ImageIndex")));
			this.labelVariableName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelVariableName.ImeMode")));
			this.labelVariableName.Location = ((System.Drawing.Point)(resources.GetObject("labelVariableName.Location")));
			this.labelVariableName.Name = "labelVariableName";
			this.labelVariableName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelVariableName.RightToLeft")));
			this.labelVariableName.Size = ((System.Drawing.Size)(resources.GetObject("labelVariableName.Size")));
			this.labelVariableName.TabIndex = ((int)(resources.GetObject("labelVariableName.TabIndex")));
			this.labelVariableName.Text = resources.GetString("labelVariableName.Text");
			this.labelVariableName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVariableName.TextAlign")));
			this.labelVariableName.Visible = ((bool)(resources.GetObject("labelVariableName.Visible")));
			// 
			// labelVariable
			// 
			this.labelVariable.AccessibleDescription = resources.GetString("labelVariable.AccessibleDescription");
			this.labelVariable.AccessibleName = resources.GetString("labelVariable.AccessibleName");
			this.labelVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelVariable.Anchor")));
			this.labelVariable.AutoSize = ((bool)(resources.GetObject("labelVariable.AutoSize")));
			this.labelVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelVariable.Dock")));
			this.labelVariable.Enabled = ((bool)(resources.GetObject("labelVariable.Enabled")));
			this.labelVariable.Font = ((System.Drawing.Font)(resources.GetObject("labelVariable.Font")));
			this.labelVariable.Image = ((System.Drawing.Image)(resources.GetObject("labelVariable.Image")));
			this.labelVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVariable.ImageAlign")));
			this.labelVariable.ImageIndex = ((int)(resources.GetObject("labelVariable.ImageIndex")));
			this.labelVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelVariable.ImeMode")));
			this.labelVariable.Location = ((System.Drawing.Point)(resources.GetObject("labelVariable.Location")));
			this.labelVariable.Name = "labelVariable";
			this.labelVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelVariable.RightToLeft")));
			this.labelVariable.Size = ((System.Drawing.Size)(resources.GetObject("labelVariable.Size")));
			this.labelVariable.TabIndex = ((int)(resources.GetObject("labelVariable.TabIndex")));
			this.labelVariable.Text = resources.GetString("labelVariable.Text");
			this.labelVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelVariable.TextAlign")));
			this.labelVariable.Visible = ((bool)(resources.GetObject("labelVariable.Visible")));
			// 
			// groupBoxAction
			// 
			this.groupBoxAction.AccessibleDescription = resources.GetString("groupBoxAction.AccessibleDescription");
			this.groupBoxAction.AccessibleName = resources.GetString("groupBoxAction.AccessibleName");
			this.groupBoxAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxAction.Anchor")));
			this.groupBoxAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxAction.BackgroundImage")));
			this.groupBoxAction.Controls.Add(this.textBoxVariableName);
			this.groupBoxAction.Controls.Add(this.radioButtonRenameImported);
			this.groupBoxAction.Controls.Add(this.radioButtonOverrideExisting);
			this.groupBoxAction.Controls.Add(this.radioButtonIgnoreImported);
			this.groupBoxAction.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxAction.Dock")));
			this.groupBoxAction.Enabled = ((bool)(resources.GetObject("groupBoxAction.Enabled")));
			this.groupBoxAction.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxAction.Font")));
			this.groupBoxAction.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxAction.ImeMode")));
			this.groupBoxAction.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxAction.Location")));
			this.groupBoxAction.Name = "groupBoxAction";
			this.groupBoxAction.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxAction.RightToLeft")));
			this.groupBoxAction.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxAction.Size")));
			this.groupBoxAction.TabIndex = ((int)(resources.GetObject("groupBoxAction.TabIndex")));
			this.groupBoxAction.TabStop = false;
			this.groupBoxAction.Text = resources.GetString("groupBoxAction.Text");
			this.groupBoxAction.Visible = ((bool)(resources.GetObject("groupBoxAction.Visible")));
			// 
			// textBoxVariableName
			// 
			this.textBoxVariableName.AccessibleDescription = resources.GetString("textBoxVariableName.AccessibleDescription");
			this.textBoxVariableName.AccessibleName = resources.GetString("textBoxVariableName.AccessibleName");
			this.textBoxVariableName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVariableName.Anchor")));
			this.textBoxVariableName.AutoSize = ((bool)(resources.GetObject("textBoxVariableName.AutoSize")));
			this.textBoxVariableName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVariableName.BackgroundImage")));
			this.textBoxVariableName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVariableName.Dock")));
			this.textBoxVariableName.Enabled = ((bool)(resources.GetObject("textBoxVariableName.Enabled")));
			this.textBoxVariableName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVariableName.Font")));
			this.textBoxVariableName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVariableName.ImeMode")));
			this.textBoxVariableName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVariableName.Location")));
			this.textBoxVariableName.MaxLength = ((int)(resources.GetObject("textBoxVariableName.MaxLength")));
			this.textBoxVariableName.Multiline = ((bool)(resources.GetObject("textBoxVariableName.Multiline")));
			this.textBoxVariableName.Name = "textBoxVariableName";
			this.textBoxVariableName.PasswordChar = ((char)(resources.GetObject("textBoxVariableName.PasswordChar")));
			this.textBoxVariableName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVariableName.RightToLeft")));
			this.textBoxVariableName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVariableName.ScrollBars")));
			this.textBoxVariableName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVariableName.Size")));
			this.textBoxVariableName.TabIndex = ((int)(resources.GetObject("textBoxVariableName.TabIndex")));
			this.textBoxVariableName.Text = resources.GetString("textBoxVariableName.Text");
			this.textBoxVariableName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVariableName.TextAlign")));
			this.textBoxVariableName.Visible = ((bool)(resources.GetObject("textBoxVariableName.Visible")));
			this.textBoxVariableName.WordWrap = ((bool)(resources.GetObject("textBoxVariableName.WordWrap")));
			this.textBoxVariableName.Enter += new System.EventHandler(this.textBoxVariableName_Enter);
			// 
			// radioButtonRenameImported
			// 
			this.radioButtonRenameImported.AccessibleDescription = resources.GetString("radioButtonRenameImported.AccessibleDescription");
			this.radioButtonRenameImported.AccessibleName = resources.GetString("radioButtonRenameImported.AccessibleName");
			this.radioButtonRenameImported.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonRenameImported.Anchor")));
			this.radioButtonRenameImported.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonRenameImported.Appearance")));
			this.radioButtonRenameImported.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonRenameImported.BackgroundImage")));
			this.radioButtonRenameImported.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRenameImported.CheckAlign")));
			this.radioButtonRenameImported.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonRenameImported.Dock")));
			this.radioButtonRenameImported.Enabled = ((bool)(resources.GetObject("radioButtonRenameImported.Enabled")));
			this.radioButtonRenameImported.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonRenameImported.FlatStyle")));
			this.radioButtonRenameImported.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonRenameImported.Font")));
			this.radioButtonRenameImported.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonRenameImported.Image")));
			this.radioButtonRenameImported.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRenameImported.ImageAlign")));
			this.radioButtonRenameImported.ImageIndex = ((int)(resources.GetObject("radioButtonRenameImported.ImageIndex")));
			this.radioButtonRenameImported.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonRenameImported.ImeMode")));
			this.radioButtonRenameImported.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonRenameImported.Location")));
			this.radioButtonRenameImported.Name = "radioButtonRenameImported";
			this.radioButtonRenameImported.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonRenameImported.RightToLeft")));
			this.radioButtonRenameImported.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonRenameImported.Size")));
			this.radioButtonRenameImported.TabIndex = ((int)(resources.GetObject("radioButtonRenameImported.TabIndex")));
			this.radioButtonRenameImported.Text = resources.GetString("radioButtonRenameImported.Text");
			this.radioButtonRenameImported.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonRenameImported.TextAlign")));
			this.radioButtonRenameImported.Visible = ((bool)(resources.GetObject("radioButtonRenameImported.Visible")));
			this.radioButtonRenameImported.Click += new System.EventHandler(this.radioButtonRenameImported_Click);
			// 
			// radioButtonOverrideExisting
			// 
			this.radioButtonOverrideExisting.AccessibleDescription = resources.GetString("radioButtonOverrideExisting.AccessibleDescription");
			this.radioButtonOverrideExisting.AccessibleName = resources.GetString("radioButtonOverrideExisting.AccessibleName");
			this.radioButtonOverrideExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonOverrideExisting.Anchor")));
			this.radioButtonOverrideExisting.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonOverrideExisting.Appearance")));
			this.radioButtonOverrideExisting.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonOverrideExisting.BackgroundImage")));
			this.radioButtonOverrideExisting.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOverrideExisting.CheckAlign")));
			this.radioButtonOverrideExisting.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonOverrideExisting.Dock")));
			this.radioButtonOverrideExisting.Enabled = ((bool)(resources.GetObject("radioButtonOverrideExisting.Enabled")));
			this.radioButtonOverrideExisting.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonOverrideExisting.FlatStyle")));
			this.radioButtonOverrideExisting.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonOverrideExisting.Font")));
			this.radioButtonOverrideExisting.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonOverrideExisting.Image")));
			this.radioButtonOverrideExisting.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOverrideExisting.ImageAlign")));
			this.radioButtonOverrideExisting.ImageIndex = ((int)(resources.GetObject("radioButtonOverrideExisting.ImageIndex")));
			this.radioButtonOverrideExisting.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonOverrideExisting.ImeMode")));
			this.radioButtonOverrideExisting.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonOverrideExisting.Location")));
			this.radioButtonOverrideExisting.Name = "radioButtonOverrideExisting";
			this.radioButtonOverrideExisting.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonOverrideExisting.RightToLeft")));
			this.radioButtonOverrideExisting.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonOverrideExisting.Size")));
			this.radioButtonOverrideExisting.TabIndex = ((int)(resources.GetObject("radioButtonOverrideExisting.TabIndex")));
			this.radioButtonOverrideExisting.Text = resources.GetString("radioButtonOverrideExisting.Text");
			this.radioButtonOverrideExisting.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonOverrideExisting.TextAlign")));
			this.radioButtonOverrideExisting.Visible = ((bool)(resources.GetObject("radioButtonOverrideExisting.Visible")));
			// 
			// radioButtonIgnoreImported
			// 
			this.radioButtonIgnoreImported.AccessibleDescription = resources.GetString("radioButtonIgnoreImported.AccessibleDescription");
			this.radioButtonIgnoreImported.AccessibleName = resources.GetString("radioButtonIgnoreImported.AccessibleName");
			this.radioButtonIgnoreImported.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("radioButtonIgnoreImported.Anchor")));
			this.radioButtonIgnoreImported.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("radioButtonIgnoreImported.Appearance")));
			this.radioButtonIgnoreImported.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("radioButtonIgnoreImported.BackgroundImage")));
			this.radioButtonIgnoreImported.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonIgnoreImported.CheckAlign")));
			this.radioButtonIgnoreImported.Checked = true;
			this.radioButtonIgnoreImported.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("radioButtonIgnoreImported.Dock")));
			this.radioButtonIgnoreImported.Enabled = ((bool)(resources.GetObject("radioButtonIgnoreImported.Enabled")));
			this.radioButtonIgnoreImported.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("radioButtonIgnoreImported.FlatStyle")));
			this.radioButtonIgnoreImported.Font = ((System.Drawing.Font)(resources.GetObject("radioButtonIgnoreImported.Font")));
			this.radioButtonIgnoreImported.Image = ((System.Drawing.Image)(resources.GetObject("radioButtonIgnoreImported.Image")));
			this.radioButtonIgnoreImported.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonIgnoreImported.ImageAlign")));
			this.radioButtonIgnoreImported.ImageIndex = ((int)(resources.GetObject("radioButtonIgnoreImported.ImageIndex")));
			this.radioButtonIgnoreImported.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("radioButtonIgnoreImported.ImeMode")));
			this.radioButtonIgnoreImported.Location = ((System.Drawing.Point)(resources.GetObject("radioButtonIgnoreImported.Location")));
			this.radioButtonIgnoreImported.Name = "radioButtonIgnoreImported";
			this.radioButtonIgnoreImported.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("radioButtonIgnoreImported.RightToLeft")));
			this.radioButtonIgnoreImported.Size = ((System.Drawing.Size)(resources.GetObject("radioButtonIgnoreImported.Size")));
			this.radioButtonIgnoreImported.TabIndex = ((int)(resources.GetObject("radioButtonIgnoreImported.TabIndex")));
			this.radioButtonIgnoreImported.TabStop = true;
			this.radioButtonIgnoreImported.Text = resources.GetString("radioButtonIgnoreImported.Text");
			this.radioButtonIgnoreImported.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("radioButtonIgnoreImported.TextAlign")));
			this.radioButtonIgnoreImported.Visible = ((bool)(resources.GetObject("radioButtonIgnoreImported.Visible")));
			// 
			// buttonOK
			// 
			this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
			this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
			this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
			this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
			this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
			this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
			this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
			this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
			this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
			this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
			this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
			this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
			this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
			this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
			this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
			this.buttonOK.Text = resources.GetString("buttonOK.Text");
			this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
			this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// labelErrorMsg
			// 
			this.labelErrorMsg.AccessibleDescription = resources.GetString("labelErrorMsg.AccessibleDescription");
			this.labelErrorMsg.AccessibleName = resources.GetString("labelErrorMsg.AccessibleName");
			this.labelErrorMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelErrorMsg.Anchor")));
			this.labelErrorMsg.AutoSize = ((bool)(resources.GetObject("labelErrorMsg.AutoSize")));
			this.labelErrorMsg.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelErrorMsg.Dock")));
			this.labelErrorMsg.Enabled = ((bool)(resources.GetObject("labelErrorMsg.Enabled")));
			this.labelErrorMsg.Font = ((System.Drawing.Font)(resources.GetObject("labelErrorMsg.Font")));
			this.labelErrorMsg.Image = ((System.Drawing.Image)(resources.GetObject("labelErrorMsg.Image")));
			this.labelErrorMsg.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelErrorMsg.ImageAlign")));
			this.labelErrorMsg.ImageIndex = ((int)(resources.GetObject("labelErrorMsg.ImageIndex")));
			this.labelErrorMsg.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelErrorMsg.ImeMode")));
			this.labelErrorMsg.Location = ((System.Drawing.Point)(resources.GetObject("labelErrorMsg.Location")));
			this.labelErrorMsg.Name = "labelErrorMsg";
			this.labelErrorMsg.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelErrorMsg.RightToLeft")));
			this.labelErrorMsg.Size = ((System.Drawing.Size)(resources.GetObject("labelErrorMsg.Size")));
			this.labelErrorMsg.TabIndex = ((int)(resources.GetObject("labelErrorMsg.TabIndex")));
			this.labelErrorMsg.Text = resources.GetString("labelErrorMsg.Text");
			this.labelErrorMsg.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelErrorMsg.TextAlign")));
			this.labelErrorMsg.Visible = ((bool)(resources.GetObject("labelErrorMsg.Visible")));
			// 
			// FVariableImportOrLinkOverrideDlg
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.labelErrorMsg);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupBoxAction);
			this.Controls.Add(this.labelVariableName);
			this.Controls.Add(this.labelVariable);
			this.Controls.Add(this.labelWarningMsg);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FVariableImportOrLinkOverrideDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FVariableImportOverrideDlg_Load);
			this.groupBoxAction.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Ignore is checked in InitializeComponent, so pressing OK with no change gives
			// IGNORE.
			if ( radioButtonIgnoreImported.Checked )
			{
				m_action = IGNORE;
			}
			else if ( radioButtonOverrideExisting.Checked )
			{
				m_action = OVERRIDE;
			}
			else if ( radioButtonRenameImported.Checked )
			{
				m_name = textBoxVariableName.Text;

				// On a name clash the dialog stays open and m_action is not RENAME yet, so closing
				// it another way leaves NORMAL.
				if ( m_variable.study.VariableExists( m_name ) )
				{
					MessageBox.Show( 
						labelErrorMsg.Text,
						m_name,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error );

					textBoxVariableName.Focus();
					return;
				}
				m_action = RENAME;
			}

			this.Close();
		}

		private void FVariableImportOverrideDlg_Load(object sender, System.EventArgs e)
		{
			textBoxVariableName.Text = m_variable.name;
			labelVariableName.Text = m_variable.name;
		}

		private void radioButtonRenameImported_Click(object sender, System.EventArgs e)
		{
			textBoxVariableName.Focus();
		}

		private void textBoxVariableName_Enter(object sender, System.EventArgs e)
		{
			// Entering the box checks rename, so editing a name and pressing OK goes down the
			// rename path.
			radioButtonRenameImported.Checked = true;
		}
	}
}
