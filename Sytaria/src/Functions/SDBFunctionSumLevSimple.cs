using System;
using System.Collections;
using Sytaria.Study;
using Sytaria.Utils;

namespace Sytaria.Functions
{
	/// <summary>
	/// S'applique sur une variable SIMPLE. Fonction:
	///	int occ[k] = var2[k] + var3.
	///	La variable sur laquelle est la fonction doit toujours être SIMPLE.
	///	La variable var3 peut être 
	///	- SIMPLE (int)
	///	- MULTIPLE (int)
	///	- NUMERIC  (double)
	/// </summary>
	public class SDBFunctionSumLevSimple : SDBFunctionSumLev
	{
		public SDBFunctionSumLevSimple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}

		protected override void _Run()
		{
			// The title is stripped for the variable lookup, while OccOrVar gets the full text so an
			// occurrence such as Q5<2> is still selected.
			string varName = VarNameWithoutTitle(Var);
			SDBVariable var = m_variable.study.GetVariable(varName);
			if(!m_variable.NA)
			{
				int nb = (int)m_variable.currentValue[0];//valeur de la variable en cours
				// A symbolic answer comes back as an ArrayList. For a non-MULTIPLE source it makes
				// the result no response.
				object oc = OccOrVar(Var, var);
				//symbolic values are processed differently
				if(oc.GetType().Name == "ArrayList" && var.type != EVariableType.MULTIPLE)
					nb = int.MinValue;
				else
				{
					// A MULTIPLE source matches no case, so the running value stays as it was.
					switch(var.type)
					{
						case EVariableType.NUMERIC:
							// Numeric answers are floored before adding, e.g. 2.7 gives 2 and -2.5
							// gives -3. NaN means no answer.
							if(!double.IsNaN((double)oc))
								nb += (int)Math.Floor((double)oc);
							else
								nb = int.MinValue;
							break;
						case EVariableType.SIMPLE:
							if(int.MinValue != (int)oc)
								nb += (int)oc;
							else
								nb = int.MinValue;
							break;
					}
				}
				m_variable.currentValue[0] = nb;
				// int.MinValue is the sentinel for no response. Storing it also sets NA.
				m_variable.NA = (int.MinValue == nb);
			}
		}
	}
}
