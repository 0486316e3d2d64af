namespace Sytaria.Requests
{
	/// <summary>
	/// Description of FReqyestItemVariableEditor.
	/// </summary>
	partial class FRequestItemVariableEditor
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		#region Windows Forms Designer generated code
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FRequestItemVariableEditor));
			this.buttonRequestItemAddV1 = new System.Windows.Forms.Button();
			this.buttonRequestItemAddV2 = new System.Windows.Forms.Button();
			this.buttonRequestItemSetVariable = new System.Windows.Forms.Button();
			this.panelVariablesList = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.listViewVariables = new Sytaria.Requests.SDBListViewRequestItemVariables();
			this.VariablesToolBarCH1 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH2 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH3 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH4 = new System.Windows.Forms.ColumnHeader();
			this.VariablesToolBarCH5 = new System.Windows.Forms.ColumnHeader();
			this.listViewFormats = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.buttonVariablesToolbarShowAll = new System.Windows.Forms.Button();
			this.panelVariables = new System.Windows.Forms.Panel();
			this.buttonCloseVariables = new System.Windows.Forms.Button();
			this.tabControl = new System.Windows.Forms.TabControl();
			this.tabPageVariables = new System.Windows.Forms.TabPage();
			this.tabPageExpressions = new System.Windows.Forms.TabPage();
			this.panelExpressions = new System.Windows.Forms.Panel();
			this.textBoxExpressionTitle = new System.Windows.Forms.TextBox();
			this.labelExpressionTitle = new System.Windows.Forms.Label();
			this.buttonCloseExpression = new System.Windows.Forms.Button();
			this.textBoxExpression = new System.Windows.Forms.TextBox();
			this.buttonRequestItemAddE2 = new System.Windows.Forms.Button();
			this.buttonRequestItemAddE1 = new System.Windows.Forms.Button();
			this.buttonRequestItemSetExpression = new System.Windows.Forms.Button();
			this.panelVariablesList.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.panelVariables.SuspendLayout();
			this.tabControl.SuspendLayout();
			this.tabPageVariables.SuspendLayout();
			this.tabPageExpressions.SuspendLayout();
			this.panelExpressions.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonRequestItemAddV1
			// 
			resources.ApplyResources(this.buttonRequestItemAddV1, "buttonRequestItemAddV1");
			this.buttonRequestItemAddV1.Name = "buttonRequestItemAddV1";
			this.buttonRequestItemAddV1.Click += new System.EventHandler(this.buttonRequestItemAddV1_Click);
			// 
			// buttonRequestItemAddV2
			// 
			resources.ApplyResources(this.buttonRequestItemAddV2, "buttonRequestItemAddV2");
			this.buttonRequestItemAddV2.Name = "buttonRequestItemAddV2";
			this.buttonRequestItemAddV2.Click += new System.EventHandler(this.buttonRequestItemAddV2_Click);
			// 
			// buttonRequestItemSetVariable
			// 
			resources.ApplyResources(this.buttonRequestItemSetVariable, "buttonRequestItemSetVariable");
			this.buttonRequestItemSetVariable.Name = "buttonRequestItemSetVariable";
			this.buttonRequestItemSetVariable.Click += new System.EventHandler(this.buttonRequestItemSetVariable_Click);
			// 
			// panelVariablesList
			// 
			resources.ApplyResources(this.panelVariablesList, "panelVariablesList");
			this.panelVariablesList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelVariablesList.Controls.Add(this.splitContainer1);
			this.panelVariablesList.Name = "panelVariablesList";
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.listViewVariables);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.listViewFormats);
			// 
			// listViewVariables
			// 
			this.listViewVariables.AllowReplace = true;
			this.listViewVariables.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.VariablesToolBarCH1,
			this.VariablesToolBarCH2,
			this.VariablesToolBarCH3,
			this.VariablesToolBarCH4,
			this.VariablesToolBarCH5});
			this.listViewVariables.DeleteTagEvent = null;
			resources.ApplyResources(this.listViewVariables, "listViewVariables");
			this.listViewVariables.Find = null;
			this.listViewVariables.FullRowSelect = true;
			this.listViewVariables.HideSelection = false;
			this.listViewVariables.MeasureItem = null;
			this.listViewVariables.Name = "listViewVariables";
			this.listViewVariables.NewTagEvent = null;
			this.listViewVariables.selectedColumn = -1;
			this.listViewVariables.study = null;
			this.listViewVariables.UseCompatibleStateImageBehavior = false;
			this.listViewVariables.View = System.Windows.Forms.View.Details;
			this.listViewVariables.SelectedIndexChanged += new System.EventHandler(this.listViewVariables_SelectedIndexChanged);
			this.listViewVariables.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewVariables_ColumnClick);
			// 
			// VariablesToolBarCH1
			// 
			resources.ApplyResources(this.VariablesToolBarCH1, "VariablesToolBarCH1");
			// 
			// VariablesToolBarCH2
			// 
			resources.ApplyResources(this.VariablesToolBarCH2, "VariablesToolBarCH2");
			// 
			// VariablesToolBarCH3
			// 
			resources.ApplyResources(this.VariablesToolBarCH3, "VariablesToolBarCH3");
			// 
			// VariablesToolBarCH4
			// 
			resources.ApplyResources(this.VariablesToolBarCH4, "VariablesToolBarCH4");
			// 
			// VariablesToolBarCH5
			// 
			resources.ApplyResources(this.VariablesToolBarCH5, "VariablesToolBarCH5");
			// 
			// listViewFormats
			// 
			this.listViewFormats.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listViewFormats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3});
			resources.ApplyResources(this.listViewFormats, "listViewFormats");
			this.listViewFormats.FullRowSelect = true;
			this.listViewFormats.GridLines = true;
			this.listViewFormats.MultiSelect = false;
			this.listViewFormats.Name = "listViewFormats";
			this.listViewFormats.UseCompatibleStateImageBehavior = false;
			this.listViewFormats.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// buttonVariablesToolbarShowAll
			// 
			resources.ApplyResources(this.buttonVariablesToolbarShowAll, "buttonVariablesToolbarShowAll");
			this.buttonVariablesToolbarShowAll.Name = "buttonVariablesToolbarShowAll";
			this.buttonVariablesToolbarShowAll.Click += new System.EventHandler(this.buttonVariablesToolbarShowAll_Click);
			// 
			// panelVariables
			// 
			this.panelVariables.Controls.Add(this.buttonCloseVariables);
			this.panelVariables.Controls.Add(this.buttonRequestItemAddV2);
			this.panelVariables.Controls.Add(this.buttonRequestItemAddV1);
			this.panelVariables.Controls.Add(this.buttonVariablesToolbarShowAll);
			this.panelVariables.Controls.Add(this.buttonRequestItemSetVariable);
			this.panelVariables.Controls.Add(this.panelVariablesList);
			resources.ApplyResources(this.panelVariables, "panelVariables");
			this.panelVariables.Name = "panelVariables";
			// 
			// buttonCloseVariables
			// 
			resources.ApplyResources(this.buttonCloseVariables, "buttonCloseVariables");
			this.buttonCloseVariables.Name = "buttonCloseVariables";
			this.buttonCloseVariables.Click += new System.EventHandler(this.buttonCloseVariables_Click);
			// 
			// tabControl
			// 
			this.tabControl.Controls.Add(this.tabPageVariables);
			this.tabControl.Controls.Add(this.tabPageExpressions);
			resources.ApplyResources(this.tabControl, "tabControl");
			this.tabControl.Name = "tabControl";
			this.tabControl.SelectedIndex = 0;
			this.tabControl.SelectedIndexChanged += new System.EventHandler(this.tabControl_SelectedIndexChanged);
			// 
			// tabPageVariables
			// 
			this.tabPageVariables.Controls.Add(this.panelVariables);
			resources.ApplyResources(this.tabPageVariables, "tabPageVariables");
			this.tabPageVariables.Name = "tabPageVariables";
			// 
			// tabPageExpressions
			// 
			this.tabPageExpressions.Controls.Add(this.panelExpressions);
			resources.ApplyResources(this.tabPageExpressions, "tabPageExpressions");
			this.tabPageExpressions.Name = "tabPageExpressions";
			// 
			// panelExpressions
			// 
			this.panelExpressions.Controls.Add(this.textBoxExpressionTitle);
			this.panelExpressions.Controls.Add(this.labelExpressionTitle);
			this.panelExpressions.Controls.Add(this.buttonCloseExpression);
			this.panelExpressions.Controls.Add(this.textBoxExpression);
			this.panelExpressions.Controls.Add(this.buttonRequestItemAddE2);
			this.panelExpressions.Controls.Add(this.buttonRequestItemAddE1);
			this.panelExpressions.Controls.Add(this.buttonRequestItemSetExpression);
			resources.ApplyResources(this.panelExpressions, "panelExpressions");
			this.panelExpressions.Name = "panelExpressions";
			// 
			// textBoxExpressionTitle
			// 
			resources.ApplyResources(this.textBoxExpressionTitle, "textBoxExpressionTitle");
			this.textBoxExpressionTitle.Name = "textBoxExpressionTitle";
			// 
			// labelExpressionTitle
			// 
			resources.ApplyResources(this.labelExpressionTitle, "labelExpressionTitle");
			this.labelExpressionTitle.Name = "labelExpressionTitle";
			// 
			// buttonCloseExpression
			// 
			resources.ApplyResources(this.buttonCloseExpression, "buttonCloseExpression");
			this.buttonCloseExpression.Name = "buttonCloseExpression";
			this.buttonCloseExpression.Click += new System.EventHandler(this.buttonCloseExpression_Click);
			// 
			// textBoxExpression
			// 
			resources.ApplyResources(this.textBoxExpression, "textBoxExpression");
			this.textBoxExpression.Name = "textBoxExpression";
			// 
			// buttonRequestItemAddE2
			// 
			resources.ApplyResources(this.buttonRequestItemAddE2, "buttonRequestItemAddE2");
			this.buttonRequestItemAddE2.Name = "buttonRequestItemAddE2";
			this.buttonRequestItemAddE2.Click += new System.EventHandler(this.buttonRequestItemAddE2_Click);
			// 
			// buttonRequestItemAddE1
			// 
			resources.ApplyResources(this.buttonRequestItemAddE1, "buttonRequestItemAddE1");
			this.buttonRequestItemAddE1.Name = "buttonRequestItemAddE1";
			this.buttonRequestItemAddE1.Click += new System.EventHandler(this.buttonRequestItemAddE1_Click);
			// 
			// buttonRequestItemSetExpression
			// 
			resources.ApplyResources(this.buttonRequestItemSetExpression, "buttonRequestItemSetExpression");
			this.buttonRequestItemSetExpression.Name = "buttonRequestItemSetExpression";
			this.buttonRequestItemSetExpression.Click += new System.EventHandler(this.buttonRequestItemSetExpression_Click);
			// 
			// FRequestItemVariableEditor
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.tabControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FRequestItemVariableEditor";
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FRequestItemVariableEditor_Closing);
			this.Load += new System.EventHandler(this.FRequestItemVariableEditor_Load);
			this.panelVariablesList.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.panelVariables.ResumeLayout(false);
			this.tabControl.ResumeLayout(false);
			this.tabPageVariables.ResumeLayout(false);
			this.tabPageExpressions.ResumeLayout(false);
			this.panelExpressions.ResumeLayout(false);
			this.panelExpressions.PerformLayout();
			this.ResumeLayout(false);
		}
		
		#endregion

		private System.Windows.Forms.Button buttonRequestItemAddV1;
		private System.Windows.Forms.Button buttonRequestItemAddV2;
		private Sytaria.Requests.SDBListViewRequestItems m_list;
		private System.Windows.Forms.Button buttonVariablesToolbarShowAll;
		private System.Windows.Forms.Panel panelVariablesList;
		private System.Windows.Forms.TabPage tabPageVariables;
		private System.Windows.Forms.TabPage tabPageExpressions;
		private System.Windows.Forms.Panel panelVariables;
		private System.Windows.Forms.TabControl tabControl;
		private System.Windows.Forms.Button buttonRequestItemAddE2;
		private System.Windows.Forms.Button buttonRequestItemAddE1;
		private System.Windows.Forms.Button buttonRequestItemSetExpression;
		private System.Windows.Forms.TextBox textBoxExpression;
		private System.Windows.Forms.Button buttonRequestItemSetVariable;
		private System.Windows.Forms.Label labelExpressionTitle;
		private System.Windows.Forms.TextBox textBoxExpressionTitle;
		private System.Windows.Forms.Button buttonCloseExpression;
		private System.Windows.Forms.Button buttonCloseVariables;
		private System.Windows.Forms.Panel panelExpressions;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private Sytaria.Requests.SDBListViewRequestItemVariables listViewVariables;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH1;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH2;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH3;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH4;
		private System.Windows.Forms.ColumnHeader VariablesToolBarCH5;
		private System.Windows.Forms.ListView listViewFormats;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private SDBRequestItemWrapper m_requestItemWrapper;
		
		public SDBListViewRequestItems list {
			get { return m_list; }
			set { SetList(value); }
		}
	}
}
