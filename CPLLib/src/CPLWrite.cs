/*
 * Writes raw values to a file whose writer the script supplies, without a format. Argument 0 is
 * the path, and the text form of each later argument is written through Write in order. When the
 * writer opens, one line break follows the values. A writer that exists is closed in a finally
 * block, even if Open fails or a write throws. The call cannot be read as a value.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Handle the WRITE function
    /// </summary>
    public class CPLWrite : CPLOutput
    {
        public CPLWrite(CPLScript script) : base(script)
        {
        }

        public override CPLExpression Build()
        {
            return base.Build();
        }

        public override CPLValue Execute()
        {
            CPLValue path = ((CPLExpression)m_args[0]).Execute();
            ICPLOutput writer = m_script.FileWriter(path.ValueAsString);
            try
            {
                if (writer != null)
                {
                    if (writer.Open())
                    {
                        uint dimension = Dimension;
                        ArrayList values = new ArrayList();
                        // With dimension above one, all occurrences go on the same line: the
                        // values of occurrence 0, then those of occurrence 1, and so on.
                        if (dimension > 1)
                        {
                            for (int i = 0; i < dimension; i++)
                            {
                                values.Clear();
                                for (int j = 1; j < m_args.Count; j++)
                                {
                                    CPLValue value = ((CPLExpression)m_args[j]).Execute(i);
                                    // Null elements are skipped.
                                    if (value != null) writer.Write(value.ValueAsString);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 1; j < m_args.Count; j++)
                            {
                                CPLValue value = ((CPLExpression)m_args[j]).Execute();
                                if (value != null) writer.Write(value.ValueAsString);
                            }
                        }
                        // One line break ends the whole write.
                        writer.WriteLine();
                    }
                }
            }
            finally
            {
                // Runs whether Open succeeded or not.
                if (writer != null) writer.Close();
            }
            return null;
        }

        public override CPLValue Execute(int occurence)
        {
            CPLValue path = ((CPLExpression)m_args[0]).Execute(occurence);
            ICPLOutput writer = m_script.FileWriter(path.ValueAsString);
            try
            {
                if (writer != null)
                {
                    if (writer.Open())
                    {
                        // The occurrence path writes no line break.
                        for (int j = 1; j < m_args.Count; j++)
                        {
                            CPLValue value = ((CPLExpression)m_args[j]).Execute(occurence);
                            if (value != null) writer.Write(value.ValueAsString);
                        }
                    }
                }
            }
            finally
            {
                if (writer != null) writer.Close();
            }
            return null;
        }

        protected override bool ReadAllowed()
        {
            return false;
        }
    }
}
