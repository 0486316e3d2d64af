/*
 * Dialog that shows a model's number and title, proposes a new number from the study, and on OK
 * checks that number before cloning the model, giving the copy the new number and title, and
 * adding it to the study. The constructor only stores the study and model, which the Load handler
 * and OnOK both read, so neither should be null once the form is shown. OnOK rejects input by
 * returning false and leaving clone unset.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Models
{
	/// <summary>
	/// Copies m_model under a new number and title into the same study. The copy is exposed through
	/// clone only after OK succeeds; until then clone is null.
	/// </summary>
	public class FDuplicateModelDlg : SDBExcelLikeDlg
	{
		private System.Windows.Forms.GroupBox groupBoxDuplicateModel;
		private System.Windows.Forms.TextBox textBoxToModelTitle;
		private System.Windows.Forms.Label labelFromModelTitle;
		private System.ComponentModel.Container components = null;

		private Sytaria.Study.SDBStudy m_study = null;
		private System.Windows.Forms.Label labelTo;
		private System.Windows.Forms.Label labelFrom;
		private System.Windows.Forms.Label textBoxModelNumber;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.TextBox textBoxToModelNumber;
		private System.Windows.Forms.Label labelFromModelNumber;
		private SDBModel m_model = null;
		
		private SDBModel m_clone = null;
		
		public SDBModel clone
		{
			get
			{
				return m_clone;
			}
		}

		public FDuplicateModelDlg(Sytaria.Study.SDBStudy study, SDBModel model)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			m_study = study;
			m_model = model;
		}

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
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FDuplicateModelDlg));
            this.groupBoxDuplicateModel = new System.Windows.Forms.GroupBox();
            this.textBoxToModelNumber = new System.Windows.Forms.TextBox();
            this.labelFromModelNumber = new System.Windows.Forms.Label();
            this.textBoxToModelTitle = new System.Windows.Forms.TextBox();
            this.labelFromModelTitle = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBoxModelNumber = new System.Windows.Forms.Label();
            this.groupBoxDuplicateModel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDuplicateModel
            // 
            this.groupBoxDuplicateModel.AccessibleDescription = resources.GetString("groupBoxDuplicateModel.AccessibleDescription");
            this.groupBoxDuplicateModel.AccessibleName = resources.GetString("groupBoxDuplicateModel.AccessibleName");
            this.groupBoxDuplicateModel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxDuplicateModel.Anchor")));
            this.groupBoxDuplicateModel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxDuplicateModel.BackgroundImage")));
            this.groupBoxDuplicateModel.Controls.Add(this.textBoxToModelNumber);
            this.groupBoxDuplicateModel.Controls.Add(this.labelFromModelNumber);
            this.groupBoxDuplicateModel.Controls.Add(this.textBoxToModelTitle);
            this.groupBoxDuplicateModel.Controls.Add(this.labelFromModelTitle);
            this.groupBoxDuplicateModel.Controls.Add(this.labelTo);
            this.groupBoxDuplicateModel.Controls.Add(this.labelFrom);
            this.groupBoxDuplicateModel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxDuplicateModel.Dock")));
            this.groupBoxDuplicateModel.Enabled = ((bool)(resources.GetObject("groupBoxDuplicateModel.Enabled")));
            this.groupBoxDuplicateModel.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxDuplicateModel.Font")));
            this.groupBoxDuplicateModel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxDuplicateModel.ImeMode")));
            this.groupBoxDuplicateModel.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxDuplicateModel.Location")));
            this.groupBoxDuplicateModel.Name = "groupBoxDuplicateModel";
            this.groupBoxDuplicateModel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxDuplicateModel.RightToLeft")));
            this.groupBoxDuplicateModel.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxDuplicateModel.Size")));
            this.groupBoxDuplicateModel.TabIndex = ((int)(resources.GetObject("groupBoxDuplicateModel.TabIndex")));
            this.groupBoxDuplicateModel.TabStop = false;
            this.groupBoxDuplicateModel.Text = resources.GetString("groupBoxDuplicateModel.Text");
            this.groupBoxDuplicateModel.Visible = ((bool)(resources.GetObject("groupBoxDuplicateModel.Visible")));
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
            // labelTo
            // 
            this.labelTo.AccessibleDescription = resources.GetString("labelTo.AccessibleDescription");
            this.labelTo.AccessibleName = resources.GetString("labelTo.AccessibleName");
            this.labelTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelTo.Anchor")));
            this.labelTo.AutoSize = ((bool)(resources.GetObject("labelTo.AutoSize")));
            this.labelTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelTo.Dock")));
            this.labelTo.Enabled = ((bool)(resources.GetObject("labelTo.Enabled")));
            this.labelTo.Font = ((System.Drawing.Font)(resources.GetObject("labelTo.Font")));
            this.labelTo.Image = ((System.Drawing.Image)(resources.GetObject("labelTo.Image")));
            this.labelTo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTo.ImageAlign")));
            this.labelTo.ImageIndex = ((int)(resources.GetObject("labelTo.ImageIndex")));
            this.labelTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelTo.ImeMode")));
            this.labelTo.Location = ((System.Drawing.Point)(resources.GetObject("labelTo.Location")));
            this.labelTo.Name = "labelTo";
            this.labelTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelTo.RightToLeft")));
            this.labelTo.Size = ((System.Drawing.Size)(resources.GetObject("labelTo.Size")));
            this.labelTo.TabIndex = ((int)(resources.GetObject("labelTo.TabIndex")));
            this.labelTo.Tag = "";
            this.labelTo.Text = resources.GetString("labelTo.Text");
            this.labelTo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTo.TextAlign")));
            this.labelTo.Visible = ((bool)(resources.GetObject("labelTo.Visible")));
            // 
            // labelFrom
            // 
            this.labelFrom.AccessibleDescription = resources.GetString("labelFrom.AccessibleDescription");
            this.labelFrom.AccessibleName = resources.GetString("labelFrom.AccessibleName");
            this.labelFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFrom.Anchor")));
            this.labelFrom.AutoSize = ((bool)(resources.GetObject("labelFrom.AutoSize")));
            this.labelFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFrom.Dock")));
            this.labelFrom.Enabled = ((bool)(resources.GetObject("labelFrom.Enabled")));
            this.labelFrom.Font = ((System.Drawing.Font)(resources.GetObject("labelFrom.Font")));
            this.labelFrom.Image = ((System.Drawing.Image)(resources.GetObject("labelFrom.Image")));
            this.labelFrom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFrom.ImageAlign")));
            this.labelFrom.ImageIndex = ((int)(resources.GetObject("labelFrom.ImageIndex")));
            this.labelFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFrom.ImeMode")));
            this.labelFrom.Location = ((System.Drawing.Point)(resources.GetObject("labelFrom.Location")));
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFrom.RightToLeft")));
            this.labelFrom.Size = ((System.Drawing.Size)(resources.GetObject("labelFrom.Size")));
            this.labelFrom.TabIndex = ((int)(resources.GetObject("labelFrom.TabIndex")));
            this.labelFrom.Text = resources.GetString("labelFrom.Text");
            this.labelFrom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFrom.TextAlign")));
            this.labelFrom.Visible = ((bool)(resources.GetObject("labelFrom.Visible")));
            // 
            // textBox1
            // 
            this.textBox1.AccessibleDescription = resources.GetString("textBox1.AccessibleDescription");
            this.textBox1.AccessibleName = resources.GetString("textBox1.AccessibleName");
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBox1.Anchor")));
            this.textBox1.AutoSize = ((bool)(resources.GetObject("textBox1.AutoSize")));
            this.textBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBox1.BackgroundImage")));
            this.textBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBox1.Dock")));
            this.textBox1.Enabled = ((bool)(resources.GetObject("textBox1.Enabled")));
            this.textBox1.Font = ((System.Drawing.Font)(resources.GetObject("textBox1.Font")));
            this.textBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBox1.ImeMode")));
            this.textBox1.Location = ((System.Drawing.Point)(resources.GetObject("textBox1.Location")));
            this.textBox1.MaxLength = ((int)(resources.GetObject("textBox1.MaxLength")));
            this.textBox1.Multiline = ((bool)(resources.GetObject("textBox1.Multiline")));
            this.textBox1.Name = "textBox1";
            this.textBox1.PasswordChar = ((char)(resources.GetObject("textBox1.PasswordChar")));
            this.textBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBox1.RightToLeft")));
            this.textBox1.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBox1.ScrollBars")));
            this.textBox1.Size = ((System.Drawing.Size)(resources.GetObject("textBox1.Size")));
            this.textBox1.TabIndex = ((int)(resources.GetObject("textBox1.TabIndex")));
            this.textBox1.Text = resources.GetString("textBox1.Text");
            this.textBox1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBox1.TextAlign")));
            this.textBox1.Visible = ((bool)(resources.GetObject("textBox1.Visible")));
            this.textBox1.WordWrap = ((bool)(resources.GetObject("textBox1.WordWrap")));
            // 
            // textBoxModelNumber
            // 
            this.textBoxModelNumber.AccessibleDescription = resources.GetString("textBoxModelNumber.AccessibleDescription");
            this.textBoxModelNumber.AccessibleName = resources.GetString("textBoxModelNumber.AccessibleName");
            this.textBoxModelNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxModelNumber.Anchor")));
            this.textBoxModelNumber.AutoSize = ((bool)(resources.GetObject("textBoxModelNumber.AutoSize")));
            this.textBoxModelNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxModelNumber.Dock")));
            this.textBoxModelNumber.Enabled = ((bool)(resources.GetObject("textBoxModelNumber.Enabled")));
            this.textBoxModelNumber.Font = ((System.Drawing.Font)(resources.GetObject("textBoxModelNumber.Font")));
            this.textBoxModelNumber.Image = ((System.Drawing.Image)(resources.GetObject("textBoxModelNumber.Image")));
            this.textBoxModelNumber.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("textBoxModelNumber.ImageAlign")));
            this.textBoxModelNumber.ImageIndex = ((int)(resources.GetObject("textBoxModelNumber.ImageIndex")));
            this.textBoxModelNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxModelNumber.ImeMode")));
            this.textBoxModelNumber.Location = ((System.Drawing.Point)(resources.GetObject("textBoxModelNumber.Location")));
            this.textBoxModelNumber.Name = "textBoxModelNumber";
            this.textBoxModelNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxModelNumber.RightToLeft")));
            this.textBoxModelNumber.Size = ((System.Drawing.Size)(resources.GetObject("textBoxModelNumber.Size")));
            this.textBoxModelNumber.TabIndex = ((int)(resources.GetObject("textBoxModelNumber.TabIndex")));
            this.textBoxModelNumber.Text = resources.GetString("textBoxModelNumber.Text");
            this.textBoxModelNumber.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("textBoxModelNumber.TextAlign")));
            this.textBoxModelNumber.Visible = ((bool)(resources.GetObject("textBoxModelNumber.Visible")));
            // 
            // FDuplicateModelDlg
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.groupBoxDuplicateModel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FDuplicateModelDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FDuplicateModelDlg_Load);
            this.Controls.SetChildIndex(this.groupBoxDuplicateModel, 0);
            this.groupBoxDuplicateModel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		private void FDuplicateModelDlg_Load(object sender, System.EventArgs e)
		{
			// Numbers are padded to three digits, e.g. 7 shows as "007".
			labelFromModelNumber.Text = string.Format("{0:000}", m_model.number);
			
			// The proposed target number comes from the study's GuessModelNumber, not from the
			// source model, and the user may still edit it.
			textBoxToModelNumber.Text = string.Format("{0:000}", m_study.GuessModelNumber());
			
			// The source label and the editable title start out equal, so accepting without edits
			// gives the copy the source's title.
			labelFromModelTitle.Text = textBoxToModelTitle.Text = m_model.name;

			textBoxToModelTitle.Focus();
		}

		protected override bool OnOK()
		{
			// The padded text parses back to the plain number, e.g. "035" gives 35.
			int toNumber = 0;
			bool numberValid = true;
			try
			{
				// Empty or non-numeric text raises FormatException and values beyond int range
				// raise OverflowException; both only mark the number invalid.
				toNumber = Convert.ToInt32(textBoxToModelNumber.Text);
			}
			catch(FormatException)
			{
				numberValid = false;
			}
			catch(OverflowException)
			{
				numberValid = false;
			}
			// A number already used in the study is rejected like an unparsable one, so AddModel
			// is never reached with a duplicate number.
			if(!numberValid || m_study.ModelExists(toNumber))
			{
				SDBMessages.DisplayError(textBoxModelNumber.Text, "Study.Errors.InvalidModelNumber", null);
				// None keeps the dialog open so the user can pick another number.
				DialogResult = DialogResult.None;
				textBoxToModelNumber.Focus();
				return false;
			}
			
			// Only the copy is renumbered and renamed, so the source model keeps its own number
			// and title.
			m_clone = m_model.Clone();
			
			m_clone.number = toNumber;
			
			m_clone.name = textBoxToModelTitle.Text;

			// The clone is added only after its number and title are set, so the study receives it
			// already renumbered.
			m_study.AddModel(m_clone);

			return true;
		}
	}
}
