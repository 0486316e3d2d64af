/*
 * Evaluates a logic function for the variable as a whole by building an infix text from the logic
 * lines and solving it with Postfix. Each operand becomes its current value; the values of a
 * multiple variable are joined by underscores, and missing or out-of-range values become -100.
 * Each line's operator becomes &, |, x or ~, or a space when it is not recognised. Solved values
 * above -3 replace the variable's current value, which then goes through ArrayToSet, and NA is set
 * when the result is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionLogicMultiple.
	/// </summary>
	public class SDBFunctionLogicMultiple : SDBFunctionLogic
	{
		public SDBFunctionLogicMultiple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
			m_postfix = new Postfix();
		}


		protected override void _Run()
		{
			String line = "";
			for(int index = 0; index < LogicLines.Count; index ++)
			{
				SDBLogicLine sdbLogicLine = (SDBLogicLine)LogicLines[index];
				if (!IsNumber(sdbLogicLine.VarOrConst[0]))
				{
					string t = SDBFunction.VarNameWithoutTitle(sdbLogicLine.VarOrConst);
					SDBVariable currentVariable = m_variable.study.GetVariable(t);
					switch (currentVariable.type)
					{
						case EVariableType.SIMPLE:
							object occOrVar = this.OccOrVar(sdbLogicLine.VarOrConst,currentVariable);
							// An ArrayList result for a simple variable has no single value, so it
							// becomes -100; values below -2 also become -100.
							if(((occOrVar.GetType().Name))== "ArrayList")
							{
								line += "-100";
								break;
							}
							else
							{
								int val = (int)occOrVar;
								if(-2<= val)
								{
									line += val.ToString();
								}
								else
								{
									line += "-100";
								}
								break;
							}
							
						case EVariableType.MULTIPLE:
							ArrayList a=new ArrayList();
							a = (ArrayList)this.OccOrVar(sdbLogicLine.VarOrConst,currentVariable);
							if(a.Count>0)
							{
								for(int j=0; j<a.Count; j++)
								{
									line = line + a[j].ToString() + "_";
								}
							}
							else
							{
								line += "-100";
							}
							// Removes only this operand's trailing underscore; for example, values
							// 2 and 3 give "2_3".
							if ((line.Length > 0) && (line[line.Length - 1] == '_'))
								line = line.Remove(line.Length - 1, 1);
							break;
					}
				}
				else 
				{
					line += sdbLogicLine.VarOrConst;
				}

				switch (m_logicOper.IndexOf(sdbLogicLine.Operator))
				{
					case 0:
						line += "&";
						break;
					case 1:
						line += "|";
						break;
					case 2:
						line += "x";
						break;
					case 3:
						line += "~";
						break;

					default:
						line += " ";
						break;
				}
			}
			// Drops the final operator symbol. For example, A=1 with "and" followed by B=[2,3]
			// with a blank operator gives "1&2_3 ", which becomes "1&2_3".
			line = line.Remove(line.Length - 1, 1);
			try
			{
				string[] lineSolved = m_postfix.SolveLogic(m_postfix.ConvertLogic(line));
				if (lineSolved != null)
				{
					m_variable.currentValue.Clear();
					for (int i=0; i<lineSolved.Length; i++)
					{
						int value = Int32.Parse(lineSolved[i]);
						// Results of -3 or less are discarded.
						if (value> -3)
							m_variable.currentValue.Add(value);
					}
					ArrayToSet(m_variable.currentValue);
					m_variable.NA = (m_variable.currentValue.Count == 0);
				}
			}
			catch (Exception)
			{
				m_variable.currentValue.Clear();
				m_variable.NA = true;
			}
		}

	}
}
