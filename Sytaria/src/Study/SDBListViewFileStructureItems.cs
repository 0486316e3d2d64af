/*
 * Edits a study's file-structure items as list rows, one row per item, and writes edits back
 * through row wrappers. When the study has no levels, Load removes list column 2 and the
 * template's editor at the same index, so columns and editors stay matched. Each wrapper answers
 * index 0 itself as a header cell and shifts every other index down by one onto the item's own
 * values. The last editor is a combo box that lists single-dimension base variables at or below
 * the item's level and stores the chosen name in the item's writeIf.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewFileStructureItems : SDBListView.SDBListView
    {
        private SDBStudy m_study;
        /// <summary>
        /// Shared by all rows, so HideParentColumn changes the editors of every row at once.
        /// </summary>
        private SDBFileStructureItemTemplate m_template = new SDBFileStructureItemTemplate();

        public SDBListViewFileStructureItems()
        {
        }

        public void Load(SDBStudy study)
        {
            m_study = study;
            // The column at index 2 and the template editor at index 2 are removed together so
            // each remaining column keeps the editor at its position.
            if (!m_study.hasLevels)
            {
                Columns.RemoveAt(2);
                m_template.HideParentColumn();
            }
            Items.Clear();
            foreach (SDBFileStructureItem t in m_study.FileStructureItems)
            {
                Items.Add("").Tag = new SDBFileStructureItemWrapper(this, t, m_template);
            }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            // With no levels, only one row is allowed: once a row exists, adding returns null and
            // nothing is added to the study.
            if (!m_study.hasLevels && Items.Count == 1)
            {
                return null; // no new level variable when hasLevel is false.
            }
            SDBFileStructureItem o = new SDBFileStructureItem(m_study);
            // The new item is appended to the end of the study's list.
            m_study.FileStructureItems.Add(o);
            o.StartTransaction();
            return new SDBFileStructureItemWrapper(this, o, m_template);

        }

        protected override bool DeleteTag(object tag)
        {
            SDBFileStructureItem o = (SDBFileStructureItem)tag;
            m_study.FileStructureItems.Remove(o);
            return true;
        }

        private class SDBListViewComboBoxListVariableBase : SDBListViewComboBoxList
        {
            public SDBListViewComboBoxListVariableBase()
            {
            }

            public override void Load(int line, int column, SDBListViewItemWrapper data)
            {
                // The list is rebuilt on each Load, so it reflects the current variables and this
                // row's level.
                Items.Clear();

                SDBFileStructureItem item = (SDBFileStructureItem)data.data;
                if (item != null)
                {
                    SDBStudy study = item.study;
                    // An empty first entry comes before the variable names.
                    Items.Add("");
                    foreach (SDBVariable v in study.variables)
                    {
                        // Only base variables of dimension 1 whose level is at most the item's
                        // level qualify; for an item at level 2, a base variable at level 3 is
                        // left out.
                        if (v.type == EVariableType.BASE && v.dimension == 1 && v.level <= item.level)
                        {
                            Items.Add(v.name);
                            // The entry matching the item's current writeIf is preselected; if
                            // none matches, this loop sets no selection.
                            if (v.name.Equals(item.writeIf)) SelectedIndex = Items.Count - 1;

                        }
                    }
                }
            }
        }

        private class SDBListViewComboBoxVariableBase : SDBListViewComboBox
        {
            public SDBListViewComboBoxVariableBase()
            {
                // Links editor and drop-down both ways: the editor holds the list, and the list is
                // told its editor.
                m_list = new SDBListViewComboBoxListVariableBase();
                m_list.SetEditor(this);
            }

            public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
            {
                SDBFileStructureItem item = (SDBFileStructureItem)data.data;
                if (item != null)
                {
                    // The chosen value is stored as the variable name; a null item is ignored.
                    item.writeIf = (string)value;

                }
            }
        }

        private class SDBFileStructureItemTemplate : SDBListViewItemTemplate
        {
            public SDBFileStructureItemTemplate()
            {
                // Seven editors, starting with a header-line cell at index 0 that the wrapper's
                // GetValue answers itself.
                m_editors.Add(new SDBListViewHeaderLine());
                m_editors.Add(new SDBListViewTextBox());
                m_editors.Add(new SDBListViewTextBoxInt());
                m_editors.Add(new SDBListViewTextBox());
                m_editors.Add(new SDBListViewTextBoxInt());
                m_editors.Add(new SDBListViewTextBoxInt());
                m_editors.Add(new SDBListViewComboBoxVariableBase());
            }

            public void HideParentColumn()
            {
                // Removes the editor at index 2, the same index that Load removes from the
                // columns.
                m_editors.RemoveAt(2);
            }
        }

        private class SDBFileStructureItemWrapper : SDBListViewItemWrapper
        {
            public SDBFileStructureItemWrapper(
                SDBListView.SDBListView listView,
                IList data,
                SDBListViewItemTemplate template)
                : base(listView, data, template)
            { }

            public override object GetValue(int index)
            {
                // Index 0 is the header cell and returns the index itself, 0; index n reads item
                // value n - 1, so index 3 reads value 2.
                if (index == 0) return index;
                else return base.GetValue(index - 1);
            }

            public override void SetValue(int index, object value)
            {
                // Writes to the header cell are dropped; other indices shift down by one, as in
                // GetValue.
                if (index > 0) base.SetValue(index - 1, value);
            }
        }
    }
}
