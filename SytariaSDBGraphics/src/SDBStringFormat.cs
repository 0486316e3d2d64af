/*
 * Keeps a reference to an SDBStringFormatData passed to its constructor and exposes no members.
 */
namespace Sytaria.SDBGraphics
{
	public class SDBStringFormat
	{
		private SDBStringFormatData			m_stringFormatData;

		public SDBStringFormat(SDBStringFormatData stringFormatData)
		{
			m_stringFormatData = stringFormatData;
		}
	}
}
