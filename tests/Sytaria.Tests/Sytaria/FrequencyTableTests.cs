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

            Assert.Equal("0", sex.GetNACount(0));
            Assert.Equal(new ArrayList { 1, 2 }, sex.GetValues());
            Assert.Equal("3", sex.GetValue(0, 1));
            Assert.Equal("3", sex.GetValue(0, 2));
        }
    }
}
