using System.Collections;
using System.IO;
using Sytaria.Functions;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // Variables computed from the data: a recode, an arithmetic function, logic functions (sets
    // of codes through Postfix and HashedSet) and a CPL script (SDBScript run through
    // SDBCPLScriptWrapper), set up as the function dialogs set them.
    public class DerivedVariableTests
    {
        static SDBVariable Derived(SDBStudy study, string name, EVariableType type, EFunctionType function)
        {
            SDBVariable v = SmallStudy.Input(study, name, type, null);
            v.SetFunction(function);
            return v;
        }

        static ArrayList Range(double from, double to)
        {
            return new ArrayList { new ArrayList { from, to, "NUMERIC" } };
        }

        [Fact]
        public void RecodeArithmeticLogicAndScriptVariablesComputeFromTheDataAndSurviveASave()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);

            SDBVariable group = Derived(study, "AGEGRP", EVariableType.SIMPLE, EFunctionType.RECOD);
            ((SDBFunctionRecod)group.run).RecodLines.Add(new SDBRecodLine("1", "Under 40", "AGE", "0-39", Range(0, 39)));
            ((SDBFunctionRecod)group.run).RecodLines.Add(new SDBRecodLine("2", "40 and over", "AGE", "40-99", Range(40, 99)));

            SDBVariable months = Derived(study, "MONTHS", EVariableType.NUMERIC, EFunctionType.ARITHM);
            ((SDBFunctionArithm)months.run).ArithmLines.Add(new SDBArithmLine("AGE", "*"));
            ((SDBFunctionArithm)months.run).ArithmLines.Add(new SDBArithmLine("12", "+"));

            SDBVariable either = Derived(study, "EITHER", EVariableType.MULTIPLE, EFunctionType.LOGIC);
            ((SDBFunctionLogic)either.run).LogicLines.Add(new SDBLogicLine("SEX", "OR"));
            ((SDBFunctionLogic)either.run).LogicLines.Add(new SDBLogicLine("REGION", ""));
            SDBVariable both = Derived(study, "BOTH", EVariableType.MULTIPLE, EFunctionType.LOGIC);
            ((SDBFunctionLogic)both.run).LogicLines.Add(new SDBLogicLine("SEX", "AND"));
            ((SDBFunctionLogic)both.run).LogicLines.Add(new SDBLogicLine("REGION", ""));

            SDBVariable score = Derived(study, "SCORE", EVariableType.NUMERIC, EFunctionType.PROCEDURE);
            ((SDBScript)score.run).Text = "{ SCORE = SEX * 100 + REGION }";

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            study.ResetScripts();
            string expected = "1,300,101,1,1;1,408,202,2,2;2,540,101,1,1;1,228,202,2,2;2,804,102,1+2,NA;2,696,201,1+2,NA;";
            Assert.Equal(expected, SmallStudy.ReadAll(study, "AGEGRP", "MONTHS", "SCORE", "EITHER", "BOTH"));
            Assert.True(((SDBScript)score.run).ScriptEngine.Used.ContainsKey("REGION"));

            Assert.True(study.SaveAs(dir, 2, "Derived"));
            SDBStudy loaded = new SDBStudy(SDBStudy.FileName(dir, 2));
            Assert.True(loaded.Check(), string.Join(" ", SmallStudy.Errors(loaded)));
            loaded.ResetScripts();
            Assert.Equal(expected, SmallStudy.ReadAll(loaded, "AGEGRP", "MONTHS", "SCORE", "EITHER", "BOTH"));
        }

        // A NUMERIC arithmetic variable with a comma-decimal constant ("0,5", the form Postfix
        // reads as a number) under a culture whose decimal mark is a dot.
        [Fact]
        public void ArithmeticWithACommaDecimalConstantComputesUnderADotDecimalCulture()
        {
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
                SDBVariable half = Derived(study, "HALF", EVariableType.NUMERIC, EFunctionType.ARITHM);
                ((SDBFunctionArithm)half.run).ArithmLines.Add(new SDBArithmLine("AGE", "*"));
                ((SDBFunctionArithm)half.run).ArithmLines.Add(new SDBArithmLine("0,5", "+"));
                Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
                Assert.Equal("12.5;17;22.5;9.5;33.5;29;", SmallStudy.ReadAll(study, "HALF"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // A formula of 21 lines, opened in FFunctionArithmDlg and accepted with OK unchanged.
        [Fact]
        public void ArithmeticDialogKeepsAFormulaOfMoreThanTwentyLinesOnOk()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBVariable plus = Derived(study, "PLUS20", EVariableType.NUMERIC, EFunctionType.ARITHM);
            ((SDBFunctionArithm)plus.run).ArithmLines.Add(new SDBArithmLine("AGE", "+"));
            for (int i = 0; i < 20; i++)
                ((SDBFunctionArithm)plus.run).ArithmLines.Add(new SDBArithmLine("1", "+"));
            using (FFunctionArithmDlg dlg = new FFunctionArithmDlg(new SDBVariableDisplayWrapper(null, plus, null, null)))
            {
                dlg.Show(); // Load fills the rows from the stored lines
                ListActionTests.Find<System.Windows.Forms.Button>(dlg, "buttonOk").PerformClick();
            }
            Assert.Equal(21, ((SDBFunctionArithm)plus.run).ArithmLines.Count);
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("45;54;65;39;87;78;", SmallStudy.ReadAll(study, "PLUS20"));
        }

        // The values chooser of the recode dialog opened, as buttonValues_Click opens it, on a
        // line's values written by that handler: one row per item, open ends as Indefinite.
        [Fact]
        public void RecodeValuesDialogShowsTheLinesValues()
        {
            using (FChooseRecodValues dlg = new FChooseRecodValues("1 - 3; 5; 8 - ", EVariableType.SIMPLE))
            {
                dlg.Show(); // Load fills the rows
                string rows = "";
                for (int i = 0; i < 4; i++)
                    rows += string.Join(",", ((ArrayList)((SDBRecodValues)((SDBListView.SDBListViewItemWrapper)dlg.listViewRecodValues.Items[i].Tag).data).GetValues()).ToArray()) + ";";
                Assert.Equal("1,3;5,;8," + Sytaria.Misc.SDBMessages.GetMessage("Study.Indefinite") + ";,;", rows);
            }
        }

        // FFunctionTmutS opened on a function that already names its text variable, accepted with
        // OK without choosing again.
        [Fact]
        public void TextToSimpleDialogKeepsItsTextVariableOnOk()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "NAME", EVariableType.TEXT, null);
            SDBVariable coded = Derived(study, "CODED", EVariableType.SIMPLE, EFunctionType.TMUTS);
            ((Sytaria.Functions.TmutS.SDBFunctionTmutS)coded.run).TextVariable = "NAME";
            using (Sytaria.Functions.TmutS.FFunctionTmutS dlg = new Sytaria.Functions.TmutS.FFunctionTmutS(new SDBVariableDisplayWrapper(null, coded, null, null)))
            {
                dlg.Show(); // Load lists the text variables before CODED
                ListActionTests.Find<System.Windows.Forms.Button>(dlg, "buttonOk").PerformClick();
            }
            Assert.Equal("NAME", ((Sytaria.Functions.TmutS.SDBFunctionTmutS)coded.run).TextVariable);
        }

        // A levels study built as FNewStudyDlg (levels checked) and FFileStructureDlg make one:
        // record type 1 "H" keyed by household (2-3) as root item, record type 2 "P" keyed by person (4)
        // under it. Household-level Min and Max over the person-level NUMERIC AGE, set up as the
        // FFunctionMin/FFunctionMax OK handlers do, run through SDBDataReaderWithLevels.
        [Fact]
        public void HouseholdMinAndMaxOverThePersonsNumericAgeGiveEachHouseholdsYoungestAndOldest()
        {
            string dir = SmallStudy.NewFolder();
            string data = Path.Combine(dir, "E_001.asc");
            File.WriteAllText(data, "H01\nP01125\nP01234\nH02\nP02119\nP02241\nP02360\nH03\nP03170\nH04\nP041  \nP04245\n");
            SDBStudy study = new SDBStudy();
            study.repository = dir;
            study.number = 1;
            study.dataFileType = EDataFileType.ASCII;
            study.dataFiles.Add(data);
            study.hasLevels = true;
            study.InitToDefaultFileStructure();
            SDBRecordType person = new SDBRecordType(study);
            study.RecordTypes.Add(person);
            person.recordNumber = 2;
            string[] codes = { "H", "P" };
            for (int i = 0; i < 2; i++)
            {
                SDBRecordTypeRule rule = new SDBRecordTypeRule(); // as a new row of FRecordTypeDlg
                ((SDBRecordType)study.RecordTypes[i]).rules.Add(rule);
                rule.from = rule.to = 1;
                rule.code = codes[i];
            }
            SDBFileStructureItem household = (SDBFileStructureItem)study.FileStructureItems[0];
            household.recordTypes = "1";
            household.from = 2;
            household.to = 3;
            SDBFileStructureItem personItem = new SDBFileStructureItem(study);
            study.FileStructureItems.Add(personItem);
            personItem.parent = 1;
            personItem.recordTypes = "2";
            personItem.from = personItem.to = 4;

            SDBVariable age = SmallStudy.Input(study, "AGE", EVariableType.NUMERIC, "F = (5-6)");
            ((SDBFunctionInput)age.run).RecordTypes = "2";
            age.level = 2;
            foreach (EFunctionType type in new[] { EFunctionType.MIN, EFunctionType.MAX })
            {
                SDBVariable v = Derived(study, type + "AGE", EVariableType.SIMPLE, type);
                if (type == EFunctionType.MIN) ((SDBFunctionMin)v.run).Var = "AGE";
                else ((SDBFunctionMax)v.run).Var = "AGE";
                v.VarsUsedHT.Clear();
                v.AddToVarsUsed("AGE");
            }

            study.CheckVariables(true); // Check less its models and requests (this study has none)
            Assert.Empty(SmallStudy.Errors(study));
            // One Read per household then per person; household values are final from the first.
            Assert.Equal("NA,25,34;25,25,34;34,25,34;NA,19,60;19,19,60;41,19,60;60,19,60;NA,70,70;70,70,70;NA,NA,45;NA,NA,45;45,NA,45;",
                SmallStudy.ReadAll(study, "AGE", "MINAGE", "MAXAGE"));
        }

        // External tables written with one-byte line ends, without and with a leading UTF-8
        // mark, read through a standard link (Import) and a CSV link (ImportCsv) keyed on SEX.
        [Fact]
        public void ImportAndImportCsvReadExternalTablesWithLfLineEndsAndAByteOrderMark()
        {
            foreach (string mark in new[] { "", "\uFEFF" })
            {
                string dir = SmallStudy.NewFolder();
                SDBStudy study = SmallStudy.Build(dir);
                SmallStudy.Input(study, "KEY", EVariableType.TEXT, "F = (1)");
                File.WriteAllText(Path.Combine(dir, "std.asc"), mark + "1North\n2South\n");
                File.WriteAllText(Path.Combine(dir, "ext.csv"), mark + "1;North;500\n2;South;700\n");
                SDBImportLink std = new SDBImportLink(study, 0) { File = Path.Combine(dir, "std.asc") };
                std.ExternalKeys.Add(new SDBExternalStdKey(1, 1, "KEY"));
                SDBImportLink csv = new SDBImportLink(study, 1) { File = Path.Combine(dir, "ext.csv") };
                csv.ExternalKeys.Add(new SDBExternalCsvKey(1, "KEY"));
                study.ImportLinks.Add(std);
                study.ImportLinks.Add(csv);

                SDBFunctionImport area = (SDBFunctionImport)Derived(study, "AREA", EVariableType.TEXT, EFunctionType.IMPORT).run;
                area.From = 2;
                area.To = 6;
                area.ImportLinkIndex = 0;
                SDBFunctionImportCsv amount = (SDBFunctionImportCsv)Derived(study, "AMOUNT", EVariableType.NUMERIC, EFunctionType.IMPORTCSV).run;
                amount.Field = 3;
                amount.ImportCsvLinkIndex = 0;

                Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
                study.OpenUsedLinks();
                Assert.Equal("North,500;South,700;North,500;South,700;North,500;South,700;", SmallStudy.ReadAll(study, "AREA", "AMOUNT"));
                study.CloseUsedLinks();
            }
        }

        // ImportCsv with SpaceToZero on, as FFunctionImportCsvDlg sets it, on a table whose amount
        // field is empty for one key: that amount reads as 0, not as missing.
        [Fact]
        public void ImportCsvWithSpaceToZeroReadsAnEmptyFieldAsZero()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "KEY", EVariableType.TEXT, "F = (1)");
            File.WriteAllText(Path.Combine(dir, "ext.csv"), "1;North;\n2;South;700\n");
            SDBImportLink csv = new SDBImportLink(study, 1) { File = Path.Combine(dir, "ext.csv") };
            csv.ExternalKeys.Add(new SDBExternalCsvKey(1, "KEY"));
            study.ImportLinks.Add(csv);
            SDBFunctionImportCsv amount = (SDBFunctionImportCsv)Derived(study, "AMOUNT", EVariableType.NUMERIC, EFunctionType.IMPORTCSV).run;
            amount.Field = 3;
            amount.SpaceToZero = true;
            amount.ImportCsvLinkIndex = 0;

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            study.OpenUsedLinks();
            Assert.Equal("0;700;0;700;0;700;", SmallStudy.ReadAll(study, "AMOUNT"));
            study.CloseUsedLinks();
        }

        // CSV fields read by InputCsv text variables, as FFunctionInputCsvDlg sets them, with '"'
        // as delimiter and the default backslash escape: an escaped '"' stays in the field.
        [Fact]
        public void InputCsvKeepsAnEscapedDelimiterInsideAQuotedField()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            File.WriteAllText((string)study.dataFiles[0], "\"a\\\"b\";x\n");
            study.delimitor = "\"";
            ((SDBFunctionInputCsv)Derived(study, "NAME", EVariableType.TEXT, EFunctionType.INPUTCSV).run).Field = 1;
            ((SDBFunctionInputCsv)Derived(study, "CODE", EVariableType.TEXT, EFunctionType.INPUTCSV).run).Field = 2;

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("a\"b,x;", SmallStudy.ReadAll(study, "NAME", "CODE"));
        }

        [Fact]
        public void FunctionsThatCannotBuildAreReportedByCheck()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBVariable score = Derived(study, "SCORE", EVariableType.NUMERIC, EFunctionType.PROCEDURE);
            ((SDBScript)score.run).Text = "{ SCORE = SEX * }";
            SDBVariable months = Derived(study, "MONTHS", EVariableType.NUMERIC, EFunctionType.ARITHM);
            ((SDBFunctionArithm)months.run).ArithmLines.Add(new SDBArithmLine("NOSUCH", "*"));
            ((SDBFunctionArithm)months.run).ArithmLines.Add(new SDBArithmLine("12", "+"));

            Assert.False(study.Check());
            string[] errors = SmallStudy.Errors(study);
            Assert.Equal(2, errors.Length);
            Assert.StartsWith("SCORE => ", errors[0]);
            Assert.StartsWith("MONTHS => ", errors[1]);
        }

        // SubStr set up as FFunctionSubStr does, with its start taken from a variable that is 0
        // for some respondents (the active flag): those get NA and the read goes on.
        [Fact]
        public void SubStrWithAStartVariableOfZeroGivesNAAndTheReadGoesOn()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "ID", EVariableType.TEXT, "F = (1-3)");
            SmallStudy.Input(study, "FLAG", EVariableType.SIMPLE, "F = (5)");
            SDBFunctionSubStr part = (SDBFunctionSubStr)Derived(study, "PART", EVariableType.TEXT, EFunctionType.SUBSTR).run;
            part.VarSubStr = "ID";
            part.VarExtractStart = "FLAG";
            part.CstLength = 2;

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("12;NA;14;21;NA;25;", SmallStudy.ReadAll(study, "PART"));
        }

        // Arithmetic on a SIMPLE result (ArithmSimple), 10 plus a recode that is NA for
        // ages of 40 and over: those respondents get NA, not a number.
        [Fact]
        public void WholeNumberArithmeticOnAnNAOperandGivesNA()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBVariable young = Derived(study, "YOUNG", EVariableType.SIMPLE, EFunctionType.RECOD);
            ((SDBFunctionRecod)young.run).RecodLines.Add(new SDBRecodLine("1", "Under 40", "AGE", "0-39", Range(0, 39)));
            SDBVariable plus10 = Derived(study, "PLUS10", EVariableType.SIMPLE, EFunctionType.ARITHM);
            ((SDBFunctionArithm)plus10.run).ArithmLines.Add(new SDBArithmLine("10", "+"));
            ((SDBFunctionArithm)plus10.run).ArithmLines.Add(new SDBArithmLine("YOUNG", "+"));

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("1,11;1,11;NA,NA;1,11;NA,NA;NA,NA;", SmallStudy.ReadAll(study, "YOUNG", "PLUS10"));
        }

        // Year of a text date taken from a concatenated occurrence (ConcatTextDim), where the date
        // field lies past the end of every record: no answer gives NA and the read goes on.
        [Fact]
        public void YearOfAnUnansweredTextDateGivesNA()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SmallStudy.Input(study, "DATE", EVariableType.TEXT, "F = (6-13)");
            SDBVariable dates = SmallStudy.Input(study, "DATES", EVariableType.TEXT, null);
            dates.dimension = 2;
            dates.SetFunction(EFunctionType.CONCAT);
            ((SDBFunctionConcat)dates.run).VarsConcat.Add("DATE");
            ((SDBFunctionConcat)dates.run).VarsConcat.Add("DATE");
            ((SDBFunctionYear)Derived(study, "YEAR", EVariableType.SIMPLE, EFunctionType.YEAR).run).Var = "DATES<1>";

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("NA;NA;NA;NA;NA;NA;", SmallStudy.ReadAll(study, "YEAR"));
        }

        // A text variable of dimension 2 read from columns 6 and 7 of a levels study keyed on
        // column 1: the respondent's second record ends before column 7, so its second
        // occurrence is unanswered rather than the first record's letter.
        [Fact]
        public void TextOccurrencePastTheEndOfALaterShorterRecordIsNA()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            File.WriteAllText((string)study.dataFiles[0], "12511AB\n12511C\n23420DE\n");
            study.hasLevels = true;
            SDBFileStructureItem respondent = (SDBFileStructureItem)study.FileStructureItems[0];
            respondent.recordTypes = "1";
            respondent.from = respondent.to = 1;
            SDBVariable codes = SmallStudy.Input(study, "CODES", EVariableType.TEXT, null);
            codes.dimension = 2;
            codes.run = SDBFunctionInput.Parse(codes, "F = (6)");

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("C,NA;D,E;", SmallStudy.ReadAll(study, "CODES<1>", "CODES<2>"));
        }

        // DiffTime in quarters between two dates set as FFunctionDiffTime sets its constants:
        // 200 days are two whole quarters.
        [Fact]
        public void DiffTimeInQuartersCountsQuartersOfAboutNinetyOneDays()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBFunctionDiffTime diff = (SDBFunctionDiffTime)Derived(study, "QUARTERS", EVariableType.SIMPLE, EFunctionType.DIFFTIME).run;
            diff.CstRecent = "2003-07-20 00:00:00";
            diff.CstOld = "2003-01-01 00:00:00";
            diff.DiffUnit = "Quarter";

            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("2;2;2;2;2;2;", SmallStudy.ReadAll(study, "QUARTERS"));
        }
    }
}
