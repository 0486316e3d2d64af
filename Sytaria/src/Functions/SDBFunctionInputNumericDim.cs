using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// Function to input a variable of type EVariableType.NUMERICDIM.
    /// </summary>
    public class SDBFunctionInputNumericDim : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputNumericDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.NUMERICDIM;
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
            // This is a 0-based start. With from=1, occurStep=4 and index 2, reading starts at
            // offset 8.
            int from = (m_from + shift - 1) + (index * m_occurStep);

            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                if (from < line.Length)
                {
                    double result = GetNumeric(line.Substring(from, nbChar));

                    occurrence.currentValue[0] = result;
                    occurrence.NA = Double.IsNaN(result);
                }
                else
                {
                    occurrence.currentValue[0] = Double.NaN;
                    occurrence.NA = true;
                }
            }
            catch (Exception)
            {	// Array or conversion error
                occurrence.currentValue[0] = Double.NaN;
                occurrence.NA = true;
            }
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(string line)
        {
            // This calls the single-value overload. The per-index reader is reached through the
            // index overloads.
            _Run(line, 0);
        }

        /// <summary>
        /// Write value into output buffer by index.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        /// <param name="index">index</param>
        protected override void _Write(SDBDataOutputBuffer buffer, int index)
        {
            int nbPos = (m_to - m_from) + 1;
            // The position is 1-based, like the position used by
            // SDBFunctionInputNumeric._Write.
            int position = m_from + (index * m_occurStep);
            SDBOccurence occurrence = ((SDBOccurence)m_variable.occurences[index]);

            try
            {
                if (occurrence.NA == true)
                {
                    buffer.Add(m_recordType, position, Format(nbPos, ""));
                }
                else
                {
                    buffer.Add(m_recordType, position, Format(nbPos, Format(nbPos, (double)occurrence.currentValue[0])));
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputNumericDim.cs", "_Write", 64);
            }
        }
    }
}
