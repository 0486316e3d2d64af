/*
 * Parses CPL script texts through CPLParser and checks either the CPLParsingException that a bad
 * text raises or what the run sections print. Output goes to Capture, which is set as the script's
 * DebugOutput, and the first test also writes a temporary file through CPLFileWriterFactory. Most
 * cases use Debug, which runs only the main section, so each expected string lists the debug()
 * lines joined by '|'. Together they pin down precedence, conversion on assignment, comparisons
 * across types and the missing value @na.
 */
using System.Collections;
using System.IO;
using System.Text;
using CPLLib;
using Xunit;

namespace Sytaria.Tests.CPLLib
{
    // A CPL script is parsed by CPLParser into begin, main and end sections and run as SDBScript runs it.
    public class CPLScriptTests
    {
        /// <summary>
        /// Keeps everything written in Text for the asserts; Reset and Close do nothing, so the
        /// text outlives the section that wrote it.
        /// </summary>
        class Capture : ICPLOutput
        {
            public StringBuilder Text = new StringBuilder();
            public bool Open() { return true; }
            public void Write(string text) { Text.Append(text); }
            public void Write(string format, ArrayList text) { Text.AppendFormat(format, text.ToArray()); }
            public void WriteLine() { Text.Append('\n'); }
            public void Reset() { }
            public void Close() { }
        }

        static CPLScript Parse(string text)
        {
            return new CPLParser().Parse(new CPLStreamReader(new StringReader(text)));
        }

        // Runs the main section and returns what its debug() calls printed, one line each.
        static string Debug(string main)
        {
            CPLScript script = Parse("{ " + main + " }");
            Capture output = new Capture();
            script.DebugOutput = output;
            script.Main.Execute();
            // The expected output shows that each debug() call ends with a newline, so dropping
            // the last one and turning the rest into '|' maps "@na\nsame\n" to "@na|same".
            return output.Text.ToString().TrimEnd('\n').Replace('\n', '|');
        }

