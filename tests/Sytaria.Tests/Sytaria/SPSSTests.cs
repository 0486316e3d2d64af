using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Sytaria.Export;
using Sytaria.Functions;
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

            string data;
            SDBStudy imported = Imported(dir, out data);
            imported.ImportFromSPSS(sav, data);
            // As the program does before it reads a study's data.
            imported.CheckVariables(true);

            Assert.Equal("SEX", imported.GetVariable("SEX").title);
            Assert.Equal(EVariableType.TEXT, imported.GetVariable("CITY").type);
            Assert.Equal("1=Male,2=Female", Labels(imported, "SEX"));
            Assert.Equal("1=North,2=South", Labels(imported, "REGION"));
            Assert.Equal("1,25,1,Paris;2,34,2,Lyon;NA,45,1,Nice;", SmallStudy.ReadAll(imported, names));
        }

        // A .sav whose date column is empty (system-missing) in the second case, imported as
        // File > Import > SPSS does.
        [Fact]
        public void AnEmptyDateCellImportsAsNoAnswer()
        {
            string dir = SmallStudy.NewFolder();
            string sav = Path.Combine(dir, "dates.sav");
            int handle = 0;
            double born = 0;
            SPSSIO.spssOpenWrite(sav, ref handle);
            SPSSIO.spssSetVarName(handle, "BORN", 0);
            SPSSIO.spssSetVarWriteFormat(handle, "BORN", 20, 0, 11); // DATE11
            SPSSIO.spssCommitHeader(handle);
            SPSSIO.spssGetVarHandle(handle, "BORN", ref born);
            SPSSIO.spssSetValueNumeric(handle, born, (new DateTime(2003, 7, 20) - new DateTime(1582, 10, 14)).TotalSeconds);
            SPSSIO.spssCommitCaseRecord(handle);
            SPSSIO.spssCommitCaseRecord(handle);
            SPSSIO.spssCloseWrite(handle);

            string data;
            SDBStudy imported = Imported(dir, out data);
            // A failed import shows its error in a message box.
            ListActionTests.OnUi(() => ListActionTests.Answer(() => imported.ImportFromSPSS(sav, data), ListActionTests.CloseMessageBox));
            imported.CheckVariables(true);

            Assert.Equal("2003 07 20 00:00:00;NA;", SmallStudy.ReadAll(imported, "BORN"));
        }

        // A labelled text variable of two occurrences whose name and suffix fit in 8 characters.
        [Fact]
        public void ShortLabelledTextOccurrencesAreExportedUnderTheirOwnNames()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "CITY", EVariableType.TEXT, "F = (6-11)");
            SDBVariable towns = SmallStudy.Input(study, "TOWNS", EVariableType.TEXT, null);
            towns.dimension = 2;
            towns.SetFunction(EFunctionType.CONCAT);
            ((SDBFunctionConcat)towns.run).VarsConcat.Add("CITY");
            ((SDBFunctionConcat)towns.run).VarsConcat.Add("CITY");
            SmallStudy.Labels(study, "TOWNS", "Paris", "Capital");

            Assert.Equal("TOWNS_1,TOWNS_2", ExportedNames(dir, study, "TOWNS"));
        }

        // Two labelled text variables whose long names share their first characters.
        [Fact]
        public void LongLabelledTextNamesSharingTheirStartAreShortenedApart()
        {
            string dir = SmallStudy.NewFolder();
            SDBStudy study = SmallStudy.Build(dir);
            SmallStudy.Input(study, "COMMENTS1", EVariableType.TEXT, "F = (6-11)");
            SmallStudy.Input(study, "COMMENTS2", EVariableType.TEXT, "F = (6-11)");
            SmallStudy.Labels(study, "COMMENTS1", "Paris", "Capital");
            SmallStudy.Labels(study, "COMMENTS2", "Paris", "Capital");

            Assert.Equal("COMMEN01,COMMEN02", ExportedNames(dir, study, "COMMENTS1", "COMMENTS2"));
        }

        // Exports the variables, 6 characters wide, to SPSS and gives the names in the written file.
        static string ExportedNames(string dir, SDBStudy study, params string[] names)
        {
            string sav = Path.Combine(dir, "out.sav");
            SDBExportRequest request = new SDBExportRequest(study);
            request.targetData = new SDBExportSPSSData { fileName = sav };
            for (int i = 0; i < names.Length; i++)
                request.AddVariable(i, names[i], -1).length = 6;
            request.Execute();

            int handle = 0, count = 0, type = 0;
            SPSSIO.spssOpenRead(sav, ref handle);
            SPSSIO.spssGetNumberofVariables(handle, ref count);
            IntPtr name = Marshal.AllocHGlobal(SPSSIO.SPSS_MAX_VARNAME + 1);
            string[] saved = new string[count];
            for (int i = 0; i < count; i++)
            {
                SPSSIO.spssGetVarInfo(handle, i, name, ref type);
                saved[i] = Marshal.PtrToStringAnsi(name);
            }
            Marshal.FreeHGlobal(name);
            SPSSIO.spssCloseRead(handle);
            return string.Join(",", saved);
        }

        // The empty study number 2 beside the exported one, with its data file, to import the .sav into.
        static SDBStudy Imported(string dir, out string data)
        {
            SDBStudy imported = new SDBStudy();
            imported.repository = dir;
            imported.number = 2;
            data = SDBStudy.DataFileName(dir, 2);
            imported.dataFileType = EDataFileType.ASCII;
            imported.dataFiles.Add(data);
            return imported;
        }

        static string Labels(SDBStudy study, string name)
        {
            return string.Join(",", study.GetLabels(study.GetVariable(name).labels).BuildSimpleLabelsList()
                .Cast<SDBLabel>().Select(l => l.values + "=" + l.label));
        }
    }
}
