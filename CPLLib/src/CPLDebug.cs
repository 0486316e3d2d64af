/*
 * Writes its arguments as lines to the script's debug output through the shared output logic, and
 * cannot be read as a value because ReadAllowed is false.
 */
namespace CPLLib
{
    /// <summary>
    /// Class handling PROC DEBUG
    /// </summary>
    public class CPLDebug : CPLOutput

    {
        public CPLDebug(CPLScript script) : base(script)
        {
        }

        public override CPLValue Execute()
        {
            // When DebugOutput is null, Run writes nothing and still returns null.
            return Execute(m_script.DebugOutput);
        }

        public override CPLValue Execute(int occurence)
        {
            return Execute(m_script.DebugOutput, occurence);
        }

        protected override bool ReadAllowed()
        {
            return false;
        }
    }
}
