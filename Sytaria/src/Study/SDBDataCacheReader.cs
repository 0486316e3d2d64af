/*
 * Replays study records from a binary cache, one record per Read call. A record holds an Int32
 * level and an Int32 line number. These are followed by the values of the variables at that level
 * or at level 0, in study variable order, then an Int32 key count and that many strings. The
 * constructor picks one processor per variable from its type, its dimension and whether the caller
 * needs it. Needed variables are restored into their current values, unneeded ones are read past
 * so the stream stays aligned, and skipped ones read nothing. Read runs these processors in order
 * and then updates the study's level, line and keys.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;

namespace Sytaria.Study
{
    public class SDBDataCacheReader : SDBDataReader
    {
        private BinaryReader m_reader = null;
        /// <summary>
        /// When set, restored simple, text and multiple values pass through FilterByFormat; numeric
        /// and base values never do.
        /// </summary>
        protected bool m_filterByFormats = false;

        /// <summary>
        /// Snapshot of the study's variables taken at construction. Its index is shared with the
        /// two arrays below, and variables added to the study later are not read.
        /// </summary>
        private SDBVariable[] m_variables;
        /// <summary>
        /// One delegate per variable, fixed at construction so Read does not test type or dimension
        /// on every record.
        /// </summary>
        private SDBVariableProcessor[] m_processors;
        /// <summary>
        /// True where the variable's value is read past instead of stored.
        /// </summary>
        private bool[] m_isVariableIgnored;

        public SDBDataCacheReader(SDBStudy study, BinaryReader reader, bool filterByFormats,
            Hashtable usedVariables, Hashtable variablesToSkip) : base(study)
        {
            InitCacheReader(reader, filterByFormats, usedVariables, variablesToSkip);
        }

        public SDBDataCacheReader(SDBStudy study, BinaryReader reader, bool filterByFormats,
                Hashtable usedVariables) : base(study)
        {
            InitCacheReader(reader, filterByFormats, usedVariables, null);
        }
        private void InitCacheReader(BinaryReader reader,
                bool filterByFormats, Hashtable usedVariables,
                Hashtable variablesToSkip)
        {
            // An empty table lets the ContainsKey calls below run without null checks.
            if (variablesToSkip == null)
            {
                variablesToSkip = new Hashtable();
            }
            m_reader = reader;
            m_filterByFormats = filterByFormats;
            m_variables = (SDBVariable[])m_study.variables.ToArray(typeof(SDBVariable));

            m_processors = new SDBVariableProcessor[m_variables.Length];
            m_isVariableIgnored = new bool[m_variables.Length];

            // With a used-variable table, a variable is read past unless it is listed and not
            // skipped; a listed variable with no value array gets one and starts as missing.
            // Without the table, every variable except skipped ones is needed, and NA is left as
            // it was.
            if (usedVariables != null)
            {
                for (int i = 0; i < m_isVariableIgnored.Length; i++)
                {
                    SDBVariable var = m_variables[i];
                    m_isVariableIgnored[i] = (!usedVariables.ContainsKey(var.name)) ||
                        variablesToSkip.ContainsKey(var.name);
                    if (!m_isVariableIgnored[i] && ((var.currentValue == null) || (var.currentValue.Count == 0)))
                    {
                        var.InitCurrentValueArray();
                        var.NA = true;
                    }
                    InitProcessor(var, i, variablesToSkip);
                }
            }
            else
            {
                for (int i = 0; i < m_isVariableIgnored.Length; i++)
                {
                    SDBVariable var = m_variables[i];
                    m_isVariableIgnored[i] = variablesToSkip.ContainsKey(var.name);
                    if (!m_isVariableIgnored[i] && ((var.currentValue == null) || (var.currentValue.Count == 0)))
                    {
                        var.InitCurrentValueArray();
                    }
                    InitProcessor(var, i, variablesToSkip);
                }
            }
        }
        /// <summary>
        /// A skipped variable gets the no-read processor whatever its ignored flag. Otherwise type
        /// and dimension pick an Ignore or Restore method, and a dimension above 1 picks the
        /// per-occurrence version. A type outside these five leaves the slot null.
        /// </summary>
        private void InitProcessor(SDBVariable variable, int index, Hashtable variablesToSkip)
        {
            if (variablesToSkip.ContainsKey(variable.name))
            {
                m_processors[index] = new SDBVariableProcessor(SkipVariable);
                return;
            }
            if (m_isVariableIgnored[index])
            {
                switch (variable.type)
                {
                    case EVariableType.SIMPLE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreSimpleVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreSimpleVariable);
                        }
                        break;
                    case EVariableType.MULTIPLE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreMultipleVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreMultipleVariable);
                        }
                        break;
                    case EVariableType.NUMERIC:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreNumericVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreNumericVariable);
                        }
                        break;
                    case EVariableType.TEXT:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreTextVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreTextVariable);
                        }
                        break;
                    case EVariableType.BASE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreBaseVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(IgnoreBaseVariable);
                        }
                        break;
                }
            }
            else
            {
                switch (variable.type)
                {
                    case EVariableType.SIMPLE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreSimpleVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreSimpleVariable);
                        }
                        break;
                    case EVariableType.MULTIPLE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreMultipleVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreMultipleVariable);
                        }
                        break;
                    case EVariableType.NUMERIC:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreNumericVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreNumericVariable);
                        }
                        break;
                    case EVariableType.TEXT:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreTextVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreTextVariable);
                        }
                        break;
                    case EVariableType.BASE:
                        if (variable.dimension > 1)
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreBaseVariableDim);
                        }
                        else
                        {
                            m_processors[index] = new SDBVariableProcessor(RestoreBaseVariable);
                        }
                        break;
                }
            }
        }
        /// <summary>
        /// Succeeds when a reader was supplied and restarts the record counter; the filename is not
        /// used.
        /// </summary>
        protected override bool Open(string filename)
        {
            // the stream is already opened by the  caller
            this.m_lineno = 0;
            return m_reader != null;
        }
        /// <summary>
        /// Reads no bytes, so the stream position is unchanged for this variable.
        /// </summary>
        private void SkipVariable(SDBVariable variable)
        {
        }
        /// <summary>
        /// Simple values are fixed 4-byte integers, so all occurrences are passed in one read; 5
        /// occurrences skip 20 bytes.
        /// </summary>
        private void IgnoreSimpleVariableDim(SDBVariable variable)
        {
            m_reader.ReadBytes(variable.occurences.Count * 4);
        }
        private void IgnoreSimpleVariable(SDBVariable variable)
        {
            m_reader.ReadInt32();
        }
        private void RestoreSimpleVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                RestoreSimpleVariable(occur);
            }
        }
        /// <summary>
        /// Int32.MinValue marks a missing value; the raw value is still stored in slot 0.
        /// </summary>
        private void RestoreSimpleVariable(SDBVariable variable)
        {
            int value = m_reader.ReadInt32();
            variable.currentValue[0] = value;
            variable.NA = (value == Int32.MinValue);
            if (m_filterByFormats)
            {
                variable.FilterByFormat();
            }
        }
        /// <summary>
        /// Numeric values are 8-byte doubles; 3 occurrences skip 24 bytes.
        /// </summary>
        private void IgnoreNumericVariableDim(SDBVariable variable)
        {
            m_reader.ReadBytes(variable.occurences.Count * 8);
        }
        private void IgnoreNumericVariable(SDBVariable variable)
        {
            m_reader.ReadDouble();
        }
        private void RestoreNumericVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                RestoreNumericVariable(occur);
            }
        }
        /// <summary>
        /// NaN marks a missing value; numeric values are never format-filtered.
        /// </summary>
        private void RestoreNumericVariable(SDBVariable variable)
        {
            double dvalue = m_reader.ReadDouble();
            variable.currentValue[0] = dvalue;
            variable.NA = (double.IsNaN(dvalue));
        }
        /// <summary>
        /// Strings vary in length, so occurrences are read past one at a time.
        /// </summary>
        private void IgnoreTextVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                IgnoreTextVariable(occur);
            }
        }
        /// <summary>
        /// BinaryReader.ReadString consumes a length prefix and then the encoded characters, so the
        /// whole string must be read to pass it.
        /// </summary>
        private void IgnoreTextVariable(SDBVariable variable)
        {
            m_reader.ReadString();
        }
        private void RestoreTextVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                RestoreTextVariable(occur);
            }
        }
        /// <summary>
        /// An empty or null string marks a missing value; the text is stored either way.
        /// </summary>
        private void RestoreTextVariable(SDBVariable variable)
        {
            string sval = m_reader.ReadString();
            variable.currentValue[0] = sval;
            variable.NA = ((sval == null) || (sval.Length == 0));
            if (m_filterByFormats)
            {
                variable.FilterByFormat();
            }
        }
        /// <summary>
        /// Base values take one byte each, so 4 occurrences skip 4 bytes.
        /// </summary>
        private void IgnoreBaseVariableDim(SDBVariable variable)
        {
            m_reader.ReadBytes(variable.occurences.Count);
        }
        private void IgnoreBaseVariable(SDBVariable variable)
        {
            m_reader.ReadByte();
        }
        private void RestoreBaseVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                RestoreBaseVariable(occur);
            }
        }
        /// <summary>
        /// Only the missing flag changes: a zero byte means missing and any other value means
        /// present. currentValue is left untouched.
        /// </summary>
        private void RestoreBaseVariable(SDBVariable variable)
        {
            byte value = m_reader.ReadByte();
            variable.NA = (value == 0) ? true : false;
        }
        /// <summary>
        /// Each multiple value carries its own count, so occurrences are passed one by one.
        /// </summary>
        private void IgnoreMultipleVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                IgnoreMultipleVariable(occur);
            }
        }
        /// <summary>
        /// Reads the count, then skips that many 4-byte codes; a count of 3 skips 12 bytes.
        /// </summary>
        private void IgnoreMultipleVariable(SDBVariable variable)
        {
            Int32 choices = m_reader.ReadInt32();
            m_reader.ReadBytes(choices * 4);
        }
        private void RestoreMultipleVariableDim(SDBVariable variable)
        {
            foreach (SDBVariable occur in variable.occurences)
            {
                RestoreMultipleVariable(occur);
            }
        }
        /// <summary>
        /// Replaces the value list with the codes that follow the count. Integers 2, 4, 7 give
        /// currentValue [4, 7]; a count of 0 leaves the list empty.
        /// </summary>
        private void RestoreMultipleVariable(SDBVariable variable)
        {
            Int32 choices = m_reader.ReadInt32();
            // for all records we have this number of values, it is not enaugh to test
            // EOF since we can encounter a '0' value
            variable.NA = (choices == 0);
            variable.currentValue.Clear();
            for (int i = 0; i < choices; ++i)
            {
                variable.currentValue.Add(m_reader.ReadInt32());
            }
            if (m_filterByFormats)
            {
                variable.FilterByFormat();
            }
        }
        /// <summary>
        /// Returns false once no byte remains. A variable is processed when its level equals the
        /// record's or is 0. Deeper variables are reset, and shallower ones keep the values from
        /// their parent records: a level-1 record resets all level-2 variables, while a level-2
        /// record leaves level-1 values in place. After each value is stored, a processed variable
        /// with a function re-applies its base.
        /// </summary>
        public override bool Read()
        {
            // PeekChar returns -1 at end of stream.
            if (m_reader.PeekChar() == -1)
            {
                return false;
            }
            Int32 level = m_reader.ReadInt32();
            Int32 line = m_reader.ReadInt32();
            for (int index = 0; index < m_variables.Length; ++index)
            {
                SDBVariable variable = m_variables[index];
                if ((variable.level == level) || ((variable.level == 0)))
                {
                    m_processors[index](variable);
                    if (variable.run != null)
                    {
                        variable.run.ApplyBase();
                    }
                }
                else if (variable.level > level)
                {
                    variable.Reset();
                }
            }
            // Set after all values are read, so the study's level and line describe the record
            // just loaded.
            m_study.NQ = level;
            m_study.currentLine = line;
            Int32 keys = m_reader.ReadInt32();
            // The key list is created once and then cleared for each record, so it holds only the
            // current record's keys.
            if (m_study.keys == null)
            {
                m_study.keys = new ArrayList();
            }
            else
            {
                m_study.keys.Clear();
            }
            for (int i = 0; i < keys; i++)
            {
                m_study.keys.Add(m_reader.ReadString());
            }
            // Counts records, not text lines.
            m_lineno++;
            return true;
        }
        /// <summary>
        /// Errors while closing are swallowed. Clearing the field makes a later Open return false
        /// and a second Close do nothing.
        /// </summary>
        public override void Close()
        {
            try
            {
                if (m_reader != null)
                {
                    m_reader.Close();
                }
            }
            catch (Exception)
            {
            }
            m_reader = null;
        }

        /// <summary>
        /// Signature shared by every Skip, Ignore and Restore method; the argument is the variable
        /// or one of its occurrences.
        /// </summary>
        private delegate void SDBVariableProcessor(SDBVariable variable);
    }

}
