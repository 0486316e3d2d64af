/*
 * Reads a sectioned script of variable definitions into a study. Parse skips ';' comment lines and
 * hands each '[' header to ProcessSection. A [VARIABLE] section is read to the end of the file:
 * procedure blocks in it are skipped, and each V line is parsed left to right by the Get and Skip
 * helpers, which take a column and return the next one. The F, L and O lines after a definition
 * attach an input function, value labels and occurrence titles before the variable is added.
 * Helpers share the reader and push back the line that ends their block so the caller dispatches
 * it.
 */
using System;
using System.Windows.Forms;
using System.Text;
using Sytaria.Functions;

namespace Sytaria.Study
{
    public class SDBCosiParser
    {
        private SDBStudy m_study = null;
        public SDBCosiParser(SDBStudy study)
        {
            m_study = study;
        }
        private void ThrowParsingException(string msg, int lineno, string line)
        {
            throw new Exception(msg +
                " (" + FMain.message("Global.AtLine") + " " + lineno.ToString() + ") : \n" + line);
        }
        /// <summary>
        /// Returns the first index at or after start that is not a space, or the line length when
        /// the rest is blank; tabs are not skipped.
        /// </summary>
        private int SkipBlanks(string line, int start)
        {
            for (int i = line.Length; start < i; ++start)
            {
                if (line[start] != ' ')
                    break;
            }
            return start;
        }
        /// <summary>
        /// Discards a variable marked with '^' through the next empty line, or to end of file; a
        /// line of only spaces does not count as empty.
        /// </summary>
        private void SkipVariable(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                if (line.Length == 0)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// Discards a procedure block the same way, through the first zero-length line.
        /// </summary>
        private void SkipCosiProc(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                if (line.Length == 0)
                {
                    break;
                }
            }
        }
        /// <summary>
        /// If start is at '(', returns the index just past the first ')'. Ranges are not nested,
        /// and the closing ')' is expected on the same line. Otherwise start comes back unchanged.
        /// </summary>
        private int SkipVariableRange(string line, int start)
        {
            int ret = start;
            if (line[ret] == '(')
            {
                while (line[ret] != ')')
                {
                    ret++;
                }
                ++ret;
            }
            return ret;
        }
        /// <summary>
        /// Returns the index after the run of ASCII letters, digits and underscores from start.
        /// When the first character is none of these it returns start, giving an empty name.
        /// </summary>
        private int GetVariableName(string line, int start)
        {
            int ret = start;
            for (int i = line.Length; ret < i; ++ret)
            {
                char c = line[ret];
                if ((c >= 'A') && (c <= 'Z') ||
                    (c >= 'a') && (c <= 'z') ||
                    (c >= '0') && (c <= '9') ||
                    (c == '_'))
                {
                    continue;
                }
                break;
            }
            return ret;
        }
        /// <summary>
        /// With '[' at start, returns the index of the first ']', so the digits lie between start+1
        /// and the result. For example '[12] N1 S' at column 20 returns 23, and the caller reads
        /// '12'. Without '[' it returns start, which the caller takes as no dimension.
        /// </summary>
        private int GetVariableDimension(string line, int start)
        {
            int ret = start;
            if (line[start] == '[')
            {
                while (line[ret] != ']')
                {
                    ret++;
                }
            }
            return ret;
        }
        /// <summary>
        /// Reads an optional level, N followed by digits, then the one-letter type S, M, Q or L,
        /// and returns the index after the type letter. 'N2 M' sets level 2, raises the study's
        /// level count to at least 2 and sets MULTIPLE. An N with no digits makes Convert.ToInt32
        /// throw on empty text; any other type letter raises a parsing error.
        /// </summary>
        private int GetVariableLevelType(SDBVariable v, int start, int lineno, string line) {
            char c = line[start];
            int level;
            if (c == 'N') {
                level = start = start + 1;
                while ((line[level] >= '0') && (line[level] <= '9')) {
                    ++level;
                }
                v.level = Convert.ToInt32(line.Substring(start, level - start));
                if (v.level > m_study.levels) {
                    m_study.levels = v.level;
                }
                start = level;
                start = SkipBlanks(line, start);
                c = line[start];
            }
            switch (c) {
                case 'S':
                    v.type = EVariableType.SIMPLE;
                    break;
                case 'M':
                    v.type = EVariableType.MULTIPLE;
                    break;
                case 'Q':
                    v.type = EVariableType.NUMERIC;
                    break;
                case 'L':
                    v.type = EVariableType.TEXT;
                    break;
                default:
                    ThrowParsingException(FMain.message("Parsing.ParsingError"), lineno, line);
                    break;
            }
            start++;
            return start;
        }
        /// <summary>
        /// Sets the title from start and returns where it ends. A quoted title loses blanks after
        /// the opening quote and before the closing one. For "Age group  " with the opening quote
        /// at column 0, the last quote is at 12, the loop backs to 9 and returns 10, giving Age
        /// group. A backslash before the closing quote keeps the text up to that quote. An unquoted
        /// title is the rest of the line. A lone opening quote leaves end before start, so only an
        /// error is logged.
        /// </summary>
        private int GetVariableTitle(SDBVariable v, string line, int start)
        {
            int length = line.Length;
            int end = length;
            if (start < length)
            {
                if (line[start] == '"')
                {
                    start = SkipBlanks(line, start + 1);
                    end = line.LastIndexOf('"');
                    if (end > start + 1)
                    {
                        if (line[end-1] != '\\') {
                            do {
                                end--;
                            }
                            while ((end > start) && (line[end] == ' '));
                            ++end;
                        }
                    }
                }
                if (end >= start)
                {
                    v.title = line.Substring(start, end - start);
                } else {
                    Utils.Logger.Error("Error", @"C:\Projects\Dev\Cotab\Sytaria.Engine\Study\SDBCosiParser.cs", "GetVariableTitle", 181);
                }
            }
            return end;
        }
        /// <summary>
        /// Requires an '=' and then passes the whole trimmed F line, not only the text after '=',
        /// to SDBFunctionInput.Parse. Its result replaces any earlier function.
        /// </summary>
        private void ProcessVariableFunction(SDBVariable v, int lineno, string line)
        {
            int pos = line.IndexOf('=');
            if (pos < 0)
            {
                ThrowParsingException(FMain.message("Parsing.ParsingError"), lineno, line);
            }
            else
            {
                ++pos;
            }
            v.run = SDBFunctionInput.Parse(v, line.Trim());
        }
        /// <summary>
        /// Reads label lines indented by a space or tab, in the form 'key / label', after an L
        /// line. The label set is created and linked even if no lines follow. A line without '/'
        /// raises a parsing error.
        /// </summary>
        private void ProcessVariableLabels(Sytaria.Misc.SDBStreamReader sr, SDBVariable v, ref int lineno, ref string line)
        {
            v.labels = v.name;
            SDBLabels labels = m_study.AddLabels(v.labels);
            labels.type = v.type;
            int pos;
            string key;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t' ))
                {
                    ++lineno;
                    line = line.Trim();
                    pos = line.IndexOf('/');
                    if (pos < 0)
                    {
                        ThrowParsingException(FMain.message("Parsing.ParsingError"), lineno, line);
                        continue;
                    }
                    // The key is the text before the slash, so "1 /Yes" gives key 1 and
                    // label Yes.
                    key = line.Substring(0, pos).Trim();
                    // Labels are kept only for SIMPLE and MULTIPLE variables, and only when the
                    // key parses as an integer. A failed Int32.Parse drops the line silently, so '
                    // A /x' is lost while ' 3 /x' is stored under key 3.
                    try {
                        if ((labels.type == EVariableType.SIMPLE) || (labels.type == EVariableType.MULTIPLE))
                        {
                            int kv = Int32.Parse(key);
                            labels.AddKey(key, line.Substring(pos + 1).Trim());
                        }
                    } catch {
                    }
                }
                else
                {
                    // The first unindented line, an empty one included, goes back to the reader
                    // uncounted for the caller to dispatch.
                    sr.PushBack(line);
                    break;
                }
            }
        }
        /// <summary>
        /// Reads lines indented by a space as 'number / title' and passes the number unchanged to
        /// SetOccurence. A non-numeric number throws FormatException, and a line without '/' raises
        /// a parsing error. Unlike label lines, a tab-indented line ends the block.
        /// </summary>
        private void ProcessVariableOccurences(Sytaria.Misc.SDBStreamReader sr, SDBVariable v, ref int lineno, ref string line)
        {
            int pos;
            while ((line = sr.ReadLine()) != null)
            {
                if (line.Length > 0 && line[0] == ' ')
                {
                    ++lineno;
                    line = line.Trim();
                    pos = line.IndexOf('/');
                    if (pos < 0)
                    {
                        ThrowParsingException(FMain.message("Parsing.ParsingError"), lineno, line);
                    }
                    else
                    {
                        v.SetOccurence(Convert.ToInt32(line.Substring(0, pos).Trim()), line.Substring(pos + 1).Trim());
                    }
                }
                else
                {
                    sr.PushBack(line);
                    return;
                }
            }
        }
        /// <summary>
        /// Parses a definition such as 'V = AGE [3] N1 S "Age"': name, optional dimension, optional
        /// level with the type, a skipped range, then the title, each helper starting where the
        /// last stopped. It then reads F, L and O lines until a line shorter than 3 characters or
        /// one starting with 'V =' ends it. Other first letters are ignored.
        /// </summary>
        public void ProcessVariable(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            SDBVariable v = new SDBVariable(null);
            int pos = line.IndexOf('=');
            if (pos < 0)
            {
                ThrowParsingException("Parsing.Cosi.InvalidVariable", lineno, line);
            }
            else
            {
                ++pos;
            }
            pos = SkipBlanks(line, pos);
            // '^' marks a variable to leave out: its lines are consumed through the next empty
            // line and nothing is added.
            if (line[pos] == '^')
            {
                SkipVariable(sr, ref lineno, ref line);
                return;
            }
            int nameEnd = GetVariableName(line, pos);
            v.name = line.Substring(pos, nameEnd - pos).Trim();
            pos = nameEnd;
            pos = SkipBlanks(line, pos);
            v.study = m_study;
            int dimEnd = GetVariableDimension(line, pos);
            // A dimension is present only when the helper moved past pos; parsing resumes after
            // the ']'.
            if (dimEnd > pos)
            {
                v.dimension = Convert.ToInt32(line.Substring(pos + 1, dimEnd - pos - 1));
                pos = SkipBlanks(line, dimEnd+1);
            }
            pos = GetVariableLevelType(v, pos, lineno, line);
            pos = SkipBlanks(line, pos);
            pos = SkipVariableRange(line, pos);
            pos = SkipBlanks(line, pos);
            pos = GetVariableTitle(v, line, pos);
            char c;
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                // The closing line is pushed back so ProcessVariablesSection reads a following 'V
                // =' line as the next definition.
                if (line.Length < 3 || line.StartsWith("V ="))
                {
                    m_study.AddVariable(v);
                    sr.PushBack(line);
                    return;
                }
                c = line[0];
                switch (c)
                {
                    case 'F':
                        ProcessVariableFunction(v, lineno, line);
                        break;
                    case 'L':
                        ProcessVariableLabels(sr, v, ref lineno, ref line);
                        break;
                    case 'O':
                        ProcessVariableOccurences(sr, v, ref lineno, ref line);
                        break;
                }
            }
            // Reached at end of file; a variable closed above has already been added and returned.
            m_study.AddVariable(v);
        }
        /// <summary>
        /// Consumes the rest of the file: P lines start a skipped procedure, V lines a definition,
        /// and all other lines are ignored. Nothing returns early, so any later '[' header is
        /// passed over here as an ordinary line.
        /// </summary>
        public void ProcessVariablesSection(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            while ((line = sr.ReadLine()) != null)
            {
                ++lineno;
                if (line.Length > 0)
                {
                    char c = line[0];
                    switch (c)
                    {
                        case 'P':
                            SkipCosiProc(sr, ref lineno, ref line);
                            break;
                        case 'V':
                            ProcessVariable(sr, ref lineno, ref line);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Takes the name between '[' and the last ']' and upper-cases it, so '[Variable]' matches.
        /// Other sections are not read here; their lines fall back to Parse's loop, which passes
        /// them over. A header with no ']' raises a parsing error.
        /// </summary>
        public void ProcessSection(Sytaria.Misc.SDBStreamReader sr, ref int lineno, ref string line)
        {
            int sectionEnd = line.LastIndexOf(']');
            if (sectionEnd > 0)
            {
                string section = line.Substring(1, sectionEnd - 1).ToUpper();
                if (section.CompareTo("VARIABLE") == 0) {
                    ProcessVariablesSection(sr, ref lineno, ref line);
                    return;
                }
            }
            else
            {
                ThrowParsingException(FMain.message("Parsing.Cosi.InvalidSection"), lineno, line);
            }
        }
        /// <summary>
        /// Without an encoding the system default is used. Only lines starting with '[' have an
        /// effect; ';' comments and all other lines are passed over.
        /// </summary>
        public void Parse(string script, System.Text.Encoding encoding)
        {
            using (Sytaria.Misc.SDBStreamReader sr = new Sytaria.Misc.SDBStreamReader(script, encoding != null ? encoding : Encoding.Default))
            {
                string line;
                int lineno = 0;
                while ((line = sr.ReadLine()) != null)
                {
                    ++lineno;
                    if (line.Length > 0)
                    {
                        char c = line[0];
                        switch (c)
                        {
                            case ';':
                                break;
                            case '[':
                                ProcessSection(sr, ref lineno, ref line);
                                break;
                        }
                    }
                }
                sr.Close();
            }
        }
    }
}
