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

        static string[] Names(SDBStudy study)
        {
            string[] names = new string[study.variables.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = ((SDBVariable)study.variables[i]).name;
            return names;
        }
    }
}
