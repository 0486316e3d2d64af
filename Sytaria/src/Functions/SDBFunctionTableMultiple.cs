/*
 * Copies into the owning variable the value of one occurrence of the table variable. The index
 * variable's first current value picks that occurrence as a 1-based position.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Function Table.
	/// </summary>
	public class SDBFunctionTableMultiple : SDBFunctionTable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SDBFunctionTableMultiple(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLE;
		}

		/// <summary>
		/// Calculate value.
		/// </summary>
		protected override void _Run()
		{
			if (VarTable == "" || VarIndex == "")
			{
				return;
			}
			// Get variables.
			SDBVariable varTable = m_variable.study.GetVariable(VarTable);
			int occIndex = (int) m_variable.study.GetVariable(VarIndex).currentValue[0];
			// Set current value to empty.
			m_variable.currentValue.Clear();
			// Valid positions run from 1 to the table's dimension. Index 3 reads occurrences[2],
			// while 0 or anything above the dimension marks the variable NA.
			if (occIndex <= varTable.dimension && occIndex > 0)
			{
				SDBOccurence figure = (SDBOccurence)varTable.occurences[occIndex-1];
				// Do the transcoding.
				switch (m_variable.type)
				{
					case EVariableType.SIMPLE:
						m_variable.currentValue.Add(figure.currentValue[0]);
						break;
					case EVariableType.MULTIPLE:
						foreach (int i in figure.currentValue)
						{
							// An int.MinValue entry clears what was gathered so far, so {4,
							// MinValue, 7} yields {7}.
							if (i == int.MinValue)
							{
								m_variable.currentValue.Clear();
							}
							else
							{
								m_variable.currentValue.Add(i);
							}
						}
						break;
				}						
				m_variable.NA = (m_variable.currentValue.Count == 0);
			}
			else
			{
				m_variable.NA = true;
			}
		}
	}
}
