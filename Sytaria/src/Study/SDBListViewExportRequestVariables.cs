/*
 * Shows a study's variables as an editable list of export-request rows, one row per variable,
 * where each row's Tag is a wrapper around the variable drawn by a per-column template of editors.
 * Load must run first: it stores the variables, builds the template, drops the level column when
 * the study has no levels, and rebuilds the rows through Reload. Clicking a name cell opens a
 * variable chooser whose selection InsertVariables places at that row, while m_variableNames keeps
 * names unique. GetVariables reads the final ordered list back from the rows and skips empty ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using SDBListView;
using Sytaria.Utils;

namespace Sytaria.Study
{
    public class SDBListViewExportRequestVariables : SDBListView.SDBListView
    {
        private IList<SDBVariable> m_variables;
        private SDBExportRequestVariableItemTemplate m_template;
        /// <summary>
        /// Names currently listed, used as a set to reject duplicates.
        /// </summary>
        private Dictionary<string, string> m_variableNames = new Dictionary<string, string>();

        public SDBListViewExportRequestVariables() : base()
        {
        }

        public void Load(SDBStudy study, IList<SDBVariable> variables)
        {
            m_variables = variables;
            m_template = new SDBExportRequestVariableItemTemplate(study);
            // Column 2 is where the template would place the level editor; both are left out
            // together so columns and editors stay aligned.
            if (!study.hasLevels)
                Columns.RemoveAt(2);
            Reload();
        }

        public override void Reload()
        {
            Items.Clear();
            // Clearing both keeps the name set in step with the rows; Dictionary.Add throws
            // ArgumentException if m_variables holds two variables with the same name.
            m_variableNames.Clear();
            foreach (SDBVariable variable in m_variables)
            {
                Items.Add("").Tag = new SDBExportStudyImageRequestVariableItemWrapper(this, variable, m_template);
                m_variableNames.Add(variable.name, variable.name);
            }
        }

        public override void Reload(int line)
        {
            Reload();
            // Reselects the given row after the rebuild and ignores indices with no row.
            if (line >= 0 && line < Items.Count)
            {
                Items[line].Selected = true;
            }
        }

        /// <summary>
        /// The first new variable replaces the one in the row at index, and each later one is
        /// inserted right after it, so choosing A, B and C at row 3 fills rows 3, 4 and 5.
        /// Variables whose names are already listed are skipped and don't advance the offset. Any
        /// exception, for instance from an index with no row, is logged and not rethrown, leaving
        /// the rows changed so far as they are.
        /// </summary>
        public void InsertVariables(int index, ArrayList variables)
        {
            try
            {
                int i = 0;
                foreach (SDBVariable variable in variables)
                {
                    if (!m_variableNames.ContainsKey(variable.name))
                    {
                        if (i == 0)
                        {
                            ((SDBExportStudyImageRequestVariableItemWrapper)Items[index].Tag).Variable = variable;
                        }
                        else
                        {
                            Items.Insert(index + i, "").Tag = new SDBExportStudyImageRequestVariableItemWrapper(this, variable, m_template);
                        }
                        i++;
                        m_variableNames.Add(variable.name, variable.name);
                    }
                }
                if (index >= 0 && index < Items.Count)
                {
                    Items[index].Selected = true;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e.ToString(), "C:\\Projects\\Jsc\\Cotab\\Sytaria.Engine\\Export\\SDBListViewExportStudyImageRequestVariables.cs", "InsertVariables", 184);
            }
        }

        /// <summary>
        /// New rows start without a variable: GetValue returns null for them and GetVariables skips
        /// them until a variable is chosen.
        /// </summary>
        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            return new SDBExportStudyImageRequestVariableItemWrapper(this, null, m_template);
        }

        /// <summary>
        /// Frees a name only when the tag passed is itself an SDBVariable; returns true for every
        /// tag.
        /// </summary>
        protected override bool DeleteTag(object tag)
        {
            SDBVariable variable = tag as SDBVariable;
            if (variable != null)
            {
                m_variableNames.Remove(variable.name);
            }
            return true;
        }

        /// <summary>
        /// The order follows the rows as displayed, so moves and swaps carry through to the result.
        /// </summary>
        public IList<SDBVariable> GetVariables()
        {
            List<SDBVariable> variables = new List<SDBVariable>();
            foreach (ListViewItem item in Items)
            {
                SDBExportStudyImageRequestVariableItemWrapper w = item.Tag as SDBExportStudyImageRequestVariableItemWrapper;
                if (w != null && w.data != null)
                {
                    SDBVariable variable = w.data as SDBVariable;
                    if (variable != null)
                    {
                        variables.Add(variable);
                    }
                }
            }
            return variables;
        }

        /// <summary>
        /// Only the tags are exchanged and the ListViewItem objects keep their places; returns j,
        /// where the tag from i now sits.
        /// </summary>
        protected override int Swap(int i, int j)
        {
            object ti = Items[i].Tag;
            object tj = Items[j].Tag;

            Items[i].Tag = tj;
            Items[j].Tag = ti;

            return j;
        }

        protected class SDBExportStudyImageRequestVariableItemWrapper : SDBListViewItemWrapper
        {
            public SDBVariable Variable
            {
                get { return (SDBVariable)data; }
                set { m_data = value; }
            }

            public SDBExportStudyImageRequestVariableItemWrapper(SDBListView.SDBListView listView, SDBVariable data, SDBListViewItemTemplate template) : base(listView, (IList)data, template)
            {
            }

            /// <summary>
            /// Empty rows show nothing in any column instead of asking the base class.
            /// </summary>
            override public object GetValue(int index)
            {
                if (m_data == null)
                    return null;
                else
                    return base.GetValue(index);
            }

            /// <summary>
            /// Cell edits are ignored; a row's variable changes only through InsertVariables.
            /// </summary>
            override public void SetValue(int index, object value)
            {
            }
        }

        protected class SDBExportRequestVariableLevel : SDBListViewEditor
        {
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBVariable v = (SDBVariable)data.data;
                // An empty row, or a level of 0 or less, shows a blank cell.
                if (v != null && v.level > 0)
                {
                    return v.level.ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        protected class SDBExportRequestVariableName : SDBListViewButtonEditor
        {
            public SDBExportRequestVariableName(SDBListViewButtonEditorDlg form) : base(form)
            {
            }

            /// <summary>
            /// The base call shows the chooser dialog; only when it returns OK is the chooser's
            /// selection inserted at the clicked line through the list that owns the row.
            /// </summary>
            public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
            {
                DialogResult result = base.Click(colX, colWidth, mx, my, line, column, data);
                if (result == DialogResult.OK)
                {
                    FVariableChooser form = (FVariableChooser)m_form;
                    SDBExportStudyImageRequestVariableItemWrapper wrapper = (SDBExportStudyImageRequestVariableItemWrapper)data;
                    SDBListViewExportRequestVariables list = (SDBListViewExportRequestVariables)wrapper.listView;
                    list.InsertVariables(line, form.selection);
                }
                return result;
            }

            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBVariable v = data.data as SDBVariable;
                if (v != null)
                {
                    return v.name;
                }
                else
                {
                    return "";
                }
            }
        }

        protected class SDBExportRequestVariableType : SDBListViewEditor
        {
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBVariable v = data.data as SDBVariable;
                if (v != null)
                {
                    return v.typeAsString;
                }
                else
                {
                    return "";
                }
            }
        }

        protected class SDBExportRequestVariableItemTemplate : SDBListViewItemTemplate
        {
            /// <summary>
            /// Editors are added in column order, and the level editor is added only when the study
            /// has levels, matching the column that Load removes otherwise.
            /// </summary>
            public SDBExportRequestVariableItemTemplate(SDBStudy study)
            {
                m_editors.Add(new SDBListViewHeaderLine());
                m_editors.Add(new SDBExportRequestVariableName(new FVariableChooser(study)));
                if (study.hasLevels)
                {
                    m_editors.Add(new SDBExportRequestVariableLevel());
                }
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBExportRequestVariableType());
                m_editors.Add(new SDBListViewEditor());
                m_editors.Add(new SDBListViewEditor());
            }
        }
    }
}
