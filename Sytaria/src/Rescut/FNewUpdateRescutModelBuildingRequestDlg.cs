/*
 * Edits a model-building request in a modal dialog. The Load handler fills the base and weight
 * combos and the candidate explanatory and response lists from the request's study, then
 * LoadRequest shows the request's current title, base, weight and chosen variables. UpdateRequest
 * copies the form back into the request as variable names. OK then commits the request, Run
 * executes it on the study's data files, and Cancel rolls it back while the form closes.
 * m_canClose, set only by the OK handler, decides whether any close other than a cancel is
 * allowed.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Rescut
{
	public class FNewUpdateRescutModelBuildingRequestDlgImpl: Form
	{
		#region Initialization

		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.TextBox textBoxTitle;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.GroupBox groupBoxGlobal;
        private System.Windows.Forms.Label labelBase;
        private System.Windows.Forms.Label labelWeight;
        private System.Windows.Forms.ComboBox comboBoxWeight;
        private System.Windows.Forms.ComboBox comboBoxBase;
        private System.Windows.Forms.GroupBox groupBoxVariables;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SDBListViewRescutModelVariables listViewExplanatoryVariables;
        private SDBListViewRescutModelVariables listViewResponseVariables;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonRemoveExplanatoryVariables;
        private System.Windows.Forms.Button buttonAddExplanatoryVariables;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonRemoveResponseVariables;
        private System.Windows.Forms.Button buttonAddResponseVariables;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.OpenFileDialog openFileDialogStudyPreview;

        /// <summary>
        /// Chains to the parameterless constructor so the controls exist before the request is
        /// stored; the request is first read later, in the Load handler.
        /// </summary>
        public FNewUpdateRescutModelBuildingRequestDlgImpl(SDBRescutModelBuildingRequest rescutModelRequest)
			: this()
		{
            m_request = rescutModelRequest;
		}

		#endregion

        private SDBRescutModelBuildingRequest m_request;
        /// <summary>
        /// Becomes true only after OK has stored and committed the request; FormClosing refuses
        /// every close that is neither a cancel nor preceded by this.
        /// </summary>
        private bool m_canClose;

		/// <summary>
		/// Placeholder added first to both combos so the user can pick no base or no weight;
		/// UpdateRequest recognises it by reference, not by value.
		/// </summary>
		private Sytaria.Study.SDBVariable m_noVariable = new Sytaria.Study.SDBVariable(null);

		private IList m_allExplanatoryVariables = new ArrayList();		// all the variables
		private IList m_allResponseVariables = new ArrayList();			// all the variables

		private IList m_explanatoryVariables = new ArrayList();		// selected variables
		private IList m_responseVariables = new ArrayList();			// selected variables

        public FNewUpdateRescutModelBuildingRequestDlgImpl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region Form event handlers

		/// <summary>
		/// Must finish before LoadRequest, because the list views are loaded with the candidate
		/// lists built here. Example: a one-dimensional SIMPLE variable with labels enters neither
		/// combo but goes into both the explanatory and the response candidates.
		/// </summary>
		private void FNewRescutModelRequestDlg_Load(object sender, EventArgs e)
		{
			// variable tags combos
			comboBoxBase.Items.Clear();
			comboBoxBase.Items.Add(m_noVariable);
			comboBoxWeight.Items.Clear();
			comboBoxWeight.Items.Add(m_noVariable);

            foreach (Sytaria.Study.SDBVariable variable in m_request.study.variables)
			{
				// filter on the variables (numeric variables may be weights)
				if (variable.dimension == 1)
					switch (variable.type)
					{
						case Sytaria.Study.EVariableType.BASE:
							comboBoxBase.Items.Add(variable);
							break;
						case Sytaria.Study.EVariableType.NUMERIC:
							comboBoxWeight.Items.Add(variable);
							break;
						default:
							break;
					}

				// filter on the variables
				switch (variable.type)
				{
					case Sytaria.Study.EVariableType.SIMPLE: 
					case Sytaria.Study.EVariableType.MULTIPLE: 
					case Sytaria.Study.EVariableType.TEXT:
                        // Explanatory candidates need a non-empty labels string, so an unlabeled
                        // SIMPLE variable can still be a response but never explanatory.
                        if (!String.IsNullOrEmpty(variable.labels)) m_allExplanatoryVariables.Add(variable);
						break;
					default:
						break;
				}

				switch (variable.type)
				{
					case Sytaria.Study.EVariableType.NUMERIC:
		            case Sytaria.Study.EVariableType.SIMPLE: 
					case Sytaria.Study.EVariableType.BASE: 
						m_allResponseVariables.Add(variable);
						break;
					case Sytaria.Study.EVariableType.MULTIPLE:
						// A MULTIPLE variable is a response candidate only when it reports simple
						// labels.
						if (variable.hasSimpleLabels) m_allResponseVariables.Add(variable);
						break;
					default:
						break;
				}
			}

			LoadRequest();
		}

        private void LoadRequest()
		{
			// form items
			textBoxTitle.Text = m_request.title;

            // A stored name the study no longer knows gives null, which leaves the combo
            // unselected; UpdateRequest then writes an empty string for it.
            Sytaria.Study.SDBVariable baseVariable = m_request.study.GetVariable(m_request.baseVariable);
            if (baseVariable != null) comboBoxBase.SelectedItem = baseVariable;

            Sytaria.Study.SDBVariable weightVariable = m_request.study.GetVariable(m_request.weightVariable);
            if (weightVariable != null) comboBoxWeight.SelectedItem = weightVariable;

			// Names not found in the study are dropped silently, so the next save rewrites the
			// request without them.
			foreach (String variableName in m_request.explanatoryVariables)
			{
                Sytaria.Study.SDBVariable variable = m_request.study.GetVariable(variableName);
				if (variable != null) m_explanatoryVariables.Add(variable);
			}
			listViewExplanatoryVariables.Items.Clear();
            // The list view receives the very list object that UpdateRequest later reads; whatever
            // that list holds when OK or Run is pressed is what gets saved.
            listViewExplanatoryVariables.Load(m_request.study.hasLevels,m_allExplanatoryVariables,m_explanatoryVariables);

			foreach (String variableName in m_request.responseVariables)
			{
                Sytaria.Study.SDBVariable variable = m_request.study.GetVariable(variableName);
				if (variable != null) m_responseVariables.Add(variable);
			}
			listViewResponseVariables.Items.Clear();
            listViewResponseVariables.Load(m_request.study.hasLevels, m_allResponseVariables, m_responseVariables);
		}

		/// <summary>
		/// Replaces the request's explanatory and response names with those of the selected lists,
		/// in list order; nothing is committed here, so Cancel can still roll it back.
		/// </summary>
		private bool UpdateRequest()
		{
            m_request.title = textBoxTitle.Text;

            Sytaria.Study.SDBVariable variable = (Sytaria.Study.SDBVariable)comboBoxBase.SelectedItem;
			// The placeholder item is not null, so choosing it is treated like no selection and
			// stores the empty string.
			if (variable != null && variable != m_noVariable) 
                m_request.baseVariable = variable.name;
			else
                m_request.baseVariable = "";

			variable = (Sytaria.Study.SDBVariable)comboBoxWeight.SelectedItem;
			if (variable != null && variable != m_noVariable) 
                m_request.weightVariable = variable.name;
			else
                m_request.weightVariable = "";

			m_request.explanatoryVariables.Clear();
			foreach (Sytaria.Study.SDBVariable var in m_explanatoryVariables)
                m_request.explanatoryVariables.Add(var.name);

			m_request.responseVariables.Clear();
			foreach (Sytaria.Study.SDBVariable var in m_responseVariables)
                m_request.responseVariables.Add(var.name);

			return true;
		}

		#endregion

		#region Form button handlers

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if (!UpdateRequest())
			{
				m_canClose = false;
				return;
			}

            m_request.Commit();
			// Set before DialogResult is assigned, so the close triggered by that assignment
			// passes FormClosing.
			m_canClose = true;
			// Under Mono the button's own close came before this handler and was refused: ask again.
			DialogResult = DialogResult.OK;
		}

		private void FNewRescutModelRequestDlg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A cancel rolls back whatever UpdateRequest or Run wrote into the request and always
			// lets the form close.
			if (this.DialogResult == DialogResult.Cancel) 
			{
                m_request.Rollback();
				return;
			}
			
			// Any other close is refused until the OK handler has set m_canClose.
			if (!m_canClose) e.Cancel = true;
		}

		private void buttonAddExplanatoryVariables_Click(object sender, EventArgs e)
		{
			listViewExplanatoryVariables.Insert();
		}

		private void buttonRemoveExplanatoryVariables_Click(object sender, EventArgs e)
		{
			listViewExplanatoryVariables.Delete();
		}

		private void buttonAddResponseVariables_Click(object sender, EventArgs e)
		{
			listViewResponseVariables.Insert();
		}

		private void buttonRemoveResponseVariables_Click(object sender, EventArgs e)
		{
			listViewResponseVariables.Delete();
		}

		private void buttonRun_Click(object sender, EventArgs e)
		{
            // Execute works on the updated but uncommitted request, so a later Cancel still rolls
            // these edits back.
            if (!UpdateRequest()) return;

			openFileDialogStudyPreview.Multiselect = true;
			// The user is asked for data files only when the study has none; the picked names
			// replace the list, and if the picker is cancelled Execute still runs with the empty
			// list.
			if (m_request.study.dataFiles.Count == 0)
				if (openFileDialogStudyPreview.ShowDialog() == DialogResult.OK)
				{
					m_request.study.dataFiles.Clear();
					m_request.study.dataFiles.InsertRange(0, openFileDialogStudyPreview.FileNames);
				}
			
			m_request.Execute(m_request.study.dataFiles);
		}

		#endregion

        #region Windows generated code /designer driven

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FNewUpdateRescutModelBuildingRequestDlgImpl));
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.groupBoxGlobal = new System.Windows.Forms.GroupBox();
            this.labelBase = new System.Windows.Forms.Label();
            this.labelWeight = new System.Windows.Forms.Label();
            this.comboBoxWeight = new System.Windows.Forms.ComboBox();
            this.comboBoxBase = new System.Windows.Forms.ComboBox();
            this.groupBoxVariables = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listViewExplanatoryVariables = new Sytaria.Rescut.SDBListViewRescutModelVariables();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.listViewResponseVariables = new Sytaria.Rescut.SDBListViewRescutModelVariables();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonRemoveExplanatoryVariables = new System.Windows.Forms.Button();
            this.buttonAddExplanatoryVariables = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonRemoveResponseVariables = new System.Windows.Forms.Button();
            this.buttonAddResponseVariables = new System.Windows.Forms.Button();
            this.openFileDialogStudyPreview = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxGlobal.SuspendLayout();
            this.groupBoxVariables.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelTitle
            // 
            this.labelTitle.AccessibleDescription = null;
            this.labelTitle.AccessibleName = null;
            resources.ApplyResources(this.labelTitle, "labelTitle");
            this.labelTitle.Font = null;
            this.labelTitle.Name = "labelTitle";
            // 
            // textBoxTitle
            // 
            this.textBoxTitle.AccessibleDescription = null;
            this.textBoxTitle.AccessibleName = null;
            resources.ApplyResources(this.textBoxTitle, "textBoxTitle");
            this.textBoxTitle.BackgroundImage = null;
            this.textBoxTitle.Font = null;
            this.textBoxTitle.Name = "textBoxTitle";
            // 
            // buttonRun
            // 
            this.buttonRun.AccessibleDescription = null;
            this.buttonRun.AccessibleName = null;
            resources.ApplyResources(this.buttonRun, "buttonRun");
            this.buttonRun.BackgroundImage = null;
            this.buttonRun.Font = null;
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.AccessibleDescription = null;
            this.buttonCancel.AccessibleName = null;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.BackgroundImage = null;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = null;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // buttonOK
            // 
            this.buttonOK.AccessibleDescription = null;
            this.buttonOK.AccessibleName = null;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.BackgroundImage = null;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Font = null;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // groupBoxGlobal
            // 
            this.groupBoxGlobal.AccessibleDescription = null;
            this.groupBoxGlobal.AccessibleName = null;
            resources.ApplyResources(this.groupBoxGlobal, "groupBoxGlobal");
            this.groupBoxGlobal.BackgroundImage = null;
            this.groupBoxGlobal.Controls.Add(this.labelBase);
            this.groupBoxGlobal.Controls.Add(this.labelWeight);
            this.groupBoxGlobal.Controls.Add(this.comboBoxWeight);
            this.groupBoxGlobal.Controls.Add(this.comboBoxBase);
            this.groupBoxGlobal.Font = null;
            this.groupBoxGlobal.Name = "groupBoxGlobal";
            this.groupBoxGlobal.TabStop = false;
            // 
            // labelBase
            // 
            this.labelBase.AccessibleDescription = null;
            this.labelBase.AccessibleName = null;
            resources.ApplyResources(this.labelBase, "labelBase");
            this.labelBase.Font = null;
            this.labelBase.Name = "labelBase";
            // 
            // labelWeight
            // 
            this.labelWeight.AccessibleDescription = null;
            this.labelWeight.AccessibleName = null;
            resources.ApplyResources(this.labelWeight, "labelWeight");
            this.labelWeight.Font = null;
            this.labelWeight.Name = "labelWeight";
            // 
            // comboBoxWeight
            // 
            this.comboBoxWeight.AccessibleDescription = null;
            this.comboBoxWeight.AccessibleName = null;
            resources.ApplyResources(this.comboBoxWeight, "comboBoxWeight");
            this.comboBoxWeight.BackgroundImage = null;
            this.comboBoxWeight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxWeight.Font = null;
            this.comboBoxWeight.Name = "comboBoxWeight";
            // 
            // comboBoxBase
            // 
            this.comboBoxBase.AccessibleDescription = null;
            this.comboBoxBase.AccessibleName = null;
            resources.ApplyResources(this.comboBoxBase, "comboBoxBase");
            this.comboBoxBase.BackgroundImage = null;
            this.comboBoxBase.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBase.Font = null;
            this.comboBoxBase.Name = "comboBoxBase";
            // 
            // groupBoxVariables
            // 
            this.groupBoxVariables.AccessibleDescription = null;
            this.groupBoxVariables.AccessibleName = null;
            resources.ApplyResources(this.groupBoxVariables, "groupBoxVariables");
            this.groupBoxVariables.BackgroundImage = null;
            this.groupBoxVariables.Controls.Add(this.tableLayoutPanel1);
            this.groupBoxVariables.Font = null;
            this.groupBoxVariables.Name = "groupBoxVariables";
            this.groupBoxVariables.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AccessibleDescription = null;
            this.tableLayoutPanel1.AccessibleName = null;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.BackgroundImage = null;
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.listViewExplanatoryVariables, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.listViewResponseVariables, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 2);
            this.tableLayoutPanel1.Font = null;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            this.label2.AccessibleDescription = null;
            this.label2.AccessibleName = null;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Font = null;
            this.label2.Name = "label2";
            // 
            // listViewExplanatoryVariables
            // 
            this.listViewExplanatoryVariables.AccessibleDescription = null;
            this.listViewExplanatoryVariables.AccessibleName = null;
            resources.ApplyResources(this.listViewExplanatoryVariables, "listViewExplanatoryVariables");
            this.listViewExplanatoryVariables.AllowReplace = true;
            this.listViewExplanatoryVariables.BackgroundImage = null;
            this.listViewExplanatoryVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.listViewExplanatoryVariables.DeleteTagEvent = null;
            this.listViewExplanatoryVariables.Find = null;
            this.listViewExplanatoryVariables.Font = null;
            this.listViewExplanatoryVariables.FullRowSelect = true;
            this.listViewExplanatoryVariables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewExplanatoryVariables.MeasureItem = null;
            this.listViewExplanatoryVariables.Name = "listViewExplanatoryVariables";
            this.listViewExplanatoryVariables.NewTagEvent = null;
            this.listViewExplanatoryVariables.selectedColumn = 0;
            this.listViewExplanatoryVariables.UseCompatibleStateImageBehavior = false;
            this.listViewExplanatoryVariables.View = System.Windows.Forms.View.Details;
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
            // listViewResponseVariables
            // 
            this.listViewResponseVariables.AccessibleDescription = null;
            this.listViewResponseVariables.AccessibleName = null;
            resources.ApplyResources(this.listViewResponseVariables, "listViewResponseVariables");
            this.listViewResponseVariables.AllowReplace = true;
            this.listViewResponseVariables.BackgroundImage = null;
            this.listViewResponseVariables.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listViewResponseVariables.DeleteTagEvent = null;
            this.listViewResponseVariables.Find = null;
            this.listViewResponseVariables.Font = null;
            this.listViewResponseVariables.FullRowSelect = true;
            this.listViewResponseVariables.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewResponseVariables.MeasureItem = null;
            this.listViewResponseVariables.Name = "listViewResponseVariables";
            this.listViewResponseVariables.NewTagEvent = null;
            this.listViewResponseVariables.selectedColumn = 0;
            this.listViewResponseVariables.UseCompatibleStateImageBehavior = false;
            this.listViewResponseVariables.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = null;
            this.panel1.AccessibleName = null;
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackgroundImage = null;
            this.panel1.Controls.Add(this.buttonRemoveExplanatoryVariables);
            this.panel1.Controls.Add(this.buttonAddExplanatoryVariables);
            this.panel1.Font = null;
            this.panel1.Name = "panel1";
            // 
            // buttonRemoveExplanatoryVariables
            // 
            this.buttonRemoveExplanatoryVariables.AccessibleDescription = null;
            this.buttonRemoveExplanatoryVariables.AccessibleName = null;
            resources.ApplyResources(this.buttonRemoveExplanatoryVariables, "buttonRemoveExplanatoryVariables");
            this.buttonRemoveExplanatoryVariables.BackgroundImage = null;
            this.buttonRemoveExplanatoryVariables.Font = null;
            this.buttonRemoveExplanatoryVariables.Name = "buttonRemoveExplanatoryVariables";
            this.buttonRemoveExplanatoryVariables.UseVisualStyleBackColor = true;
            this.buttonRemoveExplanatoryVariables.Click += new System.EventHandler(this.buttonRemoveExplanatoryVariables_Click);
            // 
            // buttonAddExplanatoryVariables
            // 
            this.buttonAddExplanatoryVariables.AccessibleDescription = null;
            this.buttonAddExplanatoryVariables.AccessibleName = null;
            resources.ApplyResources(this.buttonAddExplanatoryVariables, "buttonAddExplanatoryVariables");
            this.buttonAddExplanatoryVariables.BackgroundImage = null;
            this.buttonAddExplanatoryVariables.Font = null;
            this.buttonAddExplanatoryVariables.Name = "buttonAddExplanatoryVariables";
            this.buttonAddExplanatoryVariables.UseVisualStyleBackColor = true;
            this.buttonAddExplanatoryVariables.Click += new System.EventHandler(this.buttonAddExplanatoryVariables_Click);
            // 
            // panel2
            // 
            this.panel2.AccessibleDescription = null;
            this.panel2.AccessibleName = null;
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackgroundImage = null;
            this.panel2.Controls.Add(this.buttonRemoveResponseVariables);
            this.panel2.Controls.Add(this.buttonAddResponseVariables);
            this.panel2.Font = null;
            this.panel2.Name = "panel2";
            // 
            // buttonRemoveResponseVariables
            // 
            this.buttonRemoveResponseVariables.AccessibleDescription = null;
            this.buttonRemoveResponseVariables.AccessibleName = null;
            resources.ApplyResources(this.buttonRemoveResponseVariables, "buttonRemoveResponseVariables");
            this.buttonRemoveResponseVariables.BackgroundImage = null;
            this.buttonRemoveResponseVariables.Font = null;
            this.buttonRemoveResponseVariables.Name = "buttonRemoveResponseVariables";
            this.buttonRemoveResponseVariables.UseVisualStyleBackColor = true;
            this.buttonRemoveResponseVariables.Click += new System.EventHandler(this.buttonRemoveResponseVariables_Click);
            // 
            // buttonAddResponseVariables
            // 
            this.buttonAddResponseVariables.AccessibleDescription = null;
            this.buttonAddResponseVariables.AccessibleName = null;
            resources.ApplyResources(this.buttonAddResponseVariables, "buttonAddResponseVariables");
            this.buttonAddResponseVariables.BackgroundImage = null;
            this.buttonAddResponseVariables.Font = null;
            this.buttonAddResponseVariables.Name = "buttonAddResponseVariables";
            this.buttonAddResponseVariables.UseVisualStyleBackColor = true;
            this.buttonAddResponseVariables.Click += new System.EventHandler(this.buttonAddResponseVariables_Click);
            // 
            // openFileDialogStudyPreview
            // 
            this.openFileDialogStudyPreview.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialogStudyPreview, "openFileDialogStudyPreview");
            // 
            // FNewUpdateRescutModelBuildingRequestDlgImpl
            // 
            this.AcceptButton = this.buttonOK;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.groupBoxVariables);
            this.Controls.Add(this.groupBoxGlobal);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.textBoxTitle);
            this.Font = null;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = null;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FNewUpdateRescutModelBuildingRequestDlgImpl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.FNewRescutModelRequestDlg_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FNewRescutModelRequestDlg_FormClosing);
            this.groupBoxGlobal.ResumeLayout(false);
            this.groupBoxVariables.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }

	/// <summary>
	/// Builds a fresh dialog on each call; the as cast passes null for any request that is not a
	/// SDBRescutModelBuildingRequest.
	/// </summary>
	public class FNewUpdateRescutModelBuildingRequestDlg : ISDBNewUpdateRescutModelRequestDlg
	{
        public DialogResult ShowDialog(SDBRescutModelRequest request)
		{
            FNewUpdateRescutModelBuildingRequestDlgImpl dialog = new FNewUpdateRescutModelBuildingRequestDlgImpl(request as SDBRescutModelBuildingRequest);
			return dialog.ShowDialog();
		}
	}
}
