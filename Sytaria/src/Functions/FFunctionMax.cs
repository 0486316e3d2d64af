/*
 * Edits the max function of a variable, inside a transaction on that variable. The constructor
 * takes the variable out of the list-view wrapper, and loading opens the transaction and shows the
 * current source variable. The variable button lets the user pick a new source, checked against
 * levels and dimensions. OK replaces the variable's run with a new max function, stores the bare
 * name, rebuilds the used-variables table and commits. Cancel rolls back, and m_transactionOpen
 * lets OnClosed roll back when the form closes any other way.
 */
using System;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Dialog for the max function
	/// </summary>
	public class FFunctionMax : SDBListView.SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonVariable;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// has the max been modified by the user ?
		/// </summary>
		private bool m_modified = false;

		/// <summary>
		/// is the transaction started at load still open ?
		/// </summary>
		private bool m_transactionOpen = false;

		private Sytaria.Study.SDBVariable m_variable;
		private Sytaria.Study.SDBStudy m_study;

		/// <summary>
		/// Constructor
		/// </summary>
		public FFunctionMax(object v)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent(); 

			// The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or
			// the casts throw.
			SDBVariableDisplayWrapper w = (SDBVariableDisplayWrapper)v;
			m_variable = (Sytaria.Study.SDBVariable)w.data;
			m_study = m_variable.study;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionMax));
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
			// FFunctionMax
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
			this.Name = "FFunctionMax";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionMax_Load);
			this.ResumeLayout(false);

		}
        #endregion

        /// <summary>
        /// Initializes the dialog
        /// </summary>
        private void FFunctionMax_Load(object sender, System.EventArgs e)
		{
			// Every edit made while the dialog is open belongs to this transaction, which must end
			// in Commit or Rollback exactly once.
			m_variable.StartTransaction();
			m_transactionOpen = true;
			
			// set the values of the controls
			// from values of the variable design
			if (((SDBFunctionMax) m_variable.run).Var != null)
			{
				// The cast assumes the variable's run is already a max function; the box shows the
				// source as name plus title.
				textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionMax) m_variable.run).Var, m_study);
			}
		}

		/// <summary>
		/// Shows dialog to choose a variable
		/// </summary>
		private void buttonVariable_Click(object sender, System.EventArgs e)
		{
			// scalar or list ?
			FChooseVariable f;
			// Only simple and numeric variables are offered as sources.
			System.Collections.ArrayList types = new System.Collections.ArrayList();
			types.Add(Sytaria.Study.EVariableType.SIMPLE);
			types.Add(Sytaria.Study.EVariableType.NUMERIC);
			string name = "";

			if ("" != textBoxVar.Text)
			{
				// The box holds name and title, so the title is stripped before the name is looked
				// up in the study.
				name = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			}

			// The current choice is passed to the chooser only while it still exists in the study.
			if (name != "" && m_study.variablesHT.ContainsKey(name))
			{
				// Without levels only variables with several occurrences are offered. With levels,
				// the other dimensions are offered too, and the level rule is ALL.
				if (m_variable.study.hasLevels == false)
				{
					// simple or numeric
					f = new FChooseVariable(m_variable, name, types, (int) EDimensionConstraint.MULTIPLE, (int) ELevelConstraint.ALL);
				}
				else
				{
					// simple or numeric
					f = new FChooseVariable(m_variable, name, types, (int) (EDimensionConstraint.MULTIPLE | EDimensionConstraint.COMPATIBLE), (int) ELevelConstraint.ALL);
				}
			}
			else
			{
				if (m_variable.study.hasLevels == false)
				{
					// simple or numeric
					f = new FChooseVariable(m_variable, types, (int) EDimensionConstraint.MULTIPLE, (int) ELevelConstraint.ALL);
				}
				else
				{
					// simple or numeric
					f = new FChooseVariable(m_variable, types, (int) (EDimensionConstraint.MULTIPLE | EDimensionConstraint.COMPATIBLE), (int) ELevelConstraint.ALL);
				}
			}

			if (f.ShowDialog() == DialogResult.OK)
			{
				if (f.listViewVariables.SelectedIndices.Count > 0)
				{
					if (m_variable.study.hasLevels == false)
					{
						// Only the first selected item is used; its occurrence part is dropped
						// from the text.
						ListViewItem lvSelected = f.listViewVariables.Items[f.listViewVariables.SelectedIndices[0]];
						
						textBoxVar.Text = f.GetVariableNameAndTitleWithoutOccurence(lvSelected);
						m_modified = true;
					}
					else
					{
						ListViewItem lvSelected = f.listViewVariables.Items[f.listViewVariables.SelectedIndices[0]];

						name = SDBFunction.VarNameWithoutTitle(f.GetVariableNameAndTitle(lvSelected));
						SDBVariable v = m_variable.study.GetVariable(name);

						// A source at a higher level than this variable, selected over several
						// dimensions, cannot feed a one-dimensional result, so the old choice is
						// kept and m_modified stays unchanged.
						if (m_variable.level < v.level && f.IsMoreThanOneDimension(lvSelected))
						{
							if (1 == m_variable.dimension)
							{
								SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
								return;
							}
						}

						if (m_variable.level < v.level && v.dimension > 1)
						{
							// A multi-dimensional result needs the same dimension count as a
							// deeper source, e.g. 3 against 4 warns, unless the selection covers a
							// single dimension.
							if (m_variable.dimension > 1 && m_variable.dimension != v.dimension)
							{
								if (f.IsMoreThanOneDimension(lvSelected))
								{
									SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch", null);
									return;
								}
							}
						}

						// A one-dimensional result keeps the occurrence in the text; otherwise it
						// is dropped.
						if (1 == m_variable.dimension)
						{
							textBoxVar.Text = f.GetVariableNameAndTitle(lvSelected);
						}
						else
						{
							textBoxVar.Text = f.GetVariableNameAndTitleWithoutOccurence(lvSelected);
						}
						m_modified = true;
					}
				}
			}
		}

		/// <summary>
		/// Saves and exit the dialog
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The run is replaced before the text is checked, so the stored max function starts
			// empty and takes only the bare variable name.
			m_variable.run = SDBFunction.newFunction(EFunctionType.MAX, m_variable);

			if ("" != textBoxVar.Text)
			{
				((SDBFunctionMax) m_variable.run).Var = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
			}
			else
			{
                string warning = "Warning.NoVariableChoosen";
                string caption = "Warning.SaveAsIs";

				if (DialogResult.No == MessageBox.Show(this, FMain.message(warning), FMain.message(caption), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					// Resetting DialogResult to None keeps the dialog open, because the button
					// would otherwise close it with OK.
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			// The table is cleared first so the previous source is not kept as used.
			m_variable.VarsUsedHT.Clear();
			m_variable.AddToVarsUsed(textBoxVar.Text);
			m_variable.Commit();
			// Cleared before Close so that OnClosed does not roll back the committed work.
			m_transactionOpen = false;
			this.Close();
		}

		/// <summary>
		/// Quit without saving the function
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            string warning = "Warning.Quit.AskConfirmation";
            string caption = "Warning.CancelModifications";

			// Confirmation is asked only after a variable was picked; otherwise Cancel rolls back
			// at once.
			if (m_modified)
			{
				if (DialogResult.No == MessageBox.Show(this, FMain.message(warning), FMain.message(caption), MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					this.DialogResult = DialogResult.None;
					return;
				}
			}

			m_variable.Rollback();
			m_transactionOpen = false;
			this.Close();
		}

		/// <summary>
		/// Undoes the transaction when the dialog is closed without OK or Cancel
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// Handles closes that skip both buttons, such as the title bar close box; after OK or
			// Cancel the flag is already false.
			if (m_transactionOpen && DialogResult != DialogResult.OK)
			{
				m_transactionOpen = false;
				m_variable.Rollback();
			}
			base.OnClosed(e);
		}
	}
}
