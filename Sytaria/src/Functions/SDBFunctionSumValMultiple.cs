/*
 * Gathers the values of the referenced variable's selected occurrences into this variable's value
 * list. Numeric values are floored to ints, and nulls, NaN and int.MinValue are skipped. The list
 * is then passed to ArrayToSet, and the result is missing when the list ends empty.
 */
using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Description résumée de SDBFunctionSumValMultiple.
	/// </summary>
	public class SDBFunctionSumValMultiple : SDBFunctionSumVal
	{
		public SDBFunctionSumValMultiple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
		}

		protected override void _Run()
		{
			SDBVariable var = m_variable.study.GetVariable(Var);
			// Cleared first so that values from an earlier run are not kept.
			m_variable.currentValue.Clear();
			for(int i = 0; i < var.dimension; i++)
			{
				if(isToProcess(i))
				{
					SDBOccurence varOcc = (SDBOccurence)var.occurences[i];
					//on prend la valeur si l'occurence n'est pas sans réponse
					if(!varOcc.NA)
					{
						for(int j = 0; j < varOcc.currentValue.Count; j++)
						{
							object curValue = varOcc.currentValue[j];
							if(curValue == null)
								continue;
							if(var.type == EVariableType.NUMERIC)
							{
								// The value is floored, so 3.8 is added as 3.
								if(!double.IsNaN((double)curValue))
									m_variable.currentValue.Add((int)Math.Floor((double)curValue));
							}
							else
							{
								if(int.MinValue != (int)curValue)
									m_variable.currentValue.Add(curValue);
							}
						}
					}
				}
			}
			ArrayToSet(m_variable.currentValue);
			m_variable.NA = (m_variable.currentValue.Count == 0);
		}
	}
}
