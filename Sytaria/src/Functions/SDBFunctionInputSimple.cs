using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// SIMPLE 
    /// </summary>
    public class SDBFunctionInputSimple : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputSimple(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLE;
        }

        /// <summary>
        /// Extract value from an input line.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(string line, int shift)
        {
            // Unlike the other readers, this one shortens a field that runs past the end of the
            // line, so a truncated last field still parses.
            int from = m_from+shift;
            int to = m_to+shift;
            if ((from - 1) >= line.Length)
            {
                m_variable.NA = true;
                return;
            }

            // `to` stays 1-based, so capping it at line.Length keeps the last character. With line
            // length 12 and from 10, 3 characters are read.
            if (to >= line.Length)
            {
                to = line.Length;
            }
            int nbChar = (to - from) + 1;
            if (nbChar > 0)
            {
                string szField = line.Substring(from - 1, nbChar);
                int value = GetInt(szField);

                // An NA value still stores int.MinValue in the current value.
                m_variable.currentValue[0] = value;
                m_variable.NA = (value == int.MinValue);
            }
            else
            {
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
            string value;
            if (m_variable.NA == true)
            {
                value = "";
            }
            else
            {
                // The value is right-aligned over the field width. NA is written as an empty
                // string without padding.
                value = Format(nbChar, (int)m_variable.currentValue[0]);
            }
            buffer.Add(m_recordType, position, value);
        }
    }
}
