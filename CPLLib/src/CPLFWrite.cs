/*
 * Writes a formatted line to a file whose writer the script supplies. Argument 0 gives the path,
 * argument 1 the format, and the rest the values. The writer for that path is opened, given the
 * format and the values through Write, and closed. Nothing is written when no writer exists for
 * the path or Open fails.
 */
using System.Collections;

namespace CPLLib
{
    /// <summary>
    /// Class handling proc FWRITE
    /// </summary>
    public class CPLFWrite : CPLOutput
    {
        public CPLFWrite(CPLScript script) : base(script)

        {
        }

        public override CPLExpression Build()
        {
            return base.Build();
        }

        public override CPLValue Execute()
        {
            // Path and format are evaluated once, not per occurrence.
            CPLValue path = ((CPLExpression)m_args[0]).Execute();
            CPLValue format = ((CPLExpression)m_args[1]).Execute();
            ICPLOutput writer = m_script.FileWriter(path.ValueAsString);
            if (writer != null)
            {
                if (writer.Open())
                {
                    uint dimension = Dimension;
                    ArrayList values = new ArrayList();
                    // With dimension above one, each occurrence i writes the format with element i
                    // of every value argument, and all occurrences share one line break at the
                    // end.
                    if (dimension > 1)
                    {
                        for (int i = 0; i < dimension; i++)
                        {
                            values.Clear();
                            for (int j = 2; j < m_args.Count; j++)
                            {
                                CPLValue value = ((CPLExpression)m_args[j]).Execute(i);
                                // Null elements are skipped, so that Write call gets fewer values.
                                if (value != null) values.Add(value.ValueAsString);
                            }
                            writer.Write(format.ValueAsString, values);
                        }
                    }
                    else
                    {
                        for (int j = 2; j < m_args.Count; j++)
                        {
                            CPLValue value = ((CPLExpression)m_args[j]).Execute();
                            values.Add(value.ValueAsString);
                        }
                        writer.Write(format.ValueAsString, values);
                    }
                    writer.WriteLine();
                    // Close is reached only when Open returned true.
                    writer.Close();
                }
            }
            return null;
        }

        public override CPLValue Execute(int occurence)
        {
            CPLValue path = ((CPLExpression)m_args[0]).Execute(occurence);
            CPLValue format = ((CPLExpression)m_args[1]).Execute(occurence);
            ICPLOutput writer = m_script.FileWriter(path.ValueAsString);
            if (writer != null)
            {
                if (writer.Open())
                {
                    ArrayList values = new ArrayList();
                    for (int j = 2; j < m_args.Count; j++)
                    {
                        CPLValue value = ((CPLExpression)m_args[j]).Execute(occurence);
                        values.Add(value.ValueAsString);
                    }
                    // This path writes no line break.
                    writer.Write(format.ValueAsString, values);
                    writer.Close();
                }
            }
            return null;
        }

        protected override bool ReadAllowed()
        {
            // Returning false marks the call as unreadable, so it cannot serve as an assigned
            // value.
            return false;
        }
    }
}
