/*
 * Collects, for a multiple-valued result, the codes of the named variable into this variable's
 * list. It then passes the list to ArrayToSet and marks the result NA when the list ends up empty.
 */
using System;
using System.Collections;
using Sytaria.Misc;
using Sytaria.Study;

namespace Sytaria.Functions
{
	public class SDBFunctionSumLevMultiple : SDBFunctionSumLev
	{
		public SDBFunctionSumLevMultiple(SDBVariable variable, string line) : base (variable, line)
		{
			this.m_code = EFunctionCode.MULTIPLE;
		}

		protected override void _Run()
		{
			string name = VarNameWithoutTitle(Var);
			SDBVariable var = m_variable.study.GetVariable(name);
			object value = OccOrVar(m_var, var);
			// A list value from a variable that is not multiple is not summed and makes the result
			// NA. A simple value of int.MinValue adds nothing.
			if("ArrayList" != value.GetType().Name || EVariableType.MULTIPLE == var.type)
			{
				switch (var.type)
				{
					case EVariableType.SIMPLE:
						//all corresponding to the same occurence if not NA
						if(int.MinValue != (int)value)
							m_variable.currentValue.Add(value);
						break;
					case EVariableType.MULTIPLE:
						foreach (int i in (ArrayList) value)
							m_variable.currentValue.Add(i);
						break;
				}
                ArrayToSet(m_variable.currentValue);
				m_variable.NA = (0 == m_variable.currentValue.Count); 
			}
			else 
				m_variable.NA = true;
		}
	}
}
