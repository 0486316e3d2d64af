/*
 * Serializable base for every message; receivers read MessageType to tell which subclass arrived.
 */
using System;

namespace GalvaVik.Common
{
	[Serializable]
	public class BaseMessage
	{
		public EMessageType MessageType;
	}
}
