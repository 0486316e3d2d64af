/*
 * Shows a script's text in an editor when the dialog loads and, on OK, copies the edited text back
 * into that same script object; Cancel closes with DialogResult.Cancel and leaves the script
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Sytaria.Editor;
using Sytaria.Functions;

namespace Sytaria.Study
{
	/// <summary>
	/// Editor of a PROCEDURE variable's CPL script; OK stores the edited text in the script.
	/// </summary>
	public class FScript : SDBListView.SDBListViewButtonEditorDlg
	{
		private SDBUCScriptEditor scriptEditor;
		private Button buttonOK;
		private Button buttonCancel;
		private SDBScript m_script;

		public FScript(SDBScript script)
		{
			InitializeComponent();
			m_script = script;
		}

		private void InitializeComponent()
		{
			this.scriptEditor = new SDBUCScriptEditor();
			this.buttonOK = new Button();
			this.buttonCancel = new Button();
			this.SuspendLayout();
			// 
			// scriptEditor
			// 
			this.scriptEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.scriptEditor.Location = new Point(8, 8);
			this.scriptEditor.Name = "scriptEditor";
			this.scriptEditor.Size = new Size(741, 380);
			// 
			// buttonOK
			// 
			this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonOK.Location = new Point(593, 396);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new Size(75, 24);
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Location = new Point(674, 396);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 24);
			this.buttonCancel.Text = "Cancel";
			// 
			// FScript
			// 
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(757, 428);
			this.Controls.Add(this.scriptEditor);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.buttonCancel);
			this.MinimizeBox = false;
			this.Name = "FScript";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Script";
			this.Load += new EventHandler(this.FScript_Load);
			this.ResumeLayout(false);
		}

		private void FScript_Load(object sender, EventArgs e)
		{
			// A variable whose function is not a script has nothing to edit: the text stays
			// empty and read-only.
			scriptEditor.SetReadOnly(m_script == null);
			scriptEditor.Text = (m_script != null) ? m_script.Text : "";
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (m_script != null)
			{
				// The text is written back only on OK, and with no script the edited text is
				// dropped.
				m_script.Text = scriptEditor.Text;
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
