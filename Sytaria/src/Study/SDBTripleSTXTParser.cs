/*
 * Builds study variables from a line-oriented survey description read from a text file. Parse
 * opens one StreamReader and hands it down a chain of nested scanners: ParseSSS looks for SURVEY,
 * ParseSurvey for RECORD, ParseRecord for VARIABLE, and ParseVariable gathers keywords until END
 * VARIABLE. BuildVariable then fixes the type, labels and input function. Each scanner consumes
 * lines from the shared reader and returns at its own END line, so the outer loop resumes after
 * the inner block. Variables are added to the study when their NAME line is read, so a failure
 * part way through leaves the earlier ones in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sytaria.Functions;

namespace Sytaria.Study
{
    public class SDBTripleSTXTParser
    {
        private readonly SDBStudy m_study;
        /// <summary>
        /// Matches any character that is not a letter, digit or underscore, so that names become
        /// identifiers.
        /// </summary>
        private static readonly Regex VariableNameFilter = new Regex(@"[^\w]", RegexOptions.IgnoreCase);

        public SDBTripleSTXTParser(SDBStudy study)
        {
            m_study = study;
        }

        private EVariableType DecodeType(string type)
        {
            // Maps the file's type keywords, matched exactly and case-sensitively, to variable
            // types. Anything else yields NONE.
            switch (type)
            {
                case "SINGLE":
                    return EVariableType.SIMPLE;

                case "MULTIPLE":
                    return EVariableType.MULTIPLE;

                case "QUANTITY":
                    return EVariableType.NUMERIC;

                case "LOGICAL":
                    return EVariableType.BASE;

                case "CHARACTER":
                    return EVariableType.TEXT;
            }
            return EVariableType.NONE;
        }

        private string StripVariableName(string value)
        {
            // Null or empty input is returned unchanged. Otherwise at most one quote is stripped
            // from each end and each remaining non-word character becomes an underscore, so "Q 1a"
            // becomes Q_1a.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (value.StartsWith("\""))
            {
                value = value.Substring(1);
            }
            if (value.EndsWith("\""))
            {
                value = value.Substring(0, value.Length - 1);
            }
            return VariableNameFilter.Replace(value, "_");
        }

        /// <summary>
        /// Uses the same quote stripping as StripVariableName but keeps every other character,
        /// giving the readable title.
        /// </summary>
        private string StripVariableTitle(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (value.StartsWith("\""))
            {
                value = value.Substring(1);
            }
            if (value.EndsWith("\""))
            {
                value = value.Substring(0, value.Length - 1);
            }
            return value;
        }

        private int[] ParsePosition(string value)
        {
            // Returns {from, to}: "12" gives {12, 12} and "12 TO 15" gives {12, 15}. Any other
            // shape gives {0, 0}, and a number that fails to parse stays 0.
            var result = new[] { 0, 0 };
            var parts = value.Split(' ');
            switch (parts.Length)
            {
                case 1:
                    int.TryParse(parts[0], out result[0]);
                    result[1] = result[0];
                    break;

                case 3:
                    if (parts[1] == "TO")
                    {
                        int.TryParse(parts[0], out result[0]);
                        int.TryParse(parts[2], out result[1]);
                    }
                    break;
            }
            return result;
        }

        private int ParseSize(string value)
        {
            int.TryParse(value, out var result);
            return result;
        }

        private int[] ParseSpread(string value)
        {
            // Returns {count, width}: "3" gives {3, 1} and "3 OF 2" gives {3, 2}. Other shapes
            // give {0, 0}.
            var result = new[] { 0, 0 };
            string[] parts = value.Split(' ');
            switch (parts.Length)
            {
                case 1:
                    int.TryParse(parts[0], out result[0]);
                    result[1] = 1;
                    break;

                case 3:
                    if (parts[1] == "OF")
                    {
                        int.TryParse(parts[0], out result[0]);
                        int.TryParse(parts[2], out result[1]);
                    }
                    break;
            }
            return result;
        }

        private IList<string> ParseValues(StreamReader fileReader)
        {
            IList<string> values = new List<string>();
            string line;
            // Returns the trimmed lines up to END VALUES and consumes that marker. At end of file
            // it returns whatever it has collected.
            while ((line = fileReader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("END VALUES"))
                {
                    return values;
                }
                values.Add(line);
            }
            return values;
        }

        private SDBLabel ParseLabel(string value)
        {
            string code;
            string text;
            // The first double quote splits the code part from the quoted text. With no quote, the
            // whole line is the code.
            var pos = value.IndexOf('"');
            if (pos == -1)
            {
                pos = value.Length;
            }
            var valuesParts = value.Substring(0, pos).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (valuesParts.Length == 1)
            {
                code = valuesParts[0];
            }
            else
            {
                // A range such as 1 TO 3 "Low" splits into 1, TO and 3, and becomes code 1-3.
                code = string.Format("{0}-{1}", valuesParts[0], valuesParts[2]);
            }
            if (pos < value.Length)
            {
                // Skips the opening quote and drops the last character as the closing quote. For 1
                // "Yes" the quote is at index 2, and the text is the 3 characters from index 3,
                // which gives Yes.
                text = value.Substring(pos + 1, value.Length - pos - 2);
            }
            else
            {
                text = string.Empty;
            }
            return new SDBLabel(code, text);
        }

        private void BuildVariable(SDBVariable variable, bool nonNumericCodes, int[] position, int size, int[] spread, IList<string> values)
        {
            // Type fix-ups come before the input function is built, so the branch below sees the
            // final type. A MULTIPLE with non-numeric codes becomes an arrayed TEXT with one
            // occurrence per spread count, and then takes the non-MULTIPLE branch.
            if (nonNumericCodes && variable.type == EVariableType.MULTIPLE)
            {
                variable.type = EVariableType.TEXT;
                variable.dimension = spread[0];
            }
            if (nonNumericCodes && variable.type == EVariableType.SIMPLE)
            {
                variable.type = EVariableType.TEXT;
            }
            // A QUANTITY that came with a value list is treated as a single coded variable.
            if (variable.type == EVariableType.NUMERIC && values != null)
            {
                variable.type = EVariableType.SIMPLE;
            }
            if (values != null)
            {
                // Labels are registered under the variable's own name and linked back through
                // variable.labels.
                var labels = new SDBLabels(variable.name)
                {
                    type = variable.type
                };
                foreach (var value in values)
                {
                    var label = ParseLabel(value);
                    labels.Add(label);
                }
                m_study.AddLabels(variable.name, labels);
                variable.labels = variable.name;
            }
            // position is dereferenced on every path, so a POSITION line must come before END
            // VARIABLE.
            var run = SDBFunction.newFunction(EFunctionType.INPUT, variable) as SDBFunctionInput;
            if (variable.type == EVariableType.MULTIPLE)
            {
                run.From = position[0];
                if (spread != null)
                {
                    run.To = position[0] + spread[1] - 1;
                    run.NbValues = spread[0];
                    variable.size = spread[0];
                }
                else
                {
                    // Without SPREAD, each column of the position range counts as one value: 10 TO
                    // 15 gives From and To of 10, 6 values, and ByValue off.
                    run.To = position[0];
                    run.ByValue = false;
                    run.NbValues = position[1] - position[0] + 1;
                    variable.size = position[1] - position[0] + 1;
                }
            }
            else
            {
                run.From = position[0];
                run.To = position[1];
            }
            if (variable.dimension > 1)
            {
                // For arrayed variables, spread[1] becomes the step between occurrences, for
                // example 2 for SPREAD 3 OF 2.
                run.OccurStep = spread[1];
            }
            variable.run = run;
        }

        private void ParseVariable(StreamReader fileReader, string line, string recordName)
        {
            var nonNumericCodes = false;
            int[] position = null;
            int[] spread = null;
            var size = 0;
            var variable = new SDBVariable(null);
            IList<string> values = null;
            while ((line = fileReader.ReadLine()) != null)
            {
                line = line.Trim();
                // BuildVariable runs only on END VARIABLE. A file that ends early leaves an
                // already named variable in the study without an input function.
                if (line.StartsWith("END VARIABLE"))
                {
                    BuildVariable(variable, nonNumericCodes, position, size, spread, values);
                    return;
                }
                // This exact notice is the only angle-bracket line that is acted on. Every other
                // line starting with < is skipped.
                if (line.Equals("<*** WARNING: non numeric codes ***>"))
                {
                    nonNumericCodes = true;
                    continue;
                }
                if (line.StartsWith("<"))
                {
                    continue;
                }
                // The keyword is the text before the first space and the value is the trimmed
                // rest. A lone keyword gets an empty value.
                var keywordPos = line.IndexOf(' ');
                var keyword = (keywordPos > 0 ? line.Substring(0, keywordPos) : line).Trim();
                var value = keywordPos > 0 ? line.Substring(keywordPos).Trim() : string.Empty;
                switch (keyword)
                {
                    case "NAME":
                        // The variable joins the study here, before its other keywords are read,
                        // and later lines keep updating the same object.
                        variable.name = StripVariableName(value);
                        m_study.AddVariable(variable);
                        break;

                    case "LABEL":
                        variable.title = StripVariableTitle(value);
                        break;

                    case "TYPE":
                        variable.type = DecodeType(value);
                        break;

                    case "POSITION":
                        position = ParsePosition(value);
                        break;

                    case "SIZE":
                        size = ParseSize(value);
                        break;

                    case "SPREAD":
                        spread = ParseSpread(value);
                        break;

                    case "VALUES":
                        // A QUANTITY with an inline value, as in VALUES 0 TO 99, has no value
                        // block to read. Otherwise the following lines up to END VALUES are
                        // consumed. This test depends on TYPE appearing before VALUES.
                        if (variable.type != EVariableType.NUMERIC || value.Length == 0)
                        {
                            values = ParseValues(fileReader);
                        }
                        break;
                }
            }
        }

        private void ParseRecord(StreamReader fileReader, string line)
        {
            var recordName = line.Substring("RECORD".Length).Trim();
            while ((line = fileReader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("END RECORD"))
                {
                    return;
                }
                if (line.StartsWith("VARIABLE"))
                {
                    ParseVariable(fileReader, line, recordName);
                }
            }
        }

        private void ParseSurvey(StreamReader fileReader)
        {
            string line;
            while ((line = fileReader.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("END SURVEY"))
                {
                    return;
                }
                if (line.StartsWith("TITLE"))
                {
                    continue;
                }
                if (line.StartsWith("RECORD"))
                {
                    ParseRecord(fileReader, line);
                }
            }
        }

        private void ParseSSS(StreamReader fileReader)
        {
            string line;
            while ((line = fileReader.ReadLine()) != null)
            {
                var trimmedLine = line.Trim();
                // The test uses the trimmed line. After a survey block returns, scanning goes on,
                // so every SURVEY block in the file is read.
                if (trimmedLine.StartsWith("SURVEY"))
                {
                    ParseSurvey(fileReader);
                }
            }
        }

        public void Parse(string file, Encoding encoding)
        {
            try
            {
                // Encoding.Default is used when no encoding is given. The reader is disposed
                // whether parsing ends normally or throws.
                using (var fileReader = new StreamReader(file, encoding ?? Encoding.Default))
                {
                    ParseSSS(fileReader);
                }
            }
            catch (Exception e)
            {
                // Any exception ends parsing and is shown in a message box instead of propagating,
                // so the caller gets no failure signal.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
