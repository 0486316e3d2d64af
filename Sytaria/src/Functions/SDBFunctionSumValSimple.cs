/*
 * Sums the referenced variable's selected occurrences as an int, flooring numeric values, so 2.9
 * and 3 give 5. A missing occurrence, NaN or int.MinValue sets the sum to int.MinValue, which
 * marks the result missing.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBFunctionSumValSimple.
	/// </summary>
	public class SDBFunctionSumValSimple : SDBFunctionSumVal
	{
		public SDBFunctionSumValSimple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}
		
		protected override void _Run()
		{
			SDBVariable var = m_variable.study.GetVariable(Var);
			int value = 0;
			for(int i = 0; i < var.dimension; i++)
			{
				if(isToProcess(i))
				{
					SDBOccurence varOcc = (SDBOccurence)var.occurences[i];
					// The null check comes before the missing check, so an occurrence without a
					// value is skipped even when it is flagged missing.
					if(varOcc.currentValue[0] != null) //to avoid occurences without value
					{
						if(var.type == EVariableType.NUMERIC)
						{
							if(!varOcc.NA && !double.IsNaN((double)varOcc.currentValue[0]))
								value += (int)System.Math.Floor((double)varOcc.currentValue[0]);
							else
								value = int.MinValue;
						}
						else
						{
							if(!varOcc.NA && int.MinValue != (int)varOcc.currentValue[0])
								value += (int)varOcc.currentValue[0];
							else
								value = int.MinValue;
						}
					}
					// Stopping here keeps the marker, because adding later values would turn
					// int.MinValue into an ordinary number.
					if(int.MinValue == value)
						break;
				}
			}
			m_variable.currentValue[0] = value;
			m_variable.NA = (int.MinValue == value);
		}
	}
}
