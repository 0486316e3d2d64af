/*
 * Shows an export request's variables as an editable SDBListView with one row per request
 * variable. Load stores the request, builds the column template from the study and removes column
 * 1 when the study has no levels; Reload then makes one item per variable, whose Tag wraps that
 * variable with the template. Insert, delete and swap calls from the base list view are passed on
 * to the request, so the request's variable order and the rows stay in step. The nested editor
 * classes decide, cell by cell, the text shown and whether the cell is enabled or visible, based
 * on the row's request variable and its study variable's type.
 */
using System.Collections;
using System.Collections.Generic;
using Sytaria.Study;
using SDBListView;

namespace Sytaria.Export
{
    public class SDBListViewExportRequestVariables : SDBListView.SDBListView
    {
        /// <summary>
        /// Set by Load; every other member expects Load to have run first.
        /// </summary>
        private SDBExportRequest m_request;
        /// <summary>
        /// Built once per Load and shared by all row wrappers.
        /// </summary>
        private SDBExportRequestVariableItemTemplate m_template;

        public SDBListViewExportRequestVariables()
            : base()
        {
        }

        public void Load(SDBExportRequest request)
        {
            m_request = request;
            m_template = new SDBExportRequestVariableItemTemplate(m_request.study);
            if (!m_request.study.hasLevels)
            {
                // Removes the level column, in step with the template, which adds the level editor
                // only when the study has levels.
                Columns.RemoveAt(1);
            }

            Reload();
        }

        public override void Reload()
        {
            // Rows are rebuilt from scratch, so the item order always follows m_request.variables.
            Items.Clear();
            foreach (SDBExportRequestVariable variable in m_request.variables)
            {
                // The item text is left empty; cell contents come from the wrapper and the
                // template.
                System.Windows.Forms.ListViewItem item = Items.Add("");
                item.Tag = new SDBExportRequestVariableItemWrapper(this, variable, m_template);
            }
        }
        public override void Reload(int line)
        {
            Reload();
            // A line outside the rows, such as -1, leaves nothing selected.
            if ((line >= 0) && (line < Items.Count))
            {
                Items[line].Selected = true;
            }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            // A new variable has an empty name and level -1, which the level editor shows as
            // blank.
            string variableName = "";
            int level = -1;
            SDBExportRequestVariable request = m_request.AddVariable(index, variableName, level);
            return new SDBExportRequestVariableItemWrapper(this, request, m_template);
        }
        protected override bool DeleteTag(object tag)
        {
            // The tag given here is cast straight to the request variable.
            SDBExportRequestVariable variable = (SDBExportRequestVariable)tag;
            return m_request.RemoveVariable(variable);
        }
        protected override int Swap(int i, int j)
        {
            // The request's Swap returns j when it swapped; only then are the two item tags
            // exchanged to match, without a full reload. Otherwise i is returned and the rows stay
            // as they are.
            if (m_request.Swap(i, j) == j)
            {
                SDBExportRequestVariableItemWrapper itemI = Items[i].Tag as SDBExportRequestVariableItemWrapper;
                SDBExportRequestVariableItemWrapper itemJ = Items[j].Tag as SDBExportRequestVariableItemWrapper;
                Items[j].Tag = itemI;
                Items[i].Tag = itemJ;
                return j;
            }
            return i;
        }
        #region Tag and Template
        protected class SDBExportRequestVariableItemWrapper : SDBListViewItemWrapper
        {
            public SDBExportRequestVariableItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template) :
                base(listView, data, template)
            {
            }
            /// <summary>
            /// Column 0 belongs to the header line editor and has no value; column n reads base
            /// value n - 1, so column 2 reads value 1.
            /// </summary>
            public override object GetValue(int index)
            {
                if (index > 0)
                {
                    return base.GetValue(index - 1);
                }
                return null;
            }
            public override void SetValue(int index, object value)
            {
                // Writes to column 0 are dropped.
                if (index > 0)
                {
                    base.SetValue(index - 1, value);
                }
            }
        }

