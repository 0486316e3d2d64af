/*
 * Shows a study's errors in a two-column list. The constructor only keeps the study, and the list
 * view receives it and reloads when the form loads.
 */
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Study;

namespace Sytaria.Misc
{
	/// <summary>
	/// Lists the errors found by the study's Check, as the workbook's console does, for the jobs
	/// that stop on an inconsistent study (report building, study image export).
	/// </summary>
	public class FStudyErrors : System.Windows.Forms.Form
	{
		private SDBListViewErrors listViewErrors;
		private System.Windows.Forms.ColumnHeader ErrorsCH1;
		private System.Windows.Forms.ColumnHeader ErrorsCH2;
		private System.Windows.Forms.Panel panelButtons;
		/// <summary>
		/// Acts as both the accept button and the cancel button and returns Cancel, so Enter and
		/// Escape both close the dialog with that result.
		/// </summary>
		private System.Windows.Forms.Button buttonClose;

		private SDBStudy m_study;

		public FStudyErrors(SDBStudy study)
		{
			InitializeComponent();
			m_study = study;
		}

		private void InitializeComponent()
		{
			this.listViewErrors = new SDBListViewErrors();
			this.ErrorsCH1 = new System.Windows.Forms.ColumnHeader();
			this.ErrorsCH2 = new System.Windows.Forms.ColumnHeader();
			this.panelButtons = new System.Windows.Forms.Panel();
			this.buttonClose = new System.Windows.Forms.Button();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// ErrorsCH1
			// 
			this.ErrorsCH1.Text = "N°";
			this.ErrorsCH1.Width = 50;
			// 
			// ErrorsCH2
			// 
			this.ErrorsCH2.Text = "Error";
			this.ErrorsCH2.Width = 520;
			// 
			// listViewErrors
			// 
			this.listViewErrors.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
				this.ErrorsCH1,
				this.ErrorsCH2});
			this.listViewErrors.Dock = DockStyle.Fill;
			this.listViewErrors.FullRowSelect = true;
			this.listViewErrors.Name = "listViewErrors";
			this.listViewErrors.View = System.Windows.Forms.View.Details;
			// 
			// buttonClose
			// 
			this.buttonClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.buttonClose.DialogResult = DialogResult.Cancel;
			this.buttonClose.Location = new Point(505, 6);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new Size(75, 23);
			this.buttonClose.Text = "Close";
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonClose);
			this.panelButtons.Dock = DockStyle.Bottom;
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new Size(592, 35);
			// 
			// FStudyErrors
			// 
			this.AcceptButton = this.buttonClose;
			this.CancelButton = this.buttonClose;
			this.ClientSize = new Size(592, 300);
			this.Controls.Add(this.listViewErrors);
			this.Controls.Add(this.panelButtons);
			this.Name = "FStudyErrors";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Study errors";
			this.Load += new System.EventHandler(this.FStudyErrors_Load);
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void FStudyErrors_Load(object sender, System.EventArgs e)
		{
			listViewErrors.study = m_study;
			listViewErrors.Reload();
		}
	}
}
