/*
 * A modal editor for the one variable whose answered occurrences an NbVal function counts. The
 * constructor takes the edited study variable out of its display wrapper. Load opens a transaction
 * on that variable and shows its current Var. The Variable button runs the chooser and writes the
 * chosen name and title into the read-only text box. OK replaces the function, stores the bare
 * name, rebuilds the used-variables table and commits; Cancel rolls back, and OnClosed rolls back
 * any other close, with m_modified telling Cancel whether to ask first.
 */
namespace Sytaria.Functions
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
  
	using Sytaria.Utils;
	using Sytaria.Study;
	using SDBListView;

	/// <summary>
	/// Description résumée de FFunctionNbVal.
	/// </summary>
	public class FFunctionNbVal : SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonVariable;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;
		private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set only when a variable is picked in the chooser and never reset, so Cancel keeps
        /// asking for confirmation after any pick.
        /// </summary>
        private System.Boolean m_modified;

		/// <summary>
		/// The variable whose function is edited; its transaction spans the whole life of the shown
		/// dialog.
		/// </summary>
		private Sytaria.Study.SDBVariable m_variable;
		/// <summary>
		/// Used to resolve the Var name for display and to check that a shown name still exists
		/// before preselecting it.
		/// </summary>
		private Sytaria.Study.SDBStudy m_study;

		public FFunctionNbVal(Object v)
		{
			InitializeComponent();

			// The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or
			// these casts throw InvalidCastException.
			Sytaria.Study.SDBVariableDisplayWrapper wrVariable = (Sytaria.Study.SDBVariableDisplayWrapper) v;
			m_variable = (Sytaria.Study.SDBVariable) wrVariable.data;
			m_study = m_variable.study;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Child components such as the tooltip are released only on an explicit Dispose, not
			// from a finalizer.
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof (Functions.FFunctionNbVal));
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
			// FFunctionNbVal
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
			this.Name = "FFunctionNbVal";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FFunctionNbVal_Load);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Runs when the form is first shown, so creating the dialog without showing it opens no
		/// transaction.
		/// </summary>
		private void FFunctionNbVal_Load(object sender, System.EventArgs e)
		{
			// Opens the edit that only buttonOk_Click (Commit) or buttonCancel_Click (Rollback)
			// closes, so every way out of the dialog must reach one of them.
			m_variable.StartTransaction();
			// A freshly created function has no Var yet, so the text box stays empty.
			if  (((SDBFunctionNbVal)m_variable.run).Var != null)
			{
				// The name-and-title text is later passed to VarNameWithoutTitle, so it must keep
				// the form that method strips.
				this.textBoxVar.Text  = SDBFunction.VarNameAndTitle(((SDBFunctionNbVal)m_variable.run).Var, m_study);
			}

		}

		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			// Liste des variables valides
			ArrayList variables = new ArrayList();

			// Nom de la variable sélectionnée dans la ListBox des variables
			String varName = "";
			// The text box shows name plus title; only the bare name is a key of variablesHT.
			if (""!=this.textBoxVar.Text) varName = Sytaria.Functions.SDBFunction.VarNameWithoutTitle(this.textBoxVar.Text);

			// Création de la dialog des variables
			Sytaria.Study.FChooseVariable dlgVariables;
			// Preselect only when the shown name still exists in the study.
			if (""!= varName && m_study.variablesHT.ContainsKey(varName))
			{
				// Création de la dialog des variables, en présélectionnant la variable active
				dlgVariables = new Sytaria.Study.FChooseVariable(this.m_variable, varName, variables, (int)EDimensionConstraint.MULTIPLE,(int)ELevelConstraint.SAME);
			}
			else
			{
				// Both constructor calls pass the same MULTIPLE and SAME constraints and differ
				// only in the preselected name.
				dlgVariables = new Sytaria.Study.FChooseVariable(this.m_variable, variables, (int)EDimensionConstraint.MULTIPLE,(int)ELevelConstraint.SAME);
			}
            
			// Traitement du OK
			if (dlgVariables.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// OK with nothing selected keeps the previous choice and leaves m_modified
				// unchanged.
				if (dlgVariables.listViewVariables.SelectedIndices.Count > 0)
				{
                    // Only the first selected item is used, so a multi-selection keeps just one
                    // variable.
                    ListViewItem itemCol = dlgVariables.listViewVariables.Items[dlgVariables.listViewVariables.SelectedIndices[0]];
					// The occurrence part is dropped so the text box holds name and title in the
					// form VarNameWithoutTitle reads back.
					this.textBoxVar.Text = dlgVariables.GetVariableNameAndTitleWithoutOccurence(itemCol);
                    m_modified = true;
                }
			}
		}

		/// <summary>
		/// The new function replaces the old one before the empty-text prompt, so answering No
		/// leaves an unset function in place until a later OK or the rollback.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Création de la fonction
			m_variable.run = SDBFunction.newFunction(EFunctionType.NBVAL, m_variable);
			// An empty text box leaves Var unset on the new function; the prompt below decides
			// whether to save it like that.
			if ("" != this.textBoxVar.Text)
			{
				((SDBFunctionNbVal) m_variable.run).Var = Sytaria.Functions.SDBFunction.VarNameWithoutTitle(this.textBoxVar.Text);
            }
			else // Pas de variable choisie
			{
				String message = FMain.message("Warning.NoVariableChoosen");
				String caption = FMain.message("Warning.SaveAsIs");
				// Yes saves the function with Var unset.
				if (MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
				{
					// Clearing DialogResult overrides the button's OK result and keeps the dialog
					// open so the analyst can still pick a variable.
					base.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
			}
            // The used-variables table is rebuilt from scratch so a previously chosen variable
            // stops counting as used.
            m_variable.VarsUsedHT.Clear();
            // The text box content is passed as shown, title included, and is empty when saving
            // without a variable.
            m_variable.AddToVarsUsed(this.textBoxVar.Text);
            // Validation des modifications
            m_variable.Commit();
            // Fermeture de la dialog
            this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			// Closing by the title-bar box rolls back the transaction opened in Load; after OK
			// commits in its Click, which Mono runs after Closed; after Cancel none is left.
			if (DialogResult != DialogResult.OK)
				m_variable.Rollback();
			base.OnClosed(e);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// Vérification des modifications en cours
			String message = FMain.message("Warning.Quit.AskConfirmation");
			String caption = FMain.message("Warning.CancelModifications");
			// Short-circuit: the prompt appears only after a variable was picked, otherwise Cancel
			// rolls back silently.
			if (m_modified && MessageBox.Show(this, message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
			{
				// Clearing DialogResult overrides the button's Cancel result, so the dialog and
				// its open transaction stay in place.
				base.DialogResult = System.Windows.Forms.DialogResult.None;
				return;
			}
			// Annulation des modifications
			m_variable.Rollback();
			// Fermeture de la dialog
            this.Close();
        }
	}
}
