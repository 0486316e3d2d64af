using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// An input function reads data in a line form the data file and put it into a Variable.
    /// It transforms the data record into one or more variables.
    /// </summary>
    public class SDBFunctionInputBase : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputBase(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.BASE;
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(string line, int shift)
        {
            int from = m_from+shift;
            // The width does not depend on shift. Only the start position moves.
            int nbChar = (m_to - m_from) + 1;

            try
            {
                // If the start is inside the line but the field runs past its end, Substring
                // throws and the catch marks the variable NA.
                if ((from - 1) < line.Length)
                {
                    m_variable.currentValue[0] = (GetInt(line.Substring(from - 1, nbChar)) > 0);
                    // A field of zero, negative or blank reads as false, and NA then follows from
                    // it.
                    m_variable.NA = (false == (bool)m_variable.currentValue[0]);
                }
                else
                {
                    m_variable.currentValue[0] = false;
                    m_variable.NA = (true);
                }
            }
            catch (Exception )
            {
                m_variable.currentValue[0] = false;
                m_variable.NA = (true);
            }
        }

        /// <summary>
        /// Write value into output buffer.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        protected override void _Write(SDBDataOutputBuffer buffer)
        {
            int position = m_from;
            int length = (m_to - m_from) + 1;

            // Writes "1" or "0" right-aligned over the field width.
            string value = (m_variable.NA ? "0" : "1");

            buffer.Add(m_recordType, position, Format(length, value));
        }
    }
}
