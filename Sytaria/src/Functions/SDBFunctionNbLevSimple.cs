/*
 * Adds one to the variable's running count when the source variable holds an answer, so the count
 * grows over repeated runs. A starting value of int.MinValue counts as zero. A resolved list for a
 * non-multiple source sets the result to int.MinValue, which also marks it NA.
 */
using System;
using System.Collections;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionNbLevSimple.
	/// </summary>
	public class SDBFunctionNbLevSimple : SDBFunctionNbLev
	{
		
		public SDBFunctionNbLevSimple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}

		protected override void _Run()
		{
			string s = VarNameWithoutTitle(Var);
			SDBVariable v = m_variable.study.GetVariable(s);
			int val = (int) m_variable.currentValue[0];

			if (val == int.MinValue)
				val = 0;
			object target = this.OccOrVar(Var, v);
			if (target != null && target.GetType().Name == "ArrayList" && v.type != EVariableType.MULTIPLE)
			{
				val = int.MinValue;
			}
			else
			{
				if (!v.NA)
				{
					switch (v.type)
					{
						case EVariableType.TEXT:
						{
							// Text counts only if non-blank after trimming: "  " leaves val
							// unchanged.
							if (target != null && ((string) target).Trim().Length > 0)
							{
								val++;
							}
							break;
						}
						case EVariableType.MULTIPLE:
						{
							ArrayList arl = (ArrayList) target;
							// The break adds at most one: {MinValue, 3, 5} adds 1.
							foreach(int i in arl)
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
							val++;
							break;
						}
						default:
						{
							val++;
							break;
						}
					}
				}
			}
			m_variable.currentValue[0] = val;
			m_variable.NA = (int.MinValue == val);
		}
	}
}
