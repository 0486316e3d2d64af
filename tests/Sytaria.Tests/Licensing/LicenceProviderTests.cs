/*
 * Tests licence acquisition against a local licence server that is started once for the class on
 * an HTTP and a socket port. The network provider is checked against that server and against a
 * port with no listener. The static licence is checked after a refused acquisition. A data read is
 * then counted against the licence's line limit.
 */
using System.IO;
using Dravara;
using GalvaVik.Common;
using Sytaria;
using Sytaria.Study;
using Xunit;

namespace Sytaria.Tests.Licensing
{
    // The providers ask the licence server stand-in, which refuses: the program stays unlicensed
    // and reading data stops after maxLines lines.
    public class LicenceProviderTests
    {
        const int HttpPort = 47020, SocketPort = 47021;
        /// <summary>
        /// A static constructor runs once, before the first test of the class, so every test finds
        /// the server already listening.
        /// </summary>
        static LicenceProviderTests()
        {
            LicenseServer.Program.Start(HttpPort, SocketPort);
        }

        [Fact]
        public void TheNetworkProviderIsRefusedASeat()
        {
            SDBSytariaNetworkLicenseProvider provider = new SDBSytariaNetworkLicenseProvider();
            Assert.False(provider.AcquireLicense("", "", LicensingHelper.GetHD(), "127.0.0.1:" + SocketPort));
            Assert.False(provider.IsLicensed());
            // After a refusal the validity date holds "20010101", and releasing still reports
            // success.
            Assert.Equal("20010101", provider.ValidityDate);
            Assert.True(provider.ReleaseLicense("", "", LicensingHelper.GetHD(), "127.0.0.1:" + SocketPort));
        }

        [Fact]
        public void TheNetworkProviderReportsNoLicenceWhenNothingListens()
        {
            SDBSytariaNetworkLicenseProvider provider = new SDBSytariaNetworkLicenseProvider();
            // Nothing listens on port 1, so the provider returns false instead of throwing.
            Assert.False(provider.AcquireLicense("", "", "hd", "127.0.0.1:1"));
            Assert.False(provider.IsLicensed());
        }

        [Fact]
        public void TheWizardRefusalLeavesTheProgramUnlicensed()
        {
            SDBSytariaLicense.AcquireLicense("123456", "code", "http://127.0.0.1:" + HttpPort);
            Assert.False(SDBSytariaLicense.isLicensed());
            Assert.Equal(50, SDBSytariaLicense.maxLines());
            // The customer id is kept even though the licence was refused.
            Assert.Equal("123456", SDBSytariaLicense.CustomerID);
            Assert.False(new SDBSytariaStandaloneLicenseProvider().ReleaseLicense("123456", "code", "hd", "http://127.0.0.1:" + HttpPort));
        }

        [Fact]
        public void ReadingDataUnlicensedStopsAtMaxLines()
        {
            string file = Path.GetTempFileName();
            string[] lines = new string[120];
            // The lines read "001" to "120", one per record.
            for (int i = 0; i < lines.Length; i++) lines[i] = (i + 1).ToString("000");
            File.WriteAllLines(file, lines);
            SDBStudy study = new SDBStudy();
            study.InitToDefaultFileStructure();
            study.CheckVariables(false);
            SDBDataReader reader = SDBDataReader.GetStream(study, file, false);
            Assert.IsType<SDBDataReaderWithLevels>(reader);
            int read = 0;
            while (reader.Read()) read++;
            reader.Close();
            File.Delete(file);
            // One record a line: 120 lines in the file, 50 read.
            Assert.Equal(SDBSytariaLicense.maxLines(), read);
        }
    }
}
