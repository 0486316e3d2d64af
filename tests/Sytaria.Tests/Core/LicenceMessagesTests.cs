using GalvaVik.Common;
using Xunit;

namespace Sytaria.Tests.Core
{
    // The network licence sends its request and release through MessageWrapper and reads the
    // server's refusal into a fixed buffer of MessageBufferSize bytes (ServiceClientSession).
    public class LicenceMessagesTests
    {
        static BaseMessage ThroughBuffer(BaseMessage message)
        {
            byte[] bytes = MessageWrapper.ToBytes(message);
            byte[] buffer = new byte[MessageWrapper.MessageBufferSize];
            System.Array.Copy(bytes, buffer, bytes.Length);
            return MessageWrapper.FromBytes(buffer);
        }

        [Fact]
        public void RequestRefusalAndReleaseRoundTripThroughTheSessionBuffer()
        {
            BaseMessage request = ThroughBuffer(new LicenseRequestMessage("s1", "HD1"));
            Assert.Equal(EMessageType.LICENSEREQUESTED, request.MessageType);
            Assert.Equal("s1", ((LicenseRequestMessage)request).SessionID);
            Assert.Equal(EMessageType.LICENSEREFUSED, ThroughBuffer(new LicenseRefusedMessage()).MessageType);
            Assert.Equal(EMessageType.LICENSERELEASED, ThroughBuffer(new LicenseReleaseMessage("s2", "HD2")).MessageType);
        }
    }
}
