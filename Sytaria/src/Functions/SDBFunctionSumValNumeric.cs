/*
 * Sums the referenced variable's selected occurrences as a double, adding numeric values directly
 * and converting the others from int. A missing occurrence, NaN or int.MinValue turns the sum into
 * NaN, ends the loop and marks the result missing.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBFunctionSumValNumeric.
	/// </summary>
	public class SDBFunctionSumValNumeric: SDBFunctionSumVal
	{
		public SDBFunctionSumValNumeric(SDBVariable variable,string line) : base(variable,line)
		{
			m_code = EFunctionCode.NUMERIC;
		}

		protected override void _Run()
		{
			SDBVariable var = m_variable.study.GetVariable(Var);
			//value must be initialized to 0.0
			double value = 0.0;
			for(int i = 0; i < var.dimension; i++)
			{
				if(isToProcess(i))
				{
					SDBOccurence varOcc = (SDBOccurence)var.occurences[i];
					if(!varOcc.NA)
					{
						if(var.type == EVariableType.NUMERIC)
						{
							if(!double.IsNaN((double)varOcc.currentValue[0]))
								value += (double)varOcc.currentValue[0];
							else
								value = double.NaN;
						}
						else
						{
							if(int.MinValue != (int)varOcc.currentValue[0])
								value += System.Convert.ToDouble(varOcc.currentValue[0]);
							else
								value = double.NaN;
						}
						if(double.IsNaN(value))
							break;
					}
					else
					{
						value = double.NaN;
						break;
					}
				}
			}
			//value of the variable
			m_variable.currentValue[0] = value;
			// With no selected occurrences the sum stays 0.0 and is not missing. For example, 1.5
			// plus a SIMPLE 2 gives 3.5.
			m_variable.NA = double.IsNaN(value);
		}
	}
}
