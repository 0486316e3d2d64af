/*
 * Adds the named variable's current value to this variable's running double sum, and marks the sum
 * NA once it becomes NaN.
 */
using System;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionSumLevNumeric : SDBFunctionSumLev
	{
		public SDBFunctionSumLevNumeric(SDBVariable variable, string line) : base (variable, line)
		{
			this.m_code = EFunctionCode.NUMERIC;
		}

		protected override void _Run()
		{			
			SDBVariable var = m_variable.study.GetVariable(VarNameWithoutTitle(m_var));
			//if the sum has already been ruled as NA, it is no necessary to go further
			if(false == m_variable.NA)
			{
				double dResult = 0.0;
				// An Int32 here, such as the int 0 that Reset stores for a non-numeric type,
				// leaves the sum at 0.0. Unboxing it as double would throw InvalidCastException.
				if(false==m_variable.currentValue[0].GetType().ToString().Equals("System.Int32"))
				{
					dResult = (double) m_variable.currentValue[0];				
				}
				object value = OccOrVar(m_var, var);
				if("ArrayList" != value.GetType().Name || EVariableType.MULTIPLE == var.type)
				{
					// A simple int.MinValue or a numeric NaN turns the sum into NaN, so it becomes
					// NA and later runs skip it. For example, 2.5 plus a simple 3 gives 5.5.
					switch (var.type)
					{
						case EVariableType.SIMPLE:
							//all corresponding to the same occurence if not NA
							if(int.MinValue != (int)value)
								dResult += System.Convert.ToDouble(value);
							else
								dResult = Double.NaN;
							break;
						case EVariableType.NUMERIC:
							if(false==Double.IsNaN((double)value))
								dResult += (double) value;
							else
								dResult = Double.NaN;
							break;
					}
					m_variable.currentValue[0] = dResult;
					m_variable.NA = Double.IsNaN(dResult);
				}
				else 
				{
					m_variable.currentValue[0] = dResult;
					m_variable.NA = true;
				}
			}
		}
	}
}
