using System.IO;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A study made through its own classes, checked, saved (SaveAs) and opened again (Load).
    public class StudyTests
    {
        [Fact]
        public void BuiltStudyChecksReadsItsDataAndComesBackFromSaveAs()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            Assert.Equal("1,25,1;2,34,2;1,45,1;2,19,2;1,67,2;2,58,1;", SmallStudy.ReadAll(study, "SEX", "AGE", "REGION"));

            string copy = Path.Combine(dir, "copy");
            Assert.True(study.SaveAs(copy, 7, "Copy"));
            Assert.Equal(dir, study.repository); // the open study keeps its own place

            SDBStudy loaded = new SDBStudy();
            Assert.True(loaded.Load(SDBStudy.FileName(copy, 7)));
            loaded.Unload();
            Assert.Equal("Copy", loaded.title);
            Assert.Equal(new[] { "SEX", "AGE", "REGION", "ACTIVE" }, Names(loaded));
            Assert.Equal("Female", ((SDBLabel)loaded.GetLabels("SEX").labels[1]).label);
            Assert.Equal("Counts", loaded.GetModel(1).name);
            Assert.True(loaded.Check(), string.Join(" ", SmallStudy.Errors(loaded)));
            Assert.Equal("1,25,1,Y;2,34,2,NA;1,45,1,Y;2,19,2,Y;1,67,2,NA;2,58,1,Y;", SmallStudy.ReadAll(loaded, "SEX", "AGE", "REGION", "ACTIVE"));
        }

        // The variables editor's preview: Start shows the first record, each Next the one after,
        // and Next answers false (disabling the menu item) only past the last record.
        [Fact]
        public void PreviewStepsThroughEveryRecordAndStopsPastTheLast()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            study.DefaultDataFile = (string)study.dataFiles[0]; // as the workbook's StartPreview sets it
            Assert.True(study.StartPreview(null));
            string ages = study.GetVariable("AGE").currentValue[0].ToString();
            for (int i = 1; i < 6; i++)
            {
                Assert.True(study.PreviewNext(null));
                ages += "," + study.GetVariable("AGE").currentValue[0];
            }
            Assert.Equal("25,34,45,19,67,58", ages);
            Assert.False(study.PreviewNext(null));
        }

        // Triple-S text: a quantity whose range stands on its VALUES line has no END VALUES, so
        // the variables after it must still be read.
        [Fact]
        public void TripleSTextQuantityRangeKeepsTheVariablesAfterIt()
        {
            string file = Path.Combine(SmallStudy.NewFolder(), "survey.sss");
            File.WriteAllText(file,
                "SSS\n  VERSION 1.2\n  SURVEY\n    RECORD V\n" +
                "      VARIABLE 1\n        NAME \"AMOUNT\"\n        TYPE QUANTITY\n        POSITION 1 TO 3\n        VALUES 0 TO 999\n      END VARIABLE\n" +
                "      VARIABLE 2\n        NAME \"CITY\"\n        TYPE CHARACTER\n        POSITION 4 TO 8\n      END VARIABLE\n" +
                "    END RECORD\n  END SURVEY\nEND SSS\n");
            SDBStudy study = new SDBStudy();
            study.ImportFromTripleSTXT(file, System.Text.Encoding.ASCII);
            Assert.Equal(new[] { "AMOUNT", "CITY" }, Names(study));
            Assert.Equal(EVariableType.NUMERIC, study.GetVariable("AMOUNT").type);
            Assert.NotNull(study.GetVariable("AMOUNT").run);
        }

        // Cosi: a label key written against the slash keeps all its digits.
        [Fact]
        public void CosiLabelKeyWrittenAgainstTheSlashKeepsAllItsDigits()
        {
            string file = Path.Combine(SmallStudy.NewFolder(), "study.sct");
            File.WriteAllText(file, "[Variable]\nV = Q1 S \"Question\"\nF = (1-2)\nL = 1 - 12\n\t1 / Yes\n\t12/No\n\n");
            SDBStudy study = new SDBStudy();
            study.ImportFromCosi(file, System.Text.Encoding.ASCII);
            SDBLabel label = (SDBLabel)study.GetLabels("Q1").labels[1];
            Assert.Equal("12", label.values);
            Assert.Equal("No", label.label);
        }

        // Cosi with no encoding forced (the new study dialog's box unticked): a plus sign in a label
        // is read as written.
        [Fact]
        public void CosiWithNoEncodingForcedKeepsAPlusSign()
        {
            string file = Path.Combine(SmallStudy.NewFolder(), "study.sct");
            File.WriteAllText(file, "[Variable]\nV = Q1 S \"Question\"\nF = (1)\nL = 1 - 2\n\t1 / Yes+No\n\t2 / No\n\n");
            SDBStudy study = new SDBStudy();
            study.ImportFromCosi(file, null);
            Assert.Equal("Yes+No", ((SDBLabel)study.GetLabels("Q1").labels[0]).label);
        }

        // A variable that fails to write makes Save answer false, though the import link after it
        // is written.
        [Fact]
        public void SaveOfAStudyWithAnImportLinkReportsAVariableThatFailsToWrite()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            study.ImportLinks.Add(new SDBImportLink(study, 0));
            Assert.True(study.Save());
            study.AddVariable(new UnwritableVariable());
            Assert.False(study.Save());
        }

        class UnwritableVariable : SDBVariable
        {
            public UnwritableVariable() : base(null) { }
            public override bool ToXML(System.Xml.XmlWriter xmlWriter) { return false; }
        }

        // Duplicate in the formats dialog, then Bold on the copy: the original label keeps its font.
        [Fact]
        public void DuplicatedLabelTakesItsOwnFont()
        {
            SDBLabels labels = SmallStudy.Build(SmallStudy.NewFolder()).GetLabels("SEX");
            SDBLabel male = (SDBLabel)labels.labels[0];
            SDBLabel copy = labels.DuplicateLabel(0);
            copy.bold = !male.bold;
            Assert.NotEqual(copy.bold, male.bold);
        }

        // The formats dialog's Cancel rolls the label set back, coefficient included.
        [Fact]
        public void LabelRollbackRestoresTheCoefficient()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBLabels labels = study.GetLabels("SEX");
            SDBLabel male = (SDBLabel)labels.labels[0];
            male.coefficient = 2.5;
            labels.StartTransaction();
            male.coefficient = 7;
            labels.Rollback();
            Assert.Equal(2.5, male.coefficient);
        }

        static string[] Names(SDBStudy study)
        {
            string[] names = new string[study.variables.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = ((SDBVariable)study.variables[i]).name;
            return names;
        }
    }
}
