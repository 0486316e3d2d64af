using System;
using Sytaria.Study;
using Sytaria.Utils;
namespace Sytaria.Functions
{
    /// <summary>
    /// CSV version for variable of type TEXTDIM.
    /// </summary>
    public class SDBFunctionInputCsvTextDim : SDBFunctionInputCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">input line from CSV file</param>
        public SDBFunctionInputCsvTextDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.TEXTDIM;
        }

        /// <summary>
        /// Extract value from an input data by index.
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(int index, string line)
        {
            string sz;
            // Occurrences are m_occurStep fields apart, starting at Field for index 0.
            int field = Field + (index * m_occurStep);

            SDBOccurence occurence = (SDBOccurence)m_variable.occurences[index];

            try
            {
                sz = m_variable.study.FieldValue(line, field);
                // A null field leaves both the value and the NA flag as they were from the
                // previous record.
                if (sz != null)
                {
                    occurence.currentValue[0] = sz;
                    // A field holding only blanks counts as NA, but it is still stored untrimmed.
                    if (sz.Trim().Length == 0)
                    {
                        occurence.NA = true;
                    }
                    else
                    {
                        occurence.NA = false;
                    }
                }
            }
            catch (Exception)
            {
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
                // An NA occurrence is written as an empty field. Otherwise the text is written
                // with zero width, so it is not padded.
                string value = (occurence.NA ? "" : Format(0, (string)occurence.currentValue[0]));
                buffer.Add(m_recordType, field, value);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\InputCsv\SDBFunctionInputCsvTextDim.cs", "_Write", 55);
            }
        }
    }
}
