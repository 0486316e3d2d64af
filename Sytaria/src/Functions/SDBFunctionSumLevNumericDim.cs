/*
 * Adds one occurrence of a referenced variable into the running double sum held in the same-index
 * occurrence of this variable, one index per call. The occurrence is marked missing when the
 * source is missing or gives NaN.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBFunctionSumLevNumericDim.
	/// </summary>
	public class SDBFunctionSumLevNumericDim: SDBFunctionSumLev
	{
		public SDBFunctionSumLevNumericDim(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.NUMERICDIM;
		}

		protected override void _Run(int index)
		{
			SDBVariable variable = m_variable.study.GetVariable(VarNameWithoutTitle(Var));
			SDBOccurence occ = (SDBOccurence)m_variable.occurences[index];
			SDBOccurence varOcc = (SDBOccurence)variable.occurences[index];
			double nb = 0;
			// A boxed Int32 cannot be unboxed as double, so an int start value counts as 0.
			// Otherwise the stored double, e.g. 1.5, is the base.
			if(!occ.currentValue[0].GetType().ToString().Equals("System.Int32"))
				nb = (double)occ.currentValue[0];
			if(!varOcc.NA)
			{
				switch(variable.type)
				{
					case EVariableType.NUMERIC:
						if(!double.IsNaN((double)varOcc.currentValue[0]))
							nb += (double)varOcc.currentValue[0];
						else
							nb = double.NaN;
						break;
					case EVariableType.SIMPLE:
						if(int.MinValue != (int)varOcc.currentValue[0])
							nb += Convert.ToDouble(varOcc.currentValue[0]);
						else
							nb = double.NaN;
						break;
				}
				occ.currentValue[0] = nb;
				occ.NA = (int.MinValue == nb) || double.IsNaN(nb);
			}
			else
			{
				occ.currentValue[0] = nb;
				occ.NA = true;
			}
		}
	}
}
