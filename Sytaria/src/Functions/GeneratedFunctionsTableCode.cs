/*
 * Looks up one element of a table variable at a 1-based position held in an index variable, and
 * stores it in the owning variable. It comes in numeric, integer and text forms. Each form has a
 * single-value variant that overrides _Run() and a per-occurrence variant that overrides
 * _Run(int). Every lookup resolves both variables by name through the study and marks the result
 * NA when the position falls outside 1 to the table's dimension or when the read value counts as
 * missing. The file also holds a list view that offers earlier study variables as choices,
 * filtered by type, dimension and level, and rebuilds its items on each Reload.
 */
using System;
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Requests;
using Sytaria.Study;

namespace Sytaria.Functions {
    public class SDBFunctionTableNumeric : SDBFunctionTable {

        public SDBFunctionTableNumeric(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.NUMERIC;
        }

        override protected void _Run() {
            // Without both a table name and an index name the function does nothing, so the target
            // keeps whatever value and NA flag it already had.
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            // The index variable's current value is a 1-based position into the table's
            // occurrences.
            int tableIndex = (int)m_variable.study.GetVariable(VarIndex).currentValue[0];
            // Valid positions run from 1 to the table's dimension; e.g. with dimension 4, position
            // 4 reads occurrence 3, while 0 or 5 fall through to the NA branch.
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                double val = (double)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                m_variable.currentValue[0] = val;
                // A NaN stored in the table counts as missing, so the NA flag follows the copied
                // value.
                m_variable.NA = double.IsNaN(val);
            } else {
                // NaN is the numeric missing sentinel, written together with the NA flag.
                m_variable.currentValue[0] = double.NaN;
                m_variable.NA = true;
            }
        }
    }

    public class SDBFunctionTableNumericDim : SDBFunctionTable {

        public SDBFunctionTableNumericDim(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.NUMERICDIM;
        }

        /// <summary>
        /// Runs once per occurrence: the index variable's occurrence at the same index selects the
        /// table row, so the index variable needs at least as many occurrences as the target.
        /// </summary>
        override protected void _Run(int index) {
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            SDBVariable indexVariable = m_variable.study.GetVariable(VarIndex);
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
            int tableIndex = (int)((SDBOccurence)(indexVariable.occurences[index])).currentValue[0];
            // Same 1-based bound as the single-value form, checked separately for each occurrence.
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                double val = (double)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                occurence.currentValue[0] = val;
                occurence.NA = double.IsNaN(val);
            } else {
                occurence.currentValue[0] = double.NaN;
                occurence.NA = true;
            }
        }
    }

    public class SDBFunctionTableSimple : SDBFunctionTable {

        public SDBFunctionTableSimple(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.SIMPLE;
        }

        override protected void _Run() {
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            int tableIndex = (int)m_variable.study.GetVariable(VarIndex).currentValue[0];
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                // In the integer form int.MinValue is the missing sentinel, both when it is read
                // from the table and when it is written for an out-of-range position.
                int val = (int)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                m_variable.currentValue[0] = val;
                m_variable.NA = (int.MinValue == val);
            } else {
                m_variable.currentValue[0] = int.MinValue;
                m_variable.NA = true;
            }
        }
    }

    public class SDBFunctionTableSimpleDim : SDBFunctionTable {

        public SDBFunctionTableSimpleDim(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.SIMPLEDIM;
        }

        override protected void _Run(int index) {
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            SDBVariable indexVariable = m_variable.study.GetVariable(VarIndex);
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
            // Each occurrence picks its own table row from the matching occurrence of the index
            // variable.
            int tableIndex = (int)((SDBOccurence)(indexVariable.occurences[index])).currentValue[0];
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                int val = (int)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                occurence.currentValue[0] = val;
                occurence.NA = (int.MinValue == val);
            } else {
                occurence.currentValue[0] = int.MinValue;
                occurence.NA = true;
            }
        }
    }

    public class SDBFunctionTableText : SDBFunctionTable {

        public SDBFunctionTableText(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.SIMPLE;
        }

        override protected void _Run() {
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            int tableIndex = (int)m_variable.study.GetVariable(VarIndex).currentValue[0];
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                string val = (string)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                // Text counts as present only if it is non-empty and differs from the NA marker,
                // which is the Study.NA message text prefixed with '@'.
                if (val.Length > 0 && val != ("@"+SDBMessages.GetMessage("Study.NA"))) {
                    m_variable.NA = false;
                    m_variable.currentValue[0] = val;
                } else {
                    // On this path and on the out-of-range path only the NA flag is set;
                    // currentValue[0] is not written.
                    m_variable.NA = true;
                }
            } else {
                m_variable.NA = true;
            }
        }
    }

    public class SDBFunctionTableTextDim : SDBFunctionTable {

        public SDBFunctionTableTextDim(SDBVariable variable, string line) : base(variable, line) {
            m_code = EFunctionCode.SIMPLEDIM;
        }

        override protected void _Run(int index) {
            if (""==VarTable || ""==VarIndex) return;
            SDBVariable tableVariable = m_variable.study.GetVariable(VarTable);
            SDBVariable indexVariable = m_variable.study.GetVariable(VarIndex);
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];
            int tableIndex = (int)((SDBOccurence)(indexVariable.occurences[index])).currentValue[0];
            if (tableIndex <= tableVariable.dimension && tableIndex > 0) {
                string val = (string)((SDBOccurence)(tableVariable.occurences[tableIndex - 1])).currentValue[0];
                // Per-occurrence form of the same presence test: empty text or the '@'-prefixed NA
                // message marks this occurrence NA.
                if (val.Length > 0 && val != ("@"+SDBMessages.GetMessage("Study.NA"))) {
                    occurence.NA = false;
                    occurence.currentValue[0] = val;
                } else {
                    occurence.NA = true;
                }
            } else {
                occurence.NA = true;
            }
        }
    }

    public class SDBListViewChooseVariables : SDBListView.SDBListView {

        protected SDBStudy m_study;

        public SDBStudy study {
            get { return m_study; }
            set { SetStudy(value); }
        }

        protected SDBRequestItemVariableTemplate m_template;

        //You need to put these variables to make reload work correctly
        protected SDBVariable m_variable;

        /// <summary>
        /// Types accepted by Reload; an empty list turns the type test off.
        /// </summary>
        protected System.Collections.ArrayList m_typesOK = new System.Collections.ArrayList();

        /// <summary>
        /// Stored EDimensionConstraint value, replayed by the parameterless Reload.
        /// </summary>
        protected int m_dimensionConstraint;

        /// <summary>
        /// Stored ELevelConstraint value, replayed by the parameterless Reload.
        /// </summary>
        protected int m_levelConstraint;

        public SDBListViewChooseVariables() {
            AddFilter((int)EHeaderType.NAME, false);
            AddFilter((int)EHeaderType.TYPE, true);
        }
        /// <summary>
        /// The template is created only with the first non-null study. The level column is removed
        /// or the level filter is added at that moment, and later studies do not repeat this
        /// choice.
        /// </summary>
        public void SetStudy(SDBStudy study) {
            m_study = study;
            if (null != m_study && null == m_template) {
                m_template = new SDBRequestItemVariableTemplate();
                if (m_study.hasLevels == false) {
                    // Without levels the column at position 2 is dropped, and the template is told
                    // to hide levels as well.
                    Columns.RemoveAt(2);
                    m_template.HideLevels();
                } else {
                    AddFilter((int)EHeaderType.LEVEL, true);
                }
            }
        }

        /// <summary>
        /// Replays the arguments stored by the last parameterized Reload.
        /// </summary>
        public override void Reload() {
            Reload(m_variable, m_typesOK, m_dimensionConstraint, m_levelConstraint);
        }

        /// <summary>
        /// Reload the list but with another filter
        /// </summary>
        /// <param name="v">The study variable that requested the reload. We need to know its position as this variable cannot be inserted before it!</param>
        public virtual void Reload(SDBVariable v, System.Collections.ArrayList typesOK, int dimensionConstraint, int levelConstraint) {
            //Keep the current variable and reload the items
            m_variable = v;
            m_typesOK = typesOK;
            m_dimensionConstraint = dimensionConstraint;
            m_levelConstraint = levelConstraint;
            Items.Clear();
            if (study.variables.Count > 0) {
                // Only variables placed before the requesting one are offered; if it is not in the
                // study list, IndexOf returns -1 and nothing is added.
                for (int i = 0; i < study.variables.IndexOf(m_variable); i++) {
                    SDBVariable var = (SDBVariable)study.variables[i];

                    //check variable type
                    if ((false == typesOK.Contains(var.type)) && (m_typesOK.Count > 0))
                        continue;

                    //check dimensions
                    switch (m_dimensionConstraint) {
                        // SINGLE keeps only variables of dimension 1, and MULTIPLE keeps only the
                        // others.
                        case ((int)EDimensionConstraint.SINGLE):
                            if (1 != var.dimension )
                                continue;
                            break;
                        case ((int)EDimensionConstraint.MULTIPLE):
                            if (1 == var.dimension)
                                continue;
                            break;
                        // COMPATIBLE keeps a candidate of the same dimension, or any candidate
                        // when the requester has dimension 1; e.g. a requester of dimension 5
                        // accepts a dimension-5 candidate but rejects one of dimension 1 or 3.
                        case ((int)EDimensionConstraint.COMPATIBLE):
                            if (var.dimension != m_variable.dimension && m_variable.dimension > 1)
                                continue;
                            break;
                        case ((int)EDimensionConstraint.ALL):
                            break;
                    }

                    //check levels
                    if (study.hasLevels) {
                        switch (m_levelConstraint) {
                            // SAME_OR_SINGLE keeps candidates whose level is at most the
                            // requester's; LOWER keeps those whose level is greater.
                            case ((int)ELevelConstraint.SAME_OR_SINGLE):
                                if (!(m_variable.level >= var.level)) continue;
                                break;
                            case ((int)ELevelConstraint.SAME):
                                if (!(m_variable.level == var.level)) continue;
                                break;
                            case ((int)ELevelConstraint.LOWER):
                                if (!(m_variable.level < var.level)) continue;
                                break;
                            // ALL keeps candidates at a higher level, plus same-level candidates
                            // only when the candidate's dimension is above 1 and the requester's
                            // is not. E.g. a level-2, dimension-1 requester accepts a level-2,
                            // dimension-3 candidate but rejects a level-2, dimension-1 one or any
                            // level-1 one.
                            case ((int)ELevelConstraint.ALL):
                                if ((m_variable.level == var.level && var.dimension == 1) ||
                                     ((m_variable.level == var.level && (m_variable.dimension > 1))) ||
                                     (m_variable.level > var.level)
                                   )
                                    continue;
                                break;
                        }
                    }
                    // Each kept variable becomes an empty-text row whose Tag carries a wrapper
                    // built from this list, the variable and the shared template.
                    SDBRequestItemVariableWrapper requestItem = new SDBRequestItemVariableWrapper(this, (SDBVariable)study.variables[i], m_template);
                    ListViewItem item = Items.Add("");
                    item.Tag = requestItem;
                }
            }
        }

        public void ResetFilters(SDBVariable v, System.Collections.ArrayList typesOK, int dimensionConstraint, int levelConstraint) {
            // Each column filter's current selection is cleared before reloading, so earlier
            // filter choices do not narrow the new list.
            foreach (object o in m_filters.Keys) {
                ((SDBListView.SDBListViewColumnFilter)m_filters[o]).current = null;
            }
            Reload(v, typesOK, dimensionConstraint, levelConstraint);
        }
    }
}
