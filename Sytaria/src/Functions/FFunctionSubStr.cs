/*
 * Edits a substring function stored on a study variable: the text variable to cut from, the start
 * position and the length, with the last two each given as either another variable or a constant.
 * The constructor unwraps the variable. Load opens a transaction and fills the controls from the
 * existing function. OK builds a new function from the controls, rebuilds the list of used
 * variables and commits, while Cancel or any other close rolls back. The handlers share
 * m_transactionOpen so that only one of Commit or Rollback runs per transaction.
 */
using System.Drawing;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SDBListView;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class FFunctionSubStr : SDBListViewButtonEditorDlg
	{
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.ToolTip toolTipVar;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Set by each variable pick, spin-box click or variable text change, and read only by
		/// Cancel to decide whether to ask before discarding.
		/// </summary>
		private bool m_modified;
		/// <summary>
		/// True from Load until Commit or Rollback, so the Closing handler rolls back only a
		/// transaction that is still pending.
		/// </summary>
		private bool m_transactionOpen;
		private Sytaria.Study.SDBVariable m_variable;
		private System.Windows.Forms.Button buttonVarSubStr;
		private System.Windows.Forms.GroupBox groupBoxExtractStartPosition;
		private System.Windows.Forms.Label labelCstExtractStart;
		private System.Windows.Forms.TextBox textBoxVarExtractStart;
		private System.Windows.Forms.Button buttonVarExtractStart;
		private System.Windows.Forms.TextBox textBoxVarSubStr;
		private System.Windows.Forms.GroupBox groupBoxLength;
		private System.Windows.Forms.Label labelCstLength;
		private System.Windows.Forms.Button buttonVarLength;
		private System.Windows.Forms.NumericUpDown numericUpDownLength;
		private System.Windows.Forms.TextBox textBoxVarLength;
		private System.Windows.Forms.NumericUpDown numericUpDownExtractStart;
		private Sytaria.Study.SDBStudy m_study;

		/// <summary>
		/// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or a cast throws
		/// InvalidCastException. Closing is hooked so that closing the window directly still rolls
		/// back.
		/// </summary>
		public FFunctionSubStr(object	v)
		{
			this.InitializeComponent();
			this.Closing += new CancelEventHandler(this.FFunctionSubStr_Closing);
			SDBVariableDisplayWrapper w=(SDBVariableDisplayWrapper)v;
			this.m_variable = (Sytaria.Study.SDBVariable)w.data;
			this.m_study=this.m_variable.study;
		}


		/// <summary>
		///    Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		///    Required method for Designer support - do not modify
		///    the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionSubStr));
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.toolTipVar = new System.Windows.Forms.ToolTip(this.components);
			this.textBoxVarSubStr = new System.Windows.Forms.TextBox();
			this.buttonVarSubStr = new System.Windows.Forms.Button();
			this.groupBoxExtractStartPosition = new System.Windows.Forms.GroupBox();
			this.numericUpDownExtractStart = new System.Windows.Forms.NumericUpDown();
			this.labelCstExtractStart = new System.Windows.Forms.Label();
			this.textBoxVarExtractStart = new System.Windows.Forms.TextBox();
			this.buttonVarExtractStart = new System.Windows.Forms.Button();
			this.groupBoxLength = new System.Windows.Forms.GroupBox();
			this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
			this.labelCstLength = new System.Windows.Forms.Label();
			this.textBoxVarLength = new System.Windows.Forms.TextBox();
			this.buttonVarLength = new System.Windows.Forms.Button();
			this.groupBoxExtractStartPosition.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExtractStart)).BeginInit();
			this.groupBoxLength.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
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
			// textBoxVarSubStr
			// 
			this.textBoxVarSubStr.AccessibleDescription = resources.GetString("textBoxVarSubStr.AccessibleDescription");
			this.textBoxVarSubStr.AccessibleName = resources.GetString("textBoxVarSubStr.AccessibleName");
			this.textBoxVarSubStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarSubStr.Anchor")));
			this.textBoxVarSubStr.AutoSize = ((bool)(resources.GetObject("textBoxVarSubStr.AutoSize")));
			this.textBoxVarSubStr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarSubStr.BackgroundImage")));
			this.textBoxVarSubStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarSubStr.Dock")));
			this.textBoxVarSubStr.Enabled = ((bool)(resources.GetObject("textBoxVarSubStr.Enabled")));
			this.textBoxVarSubStr.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarSubStr.Font")));
			this.textBoxVarSubStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarSubStr.ImeMode")));
			this.textBoxVarSubStr.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarSubStr.Location")));
			this.textBoxVarSubStr.MaxLength = ((int)(resources.GetObject("textBoxVarSubStr.MaxLength")));
			this.textBoxVarSubStr.Multiline = ((bool)(resources.GetObject("textBoxVarSubStr.Multiline")));
			this.textBoxVarSubStr.Name = "textBoxVarSubStr";
			this.textBoxVarSubStr.PasswordChar = ((char)(resources.GetObject("textBoxVarSubStr.PasswordChar")));
			this.textBoxVarSubStr.ReadOnly = true;
			this.textBoxVarSubStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarSubStr.RightToLeft")));
			this.textBoxVarSubStr.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarSubStr.ScrollBars")));
			this.textBoxVarSubStr.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarSubStr.Size")));
			this.textBoxVarSubStr.TabIndex = ((int)(resources.GetObject("textBoxVarSubStr.TabIndex")));
			this.textBoxVarSubStr.Text = resources.GetString("textBoxVarSubStr.Text");
			this.textBoxVarSubStr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarSubStr.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarSubStr, resources.GetString("textBoxVarSubStr.ToolTip"));
			this.textBoxVarSubStr.Visible = ((bool)(resources.GetObject("textBoxVarSubStr.Visible")));
			this.textBoxVarSubStr.WordWrap = ((bool)(resources.GetObject("textBoxVarSubStr.WordWrap")));
			// 
			// buttonVarSubStr
			// 
			this.buttonVarSubStr.AccessibleDescription = resources.GetString("buttonVarSubStr.AccessibleDescription");
			this.buttonVarSubStr.AccessibleName = resources.GetString("buttonVarSubStr.AccessibleName");
			this.buttonVarSubStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarSubStr.Anchor")));
			this.buttonVarSubStr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarSubStr.BackgroundImage")));
			this.buttonVarSubStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarSubStr.Dock")));
			this.buttonVarSubStr.Enabled = ((bool)(resources.GetObject("buttonVarSubStr.Enabled")));
			this.buttonVarSubStr.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarSubStr.FlatStyle")));
			this.buttonVarSubStr.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarSubStr.Font")));
			this.buttonVarSubStr.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarSubStr.Image")));
			this.buttonVarSubStr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSubStr.ImageAlign")));
			this.buttonVarSubStr.ImageIndex = ((int)(resources.GetObject("buttonVarSubStr.ImageIndex")));
			this.buttonVarSubStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarSubStr.ImeMode")));
			this.buttonVarSubStr.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarSubStr.Location")));
			this.buttonVarSubStr.Name = "buttonVarSubStr";
			this.buttonVarSubStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarSubStr.RightToLeft")));
			this.buttonVarSubStr.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarSubStr.Size")));
			this.buttonVarSubStr.TabIndex = ((int)(resources.GetObject("buttonVarSubStr.TabIndex")));
			this.buttonVarSubStr.Text = resources.GetString("buttonVarSubStr.Text");
			this.buttonVarSubStr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarSubStr.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonVarSubStr, resources.GetString("buttonVarSubStr.ToolTip"));
			this.buttonVarSubStr.Visible = ((bool)(resources.GetObject("buttonVarSubStr.Visible")));
			this.buttonVarSubStr.Click += new System.EventHandler(this.buttonVarSubStr_Click);
			// 
			// groupBoxExtractStartPosition
			// 
			this.groupBoxExtractStartPosition.AccessibleDescription = resources.GetString("groupBoxExtractStartPosition.AccessibleDescription");
			this.groupBoxExtractStartPosition.AccessibleName = resources.GetString("groupBoxExtractStartPosition.AccessibleName");
			this.groupBoxExtractStartPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxExtractStartPosition.Anchor")));
			this.groupBoxExtractStartPosition.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxExtractStartPosition.BackgroundImage")));
			this.groupBoxExtractStartPosition.Controls.Add(this.numericUpDownExtractStart);
			this.groupBoxExtractStartPosition.Controls.Add(this.labelCstExtractStart);
			this.groupBoxExtractStartPosition.Controls.Add(this.textBoxVarExtractStart);
			this.groupBoxExtractStartPosition.Controls.Add(this.buttonVarExtractStart);
			this.groupBoxExtractStartPosition.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxExtractStartPosition.Dock")));
			this.groupBoxExtractStartPosition.Enabled = ((bool)(resources.GetObject("groupBoxExtractStartPosition.Enabled")));
			this.groupBoxExtractStartPosition.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxExtractStartPosition.Font")));
			this.groupBoxExtractStartPosition.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxExtractStartPosition.ImeMode")));
			this.groupBoxExtractStartPosition.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxExtractStartPosition.Location")));
			this.groupBoxExtractStartPosition.Name = "groupBoxExtractStartPosition";
			this.groupBoxExtractStartPosition.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxExtractStartPosition.RightToLeft")));
			this.groupBoxExtractStartPosition.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxExtractStartPosition.Size")));
			this.groupBoxExtractStartPosition.TabIndex = ((int)(resources.GetObject("groupBoxExtractStartPosition.TabIndex")));
			this.groupBoxExtractStartPosition.TabStop = false;
			this.groupBoxExtractStartPosition.Text = resources.GetString("groupBoxExtractStartPosition.Text");
			this.toolTipVar.SetToolTip(this.groupBoxExtractStartPosition, resources.GetString("groupBoxExtractStartPosition.ToolTip"));
			this.groupBoxExtractStartPosition.Visible = ((bool)(resources.GetObject("groupBoxExtractStartPosition.Visible")));
			// 
			// numericUpDownExtractStart
			// 
			this.numericUpDownExtractStart.AccessibleDescription = resources.GetString("numericUpDownExtractStart.AccessibleDescription");
			this.numericUpDownExtractStart.AccessibleName = resources.GetString("numericUpDownExtractStart.AccessibleName");
			this.numericUpDownExtractStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownExtractStart.Anchor")));
			this.numericUpDownExtractStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownExtractStart.Dock")));
			this.numericUpDownExtractStart.Enabled = ((bool)(resources.GetObject("numericUpDownExtractStart.Enabled")));
			this.numericUpDownExtractStart.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownExtractStart.Font")));
			this.numericUpDownExtractStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownExtractStart.ImeMode")));
			this.numericUpDownExtractStart.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownExtractStart.Location")));
			this.numericUpDownExtractStart.Maximum = new decimal(new int[] {
																			   1000000,
																			   0,
																			   0,
																			   0});
			this.numericUpDownExtractStart.Minimum = new decimal(new int[] {
																			   1,
																			   0,
																			   0,
																			   0});
			this.numericUpDownExtractStart.Name = "numericUpDownExtractStart";
			this.numericUpDownExtractStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownExtractStart.RightToLeft")));
			this.numericUpDownExtractStart.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownExtractStart.Size")));
			this.numericUpDownExtractStart.TabIndex = ((int)(resources.GetObject("numericUpDownExtractStart.TabIndex")));
			this.numericUpDownExtractStart.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownExtractStart.TextAlign")));
			this.numericUpDownExtractStart.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownExtractStart.ThousandsSeparator")));
			this.toolTipVar.SetToolTip(this.numericUpDownExtractStart, resources.GetString("numericUpDownExtractStart.ToolTip"));
			this.numericUpDownExtractStart.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownExtractStart.UpDownAlign")));
			this.numericUpDownExtractStart.Value = new decimal(new int[] {
																			 1,
																			 0,
																			 0,
																			 0});
			this.numericUpDownExtractStart.Visible = ((bool)(resources.GetObject("numericUpDownExtractStart.Visible")));
			this.numericUpDownExtractStart.MouseUp += new System.Windows.Forms.MouseEventHandler(this.numericUpDownExtractStart_MouseUp);
			// 
			// labelCstExtractStart
			// 
			this.labelCstExtractStart.AccessibleDescription = resources.GetString("labelCstExtractStart.AccessibleDescription");
			this.labelCstExtractStart.AccessibleName = resources.GetString("labelCstExtractStart.AccessibleName");
			this.labelCstExtractStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstExtractStart.Anchor")));
			this.labelCstExtractStart.AutoSize = ((bool)(resources.GetObject("labelCstExtractStart.AutoSize")));
			this.labelCstExtractStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstExtractStart.Dock")));
			this.labelCstExtractStart.Enabled = ((bool)(resources.GetObject("labelCstExtractStart.Enabled")));
			this.labelCstExtractStart.Font = ((System.Drawing.Font)(resources.GetObject("labelCstExtractStart.Font")));
			this.labelCstExtractStart.Image = ((System.Drawing.Image)(resources.GetObject("labelCstExtractStart.Image")));
			this.labelCstExtractStart.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstExtractStart.ImageAlign")));
			this.labelCstExtractStart.ImageIndex = ((int)(resources.GetObject("labelCstExtractStart.ImageIndex")));
			this.labelCstExtractStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstExtractStart.ImeMode")));
			this.labelCstExtractStart.Location = ((System.Drawing.Point)(resources.GetObject("labelCstExtractStart.Location")));
			this.labelCstExtractStart.Name = "labelCstExtractStart";
			this.labelCstExtractStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstExtractStart.RightToLeft")));
			this.labelCstExtractStart.Size = ((System.Drawing.Size)(resources.GetObject("labelCstExtractStart.Size")));
			this.labelCstExtractStart.TabIndex = ((int)(resources.GetObject("labelCstExtractStart.TabIndex")));
			this.labelCstExtractStart.Text = resources.GetString("labelCstExtractStart.Text");
			this.labelCstExtractStart.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstExtractStart.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelCstExtractStart, resources.GetString("labelCstExtractStart.ToolTip"));
			this.labelCstExtractStart.Visible = ((bool)(resources.GetObject("labelCstExtractStart.Visible")));
			// 
			// textBoxVarExtractStart
			// 
			this.textBoxVarExtractStart.AccessibleDescription = resources.GetString("textBoxVarExtractStart.AccessibleDescription");
			this.textBoxVarExtractStart.AccessibleName = resources.GetString("textBoxVarExtractStart.AccessibleName");
			this.textBoxVarExtractStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarExtractStart.Anchor")));
			this.textBoxVarExtractStart.AutoSize = ((bool)(resources.GetObject("textBoxVarExtractStart.AutoSize")));
			this.textBoxVarExtractStart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarExtractStart.BackgroundImage")));
			this.textBoxVarExtractStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarExtractStart.Dock")));
			this.textBoxVarExtractStart.Enabled = ((bool)(resources.GetObject("textBoxVarExtractStart.Enabled")));
			this.textBoxVarExtractStart.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarExtractStart.Font")));
			this.textBoxVarExtractStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarExtractStart.ImeMode")));
			this.textBoxVarExtractStart.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarExtractStart.Location")));
			this.textBoxVarExtractStart.MaxLength = ((int)(resources.GetObject("textBoxVarExtractStart.MaxLength")));
			this.textBoxVarExtractStart.Multiline = ((bool)(resources.GetObject("textBoxVarExtractStart.Multiline")));
			this.textBoxVarExtractStart.Name = "textBoxVarExtractStart";
			this.textBoxVarExtractStart.PasswordChar = ((char)(resources.GetObject("textBoxVarExtractStart.PasswordChar")));
			this.textBoxVarExtractStart.ReadOnly = true;
			this.textBoxVarExtractStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarExtractStart.RightToLeft")));
			this.textBoxVarExtractStart.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarExtractStart.ScrollBars")));
			this.textBoxVarExtractStart.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarExtractStart.Size")));
			this.textBoxVarExtractStart.TabIndex = ((int)(resources.GetObject("textBoxVarExtractStart.TabIndex")));
			this.textBoxVarExtractStart.Text = resources.GetString("textBoxVarExtractStart.Text");
			this.textBoxVarExtractStart.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarExtractStart.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarExtractStart, resources.GetString("textBoxVarExtractStart.ToolTip"));
			this.textBoxVarExtractStart.Visible = ((bool)(resources.GetObject("textBoxVarExtractStart.Visible")));
			this.textBoxVarExtractStart.WordWrap = ((bool)(resources.GetObject("textBoxVarExtractStart.WordWrap")));
			this.textBoxVarExtractStart.TextChanged += new System.EventHandler(this.textBoxVarExtractStart_TextChanged);
			// 
			// buttonVarExtractStart
			// 
			this.buttonVarExtractStart.AccessibleDescription = resources.GetString("buttonVarExtractStart.AccessibleDescription");
			this.buttonVarExtractStart.AccessibleName = resources.GetString("buttonVarExtractStart.AccessibleName");
			this.buttonVarExtractStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarExtractStart.Anchor")));
			this.buttonVarExtractStart.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarExtractStart.BackgroundImage")));
			this.buttonVarExtractStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarExtractStart.Dock")));
			this.buttonVarExtractStart.Enabled = ((bool)(resources.GetObject("buttonVarExtractStart.Enabled")));
			this.buttonVarExtractStart.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarExtractStart.FlatStyle")));
			this.buttonVarExtractStart.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarExtractStart.Font")));
			this.buttonVarExtractStart.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarExtractStart.Image")));
			this.buttonVarExtractStart.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarExtractStart.ImageAlign")));
			this.buttonVarExtractStart.ImageIndex = ((int)(resources.GetObject("buttonVarExtractStart.ImageIndex")));
			this.buttonVarExtractStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarExtractStart.ImeMode")));
			this.buttonVarExtractStart.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarExtractStart.Location")));
			this.buttonVarExtractStart.Name = "buttonVarExtractStart";
			this.buttonVarExtractStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarExtractStart.RightToLeft")));
			this.buttonVarExtractStart.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarExtractStart.Size")));
			this.buttonVarExtractStart.TabIndex = ((int)(resources.GetObject("buttonVarExtractStart.TabIndex")));
			this.buttonVarExtractStart.Text = resources.GetString("buttonVarExtractStart.Text");
			this.buttonVarExtractStart.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarExtractStart.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonVarExtractStart, resources.GetString("buttonVarExtractStart.ToolTip"));
			this.buttonVarExtractStart.Visible = ((bool)(resources.GetObject("buttonVarExtractStart.Visible")));
			this.buttonVarExtractStart.Click += new System.EventHandler(this.buttonVarExtractStart_Click);
			// 
			// groupBoxLength
			// 
			this.groupBoxLength.AccessibleDescription = resources.GetString("groupBoxLength.AccessibleDescription");
			this.groupBoxLength.AccessibleName = resources.GetString("groupBoxLength.AccessibleName");
			this.groupBoxLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxLength.Anchor")));
			this.groupBoxLength.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxLength.BackgroundImage")));
			this.groupBoxLength.Controls.Add(this.numericUpDownLength);
			this.groupBoxLength.Controls.Add(this.labelCstLength);
			this.groupBoxLength.Controls.Add(this.textBoxVarLength);
			this.groupBoxLength.Controls.Add(this.buttonVarLength);
			this.groupBoxLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxLength.Dock")));
			this.groupBoxLength.Enabled = ((bool)(resources.GetObject("groupBoxLength.Enabled")));
			this.groupBoxLength.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxLength.Font")));
			this.groupBoxLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxLength.ImeMode")));
			this.groupBoxLength.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxLength.Location")));
			this.groupBoxLength.Name = "groupBoxLength";
			this.groupBoxLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxLength.RightToLeft")));
			this.groupBoxLength.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxLength.Size")));
			this.groupBoxLength.TabIndex = ((int)(resources.GetObject("groupBoxLength.TabIndex")));
			this.groupBoxLength.TabStop = false;
			this.groupBoxLength.Text = resources.GetString("groupBoxLength.Text");
			this.toolTipVar.SetToolTip(this.groupBoxLength, resources.GetString("groupBoxLength.ToolTip"));
			this.groupBoxLength.Visible = ((bool)(resources.GetObject("groupBoxLength.Visible")));
			// 
			// numericUpDownLength
			// 
			this.numericUpDownLength.AccessibleDescription = resources.GetString("numericUpDownLength.AccessibleDescription");
			this.numericUpDownLength.AccessibleName = resources.GetString("numericUpDownLength.AccessibleName");
			this.numericUpDownLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("numericUpDownLength.Anchor")));
			this.numericUpDownLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("numericUpDownLength.Dock")));
			this.numericUpDownLength.Enabled = ((bool)(resources.GetObject("numericUpDownLength.Enabled")));
			this.numericUpDownLength.Font = ((System.Drawing.Font)(resources.GetObject("numericUpDownLength.Font")));
			this.numericUpDownLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("numericUpDownLength.ImeMode")));
			this.numericUpDownLength.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownLength.Location")));
			this.numericUpDownLength.Maximum = new decimal(new int[] {
																		 1000000,
																		 0,
																		 0,
																		 0});
			this.numericUpDownLength.Minimum = new decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.numericUpDownLength.Name = "numericUpDownLength";
			this.numericUpDownLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("numericUpDownLength.RightToLeft")));
			this.numericUpDownLength.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownLength.Size")));
			this.numericUpDownLength.TabIndex = ((int)(resources.GetObject("numericUpDownLength.TabIndex")));
			this.numericUpDownLength.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("numericUpDownLength.TextAlign")));
			this.numericUpDownLength.ThousandsSeparator = ((bool)(resources.GetObject("numericUpDownLength.ThousandsSeparator")));
			this.toolTipVar.SetToolTip(this.numericUpDownLength, resources.GetString("numericUpDownLength.ToolTip"));
			this.numericUpDownLength.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("numericUpDownLength.UpDownAlign")));
			this.numericUpDownLength.Value = new decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.numericUpDownLength.Visible = ((bool)(resources.GetObject("numericUpDownLength.Visible")));
			this.numericUpDownLength.MouseUp += new System.Windows.Forms.MouseEventHandler(this.numericUpDownLength_MouseUp);
			// 
			// labelCstLength
			// 
			this.labelCstLength.AccessibleDescription = resources.GetString("labelCstLength.AccessibleDescription");
			this.labelCstLength.AccessibleName = resources.GetString("labelCstLength.AccessibleName");
			this.labelCstLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelCstLength.Anchor")));
			this.labelCstLength.AutoSize = ((bool)(resources.GetObject("labelCstLength.AutoSize")));
			this.labelCstLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelCstLength.Dock")));
			this.labelCstLength.Enabled = ((bool)(resources.GetObject("labelCstLength.Enabled")));
			this.labelCstLength.Font = ((System.Drawing.Font)(resources.GetObject("labelCstLength.Font")));
			this.labelCstLength.Image = ((System.Drawing.Image)(resources.GetObject("labelCstLength.Image")));
			this.labelCstLength.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstLength.ImageAlign")));
			this.labelCstLength.ImageIndex = ((int)(resources.GetObject("labelCstLength.ImageIndex")));
			this.labelCstLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelCstLength.ImeMode")));
			this.labelCstLength.Location = ((System.Drawing.Point)(resources.GetObject("labelCstLength.Location")));
			this.labelCstLength.Name = "labelCstLength";
			this.labelCstLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelCstLength.RightToLeft")));
			this.labelCstLength.Size = ((System.Drawing.Size)(resources.GetObject("labelCstLength.Size")));
			this.labelCstLength.TabIndex = ((int)(resources.GetObject("labelCstLength.TabIndex")));
			this.labelCstLength.Text = resources.GetString("labelCstLength.Text");
			this.labelCstLength.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelCstLength.TextAlign")));
			this.toolTipVar.SetToolTip(this.labelCstLength, resources.GetString("labelCstLength.ToolTip"));
			this.labelCstLength.Visible = ((bool)(resources.GetObject("labelCstLength.Visible")));
			// 
			// textBoxVarLength
			// 
			this.textBoxVarLength.AccessibleDescription = resources.GetString("textBoxVarLength.AccessibleDescription");
			this.textBoxVarLength.AccessibleName = resources.GetString("textBoxVarLength.AccessibleName");
			this.textBoxVarLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxVarLength.Anchor")));
			this.textBoxVarLength.AutoSize = ((bool)(resources.GetObject("textBoxVarLength.AutoSize")));
			this.textBoxVarLength.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxVarLength.BackgroundImage")));
			this.textBoxVarLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxVarLength.Dock")));
			this.textBoxVarLength.Enabled = ((bool)(resources.GetObject("textBoxVarLength.Enabled")));
			this.textBoxVarLength.Font = ((System.Drawing.Font)(resources.GetObject("textBoxVarLength.Font")));
			this.textBoxVarLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxVarLength.ImeMode")));
			this.textBoxVarLength.Location = ((System.Drawing.Point)(resources.GetObject("textBoxVarLength.Location")));
			this.textBoxVarLength.MaxLength = ((int)(resources.GetObject("textBoxVarLength.MaxLength")));
			this.textBoxVarLength.Multiline = ((bool)(resources.GetObject("textBoxVarLength.Multiline")));
			this.textBoxVarLength.Name = "textBoxVarLength";
			this.textBoxVarLength.PasswordChar = ((char)(resources.GetObject("textBoxVarLength.PasswordChar")));
			this.textBoxVarLength.ReadOnly = true;
			this.textBoxVarLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxVarLength.RightToLeft")));
			this.textBoxVarLength.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxVarLength.ScrollBars")));
			this.textBoxVarLength.Size = ((System.Drawing.Size)(resources.GetObject("textBoxVarLength.Size")));
			this.textBoxVarLength.TabIndex = ((int)(resources.GetObject("textBoxVarLength.TabIndex")));
			this.textBoxVarLength.Text = resources.GetString("textBoxVarLength.Text");
			this.textBoxVarLength.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxVarLength.TextAlign")));
			this.toolTipVar.SetToolTip(this.textBoxVarLength, resources.GetString("textBoxVarLength.ToolTip"));
			this.textBoxVarLength.Visible = ((bool)(resources.GetObject("textBoxVarLength.Visible")));
			this.textBoxVarLength.WordWrap = ((bool)(resources.GetObject("textBoxVarLength.WordWrap")));
			this.textBoxVarLength.TextChanged += new System.EventHandler(this.textBoxVarLength_TextChanged);
			// 
			// buttonVarLength
			// 
			this.buttonVarLength.AccessibleDescription = resources.GetString("buttonVarLength.AccessibleDescription");
			this.buttonVarLength.AccessibleName = resources.GetString("buttonVarLength.AccessibleName");
			this.buttonVarLength.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVarLength.Anchor")));
			this.buttonVarLength.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVarLength.BackgroundImage")));
			this.buttonVarLength.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVarLength.Dock")));
			this.buttonVarLength.Enabled = ((bool)(resources.GetObject("buttonVarLength.Enabled")));
			this.buttonVarLength.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVarLength.FlatStyle")));
			this.buttonVarLength.Font = ((System.Drawing.Font)(resources.GetObject("buttonVarLength.Font")));
			this.buttonVarLength.Image = ((System.Drawing.Image)(resources.GetObject("buttonVarLength.Image")));
			this.buttonVarLength.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarLength.ImageAlign")));
			this.buttonVarLength.ImageIndex = ((int)(resources.GetObject("buttonVarLength.ImageIndex")));
			this.buttonVarLength.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVarLength.ImeMode")));
			this.buttonVarLength.Location = ((System.Drawing.Point)(resources.GetObject("buttonVarLength.Location")));
			this.buttonVarLength.Name = "buttonVarLength";
			this.buttonVarLength.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVarLength.RightToLeft")));
			this.buttonVarLength.Size = ((System.Drawing.Size)(resources.GetObject("buttonVarLength.Size")));
			this.buttonVarLength.TabIndex = ((int)(resources.GetObject("buttonVarLength.TabIndex")));
			this.buttonVarLength.Text = resources.GetString("buttonVarLength.Text");
			this.buttonVarLength.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVarLength.TextAlign")));
			this.toolTipVar.SetToolTip(this.buttonVarLength, resources.GetString("buttonVarLength.ToolTip"));
			this.buttonVarLength.Visible = ((bool)(resources.GetObject("buttonVarLength.Visible")));
			this.buttonVarLength.Click += new System.EventHandler(this.buttonVarLength_Click);
			// 
			// FFunctionSubStr
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.groupBoxLength);
			this.Controls.Add(this.groupBoxExtractStartPosition);
			this.Controls.Add(this.textBoxVarSubStr);
			this.Controls.Add(this.buttonVarSubStr);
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
			this.Name = "FFunctionSubStr";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Load += new System.EventHandler(this.FFunctionSubStr_Load);
			this.groupBoxExtractStartPosition.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownExtractStart)).EndInit();
			this.groupBoxLength.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion


		private void FFunctionSubStr_Load(object sender, System.EventArgs e)
		{
			// Opens a transaction on the variable. It is closed either by Commit in buttonOk_Click
			// or by Rollback in buttonCancel_Click or FFunctionSubStr_Closing, so every path out of
			// the dialog reaches one of them.
			m_variable.StartTransaction();
			// Opens the transaction, which buttonOk_Click closes with Commit and
			// buttonCancel_Click or FFunctionSubStr_Closing close with Rollback.
			m_transactionOpen=true;
			String varName=((SDBFunctionSubStr)m_variable.run).VarSubStr;
			// A null or empty name means no source variable was chosen, and the box keeps its
			// designer text.
			if (varName!=null && varName!="")
			{
				textBoxVarSubStr.Text=SDBFunction.VarNameAndTitle(varName,m_study);
			}
			varName=((SDBFunctionSubStr)m_variable.run).VarExtractStart;
			if (varName!=null && varName!="")
			{
				textBoxVarExtractStart.Text=SDBFunction.VarNameAndTitle(varName,m_study);
				// A stored variable takes precedence, so the constant spin box is locked and keeps
				// its default of 1.
				numericUpDownExtractStart.ReadOnly=true;
			}
			else
			{
				// NumericUpDown.Value throws ArgumentOutOfRangeException outside the designer
				// range 1 to 1000000. A stored constant of 0, for example, fails here.
				numericUpDownExtractStart.Value=((SDBFunctionSubStr)m_variable.run).CstExtractStart;
			}
			varName=((SDBFunctionSubStr)m_variable.run).VarLength;
			if (varName!=null && varName!="")
			{
				textBoxVarLength.Text=SDBFunction.VarNameAndTitle(varName,m_study);
				numericUpDownLength.ReadOnly=true;
			}
			else
			{
				numericUpDownLength.Value=((SDBFunctionSubStr)m_variable.run).CstLength;
			}
		}
		/// <summary>
		/// Lets the user pick the source variable, restricted to TEXT variables. If the name in the
		/// box still exists in the study's variablesHT, the chooser opens with it preselected.
		/// </summary>
		private void buttonVarSubStr_Click(object sender, System.EventArgs e)
		{
			ArrayList possibleVariableTypes=new ArrayList();
			possibleVariableTypes.Add(EVariableType.TEXT);
			string currentName="";
			// The box shows name and title together, so the title is stripped to get the key used
			// for the lookup below.
			if ("" != this.textBoxVarSubStr.Text) currentName=SDBFunction.VarNameWithoutTitle(this.textBoxVarSubStr.Text);
			FChooseVariable dialogChooseVariable;
			if ((""!=currentName) && (this.m_study.variablesHT.ContainsKey(currentName)))
			{
				dialogChooseVariable=new FChooseVariable(m_variable,currentName,possibleVariableTypes,(int)EDimensionConstraint.COMPATIBLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				dialogChooseVariable=new FChooseVariable(m_variable,possibleVariableTypes,(int)EDimensionConstraint.COMPATIBLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}

			if (dialogChooseVariable.ShowDialog() == DialogResult.OK)
			{
				if (dialogChooseVariable.listViewVariables.SelectedIndices.Count>0)
				{
					ListViewItem lvi=dialogChooseVariable.listViewVariables.Items[dialogChooseVariable.listViewVariables.SelectedIndices[0]];
					//check if more than one dimension
					if (dialogChooseVariable.IsMoreThanOneDimension(lvi) && m_variable.dimension==1)
					{
						SDBMessages.DisplayWarningOk("Warning","Warning.Only1DimensionAllowed",null);
					}
					else
					{
						// One-dimensional variables keep the occurrence part of the chosen name,
						// and other variables store it without the occurrence.
						if (1==m_variable.dimension)
						{
							this.textBoxVarSubStr.Text=dialogChooseVariable.GetVariableNameAndTitle(lvi);
						}
						else
						{
							this.textBoxVarSubStr.Text=dialogChooseVariable.GetVariableNameAndTitleWithoutOccurence(lvi);
						}
						m_modified=true;
					}
				}
			}
		}
 
		/// <summary>
		/// Picks a SIMPLE, single-dimension variable for the start position. Setting the box text
		/// fires textBoxVarExtractStart_TextChanged, which locks the constant and resets it to 1.
		/// </summary>
		private void buttonVarExtractStart_Click(object sender, System.EventArgs e)
		{
			ArrayList possibleVariableTypes=new ArrayList();
			possibleVariableTypes.Add(EVariableType.SIMPLE);
			string currentName="";
			if ("" != this.textBoxVarExtractStart.Text) currentName=SDBFunction.VarNameWithoutTitle(this.textBoxVarExtractStart.Text);
			FChooseVariable dialogChooseVariable;
			if ((""!=currentName) && (this.m_study.variablesHT.ContainsKey(currentName)))
			{
				dialogChooseVariable=new FChooseVariable(m_variable,currentName,possibleVariableTypes,(int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				dialogChooseVariable=new FChooseVariable(m_variable,possibleVariableTypes,(int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}

			if (dialogChooseVariable.ShowDialog() == DialogResult.OK)
			{
				if (dialogChooseVariable.listViewVariables.SelectedIndices.Count>0)
				{
					ListViewItem lvi=dialogChooseVariable.listViewVariables.Items[dialogChooseVariable.listViewVariables.SelectedIndices[0]];
					//check if more than one dimension
					if (dialogChooseVariable.IsMoreThanOneDimension(lvi) && m_variable.dimension==1)
					{
						SDBMessages.DisplayWarningOk("Warning","Warning.Only1DimensionAllowed",null);
					}
					else
					{
						string vname=SDBFunction.VarNameWithoutTitle(dialogChooseVariable.GetVariableNameWithoutDimension(lvi));
						// The result of GetVariable is discarded, so this line has no effect on
						// the dialog state.
						m_variable.study.GetVariable(vname);
						this.textBoxVarExtractStart.Text=dialogChooseVariable.GetVariableNameAndTitle(lvi);
						m_modified=true;
					}
				}
			}
		}

		/// <summary>
		/// Same flow as the start-position picker, applied to the length parameter and its
		/// controls.
		/// </summary>
		private void buttonVarLength_Click(object sender, System.EventArgs e)
		{
			ArrayList possibleVariableTypes=new ArrayList();
			possibleVariableTypes.Add(EVariableType.SIMPLE);
			string currentName="";
			if ("" != this.textBoxVarLength.Text) currentName=SDBFunction.VarNameWithoutTitle(this.textBoxVarLength.Text);
			FChooseVariable dialogChooseVariable;
			if ((""!=currentName) && (this.m_study.variablesHT.ContainsKey(currentName)))
			{
				dialogChooseVariable=new FChooseVariable(m_variable,currentName,possibleVariableTypes,(int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}
			else
			{
				dialogChooseVariable=new FChooseVariable(m_variable,possibleVariableTypes,(int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
			}

			if (dialogChooseVariable.ShowDialog() == DialogResult.OK)
			{
				if (dialogChooseVariable.listViewVariables.SelectedIndices.Count>0)
				{
					ListViewItem lvi=dialogChooseVariable.listViewVariables.Items[dialogChooseVariable.listViewVariables.SelectedIndices[0]];
					//check if more than one dimension
					if (dialogChooseVariable.IsMoreThanOneDimension(lvi) && m_variable.dimension==1)
					{
						SDBMessages.DisplayWarningOk("Warning","Warning.Only1DimensionAllowed",null);
					}
					else
					{
						string vname=SDBFunction.VarNameWithoutTitle(dialogChooseVariable.GetVariableNameWithoutDimension(lvi));
						m_variable.study.GetVariable(vname);
						this.textBoxVarLength.Text=dialogChooseVariable.GetVariableNameAndTitle(lvi);
						m_modified=true;
					}
				}
			}
		}


		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// The function is replaced before any check. If the user aborts below, the half-filled
			// function stays on the variable inside the still-open transaction.
			m_variable.run=SDBFunction.newFunction(EFunctionType.SUBSTR,m_variable);

			if ("" != this.textBoxVarSubStr.Text)
			{
				((SDBFunctionSubStr)m_variable.run).VarSubStr=SDBFunction.VarNameWithoutTitleOccurOK(this.textBoxVarSubStr.Text);
			}
			else
			{
				// With no source variable, a Yes saves anyway. A No sets DialogResult to None,
				// which keeps the OK button from closing the form and skips the commit.
				String	message=FMain.message("Warning.NoVariableChoosen");
				String	title=FMain.message("Warning.SaveAsIs");
				if (MessageBox.Show(this,message,title,
					MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.No)
				{
					this.DialogResult=DialogResult.None;
					return;
				}
			}
			if ("" != this.textBoxVarExtractStart.Text)
			{
				((SDBFunctionSubStr)m_variable.run).VarExtractStart=SDBFunction.VarNameWithoutTitleOccurOK(this.textBoxVarExtractStart.Text);
			}
			else
			{
				// When no variable is chosen, the spin-box value is stored as the constant. Its
				// minimum of 1 normally keeps it off zero, which would lead to the prompt in the
				// else branch.
				if (this.numericUpDownExtractStart.Value!=0)
				{
					((SDBFunctionSubStr)m_variable.run).CstExtractStart=(int)this.numericUpDownExtractStart.Value;
				}
				else
				{
					String	message=FMain.message("Warning.NoExtractStartVariableOrConstChoosen");
					String	title=FMain.message("Warning.SaveAsIs");
					if (MessageBox.Show(this,message,title,
						MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.No)
					{
						this.DialogResult=DialogResult.None;
						return;
					}
				}
			}
			if ("" != this.textBoxVarLength.Text)
			{
				((SDBFunctionSubStr)m_variable.run).VarLength=SDBFunction.VarNameWithoutTitleOccurOK(this.textBoxVarLength.Text);
			}
			else
			{
				if (this.numericUpDownExtractStart.Value!=0)
				{
					((SDBFunctionSubStr)m_variable.run).CstLength=(int)this.numericUpDownLength.Value;
				}
				else
				{
					String	message=FMain.message("Warning.NoLengthVariableOrConstChoosen");
					String	title=FMain.message("Warning.SaveAsIs");
					if (MessageBox.Show(this,message,title,
						MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.No)
					{
						this.DialogResult=DialogResult.None;
						return;
					}
				}
			}
			
			// The used-variable table is cleared and refilled from all three boxes, including
			// empty ones, so that references from earlier edits are dropped.
			m_variable.VarsUsedHT.Clear();
			m_variable.AddToVarsUsed(this.textBoxVarSubStr.Text);
			m_variable.AddToVarsUsed(this.textBoxVarExtractStart.Text);
			m_variable.AddToVarsUsed(this.textBoxVarLength.Text);
			
			m_variable.Commit();
			// Clearing the flag before Close stops FFunctionSubStr_Closing from rolling back the
			// committed transaction.
			m_transactionOpen=false;
			this.Close();
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			String	message=FMain.message("Warning.Quit.AskConfirmation");
			String	title=FMain.message("Warning.CancelModifications");
			// The confirmation appears only after a change. Answering No keeps the dialog open
			// with the transaction still pending.
			if (m_modified && MessageBox.Show(this,message,title,
				MessageBoxButtons.YesNo,MessageBoxIcon.Warning)==DialogResult.No)
			{
				this.DialogResult=DialogResult.None;
				return;
			}
			this.m_variable.Rollback();
			// Cleared before Close so the Closing handler does not call Rollback a second time.
			m_transactionOpen=false;
			this.Close();
		}

		/// <summary>
		/// Clicking the start spin box switches the parameter to a constant. Clearing the text
		/// fires TextChanged, which leaves the spin box unlocked because the text is empty.
		/// </summary>
		private void numericUpDownExtractStart_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.textBoxVarExtractStart.Text="";
			this.numericUpDownExtractStart.ReadOnly=false;
			m_modified=true;
		}

		/// <summary>
		/// Any non-empty text locks the constant and resets it to 1. This also runs when Load fills
		/// the box, so m_modified becomes true before any user edit.
		/// </summary>
		private void textBoxVarExtractStart_TextChanged(object sender, System.EventArgs e)
		{
			if (this.textBoxVarExtractStart.Text!="")
			{
				numericUpDownExtractStart.ReadOnly=true;
				numericUpDownExtractStart.Value=1;
			}
			m_modified=true;
		}

		/// <summary>
		/// Mirror of numericUpDownExtractStart_MouseUp for the length parameter.
		/// </summary>
		private void numericUpDownLength_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.textBoxVarLength.Text="";
			this.numericUpDownLength.ReadOnly=false;
			m_modified=true;
		}

		/// <summary>
		/// Mirror of textBoxVarExtractStart_TextChanged for the length parameter.
		/// </summary>
		private void textBoxVarLength_TextChanged(object sender, System.EventArgs e)
		{
			if (this.textBoxVarLength.Text!="")
			{
				numericUpDownLength.ReadOnly=true;
				numericUpDownLength.Value=1;
			}
			m_modified=true;
		}

		private void FFunctionSubStr_Closing(object sender, CancelEventArgs e)
		{
			// Catches every close that is not an OK commit, such as the title-bar close button,
			// and rolls back a transaction that is still open.
			if (m_transactionOpen && DialogResult != DialogResult.OK)
			{
				m_variable.Rollback();
				m_transactionOpen=false;
			}
		}

	}
}
