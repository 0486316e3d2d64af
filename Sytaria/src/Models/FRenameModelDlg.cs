/*
 * Renames a model within a study. The current number and title appear as fixed labels, and
 * editable boxes start with the same values. On OK the new number is parsed and the model, number
 * and title are passed to the study's RenameModel. The constructor only stores the study and
 * model; Load and OK read them later. The layout and the texts come from the form's resource file
 * through InitializeComponent.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SDBListView;

using Sytaria.Study;
using Sytaria.Requests;
using Sytaria.Utils;

namespace Sytaria.Models
{
	/// <summary>
	/// Description résumée de FRenameModelDlg.
	/// </summary>
	public class FRenameModelDlg : SDBListView.SDBExcelLikeDlg
	{
		private System.Windows.Forms.GroupBox groupBoxRenameModel;
		private System.Windows.Forms.TextBox textBoxToModelTitle;
		private System.Windows.Forms.Label labelFromModelTitle;
		private System.Windows.Forms.Label labelFromModelNumber;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Study that carries out the rename; it is read only in OnOK.
		/// </summary>
		private SDBStudy m_study;
		private System.Windows.Forms.TextBox textBoxToModelNumber;
		/// <summary>
		/// Model being renamed; Load reads it for the starting values and OnOK passes it to
		/// RenameModel.
		/// </summary>
		private SDBModel m_model;

		public FRenameModelDlg(SDBStudy study, SDBModel model)
			: base()
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			m_study = study;
			m_model = model;
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit dispose releases the designer components; finalization skips them.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FRenameModelDlg));
			this.groupBoxRenameModel = new System.Windows.Forms.GroupBox();
			this.textBoxToModelNumber = new System.Windows.Forms.TextBox();
			this.textBoxToModelTitle = new System.Windows.Forms.TextBox();
			this.labelFromModelTitle = new System.Windows.Forms.Label();
			this.labelFromModelNumber = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxRenameModel.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxRenameModel
			// 
			this.groupBoxRenameModel.AccessibleDescription = resources.GetString("groupBoxRenameModel.AccessibleDescription");
			this.groupBoxRenameModel.AccessibleName = resources.GetString("groupBoxRenameModel.AccessibleName");
			this.groupBoxRenameModel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxRenameModel.Anchor")));
			this.groupBoxRenameModel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxRenameModel.BackgroundImage")));
			this.groupBoxRenameModel.Controls.Add(this.textBoxToModelNumber);
			this.groupBoxRenameModel.Controls.Add(this.textBoxToModelTitle);
			this.groupBoxRenameModel.Controls.Add(this.labelFromModelTitle);
			this.groupBoxRenameModel.Controls.Add(this.labelFromModelNumber);
			this.groupBoxRenameModel.Controls.Add(this.label6);
			this.groupBoxRenameModel.Controls.Add(this.label1);
			this.groupBoxRenameModel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxRenameModel.Dock")));
			this.groupBoxRenameModel.Enabled = ((bool)(resources.GetObject("groupBoxRenameModel.Enabled")));
			this.groupBoxRenameModel.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxRenameModel.Font")));
			this.groupBoxRenameModel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxRenameModel.ImeMode")));
			this.groupBoxRenameModel.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxRenameModel.Location")));
			this.groupBoxRenameModel.Name = "groupBoxRenameModel";
			this.groupBoxRenameModel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxRenameModel.RightToLeft")));
			this.groupBoxRenameModel.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxRenameModel.Size")));
			this.groupBoxRenameModel.TabIndex = ((int)(resources.GetObject("groupBoxRenameModel.TabIndex")));
			this.groupBoxRenameModel.TabStop = false;
			this.groupBoxRenameModel.Text = resources.GetString("groupBoxRenameModel.Text");
			this.groupBoxRenameModel.Visible = ((bool)(resources.GetObject("groupBoxRenameModel.Visible")));
			// 
			// textBoxToModelNumber
			// 
			this.textBoxToModelNumber.AccessibleDescription = resources.GetString("textBoxToModelNumber.AccessibleDescription");
			this.textBoxToModelNumber.AccessibleName = resources.GetString("textBoxToModelNumber.AccessibleName");
			this.textBoxToModelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxToModelNumber.Anchor")));
			this.textBoxToModelNumber.AutoSize = ((bool)(resources.GetObject("textBoxToModelNumber.AutoSize")));
			this.textBoxToModelNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxToModelNumber.BackgroundImage")));
			this.textBoxToModelNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxToModelNumber.Dock")));
			this.textBoxToModelNumber.Enabled = ((bool)(resources.GetObject("textBoxToModelNumber.Enabled")));
			this.textBoxToModelNumber.Font = ((System.Drawing.Font)(resources.GetObject("textBoxToModelNumber.Font")));
			this.textBoxToModelNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxToModelNumber.ImeMode")));
			this.textBoxToModelNumber.Location = ((System.Drawing.Point)(resources.GetObject("textBoxToModelNumber.Location")));
			this.textBoxToModelNumber.MaxLength = ((int)(resources.GetObject("textBoxToModelNumber.MaxLength")));
			this.textBoxToModelNumber.Multiline = ((bool)(resources.GetObject("textBoxToModelNumber.Multiline")));
			this.textBoxToModelNumber.Name = "textBoxToModelNumber";
			this.textBoxToModelNumber.PasswordChar = ((char)(resources.GetObject("textBoxToModelNumber.PasswordChar")));
			this.textBoxToModelNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxToModelNumber.RightToLeft")));
			this.textBoxToModelNumber.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxToModelNumber.ScrollBars")));
			this.textBoxToModelNumber.Size = ((System.Drawing.Size)(resources.GetObject("textBoxToModelNumber.Size")));
			this.textBoxToModelNumber.TabIndex = ((int)(resources.GetObject("textBoxToModelNumber.TabIndex")));
			this.textBoxToModelNumber.Text = resources.GetString("textBoxToModelNumber.Text");
			this.textBoxToModelNumber.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxToModelNumber.TextAlign")));
			this.textBoxToModelNumber.Visible = ((bool)(resources.GetObject("textBoxToModelNumber.Visible")));
			this.textBoxToModelNumber.WordWrap = ((bool)(resources.GetObject("textBoxToModelNumber.WordWrap")));
			// 
			// textBoxToModelTitle
			// 
			this.textBoxToModelTitle.AccessibleDescription = resources.GetString("textBoxToModelTitle.AccessibleDescription");
			this.textBoxToModelTitle.AccessibleName = resources.GetString("textBoxToModelTitle.AccessibleName");
			this.textBoxToModelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxToModelTitle.Anchor")));
			this.textBoxToModelTitle.AutoSize = ((bool)(resources.GetObject("textBoxToModelTitle.AutoSize")));
			this.textBoxToModelTitle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxToModelTitle.BackgroundImage")));
			this.textBoxToModelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxToModelTitle.Dock")));
			this.textBoxToModelTitle.Enabled = ((bool)(resources.GetObject("textBoxToModelTitle.Enabled")));
			this.textBoxToModelTitle.Font = ((System.Drawing.Font)(resources.GetObject("textBoxToModelTitle.Font")));
			this.textBoxToModelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxToModelTitle.ImeMode")));
			this.textBoxToModelTitle.Location = ((System.Drawing.Point)(resources.GetObject("textBoxToModelTitle.Location")));
			this.textBoxToModelTitle.MaxLength = ((int)(resources.GetObject("textBoxToModelTitle.MaxLength")));
			this.textBoxToModelTitle.Multiline = ((bool)(resources.GetObject("textBoxToModelTitle.Multiline")));
			this.textBoxToModelTitle.Name = "textBoxToModelTitle";
			this.textBoxToModelTitle.PasswordChar = ((char)(resources.GetObject("textBoxToModelTitle.PasswordChar")));
			this.textBoxToModelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxToModelTitle.RightToLeft")));
			this.textBoxToModelTitle.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxToModelTitle.ScrollBars")));
			this.textBoxToModelTitle.Size = ((System.Drawing.Size)(resources.GetObject("textBoxToModelTitle.Size")));
			this.textBoxToModelTitle.TabIndex = ((int)(resources.GetObject("textBoxToModelTitle.TabIndex")));
			this.textBoxToModelTitle.Text = resources.GetString("textBoxToModelTitle.Text");
			this.textBoxToModelTitle.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxToModelTitle.TextAlign")));
			this.textBoxToModelTitle.Visible = ((bool)(resources.GetObject("textBoxToModelTitle.Visible")));
			this.textBoxToModelTitle.WordWrap = ((bool)(resources.GetObject("textBoxToModelTitle.WordWrap")));
			// 
			// labelFromModelTitle
			// 
			this.labelFromModelTitle.AccessibleDescription = resources.GetString("labelFromModelTitle.AccessibleDescription");
			this.labelFromModelTitle.AccessibleName = resources.GetString("labelFromModelTitle.AccessibleName");
			this.labelFromModelTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFromModelTitle.Anchor")));
			this.labelFromModelTitle.AutoSize = ((bool)(resources.GetObject("labelFromModelTitle.AutoSize")));
			this.labelFromModelTitle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFromModelTitle.Dock")));
			this.labelFromModelTitle.Enabled = ((bool)(resources.GetObject("labelFromModelTitle.Enabled")));
			this.labelFromModelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelFromModelTitle.Font")));
			this.labelFromModelTitle.Image = ((System.Drawing.Image)(resources.GetObject("labelFromModelTitle.Image")));
			this.labelFromModelTitle.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFromModelTitle.ImageAlign")));
			this.labelFromModelTitle.ImageIndex = ((int)(resources.GetObject("labelFromModelTitle.ImageIndex")));
			this.labelFromModelTitle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFromModelTitle.ImeMode")));
			this.labelFromModelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelFromModelTitle.Location")));
			this.labelFromModelTitle.Name = "labelFromModelTitle";
			this.labelFromModelTitle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFromModelTitle.RightToLeft")));
			this.labelFromModelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelFromModelTitle.Size")));
			this.labelFromModelTitle.TabIndex = ((int)(resources.GetObject("labelFromModelTitle.TabIndex")));
			this.labelFromModelTitle.Text = resources.GetString("labelFromModelTitle.Text");
			this.labelFromModelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFromModelTitle.TextAlign")));
			this.labelFromModelTitle.Visible = ((bool)(resources.GetObject("labelFromModelTitle.Visible")));
			// 
			// labelFromModelNumber
			// 
			this.labelFromModelNumber.AccessibleDescription = resources.GetString("labelFromModelNumber.AccessibleDescription");
			this.labelFromModelNumber.AccessibleName = resources.GetString("labelFromModelNumber.AccessibleName");
			this.labelFromModelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFromModelNumber.Anchor")));
			this.labelFromModelNumber.AutoSize = ((bool)(resources.GetObject("labelFromModelNumber.AutoSize")));
			this.labelFromModelNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFromModelNumber.Dock")));
			this.labelFromModelNumber.Enabled = ((bool)(resources.GetObject("labelFromModelNumber.Enabled")));
			this.labelFromModelNumber.Font = ((System.Drawing.Font)(resources.GetObject("labelFromModelNumber.Font")));
			this.labelFromModelNumber.Image = ((System.Drawing.Image)(resources.GetObject("labelFromModelNumber.Image")));
			this.labelFromModelNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFromModelNumber.ImageAlign")));
			this.labelFromModelNumber.ImageIndex = ((int)(resources.GetObject("labelFromModelNumber.ImageIndex")));
			this.labelFromModelNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFromModelNumber.ImeMode")));
			this.labelFromModelNumber.Location = ((System.Drawing.Point)(resources.GetObject("labelFromModelNumber.Location")));
			this.labelFromModelNumber.Name = "labelFromModelNumber";
			this.labelFromModelNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFromModelNumber.RightToLeft")));
			this.labelFromModelNumber.Size = ((System.Drawing.Size)(resources.GetObject("labelFromModelNumber.Size")));
			this.labelFromModelNumber.TabIndex = ((int)(resources.GetObject("labelFromModelNumber.TabIndex")));
			this.labelFromModelNumber.Text = resources.GetString("labelFromModelNumber.Text");
			this.labelFromModelNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFromModelNumber.TextAlign")));
			this.labelFromModelNumber.Visible = ((bool)(resources.GetObject("labelFromModelNumber.Visible")));
			// 
			// label6
			// 
			this.label6.AccessibleDescription = resources.GetString("label6.AccessibleDescription");
			this.label6.AccessibleName = resources.GetString("label6.AccessibleName");
			this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label6.Anchor")));
			this.label6.AutoSize = ((bool)(resources.GetObject("label6.AutoSize")));
			this.label6.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label6.Dock")));
			this.label6.Enabled = ((bool)(resources.GetObject("label6.Enabled")));
			this.label6.Font = ((System.Drawing.Font)(resources.GetObject("label6.Font")));
			this.label6.Image = ((System.Drawing.Image)(resources.GetObject("label6.Image")));
			this.label6.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.ImageAlign")));
			this.label6.ImageIndex = ((int)(resources.GetObject("label6.ImageIndex")));
			this.label6.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label6.ImeMode")));
			this.label6.Location = ((System.Drawing.Point)(resources.GetObject("label6.Location")));
			this.label6.Name = "label6";
			this.label6.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label6.RightToLeft")));
			this.label6.Size = ((System.Drawing.Size)(resources.GetObject("label6.Size")));
			this.label6.TabIndex = ((int)(resources.GetObject("label6.TabIndex")));
			this.label6.Tag = "";
			this.label6.Text = resources.GetString("label6.Text");
			this.label6.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label6.TextAlign")));
			this.label6.Visible = ((bool)(resources.GetObject("label6.Visible")));
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// FRenameModelDlg
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.groupBoxRenameModel);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FRenameModelDlg";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Load += new System.EventHandler(this.FRenameModelDlg_Load);
			this.Controls.SetChildIndex(this.groupBoxRenameModel, 0);
			this.groupBoxRenameModel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void FRenameModelDlg_Load(object sender, System.EventArgs e)
		{
			
			// Both the label and the box show the number padded to three digits, e.g. 7 becomes
			// "007" and 1234 stays "1234". Reads m_model, so the model passed in must not be null.
			labelFromModelNumber.Text = textBoxToModelNumber.Text = string.Format("{0:000}", m_model.number);
			labelFromModelTitle.Text = textBoxToModelTitle.Text = m_model.name;

			// Input starts in the title box rather than the number box.
			textBoxToModelTitle.Focus();
		}

		/// <summary>
		/// The number box is parsed as an Int32, so the padded display ("007") goes back as 7. The
		/// result of RenameModel is returned unchanged.
		/// </summary>
		protected override bool OnOK()
		{
			// Rename model in study
			int number;
			// TryParse accepts a sign or surrounding spaces, so "-3" or " 7" passes. Text such as
			// "7a" or an empty box returns false without calling RenameModel.
			if (!int.TryParse(textBoxToModelNumber.Text, out number))
			{
				textBoxToModelNumber.Focus();
				return false;
			}
			return m_study.RenameModel(m_model, number, textBoxToModelTitle.Text);
			
		}
	}
}
