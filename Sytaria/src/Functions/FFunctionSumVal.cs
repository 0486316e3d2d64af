/*
 * Edits which source variable the SUMVAL run function of one study variable reads, inside a
 * transaction on that variable. Load opens the transaction and shows the current source. The
 * variable button opens a chooser whose offered types depend on the target's type. OK replaces the
 * run function, rebuilds the used-variables table and commits, while Cancel rolls back. The Closed
 * handler rolls back a transaction still open, so m_inTransaction must be cleared right after each
 * Commit or Rollback to keep that handler from acting a second time.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Study;
using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de FFunctionSumVal.
	/// </summary>
	public class FFunctionSumVal : SDBListViewButtonEditorDlg
	{
		private Button buttonCancel;
		private Button buttonOk;
		private Button buttonVariable;
		private ToolTip toolTipVar;
		private System.ComponentModel.IContainer components;

		private TextBox textBoxVar;

		/// <summary>
		/// Set only when a row is picked in the chooser, and never cleared, so undoing a pick in
		/// the chooser still leaves the flag set.
		/// </summary>
		private bool m_modified;
		/// <summary>
		/// True from StartTransaction in Load until Commit or Rollback. The Closed handler reads it
		/// to tell whether a transaction is still pending.
		/// </summary>
		private bool m_inTransaction;
		private SDBVariable m_variable;
		private SDBStudy m_study;

		/// <summary>
		/// v must be an SDBVariableDisplayWrapper wrapping an SDBVariable, otherwise the casts
		/// throw.
		/// </summary>
		public FFunctionSumVal(object v)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.Closed += new System.EventHandler(this.FFunctionSumVal_Closed);
			SDBVariableDisplayWrapper w = (SDBVariableDisplayWrapper)v;
			m_variable = (SDBVariable)w.data;
			// The study is kept for name and title lookups in the text box and for checking that a
			// typed name still exists.
			m_study = m_variable.study;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne pas modifier
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionSumVal));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonVariable = new System.Windows.Forms.Button();
			this.textBoxVar = new System.Windows.Forms.TextBox();
			this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// buttonCancel
			// 
			this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
			this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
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
			this.buttonOk.AccessibleDescription = resources.GetString("buttonOk.AccessibleDescription");
			this.buttonOk.AccessibleName = resources.GetString("buttonOk.AccessibleName");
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
			this.buttonVariable.AccessibleDescription = resources.GetString("buttonVariable.AccessibleDescription");
			this.buttonVariable.AccessibleName = resources.GetString("buttonVariable.AccessibleName");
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
			this.textBoxVar.AccessibleDescription = resources.GetString("textBoxVar.AccessibleDescription");
			this.textBoxVar.AccessibleName = resources.GetString("textBoxVar.AccessibleName");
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
			// FFunctionSumVal
			// 
			this.AcceptButton = this.buttonOk;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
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
			this.Name = "FFunctionSumVal";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionSumVal_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void FFunctionSumVal_Load(object sender, EventArgs e)
		{
			// Opens the transaction. OK closes it with Commit and Cancel with Rollback, so every
			// exit path must reach one of them.
			m_variable.StartTransaction();//beginning of transaction
			m_inTransaction = true;
			// The cast assumes the current run function is a SDBFunctionSumVal. With no source
			// set, the text box keeps its resource text.
			if(((SDBFunctionSumVal)m_variable.run).Var != null)
				textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionSumVal)m_variable.run).Var, m_study);
		}

		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			// The choosable source types depend on the target type. Any other target type gets an
			// empty list.
			ArrayList al = new ArrayList();
			//Si la variable principale est MULTIPLE, on ne peut choisir que
			//des variables MULTIPLE ou SIMPLE
			if(m_variable.type == EVariableType.MULTIPLE)
			{
				al.Add(EVariableType.MULTIPLE);
				al.Add(EVariableType.SIMPLE);
			}
			//Si elle est SIMPLE ou NUMERIC on ne peut choisir que
			//des SIMPLE ou NUMERIC
			if(m_variable.type == EVariableType.NUMERIC || m_variable.type == EVariableType.SIMPLE)
			{
				al.Add(EVariableType.SIMPLE);
				al.Add(EVariableType.NUMERIC);
			}
			string varName = "";
			// The box shows name and title, so the title is stripped before the name is looked up
			// in variablesHT.
			if("" != textBoxVar.Text)
				varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			FChooseVariable f;
			// The current choice is preselected only if that name still exists in the study.
			if(varName != "" && m_study.variablesHT.ContainsKey(varName))
				f = new FChooseVariable(m_variable, varName, al, (int)EDimensionConstraint.MULTIPLE, (int)ELevelConstraint.SAME);
			else
				f = new FChooseVariable(m_variable, al, (int)EDimensionConstraint.MULTIPLE, (int)ELevelConstraint.SAME);
			if(f.ShowDialog() == DialogResult.OK)
			{
				// OK in the chooser with no selected row changes nothing here.
				if(f.listViewVariables.SelectedIndices.Count > 0)
				{
					ListViewItem lvi = f.listViewVariables.Items[f.listViewVariables.SelectedIndices[0]];
					textBoxVar.Text = f.GetVariableNameAndTitleWithoutOccurence(lvi);
					// Marks a pending change so that Cancel asks for confirmation.
					m_modified = true;
				}
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The run function is always replaced by a fresh SUMVAL. If the analyst accepts an
			// empty choice, Var stays unset.
			m_variable.run = SDBFunction.newFunction(EFunctionType.SUMVAL, m_variable);
			if("" != textBoxVar.Text)
				((SDBFunctionSumVal)m_variable.run).Var = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			else
			{
				string msg = FMain.message("Warning.NoVariableChoosen");
				string av = FMain.message("Warning.SaveAsIs");
				if(MessageBox.Show(this, msg, av,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
				{
					// buttonOk carries DialogResult.OK, so it is reset to None to keep the dialog
					// open.
					DialogResult = DialogResult.None;
					return;
				}
			}
			// The used list is rebuilt so that a previously chosen source no longer counts as
			// used.
			m_variable.VarsUsedHT.Clear();
			// The text is passed with its title, and is empty when the analyst chose to save
			// without a source.
			m_variable.AddToVarsUsed(textBoxVar.Text);
			m_variable.Commit();//end of transaction=means valid
			m_inTransaction = false;
			// Closed then finds m_inTransaction false and does no second rollback.
			Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string msg = FMain.message("Warning.Quit.AskConfirmation");
			string av = FMain.message("Warning.CancelModifications");
			// Confirmation is asked only after a variable was picked in this dialog. Otherwise
			// cancel discards at once.
			if(m_modified && MessageBox.Show(this, msg, av,
				MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
			{
				// The dialog stays open and the transaction stays running, so edits can go on.
				DialogResult = DialogResult.None;
				return;
			}
			m_variable.Rollback();
			m_inTransaction = false;
			Close();
		}

		private void FFunctionSumVal_Closed(object sender, System.EventArgs e)
		{
			// This catches closes that skip both button handlers, such as the title bar, where
			// DialogResult is not OK. The flag is cleared before Rollback, so a re-entrant close
			// cannot roll back twice.
			if (m_inTransaction && DialogResult != DialogResult.OK)
			{
				m_inTransaction = false;
				m_variable.Rollback();
			}
		}
	}
}
