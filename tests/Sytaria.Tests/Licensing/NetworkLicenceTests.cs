using Sytaria;
using Xunit;

namespace Sytaria.Tests.Licensing
{
    // A network licence with no licence server listening.
    public class NetworkLicenceTests
    {
        [Fact]
        public void TheNetworkProviderReportsNoLicenceWhenNothingListens()
        {
            SDBSytariaNetworkLicenseProvider provider = new SDBSytariaNetworkLicenseProvider();
            Assert.False(provider.AcquireLicense("", "", "hd", "127.0.0.1:1"));
            Assert.False(provider.IsLicensed());
        }
    }
}
