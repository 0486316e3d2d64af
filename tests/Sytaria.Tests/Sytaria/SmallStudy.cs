/*
 * Builds a small study for tests: six fixed-width ASCII records written to a fresh temporary
 * folder, four input variables, label sets for SEX and REGION, and default model 1 with a single
 * detail item. Input and Labels also add variables and label sets to a study already built. Errors
 * turns the study's error list into strings for assertions. ReadAll reads every data file back
 * through the program's reader and writes one value per variable per record.
 */
using System;
using System.Collections;
using System.IO;
using Sytaria.Functions;
using Sytaria.Models;
using Sytaria.Requests;
using Sytaria.Study;

namespace Sytaria.Tests.SytariaApp
{
    // A small study made the way FNewStudyDlg (new run) and the variables editor make one:
    // fixed-width records "SAARA" = sex, age, region, active flag.
    static class SmallStudy
    {
        /// <summary>
        /// Read by columns, "12511" is sex 1, age 25, region 1, active 1. Men are aged 25, 45 and
        /// 67 and women 34, 19 and 58, so AGE sums to 137 for men and 111 for women.
        /// </summary>
        public const string Data =
            "12511\n" +
            "23420\n" +
            "14511\n" +
            "21921\n" +
            "16720\n" +
            "25811\n";

        public static string NewFolder()
        {
            // A new GUID per call gives every test its own repository, so output files written
            // under the same name do not meet.
            string dir = Path.Combine(Path.GetTempPath(), "sytaria-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static SDBStudy Build(string dir)
        {
            string data = Path.Combine(dir, "E_001.asc");
            File.WriteAllText(data, Data);
            SDBStudy study = new SDBStudy();
            study.repository = dir;
            study.number = 1;
            study.title = "Small study";
            study.dataFileType = EDataFileType.ASCII;
            study.dataFiles.Add(data);
            study.InitToDefaultFileStructure();

            // These positions match the columns of Data: 1 for sex, 2-3 for age, 4 for region, 5
            // for the active flag.
            Input(study, "SEX", EVariableType.SIMPLE, "F = (1)");
            Input(study, "AGE", EVariableType.NUMERIC, "F = (2-3)");
            Input(study, "REGION", EVariableType.SIMPLE, "F = (4)");
            Input(study, "ACTIVE", EVariableType.BASE, "F = (5)");
            Labels(study, "SEX", "1", "Male", "2", "Female");
            Labels(study, "REGION", "1", "North", "2", "South");

            // Requests that use template 1 get this model: a single D item, so one row or column
            // per label and no total item.
            SDBModel model = study.AddModel(1, "Counts");
            SDBModelItem detail = new SDBModelItem(model);
            detail.option = EModelItemOption.D; // one row per label
            model.Items.Add(detail);
            study.SetDefaultModel(1);
            return study;
        }

        public static SDBVariable Input(SDBStudy study, string name, EVariableType type, string function)
        {
            // Named before it joins the study, as SDBCosiParser does: a named variable renames
            // itself through its study.
            SDBVariable v = new SDBVariable(null);
            v.name = name;
            study.AddVariable(v);
            v.type = type;
            v.title = name;
            // A null function leaves run unset, for variables that get a function later through
            // SetFunction.
            if (function != null)
                v.run = SDBFunctionInput.Parse(v, function);
            return v;
        }

        public static void Labels(SDBStudy study, string name, params string[] keysAndLabels)
        {
            // The label set takes the variable's name, and the variable refers to it by that name;
            // the keys and labels are taken in pairs, so an odd count throws when i + 1 passes the
            // end.
            SDBLabels labels = study.AddLabels(name);
            labels.type = EVariableType.SIMPLE;
            for (int i = 0; i < keysAndLabels.Length; i += 2)
                labels.AddKey(keysAndLabels[i], keysAndLabels[i + 1]);
            study.GetVariable(name).labels = name;
        }

        public static string[] Errors(SDBStudy study)
        {
            string[] errors = new string[study.errors.Count];
            for (int i = 0; i < errors.Length; i++)
                errors[i] = study.errors[i].ToString();
            return errors;
        }

        // Values of the given variables, record by record, as the program's data reader gives them.
        public static string ReadAll(SDBStudy study, params string[] names)
        {
            var sb = new System.Text.StringBuilder();
            foreach (string file in study.dataFiles)
            {
                // Each file gets its own reader, closed before the next file is opened; values are
                // appended in record order across the files.
                SDBDataReader reader = SDBDataReader.GetStream(study, file, true);
                while (reader.Read())
                {
                    for (int i = 0; i < names.Length; i++)
                    {
                        SDBVariable v = study.GetVariable(names[i]);
                        // A base variable holds its answer in NA alone (the cache stores no value).
                        sb.Append(i == 0 ? "" : ",").Append(v.NA ? "NA" : v.type == EVariableType.BASE ? "Y" : v.type == EVariableType.MULTIPLE ? string.Join("+", v.currentValue.ToArray())
                            : Convert.ToString(v.currentValue[0], System.Globalization.CultureInfo.InvariantCulture));
                    }
                    sb.Append(';');
                }
                reader.Close();
            }
            return sb.ToString();
        }
    }
}
