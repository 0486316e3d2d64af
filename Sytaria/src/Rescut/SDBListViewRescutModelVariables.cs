/*
 * Shows and edits an ordered list of chosen variables in a list view, with one row per entry of
 * the caller's selected-variables list and a level column only when levels are in use. Load stores
 * the lists, builds one shared item template and calls Reload, which rebuilds every row from the
 * selected list so row index and list index stay in step. The name cell opens a variable chooser,
 * and InsertVariables writes its selection into the list before the view is rebuilt. Row
 * insertion, deletion and paste go through NewTag, DeleteTag and PasteObject, which change the
 * same list object the caller passed to Load.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using CPLLib;

using Sytaria.Study;
using Sytaria.Utils;
using SDBListView;

namespace Sytaria.Rescut
{
    //---------------------------------------------------------------------------
    // SDBListViewRescutModelVariables :

    public class SDBListViewRescutModelVariables : SDBListView.SDBListView
    {
        // -= definitions =-

        protected class SDBRescutModelVariable : SDBCollection
        {
            // -= attributes =-

            private SDBVariable _variable;

            public SDBVariable WrappedVariable { get { return _variable; } set { _variable = value; } }

            // -= initialize =-

            public SDBRescutModelVariable()
            {
                _variable = new SDBVariable(null);
            }

            public SDBRescutModelVariable(SDBVariable variable)
            {
                _variable = variable;
            }

            // -= implements SDBCollection =-

            protected override int GetCount()
            {
                // The count includes the header cell at index 0. With levels that gives header,
                // level and name (3); without levels it gives header and name (2).
                if (_variable.study.hasLevels)
                    return 3;
                else
                    return 2;
            }

            /// <summary>
            /// Index 0, the header, and any index past the last column give an empty string. For
            /// example, with levels index 1 gives the level as text and index 2 the name, while
            /// without levels index 1 is the name.
            /// </summary>
            protected override object GetValue(int index)
            {
                if (_variable.study.hasLevels)
                {
                    switch (index)
                    {
                        case 1: return _variable.level.ToString();
                        case 2: return _variable.name;
                    }
                }
                else
                {
                    if (index == 1) return _variable.name;
                }
                return "";
            }
        }

        /// <summary>
        /// Row wrapper that keeps column 0, the header editor, out of reads and writes.
        /// </summary>
        protected class SDBRescutModelRequestVariableItemWrapper : SDBListViewItemWrapper
        {
            public SDBRescutModelRequestVariableItemWrapper(SDBListView.SDBListView listView, IList data, SDBListViewItemTemplate template)
                : base(listView, data, template) { }

            public override object GetValue(int index)
            {
                // The first column is the header editor, so it has no value. Later columns index
                // the collection directly, since it also counts the header at index 0.
                if (index > 0)
                    return base.GetValue(index);
                else
                    return null;
            }

            public override void SetValue(int index, object value)
            {
                // Writes to column 0 are dropped, and other columns are passed on one position
                // lower.
                if (index > 0)
                    base.SetValue(index - 1, value);
            }
        }

        protected class SDBRescutModelRequestVariableLevel : SDBListViewEditor
        {
            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBVariable variable = (data.data as SDBRescutModelVariable).WrappedVariable;
                // A level of zero or below shows as a blank cell, and so does a missing variable.
                if (variable != null && variable.level > 0) return variable.level.ToString();
                return "";
            }
        }

        protected class SDBRescutModelRequestVariableName : SDBListViewButtonEditor
        {
            private SDBListViewRescutModelVariables m_list;

            public SDBRescutModelRequestVariableName(SDBListViewRescutModelVariables list, SDBListViewButtonEditorDlg form) : base(form)
            {
                m_list = list;
            }

            public override DialogResult Click(int colX, int colWidth, int mx, int my, int line, int column, SDBListViewItemWrapper data)
            {
                // When the chooser closes with OK, its selection replaces this row and any extra
                // picks are inserted below it. The view is rebuilt with this row reselected only
                // when something was chosen, since an empty selection leaves the list unchanged.
                DialogResult res = base.Click(colX, colWidth, mx, my, line, column, data);
                if (res == DialogResult.OK)
                {
                    FVariableChooser form = (FVariableChooser)m_form;
                    m_list.InsertVariables(line, form.selection);
                    if (form.selection.Count > 0)
                        data.listView.Reload(line);
                }
                return res;
            }

            public override string GetDisplayText(int line, int column, SDBListViewItemWrapper data)
            {
                SDBVariable variable = (data.data as SDBRescutModelVariable).WrappedVariable;
                if (variable != null) return variable.name;
                return "";
            }

            public override bool AllowPaste()
            {
                return false;
            }
        }

        protected class SDBRescutModelRequestVariableItemTemplate : SDBListViewItemTemplate
        {
            /// <summary>
            /// Editor order must match the collection's columns: header, then the optional level,
            /// then name. The chooser is built once here with all variables and is shared by every
            /// row that uses this template.
            /// </summary>
            public SDBRescutModelRequestVariableItemTemplate(SDBListViewRescutModelVariables list, bool hasLevels, IList variables)
            {
                m_editors.Add(new SDBListViewHeaderLine());
                if (hasLevels) m_editors.Add(new SDBRescutModelRequestVariableLevel());
                m_editors.Add(new SDBRescutModelRequestVariableName(list, new FVariableChooser(hasLevels, variables)));
            }
        }

        // -= attributes =-

        bool m_hasLevels;
        IList m_allVariables;
        IList m_selectedVariables;
        SDBRescutModelRequestVariableItemTemplate m_template;

        public SDBListViewRescutModelVariables()
        {
        }

        public void Load(bool hasLevels, IList allVariables, IList selectedVariables)
        {
            m_hasLevels = hasLevels;
            m_allVariables = allVariables;
            m_selectedVariables = selectedVariables;

            m_template = new SDBRescutModelRequestVariableItemTemplate(this, hasLevels, allVariables);
            // Without levels, the column at index 1 is dropped so the view's columns match the
            // template, which then has no level editor.
            if (!hasLevels) Columns.RemoveAt(1);
            Reload();
        }

        public override void Reload()
        {
            // Each row gets an empty caption because its cells come from the wrapper in Tag. Row i
            // wraps m_selectedVariables[i], and PasteObject relies on this order.
            Items.Clear();
            foreach (SDBVariable v in m_selectedVariables)
                Items.Add("").Tag = new SDBRescutModelRequestVariableItemWrapper(this, new SDBRescutModelVariable(v), m_template);
        }

        public override void Reload(int line)
        {
            Reload();
            // A line out of range, such as -1 or one past the last row, just reloads without
            // selecting anything.
            if (line >= 0 && line < Items.Count) Items[line].Selected = true;
        }

        protected void InsertVariables(int line, IList variableChooserSelection)
        {
            for (int i = 0; i < variableChooserSelection.Count; i++)
            {
                SDBVariable v = (SDBVariable)variableChooserSelection[i];
                if (i == 0)
                {
                    m_selectedVariables[line] = v;
                }
                else
                {
                    m_selectedVariables.Insert(line + i, v);
                }
            }
        }

        /// <summary>
        /// A new row gets a fresh variable inserted into the selected list at the same index, so
        /// rows and list stay aligned. Any exception, such as an index out of range, yields null.
        /// </summary>
        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            try
            {
                SDBVariable v = new SDBVariable(null);
                m_selectedVariables.Insert(index, v);
                return new SDBListViewItemWrapper(this, new SDBRescutModelVariable(v), m_template);
            }
            catch { return null; }
        }

        /// <summary>
        /// Removes the wrapped variable from the selected list, and IList.Remove drops only the
        /// first equal entry, so with duplicates an earlier copy goes. A tag that is not this
        /// collection type fails the cast and dereference and returns false.
        /// </summary>
        protected override bool DeleteTag(object tag)
        {
            try
            {
                SDBVariable v = (tag as SDBRescutModelVariable).WrappedVariable;
                m_selectedVariables.Remove(v);
                return true;
            }
            catch { return false; }
        }

        public override bool PasteObject(IList copy, IList org)
        {
            SDBRescutModelVariable vCopy = copy as SDBRescutModelVariable;
            SDBRescutModelVariable vOrg = org as SDBRescutModelVariable;
            if (vCopy != null && vOrg != null)
            {
                // j tracks the row index, which equals the list index because Reload builds one
                // row per entry in order. The matching row's list entry and its wrapper both take
                // the original's variable. The method returns false if either argument is not this
                // collection type or no row holds the copy.
                int j = 0;
                foreach (ListViewItem item in Items)
                {
                    if ((item.Tag as SDBListViewItemWrapper).data == vCopy)
                    {
                        m_selectedVariables[j] = vOrg.WrappedVariable;
                        vCopy.WrappedVariable = vOrg.WrappedVariable;
                        return true;
                    }
                    j++;
                }
            }
            return false;
        }
    }
}
