/*
 * Represents the NA constant. It reads no tokens, evaluates to CPLConvert.NASimple, reports
 * dimension 0 and value type NONE, and is created with the NUMERICCONSTANT expression type.
 */
namespace CPLLib
{
    /// <summary>
    /// Class for NA constant
    /// </summary>
    public class CPLNA : CPLExpression
    {
        /// <summary>
        /// Returned value
        /// </summary>
        protected CPLValue m_returnValue;
        public CPLNA(CPLScript script) : base(script, ECPLExpressionType.NUMERICCONSTANT)
        {
        }

        public override CPLExpression Parse(CPLTokenizer tokenizer)
        {
            // NA has no need of parameters
            return this;
        }

        public override CPLExpression Build()
        {
            return this;
        }

        public override CPLValue Execute()
        {
            return CPLConvert.NASimple;
        }

        public override CPLValue Execute(int occurence)
        {
            return CPLConvert.NASimple;
        }

        public override uint GetDimension()
        {
            // Dimension 0 never raises the dimension of a function that takes NA as an argument.
            return 0;
        }

        public override ECPLValueType GetValueType()
        {
            return ECPLValueType.NONE;
        }
    }
}
