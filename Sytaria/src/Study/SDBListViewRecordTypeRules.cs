/*
 * Edits the rules of one record type as list rows, adding rule objects to the record type's list
 * and removing them as rows change. Each row wrapper answers index 0 itself as a header cell and
 * maps every other index n onto the rule's value n - 1. The operator column uses a combo box
 * filled once with the six comparison operators of SDBRecordTypeRule, and that column refuses
 * copy, delete and paste.
 */
using System.Collections;
using System.Windows.Forms;
using SDBListView;

namespace Sytaria.Study
{
    public class SDBListViewRecordTypeRules : SDBListView.SDBListView
    {
        private SDBRecordType m_recordType;
        private SDBRecordTypeRuleTemplate m_recordTypeTemplate = new SDBRecordTypeRuleTemplate();

        public SDBListViewRecordTypeRules()
        {
        }

        public void Load(SDBRecordType recordType)
        {
            // Rows are cleared even for a null record type, which then leaves the list empty.
            Items.Clear();
            m_recordType = recordType;
            if (recordType != null)
            {
                foreach (SDBRecordTypeRule r in recordType.rules)
                {
                    Items.Add("").Tag = new SDBRecordTypeRuleWrapper(this, r, m_recordTypeTemplate);

                }
            }
        }

        protected override SDBListViewItemWrapper NewTag(int index, object from)
        {
            SDBRecordTypeRule o = new SDBRecordTypeRule();
            // Needs the record type stored by Load; the new rule is appended to the end of its
            // rules list.
            m_recordType.rules.Add(o);
            return new SDBRecordTypeRuleWrapper(this, o, m_recordTypeTemplate);
        }

        protected override bool DeleteTag(object tag)
        {
            SDBRecordTypeRule o = (SDBRecordTypeRule)tag;
            m_recordType.rules.Remove(o);
            return true;
        }

        private class SDBListViewComboBoxListOperators : SDBListViewComboBoxList
        {
            public override void Load(int line, int column, SDBListViewItemWrapper data)
            {
                // Filled only on the first Load, since the operators are the same for every row;
                // later Loads keep the existing entries.
                if (Items.Count == 0)
                {
                    Items.Add(SDBRecordTypeRule.operatorEQ);
                    Items.Add(SDBRecordTypeRule.operatorNEQ);
                    Items.Add(SDBRecordTypeRule.operatorLT);
                    Items.Add(SDBRecordTypeRule.operatorGT);
                    Items.Add(SDBRecordTypeRule.operatorLOE);
                    Items.Add(SDBRecordTypeRule.operatorGOE);
                }
            }
        }

        private class SDBListViewComboBoxOperators : SDBListViewComboBox
        {
            public SDBListViewComboBoxOperators()
            {
                m_list = new SDBListViewComboBoxListOperators();
                m_list.SetEditor(this);
            }

            /// <summary>
            /// The chosen entry is an operator object, and only its operatorType is copied onto the
            /// rule.
            /// </summary>
            public override void SetValue(int line, int column, SDBListViewItemWrapper data, object value)
            {
                ((SDBRecordTypeRule)data.data).operatorType = ((SDBRecordTypeRule.SDBRecordTypeOperator)value).operatorType;
            }

            /// <summary>
            /// Copy, delete and paste are all refused for the operator cell.
            /// </summary>
            public override bool AllowCopy()
            {
                return false;
            }

            public override bool AllowDelete()
            {
                return false;
            }

            public override bool AllowPaste()
            {
                return false;
            }
        }

        private class SDBRecordTypeRuleTemplate : SDBListViewItemTemplate
        {
            public SDBRecordTypeRuleTemplate()
            {
                // Editors line up with wrapper indices: 0 is the header, 1 and 2 are integers, 3
                // is the operator and 4 is text; indices 1 to 4 read rule values 0 to 3.
                m_editors.Add(new SDBListViewHeaderLine());
                m_editors.Add(new SDBListViewTextBoxInt());
                m_editors.Add(new SDBListViewTextBoxInt());
                m_editors.Add(new SDBListViewComboBoxOperators());
                m_editors.Add(new SDBListViewTextBox());
            }
        }

        private class SDBRecordTypeRuleWrapper : SDBListViewItemWrapper
        {
            public SDBRecordTypeRuleWrapper(
                SDBListView.SDBListView listView,
                IList data,
                SDBListViewItemTemplate template)
                : base(listView, data, template)
            { }
            public override object GetValue(int index)
            {
                // The header cell always reads 0; index 3, the operator, reads rule value 2.
                if (index == 0) return 0;
                else return base.GetValue(index - 1);
            }

            public override void SetValue(int index, object value)
            {
                // Writes to the header cell are ignored.
                if (index > 0) base.SetValue(index - 1, value);
            }
        }
    }
}
