/*
 * Dialog that edits which source variable feeds the SumLev function of the variable it is opened
 * on. The constructor unwraps that variable, and Load starts a transaction and shows the current
 * source, if any, in a read-only text box. The variable button opens FChooseVariable, filtered by
 * the target's type, and writes the pick into that box. OK builds a fresh SumLev function from the
 * box text, rebuilds the dependency list and commits. Cancel, after an optional confirmation,
 * rolls back. OnClosed rolls back any transaction that neither button ended, and
 * m_transactionEnded keeps it from being ended twice.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Sytaria.Study;
using Sytaria.Misc;

namespace Sytaria.Functions
{
	/// <summary>
	/// Dialog choosing the source variable of a SumLev function. Edits run inside a transaction on
	/// m_variable, started on Load, committed by OK and rolled back by Cancel.
	/// </summary>
	public class FFunctionSumLev : SDBListView.SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonVariable;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Set only after a pick is accepted, so Cancel asks for confirmation only when the box
		/// text was changed here.
		/// </summary>
		bool m_modified = false;
		SDBVariable m_variable;
		SDBStudy m_study;
		/// <summary>
		/// Set right after Commit or Rollback, so that OnClosed does not end the same transaction a
		/// second time.
		/// </summary>
		bool m_transactionEnded = false;

		public FFunctionSumLev(object v) : base()
		{	
			InitializeComponent();
			// v must be a SDBVariableDisplayWrapper whose data is an SDBVariable; otherwise these
			// casts throw.
			SDBVariableDisplayWrapper vdw = (SDBVariableDisplayWrapper) v;
			m_variable = (SDBVariable) vdw.data;
			// Study used both to show a name with its title and to check that a preselected name
			// still exists.
			m_study = m_variable.study;
		}
	
		#region Dispose / InitializeComponent
		
		/// <summary>
		/// components owns toolTipVar, so disposing it also releases the tooltip.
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionSumLev));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonVariable = new System.Windows.Forms.Button();
            this.textBoxVar = new System.Windows.Forms.TextBox();
            this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = ((string)(resources.GetObject("buttonCancel.AccessibleDescription")));
            this.buttonCancel.AccessibleName = ((string)(resources.GetObject("buttonCancel.AccessibleName")));
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
            this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
            this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
            this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
            this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
            this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
            this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonCancel, resources.GetString("buttonCancel.ToolTip"));
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.AccessibleDescription = ((string)(resources.GetObject("buttonOk.AccessibleDescription")));
            this.buttonOk.AccessibleName = ((string)(resources.GetObject("buttonOk.AccessibleName")));
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOk.Anchor")));
            this.buttonOk.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOk.BackgroundImage")));
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOk.Dock")));
            this.buttonOk.Enabled = ((bool)(resources.GetObject("buttonOk.Enabled")));
            this.buttonOk.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOk.FlatStyle")));
            this.buttonOk.Font = ((System.Drawing.Font)(resources.GetObject("buttonOk.Font")));
            this.buttonOk.Image = ((System.Drawing.Image)(resources.GetObject("buttonOk.Image")));
            this.buttonOk.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.ImageAlign")));
            this.buttonOk.ImageIndex = ((int)(resources.GetObject("buttonOk.ImageIndex")));
            this.buttonOk.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOk.ImeMode")));
            this.buttonOk.Location = ((System.Drawing.Point)(resources.GetObject("buttonOk.Location")));
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOk.RightToLeft")));
            this.buttonOk.Size = ((System.Drawing.Size)(resources.GetObject("buttonOk.Size")));
            this.buttonOk.TabIndex = ((int)(resources.GetObject("buttonOk.TabIndex")));
            this.buttonOk.Text = resources.GetString("buttonOk.Text");
            this.buttonOk.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOk.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonOk, resources.GetString("buttonOk.ToolTip"));
            this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonVariable
            // 
            this.buttonVariable.AccessibleDescription = ((string)(resources.GetObject("buttonVariable.AccessibleDescription")));
            this.buttonVariable.AccessibleName = ((string)(resources.GetObject("buttonVariable.AccessibleName")));
            this.buttonVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVariable.Anchor")));
            this.buttonVariable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVariable.BackgroundImage")));
            this.buttonVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVariable.Dock")));
            this.buttonVariable.Enabled = ((bool)(resources.GetObject("buttonVariable.Enabled")));
            this.buttonVariable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVariable.FlatStyle")));
            this.buttonVariable.Font = ((System.Drawing.Font)(resources.GetObject("buttonVariable.Font")));
            this.buttonVariable.Image = ((System.Drawing.Image)(resources.GetObject("buttonVariable.Image")));
            this.buttonVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.ImageAlign")));
            this.buttonVariable.ImageIndex = ((int)(resources.GetObject("buttonVariable.ImageIndex")));
            this.buttonVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVariable.ImeMode")));
            this.buttonVariable.Location = ((System.Drawing.Point)(resources.GetObject("buttonVariable.Location")));
            this.buttonVariable.Name = "buttonVariable";
            this.buttonVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVariable.RightToLeft")));
            this.buttonVariable.Size = ((System.Drawing.Size)(resources.GetObject("buttonVariable.Size")));
            this.buttonVariable.TabIndex = ((int)(resources.GetObject("buttonVariable.TabIndex")));
            this.buttonVariable.Text = resources.GetString("buttonVariable.Text");
            this.buttonVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariable.TextAlign")));
            this.toolTipVar.SetToolTip(this.buttonVariable, resources.GetString("buttonVariable.ToolTip"));
            this.buttonVariable.Visible = ((bool)(resources.GetObject("buttonVariable.Visible")));
            this.buttonVariable.Click += new System.EventHandler(this.buttonVariable_Click);
            // 
            // textBoxVar
            // 
            this.textBoxVar.AccessibleDescription = ((string)(resources.GetObject("textBoxVar.AccessibleDescription")));
            this.textBoxVar.AccessibleName = ((string)(resources.GetObject("textBoxVar.AccessibleName")));
            this.textBoxVar.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVar.Anchor")));
            this.textBoxVar.AutoSize = ((bool)(resources.GetObject("textBoxVar.AutoSize")));
            this.textBoxVar.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVar.BackgroundImage")));
            this.textBoxVar.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVar.Dock")));
            this.textBoxVar.Enabled = ((bool)(resources.GetObject("textBoxVar.Enabled")));
            this.textBoxVar.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVar.Font")));
            this.textBoxVar.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVar.ImeMode")));
            this.textBoxVar.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVar.Location")));
            this.textBoxVar.MaxLength = ((int)(resources.GetObject("textBoxVar.MaxLength")));
            this.textBoxVar.Multiline = ((bool)(resources.GetObject("textBoxVar.Multiline")));
            this.textBoxVar.Name = "textBoxVar";
            this.textBoxVar.PasswordChar = ((char)(resources.GetObject("textBoxVar.PasswordChar")));
            this.textBoxVar.ReadOnly = true;
            this.textBoxVar.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVar.RightToLeft")));
            this.textBoxVar.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVar.ScrollBars")));
            this.textBoxVar.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVar.Size")));
            this.textBoxVar.TabIndex = ((int)(resources.GetObject("textBoxVar.TabIndex")));
            this.textBoxVar.Text = resources.GetString("textBoxVar.Text");
            this.textBoxVar.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVar.TextAlign")));
            this.toolTipVar.SetToolTip(this.textBoxVar, resources.GetString("textBoxVar.ToolTip"));
            this.textBoxVar.Visible = ((bool)(resources.GetObject("textBoxVar.Visible")));
            this.textBoxVar.WordWrap = ((bool)(resources.GetObject("textBoxVar.WordWrap")));
            // 
            // FFunctionSumLev
            // 
            this.AcceptButton = this.buttonOk;
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.textBoxVar);
            this.Controls.Add(this.buttonVariable);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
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
            this.Name = "FFunctionSumLev";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FFunctionSumLev_Load);
            this.ResumeLayout(false);

		}
		#endregion
		#endregion

		#region Conversion Tools

		private void FFunctionSumLev_Load(object sender, System.EventArgs e)
		{
			// Every close path must end with Commit or Rollback on this transaction.
			m_variable.StartTransaction();
			// m_variable.run must already be a SDBFunctionSumLev, or the cast throws.
			if(null != ((SDBFunctionSumLev) m_variable.run).Var)
			{
				this.textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionSumLev) m_variable.run).Var, m_study);				
			}
			
		}

		
		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			// Allowed source types follow the target type. A multiple target takes multiple or
			// simple sources, while a numeric or simple target takes simple or numeric ones. Other
			// targets leave the list empty.
			ArrayList numericVars = new ArrayList();
			if(m_variable.type == EVariableType.MULTIPLE)
			{
				numericVars.Add(EVariableType.MULTIPLE);
				numericVars.Add(EVariableType.SIMPLE);
			}
			if((m_variable.type == EVariableType.NUMERIC) || (m_variable.type == EVariableType.SIMPLE))
			{
				numericVars.Add(EVariableType.SIMPLE);
				numericVars.Add(EVariableType.NUMERIC);
			}
			string name = "";
			// The box shows a name with its title, so the title is stripped to get a key for
			// variablesHT.
			if (""!=textBoxVar.Text) name = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			FChooseVariable dialog;
			// The current variable is preselected only if it still exists in the study.
			if("" != name && m_study.variablesHT.ContainsKey(name))
				dialog = new FChooseVariable(m_variable, name, numericVars, 6, (int)ELevelConstraint.LOWER);
			else
				dialog = new FChooseVariable(m_variable, numericVars, 6, (int)ELevelConstraint.LOWER);				
			// Cancelling the chooser leaves the box text and m_modified as they were.
			if(DialogResult.OK == dialog.ShowDialog())
			{	//first OK, then check if something is selected
				// OK with no selection changes nothing, and only the first selected item is used.
				if(0 < dialog.listViewVariables.SelectedIndices.Count)
				{
					ListViewItem item = 
						dialog.listViewVariables.Items[dialog.listViewVariables.SelectedIndices[0]];
					// A one-dimensional target cannot take a multi-dimensional source, and the
					// text is left unchanged.
					if(dialog.IsMoreThanOneDimension(item) && 1 == m_variable.dimension)
					{
						SDBMessages.DisplayWarningOk("Warning", 
							"Warning.Only1DimensionAllowed", null);
						return;
					}
					// Only a one-dimensional target keeps the occurrence in the name. Otherwise
					// occurrences are matched by index at run time.
					if(1 == m_variable.dimension)
					{
						this.textBoxVar.Text = dialog.GetVariableNameAndTitle(item);
					}
					else
					{
						this.textBoxVar.Text = dialog.GetVariableNameAndTitleWithoutOccurence(item);
					}
					m_modified = true;
				}
			}

		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{	
			// OK always replaces run with a new SumLev function, so the old one's settings are
			// dropped.
			m_variable.run = SDBFunction.newFunction(EFunctionType.SUMLEV, m_variable);
			// An empty box means no source was picked. If the user answers Yes, saving goes on and
			// Var keeps whatever newFunction set.
			if ("" != textBoxVar.Text)
			{
				((SDBFunctionSumLev)m_variable.run).Var = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
			}
			else {
				string sMessage = FMain.message("Warning.NoVariableChoosen");
				string sMessageTitle = FMain.message("Warning.SaveAsIs");
				if(DialogResult.No == MessageBox.Show(this,
					sMessage,
					sMessageTitle,
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Exclamation))
				{
					// Resetting DialogResult to None overrides buttonOk's DialogResult.OK and
					// keeps the dialog open.
					this.DialogResult = DialogResult.None;
					return;
				}
			}
			// The dependency list is rebuilt so that it holds only the chosen variable.
			m_variable.VarsUsedHT.Clear();
			// With an empty box, an empty string is passed here.
			m_variable.AddToVarsUsed(textBoxVar.Text);
			m_variable.Commit();
			// Flagged only after Commit, so the rollback in OnClosed is skipped for this close.
			m_transactionEnded = true;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string sMessage = FMain.message("Warning.Quit.AskConfirmation");
			string sMessageTitle = FMain.message("Warning.CancelModifications");
			// Confirmation is asked only after a variable was picked in this dialog.
			if(m_modified && (DialogResult.No == MessageBox.Show(this,
				sMessage,
				sMessageTitle,
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Exclamation)))
			{
				this.DialogResult = DialogResult.None;
				return;
			}
			// Discards every change made to m_variable since the transaction began in Load.
			m_variable.Rollback();
			m_transactionEnded = true;
			this.Close();
		}

		protected override void OnClosed(System.EventArgs e)
		{
			// Covers closes that bypass both buttons, such as the title bar close box. Those leave
			// DialogResult not OK, so the open transaction is rolled back here.
			if (!m_transactionEnded && DialogResult != DialogResult.OK)
			{
				m_variable.Rollback();
				m_transactionEnded = true;
			}
			base.OnClosed(e);
		}

        #endregion
    }
}
