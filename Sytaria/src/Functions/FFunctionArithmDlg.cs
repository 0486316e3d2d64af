/*
 * Edits one variable's arithmetic function as a list of rows, each holding a variable-or-constant
 * cell and an operator cell. The constructor unwraps the variable and its study, and Load copies
 * the stored lines into the rows. The Variable button, a double-click, the context menu and the
 * Reset button change single rows. OK turns the non-empty rows into a new function on the
 * variable. m_modified is the only edit state shared between handlers, and every commit or
 * rollback relies on the transaction that Load starts, so Load must run before any other handler.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using SDBListView;
using Sytaria.Functions;
using SDBGraphics;
using Sytaria.Misc;
using Sytaria.Study;
namespace Sytaria.Functions
{
    /// <summary>
    /// Dialog that edits the arithmetic formula of one variable. Load opens a transaction on that
    /// variable, OK commits it and Cancel rolls it back.
    /// </summary>
    public class FFunctionArithmDlg : SDBListViewButtonEditorDlg
    {
        private System.Windows.Forms.Label labelFormula;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        public Sytaria.Functions.SDBListViewArithmValues listViewValues;
        private System.Windows.Forms.ColumnHeader columnHeaderVarCst;
        private System.Windows.Forms.ColumnHeader columnHeaderOper;
        private System.Windows.Forms.Button buttonVariable;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.ContextMenu contextMenuArithmValues;
        private System.Windows.Forms.MenuItem menuArithmValuesAdd;
        private System.Windows.Forms.MenuItem menuArithmValuesReset;
        
        private SDBStudy m_study;
        private SDBVariable m_variable;
        /// <summary>
        /// Set to true by a variable pick, a row insert or a reset, and nothing in this class sets
        /// it back to false. Only the Cancel handler reads it.
        /// </summary>
        private bool m_modified = false;
        private System.ComponentModel.Container components = null;
        private SDBArithmDisplayTemplate m_arithmTemplate = SDBArithmDisplayTemplate.Get();
        /// <summary>
        /// v must be an SDBVariableDisplayWrapper whose data is an SDBVariable, or the casts throw.
        /// </summary>
        public FFunctionArithmDlg(Object v)   
        {     
            InitializeComponent();
            SDBVariableDisplayWrapper wrapper = (SDBVariableDisplayWrapper)v;
            // wrapper.data is read once here and the wrapper is not kept. Later handlers work on
            // m_variable directly.
            m_variable = (SDBVariable) wrapper.data;
            // The study is kept for the name lookup in the Variable handler and for logging an
            // invalid formula on OK.
            m_study = m_variable.study;
        }

        /// <summary>
        /// Disposes the designer container when it exists, then lets the base form release its own
        /// resources.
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
				/// <summary>
				/// Reads nearly every layout and text property from the form's resources by name,
				/// so those values come from the resource file. The OK and Cancel buttons carry
				/// DialogResult values, which close a modal dialog after their Click handlers
				/// unless a handler resets DialogResult to None. AcceptButton and CancelButton map
				/// Enter and Escape to those two buttons.
				/// </summary>
				private void InitializeComponent()
				{
					System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionArithmDlg));
					this.labelFormula = new System.Windows.Forms.Label();
					this.buttonCancel = new System.Windows.Forms.Button();
					this.buttonOk = new System.Windows.Forms.Button();
					this.listViewValues = new Sytaria.Functions.SDBListViewArithmValues();
					this.columnHeaderVarCst = new System.Windows.Forms.ColumnHeader();
					this.columnHeaderOper = new System.Windows.Forms.ColumnHeader();
					this.buttonVariable = new System.Windows.Forms.Button();
					this.buttonReset = new System.Windows.Forms.Button();
					this.contextMenuArithmValues = new System.Windows.Forms.ContextMenu();
					this.menuArithmValuesAdd = new System.Windows.Forms.MenuItem();
					this.menuArithmValuesReset = new System.Windows.Forms.MenuItem();
					this.SuspendLayout();
					// 
					// labelFormula
					// 
					this.labelFormula.AccessibleDescription = resources.GetString("labelFormula.AccessibleDescription");
					this.labelFormula.AccessibleName = resources.GetString("labelFormula.AccessibleName");
					this.labelFormula.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelFormula.Anchor")));
					this.labelFormula.AutoSize = ((bool)(resources.GetObject("labelFormula.AutoSize")));
					this.labelFormula.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelFormula.Dock")));
					this.labelFormula.Enabled = ((bool)(resources.GetObject("labelFormula.Enabled")));
					this.labelFormula.Font = ((System.Drawing.Font)(resources.GetObject("labelFormula.Font")));
					this.labelFormula.Image = ((System.Drawing.Image)(resources.GetObject("labelFormula.Image")));
					this.labelFormula.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormula.ImageAlign")));
					this.labelFormula.ImageIndex = ((int)(resources.GetObject("labelFormula.ImageIndex")));
					this.labelFormula.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelFormula.ImeMode")));
					this.labelFormula.Location = ((System.Drawing.Point)(resources.GetObject("labelFormula.Location")));
					this.labelFormula.Name = "labelFormula";
					this.labelFormula.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelFormula.RightToLeft")));
					this.labelFormula.Size = ((System.Drawing.Size)(resources.GetObject("labelFormula.Size")));
					this.labelFormula.TabIndex = ((int)(resources.GetObject("labelFormula.TabIndex")));
					this.labelFormula.Text = resources.GetString("labelFormula.Text");
					this.labelFormula.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelFormula.TextAlign")));
					this.labelFormula.Visible = ((bool)(resources.GetObject("labelFormula.Visible")));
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
					// listViewValues
					// 
					this.listViewValues.AccessibleDescription = resources.GetString("listViewValues.AccessibleDescription");
					this.listViewValues.AccessibleName = resources.GetString("listViewValues.AccessibleName");
					this.listViewValues.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("listViewValues.Alignment")));
					this.listViewValues.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("listViewValues.Anchor")));
					this.listViewValues.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("listViewValues.BackgroundImage")));
					this.listViewValues.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																																													 this.columnHeaderVarCst,
																																													 this.columnHeaderOper});
					this.listViewValues.DeleteTagEvent = null;
					this.listViewValues.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("listViewValues.Dock")));
					this.listViewValues.Enabled = ((bool)(resources.GetObject("listViewValues.Enabled")));
					this.listViewValues.Find = null;
					this.listViewValues.Font = ((System.Drawing.Font)(resources.GetObject("listViewValues.Font")));
					this.listViewValues.FullRowSelect = true;
					this.listViewValues.GridLines = true;
					this.listViewValues.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("listViewValues.ImeMode")));
					this.listViewValues.LabelWrap = ((bool)(resources.GetObject("listViewValues.LabelWrap")));
					this.listViewValues.Location = ((System.Drawing.Point)(resources.GetObject("listViewValues.Location")));
					this.listViewValues.MeasureItem = null;
					this.listViewValues.MultiSelect = false;
					this.listViewValues.Name = "listViewValues";
					this.listViewValues.NewTagEvent = null;
					this.listViewValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("listViewValues.RightToLeft")));
					this.listViewValues.selectedColumn = 0;
					this.listViewValues.Size = ((System.Drawing.Size)(resources.GetObject("listViewValues.Size")));
					this.listViewValues.TabIndex = ((int)(resources.GetObject("listViewValues.TabIndex")));
					this.listViewValues.Text = resources.GetString("listViewValues.Text");
					this.listViewValues.Variable = null;
					this.listViewValues.View = System.Windows.Forms.View.Details;
					this.listViewValues.Visible = ((bool)(resources.GetObject("listViewValues.Visible")));
					this.listViewValues.DoubleClick += new System.EventHandler(this.listViewValues_DoubleClick);
					// 
					// columnHeaderVarCst
					// 
					this.columnHeaderVarCst.Text = resources.GetString("columnHeaderVarCst.Text");
					this.columnHeaderVarCst.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderVarCst.TextAlign")));
					this.columnHeaderVarCst.Width = ((int)(resources.GetObject("columnHeaderVarCst.Width")));
					// 
					// columnHeaderOper
					// 
					this.columnHeaderOper.Text = resources.GetString("columnHeaderOper.Text");
					this.columnHeaderOper.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("columnHeaderOper.TextAlign")));
					this.columnHeaderOper.Width = ((int)(resources.GetObject("columnHeaderOper.Width")));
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
					this.buttonVariable.Visible = ((bool)(resources.GetObject("buttonVariable.Visible")));
					this.buttonVariable.Click += new System.EventHandler(this.buttonVariable_Click);
					// 
					// buttonReset
					// 
					this.buttonReset.AccessibleDescription = resources.GetString("buttonReset.AccessibleDescription");
					this.buttonReset.AccessibleName = resources.GetString("buttonReset.AccessibleName");
					this.buttonReset.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonReset.Anchor")));
					this.buttonReset.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonReset.BackgroundImage")));
					this.buttonReset.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonReset.Dock")));
					this.buttonReset.Enabled = ((bool)(resources.GetObject("buttonReset.Enabled")));
					this.buttonReset.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonReset.FlatStyle")));
					this.buttonReset.Font = ((System.Drawing.Font)(resources.GetObject("buttonReset.Font")));
					this.buttonReset.Image = ((System.Drawing.Image)(resources.GetObject("buttonReset.Image")));
					this.buttonReset.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonReset.ImageAlign")));
					this.buttonReset.ImageIndex = ((int)(resources.GetObject("buttonReset.ImageIndex")));
					this.buttonReset.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonReset.ImeMode")));
					this.buttonReset.Location = ((System.Drawing.Point)(resources.GetObject("buttonReset.Location")));
					this.buttonReset.Name = "buttonReset";
					this.buttonReset.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonReset.RightToLeft")));
					this.buttonReset.Size = ((System.Drawing.Size)(resources.GetObject("buttonReset.Size")));
					this.buttonReset.TabIndex = ((int)(resources.GetObject("buttonReset.TabIndex")));
					this.buttonReset.Text = resources.GetString("buttonReset.Text");
					this.buttonReset.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonReset.TextAlign")));
					this.buttonReset.Visible = ((bool)(resources.GetObject("buttonReset.Visible")));
					this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
					// 
					// contextMenuArithmValues
					// 
					this.contextMenuArithmValues.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																																																 this.menuArithmValuesAdd,
																																																 this.menuArithmValuesReset});
					this.contextMenuArithmValues.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("contextMenuArithmValues.RightToLeft")));
					// 
					// menuArithmValuesAdd
					// 
					this.menuArithmValuesAdd.Enabled = ((bool)(resources.GetObject("menuArithmValuesAdd.Enabled")));
					this.menuArithmValuesAdd.Index = 0;
					this.menuArithmValuesAdd.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuArithmValuesAdd.Shortcut")));
					this.menuArithmValuesAdd.ShowShortcut = ((bool)(resources.GetObject("menuArithmValuesAdd.ShowShortcut")));
					this.menuArithmValuesAdd.Text = resources.GetString("menuArithmValuesAdd.Text");
					this.menuArithmValuesAdd.Visible = ((bool)(resources.GetObject("menuArithmValuesAdd.Visible")));
					this.menuArithmValuesAdd.Click += new System.EventHandler(this.menuArithmValuesAdd_Click);
					// 
					// menuArithmValuesReset
					// 
					this.menuArithmValuesReset.Enabled = ((bool)(resources.GetObject("menuArithmValuesReset.Enabled")));
					this.menuArithmValuesReset.Index = 1;
					this.menuArithmValuesReset.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("menuArithmValuesReset.Shortcut")));
					this.menuArithmValuesReset.ShowShortcut = ((bool)(resources.GetObject("menuArithmValuesReset.ShowShortcut")));
					this.menuArithmValuesReset.Text = resources.GetString("menuArithmValuesReset.Text");
					this.menuArithmValuesReset.Visible = ((bool)(resources.GetObject("menuArithmValuesReset.Visible")));
					this.menuArithmValuesReset.Click += new System.EventHandler(this.menuArithmValuesReset_Click);
					// 
					// FFunctionArithmDlg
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
					this.ContextMenu = this.contextMenuArithmValues;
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
					this.Name = "FFunctionArithmDlg";
					this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
					this.ShowInTaskbar = false;
					this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
					this.Text = resources.GetString("$this.Text");
					this.Load += new System.EventHandler(this.FFunctionArithmDlg_Load);
					this.ResumeLayout(false);
				}

        private void FFunctionArithmDlg_Load(object sender, System.EventArgs e)
        {
            // This overrides the true value set in InitializeComponent, so false is the value the
            // list keeps.
            this.listViewValues.FullRowSelect = false;
            // The transaction opens before any edit, so the Rollback and Commit calls later in
            // this dialog have one to close.
            m_variable.StartTransaction();
            // The cast assumes run already holds an arithmetic function and throws otherwise.
            ArrayList arithmLines = ((SDBFunctionArithm) m_variable.run).ArithmLines;
            // At least twenty rows, more when more lines are stored. Stored lines fill them in
            // order and the remaining rows are reset.
            for (int index=0; index < Math.Max(20, arithmLines.Count); index++)
                listViewValues.AddItem();
            // With, for example, three stored lines and twenty rows, rows 0 to 2 take the lines in
            // order and rows 3 to 19 are reset.
            if (arithmLines.Count > 0)
            {
                int lineIndex=0;
                foreach(ListViewItem lvi in listViewValues.Items)
                {
                    // Each row's Tag wraps the SDBArithmLine backing that row. The loop edits
                    // those lines in place rather than the ListViewItem.
                    SDBArithmDisplayWrapper wrapper = (SDBArithmDisplayWrapper)lvi.Tag;
                    if(arithmLines.Count > lineIndex)
                        ((SDBArithmLine)wrapper.data).SetValues(arithmLines[lineIndex++]);
                    else
                        ((SDBArithmLine)wrapper.data).ResetItem();
                }
            }
            else
            {
                // Here the stored list is empty, so the Count test never passes and every row is
                // reset.
                int lineIndex=0;
                foreach(ListViewItem lvi in listViewValues.Items)
                {
                    SDBArithmDisplayWrapper wrapper = (SDBArithmDisplayWrapper)lvi.Tag;
                    if(arithmLines.Count > lineIndex)
                        ((SDBArithmLine)wrapper.data).SetValues(arithmLines[lineIndex++]);
                    else
                        ((SDBArithmLine)wrapper.data).ResetItem();
                }
            }
            // Row 0 always exists here, because twenty rows were just added.
            this.listViewValues.Items[0].Selected = true;
            // Column 0 is the variable-or-constant column, the first of the two headers added in
            // InitializeComponent.
            this.listViewValues.selectedColumn = 0;
            // Gives the list keyboard focus so that editing can start on the selected row.
            this.listViewValues.Select();
        }

        private void buttonVariable_Click(object sender, System.EventArgs e)
        {
            // Does nothing when no row is selected. MultiSelect is off, so there is at most one.
            if (this.listViewValues.SelectedItems.Count == 0)
                return;
            ListViewItem lvi = this.listViewValues.SelectedItems[0];
            // values[0] is the row's variable-or-constant text and values[1] is its operator.
            ArrayList values = (ArrayList) ((SDBArithmLine)((SDBListViewItemWrapper)lvi.Tag).data).GetValues();
            FChooseVariable fcv;
            ArrayList variables = new ArrayList();
            // Only SIMPLE and NUMERIC variables are offered.
            variables.Add(EVariableType.SIMPLE);
            variables.Add(EVariableType.NUMERIC);
            // VarNameWithoutTitle turns the stored text into the key that is checked against
            // variablesHT.
            string currentName = SDBFunction.VarNameWithoutTitle(values[0]);
            // The current variable is preselected only if its name still exists in the study.
            if ("" != currentName && m_study.variablesHT.ContainsKey(currentName))
                fcv = new FChooseVariable(m_variable, currentName, variables, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
            else
                fcv = new FChooseVariable(m_variable, variables, (int)EDimensionConstraint.SINGLE, (int)ELevelConstraint.SAME_OR_SINGLE);
            // Nothing changes when the chooser is cancelled or closes with no selection.
            if(fcv.ShowDialog() == DialogResult.OK && fcv.listViewVariables.SelectedIndices.Count > 0)
            {
                ListViewItem chosenItem = fcv.listViewVariables.Items[fcv.listViewVariables.SelectedIndices[0]];
                // A one-dimension target rejects any multi-dimension pick.
                if (fcv.IsMoreThanOneDimension(chosenItem) && m_variable.dimension == 1)
                {
                    // Returning here leaves the row and m_modified unchanged.
                    SDBMessages.DisplayWarningOk("Warning", "Warning.Only1DimensionAllowed", null);
                    return;
                }
                // s keeps the chooser's text as the row will store it, while currentName is the
                // form used to fetch the variable.
                string s = fcv.GetVariableNameWithoutDimension(chosenItem);
                currentName = SDBFunction.VarNameWithoutTitle(s);
                SDBVariable tested = m_variable.study.GetVariable(currentName);
                // Rejected only when both are multi-dimensional with different dimension counts. A
                // one-dimension pick fits any target.
                if (tested.dimension > 1 && m_variable.dimension > 1 && m_variable.dimension != tested.dimension
                    && fcv.IsMoreThanOneDimension(chosenItem))
                {
                    // For example, a two-dimension target with a three-dimension pick stops here,
                    // while the same target with a two-dimension pick passes.
                    SDBMessages.DisplayWarningOk("Warning", "Warning.DimensionsShouldMatch", null);
                    return;
                }
                SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)lvi.Tag;
                // The operator cell is read again and carried over, so a row "X,+" becomes "Y,+"
                // after choosing Y. Only the first cell changes.
                values = (ArrayList) ((SDBArithmLine)wrapper.data).GetValues();
                ((SDBArithmLine)wrapper.data).SetValues(new SDBArithmLine(s, values[1]));
                m_modified = true;
            }
        }

        private void menuArithmValuesAdd_Click(object sender, System.EventArgs e)
        {
            // The new empty row goes before the current row. m_modified is set whether or not
            // anything was selected.
            this.listViewValues.InsertItem(ESDBListViewItemPosition.BEFORE);
            m_modified = true;
        }

        private void menuArithmValuesReset_Click(object sender, System.EventArgs e)
        {
            if (listViewValues.SelectedItems.Count > 0)
            {
                ListViewItem lvi = listViewValues.SelectedItems[0];
                SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper) (lvi.Tag);
                ((SDBArithmLine)wrapper.data).SetValues(new SDBArithmLine("", ""));
                m_modified = true;
                // Repaints so the cleared row shows at once.
                this.Refresh();
            }
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            // run is replaced before the rows are read, so the lines rebuilt below are the whole
            // new definition.
            m_variable.run=SDBFunction.newFunction(EFunctionType.ARITHM, m_variable);
            ArrayList arithmLines = new ArrayList();
            SDBArithmLine arithmLine = null;
            bool incompleteLine = false;
            // Rows are scanned from top to bottom, so the saved lines keep the list's order.
            foreach(ListViewItem lvi in this.listViewValues.Items)
            {
                SDBListViewItemWrapper wrapper = (SDBListViewItemWrapper)lvi.Tag;
                ArrayList values = (ArrayList) ((SDBArithmLine)wrapper.data).GetValues();
                // Rows with both cells empty are skipped. Rows with exactly one cell filled are
                // kept but flag the formula as incomplete.
                if ("" != (string)values[0] && "" != (string)values[1])
                    arithmLine = new SDBArithmLine(values[0], values[1]);
                else
                    if ("" == (string)values[0] && "" == (string)values[1])
                        continue;
                    else
                    {
                        arithmLine = new SDBArithmLine(values[0], values[1]);
                        incompleteLine = true;
                    }
                if (null != arithmLine)
                    arithmLines.Add(arithmLine);
                arithmLine = null;
            }
            if (incompleteLine)
            {
                // arithmLines holds at least one line here, because a row that sets incompleteLine
                // is also added to the list.
                SDBArithmLine lastLine = (SDBArithmLine)arithmLines[arithmLines.Count - 1];
                bool lastOperatorMissing = false;
                bool otherLineIncomplete = false;
                for (int index = 0; index < arithmLines.Count; index++)
                {
                    SDBArithmLine checkedLine = (SDBArithmLine)arithmLines[index];
                    // Empty lines never reach this list, so each line checked here is either
                    // complete or half filled.
                    bool complete = "" != checkedLine.VarOrConst && "" != checkedLine.Operator;
                    bool empty = "" == checkedLine.VarOrConst && "" == checkedLine.Operator;
                    // A last line with a value but no operator gets a single-space operator and
                    // counts as complete. For example, rows "A,+" and "B," save as "A,+" and "B,
                    // ".
                    if (!complete && !empty && lastLine.Equals(checkedLine) && "" == lastLine.Operator)
                    {
                        arithmLines[arithmLines.Count - 1] = new SDBArithmLine(lastLine.VarOrConst, " ");
                        lastOperatorMissing = true;
                    }
                    else if (!complete && !empty)
                        otherLineIncomplete = true;
                }
                // The prompt appears unless the only gap is a missing operator on the last line.
                // For example, rows "A,+" and ",-" leave the last line without a value. Rows "A,"
                // and "B,+" leave an earlier line without an operator. Both cases reach the
                // prompt.
                if (!lastOperatorMissing || otherLineIncomplete)
                {
                    string msg = FMain.message("Operator.Warning.IncompleteDefintion");
                    string caption = FMain.message("Warning.SaveAsIs");
                    if (MessageBox.Show(this, msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    {
                        // Restarting the transaction after the rollback keeps further edits
                        // undoable. DialogResult None cancels the OK button's automatic close, so
                        // the dialog stays open.
                        m_variable.Rollback();
                        m_variable.StartTransaction();
                        this.DialogResult = DialogResult.None;
                        return;
                    }
                    ((SDBFunctionArithm) m_variable.run).Valid = false;
                    // The user chose Yes, so the formula is saved flagged invalid and an error is
                    // logged on the study.
                    m_study.AddError(0, 0, m_variable, "Study.Errors.InvalidArithmDefinition");
                }
                else
                    ((SDBFunctionArithm) m_variable.run).Valid = true;
            }
            // When every row is empty the dialog commits the cleared function and closes.
            if (arithmLines.Count == 0)
            {
                // This path commits the fresh function without assigning lines or touching the
                // used-variable table.
                m_variable.Commit();
                this.Close();
            }
            else
            {
                ((SDBFunctionArithm) m_variable.run).ArithmLines = arithmLines;
                // The used-variable table is rebuilt from scratch, so variables dropped from the
                // formula no longer count as used.
                m_variable.VarsUsedHT.Clear();
                foreach(SDBArithmLine line in arithmLines)
                    m_variable.AddToVarsUsed(line.VarOrConst);
                // Commit comes after run, its lines and the used-variable table are all set.
                m_variable.Commit();
                this.Close();
            }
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
            // Both strings are message keys resolved through FMain.message.
            string msg,caption;
            msg = FMain.message("Warning.Quit.AskConfirmation");
            caption = FMain.message("Warning.CancelModifications");
            // Confirmation is asked only after a tracked edit. No cancels the automatic close and
            // keeps the dialog open.
            if (m_modified && MessageBox.Show(this, msg, caption,MessageBoxButtons.YesNo,MessageBoxIcon.Warning) == DialogResult.No)
                this.DialogResult = DialogResult.None;
            else
            {
                // The rollback comes before Close, so the edits are undone before OnClosed runs
                // with a Cancel result.
                m_variable.Rollback();
                this.Close();
            }
        }

        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            // Marks the dialog modified even when no row was selected, which the menu handler
            // alone does not do.
            menuArithmValuesReset_Click(sender, e);
            m_modified = true;
        }

        private void listViewValues_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking a row acts as the Variable button.
            this.buttonVariable_Click(sender, e);
        }
    }
}
