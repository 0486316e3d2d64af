/*
 * Creates the per-variable writers used by the export, choosing one by variable type, and defines
 * how each type turns its current value into text. Each writer's push sends its pieces back
 * through the export writer's WriteValue, which adds delimiters, escaping and separators.
 * newWriter calls Build on the new writer and returns null for an unhandled type or a failed
 * Build, and callers skip null.
 */
using Sytaria.Study;

namespace Sytaria.Export
{
    public class SDBExportTorriraWritersFactory
    {
        protected class SDBExportVariableBaseWriter : SDBExportVariableWriter
        {
            public SDBExportVariableBaseWriter(SDBExportRequestVariable exportVariable, int occurence)
                : base(exportVariable, occurence)
            {
            }
            /// <summary>
            /// Writes 1 when the variable has a value and 0 when it is missing.
            /// </summary>
            override public void push(SDBExportWriter writer)
            {
                if (!m_variable.NA)
                    writer.WriteValue(Format("1"));
                else
                    writer.WriteValue(Format("0"));
            }
        }
        protected class SDBExportVariableMultipleWriter : SDBExportVariableWriter
        {
            public SDBExportVariableMultipleWriter(SDBExportRequestVariable exportVariable, int occurence)
                : base(exportVariable, occurence)
            {
            }
            override public string PadValue(string value)
            {
                return value.PadRight(m_exportVariable.length, ' ');
            }
            /// <summary>
            /// Missing: by values, the NA text fills every slot; otherwise nbValues zeros form one
            /// field. Present and by values: the first nbValues codes are written one per field and
            /// empty slots get NA, so codes [4, 7] with nbValues 3 give 4, 7, NA, and extra codes
            /// are dropped. Otherwise each code from 1 to nbValues sets a flag, other codes are
            /// ignored, and the flags form one field: codes {1, 3} with nbValues 4 give 1010.
            /// </summary>
            override public void push(SDBExportWriter writer)
            {
                if (m_variable.NA)
                {
                    if (m_exportVariable.ByValues)
                    {
                        for (int i = 0; i < m_exportVariable.nbValues; i++)
                            writer.WriteValue(m_NA, true, true, true);
                    }
                    else
                    {
                        // Only the first piece opens the delimiter, and only the last closes it
                        // and adds the separator, so the zeros make a single field.
                        int loopEnd = m_exportVariable.nbValues;
                        for (int i = 0; i < m_exportVariable.nbValues; i++)
                            writer.WriteValue(Format("0"), i == loopEnd - 1, i == 0, i == loopEnd - 1);
                    }
                }
                else
                {
                    if (m_exportVariable.ByValues)
                    {
                        int nbValues = System.Math.Min(m_exportVariable.nbValues, m_variable.currentValue.Count);
                        for (int i = 0; i < nbValues; i++)
                            if (m_codeToLabel)
                                writer.WriteValue(Format(GetLabelFromCode((int)m_variable.currentValue[i])), true, true, true);
                            else
                                writer.WriteValue(Format((int)m_variable.currentValue[i]), true, true, true);
                        for (int i = nbValues; i < m_exportVariable.nbValues; i++)
                            writer.WriteValue(m_NA, true, true, true);
                    }
                    else
                    {
                        int[] mt = new int[m_exportVariable.nbValues];
                        foreach (int code in m_variable.currentValue)
                            if ((code > 0) && (code <= m_exportVariable.nbValues))
                                mt[code - 1] = 1;
                        int loopEnd = m_exportVariable.nbValues;
                        for (int i = 0; i < m_exportVariable.nbValues; i++)
                            if (mt[i] == 0)
                                writer.WriteValue(Format("0"), i == loopEnd - 1, i == 0, i == loopEnd - 1);
                            else
                                writer.WriteValue(Format("1"), i == loopEnd - 1, i == 0, i == loopEnd - 1);
                    }
                }
            }

        }
        protected class SDBExportVariableNumericWriter : SDBExportVariableWriter
        {
            public SDBExportVariableNumericWriter(SDBExportRequestVariable exportVariable, int occurence)
                : base(exportVariable, occurence)
            {
            }
            /// <summary>
            /// With decimals set, uses a fixed-point format with that many places (2 gives
            /// {0:0.00}); with a negative value, uses a right-aligned field of length characters.
            /// </summary>
            override public bool Build()
            {
                if (m_exportVariable.decimals >= 0)
                {
                    string s = "".PadRight(m_exportVariable.decimals, '0');
                    m_format = "{0:0." + s + "}";
                }
                else
                    m_format = "{0," + m_exportVariable.length.ToString() + "}";
                return true;
            }
            override public void push(SDBExportWriter writer)
            {
                string value = "";
                if (m_variable.NA) 
                    value = m_NA;
                else
                    value = Format((double)m_variable.currentValue[0]);
                // A decimal comma from the current culture is turned into a point, so 1,5 is
                // written as 1.5.
                writer.WriteValue(value.Replace(",","."));
            }
        }
        protected class SDBExportVariableSimpleWriter : SDBExportVariableWriter
        {
            public SDBExportVariableSimpleWriter(SDBExportRequestVariable exportVariable, int occurence)
                : base(exportVariable, occurence)
            {
            }
            /// <summary>
            /// Labels are right-aligned and codes left-aligned in the column.
            /// </summary>
            override public string PadValue(string value)
            {
                if (m_codeToLabel)
                    return value.PadLeft(m_exportVariable.length, ' ');
                else
                    return value.PadRight(m_exportVariable.length, ' ');
            }

