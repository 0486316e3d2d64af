/*
 * Previews several data records side by side against the study's variables and lets the user edit
 * one input value, then recompute the variables that depend on it. On load, the Records table gets
 * one column per record and one row per scalar variable or per occurrence, and each record's
 * SDBVariableData objects are put into those cells in the same order. A cell click picks one data
 * object that IsInputAllowed accepts and remembers the record it came from. Apply parses the text
 * box into that object, runs the matching input step's followers for that record, copies the
 * follower values back into the record and repaints the grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Sytaria.Study;

namespace Sytaria.DataEntry
{
    public partial class DataEntryPreviewDlg : Form
    {
        /// <summary>
        /// Its variables define the grid rows; Apply sets its NQ to the edited record's level
        /// before the followers are processed.
        /// </summary>
        private SDBStudy m_study;
        /// <summary>
        /// Entry i is shown in grid column i + 3 and in table column "recordI{i+1}".
        /// </summary>
        private IList<SDBLevelsTreeNode> m_data;
        /// <summary>
        /// Record that owns the selected cell; set on cell click and used by Apply.
        /// </summary>
        private SDBLevelsTreeNode m_currentData;
        /// <summary>
        /// Null when no editable cell is selected, which makes IsInputAllowed false and turns Apply
        /// into a no-op.
        /// </summary>
        private SDBVariableData m_currentVariableData;
        /// <summary>
        /// Apply searches these for the step whose input variable has the edited variable's name.
        /// </summary>
        private IList<SDBDataInputStep> m_steps;

        public DataEntryPreviewDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields are only stored here; the grid is built in the Load handler, so all three
        /// must be set before the form is shown.
        /// </summary>
        public DataEntryPreviewDlg(SDBStudy study, IList<SDBDataInputStep> steps, IList<SDBLevelsTreeNode> data) : this()
        {
            m_study = study;
            m_steps = steps;
            m_data = data;
        }

        private void DataEntryPreviewDlg_Load(object sender, EventArgs e)
        {
            // An empty list leaves only the three fixed columns.
            int recordCount = m_data.Count;
            // Création de la table
            System.Data.DataTable table = dataSet.Tables["Records"];
            // Création des colonnes de la table
            for (int i = 0; i < recordCount; i++)
            {
                // With 2 records this adds recordI1 and recordI2; the column type lets a cell hold
                // the SDBVariableData object itself.
                table.Columns.Add(new System.Data.DataColumn()
                {
                    Caption = String.Format("colI{0}", i + 1),
                    ColumnName = String.Format("recordI{0}", i + 1),
                    DataType = typeof(SDBVariableData)
                });
                // Generated columns are read-only, so edits go through the text box and the Apply
                // button.
                dataGridViewData.Columns.Add(new System.Windows.Forms.DataGridViewTextBoxColumn()
                {
                    HeaderText = String.Format("I={0}", i + 1),
                    DataPropertyName = String.Format("recordI{0}", i + 1),
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    ReadOnly = true
                });
            }
            // Création des lignes de la table
            foreach (SDBVariable v in m_study.variables)
            {
                // Row order here must match the fill loop below: one row per scalar variable, one
                // per occurrence otherwise.
                if (v.dimension == 1)
                {
                    table.Rows.Add(new object[] { v.variableName, v.typeAsString, v.title });
                }
                else
                {
                    foreach (SDBOccurence occ in v.occurences)
                    {
                        // The row name is shown as variable[key], for example X[2].
                        table.Rows.Add(new object[] { String.Format("{0}[{1}]", occ.variable, occ.key), occ.typeAsString, occ.title });
                    }
                }
            }
            // Alimentation de la table
            int recordNumber = 1;
            // Each record's variables must come in the same order, with the same occurrence
            // counts, as the study's variables, so that the running row index lines up with the
            // rows built above.
            foreach (SDBLevelsTreeNode data in m_data)
            {
                // Reset for each record because each record fills its own column from the top row.
                int row = 0;
                foreach (SDBVariableData vd in data.variables)
                {
                    if (vd.variable.dimension == 1)
                    {
                        table.Rows[row++][String.Format("recordI{0}", recordNumber)] = vd;
                    }
                    else
                    {
                        // A variable with three occurrence entries gives them keys 1, 2 and 3 and
                        // fills three consecutive rows.
                        int k = 1;
                        foreach (SDBVariableData occurenceData in vd.currentValue)
                        {
                            // Occurrence keys are renumbered from 1 in list order.
                            occurenceData.Key = k++;
                            table.Rows[row++][String.Format("recordI{0}", recordNumber)] = occurenceData;
                        }
                    }
                }
                recordNumber++;
            }
            // Binds the grid straight to the Records table so that the fixed and generated columns
            // find their data properties.
            dataGridViewData.DataSource = table;
        }

        /// <summary>
        /// True only when a cell is selected and its variable is an input variable, or is an
        /// occurrence whose parent variable is an input variable.
        /// </summary>
        private bool IsInputAllowed()
        {
            return (m_currentVariableData != null) && ((m_currentVariableData.variable is SDBOccurence) && ((SDBOccurence)m_currentVariableData.variable).variable.IsInputVariable || m_currentVariableData.variable.IsInputVariable);
        }
        private void dataGridViewData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks are ignored while more than one cell is selected.
            if (dataGridViewData.SelectedCells.Count != 1)
            {
                return;
            }
            int colIndex = e.ColumnIndex;
            // Columns 0 to 2 hold name, type and description, not record data; a click on the
            // header row gives row index -1.
            if (colIndex < 3) return;
            int rowIndex = e.RowIndex;
            if (rowIndex < 0) return;
            m_currentVariableData = (SDBVariableData)dataGridViewData.Rows[rowIndex].Cells[colIndex].Value;
            if (!IsInputAllowed())
            {
                m_currentVariableData = null;
                return;
            }
            // Column 3 shows the first record, so subtracting 3 gives the m_data index; column 5
            // maps to m_data[2].
            m_currentData = m_data[colIndex - 3];
            labelRecordValue.Text = dataGridViewData.Columns[colIndex].HeaderText;
            textBoxRecordValue.Text = m_currentVariableData.ToString();
            // The whole text is selected and focused so the user can type a replacement at once.
            textBoxRecordValue.Select(0, textBoxRecordValue.Text.Length);
            textBoxRecordValue.Focus();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            // Checked again because no editable cell may have been picked yet.
            if (!IsInputAllowed()) return;
            SDBVariable targetVariable = m_currentVariableData.variable;
            // The text is parsed by the variable's type together with the data's current value
            // list, and the parser's result becomes the data's NA state.
            m_currentVariableData.NA = SDBValuesParser.InitFromString(targetVariable.type, textBoxRecordValue.Text, m_currentVariableData.currentValue);
            SDBDataInputStep step = m_steps.FirstOrDefault(candidate => candidate.InputVariable.variableName == targetVariable.variableName);
            if (step != null)
            {
                // The study level is set and the record's variables are restored before
                // ProcessFollowers runs, so the followers are computed for this record and only
                // then read back.
                m_study.NQ = m_currentData.level;
                m_currentData.RestoreVariables();
                step.ProcessFollowers();
                foreach (SDBVariable follower in step.Followers)
                {
                    // Followers that have no data in this record are skipped.
                    SDBVariableData followerVD = m_currentData.variables.FirstOrDefault(vd => vd.variable.variableName == follower.variableName);
                    if (followerVD != null)
                    {
                        if (follower.dimension == 1)
                        {
                            // The existing lists are cleared and refilled rather than replaced, so
                            // the objects that the grid cells reference see the new values.
                            followerVD.NA = follower.NA;
                            followerVD.currentValue.Clear();
                            followerVD.currentValue.AddRange(follower.currentValue);
                        }
                        else
                        {
                            foreach (SDBOccurence o in follower.occurences)
                            {
                                // Keys were renumbered from 1 in Load, so key - 1 indexes the
                                // follower's list; key 2 reads index 1.
                                SDBVariableData occurenceVD = (SDBVariableData)followerVD.currentValue[o.key - 1];
                                occurenceVD.NA = o.NA;
                                occurenceVD.currentValue.Clear();
                                occurenceVD.currentValue.AddRange(o.currentValue);
                            }
                        }
                    }
                }
            }
            // Cells hold the data objects themselves, so a repaint shows the new values without
            // rebuilding the table.
            dataGridViewData.Refresh();
        }
    }
}
