/*
 * Implements the exit keyword by throwing CPLExitSectionException from either Execute overload.
 * CPLLoopStatement does not catch it, so it unwinds through loops, blocks and if statements alike.
 */
using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLExitSection.
	/// </summary>
	public class CPLExitSection : CPLExpression
	{		
		
		public CPLExitSection(CPLScript script) : base(script)
		{
		}
		
		override public CPLValue Execute()
		{
			throw new CPLExitSectionException();
		}

		override public CPLValue Execute(int occurence)
		{
			throw new CPLExitSectionException();
		}

		protected override bool ReadAllowed()
		{
			return false;
		}
	}

	public class CPLExitSectionException : Exception
	{
		public CPLExitSectionException()
		{
		}
	}
}
