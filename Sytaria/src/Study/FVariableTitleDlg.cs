/*
 * Display takes the clicked row's wrapper, puts its variable's title in a multiline box and shows
 * the dialog modally. Only OK writes the text back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sytaria.Study
{
	/// <summary>
	/// Button-editor dialog for a variable's title; OK writes the edited text back to the
	/// variable of the clicked row.
	/// </summary>
	public class FVariableTitleDlg : SDBListView.SDBListViewButtonEditorDlg
	{
		private TextBox textBoxTitle;
		private Button buttonOK;
		private Button buttonCancel;
		private SDBVariable m_variable;

		public FVariableTitleDlg()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.textBoxTitle = new TextBox();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// textBoxTitle
			// 
			this.textBoxTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.textBoxTitle.AcceptsReturn = true;
			this.textBoxTitle.Multiline = true;
			this.textBoxTitle.ScrollBars = ScrollBars.Vertical;
			this.textBoxTitle.Location = new Point(8, 8);
			this.textBoxTitle.Name = "textBoxTitle";
			this.textBoxTitle.Size = new Size(416, 120);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(268, 136);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(349, 136);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			// 
			// FVariableTitleDlg
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(432, 168);
			this.Controls.Add(this.textBoxTitle);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FVariableTitleDlg";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Title";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public override DialogResult Display(object v)
		{
			// The argument must be a wrapper whose data is an SDBVariable; anything else makes
			// these casts throw.
			m_variable = (SDBVariable)(object)((SDBListView.SDBListViewItemWrapper)v).data;
			textBoxTitle.Text = m_variable.title;
			return ShowDialog();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			m_variable.title = textBoxTitle.Text;
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
