/*
 * Runs the frequency table builder on a small study's data and checks what it counts. Each test
 * builds and checks the study, wraps one variable in SDBVariableFrequencyTable, passes it to
 * SDBFrequencyTableBuilder.Execute, and then reads NA counts, answer values, per-answer counts or
 * quartiles from that same wrapper.
 */
using System.Collections;
using Sytaria.FrequencyTable;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // The frequency table job: the builder's counting pass over the study's data files.
    public class FrequencyTableTests
    {
        [Fact]
        public void BuilderCountsEachAnswerOfAPlainVariable()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            SDBVariableFrequencyTable sex = new SDBVariableFrequencyTable(study.GetVariable("SEX"));
            new SDBFrequencyTableBuilder(study, new ArrayList { sex }).Execute(); // the dialog's worker pass

            // SEX has no missing answers, so the NA count is "0" and each of its two codes is
            // counted three times.
            Assert.Equal("0", sex.GetNACount(0));
            Assert.Equal(new ArrayList { 1, 2 }, sex.GetValues());
            Assert.Equal("3", sex.GetValue(0, 1));
            Assert.Equal("3", sex.GetValue(0, 2));
        }

        [Fact]
        public void LabelRangeWithAnOpenUpperBoundCountsInsteadOfHanging()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // "2-abc" leaves the upper bound open (int.MaxValue), which must still merge with itself.
            ((SDBLabel)study.GetLabels("REGION").labels[1]).values = "2-abc";
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            SDBVariableFrequencyTable region = new SDBVariableFrequencyTable(study.GetVariable("REGION"));
            // The builder runs on its own thread, joined with a 30-second limit, so that a hang
            // fails the test instead of blocking the whole run. A thread still running is aborted.
            System.Threading.Thread worker = new System.Threading.Thread(() => new SDBFrequencyTableBuilder(study, new ArrayList { region }).Execute());
            worker.Start();
            bool done = worker.Join(30000);
            if (!done)
                worker.Abort();
            Assert.True(done, "the count did not end");
            Assert.Equal("3", region.GetValue(0, 2));
        }

        [Fact]
        public void MedianLiesWithinTheValueThatCrossesTwoQuartiles()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            // AGE 10, 20, 20, 20, 30, 40: the three 20s take the cumulated share from 1/6 to 4/6,
            // past both 25% and 50%.
            System.IO.File.WriteAllText((string)study.dataFiles[0], "11011\n12011\n12011\n12011\n13011\n14011\n");
            Assert.True(study.Check(), string.Join(" ", SmallStudy.Errors(study)));
            SDBVariableFrequencyTable age = new SDBVariableFrequencyTable(study.GetVariable("AGE"));
            new SDBFrequencyTableBuilder(study, new ArrayList { age }).Execute();

            // The expected values treat each answer as the span up to it from the previous answer.
            // The three 20s span 10 to 20 with share 0.5, so Q1 ≈ 11.67 and Q2 ≈ 16.67. The 30
            // spans 20 to 30 with share 1/6, so Q3 = 20 + 10·(0.75 − 4/6)/(1/6) = 25.
            Assert.Equal(10 + 10 * (0.25 - 1.0 / 6) / 0.5, double.Parse(age.GetQ1(0)), 6);
            Assert.Equal(10 + 10 * (0.5 - 1.0 / 6) / 0.5, double.Parse(age.GetQ2(0)), 6);
            Assert.Equal(25, double.Parse(age.GetQ3(0)), 6);
        }
    }
}
