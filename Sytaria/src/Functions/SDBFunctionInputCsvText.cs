using System;
using System.Linq;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// CSV version for variable of type TEXT.
    /// </summary>
    public class SDBFunctionInputCsvText : SDBFunctionInputCsv
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">input line from CSV file</param>
        public SDBFunctionInputCsvText(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.TEXT;
        }

        /// <summary>
        /// Extract value from an import line.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(string line)
        {
            try
            {
                // A null value leaves currentValue untouched, and then the Length check throws, so
                // the handler below marks the variable NA.
                string value = FieldValue(line);
                if (value != null)
                {
                    m_variable.currentValue[0] = value;
                }
               
                if (value.Length == 0)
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
                // On failure the null is appended to currentValue instead of replacing slot 0.
                m_variable.currentValue.Add(null);
                m_variable.NA = true;
            }
        }

        /// <summary>
        /// Write value into output buffer.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        protected override void _Write(SDBDataOutputBuffer buffer)
        {
            int field = Field;
            try
            {
                // Width 0 means the text is written unpadded, and NA becomes an empty field.
                string value = (m_variable.NA ? "" : Format(0, (string)m_variable.currentValue[0]));
                buffer.Add(m_recordType, field, value);
            }
            catch (Exception e)
            {
                Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\InputCsv\SDBFunctionInputCsvText.cs", "_Write", 52);
            }
        }
    }
}
