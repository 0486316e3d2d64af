using System;
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Wrapper class for the SDBFunctionMax 
	/// dealing with simple scalars
	/// </summary>
	public class SDBFunctionMaxSimple : SDBFunctionMax
	{
		/// <summary>
		/// constructor
		/// </summary>
		public SDBFunctionMaxSimple(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLE;
		}

		/// <summary>
		/// resets the max holder
		/// </summary>
		public override void Reset()
		{
			// int.MinValue is the "nothing seen yet" sentinel. _Run marks NA only if the value is
			// still the sentinel.
			m_variable.currentValue[0] = int.MinValue;
            m_variable.NA = false;
		}

		/// <summary>
		/// main method of this class : the execution of the function
		/// </summary>
		protected override void _Run()
		{
			string varName = VarNameWithoutTitle(Var);
			SDBVariable var = m_variable.study.GetVariable(varName);
			int v = int.MinValue;

			// At the same level, the max is taken across the source's occurrences within the
			// current case.
			if (!m_variable.study.hasLevels || m_variable.level == var.level)
			{
                for (int i = 0; i < var.dimension; i++)
				{
					if (isToProcess(i))
					{
						SDBOccurence occurence = (SDBOccurence)var.occurences[i];
                        if (!occurence.NA)
						{
                            int iV;
                            if (occurence.type == EVariableType.NUMERIC)
                            {
                                // Numeric answers are stored as double and truncated toward zero,
                                // e.g. 3.9 gives 3 and -2.7 gives -2.
                                iV = (int)((double)occurence.currentValue[0]);
                            }
                            else
                            {
                                iV = (int)occurence.currentValue[0];
                            }
                            // The comparison is strict, so on a tie the current value is kept.
                            if (v.CompareTo(iV) < 0)
							{
								v = iV;
							}
						}
					}
				}
			}
			else if (!m_variable.NA)
			{
				// At a different level, the value accumulates: currentValue holds the running max
				// since Reset and each call folds in one value.
				v = (int) m_variable.currentValue[0];
				object o = OccOrVar(varName, var);
				// A multi-occurrence result counts as no value.
				if (o.GetType().Name == "ArrayList")
				{
					o = int.MinValue;
				}
				else if (o.GetType().Name == "Double")
				{
					// A NUMERIC value is a double, truncated as in the same-level case.
					o = (int)((double)o);
				}
				int tmp = (int) o;
				if (v.CompareTo(tmp) < 0)
				{
					v = tmp;
				}
			}
			else
			{
				// Once NA is set, later calls keep the sentinel until Reset.
				v = int.MinValue;
			}

			// display
			m_variable.currentValue[0] = v;
            // NA means no processed value rose above the sentinel.
            m_variable.NA = int.MinValue == v;
		}
	}

	/// <summary>
	/// Wrapper class for the SDBFunctionMax 
	/// dealing with Arraylists
	/// </summary>
	public class SDBFunctionMaxSimpleDim : SDBFunctionMax
	{
		/// <summary>
		/// constructor
		/// </summary>
		public SDBFunctionMaxSimpleDim(SDBVariable variable, string line) : base(variable, line)
		{
			m_code = EFunctionCode.SIMPLEDIM;
		}

		/// <summary>
		/// resets the max holder
		/// </summary>
		public override void Reset()
		{
			foreach (SDBOccurence occ in m_variable.occurences)
			{
				occ.currentValue[0] = int.MinValue;
				occ.NA = false;
			}
		}

		/// <summary>
		/// main method of this class : the execution of the function
		/// </summary>
		protected override void _Run(int index)
		{
			SDBVariable o = m_variable.study.GetVariable(VarNameWithoutTitle(Var));
			// This acts only when the levels differ. Otherwise the occurrence is left as Reset set
			// it.
			if (m_variable.study.hasLevels && m_variable.level != o.level)
			{
				SDBOccurence v1 = (SDBOccurence) m_variable.occurences[index];
				// Target and source occurrences are paired by the same index.
				SDBOccurence v2 = (SDBOccurence) o.occurences[index];

                int iV1;
                // An NA target counts as the sentinel, so any source value replaces it.
                if (v1.NA)
                {
                    iV1 = int.MinValue;
                }
                else
                {
                    iV1 = (int)v1.currentValue[0];
                }

                int iV2;
                if (v2.NA)
                {
                    iV2 = int.MinValue;
                }
                else
                {
                    if (v2.type == EVariableType.NUMERIC)
                    {
                        iV2 = (int)((double)v2.currentValue[0]);
                    }
                    else
                    {

                        iV2 = (int)v2.currentValue[0];
                    }
                }
                if (iV1.CompareTo(iV2) < 0)
				{
					iV1 = iV2;
				}

				// display
				v1.currentValue[0] = iV1;
                v1.NA = int.MinValue == iV1;
			}
		}
	}
}
