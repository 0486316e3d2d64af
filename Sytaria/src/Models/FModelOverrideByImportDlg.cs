using System;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;

namespace Sytaria.Models
{
	/// <summary>
	/// Asked for each imported model whose number already exists in the study: replace the
	/// existing model or import under another, free number. Cancel skips the model.
	/// </summary>
	public class FModelOverrideByImportDlg : SDBModelOverrideDlg
	{
		private System.Windows.Forms.Label labelModel;
		private System.Windows.Forms.RadioButton radioButtonOverride;
		private System.Windows.Forms.RadioButton radioButtonShift;
		private System.Windows.Forms.TextBox textBoxNumber;

		private SDBModel m_model = null;
		private Action m_action = Action.ADD;
		private int m_number = 0;

		public Action action
		{
			get { return m_action; }
			set { m_action = value; }
		}

		/// <summary>
		/// The number chosen for SHIFT.
		/// </summary>
		public int number
		{
			get { return m_number; }
		}

		public FModelOverrideByImportDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.labelModel = new System.Windows.Forms.Label();
			this.radioButtonOverride = new System.Windows.Forms.RadioButton();
			this.radioButtonShift = new System.Windows.Forms.RadioButton();
			this.textBoxNumber = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// labelModel
			// 
			this.labelModel.Location = new Point(12, 12);
			this.labelModel.Name = "labelModel";
			this.labelModel.Size = new Size(260, 36);
			// 
			// radioButtonOverride
			// 
			this.radioButtonOverride.Checked = true;
			this.radioButtonOverride.Location = new Point(12, 56);
			this.radioButtonOverride.Name = "radioButtonOverride";
			this.radioButtonOverride.Size = new Size(260, 20);
			this.radioButtonOverride.TabIndex = 0;
			this.radioButtonOverride.Text = "Replace the existing model";
			// 
			// radioButtonShift
			// 
			this.radioButtonShift.Location = new Point(12, 84);
			this.radioButtonShift.Name = "radioButtonShift";
			this.radioButtonShift.Size = new Size(180, 20);
			this.radioButtonShift.TabIndex = 1;
			this.radioButtonShift.Text = "Import under the number";
			// 
			// textBoxNumber
			// 
			this.textBoxNumber.Location = new Point(196, 84);
			this.textBoxNumber.Name = "textBoxNumber";
			this.textBoxNumber.Size = new Size(76, 20);
			this.textBoxNumber.TabIndex = 2;
			this.textBoxNumber.Enter += new EventHandler(this.textBoxNumber_Enter);
			// 
			// FModelOverrideByImportDlg
			// 
			this.ClientSize = new Size(284, 150);
			this.Controls.Add(this.labelModel);
			this.Controls.Add(this.radioButtonOverride);
			this.Controls.Add(this.radioButtonShift);
			this.Controls.Add(this.textBoxNumber);
			this.Name = "FModelOverrideByImportDlg";
			this.Text = "Import models";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the dialog for the study's model that has the imported model's number; action
		/// and number hold the choice afterwards.
		/// </summary>
		public DialogResult Display(SDBModel existing)
		{
			m_model = existing;
			labelModel.Text = String.Format("The model {0:000} - {1} already exists.", existing.number, existing.name);
			textBoxNumber.Text = String.Format("{0:000}", existing.study.GuessModelNumber());
			DialogResult result = Display();
			if(result != DialogResult.OK)
				m_action = Action.SKIP;
			return result;
		}

		protected override bool OnOK()
		{
			if(radioButtonOverride.Checked)
			{
				m_action = Action.OVERRIDE;
				return true;
			}
			// The new number must be free in the study, as for a new or duplicated model.
			int toNumber;
			if(!int.TryParse(textBoxNumber.Text, out toNumber) || m_model.study.ModelExists(toNumber))
			{
				SDBMessages.DisplayError(textBoxNumber.Text, "Study.Errors.InvalidModelNumber", null);
				textBoxNumber.Focus();
				return false;
			}
			m_number = toNumber;
			m_action = Action.SHIFT;
			return true;
		}

		private void textBoxNumber_Enter(object sender, EventArgs e)
		{
			radioButtonShift.Checked = true;
		}
	}
}
