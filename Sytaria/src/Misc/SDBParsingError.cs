/*
 * Declares a class with only an empty constructor; it holds no state and does nothing.
 */
namespace Sytaria.Misc
{
	public class SDBParsingError
	{
		public SDBParsingError()
		{
		}
	}
}
