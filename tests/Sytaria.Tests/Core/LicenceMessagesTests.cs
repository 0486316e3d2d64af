using GalvaVik.Common;
using Xunit;

namespace Sytaria.Tests.Core
{
    // The network licence sends its requests and reads the server's answer through MessageWrapper.
    public class LicenceMessagesTests
    {
        [Fact]
        public void LicenceMessagesRoundTripThroughTheWrapper()
        {
            BaseMessage request = MessageWrapper.FromBytes(MessageWrapper.ToBytes(new LicenseRequestMessage("s1", "HD1")));
            Assert.Equal(EMessageType.LICENSEREQUESTED, request.MessageType);
            Assert.Equal("s1", ((LicenseRequestMessage)request).SessionID);

            LicenseGivenMessage given = MessageWrapper.FromBytes(MessageWrapper.ToBytes(new LicenseGivenMessage("20301231", true))) as LicenseGivenMessage;
            Assert.Equal(EMessageType.LICENSEGIVEN, given.MessageType);
            Assert.Equal("20301231", given.ValidityDate);
            Assert.True(given.AllowLevels);

            Assert.Equal(EMessageType.LICENSEREFUSED, MessageWrapper.FromBytes(MessageWrapper.ToBytes(new LicenseRefusedMessage())).MessageType);
        }

        [Fact]
        public void ReadingABufferLargerThanTheMessageStillGivesTheMessage()
        {
            // ServiceClientSession receives into a fixed buffer of MessageBufferSize bytes.
            byte[] bytes = MessageWrapper.ToBytes(new LicenseReleaseMessage("s2", "HD2"));
            byte[] buffer = new byte[MessageWrapper.MessageBufferSize];
            System.Array.Copy(bytes, buffer, bytes.Length);
            Assert.Equal(EMessageType.LICENSERELEASED, MessageWrapper.FromBytes(buffer).MessageType);
        }
    }
}
