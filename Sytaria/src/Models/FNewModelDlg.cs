/*
 * Dialog that asks for a number and a name for a new model in a study. On load it fills the number
 * box from the study's guess. On OK it rejects text that is not an integer, or a number the study
 * already has, and keeps the dialog open. Otherwise it adds the model to the study and exposes it
 * through the model property.
 */
using System;
using System.Windows.Forms;

using Sytaria.Models;
using Sytaria.Misc;
using SDBListView;

namespace Sytaria.Models
{
	/// <summary>
	/// Summary description for FNewModelDlg.
	/// </summary>
	public class FNewModelDlg : SDBExcelLikeDlg
	{
		private System.Windows.Forms.Label labelModelTitle;
		private System.Windows.Forms.TextBox textBoxModelName;
		private System.Windows.Forms.GroupBox groupBoxNewModel;
        private System.Windows.Forms.Label labelModelNumber;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private System.Windows.Forms.TextBox textBoxModelNumber;

		private Sytaria.Study.SDBStudy m_study;
		/// <summary>
		/// Stays null until OnOK succeeds, so callers should check it only after OK.
		/// </summary>
		private SDBModel m_model = null;

		public SDBModel model
		{
			get { return m_model; }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="study"></param>
		public FNewModelDlg(Sytaria.Study.SDBStudy study)
		{
			InitializeComponent();

			m_study = study;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FNewModelDlg));
            this.labelModelTitle = new System.Windows.Forms.Label();
            this.textBoxModelName = new System.Windows.Forms.TextBox();
            this.groupBoxNewModel = new System.Windows.Forms.GroupBox();
            this.textBoxModelNumber = new System.Windows.Forms.TextBox();
            this.labelModelNumber = new System.Windows.Forms.Label();
            this.groupBoxNewModel.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelModelTitle
            // 
            this.labelModelTitle.AccessibleDescription = resources.GetString("labelModelTitle.AccessibleDescription");
            this.labelModelTitle.AccessibleName = resources.GetString("labelModelTitle.AccessibleName");
            this.labelModelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelModelTitle.Anchor")));
            this.labelModelTitle.AutoSize = ((bool)(resources.GetObject("labelModelTitle.AutoSize")));
            this.labelModelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelModelTitle.Dock")));
            this.labelModelTitle.Enabled = ((bool)(resources.GetObject("labelModelTitle.Enabled")));
            this.labelModelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelModelTitle.Font")));
            this.labelModelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelModelTitle.Image")));
            this.labelModelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelModelTitle.ImageAlign")));
            this.labelModelTitle.ImageIndex = ((int)(resources.GetObject("labelModelTitle.ImageIndex")));
            this.labelModelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelModelTitle.ImeMode")));
            this.labelModelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelModelTitle.Location")));
            this.labelModelTitle.Name = "labelModelTitle";
            this.labelModelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelModelTitle.RightToLeft")));
            this.labelModelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelModelTitle.Size")));
            this.labelModelTitle.TabIndex = ((int)(resources.GetObject("labelModelTitle.TabIndex")));
            this.labelModelTitle.Text = resources.GetString("labelModelTitle.Text");
            this.labelModelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelModelTitle.TextAlign")));
            this.labelModelTitle.Visible = ((bool)(resources.GetObject("labelModelTitle.Visible")));
            // 
            // textBoxModelName
            // 
            this.textBoxModelName.AccessibleDescription = resources.GetString("textBoxModelName.AccessibleDescription");
            this.textBoxModelName.AccessibleName = resources.GetString("textBoxModelName.AccessibleName");
            this.textBoxModelName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxModelName.Anchor")));
            this.textBoxModelName.AutoSize = ((bool)(resources.GetObject("textBoxModelName.AutoSize")));
            this.textBoxModelName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxModelName.BackgroundImage")));
            this.textBoxModelName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxModelName.Dock")));
            this.textBoxModelName.Enabled = ((bool)(resources.GetObject("textBoxModelName.Enabled")));
            this.textBoxModelName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxModelName.Font")));
            this.textBoxModelName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxModelName.ImeMode")));
            this.textBoxModelName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxModelName.Location")));
            this.textBoxModelName.MaxLength = ((int)(resources.GetObject("textBoxModelName.MaxLength")));
            this.textBoxModelName.Multiline = ((bool)(resources.GetObject("textBoxModelName.Multiline")));
            this.textBoxModelName.Name = "textBoxModelName";
            this.textBoxModelName.PasswordChar = ((char)(resources.GetObject("textBoxModelName.PasswordChar")));
            this.textBoxModelName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxModelName.RightToLeft")));
            this.textBoxModelName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxModelName.ScrollBars")));
            this.textBoxModelName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxModelName.Size")));
            this.textBoxModelName.TabIndex = ((int)(resources.GetObject("textBoxModelName.TabIndex")));
            this.textBoxModelName.Text = resources.GetString("textBoxModelName.Text");
            this.textBoxModelName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxModelName.TextAlign")));
            this.textBoxModelName.Visible = ((bool)(resources.GetObject("textBoxModelName.Visible")));
            this.textBoxModelName.WordWrap = ((bool)(resources.GetObject("textBoxModelName.WordWrap")));
            // 
            // groupBoxNewModel
            // 
            this.groupBoxNewModel.AccessibleDescription = resources.GetString("groupBoxNewModel.AccessibleDescription");
            this.groupBoxNewModel.AccessibleName = resources.GetString("groupBoxNewModel.AccessibleName");
            this.groupBoxNewModel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxNewModel.Anchor")));
            this.groupBoxNewModel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxNewModel.BackgroundImage")));
            this.groupBoxNewModel.Controls.Add(this.textBoxModelNumber);
            this.groupBoxNewModel.Controls.Add(this.labelModelNumber);
            this.groupBoxNewModel.Controls.Add(this.labelModelTitle);
            this.groupBoxNewModel.Controls.Add(this.textBoxModelName);
            this.groupBoxNewModel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxNewModel.Dock")));
            this.groupBoxNewModel.Enabled = ((bool)(resources.GetObject("groupBoxNewModel.Enabled")));
            this.groupBoxNewModel.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxNewModel.Font")));
            this.groupBoxNewModel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxNewModel.ImeMode")));
            this.groupBoxNewModel.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxNewModel.Location")));
            this.groupBoxNewModel.Name = "groupBoxNewModel";
            this.groupBoxNewModel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxNewModel.RightToLeft")));
            this.groupBoxNewModel.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxNewModel.Size")));
            this.groupBoxNewModel.TabIndex = ((int)(resources.GetObject("groupBoxNewModel.TabIndex")));
            this.groupBoxNewModel.TabStop = false;
            this.groupBoxNewModel.Text = resources.GetString("groupBoxNewModel.Text");
            this.groupBoxNewModel.Visible = ((bool)(resources.GetObject("groupBoxNewModel.Visible")));
            // 
            // textBoxModelNumber
            // 
            this.textBoxModelNumber.AccessibleDescription = resources.GetString("textBoxModelNumber.AccessibleDescription");
            this.textBoxModelNumber.AccessibleName = resources.GetString("textBoxModelNumber.AccessibleName");
            this.textBoxModelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxModelNumber.Anchor")));
            this.textBoxModelNumber.AutoSize = ((bool)(resources.GetObject("textBoxModelNumber.AutoSize")));
            this.textBoxModelNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxModelNumber.BackgroundImage")));
            this.textBoxModelNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxModelNumber.Dock")));
            this.textBoxModelNumber.Enabled = ((bool)(resources.GetObject("textBoxModelNumber.Enabled")));
            this.textBoxModelNumber.Font = ((System.Drawing.Font)(resources.GetObject("textBoxModelNumber.Font")));
            this.textBoxModelNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxModelNumber.ImeMode")));
            this.textBoxModelNumber.Location = ((System.Drawing.Point)(resources.GetObject("textBoxModelNumber.Location")));
            this.textBoxModelNumber.MaxLength = ((int)(resources.GetObject("textBoxModelNumber.MaxLength")));
            this.textBoxModelNumber.Multiline = ((bool)(resources.GetObject("textBoxModelNumber.Multiline")));
            this.textBoxModelNumber.Name = "textBoxModelNumber";
            this.textBoxModelNumber.PasswordChar = ((char)(resources.GetObject("textBoxModelNumber.PasswordChar")));
            this.textBoxModelNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxModelNumber.RightToLeft")));
            this.textBoxModelNumber.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxModelNumber.ScrollBars")));
            this.textBoxModelNumber.Size = ((System.Drawing.Size)(resources.GetObject("textBoxModelNumber.Size")));
            this.textBoxModelNumber.TabIndex = ((int)(resources.GetObject("textBoxModelNumber.TabIndex")));
            this.textBoxModelNumber.Text = resources.GetString("textBoxModelNumber.Text");
            this.textBoxModelNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxModelNumber.TextAlign")));
            this.textBoxModelNumber.Visible = ((bool)(resources.GetObject("textBoxModelNumber.Visible")));
            this.textBoxModelNumber.WordWrap = ((bool)(resources.GetObject("textBoxModelNumber.WordWrap")));
            // 
            // labelModelNumber
            // 
            this.labelModelNumber.AccessibleDescription = resources.GetString("labelModelNumber.AccessibleDescription");
            this.labelModelNumber.AccessibleName = resources.GetString("labelModelNumber.AccessibleName");
            this.labelModelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelModelNumber.Anchor")));
            this.labelModelNumber.AutoSize = ((bool)(resources.GetObject("labelModelNumber.AutoSize")));
            this.labelModelNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelModelNumber.Dock")));
            this.labelModelNumber.Enabled = ((bool)(resources.GetObject("labelModelNumber.Enabled")));
            this.labelModelNumber.Font = ((System.Drawing.Font)(resources.GetObject("labelModelNumber.Font")));
            this.labelModelNumber.Image = ((System.Drawing.Image)(resources.GetObject("labelModelNumber.Image")));
            this.labelModelNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelModelNumber.ImageAlign")));
            this.labelModelNumber.ImageIndex = ((int)(resources.GetObject("labelModelNumber.ImageIndex")));
            this.labelModelNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelModelNumber.ImeMode")));
            this.labelModelNumber.Location = ((System.Drawing.Point)(resources.GetObject("labelModelNumber.Location")));
            this.labelModelNumber.Name = "labelModelNumber";
            this.labelModelNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelModelNumber.RightToLeft")));
            this.labelModelNumber.Size = ((System.Drawing.Size)(resources.GetObject("labelModelNumber.Size")));
            this.labelModelNumber.TabIndex = ((int)(resources.GetObject("labelModelNumber.TabIndex")));
            this.labelModelNumber.Text = resources.GetString("labelModelNumber.Text");
            this.labelModelNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelModelNumber.TextAlign")));
            this.labelModelNumber.Visible = ((bool)(resources.GetObject("labelModelNumber.Visible")));
            // 
            // FNewModelDlg
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.groupBoxNewModel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FNewModelDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FNewModelDlg_Load);
            this.Controls.SetChildIndex(this.groupBoxNewModel, 0);
            this.groupBoxNewModel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		private void FNewModelDlg_Load(object sender, System.EventArgs e)
		{
			// The "000" format pads to three digits, so 7 shows as "007"; int.TryParse later reads
			// it back as 7.
			textBoxModelNumber.Text = string.Format("{0:000}", m_study.GuessModelNumber());
		}

		protected override bool OnOK()
		{
			int modelNumber;
			if (!int.TryParse(textBoxModelNumber.Text, out modelNumber) || m_study.ModelExists(modelNumber))
			{
				SDBMessages.DisplayError(textBoxModelNumber.Text, "Study.Errors.InvalidModelNumber", null);
				// Resetting DialogResult to None stops a modal form from closing, so the user can
				// correct the number.
				DialogResult = DialogResult.None;
				textBoxModelNumber.Focus();
				return false;
			}
			else
			{
				m_model = m_study.AddModel(modelNumber, textBoxModelName.Text);
				return true;
			}
		}
	}
}
