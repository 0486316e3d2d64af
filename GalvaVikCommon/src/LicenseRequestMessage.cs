/*
 * Message asking for a license, naming the session, the machine identifier from GetHD and the host
 * that built it.
 */
using System;

namespace GalvaVik.Common
{
	[Serializable]
	public class LicenseRequestMessage : BaseMessage
	{
		public string SessionID;

		public string MachineName;

		public string HD;

		public LicenseRequestMessage(string sessionID, string hd)
		{
			SessionID = sessionID;
			// Read at construction time, so this names the sender's machine, not the receiver's.
			MachineName = Environment.MachineName;
			HD = hd;
			MessageType = EMessageType.LICENSEREQUESTED;
		}
	}
}
