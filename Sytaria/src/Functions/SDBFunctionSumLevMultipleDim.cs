/*
 * Per-occurrence form of the multiple sum: at each index, the source occurrence's values are added
 * to the result occurrence at the same index. That occurrence is NA when the source occurrence is
 * NA or when its list ends up empty.
 */
using System;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionSumLevMultipleDim : SDBFunctionSumLev
	{
		public SDBFunctionSumLevMultipleDim(SDBVariable variable, string line) : base (variable, line)
		{
			this.m_code = EFunctionCode.MULTIPLEDIM;
		}

		protected override void _Run(int index)
		{
			SDBVariable var = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));
			SDBOccurence sumative = (SDBOccurence) m_variable.occurences[index];
            SDBOccurence occurrence = (SDBOccurence) var.occurences[index];
			if(false == occurrence.NA)
			{
				switch (var.type)
				{
					case EVariableType.SIMPLE:
						//all corresponding to the same occurence if not NA
						if(int.MinValue != (int) occurrence.currentValue[0])
							sumative.currentValue.Add(occurrence.currentValue[0]);
						else
							sumative.currentValue.Clear();
						break;
					case EVariableType.MULTIPLE:
						foreach (int i in occurrence.currentValue)
							sumative.currentValue.Add(i);
						break;
				}
                ArrayToSet(sumative.currentValue);
				sumative.NA = (0 == sumative.currentValue.Count); 
			}
			else sumative.NA = true;
		}
	}
}
