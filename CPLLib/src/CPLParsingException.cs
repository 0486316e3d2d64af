using System;

namespace CPLLib
{
	/// <summary>
	/// Summary description for CPLParsingException.
	/// </summary>
	public class CPLParsingException : Exception
	{
		public readonly string ErrorMsg;
		public readonly int Line;
		public readonly int Column;
		public readonly int Position;

		public CPLParsingException(string errMsg, int line, int column, int position)
		{
			ErrorMsg = errMsg;
			Line = line;
			Column = column;
			Position = position;
		}

		/// <summary>
		/// Line and Column are zero-based and shown one-based. A Column of int.MaxValue means the
		/// error lies at the end of the line.
		/// </summary>
		public override string ToString()
		{
			string msg = ErrorMsg;
			if(Column == int.MaxValue)
			{
				msg += " at end of line " + (Line + 1).ToString();
			}
			else
			{
				msg += " at line " + (Line + 1).ToString() + " by column " + (Column + 1).ToString();
			}
			return msg;
		}
	}
}
