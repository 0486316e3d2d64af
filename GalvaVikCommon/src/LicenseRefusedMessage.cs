/*
 * Message telling the requester that its license request was refused; it carries only its type.
 */
using System;

namespace GalvaVik.Common
{
	[Serializable]
	public class LicenseRefusedMessage : BaseMessage
	{
		public LicenseRefusedMessage()
		{
			MessageType = EMessageType.LICENSEREFUSED;
		}
	}
}
