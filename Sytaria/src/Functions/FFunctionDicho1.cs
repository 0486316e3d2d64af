/*
 * Dialog that edits a variable's Dicho1 function, whose only setting is the single variable it
 * refers to. Load starts a transaction on the edited variable; OK rebuilds the function from the
 * text box and commits, while Cancel, or any other way of closing, rolls back. m_ended records
 * that one of the two has already run, so that OnClosed does not run it a second time.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// Edits the Dicho1 function of one variable. Load opens a transaction that OK commits and
    /// Cancel rolls back, so every way out must end in one of the two.
    /// </summary>
    public class FFunctionDicho1 : SDBListView.SDBListViewButtonEditorDlg 
    {
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        /// <summary>
        /// Set only when a variable has been picked; no other change is tracked.
        /// </summary>
        private bool m_modified;
        /// <summary>
        /// True once Commit or Rollback has run for the transaction opened in Load.
        /// </summary>
        private bool m_ended;
        private SDBVariable m_variable;
        private SDBStudy m_study;
        private System.ComponentModel.IContainer components;
        private Button buttonVariable;
        private TextBox textBoxVar;
        private ToolTip toolTipVar;

        /// <summary>
        /// v must be a SDBVariableDisplayWrapper whose data is an SDBVariable, otherwise the cast
        /// throws.
        /// </summary>
        public FFunctionDicho1(object v)
        {
            InitializeComponent();

            SDBVariableDisplayWrapper vw = (SDBVariableDisplayWrapper) v;
            m_variable = (SDBVariable) vw.data;
            // The study is used to format variable names and to check that a name still exists.
            m_study = m_variable.study;
        }

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip.
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnClosed(EventArgs e)
        {
            // This covers closing through the title bar. OK and Cancel set m_ended themselves, so
            // this path does not roll back after either button.
            if (!m_ended && DialogResult != DialogResult.OK)
            {
                m_ended = true;
                m_variable.Rollback();
            }
            base.OnClosed(e);
        }
                
        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FFunctionDicho1));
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
            // FFunctionDicho1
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
            this.Name = "FFunctionDicho1";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.toolTipVar.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.FFunctionDicho1_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void FFunctionDicho1_Load(object sender, EventArgs e)
        {
            // The transaction opens only when the form loads, so a dialog that is built but never
            // shown leaves nothing open.
            m_variable.StartTransaction();
            // run must already hold a SDBFunctionDicho1.
            if (((SDBFunctionDicho1) m_variable.run).Var != null)
                textBoxVar.Text = SDBFunction.VarNameAndTitle(((SDBFunctionDicho1) m_variable.run).Var, m_study);
        }

        private void buttonVariable_Click(object sender, System.EventArgs e)
        {
            FChooseVariable fChooseVariable;
            ArrayList list = new ArrayList();
            // Only single- and multiple-choice variables can be picked.
            list.Add(EVariableType.MULTIPLE);
            list.Add(EVariableType.SIMPLE);
            
            string varName = "";
            // The box shows name and title, so only the bare name is looked up. It is preselected
            // only if it still exists in the study.
            if ("" != textBoxVar.Text) 
                varName = SDBFunction.VarNameWithoutTitle(textBoxVar.Text);
            // If the name is missing from the study, the chooser opens with nothing preselected.
            if ("" != varName && m_study.variablesHT.ContainsKey(varName))
				fChooseVariable = new FChooseVariable(m_variable, varName,
                 list, 3, (int)ELevelConstraint.SAME);
            else
                fChooseVariable = new FChooseVariable(m_variable, list, 3,
                                                      (int)ELevelConstraint.SAME);
            if(fChooseVariable.ShowDialog() == DialogResult.OK
             && fChooseVariable.listViewVariables.SelectedIndices.Count > 0)
            {
                // Only the first selected row is used.
                ListViewItem lvi =
                 fChooseVariable.listViewVariables.Items[fChooseVariable.listViewVariables.SelectedIndices[0]];
                fChooseVariable.GetVariableNameAndTitle(lvi);

                // A variable with more than one dimension is refused and the current choice is
                // kept.
                if(fChooseVariable.IsMoreThanOneDimension(lvi))
                {
                    SDBMessages.DisplayWarningOk("Warning",
                     "Warning.Only1DimensionAllowed", null);
                    return;
                }
    
                textBoxVar.Text = fChooseVariable.GetVariableNameAndTitle(lvi);
                // This flag alone decides whether Cancel asks for confirmation.
                m_modified = true;
            }
        }

        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            string message, caption;

            // A new function object is created, so any earlier choice is dropped unless the text
            // box still holds it.
            m_variable.run = SDBFunction.newFunction(EFunctionType.DICHO1, m_variable);
            if ("" != textBoxVar.Text) 
                ((SDBFunctionDicho1) m_variable.run).Var =
                 SDBFunction.VarNameWithoutTitleOccurOK(textBoxVar.Text);
            else
            {
                message = FMain.message("Warning.NoVariableChoosen");
                caption = FMain.message("Warning.SaveAsIs");
                if(MessageBox.Show(this, message, caption,
                 MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    // The button's DialogResult is OK, so without resetting it to None the form
                    // would close anyway. run has already been replaced at this point.
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            // Cleared first so a previously chosen variable does not stay among the used ones.
            m_variable.VarsUsedHT.Clear();
            // The text passed here is the text box content as shown, with the name and the title
            // together.
            m_variable.AddToVarsUsed(textBoxVar.Text);
            // Commit runs before Close. OnClosed then finds m_ended set and DialogResult OK, and
            // skips the rollback.
            m_variable.Commit();
            m_ended = true;
            Close();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            string message, caption;

            // Both messages are fetched even when no prompt is needed.
            message = FMain.message("Warning.Quit.AskConfirmation");
            caption = FMain.message("Warning.CancelModifications");
            // Without a pick in this session, Cancel rolls back at once without asking.
            if(m_modified 
             && MessageBox.Show(this, message, caption,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // m_ended is set right after the rollback so that OnClosed, which runs during Close,
            // does not roll back a second time.
            m_variable.Rollback();
            m_ended = true;
            Close();
        }
    }
}
