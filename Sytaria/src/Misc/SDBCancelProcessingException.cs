/*
 * An exception type with no data that signals processing was cancelled.
 */
using System;

namespace Sytaria.Misc
{
	public class SDBCancelProcessingException : Exception
	{
		public SDBCancelProcessingException()
		{
		}
	}
}
