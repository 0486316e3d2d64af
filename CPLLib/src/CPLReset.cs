/*
 * Deletes the file whose path is the text of the first argument, and yields null. Any exception
 * from File.Delete is caught and ignored, so a bad or locked path does not stop the script.
 */
using System;
using System.IO;

namespace CPLLib
{
    /// <summary>
    /// Handle RESET function (delete an existing file)
    /// </summary>
    public class CPLReset : CPLFunction
    {
        public CPLReset(CPLScript script) : base(script)

        {
        }

        public override CPLValue Execute()
        {
            string path = ((CPLExpression)m_args[0]).Execute().ValueAsString;
            try
            {
                // File.Delete does not throw for a missing file, so resetting a file that does not
                // exist also passes quietly.
                System.IO.File.Delete(path);
            }
            catch (System.Exception)
            {
            }
            return null;
        }

        public override CPLValue Execute(int occurence)
        {
            // Only this occurrence of the path argument is evaluated.
            string path = ((CPLExpression)m_args[0]).Execute(occurence).ValueAsString;
            try
            {
                System.IO.File.Delete(path);
            }
            catch (System.Exception)
            {
            }
            return null;
        }
    }
}
