/*
 * Edits the Dicho2 function of one variable inside a transaction on that variable. Load opens the
 * transaction and fills the controls from the variable's current function. The variable button
 * opens a chooser limited to single- and multiple-choice variables and writes the pick into a
 * read-only text box, while two spinners hold a From and To range kept in order by their change
 * handlers. OK builds a new function from the controls, rebuilds the variable's used list and
 * commits; Cancel and other closes roll back, so Load must run before any of them.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

using SDBListView;

using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// Dialog that edits the Dicho2 function of a variable: one single- or multiple-choice source
	/// variable and a From–To range.
	/// </summary>
	public class FFunctionDicho2 : SDBListView.SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonVariable;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.Windows.Forms.TextBox textBoxVar;

		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Starts false for each dialog and is read only by buttonCancel_Click.
		/// </summary>
		private bool		m_modified						= false;
        /// <summary>
        /// The edited variable; its run holds the function, and its transaction is opened in Load
        /// and ended by Commit or Rollback.
        /// </summary>
        private SDBVariable m_variable						= null;
		private System.Windows.Forms.NumericUpDown numericUpDownFrom;
		private System.Windows.Forms.NumericUpDown numericUpDownTo;
		private System.Windows.Forms.Label labelRecordsTo;
		private System.Windows.Forms.Label labelRecordsFrom;
		/// <summary>
		/// Study of the edited variable, used to format names and to check that the chooser's
		/// preselection still exists.
		/// </summary>
		private Sytaria.Study.SDBStudy m_study = null;

		public FFunctionDicho2(object v)
		{
            InitializeComponent();

			// The argument must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or
			// the casts throw.
			SDBVariableDisplayWrapper svdw = (SDBVariableDisplayWrapper)v;
			m_variable = (SDBVariable)svdw.data;
            // Both fields come from the same variable, so they always refer to one study.
            m_study = ((SDBVariable)svdw.data).study;
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components owns the tooltip, so disposing it also releases toolTipVar.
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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionDicho2));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonVariable = new System.Windows.Forms.Button();
			this.textBoxVar = new System.Windows.Forms.TextBox();
			this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
			this.numericUpDownFrom = new System.Windows.Forms.NumericUpDown();
			this.numericUpDownTo = new System.Windows.Forms.NumericUpDown();
			this.labelRecordsTo = new System.Windows.Forms.Label();
			this.labelRecordsFrom = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).BeginInit();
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
			// numericUpDownFrom
			// 
			this.numericUpDownFrom.AccessibleDescription = resources.GetString("numericUpDownFrom.AccessibleDescription");
			this.numericUpDownFrom.AccessibleName = resources.GetString("numericUpDownFrom.AccessibleName");
			this.numericUpDownFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownFrom.Anchor")));
			this.numericUpDownFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownFrom.Dock")));
			this.numericUpDownFrom.Enabled = ((bool)(resources.GetObject("numericUpDownFrom.Enabled")));
			this.numericUpDownFrom.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownFrom.Font")));
			this.numericUpDownFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownFrom.ImeMode")));
			this.numericUpDownFrom.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownFrom.Location")));
			this.numericUpDownFrom.Maximum = new decimal(new int[] {
																	   99999,
																	   0,
																	   0,
																	   0});
			this.numericUpDownFrom.Minimum = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numericUpDownFrom.Name = "numericUpDownFrom";
			this.numericUpDownFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownFrom.RightToLeft")));
			this.numericUpDownFrom.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownFrom.Size")));
			this.numericUpDownFrom.TabIndex = ((int)(resources.GetObject("numericUpDownFrom.TabIndex")));
			this.numericUpDownFrom.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownFrom.TextAlign")));
			this.numericUpDownFrom.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownFrom.ThousandsSeparator")));
			this.toolTipVar.SetToolTip(this.numericUpDownFrom, resources.GetString("numericUpDownFrom.ToolTip"));
			this.numericUpDownFrom.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownFrom.UpDownAlign")));
			this.numericUpDownFrom.Value = new decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.numericUpDownFrom.Visible = ((bool)(resources.GetObject("numericUpDownFrom.Visible")));
			this.numericUpDownFrom.ValueChanged += new System.EventHandler(this.numericUpDownFrom_ValueChanged);
			// 
			// numericUpDownTo
			// 
			this.numericUpDownTo.AccessibleDescription = resources.GetString("numericUpDownTo.AccessibleDescription");
			this.numericUpDownTo.AccessibleName = resources.GetString("numericUpDownTo.AccessibleName");
			this.numericUpDownTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownTo.Anchor")));
			this.numericUpDownTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownTo.Dock")));
			this.numericUpDownTo.Enabled = ((bool)(resources.GetObject("numericUpDownTo.Enabled")));
			this.numericUpDownTo.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownTo.Font")));
			this.numericUpDownTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownTo.ImeMode")));
			this.numericUpDownTo.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownTo.Location")));
			this.numericUpDownTo.Maximum = new decimal(new int[] {
																	 99999,
																	 0,
																	 0,
																	 0});
			this.numericUpDownTo.Minimum = new decimal(new int[] {
																	 1,
																	 0,
																	 0,
																	 0});
			this.numericUpDownTo.Name = "numericUpDownTo";
			this.numericUpDownTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownTo.RightToLeft")));
			this.numericUpDownTo.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownTo.Size")));
			this.numericUpDownTo.TabIndex = ((int)(resources.GetObject("numericUpDownTo.TabIndex")));
			this.numericUpDownTo.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownTo.TextAlign")));
			this.numericUpDownTo.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownTo.ThousandsSeparator")));
			this.toolTipVar.SetToolTip(this.numericUpDownTo, resources.GetString("numericUpDownTo.ToolTip"));
			this.numericUpDownTo.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownTo.UpDownAlign")));
			this.numericUpDownTo.Value = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.numericUpDownTo.Visible = ((bool)(resources.GetObject("numericUpDownTo.Visible")));
			this.numericUpDownTo.ValueChanged += new System.EventHandler(this.numericUpDownTo_ValueChanged);
			// 
			// labelRecordsTo
			// 
			this.labelRecordsTo.AccessibleDescription = resources.GetString("labelRecordsTo.AccessibleDescription");
			this.labelRecordsTo.AccessibleName = resources.GetString("labelRecordsTo.AccessibleName");
			this.labelRecordsTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordsTo.Anchor")));
			this.labelRecordsTo.AutoSize = ((bool)(resources.GetObject("labelRecordsTo.AutoSize")));
			this.labelRecordsTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordsTo.Dock")));
			this.labelRecordsTo.Enabled = ((bool)(resources.GetObject("labelRecordsTo.Enabled")));
			this.labelRecordsTo.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordsTo.Font")));
			this.labelRecordsTo.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordsTo.Image")));
			this.labelRecordsTo.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsTo.ImageAlign")));
			this.labelRecordsTo.ImageIndex = ((int)(resources.GetObject("labelRecordsTo.ImageIndex")));
			this.labelRecordsTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordsTo.ImeMode")));
			this.labelRecordsTo.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordsTo.Location")));
			this.labelRecordsTo.Name = "labelRecordsTo";
			this.labelRecordsTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordsTo.RightToLeft")));
			this.labelRecordsTo.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordsTo.Size")));
			this.labelRecordsTo.TabIndex = ((int)(resources.GetObject("labelRecordsTo.TabIndex")));
			this.labelRecordsTo.Text = resources.GetString("labelRecordsTo.Text");
			this.labelRecordsTo.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsTo.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelRecordsTo, resources.GetString("labelRecordsTo.ToolTip"));
			this.labelRecordsTo.Visible = ((bool)(resources.GetObject("labelRecordsTo.Visible")));
			// 
			// labelRecordsFrom
			// 
			this.labelRecordsFrom.AccessibleDescription = resources.GetString("labelRecordsFrom.AccessibleDescription");
			this.labelRecordsFrom.AccessibleName = resources.GetString("labelRecordsFrom.AccessibleName");
			this.labelRecordsFrom.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelRecordsFrom.Anchor")));
			this.labelRecordsFrom.AutoSize = ((bool)(resources.GetObject("labelRecordsFrom.AutoSize")));
			this.labelRecordsFrom.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelRecordsFrom.Dock")));
			this.labelRecordsFrom.Enabled = ((bool)(resources.GetObject("labelRecordsFrom.Enabled")));
			this.labelRecordsFrom.Font = ((System.Drawing.Font)(resources.GetObject("labelRecordsFrom.Font")));
			this.labelRecordsFrom.Image = ((System.Drawing.Image)(resources.GetObject("labelRecordsFrom.Image")));
			this.labelRecordsFrom.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsFrom.ImageAlign")));
			this.labelRecordsFrom.ImageIndex = ((int)(resources.GetObject("labelRecordsFrom.ImageIndex")));
			this.labelRecordsFrom.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelRecordsFrom.ImeMode")));
			this.labelRecordsFrom.Location = ((System.Drawing.Point)(resources.GetObject("labelRecordsFrom.Location")));
			this.labelRecordsFrom.Name = "labelRecordsFrom";
			this.labelRecordsFrom.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelRecordsFrom.RightToLeft")));
			this.labelRecordsFrom.Size = ((System.Drawing.Size)(resources.GetObject("labelRecordsFrom.Size")));
			this.labelRecordsFrom.TabIndex = ((int)(resources.GetObject("labelRecordsFrom.TabIndex")));
			this.labelRecordsFrom.Text = resources.GetString("labelRecordsFrom.Text");
			this.labelRecordsFrom.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelRecordsFrom.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelRecordsFrom, resources.GetString("labelRecordsFrom.ToolTip"));
			this.labelRecordsFrom.Visible = ((bool)(resources.GetObject("labelRecordsFrom.Visible")));
			// 
			// FFunctionDicho2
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
			this.Controls.Add(this.numericUpDownFrom);
			this.Controls.Add(this.numericUpDownTo);
			this.Controls.Add(this.labelRecordsTo);
			this.Controls.Add(this.labelRecordsFrom);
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
			this.Name = "FFunctionDicho2";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionDicho2_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFrom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTo)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		#region Déclarations des Handlers
		private void FFunctionDicho2_Load(object sender, System.EventArgs e)
		{
			// Every exit from the dialog ends this transaction: OK commits it and Cancel rolls it
			// back.
			m_variable.StartTransaction();
			
			// A run of another type makes this cast throw; a null run passes the cast and fails on
			// function.Var.
			SDBFunctionDicho2 function = (SDBFunctionDicho2)m_variable.run;
            // With no source variable yet, both spinners keep their designer default of 1.
            if (!string.IsNullOrEmpty(function.Var))
            {
		        // The text box shows the name followed by its title, and OK strips the title back
		        // off with VarNameWithoutTitle.
		        this.textBoxVar.Text = SDBFunction.VarNameAndTitle(function.Var, m_study);
				// From is set before To. If From exceeds the current To, the From handler first
				// raises To, and then To takes its stored value.
				this.numericUpDownFrom.Value = function.From;
				// NumericUpDown throws ArgumentOutOfRangeException for a stored value outside 1 to
				// 99999.
				this.numericUpDownTo.Value   = function.To;
            }
        }

        private void buttonVariable_Click(object sender, System.EventArgs e)
        {
			// Only multiple- and single-choice variables may be picked.
			ArrayList	autorized = new ArrayList();
			// The chooser receives this list as the set of variable types it will offer.
			autorized.Add(EVariableType.MULTIPLE);
			autorized.Add(EVariableType.SIMPLE);

			string 	id  = "";
			if ("" != this.textBoxVar.Text)
			{
				// The text box holds the name followed by the title, so only the name part is used
				// as the key.
				id = (SDBFunction.VarNameWithoutTitle(this.textBoxVar.Text));
			}

			FChooseVariable	fchooseVariable;
			// The chooser opens with a preselection only if that name still exists in the study.
			if ("" != id
				&& m_study.variablesHT.ContainsKey(id))
			{
				// Ouverture en mode sélection
				fchooseVariable = new FChooseVariable(m_variable, id, autorized, (int)EDimensionConstraint.MULTIPLE, (int)ELevelConstraint.SAME);
			}
			else
			{
				// Ouverture en mode ouvert
				fchooseVariable = new FChooseVariable(m_variable, autorized, (int)EDimensionConstraint.MULTIPLE, (int)ELevelConstraint.SAME);
			}

			// Only the first selected row is used, even if several are selected.
			if (DialogResult.OK == fchooseVariable.ShowDialog()
				&& 0 < fchooseVariable.listViewVariables.SelectedIndices.Count)
			{
				System.Windows.Forms.ListViewItem	item = fchooseVariable.listViewVariables.Items[fchooseVariable.listViewVariables.SelectedIndices[0]];
				// The box is read-only, so its text comes only from its resource default, Load, or
				// this assignment.
				this.textBoxVar.Text = fchooseVariable.GetVariableNameAndTitleWithoutOccurence(item);

				// Only choosing a variable counts as a change, so cancelling after editing just
				// the range asks no confirmation.
				m_modified = true;
	        }
        }

		private void numericUpDownFrom_ValueChanged(object sender, System.EventArgs e)
		{
			// Both handlers keep From <= To by raising To. Example: with From 5, setting To to 3
			// snaps it back to 5.
			if (this.numericUpDownFrom.Value > this.numericUpDownTo.Value) this.numericUpDownTo.Value = this.numericUpDownFrom.Value;
		}

		private void numericUpDownTo_ValueChanged(object sender, System.EventArgs e)
		{
			// Raising To here fires this handler again once; that second call finds From <= To and
			// stops, so the handlers cannot loop.
			if (this.numericUpDownFrom.Value > this.numericUpDownTo.Value) this.numericUpDownTo.Value = this.numericUpDownFrom.Value;
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// A new function replaces the old one. With no variable chosen, it is saved with no
			// Var and the default range.
			m_variable.run = SDBFunction.newFunction(EFunctionType.DICHO2, m_variable);

			if ("" != this.textBoxVar.Text)
			{
				((SDBFunctionDicho2)m_variable.run).Var  = SDBFunction.VarNameWithoutTitle(this.textBoxVar.Text);
                // The spinners are limited to 1 to 99999, so both values fit an int.
                int to   = (int)this.numericUpDownTo.Value;
                int from = (int)this.numericUpDownFrom.Value;
                ((SDBFunctionDicho2)m_variable.run).From = from;
                ((SDBFunctionDicho2)m_variable.run).To   = to;
			}
			else
			{
				// Both texts are looked up by key through FMain.message.
				string message = FMain.message("Warning.NoVariableChoosen");
				string title   = FMain.message("Warning.SaveAsIs");
				if (DialogResult.No == MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
				{
					// Resetting the result cancels the close that the OK button's DialogResult
					// would cause. The transaction stays open, so Cancel can still roll back the
					// replaced function.
					this.DialogResult=DialogResult.None;
                return;
				}
			}

			// The used-variable list is rebuilt from scratch, so a previously chosen variable no
			// longer counts.
			m_variable.VarsUsedHT.Clear();
			// Receives the text-box text as shown, name followed by title.
			m_variable.AddToVarsUsed(this.textBoxVar.Text);

			m_variable.Commit();
			this.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			// Closing by the title-bar box rolls back the transaction opened in Load; after OK
			// commits in its Click, which Mono runs after Closed; after Cancel none is left.
			if (DialogResult != DialogResult.OK)
				m_variable.Rollback();
			// The base call raises Closed only after any rollback has run.
			base.OnClosed(e);
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			string message = FMain.message("Warning.Quit.AskConfirmation");
			string title   = FMain.message("Warning.CancelModifications");
			// Confirmation is asked only when the variable was changed.
			if (m_modified
				&& DialogResult.No == MessageBox.Show(this, message, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning))
			{
				// Keeps the dialog open with the transaction still open, as in the OK path.
				this.DialogResult=DialogResult.None;
                return;
			}

			// Ends the transaction opened in Load without committing; OnClosed then skips its own
			// rollback because Cancel's DialogResult is Cancel rather than OK.
			m_variable.Rollback();
			this.Close();
		}
		#endregion
	}
}
