/*
 * Signals an attempt to write to a constant value, carrying function, variable and context strings
 * that default to "".
 */
using System;

namespace CPLLib
{
	public class CPLWriteToConstException : Exception
	{
		public string Function;
		public string Variable;
		public string Context;

		public CPLWriteToConstException ()
		{
			Function = "";
			Variable = "";
			Context = "";
		}

		public
		CPLWriteToConstException (string function, string variable, string context)
		{
			Function = function;
			Variable = variable;
			Context = context;
		}
	}
}
