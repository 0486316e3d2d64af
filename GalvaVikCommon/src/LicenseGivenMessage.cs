/*
 * Message that grants a license, carrying its validity date in the eight-digit form used by
 * LicenseData and whether levels are allowed.
 */
using System;

namespace GalvaVik.Common
{
	[Serializable]
	public class LicenseGivenMessage : BaseMessage
	{
		public string ValidityDate = "20010101";

		public bool AllowLevels;

		public LicenseGivenMessage(string validityDate, bool allowLevels)
		{
			MessageType = EMessageType.LICENSEGIVEN;
			ValidityDate = validityDate;
			AllowLevels = allowLevels;
		}
	}
}
