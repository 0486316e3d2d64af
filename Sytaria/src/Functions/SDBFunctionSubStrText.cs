/*
 * Computes, for a single-valued variable, a substring of the source variable's current text. The
 * start and length come from named variables when these are given and from the constants
 * otherwise. The result is marked NA when any input is missing or out of range.
 */
using System.Windows.Forms;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionSubStrText : SDBFunctionSubStr
	{
		public SDBFunctionSubStrText(SDBVariable variable, string line) : base (variable, line)
		{
			m_code = EFunctionCode.TEXT;
		}

		protected override void _Run()
		{
			string name = VarNameWithoutTitle(this.VarSubStr);
			string valueToCheck = (string)m_variable.study.GetVariable(name).currentValue[0];

			if (null==valueToCheck)
			{
				m_variable.currentValue[0] = "";
				m_variable.NA = true;
			}
			else
			{
				int extractStart = 0;
				// A non-empty variable name takes priority over the constant. If that variable is
				// NA, the whole result is NA.
				if (null != VarExtractStart  && "" != VarExtractStart)
				{
					name = VarNameWithoutTitle(VarExtractStart);
					SDBVariable varExtr = m_variable.study.GetVariable(name);
					if(false == varExtr.NA)
						extractStart = ((int)varExtr.currentValue[0])-1;
					else
					{
						m_variable.currentValue[0] = "";
						m_variable.NA = true;
						return;
					}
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
						m_variable.currentValue[0] = "";
						m_variable.NA = true;
						return;
					}
				}
				else
				{
					length = CstLength;
				}
				// Clamps the length to the end of the text. For "abcdef" with start 3 and length
				// 10, extractStart is 2, so the length becomes 4 and the result is "cdef". Start 8
				// gives length -1, and the check below makes that NA.
				length = ((extractStart + length) > valueToCheck.Length ? (valueToCheck.Length- extractStart) : length);
				if (valueToCheck == "@" + SDBMessages.GetMessage("Study.NA") || extractStart > valueToCheck.Length || extractStart < 0 || length < 0)
				{
					m_variable.currentValue[0] = "";
					m_variable.NA = true;
					return;
				}
                m_variable.currentValue[0] = valueToCheck.Substring(extractStart, length);
				m_variable.NA = false;
			}
		}
	}
}
