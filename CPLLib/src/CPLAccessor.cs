/*
 * Reads one element of an array expression through an explicit 1-based index written between
 * square brackets. Parse reads the index as a value expression and requires the closing RSB token.
 * Build then checks that the array builds and that the index is a SIMPLE value of dimension 0 or
 * 1, and prepares a typed NA. Execute evaluates the index, subtracts one and picks that element
 * from the whole array result, or returns the prepared NA when the index is NA.
 */
using System;
namespace CPLLib
{
    /// <summary>
    /// Class handling variable accessor (explicit occurence index), first element is always 1, returned value is always Simple
    /// </summary>
    public class CPLAccessor : CPLExpression
    {
        /// <summary>
        /// The expression being indexed, given by the caller before Parse.
        /// </summary>
        private CPLExpression m_array;
        /// <summary>
        /// Index expression parsed from the tokens.
        /// </summary>
        private CPLExpression m_root;
        /// <summary>
        /// NA of the array's value type, returned when the index is NA.
        /// </summary>
        private CPLValue m_NA;
        public CPLAccessor(CPLScript script, CPLExpression array)
            : base(script)
        {
            m_array = array;
        }

        public override CPLExpression Parse(CPLTokenizer tokenizer)
        {
            m_root = new CPLValueExpression(script);
            // The index is built here so its ValueType and Dimension are known when Build checks
            // them.
            if (m_root.Parse(tokenizer) != null && m_root.Build() != null)
            {
                CPLToken token = tokenizer.Next();
                if (token != null && token.type == ECPLTokenType.RSB)
                {
                    return Build();
                }
                else
                {
                    m_script.LogError(ECPLParserError.UNEXPECTED);
                    return null;
                }
            }
            else
            {
                return null;
            }
        }

        public override CPLExpression Build()
        {
            if (m_array != null && m_array.Build() != null && m_root != null && m_root.ValueType == ECPLValueType.SIMPLE && (m_root.Dimension == 1 || m_root.Dimension == 0))
            {
                // Made after the array has built so its ValueType is settled.
                m_NA = CPLConvert.DefautNA(m_array.ValueType);
                return this;
            }
            else
            {
                m_script.LogError(ECPLParserError.UNEXPECTED);
                return null;
            }
        }

        public override uint GetDimension()
        {
            // The accessor yields one element, whatever the size of the array.
            return 1;
        }

        public override ECPLValueType GetValueType()
        {
            if( m_array == null )
                return ECPLValueType.NONE;

            return m_array.ValueType;
        }

        public override CPLValue Execute()
        {
            CPLValue rootValue = m_root.Execute();
            if (!rootValue.NA)
            {
                // Index values are 1-based: an index of 3 selects element 2 of the array result.
                return m_array.Execute()[(int)rootValue.CurrentValue[0] - 1];
            }
            else
            {
                return m_NA;
            }
        }

        public override CPLValue Execute(int occurence)
        {
            CPLValue rootValue = m_root.Execute(occurence);
            if (!rootValue.NA)
            {
                // The occurrence only drives the index; the array itself is evaluated whole.
                return m_array.Execute()[(int)rootValue.CurrentValue[0] - 1];
            }
            else
            {
                return m_NA;
            }
        }

        protected override bool GetReadOnly()
        {
            if (m_array == null)
                return true;

            // Whether the accessor can be assigned to follows the indexed array.
            return m_array.IsReadOnly;
        }
    }
}
