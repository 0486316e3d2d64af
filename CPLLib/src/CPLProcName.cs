/*
 * Yields the script's name as a TEXT value. The value is created once in the constructor from
 * m_script.ScriptName, Parse reads no tokens, and every Execute call returns that same object.
 */
namespace CPLLib
{
    /// <summary>
    /// This class handle script name # function.
    /// </summary>
    public class CPLProcName : CPLExpression
    {
        /// <summary>
        /// Returned value
        /// </summary>
        protected CPLValue m_procName;
        public CPLProcName(CPLScript script) : base(script)
        {
            // ScriptName is read only here; Execute does not read it again.
            m_procName = CPLValue.NewValue(script, ECPLValueType.TEXT, m_script.ScriptName);
        }

        public override CPLExpression Parse(CPLTokenizer tokenizer)
        {
            return this;
        }

        public override ECPLValueType GetValueType()
        {
            return ECPLValueType.TEXT;
        }

        public override CPLValue Execute()
        {
            return m_procName;
        }

        public override CPLValue Execute(int occurence)
        {
            return m_procName;
        }
    }
}
