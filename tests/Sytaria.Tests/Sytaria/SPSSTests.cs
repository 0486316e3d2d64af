using System.IO;
using System.Linq;
using Sytaria.Export;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A study's data exported to SPSS as Utilities > Export data runs it, and the .sav read back into
    // a new study as File > Import > SPSS does (FNewStudyDlg), through the SPSS I/O stand-in.
    public class SPSSTests
    {
        [Fact]
        public void ExportedSavImportsBackIntoANewStudy()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "CITY", EVariableType.TEXT, "F = (6-11)");
            // The third record leaves SEX unanswered.
            File.WriteAllText(study.dataFiles[0].ToString(), "12511Paris \n23420Lyon  \n 4511Nice  \n");
            string sav = Path.Combine(dir, "out.sav");
            SDBExportRequest request = new SDBExportRequest(study);
            request.targetData = new SDBExportSPSSData { fileName = sav };
            string[] names = { "SEX", "AGE", "REGION", "CITY" };
            int[] lengths = { 1, 2, 1, 6 };
            for (int i = 0; i < names.Length; i++)
            {
                SDBExportRequestVariable v = request.AddVariable(i, names[i], -1);
                v.length = lengths[i];
                v.decimals = 0;
            }
            request.Execute();

            SDBStudy imported = new SDBStudy();
            imported.repository = dir;
            imported.number = 2;
            string data = SDBStudy.DataFileName(dir, 2);
            imported.dataFileType = EDataFileType.ASCII;
            imported.dataFiles.Add(data);
            imported.ImportFromSPSS(sav, data);
            // As the program does before it reads a study's data.
            imported.CheckVariables(true);

            Assert.Equal("SEX", imported.GetVariable("SEX").title);
            Assert.Equal(EVariableType.TEXT, imported.GetVariable("CITY").type);
            Assert.Equal("1=Male,2=Female", Labels(imported, "SEX"));
            Assert.Equal("1=North,2=South", Labels(imported, "REGION"));
            Assert.Equal("1,25,1,Paris;2,34,2,Lyon;NA,45,1,Nice;", SmallStudy.ReadAll(imported, names));
        }

        static string Labels(SDBStudy study, string name)
        {
            return string.Join(",", study.GetLabels(study.GetVariable(name).labels).BuildSimpleLabelsList()
                .Cast<SDBLabel>().Select(l => l.values + "=" + l.label));
        }
    }
}
