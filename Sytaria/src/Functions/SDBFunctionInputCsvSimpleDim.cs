using System;
using Sytaria.Study;
using Sytaria.Utils;
namespace Sytaria.Functions
{
    /// <summary>
    /// CSV version for variable of type SIMPLEDIM.
    /// </summary>
    public class SDBFunctionInputCsvSimpleDim : SDBFunctionInputCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">input line from CSV file</param>
        public SDBFunctionInputCsvSimpleDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.SIMPLEDIM;
        }

        /// <summary>
        /// Extract value from an input data by index.
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(int index, string line)
        {
            string sz;
            // Each occurrence sits m_occurStep fields after the previous one. With Field 5 and
            // m_occurStep 2, index 3 reads field 11.
            int field = Field + (index * m_occurStep);
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                sz = m_variable.study.FieldValue(line, field);
                if (sz != null)
                {
                    // GetInt returns int.MinValue for a blank or unparsable field, so that
                    // sentinel doubles as the NA marker.
                    int value = GetInt(sz);
                    occurence.currentValue[0] = value;
                    occurence.NA = (value == int.MinValue);
                }
                else
                {
                    occurence.currentValue[0] = int.MinValue;
                    occurence.NA = true;
                }
            }
            catch (Exception)
            {
                occurence.currentValue[0] = int.MinValue;
                occurence.NA = true;
            }
        }

        /// <summary>
        /// Write value into output buffer by index.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        /// <param name="index">index</param>
        protected override void _Write(SDBDataOutputBuffer buffer, int index)
        {
            int field = Field + (index * m_occurStep);
            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                // An NA occurrence is written as an empty field. Otherwise the value is formatted
                // with zero width, which means no padding.
                string value = (occurence.NA ? "" : Format(0, (int)occurence.currentValue[0]));
                buffer.Add(m_recordType, field, value);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\InputCsv\SDBFunctionInputCsvSimpleDim.cs", "_Write", 56);
            }
        }
    }
}
