/*
 * Shows a fixed dialog for viewing and changing the license held by Dravara.SDBSytariaLicense. On
 * load, the text boxes are filled from that class and the validity date is displayed. The activate
 * and deactivate buttons pass the current text box contents to the license class and then refresh
 * the date. For a network license, the customer fields and both of these buttons are locked. The
 * single remaining button closes the form and serves as both its accept and cancel button.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Dravara;
using GalvaVik.Common;


namespace Sytaria.Misc
{
	public class FLicensingWizardDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonOKCancel;
		private System.Windows.Forms.Label labelValidity;
		private System.Windows.Forms.Button buttonActivate;
		private System.Windows.Forms.Button buttonDeactivate;
		private System.Windows.Forms.Label labelCustomerID;
		private System.Windows.Forms.TextBox textBoxCustomerID;
		private System.Windows.Forms.Label labelValidityDate;
		private System.Windows.Forms.Label labelLicensingServer;
		private System.Windows.Forms.TextBox textBoxLicensingServer;
		private System.Windows.Forms.TextBox textBoxHDI;
		private System.Windows.Forms.Label labelHDI;
		private System.Windows.Forms.Label labelCustomerCode;
		private System.Windows.Forms.TextBox textBoxCustomerCode;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FLicensingWizardDlg()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FLicensingWizardDlg));
			this.buttonOKCancel = new System.Windows.Forms.Button();
			this.labelCustomerID = new System.Windows.Forms.Label();
			this.labelValidity = new System.Windows.Forms.Label();
			this.buttonActivate = new System.Windows.Forms.Button();
			this.buttonDeactivate = new System.Windows.Forms.Button();
			this.labelCustomerCode = new System.Windows.Forms.Label();
			this.textBoxCustomerID = new System.Windows.Forms.TextBox();
			this.textBoxCustomerCode = new System.Windows.Forms.TextBox();
			this.labelValidityDate = new System.Windows.Forms.Label();
			this.labelLicensingServer = new System.Windows.Forms.Label();
			this.textBoxLicensingServer = new System.Windows.Forms.TextBox();
			this.textBoxHDI = new System.Windows.Forms.TextBox();
			this.labelHDI = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// buttonOKCancel
			// 
			this.buttonOKCancel.AccessibleDescription = resources.GetString("buttonOKCancel.AccessibleDescription");
			this.buttonOKCancel.AccessibleName = resources.GetString("buttonOKCancel.AccessibleName");
			this.buttonOKCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOKCancel.Anchor")));
			this.buttonOKCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOKCancel.BackgroundImage")));
			this.buttonOKCancel.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOKCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOKCancel.Dock")));
			this.buttonOKCancel.Enabled = ((bool)(resources.GetObject("buttonOKCancel.Enabled")));
			this.buttonOKCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOKCancel.FlatStyle")));
			this.buttonOKCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonOKCancel.Font")));
			this.buttonOKCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonOKCancel.Image")));
			this.buttonOKCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOKCancel.ImageAlign")));
			this.buttonOKCancel.ImageIndex = ((int)(resources.GetObject("buttonOKCancel.ImageIndex")));
			this.buttonOKCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOKCancel.ImeMode")));
			this.buttonOKCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonOKCancel.Location")));
			this.buttonOKCancel.Name = "buttonOKCancel";
			this.buttonOKCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOKCancel.RightToLeft")));
			this.buttonOKCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonOKCancel.Size")));
			this.buttonOKCancel.TabIndex = ((int)(resources.GetObject("buttonOKCancel.TabIndex")));
			this.buttonOKCancel.Text = resources.GetString("buttonOKCancel.Text");
			this.buttonOKCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOKCancel.TextAlign")));
			this.buttonOKCancel.Visible = ((bool)(resources.GetObject("buttonOKCancel.Visible")));
			this.buttonOKCancel.Click += new System.EventHandler(this.buttonOKCancel_Click);
			// 
			// labelCustomerID
			// 
			this.labelCustomerID.AccessibleDescription = resources.GetString("labelCustomerID.AccessibleDescription");
			this.labelCustomerID.AccessibleName = resources.GetString("labelCustomerID.AccessibleName");
			this.labelCustomerID.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCustomerID.Anchor")));
			this.labelCustomerID.AutoSize = ((bool)(resources.GetObject("labelCustomerID.AutoSize")));
			this.labelCustomerID.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCustomerID.Dock")));
			this.labelCustomerID.Enabled = ((bool)(resources.GetObject("labelCustomerID.Enabled")));
			this.labelCustomerID.Font = ((System.Drawing.Font)(resources.GetObject("labelCustomerID.Font")));
			this.labelCustomerID.Image = ((System.Drawing.Image)(resources.GetObject("labelCustomerID.Image")));
			this.labelCustomerID.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomerID.ImageAlign")));
			this.labelCustomerID.ImageIndex = ((int)(resources.GetObject("labelCustomerID.ImageIndex")));
			this.labelCustomerID.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCustomerID.ImeMode")));
			this.labelCustomerID.Location = ((System.Drawing.Point)(resources.GetObject("labelCustomerID.Location")));
			this.labelCustomerID.Name = "labelCustomerID";
			this.labelCustomerID.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCustomerID.RightToLeft")));
			this.labelCustomerID.Size = ((System.Drawing.Size)(resources.GetObject("labelCustomerID.Size")));
			this.labelCustomerID.TabIndex = ((int)(resources.GetObject("labelCustomerID.TabIndex")));
			this.labelCustomerID.Text = resources.GetString("labelCustomerID.Text");
			this.labelCustomerID.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomerID.TextAlign")));
			this.labelCustomerID.Visible = ((bool)(resources.GetObject("labelCustomerID.Visible")));
			// 
			// labelValidity
			// 
			this.labelValidity.AccessibleDescription = resources.GetString("labelValidity.AccessibleDescription");
			this.labelValidity.AccessibleName = resources.GetString("labelValidity.AccessibleName");
			this.labelValidity.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelValidity.Anchor")));
			this.labelValidity.AutoSize = ((bool)(resources.GetObject("labelValidity.AutoSize")));
			this.labelValidity.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelValidity.Dock")));
			this.labelValidity.Enabled = ((bool)(resources.GetObject("labelValidity.Enabled")));
			this.labelValidity.Font = ((System.Drawing.Font)(resources.GetObject("labelValidity.Font")));
			this.labelValidity.Image = ((System.Drawing.Image)(resources.GetObject("labelValidity.Image")));
			this.labelValidity.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValidity.ImageAlign")));
			this.labelValidity.ImageIndex = ((int)(resources.GetObject("labelValidity.ImageIndex")));
			this.labelValidity.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelValidity.ImeMode")));
			this.labelValidity.Location = ((System.Drawing.Point)(resources.GetObject("labelValidity.Location")));
			this.labelValidity.Name = "labelValidity";
			this.labelValidity.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelValidity.RightToLeft")));
			this.labelValidity.Size = ((System.Drawing.Size)(resources.GetObject("labelValidity.Size")));
			this.labelValidity.TabIndex = ((int)(resources.GetObject("labelValidity.TabIndex")));
			this.labelValidity.Text = resources.GetString("labelValidity.Text");
			this.labelValidity.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValidity.TextAlign")));
			this.labelValidity.Visible = ((bool)(resources.GetObject("labelValidity.Visible")));
			// 
			// buttonActivate
			// 
			this.buttonActivate.AccessibleDescription = resources.GetString("buttonActivate.AccessibleDescription");
			this.buttonActivate.AccessibleName = resources.GetString("buttonActivate.AccessibleName");
			this.buttonActivate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonActivate.Anchor")));
			this.buttonActivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonActivate.BackgroundImage")));
			this.buttonActivate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonActivate.Dock")));
			this.buttonActivate.Enabled = ((bool)(resources.GetObject("buttonActivate.Enabled")));
			this.buttonActivate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonActivate.FlatStyle")));
			this.buttonActivate.Font = ((System.Drawing.Font)(resources.GetObject("buttonActivate.Font")));
			this.buttonActivate.Image = ((System.Drawing.Image)(resources.GetObject("buttonActivate.Image")));
			this.buttonActivate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonActivate.ImageAlign")));
			this.buttonActivate.ImageIndex = ((int)(resources.GetObject("buttonActivate.ImageIndex")));
			this.buttonActivate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonActivate.ImeMode")));
			this.buttonActivate.Location = ((System.Drawing.Point)(resources.GetObject("buttonActivate.Location")));
			this.buttonActivate.Name = "buttonActivate";
			this.buttonActivate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonActivate.RightToLeft")));
			this.buttonActivate.Size = ((System.Drawing.Size)(resources.GetObject("buttonActivate.Size")));
			this.buttonActivate.TabIndex = ((int)(resources.GetObject("buttonActivate.TabIndex")));
			this.buttonActivate.Text = resources.GetString("buttonActivate.Text");
			this.buttonActivate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonActivate.TextAlign")));
			this.buttonActivate.Visible = ((bool)(resources.GetObject("buttonActivate.Visible")));
			this.buttonActivate.Click += new System.EventHandler(this.buttonActivate_Click);
			// 
			// buttonDeactivate
			// 
			this.buttonDeactivate.AccessibleDescription = resources.GetString("buttonDeactivate.AccessibleDescription");
			this.buttonDeactivate.AccessibleName = resources.GetString("buttonDeactivate.AccessibleName");
			this.buttonDeactivate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonDeactivate.Anchor")));
			this.buttonDeactivate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonDeactivate.BackgroundImage")));
			this.buttonDeactivate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonDeactivate.Dock")));
			this.buttonDeactivate.Enabled = ((bool)(resources.GetObject("buttonDeactivate.Enabled")));
			this.buttonDeactivate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonDeactivate.FlatStyle")));
			this.buttonDeactivate.Font = ((System.Drawing.Font)(resources.GetObject("buttonDeactivate.Font")));
			this.buttonDeactivate.Image = ((System.Drawing.Image)(resources.GetObject("buttonDeactivate.Image")));
			this.buttonDeactivate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDeactivate.ImageAlign")));
			this.buttonDeactivate.ImageIndex = ((int)(resources.GetObject("buttonDeactivate.ImageIndex")));
			this.buttonDeactivate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonDeactivate.ImeMode")));
			this.buttonDeactivate.Location = ((System.Drawing.Point)(resources.GetObject("buttonDeactivate.Location")));
			this.buttonDeactivate.Name = "buttonDeactivate";
			this.buttonDeactivate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonDeactivate.RightToLeft")));
			this.buttonDeactivate.Size = ((System.Drawing.Size)(resources.GetObject("buttonDeactivate.Size")));
			this.buttonDeactivate.TabIndex = ((int)(resources.GetObject("buttonDeactivate.TabIndex")));
			this.buttonDeactivate.Text = resources.GetString("buttonDeactivate.Text");
			this.buttonDeactivate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonDeactivate.TextAlign")));
			this.buttonDeactivate.Visible = ((bool)(resources.GetObject("buttonDeactivate.Visible")));
			this.buttonDeactivate.Click += new System.EventHandler(this.buttonDeactivate_Click);
			// 
			// labelCustomerCode
			// 
			this.labelCustomerCode.AccessibleDescription = resources.GetString("labelCustomerCode.AccessibleDescription");
			this.labelCustomerCode.AccessibleName = resources.GetString("labelCustomerCode.AccessibleName");
			this.labelCustomerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCustomerCode.Anchor")));
			this.labelCustomerCode.AutoSize = ((bool)(resources.GetObject("labelCustomerCode.AutoSize")));
			this.labelCustomerCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCustomerCode.Dock")));
			this.labelCustomerCode.Enabled = ((bool)(resources.GetObject("labelCustomerCode.Enabled")));
			this.labelCustomerCode.Font = ((System.Drawing.Font)(resources.GetObject("labelCustomerCode.Font")));
			this.labelCustomerCode.Image = ((System.Drawing.Image)(resources.GetObject("labelCustomerCode.Image")));
			this.labelCustomerCode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomerCode.ImageAlign")));
			this.labelCustomerCode.ImageIndex = ((int)(resources.GetObject("labelCustomerCode.ImageIndex")));
			this.labelCustomerCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCustomerCode.ImeMode")));
			this.labelCustomerCode.Location = ((System.Drawing.Point)(resources.GetObject("labelCustomerCode.Location")));
			this.labelCustomerCode.Name = "labelCustomerCode";
			this.labelCustomerCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCustomerCode.RightToLeft")));
			this.labelCustomerCode.Size = ((System.Drawing.Size)(resources.GetObject("labelCustomerCode.Size")));
			this.labelCustomerCode.TabIndex = ((int)(resources.GetObject("labelCustomerCode.TabIndex")));
			this.labelCustomerCode.Text = resources.GetString("labelCustomerCode.Text");
			this.labelCustomerCode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCustomerCode.TextAlign")));
			this.labelCustomerCode.Visible = ((bool)(resources.GetObject("labelCustomerCode.Visible")));
			// 
			// textBoxCustomerID
			// 
			this.textBoxCustomerID.AccessibleDescription = resources.GetString("textBoxCustomerID.AccessibleDescription");
			this.textBoxCustomerID.AccessibleName = resources.GetString("textBoxCustomerID.AccessibleName");
			this.textBoxCustomerID.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCustomerID.Anchor")));
			this.textBoxCustomerID.AutoSize = ((bool)(resources.GetObject("textBoxCustomerID.AutoSize")));
			this.textBoxCustomerID.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCustomerID.BackgroundImage")));
			this.textBoxCustomerID.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCustomerID.Dock")));
			this.textBoxCustomerID.Enabled = ((bool)(resources.GetObject("textBoxCustomerID.Enabled")));
			this.textBoxCustomerID.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCustomerID.Font")));
			this.textBoxCustomerID.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCustomerID.ImeMode")));
			this.textBoxCustomerID.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCustomerID.Location")));
			this.textBoxCustomerID.MaxLength = ((int)(resources.GetObject("textBoxCustomerID.MaxLength")));
			this.textBoxCustomerID.Multiline = ((bool)(resources.GetObject("textBoxCustomerID.Multiline")));
			this.textBoxCustomerID.Name = "textBoxCustomerID";
			this.textBoxCustomerID.PasswordChar = ((char)(resources.GetObject("textBoxCustomerID.PasswordChar")));
			this.textBoxCustomerID.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCustomerID.RightToLeft")));
			this.textBoxCustomerID.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCustomerID.ScrollBars")));
			this.textBoxCustomerID.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCustomerID.Size")));
			this.textBoxCustomerID.TabIndex = ((int)(resources.GetObject("textBoxCustomerID.TabIndex")));
			this.textBoxCustomerID.Text = resources.GetString("textBoxCustomerID.Text");
			this.textBoxCustomerID.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCustomerID.TextAlign")));
			this.textBoxCustomerID.Visible = ((bool)(resources.GetObject("textBoxCustomerID.Visible")));
			this.textBoxCustomerID.WordWrap = ((bool)(resources.GetObject("textBoxCustomerID.WordWrap")));
			// 
			// textBoxCustomerCode
			// 
			this.textBoxCustomerCode.AccessibleDescription = resources.GetString("textBoxCustomerCode.AccessibleDescription");
			this.textBoxCustomerCode.AccessibleName = resources.GetString("textBoxCustomerCode.AccessibleName");
			this.textBoxCustomerCode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxCustomerCode.Anchor")));
			this.textBoxCustomerCode.AutoSize = ((bool)(resources.GetObject("textBoxCustomerCode.AutoSize")));
			this.textBoxCustomerCode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxCustomerCode.BackgroundImage")));
			this.textBoxCustomerCode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxCustomerCode.Dock")));
			this.textBoxCustomerCode.Enabled = ((bool)(resources.GetObject("textBoxCustomerCode.Enabled")));
			this.textBoxCustomerCode.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCustomerCode.Font")));
			this.textBoxCustomerCode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxCustomerCode.ImeMode")));
			this.textBoxCustomerCode.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCustomerCode.Location")));
			this.textBoxCustomerCode.MaxLength = ((int)(resources.GetObject("textBoxCustomerCode.MaxLength")));
			this.textBoxCustomerCode.Multiline = ((bool)(resources.GetObject("textBoxCustomerCode.Multiline")));
			this.textBoxCustomerCode.Name = "textBoxCustomerCode";
			this.textBoxCustomerCode.PasswordChar = ((char)(resources.GetObject("textBoxCustomerCode.PasswordChar")));
			this.textBoxCustomerCode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxCustomerCode.RightToLeft")));
			this.textBoxCustomerCode.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCustomerCode.ScrollBars")));
			this.textBoxCustomerCode.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCustomerCode.Size")));
			this.textBoxCustomerCode.TabIndex = ((int)(resources.GetObject("textBoxCustomerCode.TabIndex")));
			this.textBoxCustomerCode.Text = resources.GetString("textBoxCustomerCode.Text");
			this.textBoxCustomerCode.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCustomerCode.TextAlign")));
			this.textBoxCustomerCode.Visible = ((bool)(resources.GetObject("textBoxCustomerCode.Visible")));
			this.textBoxCustomerCode.WordWrap = ((bool)(resources.GetObject("textBoxCustomerCode.WordWrap")));
			// 
			// labelValidityDate
			// 
			this.labelValidityDate.AccessibleDescription = resources.GetString("labelValidityDate.AccessibleDescription");
			this.labelValidityDate.AccessibleName = resources.GetString("labelValidityDate.AccessibleName");
			this.labelValidityDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelValidityDate.Anchor")));
			this.labelValidityDate.AutoSize = ((bool)(resources.GetObject("labelValidityDate.AutoSize")));
			this.labelValidityDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelValidityDate.Dock")));
			this.labelValidityDate.Enabled = ((bool)(resources.GetObject("labelValidityDate.Enabled")));
			this.labelValidityDate.Font = ((System.Drawing.Font)(resources.GetObject("labelValidityDate.Font")));
			this.labelValidityDate.Image = ((System.Drawing.Image)(resources.GetObject("labelValidityDate.Image")));
			this.labelValidityDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValidityDate.ImageAlign")));
			this.labelValidityDate.ImageIndex = ((int)(resources.GetObject("labelValidityDate.ImageIndex")));
			this.labelValidityDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelValidityDate.ImeMode")));
			this.labelValidityDate.Location = ((System.Drawing.Point)(resources.GetObject("labelValidityDate.Location")));
			this.labelValidityDate.Name = "labelValidityDate";
			this.labelValidityDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelValidityDate.RightToLeft")));
			this.labelValidityDate.Size = ((System.Drawing.Size)(resources.GetObject("labelValidityDate.Size")));
			this.labelValidityDate.TabIndex = ((int)(resources.GetObject("labelValidityDate.TabIndex")));
			this.labelValidityDate.Text = resources.GetString("labelValidityDate.Text");
			this.labelValidityDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelValidityDate.TextAlign")));
			this.labelValidityDate.Visible = ((bool)(resources.GetObject("labelValidityDate.Visible")));
			// 
			// labelLicensingServer
			// 
			this.labelLicensingServer.AccessibleDescription = resources.GetString("labelLicensingServer.AccessibleDescription");
			this.labelLicensingServer.AccessibleName = resources.GetString("labelLicensingServer.AccessibleName");
			this.labelLicensingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelLicensingServer.Anchor")));
			this.labelLicensingServer.AutoSize = ((bool)(resources.GetObject("labelLicensingServer.AutoSize")));
			this.labelLicensingServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelLicensingServer.Dock")));
			this.labelLicensingServer.Enabled = ((bool)(resources.GetObject("labelLicensingServer.Enabled")));
			this.labelLicensingServer.Font = ((System.Drawing.Font)(resources.GetObject("labelLicensingServer.Font")));
			this.labelLicensingServer.Image = ((System.Drawing.Image)(resources.GetObject("labelLicensingServer.Image")));
			this.labelLicensingServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLicensingServer.ImageAlign")));
			this.labelLicensingServer.ImageIndex = ((int)(resources.GetObject("labelLicensingServer.ImageIndex")));
			this.labelLicensingServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelLicensingServer.ImeMode")));
			this.labelLicensingServer.Location = ((System.Drawing.Point)(resources.GetObject("labelLicensingServer.Location")));
			this.labelLicensingServer.Name = "labelLicensingServer";
			this.labelLicensingServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelLicensingServer.RightToLeft")));
			this.labelLicensingServer.Size = ((System.Drawing.Size)(resources.GetObject("labelLicensingServer.Size")));
			this.labelLicensingServer.TabIndex = ((int)(resources.GetObject("labelLicensingServer.TabIndex")));
			this.labelLicensingServer.Text = resources.GetString("labelLicensingServer.Text");
			this.labelLicensingServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelLicensingServer.TextAlign")));
			this.labelLicensingServer.Visible = ((bool)(resources.GetObject("labelLicensingServer.Visible")));
			// 
			// textBoxLicensingServer
			// 
			this.textBoxLicensingServer.AccessibleDescription = resources.GetString("textBoxLicensingServer.AccessibleDescription");
			this.textBoxLicensingServer.AccessibleName = resources.GetString("textBoxLicensingServer.AccessibleName");
			this.textBoxLicensingServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxLicensingServer.Anchor")));
			this.textBoxLicensingServer.AutoSize = ((bool)(resources.GetObject("textBoxLicensingServer.AutoSize")));
			this.textBoxLicensingServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxLicensingServer.BackgroundImage")));
			this.textBoxLicensingServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxLicensingServer.Dock")));
			this.textBoxLicensingServer.Enabled = ((bool)(resources.GetObject("textBoxLicensingServer.Enabled")));
			this.textBoxLicensingServer.Font = ((System.Drawing.Font)(resources.GetObject("textBoxLicensingServer.Font")));
			this.textBoxLicensingServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxLicensingServer.ImeMode")));
			this.textBoxLicensingServer.Location = ((System.Drawing.Point)(resources.GetObject("textBoxLicensingServer.Location")));
			this.textBoxLicensingServer.MaxLength = ((int)(resources.GetObject("textBoxLicensingServer.MaxLength")));
			this.textBoxLicensingServer.Multiline = ((bool)(resources.GetObject("textBoxLicensingServer.Multiline")));
			this.textBoxLicensingServer.Name = "textBoxLicensingServer";
			this.textBoxLicensingServer.PasswordChar = ((char)(resources.GetObject("textBoxLicensingServer.PasswordChar")));
			this.textBoxLicensingServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxLicensingServer.RightToLeft")));
			this.textBoxLicensingServer.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxLicensingServer.ScrollBars")));
			this.textBoxLicensingServer.Size = ((System.Drawing.Size)(resources.GetObject("textBoxLicensingServer.Size")));
			this.textBoxLicensingServer.TabIndex = ((int)(resources.GetObject("textBoxLicensingServer.TabIndex")));
			this.textBoxLicensingServer.Text = resources.GetString("textBoxLicensingServer.Text");
			this.textBoxLicensingServer.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxLicensingServer.TextAlign")));
			this.textBoxLicensingServer.Visible = ((bool)(resources.GetObject("textBoxLicensingServer.Visible")));
			this.textBoxLicensingServer.WordWrap = ((bool)(resources.GetObject("textBoxLicensingServer.WordWrap")));
			// 
			// textBoxHDI
			// 
			this.textBoxHDI.AccessibleDescription = resources.GetString("textBoxHDI.AccessibleDescription");
			this.textBoxHDI.AccessibleName = resources.GetString("textBoxHDI.AccessibleName");
			this.textBoxHDI.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxHDI.Anchor")));
			this.textBoxHDI.AutoSize = ((bool)(resources.GetObject("textBoxHDI.AutoSize")));
			this.textBoxHDI.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxHDI.BackgroundImage")));
			this.textBoxHDI.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxHDI.Dock")));
			this.textBoxHDI.Enabled = ((bool)(resources.GetObject("textBoxHDI.Enabled")));
			this.textBoxHDI.Font = ((System.Drawing.Font)(resources.GetObject("textBoxHDI.Font")));
			this.textBoxHDI.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxHDI.ImeMode")));
			this.textBoxHDI.Location = ((System.Drawing.Point)(resources.GetObject("textBoxHDI.Location")));
			this.textBoxHDI.MaxLength = ((int)(resources.GetObject("textBoxHDI.MaxLength")));
			this.textBoxHDI.Multiline = ((bool)(resources.GetObject("textBoxHDI.Multiline")));
			this.textBoxHDI.Name = "textBoxHDI";
			this.textBoxHDI.PasswordChar = ((char)(resources.GetObject("textBoxHDI.PasswordChar")));
			this.textBoxHDI.ReadOnly = true;
			this.textBoxHDI.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxHDI.RightToLeft")));
			this.textBoxHDI.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxHDI.ScrollBars")));
			this.textBoxHDI.Size = ((System.Drawing.Size)(resources.GetObject("textBoxHDI.Size")));
			this.textBoxHDI.TabIndex = ((int)(resources.GetObject("textBoxHDI.TabIndex")));
			this.textBoxHDI.Text = resources.GetString("textBoxHDI.Text");
			this.textBoxHDI.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxHDI.TextAlign")));
			this.textBoxHDI.Visible = ((bool)(resources.GetObject("textBoxHDI.Visible")));
			this.textBoxHDI.WordWrap = ((bool)(resources.GetObject("textBoxHDI.WordWrap")));
			// 
			// labelHDI
			// 
			this.labelHDI.AccessibleDescription = resources.GetString("labelHDI.AccessibleDescription");
			this.labelHDI.AccessibleName = resources.GetString("labelHDI.AccessibleName");
			this.labelHDI.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelHDI.Anchor")));
			this.labelHDI.AutoSize = ((bool)(resources.GetObject("labelHDI.AutoSize")));
			this.labelHDI.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelHDI.Dock")));
			this.labelHDI.Enabled = ((bool)(resources.GetObject("labelHDI.Enabled")));
			this.labelHDI.Font = ((System.Drawing.Font)(resources.GetObject("labelHDI.Font")));
			this.labelHDI.Image = ((System.Drawing.Image)(resources.GetObject("labelHDI.Image")));
			this.labelHDI.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelHDI.ImageAlign")));
			this.labelHDI.ImageIndex = ((int)(resources.GetObject("labelHDI.ImageIndex")));
			this.labelHDI.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelHDI.ImeMode")));
			this.labelHDI.Location = ((System.Drawing.Point)(resources.GetObject("labelHDI.Location")));
			this.labelHDI.Name = "labelHDI";
			this.labelHDI.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelHDI.RightToLeft")));
			this.labelHDI.Size = ((System.Drawing.Size)(resources.GetObject("labelHDI.Size")));
			this.labelHDI.TabIndex = ((int)(resources.GetObject("labelHDI.TabIndex")));
			this.labelHDI.Text = resources.GetString("labelHDI.Text");
			this.labelHDI.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelHDI.TextAlign")));
			this.labelHDI.Visible = ((bool)(resources.GetObject("labelHDI.Visible")));
			// 
			// FLicensingWizardDlg
			// 
			this.AcceptButton = this.buttonOKCancel;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.buttonOKCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.Add(this.labelHDI);
			this.Controls.Add(this.textBoxHDI);
			this.Controls.Add(this.textBoxLicensingServer);
			this.Controls.Add(this.textBoxCustomerCode);
			this.Controls.Add(this.textBoxCustomerID);
			this.Controls.Add(this.labelLicensingServer);
			this.Controls.Add(this.labelValidityDate);
			this.Controls.Add(this.labelCustomerCode);
			this.Controls.Add(this.buttonDeactivate);
			this.Controls.Add(this.buttonActivate);
			this.Controls.Add(this.labelValidity);
			this.Controls.Add(this.labelCustomerID);
			this.Controls.Add(this.buttonOKCancel);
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
			this.Name = "FLicensingWizardDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FLicensingWizardDlg_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The three fields are passed exactly as typed. Refreshing afterward lets the date label
		/// reflect whatever state the call left the license in.
		/// </summary>
		private void buttonActivate_Click(object sender, System.EventArgs e)
		{
			Dravara.SDBSytariaLicense
				.AcquireLicense(textBoxCustomerID.Text, textBoxCustomerCode.Text, textBoxLicensingServer.Text);
			UpdateValidityDate();
		}

		/// <summary>
		/// Uses the same three inputs as activation, followed by the same refresh.
		/// </summary>
		private void buttonDeactivate_Click(object sender, System.EventArgs e)
		{
			Dravara.SDBSytariaLicense
				.ReleaseLicense(textBoxCustomerID.Text, textBoxCustomerCode.Text, textBoxLicensingServer.Text);
			UpdateValidityDate();
		}

		private void UpdateValidityDate()
		{
			try
			{
				// The label turns red whenever isLicensed reports false. Otherwise it copies
				// labelValidity's color, so recovering from red restores the normal look.
				labelValidityDate.Text = LicensingHelper.ToDateTime(Dravara.SDBSytariaLicense.ValidityDate).ToShortDateString();
				if (!Dravara.SDBSytariaLicense.isLicensed())
				{
					labelValidityDate.ForeColor = Color.Red;
				}
				else
				{
					labelValidityDate.ForeColor = labelValidity.ForeColor;
				}
			}
			catch(System.Exception)
			{
				// Any failure in reading or converting the date blanks the label instead of
				// letting the exception escape the load or click handler.
				labelValidityDate.Text = "";
				labelValidityDate.ForeColor = labelValidity.ForeColor;
			}
		}

		private void FLicensingWizardDlg_Load(object sender, System.EventArgs e)
		{
			// textBoxHDI is read-only, so this value is only displayed.
			textBoxHDI.Text = Dravara.SDBSytariaLicense.HD;
			textBoxCustomerID.Text = Dravara.SDBSytariaLicense.CustomerID;
			textBoxCustomerCode.Text = Dravara.SDBSytariaLicense.CustomerCode;
			textBoxLicensingServer.Text = Dravara.SDBSytariaLicense.LicensingServer;
			UpdateValidityDate();
			// The licensing server box stays editable even when everything else is locked.
			if(Dravara.SDBSytariaLicense.IsNetworkLicense)
			{
				textBoxCustomerID.Enabled = false;
				textBoxCustomerCode.Enabled = false;
				buttonActivate.Enabled = false;
				buttonDeactivate.Enabled = false;
			}
		}

		private void buttonOKCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
