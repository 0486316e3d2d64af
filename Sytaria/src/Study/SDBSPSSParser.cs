/*
 * Imports an SPSS .sav file into an SDBStudy through the SPSSIO library. Parse first turns each
 * SPSS variable into an SDBVariable with a title, a type and, where the file has them, a
 * value-label set. It then gives each variable an input function that covers a fixed column range.
 * For every variable it also builds a reader (numeric, string or date) that knows the variable's
 * width and missing-value rules. Each case is then read, and the readers append fixed-width text
 * in variable order to one line of the study's data file, so the text lands in the From/To ranges
 * assigned earlier. The SPSS handle is opened and closed inside Parse, and every reader is used
 * and disposed while it is open.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Sytaria.Export;
using Sytaria.Functions;
using Sytaria.Utils;
namespace Sytaria.Study
{
    /// <summary>
    /// Fills the study passed to the constructor; one parser instance accumulates readers in m_RW
    /// across the variables of a Parse call.
    /// </summary>
    public class SDBSPSSParser
    {
        private SDBStudy m_study;
        /// <summary>
        /// Holds one SDBSPSSVariableRW per variable, in the same order the variables were added and
        /// given column ranges, so writing them in list order keeps each value inside its
        /// variable's columns.
        /// </summary>
        private ArrayList m_RW = new ArrayList();
        public SDBSPSSParser(SDBStudy study)
        {
            m_study = study;
        }

        /// <summary>
        /// Picks the study type from the SPSS variable type and write format. In SPSSIO a nonzero
        /// varType is the string width and zero means numeric. Any string variable, or a numeric
        /// one whose format code is in the listed set, becomes TEXT. Other numerics become NUMERIC
        /// when they have decimals and SIMPLE when they have none. Parse and newRW both repeat
        /// these branches, so a change here must be mirrored there.
        /// </summary>
        private void SPSSTypeToTorriraType(SDBVariable variable, int varType, int varFMT, int varDecimals)
        {
            if (varType > 0
             || varFMT == 20
             || varFMT == 21
             || varFMT == 22
             || varFMT == 23
             || varFMT == 24
             || varFMT == 25
             || varFMT == 26
             || varFMT == 27
             || varFMT == 28
             || varFMT == 29
             || varFMT == 30
             || varFMT == 29
             || varFMT == 38
             || varFMT == 39)
                variable.type = EVariableType.TEXT;
            else if (varDecimals > 0)
                variable.type = EVariableType.NUMERIC;
            else
                variable.type = EVariableType.SIMPLE;
        }

        /// <summary>
        /// Returns the same .NET pattern for every format code; it is 19 characters long, and that
        /// length becomes the date column width.
        /// </summary>
        public static string GetDateFormat(int varFMT)
        {
            return "yyyy MM dd HH:mm:ss";
        }

        /// <summary>
        /// Turns an SPSS numeric date value into text by splitting it into calendar date and time
        /// of day with the two SPSSIO converters, then building a DateTime and formatting it with
        /// the given .NET pattern.
        /// </summary>
        public static string DateToString(double spssValue, string format)
        {
            int day, month, year;
            SPSSIO.spssConvertSPSSDate(out day, out month, out year, spssValue);
            int hour, min, sec, milli;
            long julian_day;
            double ssec;
            SPSSIO.spssConvertSPSSTime(out julian_day, out hour, out min, out ssec, spssValue);
            // Whole seconds are taken from the floor of the fractional-second value, and what
            // remains below one second is kept for the milliseconds argument.
            sec = Convert.ToInt32(Math.Floor(ssec));
            ssec -= sec;
            // A zero remainder gives 0 milliseconds; otherwise the remainder is scaled by ten
            // raised to minus its base-10 logarithm.
            if (ssec > 0)
            {
                milli = Convert.ToInt32(Math.Floor(ssec * Math.Pow(10, -Math.Log10(ssec))));
            }
            else
            {
                milli = 0;
            }
            // The DateTime constructor throws if any part is out of range; inside Parse that
            // exception is caught and ends the import.
            DateTime datetime = new DateTime(year, month, day, hour, min, sec, milli);
            return datetime.ToString(format);
        }

        /// <summary>
        /// Copies exactly bufferLength bytes from unmanaged memory and decodes them as UTF-8, so
        /// the length reported by the library decides where the title ends; a length of zero gives
        /// an empty string without touching the pointer.
        /// </summary>
        private static string VariableTitlePtrToString(IntPtr ptrBuffer, int bufferLength)
        {
            if (bufferLength == 0) return "";
            byte[] buffer = new byte[bufferLength];
            Marshal.Copy(ptrBuffer, buffer, 0, bufferLength);
            return Encoding.UTF8.GetString(buffer);
        }

        /// <summary>
        /// Returns false when the file cannot be opened or when any exception is thrown, and true
        /// otherwise. Metadata is read for all variables first, before any case data, because
        /// column ranges and readers must exist before lines are written.
        /// </summary>
        public bool Parse(string sav, string dataFile)
        {
            bool ret = true;
            int handle = -1;
            try
            {
                // An early return here still runs the finally block, so spssCloseRead is called on
                // this path too.
                if (SPSSIO.spssOpenRead(sav, ref handle) != SPSSIO.SPSS_OK)
                    return false;
                SDBVariable variable = null;
                int varCount = 0;
                string varName;
                int varType = 0;
                int varFMT = 0;
                int decimals = 0;
                int length = 0;
                // The name buffer has room for the longest SPSS variable name plus a terminator,
                // and is reused for every variable.
                IntPtr ptrVarBuffer_Name = Marshal.AllocHGlobal(SPSSIO.SPSS_MAX_VARNAME + 1);
                // The long-label call is given this 256-byte limit, and titleLength receives how
                // many bytes it actually filled.
                int titleBufferLength = 256;
                int titleLength = 0;
                IntPtr ptrVarBuffer_Title = Marshal.AllocHGlobal(titleBufferLength + 1);
                // Columns are 1-based; this running position advances by each reader's width.
                int from = 1;
                SPSSIO.spssGetNumberofVariables(handle, ref varCount);
                for (int i = 0; i < varCount; i++)
                {
                    variable = new SDBVariable(null);
                    // spssGetVarInfo takes a zero-based index and writes the name into the shared
                    // buffer and the SPSS type into varType.
                    SPSSIO.spssGetVarInfo(handle, i, ptrVarBuffer_Name, ref varType);
                    variable.name = varName = Marshal.PtrToStringAnsi(ptrVarBuffer_Name);
                    SPSSIO.spssGetVarLabelLong(handle, varName, ptrVarBuffer_Title, titleBufferLength, ref titleLength);
                    variable.title = VariableTitlePtrToString(ptrVarBuffer_Title, titleLength);
                    // The write format supplies the format code, decimal count and field width;
                    // the width becomes the reader's column width, except for dates.
                    SPSSIO.spssGetVarWriteFormat(handle, varName, ref varFMT, ref decimals, ref length);
                    SPSSTypeToTorriraType(variable, varType, varFMT, decimals);
                    // Value labels are read in three ways: by number for SIMPLE, as strings for
                    // string variables, and by number then formatted as dates for numeric TEXT.
                    // NUMERIC variables with decimals get no label set.
                    if (variable.type == EVariableType.SIMPLE)
                    {
                        IntPtr ptrValue, ptrLabels;
                        int labelCount;
                        SPSSIO.spssGetVarNValueLabels(handle, varName, out ptrValue, out ptrLabels, out labelCount);
                        if (labelCount > 0)
                        {
                            double[] values = new double[labelCount];
                            // The library returns an unmanaged array of doubles and a parallel
                            // array of string pointers, both labelCount long; the values are
                            // copied into managed memory before the arrays are freed.
                            Marshal.Copy(ptrValue, values, 0, labelCount);
                            string[] labels = new string[labelCount];
                            for (int c = 0; c < labelCount; c++)
                            {
                                // Each label pointer sits at offset c times the pointer size, so
                                // this indexing works on 32- and 64-bit processes alike.
                                IntPtr ptrLabel = Marshal.ReadIntPtr(ptrLabels, c * Marshal.SizeOf(typeof(IntPtr)));
                                labels[c] = Marshal.PtrToStringAnsi(ptrLabel);
                            }
                            // Both arrays are released once their contents are in managed strings
                            // and doubles, and before the label set is built.
                            SPSSIO.spssFreeVarNValueLabels(ptrValue, ptrLabels, labelCount);

                            // The label set is registered under the variable's name, and the
                            // variable points to it by that same name.
                            SDBLabels lbl = m_study.AddLabels(variable.name);
                            lbl.type = variable.type;
                            for (int c = 0; c < labelCount; c++)
                            {
                                // Keys are the values rounded to integers with Convert.ToInt32,
                                // which rounds halves to even, so 2.5 and 1.5 both become "2";
                                // labels on fractional codes can therefore share a key.
                                lbl.AddKey(Convert.ToInt32(values[c]).ToString(), labels[c]);
                            }
                            variable.labels = variable.name;
                        }
                    }
                    else if (variable.type == EVariableType.TEXT && varType > 0)
                    {
                        IntPtr ptrValue, ptrLabels;
                        int labelCount;
                        // For string variables the values themselves are an array of string
                        // pointers, read the same way as the labels.
                        SPSSIO.spssGetVarCValueLabels(handle, varName, out ptrValue, out ptrLabels, out labelCount);
                        if (labelCount > 0)
                        {
                            string[] values = new string[labelCount];
                            for (int c = 0; c < labelCount; c++)
                            {
                                IntPtr ptrLabel = Marshal.ReadIntPtr(ptrValue, c * Marshal.SizeOf(typeof(IntPtr)));
                                values[c] = Marshal.PtrToStringAnsi(ptrLabel);
                            }

                            string[] labels = new string[labelCount];
                            for (int c = 0; c < labelCount; c++)
                            {
                                IntPtr ptrLabel = Marshal.ReadIntPtr(ptrLabels, c * Marshal.SizeOf(typeof(IntPtr)));
                                labels[c] = Marshal.PtrToStringAnsi(ptrLabel);
                            }
                            SPSSIO.spssFreeVarNValueLabels(ptrValue, ptrLabels, labelCount);

                            SDBLabels lbl = m_study.AddLabels(variable.name);
                            lbl.type = variable.type;
                            for (int c = 0; c < labelCount; c++)
                            {
                                // String labels are keyed by the raw value text, with no padding
                                // or trimming.
                                lbl.AddKey(values[c], labels[c]);
                            }
                            variable.labels = variable.name;
                        }
                    }
                    else if (variable.type == EVariableType.TEXT && varType == 0)
                    {
                        IntPtr ptrValue, ptrLabels;
                        int labelCount;
                        // Numeric TEXT variables store their label values as numbers, which are
                        // turned into text with the same date pattern the reader uses, so the
                        // label keys match the data written to the file.
                        SPSSIO.spssGetVarNValueLabels(handle, varName, out ptrValue, out ptrLabels, out labelCount);
                        if (labelCount > 0)
                        {
                            double[] values = new double[labelCount];
                            Marshal.Copy(ptrValue, values, 0, labelCount);
                            string[] labels = new string[labelCount];
                            for (int c = 0; c < labelCount; c++)
                            {
                                IntPtr ptrLabel = Marshal.ReadIntPtr(ptrLabels, c * Marshal.SizeOf(typeof(IntPtr)));
                                labels[c] = Marshal.PtrToStringAnsi(ptrLabel);
                            }
                            SPSSIO.spssFreeVarNValueLabels(ptrValue, ptrLabels, labelCount);

                            SDBLabels lbl = m_study.AddLabels(variable.name);
                            lbl.type = variable.type;
                            for (int c = 0; c < labelCount; c++)
                            {
                                lbl.AddKey(DateToString(values[c], GetDateFormat(varFMT)), labels[c]);
                            }
                            variable.labels = variable.name;
                        }
                    }
                    // The reader is built from the same type decision, so a date reader here
                    // matches the date labels above. A date reader resets its width to the pattern
                    // length before vrw.length is read below.
                    SDBSPSSVariableRW vrw = SDBSPSSVariableRW.newRW(handle, varName, variable.type, varType, varFMT, length, decimals);
                    m_RW.Add(vrw);
                    SDBFunctionInput ifun = (SDBFunctionInput)SDBFunction.newFunction(EFunctionType.INPUT, variable);
                    // Example: widths 3 then 19 give columns 1-3 and 4-22, and from then stands at
                    // 23.
                    ifun.From = from;
                    ifun.To = from + vrw.length - 1;
                    from += vrw.length;
                    variable.run = ifun;
                    // Variables are added in SPSS file order, the same order as m_RW, which keeps
                    // metadata and data columns aligned.
                    m_study.AddVariable(variable);
                }
                Marshal.FreeHGlobal(ptrVarBuffer_Name);
                //write to .dat file
                TextWriter tw = new StreamWriter(SDBStudy.DataFileName(m_study.repository, m_study.number), false, Encoding.Default);
                long caseCount = 0;
                string res = "";
                SPSSIO.spssGetNumberofCases(handle, ref caseCount);
                // spssGetNumberofCases fills caseCount, which is then used as the loop's upper
                // bound.
                for (int i = 0; i < caseCount; i++)
                {
                    res = "";
                    // The loop stops at the first case that cannot be positioned or read, so the
                    // file holds only the cases before it.
                    if (SPSSIO.spssSeekNextCase(handle, i) != SPSSIO.SPSS_OK || SPSSIO.spssReadCaseRecord(handle) != SPSSIO.SPSS_OK)
                        break;
                    // Each reader appends its own fixed-width text, so one line is the
                    // concatenation of all variables in column order.
                    foreach (SDBSPSSVariableRW vrw in m_RW)
                        vrw.Copy(ref res);
                    tw.WriteLine(res);
                }
                tw.Close();
                // Readers are disposed only after all cases are written, since they read values
                // through the still-open handle; the string reader frees its buffer here.
                foreach (SDBSPSSVariableRW vrw in m_RW)
                    vrw.Dispose();
            }
            catch (Exception ex)
            {
                // The full exception text is shown to the user and logged before Parse reports
                // failure.
                MessageBox.Show(ex.ToString());
                Logger.Error(ex.ToString());
                ret = false;
            }
            finally
            {
                // Runs on every path out of the try block, including the early return after a
                // failed open.
                SPSSIO.spssCloseRead(handle);
            }
            return ret;
        }

        /// <summary>
        /// Base reader for one variable: it keeps the file handle and a variable handle, and
        /// subclasses override isMissing, Copy and _Dispose to append the variable's text for the
        /// current case.
        /// </summary>
        class SDBSPSSVariableRW : IDisposable
        {
            protected int m_handle;
            protected double m_varHandle;
            protected int m_length;
            public int length
            {
                get { return m_length; }
            }
            /// <summary>
            /// Chooses the subclass with the same TEXT and varType tests as Parse: a string reader
            /// for string variables, a date reader for numeric TEXT, and a numeric reader for the
            /// rest.
            /// </summary>
            public static SDBSPSSVariableRW newRW(int handle, string varName, EVariableType type, int varType, int varFMT, int length, int decimals)
            {
                if (type == EVariableType.TEXT && varType > 0)
                    return new SDBSPSSStringRW(handle, varName, varFMT, length, decimals);
                else if (type == EVariableType.TEXT && varType == 0)
                    return new SDBSPSSDateRW(handle, varName, varFMT, length, decimals);
                return new SDBSPSSNumericRW(handle, varName, varFMT, length, decimals);
            }
            public SDBSPSSVariableRW(int handle, string varName, int length, int decimals)
            {
                m_handle = handle;
                // The variable handle is looked up by name once here, so per-case reads use it
                // instead of the name.
                SPSSIO.spssGetVarHandle(handle, varName, ref m_varHandle);
                m_length = length;
            }
            /// <summary>
            /// The base reader treats no value as missing.
            /// </summary>
            public virtual bool isMissing()
            {
                return false;
            }
            public virtual void Copy(ref string buffer)
            {
                double val = 0.0;
                SPSSIO.spssGetValueNumeric(m_handle, m_varHandle, ref val);
            }
            /// <summary>
            /// Hook for subclasses that own unmanaged memory; Dispose calls it.
            /// </summary>
            protected virtual void _Dispose()
            {
            }
            public void Dispose()
            {
                _Dispose();
            }
        }
        /// <summary>
        /// Writes numeric values right-aligned with the variable's decimal count, and writes blanks
        /// for user-missing or system-missing values.
        /// </summary>
        class SDBSPSSNumericRW : SDBSPSSVariableRW
        {
            /// <summary>
            /// Holds the value of the current case so isMissing can test it after Copy reads it.
            /// </summary>
            private double m_varValue;
            private string m_format;
            private int m_missingFormat;
            private double m_missingVal1;
            private double m_missingVal2;
            private double m_missingVal3;
            public SDBSPSSNumericRW(int handle, string varName, int varFMT, int length, int decimals)
                : base(handle, varName, length, decimals)
            {
                SPSSIO.spssGetVarNMissingValues(handle, varName, 
                    out m_missingFormat, out m_missingVal1, out m_missingVal2, out m_missingVal3);
                // Builds a composite format such as "{0:0.00}" for two decimals, so 3.14159 is
                // rounded to "3.14".
                m_format = "{0:0." + "".PadRight(decimals, '0') + "}";
            }
            /// <summary>
            /// Applies the SPSS missing-value rules read in the constructor. The range forms test
            /// inclusive bounds in values 1 and 2, and the range-plus-value form also matches value
            /// 3. Codes 1 to 3 compare against that many discrete values.
            /// </summary>
            public override bool isMissing()
            {
                if (m_missingFormat == SPSSIO.SPSS_NO_MISSVAL)
                {
                    return false;
                }
                else if (m_missingFormat == SPSSIO.SPSS_MISS_RANGE)
                {
                    return m_varValue >= m_missingVal1 && m_varValue <= m_missingVal2;
                }
                else if (m_missingFormat == SPSSIO.SPSS_MISS_RANGEANDVAL)
                {
                    return m_varValue == m_missingVal3 || (m_varValue >= m_missingVal1 && m_varValue <= m_missingVal2);
                }
                else if (m_missingFormat == 1)
                {
                    return m_varValue == m_missingVal1;
                }
                else if (m_missingFormat == 2)
                {
                    return m_varValue == m_missingVal1 || m_varValue == m_missingVal2;
                }
                else if (m_missingFormat == 3)
                {
                    return m_varValue == m_missingVal1 || m_varValue == m_missingVal2 || m_varValue == m_missingVal3;
                }
                return false;
            }
            public override void Copy(ref string buffer)
            {
                // The value is kept in a field so isMissing sees the current case.
                SPSSIO.spssGetValueNumeric(m_handle, m_varHandle, ref m_varValue);
                if (isMissing() || m_varValue == SPSSIO.spssSysmisVal())
                {
                    // A missing value, user-defined or system-missing, becomes blanks of the full
                    // width, so later columns keep their positions.
                    buffer += "".PadRight(m_length, ' ');
                    return;
                }
                // Comma decimal separators from the current culture are turned into points.
                string pstr = string.Format(m_format, m_varValue).Replace(',', '.');
                // Longer text is cut from the right to fit the width; shorter text is padded on
                // the left. With width 6, "3.14" becomes "  3.14".
                if (pstr.Length > m_length)
                    pstr = pstr.Substring(0, m_length);
                else
                    pstr = pstr.PadLeft(m_length, ' ');
                buffer += pstr;
            }
            protected override void _Dispose()
            {
            }
        }
        /// <summary>
        /// Writes string values left-aligned and padded to the variable width, and writes blanks
        /// for user-missing values.
        /// </summary>
        class SDBSPSSStringRW : SDBSPSSVariableRW
        {
            private string m_varValue;
            /// <summary>
            /// Unmanaged buffer of width plus one bytes, allocated once and reused for every case
            /// until _Dispose frees it.
            /// </summary>
            private IntPtr m_ptrValue;
            private int m_missingFormat;
            private string m_missingVal1;
            private string m_missingVal2;
            private string m_missingVal3;
            public SDBSPSSStringRW(int handle, string varName, int varFMT, int length, int decimals)
                : base(handle, varName, length, decimals)
            {
                // The three missing values are read through 9-byte buffers that are freed right
                // after being copied into managed strings.
                IntPtr ptrMissingVal1 = Marshal.AllocHGlobal(9);
                IntPtr ptrMissingVal2 = Marshal.AllocHGlobal(9);
                IntPtr ptrMissingVal3 = Marshal.AllocHGlobal(9);
                SPSSIO.spssGetVarCMissingValues(handle, varName, out m_missingFormat, ptrMissingVal1, ptrMissingVal2, ptrMissingVal3);
                m_missingVal1 = Marshal.PtrToStringAnsi(ptrMissingVal1);
                m_missingVal2 = Marshal.PtrToStringAnsi(ptrMissingVal2);
                m_missingVal3 = Marshal.PtrToStringAnsi(ptrMissingVal3);
                Marshal.FreeHGlobal(ptrMissingVal1);
                Marshal.FreeHGlobal(ptrMissingVal2);
                Marshal.FreeHGlobal(ptrMissingVal3);
                m_ptrValue = Marshal.AllocHGlobal(m_length + 1);
            }
            /// <summary>
            /// Missing strings are matched by exact, case-sensitive equality with up to three
            /// values; code 0 means no missing values.
            /// </summary>
            public override bool isMissing()
            {
                if (m_missingFormat == 0)
                    return false;
                else if (m_missingFormat == 1)
                {
                    return m_varValue.Equals(m_missingVal1);
                }
                else if (m_missingFormat == 2)
                {
                    return m_varValue.Equals(m_missingVal1) || m_varValue.Equals(m_missingVal2);
                }
                else if (m_missingFormat == 3)
                {
                    return m_varValue.Equals(m_missingVal1) || m_varValue.Equals(m_missingVal2) || m_varValue.Equals(m_missingVal3);
                }
                return false;
            }
            public override void Copy(ref string buffer)
            {
                // Reads the current case's value into the reusable buffer, and the library's
                // return code is written to the log.
                Logger.Error(SPSSIO.spssGetValueChar(m_handle, m_varHandle, m_ptrValue, m_length + 1).ToString());
                m_varValue = Marshal.PtrToStringAnsi(m_ptrValue);
                if (isMissing())
                {
                    buffer += "".PadRight(m_length, ' ');
                }
                else
                {
                    // Text is cut to the width or padded on the right, so strings are left-aligned
                    // in their columns.
                    string pstr = m_varValue;
                    if (pstr.Length > m_length)
                        pstr = pstr.Substring(0, m_length);
                    else
                        pstr = pstr.PadRight(m_length, ' ');
                    buffer += pstr;
                }
                // Newlines are replaced across the whole accumulated line, not just this value, so
                // one case always stays on one output line.
                buffer = buffer.Replace('\n', ' ');
            }
            protected override void _Dispose()
            {
                Marshal.FreeHGlobal(m_ptrValue);
            }
        }
        /// <summary>
        /// Writes numeric values whose type decision made them TEXT, formatted as date-time text
        /// through DateToString. Missing values follow the same rules as in the numeric reader.
        /// </summary>
        class SDBSPSSDateRW : SDBSPSSVariableRW
        {
            private double m_varValue;
            private string m_format;
            private int m_missingFormat;
            private double m_missingVal1;
            private double m_missingVal2;
            private double m_missingVal3;
            public SDBSPSSDateRW(int handle, string varName, int varFMT, int length, int decimals)
                : base(handle, varName, length, decimals)
            {
                SPSSIO.spssGetVarNMissingValues(handle, varName, 
                    out m_missingFormat, out m_missingVal1, out m_missingVal2, out m_missingVal3);
                m_format = GetDateFormat(varFMT);
                // The column width is replaced by the pattern length, 19 characters, so each
                // formatted date fills its column exactly.
                m_length = m_format.Length;
            }
            public override bool isMissing()
            {
                if (m_missingFormat == SPSSIO.SPSS_NO_MISSVAL)
                {
                    return false;
                }
                else if (m_missingFormat == SPSSIO.SPSS_MISS_RANGE)
                {
                    return m_varValue >= m_missingVal1 && m_varValue <= m_missingVal2;
                }
                else if (m_missingFormat == SPSSIO.SPSS_MISS_RANGEANDVAL)
                {
                    return m_varValue == m_missingVal3 || (m_varValue >= m_missingVal1 && m_varValue <= m_missingVal2);
                }
                else if (m_missingFormat == 1)
                {
                    return m_varValue == m_missingVal1;
                }
                else if (m_missingFormat == 2)
                {
                    return m_varValue == m_missingVal1 || m_varValue == m_missingVal2;
                }
                else if (m_missingFormat == 3)
                {
                    return m_varValue == m_missingVal1 || m_varValue == m_missingVal2 || m_varValue == m_missingVal3;
                }
                return false;
            }
            public override void Copy(ref string buffer)
            {
                SPSSIO.spssGetValueNumeric(m_handle, m_varHandle, ref m_varValue);
                // System-missing or user-missing dates become blanks of full width, so the
                // following columns keep their positions.
                if (isMissing() || m_varValue == SPSSIO.spssSysmisVal())
                {
                    buffer += "".PadRight(m_length, ' ');
                    return;
                }
                string pstr = DateToString(m_varValue, m_format);
                // With the fixed pattern the text is always 19 characters long, so neither cutting
                // nor padding normally changes it.
                if (pstr.Length > m_length)
                    pstr = pstr.Substring(0, m_length);
                else
                    pstr = pstr.PadLeft(m_length, ' ');
                buffer += pstr;
            }
            protected override void _Dispose()
            {
            }
        }
    }
}
