/*
 * Implements continue as an exception. Executing it throws CPLContinueException, which
 * CPLLoopStatement catches before running the increment and testing the stop condition again.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLContinue.
	/// </summary>
	public class CPLContinue : CPLExpression
	{
		public CPLContinue(CPLScript script) : base(script)
		{
		}

		override public CPLValue Execute()
		{
			throw new CPLContinueException();
		}

		override public CPLValue Execute(int occurence)
		{
			throw new CPLContinueException();
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}

	public class CPLContinueException : Exception
	{
		public CPLContinueException()
		{
		}
	}
}
