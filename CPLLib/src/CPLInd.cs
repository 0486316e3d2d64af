/*
 * Provides #Ind, the 1-based number of the occurrence being evaluated. It reports dimension 0 and
 * ignores SetDimension. GetOccurence writes the index into one shared SIMPLE value and passes it
 * through an optional just-in-time converter.
 */
namespace CPLLib
{
    /// <summary>
    /// Class for the simple value #Ind
    /// </summary>
    public class CPLInd : CPLValueSimple
    {
        private CPLValue m_returnValue;
        public CPLInd(CPLScript script) : base(script)
        {
            m_returnValue = CPLValue.NewValue(script, ECPLValueType.SIMPLE);
        }

        public override ECPLValueType GetValueType()
        {
            return m_returnValue.ValueType;
        }

        public override uint GetDimension()
        {
            // Dimension 0 never raises the dimension of a function that takes #Ind as an argument.
            return 0;
        }

        public override void SetDimension(uint value)
        {
        }

        public override CPLValue GetOccurence(int index) 
        {
            // index is zero based
            m_returnValue.CurrentValue[0] = index + 1;
            // The same value object is reused, so each call overwrites what the previous call
            // returned.
            if (m_JITConverter == null) return m_returnValue;
            else return m_JITConverter(m_returnValue);
        }
    }
}
