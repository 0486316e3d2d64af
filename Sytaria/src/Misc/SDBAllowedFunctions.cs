/*
 * Holds a global table of function types that is set by Init. A type counts as allowed unless the
 * table maps it to false, and everything is allowed before Init.
 */
using System.Collections.Generic;
using Sytaria.Functions;

namespace Sytaria.Misc
{
	public static class SDBAllowedFunctions
	{
		private static IDictionary<EFunctionType, bool> _functions;

		public static void Init(IDictionary<EFunctionType, bool> functions)
		{
			_functions = functions;
		}

		public static bool IsAllowed(EFunctionType functionType)
		{
			bool isAllowed = true;
			if( _functions != null && _functions.TryGetValue( functionType, out isAllowed ))
			{
				return isAllowed;
			}
			return true;
		}
	}
}
