/*
 * Reads a list of integer codes from a fixed-position record into a MULTIPLE variable and writes
 * the list back. _Run(line) delegates to _Run(line, shift) with a zero shift, and the work is done
 * in one of two modes chosen by ByValue. By value, each of m_variable.size consecutive fields of
 * width m_to - m_from + 1 holds one code. By order, each character of that span is a flag, and the
 * 1-based rank of each set flag becomes a code. _Write mirrors the same mode, so a list read by
 * _Run is written back at the same 1-based positions.
 */
using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
    /// <summary>
    /// Function to input a variable of type EVariableType.MULTIPLE.
    /// See original 4D function: 10(* 8 / 4) input pallet = 0001 -> 8
    ///                         11(* 8 / ParRang ) Rank extraction 0000 11 -> 8 = [4 5 7 9 10 12 14]
    /// </summary>
    public class SDBFunctionInputMultiple : SDBFunctionInput
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="variable">variable on which the function is applied</param>
        /// <param name="line">input line of study</param>
        public SDBFunctionInputMultiple(SDBVariable variable, string line)
            : base(variable, line)
        {
            m_code = EFunctionCode.MULTIPLE;
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        /// <param name="shift">shift</param>
        protected override void _Run(string line, int shift)
        {
            // The field width is recomputed from the current bounds on every run, so it follows
            // m_from and m_to even if they were changed after Parse or Load.
            m_valueStep = (m_to - m_from) + 1;

            // The list is rebuilt from scratch for each record, so NA at the end depends only on
            // the codes this call adds.
            m_variable.currentValue.Clear();


            if (ByValue)
            {	// Extract by value.
                // m_from is 1-based and the shift moves the whole block, so this is the 0-based
                // start of the first field. For example, m_from = 10, m_to = 11 and shift 0 give
                // width 2 and fields starting at offsets 9, 11, 13 and so on.
                int position = (m_from + shift) - 1;

                for (int index = 0; index < m_variable.size; index++)
                {
                    try
                    {
                        // A field that starts past the end of the line adds nothing. A field cut
                        // short by the end of the line makes Substring throw; the catch logs it
                        // and the loop goes on.
                        if (position < line.Length)
                        {
                            int value = int.MinValue;

                            string sz = line.Substring(position, m_valueStep);
                            if (sz != null)
                            {
                                sz = sz.Trim();
                                // '&' and '-' are stored as the codes -2 and -1, and _Write turns
                                // them back into the same characters.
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
                                    // returns int.MinValue, so it is not added below.
                                    value = GetInt(sz);
                                }
                            }

                            if (value != int.MinValue)
                            {
                                m_variable.currentValue.Add(value);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultiple.cs", "_Run", 58);
                    }

                    // The position advances even when a field is skipped or throws, so later
                    // fields stay aligned.
                    position += m_valueStep;
                }
            }
            else
            {	// Extract by order.
                int position = (m_from + shift) - 1;

                // In this mode the width is the number of flag positions, not the size of one
                // field. For example, the span '01001100' adds the codes 2, 5 and 6.
                for (int index = 0; index < m_valueStep; index++)
                {
                    try
                    {
                        if (position < line.Length)
                        {
                            string sz = line.Substring(position, 1);
                            // Any character other than '0' or a space counts as a set flag.
                            if ("0" != sz && " " != sz && "" != sz)
                            {
                                m_variable.currentValue.Add(index + 1);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultiple.cs", "_Run", 81);
                    }

                    position++;
                }
            }

            // The list passes through ArrayToSet before its count decides NA, so a record that
            // yields no code is NA.
            ArrayToSet(m_variable.currentValue);

            m_variable.NA = (m_variable.currentValue.Count == 0);
        }

        /// <summary>
        /// Extract value from an input data.
        /// </summary>
        /// <param name="line">input line from CSV file</param>
        protected override void _Run(string line)
        {
            _Run(line, 0);
        }

        /// <summary>
        /// Write value into output buffer.
        /// </summary>
        /// <param name="buffer">output buffer</param>
        protected override void _Write(SDBDataOutputBuffer buffer)
        {
            m_valueStep = (m_to - m_from) + 1;
            int position = m_from;

            if (ByValue)
            {	// Extract by value.
                for (int index = 0; index < m_variable.size; index++)
                {
                    try
                    {
                        // Slots beyond the stored codes, or every slot when the variable is NA,
                        // become int.MinValue and are written as an empty string.
                        int value = ((m_variable.NA == true) || (index >= ((IList)m_variable.currentValue).Count)) ? int.MinValue : (int)m_variable.currentValue[index];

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
                                    // Codes are right-aligned to the field width by Format.
                                    sz = Format(m_valueStep, value);
                                }
                            }
                        }
                        buffer.Add(m_recordType, position, sz);
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e.ToString(), @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultiple.cs", "_Write", 120);
                    }

                    position += m_valueStep;
                }
            }
            else
            {	// Extraction par ordre.
                // There is one flag per position of the span. Codes are the 1-based ranks produced
                // by the by-order _Run, so each must lie in 1..m_valueStep for the indexing below,
                // which runs outside the try.
                int[] tab = new int[m_valueStep];
                if (m_variable.NA == false)
                {
                    foreach (int value in m_variable.currentValue)
                    {
                        // Attention, currentValue commence à 1
                        tab[value - 1] = 1;
                    }
                }

                // Every position is written, '1' for a stored rank and '0' otherwise, so an NA
                // variable writes all zeros.
                for (int index = 0; index < m_valueStep; ++index)
                {
                    try
                    {
                        if (tab[index] == 1)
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
                        Logger.Error(e, @"C:\Projects\Jsc\Cotab\Sytaria.Engine\Functions\Input\SDBFunctionInputMultiple.cs", "_Write", 147);
                    }

                    position++;
                }
            }
        }
    }
}