        [Fact]
        public void ScriptWithVariablesIfAndLoopWritesItsResults()
        {
            string file = Path.GetTempFileName();
            try
            {
                // Backslashes are doubled so that the script's string literal gives the temporary
                // path back unchanged.
                string text =
                    "begin { var S runs = 0 }\n" +
                    "{\n" +
                    "  fsetwriter(\"out\", \"" + file.Replace("\\", "\\\\") + "\")\n" +
                    "  var S a = 3, b = 4\n" +
                    "  var Q q = 1.5\n" +
                    "  var S i\n" +
                    "  a = a + b * 2\n" +
                    "  runs++\n" +
                    "  write(\"out\", \"a=\", a, \" q*2=\", q * 2, \" 7/2=\", 7 / 2)\n" +
                    "  if (a > 10) write(\"out\", \"big\") else write(\"out\", \"small\")\n" +
                    "  if (a = 3) { write(\"out\", \"three\") } else { debug(\"not three\") }\n" +
                    "  for (i = 1; i <= 3; i++) { if (i = 2) continue debug(\"i=\", i) }\n" +
                    "}\n" +
                    "end { debug(\"runs=\", runs) }\n";
                CPLScript script = Parse(text);
                Capture debug = new Capture();
                script.DebugOutput = debug;
                script.FileWriterFactory = new CPLFileWriterFactory();

                // The sections run in order on one CPLScript, so runs, declared in begin, is still
                // there for main to increment and for end to print.
                script.Begin.Execute();
                script.Main.Execute();
                script.End.Execute();

                // Traced: a = 3 + 4 * 2 = 11, so a > 10 writes big; q * 2 prints as 3, and 7 / 2
                // gives 3.5 although both operands are whole.
                Assert.Equal("a=11 q*2=3 7/2=3.5\nbig\n", File.ReadAllText(file).Replace("\r\n", "\n"));
                // Inside if, a = 3 compares rather than assigns, so a stays 11 and the else
                // prints; continue skips the debug for i = 2.
                Assert.Equal("not three\ni=1\ni=3\nruns=1\n", debug.Text.ToString());
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Each text breaks one rule: fsetwriter lacks its path, between has one bound, if lacks
        /// parentheses, ! is not accepted, the braces do not match, or ++ and -- are used on a T
        /// variable.
        /// </summary>
        [Theory]
        [InlineData("{ fsetwriter(\"out\") }", ECPLParserError.INVALIDPARAMETERS)]
        [InlineData("{ var S a = 3 if (a between 1) debug(a) }", ECPLParserError.INVALIDOPERANDSNUMBER)]
        [InlineData("{ var S a = 1 if a > 1 debug(a) }", ECPLParserError.UNEXPECTED)]
        [InlineData("{ var S a = 1 if (!(a < 7)) debug(a) }", ECPLParserError.UNEXPECTED)]
        [InlineData("{ var S a = 1 }}", ECPLParserError.UNEXPECTED)]
        [InlineData("{ var S a = 1\n", ECPLParserError.UNEXPECTED)]
        [InlineData("{ var T t = \"a\" t++ }", ECPLParserError.INVALIDOPERAND)]
        [InlineData("{ var T t = \"a\" t-- }", ECPLParserError.INVALIDOPERAND)]
        public void SyntaxErrorsRaiseTheParserError(string text, ECPLParserError error)
        {
            CPLParsingException e = Assert.Throws<CPLParsingException>(() => Parse(text));
            Assert.Equal(error.ToString(), e.ErrorMsg);
        }

        [Fact]
        public void ParsingExceptionTellsTheLine()
        {
            CPLParsingException e = Assert.Throws<CPLParsingException>(() => Parse("{\n var S a = 1\n var S a = 2\n}"));
            Assert.Equal(2, e.Line);
            Assert.StartsWith("DUPLICATEID at line 3", e.ToString());
        }

        [Fact]
        public void NotAvailableValuesPropagate()
        {
            // Traced: m + 1 and 10 / 0 give @na, m = @na holds, and m < 1 holds while m = 1 does
            // not, so a missing value orders below 1.
            Assert.Equal("@na|@na|@na|@na|same|lower",
                Debug("var S m = @na var Q z = 10 / 0 debug(m) debug(m + 1) debug(z) debug(@na) " +
                      "if (m = @na) debug(\"same\") if (m < 1) debug(\"lower\") if (m = 1) debug(\"equal\")"));
        }

        [Fact]
        public void AssignmentConvertsToTheTargetType()
        {
            // Traced: text "42" becomes 42 in S but "4.5" gives @na; 2.75 becomes 3 in S and stays
            // 2.75 in T; M "3,1,2" prints in T as 1,2,3 and gives S 1.
            Assert.Equal("42|@na|3|2.75|true|false|1,2,3|1",
                Debug("var S s var T t = \"42\" var Q q = 2.75 var L l var M m = \"3,1,2\" " +
                      "s = t debug(s) t = \"4.5\" s = t debug(s) s = q debug(s) t = q debug(t) " +
                      "l = 1 debug(l) l = 0 debug(l) t = m debug(t) s = m debug(s)"));
        }

        [Fact]
        public void ComparisonsFollowTheCommonType()
        {
            // Traced with a = 2: it equals 2.0 and the text "2", matches one of 1, 2, 3, is
            // between 1 and 3, and counts as outside 2, 3 although 2 is a bound.
            Assert.Equal("sq|st|lt|any|in|edge|none",
                Debug("var S a = 2 var Q q = 2.0 var T s = \"abc\" " +
                      "if (a = q) debug(\"sq\") if (a = \"2\") debug(\"st\") " +
                      "if (s < \"abd\") debug(\"lt\") else debug(\"ge\") " +
                      "if (a = 1, 2, 3) debug(\"any\") " +
                      "if (a between 1, 3) debug(\"in\") if (a outside 2, 3) debug(\"edge\") " +
                      "if (a <> q) debug(\"ne\") else debug(\"none\")"));
        }

        [Fact]
        public void LogicalComparisonsPutNoBeforeYes()
        {
            Assert.Equal("yes>no|no<yes|no<=no|no>=no",
                Debug("var L y = 1 var L n = 0 var L m = 0 " +
                      "if (y < n) debug(\"yes<no\") if (y > n) debug(\"yes>no\") if (n < y) debug(\"no<yes\") " +
                      "if (n < m) debug(\"no<no\") if (n > m) debug(\"no>no\") " +
                      "if (n <= m) debug(\"no<=no\") if (n >= m) debug(\"no>=no\")"));
        }

        [Fact]
        public void LogicalAssignedToTextHoldsTheTrueKeyword()
        {
            // A false L prints false when debugged, as the assignment test shows, but gives @na
            // once stored in T.
            Assert.Equal("true|@na",
                Debug("var L l var T t l = 1 t = l debug(t) l = 0 t = l debug(t)"));
        }

        [Fact]
        public void ArithmeticBindsBeforeModuloAndComparisons()
        {
            // 2 * 3 % 4 is 6 % 4 = 2, not 2 * 3 = 6; a > 2 + 1 is 3 > 3, which is false.
            Assert.Equal("2|le",
                Debug("var S a = 3 debug(2 * 3 % 4) if (a > 2 + 1) debug(\"gt\") else debug(\"le\")"));
        }

        [Fact]
        public void TruncCutsANegativeValueTowardZero()
        {
            Assert.Equal("-2", Debug("debug(trunc(-2.5))"));
        }

        [Fact]
        public void IncrementAndDecrementGiveTheirValueAfterAMissingOne()
        {
            // First pass: x++ and q-- on @na give @na; second pass, after x = 5 and q = 1.5, they
            // give the values before the step, 5 and 1.5.
            Assert.Equal("@na @na|5 1.5",
                Debug("var S x = @na var Q q = @na var S r var Q d var S i " +
                      "for (i = 1; i <= 2; i++) { r = x++ d = q-- debug(r, \" \", d) x = 5 q = 1.5 }"));
        }
    }
}