            /// <summary>
            /// Writes the missing text, the label of the code, or the code itself.
            /// </summary>
            override public void push(SDBExportWriter writer)
            {
                string value = "";
                if (m_variable.NA)
                    value = m_NA;
                else if (m_codeToLabel)
                    value = Format(GetLabelFromCode((int)m_variable.currentValue[0]));
                else
                    value = Format((int)m_variable.currentValue[0]);
                writer.WriteValue(value);
            }
        }
        protected class SDBExportVariableTextWriter : SDBExportVariableWriter
        {
            public SDBExportVariableTextWriter(SDBExportRequestVariable exportVariable, int occurence)
                : base(exportVariable, occurence)
            {
            }
            override public bool Build()
            {
                m_format = "{0}";
                return true;
            }
            /// <summary>
            /// Text is left-aligned and padded to the writer's width.
            /// </summary>
            override public string PadValue(string value)
            {
                return value.PadRight(m_length,' ');
            }
            override public void push(SDBExportWriter writer)
            {
                string value = "";
                if (m_variable.NA)
                    value = m_NA;
                else if (m_codeToLabel)
                    value = Format(GetLabelFromCode((string)m_variable.currentValue[0]));
                else
                    value = Format((string)m_variable.currentValue[0]);
                writer.WriteValue(value);
            }
        }

        /// <summary>
        /// Returns null for a null variable, for a type with no case here, or for a writer whose
        /// Build returns false.
        /// </summary>
        public static SDBExportVariableWriter newWriter(SDBExportRequestVariable exportVariable, int occurence)
        {
            SDBExportVariableWriter result = null;
            SDBVariable variable = exportVariable.variable;
            if (variable != null)
            {
                switch (variable.type)
                {
                    case EVariableType.BASE:
                        result = new SDBExportVariableBaseWriter(exportVariable, occurence);
                        break;
                    case EVariableType.MULTIPLE:
                        result = new SDBExportVariableMultipleWriter(exportVariable, occurence);
                        break;
                    case EVariableType.NUMERIC:
                        result = new SDBExportVariableNumericWriter(exportVariable, occurence);
                        break;
                    case EVariableType.SIMPLE:
                        result = new SDBExportVariableSimpleWriter(exportVariable, occurence);
                        break;
                    case EVariableType.TEXT:
                        result = new SDBExportVariableTextWriter(exportVariable, occurence);
                        break;
                }
            }
            if (result != null)
                if (result.Build())
                    return result;
            return null;
        }        
    }
}
