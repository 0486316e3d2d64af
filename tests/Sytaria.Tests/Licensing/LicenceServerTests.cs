using GalvaVik.Common;
using QuavoTix;
using Xunit;

namespace Sytaria.Tests.Licensing
{
    // The licensing wizard and the network licence ask the licence server stand-in, which refuses.
    public class LicenceServerTests
    {
        internal const int HttpPort = 47010, SocketPort = 47011;
        static readonly object started = Start();

        static object Start()
        {
            LicenseServer.Program.Start(HttpPort, SocketPort);
            return new object();
        }

        [Fact]
        public void TheWizardRequestAndReleaseGetNoLicence()
        {
            string url = "http://127.0.0.1:" + HttpPort + "/";
            Assert.Null(LicensingHelper.RequestLicenseFromHttpServer("123456", "code", LicensingHelper.GetHD(), url, "client"));
            Assert.Null(LicensingHelper.ReleaseLicenseFromHttpServer("123456", "code", LicensingHelper.GetHD(), url, "client"));
        }

        [Fact]
        public void TheNetworkSessionIsRefusedASeat()
        {
            ClientSession session = ClientSessionFactory.GetSession("{s}", "", "", "127.0.0.1:" + SocketPort);
            Assert.True(session.Open());
            Assert.Null(session.RequestLicense());
            session.ReleaseLicense();
            session.Close();
        }

        [Fact]
        public void NoServerMeansNoSession()
        {
            Assert.False(ClientSessionFactory.GetSession("{s}", "", "", "127.0.0.1:1").Open());
            Assert.Null(LicensingHelper.RequestLicenseFromHttpServer("1", "2", "hd", "http://127.0.0.1:1", "client"));
        }

        [Fact]
        public void AKeyIsParsedOnlyForItsOwnMachine()
        {
            string key = LicensingHelper.EncodeToString("HD9", "20301231", "1234567", "abc");
            string hd, date, cid, cn; bool activated, levels; int available;
            Assert.True(LicensingHelper.Parse(key, "HD9", out hd, out date, out activated, out available, out cid, out cn, out levels));
            Assert.Equal("20301231", date);
            Assert.True(activated);
            Assert.Equal("1234567", cid);
            Assert.Equal("abc", cn);
            Assert.True(levels);
            Assert.False(LicensingHelper.Parse(key, "OTHER", out hd, out date, out activated, out available, out cid, out cn, out levels));
            Assert.Equal(key, LicensingHelper.Decrypt(LicensingHelper.Encrypt(key)));
        }
    }
}
