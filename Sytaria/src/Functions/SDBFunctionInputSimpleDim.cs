using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// SIMPLEDIM
    /// </summary>
    public class SDBFunctionInputSimpleDim : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputSimpleDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLEDIM;
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="index">least significant dimension index</param>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(int index, string line, int shift)
        {
            int nbChar = (m_to - m_from) + 1;
            // This is a 0-based start. A field cut off by the end of the line throws, and the
            // catch sets NA.
            int from = (m_from + shift - 1) + (index * m_occurStep);
            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                if (from < line.Length)
                {
                    int value = GetInt(line.Substring(from, nbChar));
                    occurrence.currentValue[0] = value;
                    occurrence.NA = (value == int.MinValue);
                }
                else
                {
                    occurrence.currentValue[0] = int.MinValue;
                    occurrence.NA = (true);
                }
            }
            catch (Exception)
            {
                occurrence.currentValue[0] = int.MinValue;
                occurrence.NA = (true);
            }
        }

        /// <summary>
        /// Write value into output buffer.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        /// <param name="index">index</param>
        protected override void _Write(SDBDataOutputBuffer buffer, int index)
        {
            int nbPos = (m_to - m_from) + 1;
            // The position is 1-based here, while SimpleDim _Run reads at a 0-based start.
            int position = m_from + (index * m_occurStep);
            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                string value;
                if (occurrence.NA == true)
                {
                    value = "";
                }
                else
                {
                    value = Format(nbPos, (int)occurrence.currentValue[0]);
                }
                buffer.Add(m_recordType, position, value);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputSimpleDim.cs", "_Write", 59);
            }
        }
    }
}
