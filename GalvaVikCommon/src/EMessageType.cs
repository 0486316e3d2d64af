/*
 * Kinds of message used to request, grant, refuse and release a license; UNKNOWN is the default
 * value.
 */
namespace GalvaVik.Common
{
	public enum EMessageType
	{
		UNKNOWN,
		LICENSEREQUESTED,
		LICENSEGIVEN,
		LICENSEREFUSED,
		LICENSERELEASED
	}
}
