/*
 * Does the same substring computation as the single-valued version, but once per occurrence index.
 * The source text comes from the source variable's occurrence at that index, and the result goes
 * into this variable's occurrence at the same index. The start and length variables are read as
 * whole variables, not per occurrence.
 */
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionSubStrTextDim : SDBFunctionSubStr
	{
		public SDBFunctionSubStrTextDim(SDBVariable variable, string line) : base (variable, line)
		{
			m_code = EFunctionCode.TEXTDIM;
		}

		protected override void _Run(int index)
		{
			SDBOccurence variable = (SDBOccurence) m_variable.occurences[index];
			string name = VarNameWithoutTitle(this.VarSubStr);
			// A null text at this index gives an empty NA result for this occurrence only; other
			// indexes are unaffected.
			string valueToCheck = (string)((SDBVariable)(m_variable.study.GetVariable(name).occurences[index])).currentValue[0];

			if (null==valueToCheck)
			{
				variable.currentValue[0] = "";
				variable.NA = true;
			}
			else
			{
				int extractStart = 0;
				if (null != VarExtractStart  && "" != VarExtractStart)
				{
					name = VarNameWithoutTitle(VarExtractStart);
					SDBVariable varExtr = m_variable.study.GetVariable(name);
					if(false == varExtr.NA)
						extractStart = ((int)varExtr.currentValue[0])-1;
					else
					{
						variable.currentValue[0] = "";
						variable.NA = true;
						return;
					}
					extractStart = ((int)varExtr.currentValue[0])-1;
				}
				else
				{
					extractStart = CstExtractStart-1;
				}
				int length = 0;
				if (null != VarLength && "" != VarLength)
				{
					name = VarNameWithoutTitle(VarLength);
					SDBVariable varExtr = m_variable.study.GetVariable(name);
					if(false == varExtr.NA)
						length = (int) varExtr.currentValue[0];
					else
					{
						variable.currentValue[0] = "";
						variable.NA = true;
						return;
					}
				}
				else
				{
					length = CstLength;
				}
				// When extractStart equals the text length, a positive length becomes 0, and
				// Substring then returns an empty string that is not marked NA.
				length = ((extractStart + length) > valueToCheck.Length ? (valueToCheck.Length- extractStart) : length);
				// Must return before Substring, because a start past the end or a negative start or
				// length would throw ArgumentOutOfRangeException.
				if (valueToCheck == "@" + SDBMessages.GetMessage("Study.NA") || extractStart > valueToCheck.Length || extractStart < 0 || length < 0)
				{
					variable.currentValue[0] = "";
					variable.NA = true;
					return;
				}
				variable.currentValue[0] = valueToCheck.Substring(extractStart, length);
				variable.NA = false;
			}
		}
	}
}