        #region Editors
        #region Level
        protected class SDBExportRequestVariableLevel : SDBListViewEditor
        {
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                // Levels of zero or below are shown blank.
                return ((variable != null) && (variable.level > 0)) ? variable.level.ToString() : "";
            }
        }
        #endregion
        #region Variable Name
        protected class SDBExportRequestVariableName : SDBListViewButtonEditor
        {
            public SDBExportRequestVariableName(SDBListViewButtonEditorDlg form):
                base(form)
            {
            }
            public override System.Windows.Forms.DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
            {
                // Variables are inserted into the request at the clicked row only when the dialog
                // returns OK.
                System.Windows.Forms.DialogResult r = base.Click(colX, colWidth, mx, my, line, column, data);
                if (r == System.Windows.Forms.DialogResult.OK)
                {
                    // m_form must be the FVariableChooser that the template passes to this editor.
                    Sytaria.Study.FVariableChooser form = (Sytaria.Study.FVariableChooser)m_form;
                    ((SDBExportRequestVariable)data.data).request.InsertVariables(line, form.selection);
                    // The list reloads and reselects the clicked line only when at least one
                    // variable was chosen.
                    if (form.selection.Count > 0)
                    {
                        data.listView.Reload(line);
                    }
                }
                return r;
            }
        }
        #endregion
        #region Length
        protected class SDBExportRequestVariableLength : SDBListViewTextBoxInt
        {
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                // Lengths of zero or below are shown blank.
                return ((variable != null) && (variable.length > 0)) ? variable.length.ToString() : "";
            }
        }
        #endregion
        #region Decimals
        protected class SDBExportRequestVariableDecimals : SDBListViewTextBoxInt
        {
            /// <summary>
            /// Decimals can be edited only for NUMERIC variables; rows with no study variable stay
            /// disabled.
            /// </summary>
            public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                if (variable != null)
                {
                    SDBVariable v = variable.variable;
                    if ((v != null) && (v.type == EVariableType.NUMERIC))
                    {
                        return true;
                    }
                }
                return false;
            }
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                // Unlike length and level, a value of 0 is shown as "0"; only negative values are
                // blank.
                return ((variable != null) && (variable.decimals >= 0)) ? variable.decimals.ToString() : "";
            }
        }
        #endregion
        #region Variable x Value(s)
        protected class SDBExportRequestVariableByValues : SDBListViewCheckbox
        {
            /// <summary>
            /// The checkbox appears only for MULTIPLE variables.
            /// </summary>
            public override bool isVisible(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                if (variable != null)
                {
                    SDBVariable v = variable.variable;
                    if ((v != null) && (v.type == EVariableType.MULTIPLE))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        protected class SDBExportRequestVariableNbValues : SDBListViewTextBoxInt
        {
            /// <summary>
            /// Same rule as the checkbox above: the value count can be edited only for MULTIPLE
            /// variables.
            /// </summary>
            public override bool isEnabled(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                if (variable != null)
                {
                    SDBVariable v = variable.variable;
                    if ((v != null) && (v.type == EVariableType.MULTIPLE))
                    {
                        return true;
                    }
                }
                return false;
            }
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBExportRequestVariable variable = (SDBExportRequestVariable)data.data;
                return ((variable != null) && (variable.nbValues > 0)) ? variable.nbValues.ToString() : "";
            }
        }
        #endregion
        #region Variable NA
        /// <summary>
        /// A plain text box with no overrides.
        /// </summary>
        protected class SDBExportRequestVariableNA : SDBListViewTextBox
        {
        }
        #endregion
        #endregion
        #region Template
        protected class SDBExportRequestVariableItemTemplate : SDBListViewItemTemplate
        {
            /// <summary>
            /// The editor order is the column order: header line, optional level, name, length,
            /// decimals, by-values checkbox, value count and NA.
            /// </summary>
            public SDBExportRequestVariableItemTemplate(SDBStudy study)
            {
                m_editors.Add(new SDBListViewHeaderLine());
                if (study.hasLevels)
                {
                    m_editors.Add(new SDBExportRequestVariableLevel());
                }
                // One chooser form is made per template and reused by every row's name editor.
                m_editors.Add(new SDBExportRequestVariableName(new Sytaria.Study.FVariableChooser(study)));
                m_editors.Add(new SDBExportRequestVariableLength());
                m_editors.Add(new SDBExportRequestVariableDecimals());
                m_editors.Add(new SDBExportRequestVariableByValues());
                m_editors.Add(new SDBExportRequestVariableNbValues());
                m_editors.Add(new SDBExportRequestVariableNA());
            }
        }
        #endregion
        #endregion
    }
}
