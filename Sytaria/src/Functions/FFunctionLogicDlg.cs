/*
 * Edits the list of logic lines held by one study variable's logic function; each line pairs a
 * variable or constant with an operator. Load opens a transaction on the variable and fills at
 * least twenty rows from the stored lines. The variable button, a double-click and the context
 * menu each change the current row. OK rebuilds the function from the non-empty rows, checks
 * half-filled rows, records the variables used and commits. Cancel and a title-bar close roll back
 * instead.
 */
using SDBListView;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
    public class FFunctionLogicDlg : SDBListViewButtonEditorDlg
    {
        private Label labelFormula;
        private Button buttonCancel;
        private Button buttonOk;
        public SDBListViewLogicValues listViewValues;
        private ColumnHeader columnHeaderVarCst;
        private ColumnHeader columnHeaderOper;
        private Button buttonVariable;
        private Button buttonReset;
        private SDBLogicDisplayTemplate m_logicTemplate = SDBLogicDisplayTemplate.Get();
        private SDBStudy m_study;
        private SDBVariable m_variable;
        /// <summary>
        /// Only handlers in this class set this flag; Cancel asks for confirmation only when it is
        /// true.
        /// </summary>
        private bool m_modified;
        private System.ComponentModel.Container components;
        private ContextMenu contextMenuLogicValues;
        private MenuItem menuLogicValuesAdd;
        private MenuItem menuLogicValuesReset;

        /// <summary>
        /// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or the casts throw;
        /// the study is taken from that variable.
        /// </summary>
        public FFunctionLogicDlg(object v)
        {
            InitializeComponent();
            SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
            m_variable = (SDBVariable)wrapper.data;
            m_study = m_variable.study;
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FFunctionLogicDlg));
            this.labelFormula = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.listViewValues = new Sytaria.Functions.SDBListViewLogicValues();
            this.columnHeaderVarCst = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderOper = new System.Windows.Forms.ColumnHeader();
            this.buttonVariable = new System.Windows.Forms.Button();
            this.buttonReset = new System.Windows.Forms.Button();
            this.contextMenuLogicValues = new System.Windows.Forms.ContextMenu();
            this.menuLogicValuesAdd = new System.Windows.Forms.MenuItem();
            this.menuLogicValuesReset = new System.Windows.Forms.MenuItem();
            this.SuspendLayout();
            // 
            // labelFormula
            // 
            resources.ApplyResources(this.labelFormula, "labelFormula");
            this.labelFormula.Name = "labelFormula";
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // listViewValues
            // 
            resources.ApplyResources(this.listViewValues, "listViewValues");
            this.listViewValues.AllowReplace = true;
            this.listViewValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderVarCst,
            this.columnHeaderOper});
            this.listViewValues.DeleteTagEvent = null;
            this.listViewValues.Find = null;
            this.listViewValues.FullRowSelect = true;
            this.listViewValues.GridLines = true;
            this.listViewValues.MeasureItem = null;
            this.listViewValues.MultiSelect = false;
            this.listViewValues.Name = "listViewValues";
            this.listViewValues.NewTagEvent = null;
            this.listViewValues.selectedColumn = 0;
            this.listViewValues.Variable = null;
            this.listViewValues.View = System.Windows.Forms.View.Details;
            this.listViewValues.DoubleClick += new System.EventHandler(this.listViewValues_DoubleClick);
            // 
            // columnHeaderVarCst
            // 
            resources.ApplyResources(this.columnHeaderVarCst, "columnHeaderVarCst");
            // 
            // columnHeaderOper
            // 
            resources.ApplyResources(this.columnHeaderOper, "columnHeaderOper");
            // 
            // buttonVariable
            // 
            resources.ApplyResources(this.buttonVariable, "buttonVariable");
            this.buttonVariable.Name = "buttonVariable";
            this.buttonVariable.Click += new System.EventHandler(this.buttonVariable_Click);
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // contextMenuLogicValues
            // 
            this.contextMenuLogicValues.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuLogicValuesAdd,
            this.menuLogicValuesReset});
            resources.ApplyResources(this.contextMenuLogicValues, "contextMenuLogicValues");
            // 
            // menuLogicValuesAdd
            // 
            this.menuLogicValuesAdd.Index = 0;
            resources.ApplyResources(this.menuLogicValuesAdd, "menuLogicValuesAdd");
            this.menuLogicValuesAdd.Click += new System.EventHandler(this.menuLogicValuesAdd_Click);
            // 
            // menuLogicValuesReset
            // 
            this.menuLogicValuesReset.Index = 1;
            resources.ApplyResources(this.menuLogicValuesReset, "menuLogicValuesReset");
            this.menuLogicValuesReset.Click += new System.EventHandler(this.menuLogicValuesReset_Click);
            // 
            // FFunctionLogicDlg
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.buttonCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ContextMenu = this.contextMenuLogicValues;
            this.Controls.Add(this.buttonVariable);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.listViewValues);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.labelFormula);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "FFunctionLogicDlg";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.FFunctionLogicDlg_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Opens the variable's transaction before reading the stored lines, so every later commit
        /// or rollback in this dialog applies to it.
        /// </summary>
        private void FFunctionLogicDlg_Load(object sender, EventArgs e)
        {
            listViewValues.FullRowSelect = false;
            m_variable.StartTransaction();
            // Assumes the variable's run is already a logic function; any other run type makes
            // this cast throw.
            ArrayList list = ((SDBFunctionLogic)m_variable.run).LogicLines;
            // At least twenty rows, more when more lines are stored, so Items[0] below is always
            // present.
            for (int i = 0; i < Math.Max(20, list.Count); ++i)
            {
                listViewValues.AddItem();
            }
            // With 3 stored lines the list has 20 rows: rows 0 to 2 take the stored values and
            // rows 3 to 19 are reset. With no stored lines every row is reset.
            if (list.Count > 0)
            {
                int count = 0;
                foreach (ListViewItem item in listViewValues.Items)
                {
                    SDBLogicDisplayWrapper wrapper = (SDBLogicDisplayWrapper)item.Tag;
                    if (list.Count > count)
                        ((SDBLogicLine)wrapper.data).SetValues(list[count++]);
                    else
                        ((SDBLogicLine)wrapper.data).ResetItem();
                }
            }
            else
            {
                int count = 0;
                foreach (ListViewItem item in listViewValues.Items)
                {
                    {
                        SDBLogicDisplayWrapper wrapper = (SDBLogicDisplayWrapper)item.Tag;
                        if (list.Count > count)
                            ((SDBLogicLine)wrapper.data).SetValues(list[count++]);
                        else
                            ((SDBLogicLine)wrapper.data).ResetItem();
                    }
                }
            }
            // Selects the first row and column and focuses the list, so the variable button acts
            // on row 0 without a click first.
            listViewValues.Items[0].Selected = true;
            listViewValues.selectedColumn = 0;
            listViewValues.Select();
        }

        /// <summary>
        /// Picks a simple or multiple variable for the selected row through FChooseVariable and
        /// keeps the row's operator.
        /// </summary>
        private void buttonVariable_Click(object sender, EventArgs e)
        {
            if (listViewValues.SelectedItems.Count == 0)
                return;
            ListViewItem item = listViewValues.SelectedItems[0];
            ArrayList values = (ArrayList)((SDBLogicLine)((SDBListViewItemWrapper)item.Tag).data).GetValues();
            FChooseVariable dlg;
            ArrayList types = new ArrayList();
            types.Add(EVariableType.SIMPLE);
            types.Add(EVariableType.MULTIPLE);
            // The chooser starts on the row's current variable only when that name, without title,
            // is a key of the study's variable table; otherwise it opens with no preselection.
            string name = SDBFunction.VarNameWithoutTitle(values[0]);
            if ("" != name && m_study.variablesHT.ContainsKey(name))
            {
                dlg = new FChooseVariable(m_variable, name, types, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
            }
            else
            {
                dlg = new FChooseVariable(m_variable, types, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
            }
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                if (dlg.listViewVariables.SelectedIndices.Count > 0)
                {
                    ListViewItem itemDlg = dlg.listViewVariables.Items[dlg.listViewVariables.SelectedIndices[0]];
                    // A multi-dimensional choice is refused when the edited variable has one
                    // dimension.
                    if (dlg.IsMoreThanOneDimension(itemDlg) && m_variable.dimension == 1)
                    {
                        SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
                        return;
                    }
                    string newName = dlg.GetVariableNameWithoutDimension(itemDlg);
                    // The study lookup uses the name without title, while the row stores newName
                    // as the chooser returned it.
                    name = SDBFunction.VarNameWithoutTitle(newName);
                    {
                        SDBVariable v = m_variable.study.GetVariable(name);
                        // When both variables have more than one dimension, the counts must match:
                        // 2 against 3 is refused, 2 against 2 passes.
                        if (v.dimension > 1 && m_variable.dimension > 1 && m_variable.dimension != v.dimension
                            && dlg.IsMoreThanOneDimension(itemDlg))
                        {
                            SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch", null);
                            return;
                        }
                    }
                    SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)item.Tag;
                    // Values are read again so the new line gets the chosen variable together with
                    // the operator in values[1].
                    values = (ArrayList)((SDBLogicLine)wrapper.data).GetValues();
                    ((SDBLogicLine)wrapper.data).SetValues(new SDBLogicLine(newName, values[1]));
                    m_modified = true;
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// Adds a row through the list control, placed before the current one, and marks the dialog
        /// modified.
        /// </summary>
        private void menuLogicValuesAdd_Click(object sender, EventArgs e)
        {
            this.listViewValues.InsertItem(ESDBListViewItemPosition.BEFORE);
            m_modified = true;
        }

        /// <summary>
        /// Clears both cells of the selected row. With no selection, nothing changes and m_modified
        /// keeps its value.
        /// </summary>
        private void menuLogicValuesReset_Click(object sender, EventArgs e)
        {
            if (listViewValues.SelectedItems.Count > 0)
            {
                SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)listViewValues.SelectedItems[0].Tag;
                ((SDBLogicLine)wrapper.data).SetValues(new SDBLogicLine("", ""));
                m_modified = true;
                this.Refresh();
            }
        }

        /// <summary>
        /// The variable's function is replaced with a fresh logic function before the rows are
        /// checked and written into it.
        /// </summary>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            m_variable.run = SDBFunction.newFunction(EFunctionType.LOGIC, m_variable);
            ArrayList logicLines = new ArrayList();
            SDBLogicLine logicLine = null;
            bool error = false;
            foreach (ListViewItem item in listViewValues.Items)
            {
                SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)item.Tag;
                ArrayList values = (ArrayList)((SDBLogicLine)wrapper.data).GetValues();
                // Rows with both cells filled are kept and rows with both cells empty are skipped.
                // A row with one empty cell is kept but raises the error flag.
                if ("" != (string)values[0] && "" != (string)values[1])
                    logicLine = new SDBLogicLine(values[0], values[1]);
                else if ("" == (string)values[0] && "" == (string)values[1])
                    continue;
                else
                {
                    logicLine = new SDBLogicLine(values[0], values[1]);
                    error = true;
                }
                if (logicLine != null)
                {
                    logicLines.Add(logicLine);
                    logicLine = null;
                }
            }
            // An error means at least one half-filled row was added, so logicLines is non-empty
            // and its last entry exists.
            if (error)
            {
                SDBLogicLine lastLine = (SDBLogicLine)logicLines[logicLines.Count - 1];
                bool change = false;
                bool incomplete = false;
                for (int i = 0; i < logicLines.Count; i++)
                {
                    SDBLogicLine checkedLine = (SDBLogicLine)logicLines[i];
                    if ("" != checkedLine.VarOrConst && "" != checkedLine.Operator)
                        continue;
                    else if ("" == checkedLine.VarOrConst && "" == checkedLine.Operator)
                        continue;

                    // A partial line is repaired only when it equals the last collected line and
                    // has no operator; it then gets a single-space operator. For example, rows (A,
                    // AND), (B, empty) save as valid, with B given " ". Any other partial line,
                    // such as (empty, AND), marks the definition incomplete.
                    if (lastLine.Equals(checkedLine) && "" == lastLine.Operator)
                    {
                        logicLines[logicLines.Count - 1] = new SDBLogicLine(lastLine.VarOrConst, " ");
                        change = true;
                    }
                    else
                        incomplete = true;
                }
                // The user is asked to confirm when nothing was repaired or when a line stays
                // incomplete.
                if (!change || incomplete)
                {
                    string msg = FMain.message("Operator.Warning.IncompleteDefintion");
                    string caption = FMain.message("Warning.SaveAsIs");
                    if (MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        // Rolling back and reopening keeps the dialog inside a transaction.
                        // DialogResult None cancels the OK button's close so the user can keep
                        // editing.
                        m_variable.Rollback();
                        m_variable.StartTransaction();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    else
                    {
                        ((SDBFunctionLogic)m_variable.run).Valid = false;
                        // Saving as is marks the function invalid and records an error against
                        // this variable in the study.
                        m_study.AddError(0,0, m_variable, "Study.Errors.InvalidLogicDefinition");
                    }
                }
                else
                    ((SDBFunctionLogic)m_variable.run).Valid = true;

            }
            // When every row is empty, the cleared function is committed and the dialog closes
            // without setting LogicLines.
            if (logicLines.Count == 0)
            {
                m_variable.Commit();
                this.Close();
                return;
            }
            ((SDBFunctionLogic)m_variable.run).LogicLines = logicLines;
            // The set of used variables is rebuilt from scratch, taking the first cell of every
            // saved line.
            m_variable.VarsUsedHT.Clear();
            foreach (SDBLogicLine sdbLogicLine in logicLines)
            {
                m_variable.AddToVarsUsed(sdbLogicLine.VarOrConst);
            }
            m_variable.Commit();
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

        /// <summary>
        /// When there are no changes, or the user confirms, the edits are rolled back and the
        /// dialog closes. Answering No keeps it open by clearing DialogResult.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            string msg = FMain.message("Warning.Quit.AskConfirmation");
            string caption = FMain.message("Warning.CancelModifications");

            if (m_modified && MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                this.DialogResult = DialogResult.None;
                return;
            }
            m_variable.Rollback();
            this.Close();
        }

        /// <summary>
        /// Clears the selected row like the context menu does, but sets m_modified even when no row
        /// is selected.
        /// </summary>
        private void buttonReset_Click(object sender, EventArgs e)
        {
            menuLogicValuesReset_Click(sender, e);
            m_modified = true;
        }

        /// <summary>
        /// Double-clicking a row opens the same variable chooser as the variable button.
        /// </summary>
        private void listViewValues_DoubleClick(object sender, EventArgs e)
        {
            this.buttonVariable_Click(sender, e);
        }
    }
}
