/*
 * Evaluates a logic function for one occurrence of the variable, with index selecting the
 * occurrence whose value is replaced. It builds an infix text from the logic lines. An operand of
 * dimension 1, or one written with a '<' reference, gives its value through OccOrVar; any other
 * operand gives the value of its own occurrence at the same index. Operators appear only between
 * operands and tokens are separated by spaces. Postfix then converts and solves the trimmed text.
 * Results above -3 become the occurrence's value, and an empty result or any failure sets its NA
 * flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Sytaria.Utils;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionLogicMultipleDim.
	/// </summary>
	public class SDBFunctionLogicMultipleDim : SDBFunctionLogic
	{
		public SDBFunctionLogicMultipleDim(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;
			m_postfix = new Postfix();
		}

		
		protected override void _Run(int index)
		{
			SDBOccurence sdbOccurence = (SDBOccurence)m_variable.occurences[index];
			String line = "";
			for(int index2 = 0; index2 < LogicLines.Count; index2 ++)
			{
				SDBLogicLine sdbLogicLine = (SDBLogicLine)LogicLines[index2];
				if (!IsNumber(sdbLogicLine.VarOrConst[0]))
				{
					string t = SDBFunction.VarNameWithoutTitle(sdbLogicLine.VarOrConst);
					SDBVariable currentVariable = m_variable.study.GetVariable(t);
					// In the other branch, occurrence n of this variable is paired with occurrence
					// n of the operand.
					if (currentVariable.dimension == 1 || SDBFunction.VarNameWithoutTitleOccurOK(sdbLogicLine.VarOrConst).IndexOf("<") > -1) 
					{
						switch (currentVariable.type)
						{
							case EVariableType.SIMPLE:
								object occOrVar = this.OccOrVar(sdbLogicLine.VarOrConst,currentVariable);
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
									break;
								}
								else
								{
									line += "-100";
									break;
								}
						}
					}
					else {
						SDBOccurence sdbOccurenceC = (SDBOccurence)currentVariable.GetOccurence(index);
						switch (currentVariable.type)
						{
							case EVariableType.SIMPLE:
								// Only the first stored value is read, and any negative value
								// becomes -100, whereas the OccOrVar branch keeps -1 and -2.
								if( (0> (int)sdbOccurenceC.currentValue[0])		)
								{
									line += "-100";
								}
								else
								{
									line += sdbOccurenceC.currentValue[0].ToString();
								}
								break;
							case EVariableType.MULTIPLE:
								if(sdbOccurenceC.currentValue.Count>0)
								{
									foreach (int intvalueA in sdbOccurenceC.currentValue)
									{
										line = line + intvalueA.ToString() + "_";
									}
								}
								else
								{
									line += "-100";
								}
								break;

						}
					}
					// The trailing underscore is trimmed and a space closes the operand; for
					// example, values 4 and 5 give "4_5 ".
					if ((line.Length > 0) && (line[line.Length - 1] == '_'))
						line = line.Remove(line.Length - 1, 1);
					line += " ";
				}
				else 
				{
					line += sdbLogicLine.VarOrConst;
				}

				// No operator follows the last line, so that line's operator is ignored.
				if(index2<LogicLines.Count-1)
				{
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
				// Example: A=1 with "and" followed by B=2 builds "1 & 2  " before trimming.
				line += " ";
			}

			// TrimEnd(null) removes all trailing whitespace, so "1 & 2  " becomes "1 & 2".
			line = line.TrimEnd(null);
			try
			{
				string[] lineSolved = m_postfix.SolveLogic(m_postfix.ConvertLogic(line));
				if (lineSolved != null)
				{
					sdbOccurence.currentValue.Clear();
					for (int i=0; i<lineSolved.Length; i++)
					{
						int lValue = Int32.Parse(lineSolved[i]);
						// Values of -3 or less are dropped.
						if (lValue > -3)
							sdbOccurence.currentValue.Add(lValue);
					}
					sdbOccurence.NA = (sdbOccurence.currentValue.Count == 0);
				}
			}
			catch (Exception)
			{
				sdbOccurence.currentValue.Clear();
				sdbOccurence.NA = true;
			}
		}

	}
}
