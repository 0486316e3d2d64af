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
			SDBVariable source = m_variable.study.GetVariable(varName);
			int max = int.MinValue;

			// At the same level, the max is taken across the source's occurrences within the
			// current case.
			if (!m_variable.study.hasLevels || m_variable.level == source.level)
			{
                for (int i = 0; i < source.dimension; i++)
				{
					if (isToProcess(i))
					{
						SDBOccurence occurence = (SDBOccurence)source.occurences[i];
                        if (!occurence.NA)
						{
                            int value;
                            if (occurence.type == EVariableType.NUMERIC)
                            {
                                // Numeric answers are stored as double and truncated toward zero,
                                // e.g. 3.9 gives 3 and -2.7 gives -2.
                                value = (int)((double)occurence.currentValue[0]);
                            }
                            else
                            {
                                value = (int)occurence.currentValue[0];
                            }
                            // The comparison is strict, so on a tie the current value is kept.
                            if (max.CompareTo(value) < 0)
							{
								max = value;
							}
						}
					}
				}
			}
			else if (!m_variable.NA || int.MinValue == (int) m_variable.currentValue[0])
			{
				// At a different level, the value accumulates: currentValue holds the running max
				// since Reset and each call folds in one value. An NA result so far still holds the
				// sentinel, so a later value replaces it.
				max = (int) m_variable.currentValue[0];
				object sourceValue = OccOrVar(varName, source);
				// A multi-occurrence result counts as no value.
				if (sourceValue.GetType().Name == "ArrayList")
				{
					sourceValue = int.MinValue;
				}
				else if (sourceValue.GetType().Name == "Double")
				{
					// A NUMERIC value is a double, truncated as in the same-level case.
					sourceValue = (int)((double)sourceValue);
				}
				int candidate = (int) sourceValue;
				if (max.CompareTo(candidate) < 0)
				{
					max = candidate;
				}
			}
			else
			{
				// An NA result that holds another value keeps the sentinel until Reset.
				max = int.MinValue;
			}

			// display
			m_variable.currentValue[0] = max;
            // NA means no processed value rose above the sentinel.
            m_variable.NA = int.MinValue == max;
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
			SDBVariable source = m_variable.study.GetVariable(VarNameWithoutTitle(Var));
			// This acts only when the levels differ. Otherwise the occurrence is left as Reset set
			// it.
			if (m_variable.study.hasLevels && m_variable.level != source.level)
			{
				SDBOccurence occurence = (SDBOccurence) m_variable.occurences[index];
				// Target and source occurrences are paired by the same index.
				SDBOccurence sourceOccurence = (SDBOccurence) source.occurences[index];

                int max;
                // An NA target counts as the sentinel, so any source value replaces it.
                if (occurence.NA)
                {
                    max = int.MinValue;
                }
                else
                {
                    max = (int)occurence.currentValue[0];
                }

                int value;
                if (sourceOccurence.NA)
                {
                    value = int.MinValue;
                }
                else
                {
                    if (sourceOccurence.type == EVariableType.NUMERIC)
                    {
                        value = (int)((double)sourceOccurence.currentValue[0]);
                    }
                    else
                    {

                        value = (int)sourceOccurence.currentValue[0];
                    }
                }
                if (max.CompareTo(value) < 0)
				{
					max = value;
				}

				// display
				occurence.currentValue[0] = max;
                occurence.NA = int.MinValue == max;
			}
		}
	}
}
