using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// Function to input a variable of type EVariableType.NUMERIC.
    /// </summary>
    public class SDBFunctionInputNumeric : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputNumeric(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.NUMERIC;
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(string line, int shift)
        {
            int from = m_from+shift;
            // If the start is inside the line but the field runs past its end, Substring throws
            // and the catch marks the variable NA.
            int nbChar = (m_to - m_from) + 1;
            try
            {
                if ((from - 1) < line.Length)
                {
                    double result = GetNumeric(line.Substring(from - 1, nbChar));
                    m_variable.currentValue[0] = result;
                    // GetNumeric returns NaN for blank or unparsable text, so NaN is also the NA
                    // marker.
                    m_variable.NA = (Double.IsNaN(result));
                }
                else
                {
                    m_variable.currentValue[0] = Double.NaN;
                    m_variable.NA = true;
                }
            }
            catch (Exception)
            {
                m_variable.currentValue[0] = Double.NaN;
                m_variable.NA = true;
            }
        }

        /// <summary>
        /// Extract value from an input line.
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

            try
            {
                if (m_variable.NA == true)
                {
                    buffer.Add(m_recordType, position, Format(nbChar, ""));
                }
                else
                {
                    // The number is formatted into the field width using the configured culture. A
                    // wider result is not truncated.
                    buffer.Add(m_recordType, position, Format(nbChar, Format(nbChar, (double)m_variable.currentValue[0])));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputNumeric.cs", "_Write", 60);
            }
        }
    }
}
