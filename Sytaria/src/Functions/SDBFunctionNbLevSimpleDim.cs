/*
 * Does the simple NbLev count once per occurrence. For the given index it reads the counter
 * occurrence and the source variable's occurrence at that same index, then adds one when the
 * source holds a value. Unlike the simple version, the test is skipped when the counter occurrence
 * is NA. Numeric and other types also check for NaN or int.MinValue rather than always counting.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionNbLevSimpleDim.
	/// </summary>
	public class SDBFunctionNbLevSimpleDim : SDBFunctionNbLev
	{
		public SDBFunctionNbLevSimpleDim(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLEDIM;
		}

		protected override void _Run(int index)
		{
			SDBVariable v = m_variable.study.GetVariable(VarNameWithoutTitle(Var));
			SDBOccurence o = (SDBOccurence) m_variable.occurences[index];
			SDBOccurence u = (SDBOccurence) v.occurences[index];
			int val = (int) o.currentValue[0];

			if (val == int.MinValue)
				val = 0;
			if (!o.NA)
			{
				switch (v.type)
				{
					case EVariableType.TEXT:
					{
							if (((string) u.currentValue[0]).Trim().Length > 0)
						{
							val++;
						}
						break;
					}
					case EVariableType.MULTIPLE:
					{
						foreach(int i in u.currentValue)
						{
							if (int.MinValue != i)
							{
								val++;
								break;
							}
						}
						break;
					}
					case EVariableType.NUMERIC:
					{
						// Numeric values unbox as double, so NaN means no answer.
						if (!double.IsNaN((double) u.currentValue[0]))
						{
							val++;
						}
						break;
					}
					default:
					{
						if (int.MinValue != (int) u.currentValue[0])
						{
							val++;
						}
						break;
					}
				}
			}
			o.currentValue[0] = val;
			o.NA = (int.MinValue == val);
		}
	}
}
