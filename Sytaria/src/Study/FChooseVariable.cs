/*
 * Shows the variables of a study in a filterable list view and lets the user pick one in a small
 * tool window that stays on top. The constructors take a variable whose study feeds the list, the
 * accepted types and a dimension constraint, and optionally a level constraint and a name to
 * preselect. On load these values go to the list view's Reload and LoadFilters, and the first row
 * with a matching name is selected. OK, Enter and double-click close the form with
 * DialogResult.OK; Cancel and Escape close it with Cancel. The public helpers turn a list item
 * into display text.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;


namespace Sytaria.Study
{
	/// <summary>
	/// Dialog for choosing a variable.
	/// </summary>
	public class FChooseVariable  : SDBListViewButtonEditorDlg
	{                      
		/// <summary>
		/// Public, so code outside the form can reach the list and its selected items.
		/// </summary>
		public Sytaria.Functions.SDBListViewChooseVariables 
									        listViewVariables;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH1;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH2;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH3;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH4;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH5;
		private System.Windows.Forms.Button       buttonVariablesToolbarShowAll;
		private System.Windows.Forms.Panel		  panelVariablesList;
		private System.Windows.Forms.TabPage      tabPageVariables;
		private System.Windows.Forms.Panel        panelVariables;
		private System.Windows.Forms.Button       buttonCancel;
		private System.Windows.Forms.Button       buttonOk;
		private System.Windows.Forms.TabControl   tabControl;

		private SDBVariable m_variable;
		private string m_varName = "";
		/// <summary>
		/// Every constructor replaces this initial list with the caller's argument.
		/// </summary>
		private ArrayList m_typesOK = new ArrayList();
		private int  m_dimensionConstraint = 1;
		/// <summary>
		/// Stays 0 when a constructor without a level constraint is used, and is then passed as 0
		/// to Reload and ResetFilters.
		/// </summary>
		private int m_levelConstraint;

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FChooseVariable));
			this.panelVariablesList = new System.Windows.Forms.Panel();
			this.listViewVariables = new Sytaria.Functions.SDBListViewChooseVariables();
			this.VariablesToolBarCH1 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH2 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH3 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH4 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH5 = new System.Windows.Forms.ColumnHeader();
			this.buttonVariablesToolbarShowAll = new System.Windows.Forms.Button();
			this.panelVariables = new System.Windows.Forms.Panel();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageVariables = new System.Windows.Forms.TabPage();
			this.panelVariablesList.SuspendLayout();
			this.panelVariables.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageVariables.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelVariablesList
			// 
			this.panelVariablesList.AccessibleDescription = resources.GetString("panelVariablesList.AccessibleDescription");
			this.panelVariablesList.AccessibleName = resources.GetString("panelVariablesList.AccessibleName");
			this.panelVariablesList.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelVariablesList.Anchor")));
			this.panelVariablesList.AutoScroll = ((bool)(resources.GetObject("panelVariablesList.AutoScroll")));
			this.panelVariablesList.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelVariablesList.AutoScrollMargin")));
			this.panelVariablesList.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelVariablesList.AutoScrollMinSize")));
			this.panelVariablesList.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelVariablesList.BackgroundImage")));
			this.panelVariablesList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelVariablesList.Controls.Add(this.listViewVariables);
			this.panelVariablesList.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelVariablesList.Dock")));
			this.panelVariablesList.Enabled = ((bool)(resources.GetObject("panelVariablesList.Enabled")));
			this.panelVariablesList.Font = ((System.Drawing.Font)(resources.GetObject("panelVariablesList.Font")));
			this.panelVariablesList.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelVariablesList.ImeMode")));
			this.panelVariablesList.Location = ((System.Drawing.Point)(resources.GetObject("panelVariablesList.Location")));
			this.panelVariablesList.Name = "panelVariablesList";
			this.panelVariablesList.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelVariablesList.RightToLeft")));
			this.panelVariablesList.Size = ((System.Drawing.Size)(resources.GetObject("panelVariablesList.Size")));
			this.panelVariablesList.TabIndex = ((int)(resources.GetObject("panelVariablesList.TabIndex")));
			this.panelVariablesList.Text = resources.GetString("panelVariablesList.Text");
			this.panelVariablesList.Visible = ((bool)(resources.GetObject("panelVariablesList.Visible")));
			// 
			// listViewVariables
			// 
			this.listViewVariables.AccessibleDescription = resources.GetString("listViewVariables.AccessibleDescription");
			this.listViewVariables.AccessibleName = resources.GetString("listViewVariables.AccessibleName");
			this.listViewVariables.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewVariables.Alignment")));
			this.listViewVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewVariables.Anchor")));
			this.listViewVariables.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewVariables.BackgroundImage")));
			this.listViewVariables.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								this.VariablesToolBarCH1,
																								this.VariablesToolBarCH2,
																								this.VariablesToolBarCH3,
																								this.VariablesToolBarCH4,
																								this.VariablesToolBarCH5});
			this.listViewVariables.DeleteTagEvent = null;
			this.listViewVariables.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewVariables.Dock")));
			this.listViewVariables.Enabled = ((bool)(resources.GetObject("listViewVariables.Enabled")));
			this.listViewVariables.Find = null;
			this.listViewVariables.Font = ((System.Drawing.Font)(resources.GetObject("listViewVariables.Font")));
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.HideSelection = false;
			this.listViewVariables.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewVariables.ImeMode")));
			this.listViewVariables.LabelWrap = ((bool)(resources.GetObject("listViewVariables.LabelWrap")));
			this.listViewVariables.Location = ((System.Drawing.Point)(resources.GetObject("listViewVariables.Location")));
			this.listViewVariables.MeasureItem = null;
			this.listViewVariables.MultiSelect = false;
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.NewTagEvent = null;
			this.listViewVariables.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewVariables.RightToLeft")));
			this.listViewVariables.selectedColumn = -1;
			this.listViewVariables.Size = ((System.Drawing.Size)(resources.GetObject("listViewVariables.Size")));
			this.listViewVariables.study = null;
			this.listViewVariables.TabIndex = ((int)(resources.GetObject("listViewVariables.TabIndex")));
			this.listViewVariables.Text = resources.GetString("listViewVariables.Text");
			this.listViewVariables.View = System.Windows.Forms.View.Details;
			this.listViewVariables.Visible = ((bool)(resources.GetObject("listViewVariables.Visible")));
			this.listViewVariables.DoubleClick += new System.EventHandler(this.listViewVariables_DoubleClick);
			this.listViewVariables.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewVariables_ColumnClick);
			// 
			// VariablesToolBarCH1
			// 
			this.VariablesToolBarCH1.Text = resources.GetString("VariablesToolBarCH1.Text");
			this.VariablesToolBarCH1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VariablesToolBarCH1.TextAlign")));
			this.VariablesToolBarCH1.Width = ((int)(resources.GetObject("VariablesToolBarCH1.Width")));
			// 
			// VariablesToolBarCH2
			// 
			this.VariablesToolBarCH2.Text = resources.GetString("VariablesToolBarCH2.Text");
			this.VariablesToolBarCH2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VariablesToolBarCH2.TextAlign")));
			this.VariablesToolBarCH2.Width = ((int)(resources.GetObject("VariablesToolBarCH2.Width")));
			// 
			// VariablesToolBarCH3
			// 
			this.VariablesToolBarCH3.Text = resources.GetString("VariablesToolBarCH3.Text");
			this.VariablesToolBarCH3.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VariablesToolBarCH3.TextAlign")));
			this.VariablesToolBarCH3.Width = ((int)(resources.GetObject("VariablesToolBarCH3.Width")));
			// 
			// VariablesToolBarCH4
			// 
			this.VariablesToolBarCH4.Text = resources.GetString("VariablesToolBarCH4.Text");
			this.VariablesToolBarCH4.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VariablesToolBarCH4.TextAlign")));
			this.VariablesToolBarCH4.Width = ((int)(resources.GetObject("VariablesToolBarCH4.Width")));
			// 
			// VariablesToolBarCH5
			// 
			this.VariablesToolBarCH5.Text = resources.GetString("VariablesToolBarCH5.Text");
			this.VariablesToolBarCH5.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("VariablesToolBarCH5.TextAlign")));
			this.VariablesToolBarCH5.Width = ((int)(resources.GetObject("VariablesToolBarCH5.Width")));
			// 
			// buttonVariablesToolbarShowAll
			// 
			this.buttonVariablesToolbarShowAll.AccessibleDescription = resources.GetString("buttonVariablesToolbarShowAll.AccessibleDescription");
			this.buttonVariablesToolbarShowAll.AccessibleName = resources.GetString("buttonVariablesToolbarShowAll.AccessibleName");
			this.buttonVariablesToolbarShowAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonVariablesToolbarShowAll.Anchor")));
			this.buttonVariablesToolbarShowAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonVariablesToolbarShowAll.BackgroundImage")));
			this.buttonVariablesToolbarShowAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonVariablesToolbarShowAll.Dock")));
			this.buttonVariablesToolbarShowAll.Enabled = ((bool)(resources.GetObject("buttonVariablesToolbarShowAll.Enabled")));
			this.buttonVariablesToolbarShowAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonVariablesToolbarShowAll.FlatStyle")));
			this.buttonVariablesToolbarShowAll.Font = ((System.Drawing.Font)(resources.GetObject("buttonVariablesToolbarShowAll.Font")));
			this.buttonVariablesToolbarShowAll.Image = ((System.Drawing.Image)(resources.GetObject("buttonVariablesToolbarShowAll.Image")));
			this.buttonVariablesToolbarShowAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariablesToolbarShowAll.ImageAlign")));
			this.buttonVariablesToolbarShowAll.ImageIndex = ((int)(resources.GetObject("buttonVariablesToolbarShowAll.ImageIndex")));
			this.buttonVariablesToolbarShowAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonVariablesToolbarShowAll.ImeMode")));
			this.buttonVariablesToolbarShowAll.Location = ((System.Drawing.Point)(resources.GetObject("buttonVariablesToolbarShowAll.Location")));
			this.buttonVariablesToolbarShowAll.Name = "buttonVariablesToolbarShowAll";
			this.buttonVariablesToolbarShowAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonVariablesToolbarShowAll.RightToLeft")));
			this.buttonVariablesToolbarShowAll.Size = ((System.Drawing.Size)(resources.GetObject("buttonVariablesToolbarShowAll.Size")));
			this.buttonVariablesToolbarShowAll.TabIndex = ((int)(resources.GetObject("buttonVariablesToolbarShowAll.TabIndex")));
			this.buttonVariablesToolbarShowAll.Text = resources.GetString("buttonVariablesToolbarShowAll.Text");
			this.buttonVariablesToolbarShowAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonVariablesToolbarShowAll.TextAlign")));
			this.buttonVariablesToolbarShowAll.Visible = ((bool)(resources.GetObject("buttonVariablesToolbarShowAll.Visible")));
			this.buttonVariablesToolbarShowAll.Click += new System.EventHandler(this.buttonVariablesToolbarShowAll_Click);
			// 
			// panelVariables
			// 
			this.panelVariables.AccessibleDescription = resources.GetString("panelVariables.AccessibleDescription");
			this.panelVariables.AccessibleName = resources.GetString("panelVariables.AccessibleName");
			this.panelVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelVariables.Anchor")));
			this.panelVariables.AutoScroll = ((bool)(resources.GetObject("panelVariables.AutoScroll")));
			this.panelVariables.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelVariables.AutoScrollMargin")));
			this.panelVariables.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelVariables.AutoScrollMinSize")));
			this.panelVariables.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelVariables.BackgroundImage")));
			this.panelVariables.Controls.Add(this.buttonCancel);
			this.panelVariables.Controls.Add(this.buttonOk);
			this.panelVariables.Controls.Add(this.buttonVariablesToolbarShowAll);
			this.panelVariables.Controls.Add(this.panelVariablesList);
			this.panelVariables.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelVariables.Dock")));
			this.panelVariables.Enabled = ((bool)(resources.GetObject("panelVariables.Enabled")));
			this.panelVariables.Font = ((System.Drawing.Font)(resources.GetObject("panelVariables.Font")));
			this.panelVariables.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelVariables.ImeMode")));
			this.panelVariables.Location = ((System.Drawing.Point)(resources.GetObject("panelVariables.Location")));
			this.panelVariables.Name = "panelVariables";
			this.panelVariables.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelVariables.RightToLeft")));
			this.panelVariables.Size = ((System.Drawing.Size)(resources.GetObject("panelVariables.Size")));
			this.panelVariables.TabIndex = ((int)(resources.GetObject("panelVariables.TabIndex")));
			this.panelVariables.Text = resources.GetString("panelVariables.Text");
			this.panelVariables.Visible = ((bool)(resources.GetObject("panelVariables.Visible")));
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
			this.buttonOk.Visible = ((bool)(resources.GetObject("buttonOk.Visible")));
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// tabControl
			// 
			this.tabControl.AccessibleDescription = resources.GetString("tabControl.AccessibleDescription");
			this.tabControl.AccessibleName = resources.GetString("tabControl.AccessibleName");
			this.tabControl.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl.Alignment")));
			this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl.Anchor")));
			this.tabControl.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl.Appearance")));
			this.tabControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl.BackgroundImage")));
			this.tabControl.Controls.Add(this.tabPageVariables);
			this.tabControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl.Dock")));
			this.tabControl.Enabled = ((bool)(resources.GetObject("tabControl.Enabled")));
			this.tabControl.Font = ((System.Drawing.Font)(resources.GetObject("tabControl.Font")));
			this.tabControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl.ImeMode")));
			this.tabControl.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl.ItemSize")));
			this.tabControl.Location = ((System.Drawing.Point)(resources.GetObject("tabControl.Location")));
			this.tabControl.Name = "tabControl";
			this.tabControl.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl.Padding")));
			this.tabControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl.RightToLeft")));
			this.tabControl.SelectedIndex = 0;
			this.tabControl.ShowToolTips = ((bool)(resources.GetObject("tabControl.ShowToolTips")));
			this.tabControl.Size = ((System.Drawing.Size)(resources.GetObject("tabControl.Size")));
			this.tabControl.TabIndex = ((int)(resources.GetObject("tabControl.TabIndex")));
			this.tabControl.Text = resources.GetString("tabControl.Text");
			this.tabControl.Visible = ((bool)(resources.GetObject("tabControl.Visible")));
			// 
			// tabPageVariables
			// 
			this.tabPageVariables.AccessibleDescription = resources.GetString("tabPageVariables.AccessibleDescription");
			this.tabPageVariables.AccessibleName = resources.GetString("tabPageVariables.AccessibleName");
			this.tabPageVariables.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabPageVariables.Anchor")));
			this.tabPageVariables.AutoScroll = ((bool)(resources.GetObject("tabPageVariables.AutoScroll")));
			this.tabPageVariables.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabPageVariables.AutoScrollMargin")));
			this.tabPageVariables.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabPageVariables.AutoScrollMinSize")));
			this.tabPageVariables.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabPageVariables.BackgroundImage")));
			this.tabPageVariables.Controls.Add(this.panelVariables);
			this.tabPageVariables.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabPageVariables.Dock")));
			this.tabPageVariables.Enabled = ((bool)(resources.GetObject("tabPageVariables.Enabled")));
			this.tabPageVariables.Font = ((System.Drawing.Font)(resources.GetObject("tabPageVariables.Font")));
			this.tabPageVariables.ImageIndex = ((int)(resources.GetObject("tabPageVariables.ImageIndex")));
			this.tabPageVariables.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabPageVariables.ImeMode")));
			this.tabPageVariables.Location = ((System.Drawing.Point)(resources.GetObject("tabPageVariables.Location")));
			this.tabPageVariables.Name = "tabPageVariables";
			this.tabPageVariables.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabPageVariables.RightToLeft")));
			this.tabPageVariables.Size = ((System.Drawing.Size)(resources.GetObject("tabPageVariables.Size")));
			this.tabPageVariables.TabIndex = ((int)(resources.GetObject("tabPageVariables.TabIndex")));
			this.tabPageVariables.Text = resources.GetString("tabPageVariables.Text");
			this.tabPageVariables.ToolTipText = resources.GetString("tabPageVariables.ToolTipText");
			this.tabPageVariables.Visible = ((bool)(resources.GetObject("tabPageVariables.Visible")));
			// 
			// FChooseVariable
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
			this.Controls.Add(this.tabControl);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "FChooseVariable";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FChooseVariable_Load);
			this.DoubleClick += new System.EventHandler(this.listViewVariables_DoubleClick);
			this.panelVariablesList.ResumeLayout(false);
			this.panelVariables.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageVariables.ResumeLayout(false);
			this.ResumeLayout(false);

		}

        /// <summary>
        /// Leaves the level constraint at 0 and the name to preselect empty.
        /// </summary>
        public FChooseVariable(SDBVariable variable, ArrayList typesOK, int dimensionConstraint)
        {
			InitializeComponent();
            m_variable = variable;
            m_typesOK = typesOK;
            m_dimensionConstraint = dimensionConstraint;
        }

        public FChooseVariable
                    (SDBVariable variable, ArrayList typesOK, int dimensionConstraint,
                     int levelConstraint)
		{
			InitializeComponent();
			m_variable = variable;
			m_typesOK = typesOK;
			m_dimensionConstraint = dimensionConstraint;
			m_levelConstraint = levelConstraint;
        }

		public FChooseVariable
                    (SDBVariable variable, string varName, ArrayList typesOK, int dimensionConstraint)
		{
			InitializeComponent();
			m_variable = variable;
			m_varName = varName;
			m_typesOK = typesOK;
			m_dimensionConstraint = dimensionConstraint;
		}

		public FChooseVariable
			(SDBVariable variable, string varName, ArrayList typesOK, int dimensionConstraint,
			 int levelConstraint)
		{
			InitializeComponent();
			m_variable = variable;
			m_varName = varName;
			m_typesOK = typesOK;
			m_dimensionConstraint = dimensionConstraint;
			m_levelConstraint = levelConstraint;
		}
        
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
        
		private void FChooseVariable_Load(object sender, System.EventArgs e)
		{       
			// The study must be set on the list before Reload fills it; a null m_variable throws
			// here.
			listViewVariables.study = m_variable.study;
			listViewVariables.Items.Clear();
			tabControl.SelectedIndex = 0;

			listViewVariables.Focus();
			listViewVariables.Reload(m_variable, m_typesOK, m_dimensionConstraint, m_levelConstraint); 
			listViewVariables.LoadFilters();
			// Stops at the first match. The name helper casts every row's data to SDBVariable, so
			// a row that wraps anything else throws here.
			for(int i = 0; i < listViewVariables.Items.Count; i++)
			{
				if(this.GetVariableNameWithoutDimension(listViewVariables.Items[i]) == m_varName)
				{
					listViewVariables.selectedColumn = 0;
					listViewVariables.Items[i].Selected = true;
					listViewVariables.Select();
					return;
				}
			}
		}


		/// <summary>
		/// A variable named x with dimension 3 gives "x[3]", and with dimension 1 just "x". An
		/// occurrence of x with key k gives "x&lt;k&gt;". The branch is chosen by the wrapper's
		/// exact runtime type name, so any other wrapper type is treated as an occurrence.
		/// </summary>
		public string GetVariableName(ListViewItem item)
		{
			string varName = null;
			SDBListViewItemWrapper Wrapper = (SDBListViewItemWrapper) item.Tag;

			//If the item wraps a variable
			if ( Wrapper.GetType().Name.Equals("SDBRequestItemVariableWrapper") )
			{
				SDBVariable variable = (SDBVariable) Wrapper.data;
				if (variable.dimension > 1)
				{
					varName = variable.name + "[" + variable.dimension.ToString() + "]";
				}
				else
				{
					varName = variable.name;
				}
			}
			else //Otherwise the item wraps an occurrence, so the variable is reached through it.
			{
				SDBOccurence occ = (SDBOccurence) Wrapper.data;
				varName = occ.variable.name + "<" + occ.key + ">";
			}
			return varName;
		}


		public string GetVariableNameWithoutDimension(ListViewItem item)
		{
			return ((SDBVariable)(((SDBListViewItemWrapper) item.Tag).data)).name;
		}


		/// <summary>
		/// A title is added in quotes, so x with dimension 3 and title T gives x[3] "T".
		/// </summary>
		public string GetVariableNameAndTitle(ListViewItem item)
		{
			string varName = null;
			SDBVariable variable = (SDBVariable)(((SDBListViewItemWrapper)item.Tag).data);
			if (variable.dimension > 1)
				varName = variable.name + "[" + variable.dimension.ToString() + "]";
			else
				varName = variable.name;

			if (variable.title != "")
				varName += " \"" + variable.title + "\"";
			
			return varName;
		}

		public string GetVariableNameAndTitleWithoutOccurence(ListViewItem item)
		{
			string varName = null;
			SDBVariable variable = (SDBVariable)(((SDBListViewItemWrapper)item.Tag).data);
			if (variable.dimension > 1)
				varName = variable.name + "[" + variable.dimension.ToString() + "]";
			else
			{
				// Only names with dimension 1 or less are checked; such a name containing '<'
				// yields an empty string with no title.
				if (variable.name.IndexOf("<") > -1)
					return "";
				varName = variable.name;
			}

			if (variable.title != "")
				varName += " \"" + variable.title + "\"";
			
			return varName;		}

		public bool IsMoreThanOneDimension(ListViewItem item)
		{
			SDBVariable variable = (SDBVariable)(((SDBListViewItemWrapper)item.Tag).data);
			// True only for a dimension of 2 or more.
			return variable.dimension > 1;
		}

		private void buttonVariablesToolbarShowAll_Click(object sender, System.EventArgs e)
		{
			// Clears the filters but keeps the constraints given to the constructor.
			listViewVariables.ResetFilters(m_variable, m_typesOK, m_dimensionConstraint, m_levelConstraint);			
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// buttonOk carries DialogResult.OK, so closing here reports OK to the caller.
			this.Close();		
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void buttonVariablesToolbarClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void listViewVariables_DoubleClick(object sender, System.EventArgs e)
		{
			// The result is set before closing so a double-click counts as accepting. The form's
			// own DoubleClick is also wired to this handler.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk_Click(sender, e);
		}

		private void listViewVariables_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			this.listViewVariables.ColumnClicked(e.Column);		
		}

	}

}
