/*
 * A dialog that asks how to handle an imported label whose key clashes with one already in the
 * study: ignore it, override the existing label, or rename the import. On load it shows the key
 * and puts it in the text box for editing. On OK, the checked radio button becomes an action code
 * and a dialog result, and a new name is checked against the study's labels before the dialog
 * closes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace Sytaria.Study
{
	/// <summary>
	/// Summary description for FLabelsImportOverrideDlg.
	/// </summary>
	public class FLabelsImportOverrideDlg : FImportOverrideDlg
	{
		private System.Windows.Forms.Label labelErrorMsg;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.GroupBox groupBoxAction;
		private System.Windows.Forms.TextBox textBoxKey;
		private System.Windows.Forms.RadioButton radioButtonRenameImported;
		private System.Windows.Forms.RadioButton radioButtonOverrideExisting;
		private System.Windows.Forms.RadioButton radioButtonIgnoreImported;
		private System.Windows.Forms.Label labelKeyValue;
		private System.Windows.Forms.Label labelKey;
		private System.Windows.Forms.Label labelWarningMsg;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Holds one of the int constants below and starts as NORMAL. The action property casts it
		/// straight to EAction.
		/// </summary>
		private int m_action;
		/// <summary>
		/// Set only on the rename path, before the duplicate check. Stays null if no rename is
		/// tried.
		/// </summary>
		private string m_name;
		public const int NORMAL = 0;
		public const int IGNORE = 1;
		public const int OVERRIDE = 2;
		public const int RENAME = 3;
		public EAction action
		{
			get{return (EAction)m_action;}
		}

		public string name
		{
			get{return m_name;}
		}

		public FLabelsImportOverrideDlg(SDBStudy study, string key)
		{
			InitializeComponent();
			m_study = study;
			m_key = key;
			m_action = NORMAL;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FLabelsImportOverrideDlg));
			this.labelErrorMsg = new System.Windows.Forms.Label();
			this.buttonOK = new System.Windows.Forms.Button();
			this.groupBoxAction = new System.Windows.Forms.GroupBox();
			this.textBoxKey = new System.Windows.Forms.TextBox();
			this.radioButtonRenameImported = new System.Windows.Forms.RadioButton();
			this.radioButtonOverrideExisting = new System.Windows.Forms.RadioButton();
			this.radioButtonIgnoreImported = new System.Windows.Forms.RadioButton();
			this.labelKeyValue = new System.Windows.Forms.Label();
			this.labelKey = new System.Windows.Forms.Label();
			this.labelWarningMsg = new System.Windows.Forms.Label();
			this.groupBoxAction.SuspendLayout();
			this.SuspendLayout();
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
			// groupBoxAction
			// 
			this.groupBoxAction.AccessibleDescription = resources.GetString("groupBoxAction.AccessibleDescription");
			this.groupBoxAction.AccessibleName = resources.GetString("groupBoxAction.AccessibleName");
			this.groupBoxAction.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxAction.Anchor")));
			this.groupBoxAction.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxAction.BackgroundImage")));
			this.groupBoxAction.Controls.Add(this.textBoxKey);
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
			// textBoxKey
			// 
			this.textBoxKey.AccessibleDescription = resources.GetString("textBoxKey.AccessibleDescription");
			this.textBoxKey.AccessibleName = resources.GetString("textBoxKey.AccessibleName");
			this.textBoxKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxKey.Anchor")));
			this.textBoxKey.AutoSize = ((bool)(resources.GetObject("textBoxKey.AutoSize")));
			this.textBoxKey.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxKey.BackgroundImage")));
			this.textBoxKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxKey.Dock")));
			this.textBoxKey.Enabled = ((bool)(resources.GetObject("textBoxKey.Enabled")));
			this.textBoxKey.Font = ((System.Drawing.Font)(resources.GetObject("textBoxKey.Font")));
			this.textBoxKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxKey.ImeMode")));
			this.textBoxKey.Location = ((System.Drawing.Point)(resources.GetObject("textBoxKey.Location")));
			this.textBoxKey.MaxLength = ((int)(resources.GetObject("textBoxKey.MaxLength")));
			this.textBoxKey.Multiline = ((bool)(resources.GetObject("textBoxKey.Multiline")));
			this.textBoxKey.Name = "textBoxKey";
			this.textBoxKey.PasswordChar = ((char)(resources.GetObject("textBoxKey.PasswordChar")));
			this.textBoxKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxKey.RightToLeft")));
			this.textBoxKey.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxKey.ScrollBars")));
			this.textBoxKey.Size = ((System.Drawing.Size)(resources.GetObject("textBoxKey.Size")));
			this.textBoxKey.TabIndex = ((int)(resources.GetObject("textBoxKey.TabIndex")));
			this.textBoxKey.Text = resources.GetString("textBoxKey.Text");
			this.textBoxKey.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxKey.TextAlign")));
			this.textBoxKey.Visible = ((bool)(resources.GetObject("textBoxKey.Visible")));
			this.textBoxKey.WordWrap = ((bool)(resources.GetObject("textBoxKey.WordWrap")));
			this.textBoxKey.Enter += new System.EventHandler(this.textBoxKey_Enter);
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
			// labelKeyValue
			// 
			this.labelKeyValue.AccessibleDescription = resources.GetString("labelKeyValue.AccessibleDescription");
			this.labelKeyValue.AccessibleName = resources.GetString("labelKeyValue.AccessibleName");
			this.labelKeyValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelKeyValue.Anchor")));
			this.labelKeyValue.AutoSize = ((bool)(resources.GetObject("labelKeyValue.AutoSize")));
			this.labelKeyValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelKeyValue.Dock")));
			this.labelKeyValue.Enabled = ((bool)(resources.GetObject("labelKeyValue.Enabled")));
			this.labelKeyValue.Font = ((System.Drawing.Font)(resources.GetObject("labelKeyValue.Font")));
			this.labelKeyValue.Image = ((System.Drawing.Image)(resources.GetObject("labelKeyValue.Image")));
			this.labelKeyValue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKeyValue.ImageAlign")));
			this.labelKeyValue.ImageIndex = ((int)(resources.GetObject("labelKeyValue.ImageIndex")));
			this.labelKeyValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelKeyValue.ImeMode")));
			this.labelKeyValue.Location = ((System.Drawing.Point)(resources.GetObject("labelKeyValue.Location")));
			this.labelKeyValue.Name = "labelKeyValue";
			this.labelKeyValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelKeyValue.RightToLeft")));
			this.labelKeyValue.Size = ((System.Drawing.Size)(resources.GetObject("labelKeyValue.Size")));
			this.labelKeyValue.TabIndex = ((int)(resources.GetObject("labelKeyValue.TabIndex")));
			this.labelKeyValue.Text = resources.GetString("labelKeyValue.Text");
			this.labelKeyValue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKeyValue.TextAlign")));
			this.labelKeyValue.Visible = ((bool)(resources.GetObject("labelKeyValue.Visible")));
			// 
			// labelKey
			// 
			this.labelKey.AccessibleDescription = resources.GetString("labelKey.AccessibleDescription");
			this.labelKey.AccessibleName = resources.GetString("labelKey.AccessibleName");
			this.labelKey.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelKey.Anchor")));
			this.labelKey.AutoSize = ((bool)(resources.GetObject("labelKey.AutoSize")));
			this.labelKey.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelKey.Dock")));
			this.labelKey.Enabled = ((bool)(resources.GetObject("labelKey.Enabled")));
			this.labelKey.Font = ((System.Drawing.Font)(resources.GetObject("labelKey.Font")));
			this.labelKey.Image = ((System.Drawing.Image)(resources.GetObject("labelKey.Image")));
			this.labelKey.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.ImageAlign")));
			this.labelKey.ImageIndex = ((int)(resources.GetObject("labelKey.ImageIndex")));
			this.labelKey.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelKey.ImeMode")));
			this.labelKey.Location = ((System.Drawing.Point)(resources.GetObject("labelKey.Location")));
			this.labelKey.Name = "labelKey";
			this.labelKey.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelKey.RightToLeft")));
			this.labelKey.Size = ((System.Drawing.Size)(resources.GetObject("labelKey.Size")));
			this.labelKey.TabIndex = ((int)(resources.GetObject("labelKey.TabIndex")));
			this.labelKey.Text = resources.GetString("labelKey.Text");
			this.labelKey.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelKey.TextAlign")));
			this.labelKey.Visible = ((bool)(resources.GetObject("labelKey.Visible")));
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
			// FLabelsImportOverrideDlg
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
			this.Controls.Add(this.labelKeyValue);
			this.Controls.Add(this.labelKey);
			this.Controls.Add(this.labelWarningMsg);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FLabelsImportOverrideDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FLabelsImportOverrideDlg_Load);
			this.groupBoxAction.ResumeLayout(false);
			this.ResumeLayout(false);

		}	

		private SDBStudy m_study;
		private string m_key;

		private void FLabelsImportOverrideDlg_Load(object sender, System.EventArgs e)
		{
			labelKeyValue.Text = m_key;
			textBoxKey.Text = m_key;
		}

		private void radioButtonRenameImported_Click(object sender, System.EventArgs e)
		{
			textBoxKey.Focus();
		}

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			if (radioButtonIgnoreImported.Checked)
			{
				m_action = IGNORE;
				// Ignoring returns Cancel, as closing the window does. Only action (IGNORE versus
				// NORMAL) tells the two apart.
				DialogResult = DialogResult.Cancel;
			}
			else if (radioButtonOverrideExisting.Checked)
			{
				m_action = OVERRIDE;
				DialogResult = DialogResult.OK;
			}
			else if (radioButtonRenameImported.Checked)
			{
				m_name = textBoxKey.Text;
				// The dialog stays open when the new key already exists; action becomes RENAME
				// only once the key is accepted.
				if (m_study.labels.ContainsKey(m_name))
				{
					// Shows labelErrorMsg's text as the message, with the rejected key as the
					// caption. The early return keeps the dialog open for another try.
					MessageBox.Show(labelErrorMsg.Text, m_name, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					textBoxKey.Focus();
					return;
				}
				else
				{
					m_action = RENAME;
					DialogResult = DialogResult.OK;
				}
			}
			Close();
		}

		private void textBoxKey_Enter(object sender, System.EventArgs e)
		{
			// Entering the box selects rename, and a click on rename focuses the box, so editing
			// the key and choosing rename always go together.
			radioButtonRenameImported.Checked = true;	
		}
	}
}
