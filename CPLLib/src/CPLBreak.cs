/*
 * Implements break as an exception. Executing the statement throws CPLBreakException, which
 * CPLLoopStatement catches to leave its loop and skip the rest of the body.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLBreak.
	/// </summary>
	public class CPLBreak : CPLExpression
	{
		public CPLBreak(CPLScript script) : base(script)
		{
		}

		override public CPLValue Execute()
		{
			throw new CPLBreakException();
		}

		override public CPLValue Execute(int occurence)
		{
			throw new CPLBreakException();
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}

	public class CPLBreakException : Exception
	{
		public CPLBreakException()
		{
		}
	}
}
