using System;
using System.IO;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.SytariaApp
{
    // A study set to use its cache (the study settings' check box): the first read writes the
    // cache through SDBCacheManager, the next read replays it, a changed data file is read again.
    public class CacheTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void SecondReadComesFromTheCacheAndAChangedDataFileIsReadAgain(bool inMemory)
        {
            SDBStudy study = SmallStudy.Build(SmallStudy.NewFolder());
            study.UseCacheWhenPossible = true;
            study.UseInMemoryCache = inMemory;
            Assert.True(study.Check());
            string file = (string)study.dataFiles[0];
            string first = SmallStudy.ReadAll(study, "SEX", "AGE", "ACTIVE");

            SDBDataReader cached = SDBDataReader.GetStream(study, file, true);
            Assert.IsType<SDBDataCacheReader>(cached);
            cached.Close();
            Assert.Equal(first, SmallStudy.ReadAll(study, "SEX", "AGE", "ACTIVE"));

            File.WriteAllText(file, "19911\n");
            File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddMinutes(1));
            Assert.Equal("1,99,Y;", SmallStudy.ReadAll(study, "SEX", "AGE", "ACTIVE"));
            Assert.Equal("1,99,Y;", SmallStudy.ReadAll(study, "SEX", "AGE", "ACTIVE"));

            // The cache holds the study's variables as they were: a new variable makes it stale.
            SmallStudy.Input(study, "AGE2", EVariableType.NUMERIC, "F = (2-3)");
            Assert.True(study.Check());
            File.WriteAllText(file, SmallStudy.Data);
            SDBDataReader raw = SDBDataReader.GetStream(study, file, true);
            Assert.IsType<SDBDataReaderWithLevels>(raw);
            // A read left before the end (a canceled request) must not leave a cache of part of it.
            Assert.True(raw.Read());
            raw.Close();
            Assert.Equal("25,25;34,34;45,45;19,19;67,67;58,58;", SmallStudy.ReadAll(study, "AGE", "AGE2"));
            SDBCacheManager.ResetCache(study);
        }
    }
}
