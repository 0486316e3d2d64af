/*
 * A dialog that sets the table variable and the index variable of a derived variable's table
 * function. Load opens a transaction on the variable and shows any names already stored in its
 * SDBFunctionTable. Each button opens FChooseVariable, filtered by type and constraints, and puts
 * the chosen name and title into a read-only box. OK replaces the variable's run object, parses
 * both boxes back into names, rebuilds the used-variables list and commits. Cancel and OnClosed
 * roll back instead, and m_inTransaction ensures that only one of commit or rollback ends the
 * transaction.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Functions
{
	/// <summary>
	/// Functions for building Tabulation Plan.
	/// </summary>
	public class FFunctionTable : SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonTableVariable;
		private System.Windows.Forms.Button buttonIndexVariable;
		private System.Windows.Forms.TextBox textBoxVarTable;
		private System.Windows.Forms.TextBox textBoxVarIndex;
		/// <summary>
		/// The derived variable being edited. Its run object is read in Load and replaced in OK,
		/// and its study supplies name lookups and display formatting.
		/// </summary>
		private SDBVariable m_variable;
		private SDBStudy m_study;
		/// <summary>
		/// Set only when a chooser returned a selection, even if it is the same variable again.
		/// Cancel asks for confirmation only when this is true.
		/// </summary>
		private bool m_modified;
		/// <summary>
		/// True from Load until Commit or Rollback. OnClosed checks it so a transaction that OK or
		/// Cancel already ended is not rolled back again.
		/// </summary>
		private bool m_inTransaction;

		/// <summary>
		/// Constructor.
		/// </summary>
		public FFunctionTable(object v)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            
			// Get the variable.
			SDBVariableDisplayWrapper data = (SDBVariableDisplayWrapper) v;
			// The caller must pass an SDBVariableDisplayWrapper whose data is an SDBVariable,
			// otherwise the cast throws. The variable and its study are kept for the whole life of
			// the dialog.
			m_variable = (SDBVariable) data.data;
			m_study = m_variable.study;
		}
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			// components owns toolTipVar, so disposing the container also releases the tooltip.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// GUI initialization.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionTable));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonTableVariable = new System.Windows.Forms.Button();
			this.textBoxVarTable = new System.Windows.Forms.TextBox();
			this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
			this.textBoxVarIndex = new System.Windows.Forms.TextBox();
			this.buttonIndexVariable = new System.Windows.Forms.Button();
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
			// buttonTableVariable
			// 
			this.buttonTableVariable.AccessibleDescription = resources.GetString("buttonTableVariable.AccessibleDescription");
			this.buttonTableVariable.AccessibleName = resources.GetString("buttonTableVariable.AccessibleName");
			this.buttonTableVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonTableVariable.Anchor")));
			this.buttonTableVariable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonTableVariable.BackgroundImage")));
			this.buttonTableVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonTableVariable.Dock")));
			this.buttonTableVariable.Enabled = ((bool)(resources.GetObject("buttonTableVariable.Enabled")));
			this.buttonTableVariable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonTableVariable.FlatStyle")));
			this.buttonTableVariable.Font = ((System.Drawing.Font)(resources.GetObject("buttonTableVariable.Font")));
			this.buttonTableVariable.Image = ((System.Drawing.Image)(resources.GetObject("buttonTableVariable.Image")));
			this.buttonTableVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTableVariable.ImageAlign")));
			this.buttonTableVariable.ImageIndex = ((int)(resources.GetObject("buttonTableVariable.ImageIndex")));
			this.buttonTableVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonTableVariable.ImeMode")));
			this.buttonTableVariable.Location = ((System.Drawing.Point)(resources.GetObject("buttonTableVariable.Location")));
			this.buttonTableVariable.Name = "buttonTableVariable";
			this.buttonTableVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonTableVariable.RightToLeft")));
			this.buttonTableVariable.Size = ((System.Drawing.Size)(resources.GetObject("buttonTableVariable.Size")));
			this.buttonTableVariable.TabIndex = ((int)(resources.GetObject("buttonTableVariable.TabIndex")));
			this.buttonTableVariable.Text = resources.GetString("buttonTableVariable.Text");
			this.buttonTableVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonTableVariable.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonTableVariable, resources.GetString("buttonTableVariable.ToolTip"));
			this.buttonTableVariable.Visible = ((bool)(resources.GetObject("buttonTableVariable.Visible")));
			this.buttonTableVariable.Click += new System.EventHandler(this.buttonTableVariable_Click);
			// 
			// textBoxVarTable
			// 
			this.textBoxVarTable.AccessibleDescription = resources.GetString("textBoxVarTable.AccessibleDescription");
			this.textBoxVarTable.AccessibleName = resources.GetString("textBoxVarTable.AccessibleName");
			this.textBoxVarTable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarTable.Anchor")));
			this.textBoxVarTable.AutoSize = ((bool)(resources.GetObject("textBoxVarTable.AutoSize")));
			this.textBoxVarTable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarTable.BackgroundImage")));
			this.textBoxVarTable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarTable.Dock")));
			this.textBoxVarTable.Enabled = ((bool)(resources.GetObject("textBoxVarTable.Enabled")));
			this.textBoxVarTable.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarTable.Font")));
			this.textBoxVarTable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarTable.ImeMode")));
			this.textBoxVarTable.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarTable.Location")));
			this.textBoxVarTable.MaxLength = ((int)(resources.GetObject("textBoxVarTable.MaxLength")));
			this.textBoxVarTable.Multiline = ((bool)(resources.GetObject("textBoxVarTable.Multiline")));
			this.textBoxVarTable.Name = "textBoxVarTable";
			this.textBoxVarTable.PasswordChar = ((char)(resources.GetObject("textBoxVarTable.PasswordChar")));
			this.textBoxVarTable.ReadOnly = true;
			this.textBoxVarTable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarTable.RightToLeft")));
			this.textBoxVarTable.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarTable.ScrollBars")));
			this.textBoxVarTable.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarTable.Size")));
			this.textBoxVarTable.TabIndex = ((int)(resources.GetObject("textBoxVarTable.TabIndex")));
			this.textBoxVarTable.Text = resources.GetString("textBoxVarTable.Text");
			this.textBoxVarTable.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarTable.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarTable, resources.GetString("textBoxVarTable.ToolTip"));
			this.textBoxVarTable.Visible = ((bool)(resources.GetObject("textBoxVarTable.Visible")));
			this.textBoxVarTable.WordWrap = ((bool)(resources.GetObject("textBoxVarTable.WordWrap")));
			// 
			// textBoxVarIndex
			// 
			this.textBoxVarIndex.AccessibleDescription = resources.GetString("textBoxVarIndex.AccessibleDescription");
			this.textBoxVarIndex.AccessibleName = resources.GetString("textBoxVarIndex.AccessibleName");
			this.textBoxVarIndex.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarIndex.Anchor")));
			this.textBoxVarIndex.AutoSize = ((bool)(resources.GetObject("textBoxVarIndex.AutoSize")));
			this.textBoxVarIndex.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarIndex.BackgroundImage")));
			this.textBoxVarIndex.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarIndex.Dock")));
			this.textBoxVarIndex.Enabled = ((bool)(resources.GetObject("textBoxVarIndex.Enabled")));
			this.textBoxVarIndex.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarIndex.Font")));
			this.textBoxVarIndex.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarIndex.ImeMode")));
			this.textBoxVarIndex.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarIndex.Location")));
			this.textBoxVarIndex.MaxLength = ((int)(resources.GetObject("textBoxVarIndex.MaxLength")));
			this.textBoxVarIndex.Multiline = ((bool)(resources.GetObject("textBoxVarIndex.Multiline")));
			this.textBoxVarIndex.Name = "textBoxVarIndex";
			this.textBoxVarIndex.PasswordChar = ((char)(resources.GetObject("textBoxVarIndex.PasswordChar")));
			this.textBoxVarIndex.ReadOnly = true;
			this.textBoxVarIndex.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarIndex.RightToLeft")));
			this.textBoxVarIndex.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarIndex.ScrollBars")));
			this.textBoxVarIndex.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarIndex.Size")));
			this.textBoxVarIndex.TabIndex = ((int)(resources.GetObject("textBoxVarIndex.TabIndex")));
			this.textBoxVarIndex.Text = resources.GetString("textBoxVarIndex.Text");
			this.textBoxVarIndex.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarIndex.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarIndex, resources.GetString("textBoxVarIndex.ToolTip"));
			this.textBoxVarIndex.Visible = ((bool)(resources.GetObject("textBoxVarIndex.Visible")));
			this.textBoxVarIndex.WordWrap = ((bool)(resources.GetObject("textBoxVarIndex.WordWrap")));
			// 
			// buttonIndexVariable
			// 
			this.buttonIndexVariable.AccessibleDescription = resources.GetString("buttonIndexVariable.AccessibleDescription");
			this.buttonIndexVariable.AccessibleName = resources.GetString("buttonIndexVariable.AccessibleName");
			this.buttonIndexVariable.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonIndexVariable.Anchor")));
			this.buttonIndexVariable.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonIndexVariable.BackgroundImage")));
			this.buttonIndexVariable.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonIndexVariable.Dock")));
			this.buttonIndexVariable.Enabled = ((bool)(resources.GetObject("buttonIndexVariable.Enabled")));
			this.buttonIndexVariable.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonIndexVariable.FlatStyle")));
			this.buttonIndexVariable.Font = ((System.Drawing.Font)(resources.GetObject("buttonIndexVariable.Font")));
			this.buttonIndexVariable.Image = ((System.Drawing.Image)(resources.GetObject("buttonIndexVariable.Image")));
			this.buttonIndexVariable.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonIndexVariable.ImageAlign")));
			this.buttonIndexVariable.ImageIndex = ((int)(resources.GetObject("buttonIndexVariable.ImageIndex")));
			this.buttonIndexVariable.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonIndexVariable.ImeMode")));
			this.buttonIndexVariable.Location = ((System.Drawing.Point)(resources.GetObject("buttonIndexVariable.Location")));
			this.buttonIndexVariable.Name = "buttonIndexVariable";
			this.buttonIndexVariable.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonIndexVariable.RightToLeft")));
			this.buttonIndexVariable.Size = ((System.Drawing.Size)(resources.GetObject("buttonIndexVariable.Size")));
			this.buttonIndexVariable.TabIndex = ((int)(resources.GetObject("buttonIndexVariable.TabIndex")));
			this.buttonIndexVariable.Text = resources.GetString("buttonIndexVariable.Text");
			this.buttonIndexVariable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonIndexVariable.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonIndexVariable, resources.GetString("buttonIndexVariable.ToolTip"));
			this.buttonIndexVariable.Visible = ((bool)(resources.GetObject("buttonIndexVariable.Visible")));
			this.buttonIndexVariable.Click += new System.EventHandler(this.buttonIndexVariable_Click);
			// 
			// FFunctionTable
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
			this.Controls.Add(this.textBoxVarIndex);
			this.Controls.Add(this.buttonIndexVariable);
			this.Controls.Add(this.textBoxVarTable);
			this.Controls.Add(this.buttonTableVariable);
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
			this.Name = "FFunctionTable";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionTable_Load);
			this.ResumeLayout(false);

		}
		#region Events
		/// <summary>
		/// Load event.
		/// </summary>
		private void FFunctionTable_Load(object sender, EventArgs e)
		{
			// Start transaction.
			m_variable.StartTransaction();
			// Set straight after the transaction opens, so that closing the form any other way
			// still triggers the rollback in OnClosed.
			m_inTransaction = true;
			
			// Restore previous settings.
			if (((SDBFunctionTable)m_variable.run).VarTable != null)
			{
				// m_variable.run is assumed to be an SDBFunctionTable. The transaction started
				// just above is ended by Commit in OK or by Rollback in Cancel or on close.
				textBoxVarTable.Text = SDBFunction.VarNameAndTitle(((SDBFunctionTable)m_variable.run).VarTable, m_study);
			}
			// The two boxes are filled independently. A null name leaves that box with the text
			// set by InitializeComponent.
			if (((SDBFunctionTable)m_variable.run).VarIndex != null)
			{
				textBoxVarIndex.Text = SDBFunction.VarNameAndTitle(((SDBFunctionTable)m_variable.run).VarIndex, m_study);
			}
		}

		/// <summary>
		/// Event: table variable button clicked.
		/// </summary>
		private void buttonTableVariable_Click(object sender, EventArgs e)
		{
			FChooseVariable dlg;
			// Built again on each click and passed to the chooser as the list of source types it
			// may offer.
			ArrayList allowedTypes = new ArrayList();
			
			// Variable allowed.
			switch (m_variable.type)
			{
				// The allowed source types follow the derived variable's type: numeric or simple
				// takes simple or numeric, multiple takes simple or multiple, and text takes text
				// only. Any other type leaves the list empty.
				case EVariableType.NUMERIC:
				// NUMERIC falls through, so a numeric variable gets the same list as a simple one.
				case EVariableType.SIMPLE:
					allowedTypes.Add(EVariableType.SIMPLE);
					allowedTypes.Add(EVariableType.NUMERIC);
					break;
				case EVariableType.MULTIPLE:
					allowedTypes.Add(EVariableType.SIMPLE);
					allowedTypes.Add(EVariableType.MULTIPLE);
					break;
				case EVariableType.TEXT:
					allowedTypes.Add(EVariableType.TEXT);
					break;
			}

			// Call choose variable dialog.
			string selectedVar = "";
			// Processing in order to position the dialog correctly.
			if ("" != textBoxVarTable.Text)
			{
				// The title is stripped so the name can be looked up in variablesHT. The dialog
				// preselects it only if the variable still exists.
				selectedVar = SDBFunction.VarNameWithoutTitle(textBoxVarTable.Text);
			}
			if ("" != selectedVar && m_study.variablesHT.ContainsKey(selectedVar))
			{
				// The table chooser gets the MULTIPLE dimension constraint, while the index
				// chooser uses COMPATIBLE.
				dlg = new FChooseVariable(m_variable, selectedVar, allowedTypes,
					(int)EDimensionConstraint.MULTIPLE,
					(int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				// Used when the box is empty or the named variable is no longer in the study, so
				// nothing is preselected.
				dlg = new FChooseVariable(m_variable, allowedTypes,
					(int)EDimensionConstraint.MULTIPLE,
					(int)ELevelConstraint.SAME_OR_SINGLE);
			}

			// A cancelled chooser, or OK with nothing selected, leaves the box and m_modified
			// unchanged.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Get variable.
				if (dlg.listViewVariables.SelectedIndices.Count > 0)
				{
					// Only the first selected item is used.
					ListViewItem item = dlg.listViewVariables.Items[dlg.listViewVariables.SelectedIndices[0]];
					// The table variable is shown without its occurrence part, while the index
					// variable keeps it, so OK parses the two boxes differently.
					textBoxVarTable.Text = dlg.GetVariableNameAndTitleWithoutOccurence(item);
					m_modified = true;
				}
			}
		}

		/// <summary>
		/// Event: index variable button clicked.
		/// </summary>
		private void buttonIndexVariable_Click(object sender, EventArgs e)
		{
			FChooseVariable dlg;
			// The index may only be a simple variable, whatever the derived variable's type.
			ArrayList allowedTypes = new ArrayList();
			
			// Variable allowed.
			allowedTypes.Add(EVariableType.SIMPLE);

			// Call choose variable dialog.
			string selectedVar = "";
			// Processing in order to position the dialog correctly.
			if ("" != textBoxVarIndex.Text)
			{
				selectedVar = SDBFunction.VarNameWithoutTitle(textBoxVarIndex.Text);
			}
			// Same preselection rule as for the table variable.
			if ("" != selectedVar && m_study.variablesHT.ContainsKey(selectedVar))
			{
				dlg = new FChooseVariable(m_variable, selectedVar, allowedTypes,
					(int)EDimensionConstraint.COMPATIBLE,
					(int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				dlg = new FChooseVariable(m_variable, allowedTypes,
					(int)EDimensionConstraint.COMPATIBLE,
					(int)ELevelConstraint.SAME_OR_SINGLE);
			}

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Get variable.
				if (dlg.listViewVariables.SelectedIndices.Count > 0)
				{
					ListViewItem item = dlg.listViewVariables.Items[dlg.listViewVariables.SelectedIndices[0]];

					// It cannot be a variable with more than 1 dimension if we are on 1 dimension.
					if (dlg.IsMoreThanOneDimension(item) && m_variable.dimension == 1)
					{
						// Returning here leaves the previous index choice and m_modified
						// unchanged.
						SDBMessages.DisplayWarningOk(
							"Warning",
							"Warning.Only1DimensionAllowed", null);
						return;
					}
					
					// Unlike the table box, this text keeps the occurrence part, which OK strips
					// with VarNameWithoutTitleOccurOK.
					textBoxVarIndex.Text = dlg.GetVariableNameAndTitle(item);
					m_modified = true;
				}
			}
		}

		/// <summary>
		/// Event: OK button clicked.
		/// </summary>
		private void buttonOk_Click(object sender, EventArgs e)
		{
			// Create new object.
			m_variable.run = SDBFunction.newFunction(EFunctionType.TABLE, m_variable);
			// Fill in the members.
			if ("" != textBoxVarTable.Text)
			{
				((SDBFunctionTable)m_variable.run).VarTable = SDBFunction.VarNameWithoutTitle(textBoxVarTable.Text);
			}
			else
			{
				// Ask confirmation.
				String message1 = FMain.message("Warning.NoTableVariableChoosen");
				// Answering Yes continues and leaves VarTable as newFunction created it.
				String title = FMain.message("Warning.SaveAsIs");
				if (DialogResult.No == MessageBox.Show(this, message1, title,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					// buttonOk has DialogResult OK, so resetting it to None keeps the form open
					// for the user to pick a variable.
					DialogResult = DialogResult.None;
					return;
				}
			}
			// Mirrors the table branch, but parses with the occurrence-aware helper to match the
			// index box's text.
			if ("" != textBoxVarIndex.Text)
			{
				((SDBFunctionTable)m_variable.run).VarIndex = SDBFunction.VarNameWithoutTitleOccurOK(textBoxVarIndex.Text);
			}
			else
			{
				// Ask confirmation.
				String message1 = FMain.message("Warning.NoIndexVariableChoosen");
				String title = FMain.message("Warning.SaveAsIs");
				if (DialogResult.No == MessageBox.Show(this, message1, title,
					MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					DialogResult = DialogResult.None;
					return;
				}
			}
			
			// Clearing first ensures a variable that was replaced or removed no longer counts as
			// used.
			m_variable.VarsUsedHT.Clear();
			// Both boxes are passed as displayed, title included. Either one may be empty if the
			// user agreed to save without it.
			m_variable.AddToVarsUsed (textBoxVarTable.Text);
			m_variable.AddToVarsUsed (textBoxVarIndex.Text);
			
			// Commit closes the transaction opened in Load.
			m_variable.Commit();
			// Cleared so that OnClosed, which runs after Close below, does not roll back the
			// committed change.
			m_inTransaction = false;

			// End of dialog box.
			Close();
		}

		/// <summary>
		/// Event: Cancel button clicked.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			// Ask confirmation.
			String message1 = FMain.message("Warning.Quit.AskConfirmation");
			// Both messages are looked up even when no question is shown because nothing was
			// modified.
			String title = FMain.message("Warning.CancelModifications");
			// The user is asked only after a selection changed. Rollback runs in every other case.
			if (m_modified &&
							(DialogResult.No == MessageBox.Show(this, message1, title,
								MessageBoxButtons.YesNo, MessageBoxIcon.Warning)))
			{
				// Setting None cancels the close implied by buttonCancel's DialogResult.
				DialogResult = DialogResult.None;
				return;
			}
	
			// Undo changes.
			m_variable.Rollback();
			// Cleared so that OnClosed does not call Rollback a second time.
			m_inTransaction = false;
			
			// End of dialog box.
			Close();
		}

		/// <summary>
		/// Undo changes when the dialog closes without OK or Cancel.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// This covers closes that go through neither button, such as the window's close box.
			// For example, a close box pressed during the transaction leaves DialogResult other
			// than OK, so the changes are rolled back.
			if (m_inTransaction && DialogResult != DialogResult.OK)
			{
				m_variable.Rollback();
				m_inTransaction = false;
			}
			base.OnClosed(e);
		}
		#endregion
	}
}
