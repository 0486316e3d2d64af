using System;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// An input function reads data in a line form the data file and put it into a Variable.
    /// It transforms the data record into one or more variables.
    /// </summary>
    public class SDBFunctionInputBaseDim : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputBaseDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.BASEDIM;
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
            // This is a 0-based start. With from=5, shift=0, occurStep=3 and index 2, reading
            // starts at offset 10.
            int from = (m_from + shift - 1) + (index * m_occurStep);

            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                if (from < line.Length)
                {
                    int result = GetInt(line.Substring(from, nbChar));
                    occurrence.currentValue[0] = (result > 0);
                    occurrence.NA = (false == (bool)occurrence.currentValue[0]);
                }
                else
                {
                    occurrence.currentValue[0] = false;
                    occurrence.NA = (true);
                }
            }
            catch (Exception)
            {
                occurrence.currentValue[0] = false;
                occurrence.NA = (true);
            }
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(int index, string line)
        {
            _Run(index, line, 0);
        }

        /// <summary>
        /// Write value into output buffer by index.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        /// <param name="index">index</param>
        protected override void _Write(SDBDataOutputBuffer buffer, int index)
        {
            int nbPos = (m_to - m_from) + 1;
            // The position is 1-based, like the m_from the non-dimensioned writers pass.
            int position = m_from + (index * m_occurStep);
            string value = ((SDBOccurence)m_variable.occurences[index]).NA ? "0" : "1";

            buffer.Add(m_recordType, position, Format(nbPos, value));
        }
    }
}
