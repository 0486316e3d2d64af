/*
 * Integer form of the dimension sum: for one index, adds the referenced variable's same-index
 * occurrence into this occurrence's int, with int.MinValue as the missing marker.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBFunctionSumLevSimpleDim.
	/// </summary>
	public class SDBFunctionSumLevSimpleDim: SDBFunctionSumLev
	{
		public SDBFunctionSumLevSimpleDim(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLEDIM;
		}

		protected override void _Run(int index)
		{
			SDBVariable variable = m_variable.study.GetVariable(VarNameWithoutTitle(Var));
			SDBOccurence occ = (SDBOccurence)m_variable.occurences[index];
			SDBOccurence varOcc = (SDBOccurence)variable.occurences[index];
			int nb = (int)occ.currentValue[0];
			// A missing source only sets the flag and leaves the stored int as it was.
			if(!varOcc.NA)
			{
				switch(variable.type)
				{
					case EVariableType.NUMERIC:
						// Numeric sources are floored before adding, so 2.7 adds 2 and -1.5 adds
						// -2, while NaN makes the result missing.
						if(!double.IsNaN((double)varOcc.currentValue[0]))
							nb += (int)Math.Floor((double)varOcc.currentValue[0]);
						else
							nb = int.MinValue;
						break;
					case EVariableType.SIMPLE:
						if(int.MinValue != (int)varOcc.currentValue[0])
							nb += (int)varOcc.currentValue[0];
						else
							nb = int.MinValue;
						break;
				}
				occ.currentValue[0] = nb;
				occ.NA = (int.MinValue == nb);
			}
			else
				occ.NA = true;
		}
	}
}
