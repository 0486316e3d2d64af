using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// Function to input a variable of type EVariableType.TEXT.
    /// </summary>
    public class SDBFunctionInputText : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputText(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.TEXT;
        }

        /// <summary>
        /// Extract value from an import line.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(string line, int shift)
        {
            try
            {
                int from = m_from+shift;
                int to = m_to+shift;
                // Like SDBFunctionInputSimple, this shortens a field that runs past the end of the
                // line rather than failing.
                if ((from - 1) >= line.Length)
                {
                    m_variable.NA = true;
                    return;
                }

                if (to >= line.Length)
                {
                    to = line.Length;
                }

                string value = line.Substring(from - 1, to - from + 1);

                // Text is stored trimmed. Text of only blanks is stored as "" and marked NA.
                m_variable.currentValue[0] = value.Trim();
                if (value.Trim().Length == 0)
                {
                    m_variable.NA = true;
                }
                else
                {
                    m_variable.NA = false;
                }
            }
            catch (Exception)
            {
                // This catch is the only place that stores null. An NA set on the early return
                // above keeps the previous record's value.
                m_variable.currentValue[0] = null;
                m_variable.NA = true;
            }
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(string line)
        {
            _Run(line, 0);
        }

        /// <summary>
        /// Write value into output buffer.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        protected override void _Write(SDBDataOutputBuffer buffer)
        {
            int position = m_from;
            int nbChar = (m_to - m_from) + 1;
            // The value is left-padded to the field width, and NA becomes an empty string of that
            // width.
            string value = (m_variable.NA ? "" : (string)m_variable.currentValue[0]);

            buffer.Add(m_recordType, position, Format(nbChar, value));
        }
    }
}
