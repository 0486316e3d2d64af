/*
 * Checks that Check fails on a variable whose function cannot build, and that it records a single
 * error naming the variable and giving a reason.
 */
using Sytaria.Functions;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // What the study screens show the user: the reasons Check gives.
    public class StudyScreenTests
    {
        [Fact]
        public void CheckGivesTheReasonAFunctionCannotBuild()
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            SDBVariable tm = SmallStudy.Input(study, "TM", EVariableType.SIMPLE, null);
            tm.SetFunction(EFunctionType.TMUTS); // no text variable chosen

            Assert.False(study.Check());
            string[] errors = SmallStudy.Errors(study);
            Assert.Single(errors);
            Assert.StartsWith("TM => Invalid function: ", errors[0]);
            // The length test makes sure some reason text follows the prefix.
            Assert.True(errors[0].Length > "TM => Invalid function: ".Length, errors[0]);
        }
    }
}
