/*
 * Shared write logic for output functions. The arguments are evaluated, and the text forms of
 * their values are joined into one line per occurrence. Each line is written to an ICPLOutput and
 * copied to the script's debug buffer. A null output writes nothing, and each call returns null.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Base class implementing execution of write functions
    /// </summary>
    public class CPLOutput : CPLFunction
    {
        public CPLOutput(CPLScript script) : base(script)

        {
        }

        public static CPLValue Run(CPLScript script, ICPLOutput output, uint dimension, ArrayList args)
        {
            if (output != null)
            {
                string outputStr = "";
                ArrayList values = new ArrayList();
                foreach (CPLExpression arg in args)
                {
                    // Each argument is evaluated once, whole, and the loop below then picks
                    // element i.
                    values.Add(arg.Execute());
                }
                // Example: with dimension 2 and argument values ["a","b"] and ["1","2"], the lines
                // "a1" and "b2" are written; a dimension of 0 writes nothing.
                for (int i = 0; i < dimension; i++)
                {
                    outputStr = "";
                    foreach (CPLValue value in values)
                    {
                        outputStr += value[i].ValueAsString;
                    }
                    output.Write(outputStr);
                    output.WriteLine();
                    // The debug buffer receives the same line as the output.
                    script.PushDebugBuffer(outputStr);
                }
            }
            return null;
        }

        public static CPLValue Run(CPLScript script, ICPLOutput output, int occurence, ArrayList args)
        {
            if (output != null)
            {
                ArrayList values = new ArrayList();
                string outputStr = "";
                foreach (CPLExpression arg in args)
                {
                    // Only the given occurrence of each argument is evaluated, giving a single
                    // line.
                    values.Add(arg.Execute(occurence));
                }
                foreach (CPLValue value in values)
                {
                    outputStr += value.ValueAsString;
                }
                output.Write(outputStr);
                output.WriteLine();
                script.PushDebugBuffer(outputStr);
            }
            return null;
        }

        /// <summary>
        /// Same as Execute(ICPLOutput); both use the m_dimension found in Build.
        /// </summary>
        protected CPLValue Run(ICPLOutput output)

        {
            return Run(m_script, output, m_dimension, m_args);
        }

        protected CPLValue Execute(ICPLOutput output)
        {
            return Run(m_script, output, m_dimension, m_args);
        }

        protected CPLValue Execute(ICPLOutput output, int occurence)
        {
            return Run(m_script, output, occurence, m_args);
        }
    }
}
