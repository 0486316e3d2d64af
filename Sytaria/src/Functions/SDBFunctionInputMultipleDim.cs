/*
 * Reads and writes the per-occurrence integer code lists of a MULTIPLEDIM variable in a
 * fixed-position record. Each occurrence index owns a block that starts m_occurStep characters
 * after the previous block. Within a block, ByValue chooses one of the same two modes used for
 * MULTIPLE variables. By value reads m_variable.size fields of width m_to - m_from + 1, spaced
 * m_valueStep apart. By order treats each character as a flag for its 1-based rank. _Run(index,
 * line) delegates to _Run(index, line, shift) with a zero shift, and _Write(buffer, index) writes
 * one occurrence back at 1-based positions.
 */
using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;
namespace Sytaria.Functions
{
    /// <summary>
    /// Function to input a variable of type EVariableType.MULTIPLEDIM
    /// using the byValue algorythm.
    /// </summary>
    public class SDBFunctionInputMultipleDim : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">study program line corresponding to the function</param>
        public SDBFunctionInputMultipleDim(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.MULTIPLEDIM;
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="index">least significant dimension index</param>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(int index, string line, int shift)
        {
            int nbPos = (m_to - m_from) + 1;
            // This is the 0-based start of this occurrence's block. For example, m_from = 5, shift
            // 0, m_occurStep = 20 and index 1 give 4 + 20 = 24.
            int from = (m_from + shift - 1) + (index * m_occurStep);

            SDBOccurence occurrence = (SDBOccurence)m_variable.occurences[index];

            // Only this occurrence's list is cleared; other occurrences keep their values until
            // their own index is run.
            occurrence.currentValue.Clear();

            if (ByValue)
            {	// Extract by value.

                for (int idx = 0; idx < m_variable.size; idx++)
                {
                    try
                    {
                        // m_valueStep is used as set by Parse or Load and is not recomputed here.
                        int position = from + (idx * m_valueStep);

                        // Only fields lying wholly inside the line are read, so a truncated last
                        // field is skipped without an exception.
                        if ((position + nbPos) <= line.Length)
                        {
                            int value = int.MinValue;
                            string sz = line.Substring(position, nbPos);

                            if (sz != null)
                            {
                                sz = sz.Trim();
                                // '&' and '-' become the codes -2 and -1, which _Write writes back
                                // as the same characters.
                                if (sz.Equals("&"))
                                {
                                    value = -2;
                                }
                                else if (sz.Equals("-"))
                                {
                                    value = -1;
                                }
                                else
                                {
                                    // A blank field trims to an empty string, for which GetInt
                                    // returns int.MinValue, so it is not added.
                                    value = GetInt(sz);
                                }
                            }

                            if (value != int.MinValue)
                            {
                                occurrence.currentValue.Add(value);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString(), @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultipleDim.cs", "_Run", 63);
                    }
                }
            }
            else
            {	// Extraction par ordre.

                // Each of the nbPos characters is a flag. A character other than '0' or a space
                // adds its 1-based rank, idx + 1.
                for (int idx = 0; idx < nbPos; idx++)
                {
                    try
                    {
                        int position = from + idx;

                        if (position < line.Length)
                        {
                            string sz = line.Substring(position, 1);
                            if (("0" != sz) && (" " != sz))
                            {
                                occurrence.currentValue.Add(idx + 1);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString(), @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultipleDim.cs", "_Run", 85);
                    }
                }
            }

            // NA is set from the count after ArrayToSet, so an occurrence that yields no code is
            // NA.
            ArrayToSet(occurrence.currentValue);

            occurrence.NA = (occurrence.currentValue.Count == 0);
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="index">index</param>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(int index, string line)
        {
            _Run(index, line, 0);
        }

        /// <summary>
        /// Write value into output buffer by index.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        /// <param name="index">index</param>
        protected override void _Write(SDBDataOutputBuffer buffer, int index)
        {
            // This is the 1-based position of this occurrence's block, the same start that _Run
            // turns into an offset by subtracting 1.
            int position = m_from + (index * m_occurStep);
            SDBOccurence occurrence = ((SDBOccurence)m_variable.occurences[index]);

            if (ByValue)
            {	// Extract by value.
                for (int idx = 0; idx < m_variable.size; idx++)
                {
                    try
                    {
                        // Missing slots and an NA occurrence give int.MinValue, which is written
                        // as an empty string; -2 and -1 are written back as '&' and '-'.
                        int value = ((occurrence.NA == true) || (idx >= ((IList)occurrence.currentValue).Count)) ? int.MinValue : (int)occurrence.currentValue[idx];

                        string sz;
                        if (-2 == value)
                        {
                            sz = "&";
                        }
                        else
                        {
                            if (-1 == value)
                            {
                                sz = "-";
                            }
                            else
                            {
                                if (int.MinValue == value)
                                {
                                    sz = "";
                                }
                                else
                                {
                                    // Codes are right-aligned to m_valueStep characters, and each
                                    // slot then advances the position by that same amount.
                                    sz = Format(m_valueStep, value);
                                }
                            }
                        }
                        buffer.Add(m_recordType, position, sz);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultipleDim.cs", "_Write", 124);
                    }

                    position += m_valueStep;
                }
            }
            else
            {	// Extraction par ordre.
                // The flag table is sized by m_valueStep, and each stored rank must fall in
                // 1..m_valueStep for the indexing below, which runs outside the try.
                int[] tab = new int[m_valueStep];
                if (m_variable.NA == false)
                {
                    foreach (int value in occurrence.currentValue)
                    {
                        tab[value - 1] = 1;
                    }
                }

                // Every flag position is written, '1' for a stored rank and '0' otherwise.
                for (int idx = 0; idx < m_valueStep; idx++)
                {
                    try
                    {
                        if (tab[idx] == 1)
                        {
                            buffer.Add(m_recordType, position, "1");
                        }
                        else
                        {
                            buffer.Add(m_recordType, position, "0");
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultipleDim.cs", "_Write", 151);
                    }

                    position++;
                }
            }
        }
    }
}
