/*
 * Reads study image rows through the base cache reader and then recomputes derived variables for
 * each row. The constructor collects the writable variables to process, limited to the names in
 * usedVariables when that table is given, and gives each empty one a fresh value array marked NA.
 * Read first lets the base advance, then walks that list in its original order, resetting each
 * variable or rerunning its function.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Sytaria.Functions;

namespace Sytaria.Study
{
    public class SDBStudyImageDataReader : SDBDataCacheReader
    {
        private readonly IList<SDBVariable> _variables;

        /// <summary>
        /// The base receives a table of every non-read-only variable, built by BuildVariablesToSkip
        /// before this constructor body runs.
        /// </summary>
        public SDBStudyImageDataReader(SDBStudy study, BinaryReader imageReader, bool filterByFormats, Hashtable usedVariables) : base(study, imageReader, filterByFormats, usedVariables, BuildVariablesToSkip(study))
        {
            _variables = new List<SDBVariable>();
            foreach (SDBVariable variable in study.variables)
            {
                if (variable.IsReadOnly)
                {
                    continue;
                }
                if (usedVariables != null && !usedVariables.ContainsKey(variable.name))
                {
                    continue;
                }
                if (variable.currentValue == null || variable.currentValue.Count == 0)
                {
                    variable.InitCurrentValueArray();
                    variable.NA = true;
                }
                _variables.Add(variable);
            }
        }

        /// <summary>
        /// Keys are variable names, so a duplicate name among writable variables makes
        /// Hashtable.Add throw and fails construction.
        /// </summary>
        private static Hashtable BuildVariablesToSkip(SDBStudy study)
        {
            var result = new Hashtable();
            foreach (SDBVariable variable in study.variables)
            {
                if (!variable.IsReadOnly)
                {
                    result.Add(variable.name, variable);
                }
            }
            return result;
        }

        public override bool Read()
        {
            if (!base.Read())
            {
                return false;
            }
            foreach (var variable in _variables)
            {
                // Variables above the current m_study.NQ level are only cleared. Those at or below
                // it are recomputed when their function asks to run, except RANK functions, which
                // this loop never runs.
                if (variable.level > m_study.NQ)
                {
                    variable.Reset();
                }
                else if (variable.run != null && variable.run.isToRun(m_study.NQ, 1) && variable.run.type != EFunctionType.RANK)
                {
                    variable.Reset();
                    variable.run.Run();
                    if (m_filterByFormats)
                    {
                        variable.FilterByFormat();
                    }
                }
            }
            return true;
        }
    }
}
