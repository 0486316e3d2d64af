using System;
namespace CPLLib
{
	/// <summary>
	/// Oprire
	/// </summary>
	public class CPLStop:CPLExpression
	{
		/// <summary>
		/// Initializeaza o noua oprire
		/// </summary>
		/// <param name="script"></param>
		public CPLStop(CPLScript script):base(script)
		{}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute()
		{
			// Stopping works by unwinding the stack through an exception, so callers that need to
			// stop must catch CPLStopException.
			throw new CPLStopException();
		}
		/// <summary>
		/// Executa
		/// </summary>
		/// <returns></returns>
		public override CPLValue Execute(int occurence)
		{
			throw new CPLStopException();
		}
		/// <summary>
		/// Read operation forbidden
		/// </summary>
		/// <returns></returns>
		protected override bool ReadAllowed()
		{
			// A stop produces no value, so it can never be used as an operand.
			return false;
		}
	}

	/// <summary>
	/// Raised by CPLStop to abort execution; it carries no data.
	/// </summary>
	public class CPLStopException:Exception
	{
		public CPLStopException() {}
	}
}
