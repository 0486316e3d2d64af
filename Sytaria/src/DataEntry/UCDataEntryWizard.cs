/*
 * Walks a user through entering one case at a time, one input variable per step and one value per
 * occurrence of a multi-dimension variable, and then appends the collected cases to a data file.
 * Init builds the ordered step list from the study and moves to the first step. Enter or the add
 * button runs MoveNext, which checks the typed text through the variable's InitFromString,
 * advances with Next and, when no step is left, stores the case with Push and starts over.
 * Finished cases stay in memory until saving puts each one back into the study's variables and
 * writes it through the input functions. The study's variables are shared state between the steps:
 * Reset clears them and Push stores them in a tree node.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sytaria.Functions;
using Sytaria.Misc;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.DataEntry
{
    /// <summary>
    /// Control for entering case data variable by variable.
    /// </summary>
    public class UCDataEntryWizard : UserControl
    {
        SDBStudy m_study;
        SDBVariablesEditor m_variablesEditor;
        /// <summary>
        /// Null after Reset, which is how Next knows not to continue the occurrences of the
        /// previous case's variable.
        /// </summary>
        SDBDataInputStep m_currentStep;
        SDBVariable m_currentTargetVariable;
        /// <summary>
        /// Set to -1 after Reset so the first Next lands on index 0, and equal to m_steps.Count
        /// once every step has been passed.
        /// </summary>
        int m_currentIndex;
        /// <summary>
        /// Set to -1 for a variable of dimension 1, otherwise it runs from 0 to dimension - 1.
        /// </summary>
        int m_currentOccurence;
        System.Collections.Generic.IList<SDBDataInputStep> m_steps;
        /// <summary>
        /// Finished cases not yet saved. Their count is shown on the save button, and the list is
        /// emptied only after a successful save.
        /// </summary>
        System.Collections.Generic.IList<SDBLevelsTreeNode> m_data;
        /// <summary>
        /// File name offered by the save dialog: the study's last data file at Init, then whichever
        /// file was chosen last.
        /// </summary>
        String m_lastTargetFile;
        String m_saveLabel;

        public UCDataEntryWizard()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();

            // Keeps the designer text so UpdateEditorDisplay can rebuild "label (count)" each time
            // rather than adding to an earlier count.
            m_saveLabel = this.buttonSave.Text;

        }

        /// <summary>
        /// Order matters here: the step and case lists must exist before Reset and Next run, and
        /// Next must place the first step before UpdateEditorDisplay reads it.
        /// </summary>
        public void Init(SDBStudy study, SDBVariablesEditor variablesEditor)
        {
            this.m_study = study;

            if (m_study.dataFiles != null && m_study.dataFiles.Count > 0)
            {
                this.m_lastTargetFile = (String)m_study.dataFiles[m_study.dataFiles.Count - 1];
            }
            else
            {
                this.m_lastTargetFile = "";
            }

            this.m_variablesEditor = variablesEditor;

            this.m_steps = SDBDataWriterWithLevels.BuildInputTree(study);
            this.m_data = new System.Collections.Generic.List<SDBLevelsTreeNode>();

            m_study.previewLine = 0;

            Reset();
            Next();

            this.UpdateEditorDisplay();

            return;
        }

        /// <summary>
        /// reset variables collection and data entry mechanismus
        /// </summary>
        private void Reset()
        {
            // Clearing the step without clearing m_currentTargetVariable is enough, because the
            // occurrence check in Next requires a current step.
            m_currentStep = null;
            m_currentIndex = -1;
            m_currentOccurence = -1;

            // reset variables
            foreach (SDBVariable v in m_study.variables)
            {
                v.Reset();
            }
        }

        /// <summary>
        /// Move to next case to enter data for
        /// </summary>
        /// <returns></returns>
        protected bool Next()
        {
            // check next case for current variable
            if (m_currentStep != null && m_currentTargetVariable != null && m_currentTargetVariable.dimension > 1)
            {
                // Example for dimension 3: occurrences 0, 1 and 2 stay on this step, and the
                // increment to 3 falls through to the next step.
                if (++m_currentOccurence < m_currentTargetVariable.dimension)
                {
                    return true;
                }
            }

            // check next step
            if (++m_currentIndex >= m_steps.Count)
            {
                // The case is complete. The index stays at m_steps.Count until Reset.
                return false;
            }

            this.m_currentStep = m_steps[m_currentIndex];
            this.m_currentTargetVariable = this.m_currentStep.InputVariable;

            if (this.m_currentStep.InputVariable == null)
            {
                // A step with no input variable takes no typed value and is skipped by recursing.
                // Its null target variable makes the recursive call skip the occurrence check.
                return Next();
            }

            if (m_currentTargetVariable.dimension > 1)
            {
                m_currentOccurence = 0;
            }
            else
            {
                m_currentOccurence = -1;
            }

            return true;
        }

        /// <summary>
        /// refresh variable name and index
        /// </summary>
        protected void UpdateEditorDisplay()
        {
            if (m_currentTargetVariable == null)
            {
                this.labelIndex.Text = "0";
                this.labelName.Text = "";
            }
            else
            {
                // Position is shown 1-based. A variable missing from the list makes IndexOf return
                // -1, so it is shown as 0.
                int lIndex = m_study.variables.IndexOf(m_currentTargetVariable) + 1;
                this.labelIndex.Text = lIndex.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // Example: occurrence 2 of variable Q5 is shown as Q5[2], while a single-dimension
                // variable is shown by name only.
                this.labelName.Text = m_currentTargetVariable.variableName + ((m_currentOccurence >= 0) ? "[" + m_currentOccurence + "]" : "");
                this.textBoxValue.Text = "";
            }

            // Example: with the designer text Save and three pending cases, the button reads Save
            // (3).
            this.buttonSave.Text = String.Format("{0} ({1})", m_saveLabel, m_data.Count);

            // hide preview
            m_variablesEditor.UpdatePreview(-1);

            this.textBoxValue.Focus();
        }

        /// <summary>
        /// A multi-dimension variable hands the text to its current occurrence. A non-empty message
        /// from InitFromString means the text was rejected, so the method returns false and the
        /// text box is left as typed for correction.
        /// </summary>
        private bool ProcessInput()
        {
            String lInput = this.textBoxValue.Text;

            SDBVariable lVariable = (m_currentTargetVariable.dimension > 1) ? m_currentTargetVariable.GetOccurence(m_currentOccurence) : m_currentTargetVariable;
            if (lVariable == null)
                return false;

            if (!String.IsNullOrEmpty(lVariable.InitFromString(lInput)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The node is created before Reset clears the variables, because saving later puts each
        /// case back into the variables from its node through RestoreVariables.
        /// </summary>
        private void Push()
        {
            SDBLevelsTreeNode lNode = new SDBLevelsTreeNode(m_study, true);
            m_data.Add(lNode);

            // reload form
            Reset();
        }

        /// <summary>
        /// When input is rejected, the method returns before the display refresh, so the typed text
        /// and the current position stay as they were.
        /// </summary>
        private void MoveNext()
        {
            // check input string
            if (ProcessInput() == false)
            {
                // incorrect input
                return;
            }

            // process followers only once on final occurence input
            if (m_currentTargetVariable.dimension == 1 || m_currentTargetVariable.dimension == m_currentOccurence + 1)
            {
                // Example with dimension 3: followers run only after occurrence 2 is accepted,
                // since 3 equals 2 + 1.
                m_currentStep?.ProcessFollowers();
            }

            // move next input or move next case
            if (!this.Next())
            {
                // Reset inside Push sets the index back to -1, so the following Next starts the
                // new case at the first input step.
                Push();
                this.Next();
            }

            UpdateEditorDisplay();
        }

        #region Windows Forms Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCDataEntryWizard));
            this.labelName = new System.Windows.Forms.Label();
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.labelIndex = new System.Windows.Forms.Label();
            this.buttonReset = new System.Windows.Forms.Button();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.saveDataFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.buttonPreview = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // textBoxValue
            // 
            resources.ApplyResources(this.textBoxValue, "textBoxValue");
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.KeyUp += new System.Windows.Forms.KeyEventHandler(this.textBoxValue_KeyUp);
            // 
            // labelIndex
            // 
            resources.ApplyResources(this.labelIndex, "labelIndex");
            this.labelIndex.Name = "labelIndex";
            // 
            // buttonReset
            // 
            resources.ApplyResources(this.buttonReset, "buttonReset");
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonPreview
            // 
            resources.ApplyResources(this.buttonPreview, "buttonPreview");
            this.buttonPreview.Name = "buttonPreview";
            this.buttonPreview.UseVisualStyleBackColor = true;
            this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // UCDataEntryWizard
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonPreview);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.labelIndex);
            this.Controls.Add(this.textBoxValue);
            this.Controls.Add(this.labelName);
            this.Name = "UCDataEntryWizard";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxValue;
        private System.Windows.Forms.Label labelIndex;
        private System.Windows.Forms.Button buttonReset;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.SaveFileDialog saveDataFileDialog;
        private System.Windows.Forms.Button buttonPreview;
        
        private void textBoxValue_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter does the same as the add button.
            if (e.KeyCode == Keys.Return)
            {
                this.MoveNext();
                e.Handled = true;
            }
        }

        #endregion


        private void buttonReset_Click(object sender, EventArgs e)
        {
            // Discards only the values of the case in progress. Finished cases in m_data are kept.
            this.Reset();
            this.Next();
            UpdateEditorDisplay();
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            this.MoveNext();
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // The first step that has an input variable sets the format for the whole file. An
            // INPUTCSV function gives the .csv extension and buffer mode 1; any other function
            // gives .txt and mode 0. If no step has an input variable, the click does nothing.
            SDBDataInputStep step = this.m_steps.FirstOrDefault(s => s.InputVariable != null);
            if (step == null)
                return;

            bool lIs_CSV = (step.InputVariable.run.type == EFunctionType.INPUTCSV);

            this.saveDataFileDialog.DefaultExt = lIs_CSV ? ".csv" : ".txt";
            this.saveDataFileDialog.FileName = m_lastTargetFile;
            // No overwrite prompt is shown, because the file is opened for appending and existing
            // content stays ahead of the new cases.
            this.saveDataFileDialog.OverwritePrompt = false;

            if (this.saveDataFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    this.m_lastTargetFile = this.saveDataFileDialog.FileName;
                    // This must be checked before File.Open, since FileMode.Append creates a
                    // missing file.
                    bool lIsNewFile = !File.Exists(m_lastTargetFile);

                    // save data
                    using (StreamWriter sw = new System.IO.StreamWriter(File.Open(m_lastTargetFile, FileMode.Append)))
                    {
                        SDBDataOutputBuffer buffer = new SDBDataOutputBuffer(m_study, lIs_CSV ? 1 : 0);

                        // for each case
                        foreach (SDBLevelsTreeNode lNode in m_data)
                        {
                            // Each case is written with its own level and with its variable values
                            // restored from its node.
                            m_study.NQ = lNode.level;

                            lNode.RestoreVariables();

                            // for each step
                            foreach (var steps in this.m_steps)
                            {
                                if (steps.InputVariable == null)
                                    continue;

                                // write values
                                ((SDBFunctionInputBaseImpl)steps.InputVariable.run).Write(buffer);
                            }
                            // One write per case, made after every input step has filled the
                            // buffer.
                            sw.Write(buffer.ToText());

                        }
                    }

                    // add data file in the file list
                    if (lIsNewFile)
                    {
                        // Only a file that did not exist before the save is added to the study's
                        // list and made its default data file.
                        this.m_study.dataFiles.Add(this.m_lastTargetFile);
                        this.m_study.DefaultDataFile = this.m_lastTargetFile;
                    }

                    // remove saved data
                    m_data.Clear();
                    // Cleared only after the write succeeds, so a failed save keeps the pending
                    // cases for another attempt.
                    UpdateEditorDisplay();
                }
                catch (Exception lEx)
                {
                    // Any failure, including a run that the cast above cannot convert to
                    // SDBFunctionInputBaseImpl, is logged and shown to the user instead of
                    // propagating.
                    Logger.Error(lEx);
                    SDBMessages.DisplayError(m_study.title, "DataEntryWizard.FailToSave", lEx.Message);
                }
            }
        }

        private void buttonPreview_Click(object sender, EventArgs e)
        {
            // The modal preview receives the live step and case lists.
            DataEntryPreviewDlg dlg = new DataEntryPreviewDlg(this.m_study, m_steps, m_data);
            dlg.ShowDialog();
        }
    }
}
