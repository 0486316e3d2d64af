using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Summary description for SDBFunctionDicho2Multiple.
	/// </summary>
	public class SDBFunctionDicho2Multiple : SDBFunctionDicho2
	{
		public SDBFunctionDicho2Multiple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
		}		
		/// <summary>
		/// Execute the Dicho2 function.
		/// </summary>
		protected override void _Run()
		{
			// Get the dependence variable
			SDBVariable tmpVar = m_variable.study.GetVariable(Var);
			// Init the range
			SDBValueRangeInt rg = new SDBValueRangeInt(From, To);
			// Clear 
			m_variable.currentValue.Clear();
			// Scan each occurences
			for (int i=0; i<tmpVar.dimension; i++)
			{
				// Check
				if(isToProcess(i))
				{
					SDBOccurence tmpOcc = (SDBOccurence)tmpVar.occurences[i];
					// Check
					if (!tmpOcc.NA)
					{
						// Depends of the variable type
						switch (tmpVar.type)
						{
							case EVariableType.SIMPLE:
								// A SIMPLE occurrence is tested on its first value only, and that
								// value is the code of the occurrence, not the occurrence number.
								if (rg.isIn(tmpOcc.currentValue[0]))
									m_variable.currentValue.Add(i+1);
								break;
							case EVariableType.MULTIPLE:
								// A MULTIPLE occurrence counts once as soon as any one of its
								// values falls in the range; the break stops adding the same item
								// twice.
								foreach(int v in tmpOcc.currentValue)
								{
									if (rg.isIn(v))
									{
										m_variable.currentValue.Add(i+1);
										break;
									}
								}
                                break;
						}
					}
				}
			}
			// The result is reduced to a set before NA is decided, so a variable with no matching
			// item is NA.
			ArrayToSet(m_variable.currentValue);
			m_variable.NA = (m_variable.currentValue.Count == 0);
		}
	}
}
