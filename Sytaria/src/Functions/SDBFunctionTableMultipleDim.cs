/*
 * Does the same table lookup as the single-value version, but for one occurrence at a time. For
 * occurrence index i, the position comes from the index variable's occurrence i, and the result
 * goes into this variable's occurrence i.
 */
using Sytaria.Study;

namespace Sytaria.Functions
{
	/// <summary>
	/// Class Function Table Dim.
	/// </summary>
	public class SDBFunctionTableMultipleDim : SDBFunctionTable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public SDBFunctionTableMultipleDim(SDBVariable variable, string line)
			: base(variable, line)
		{
			m_code = EFunctionCode.MULTIPLEDIM;
		}

		/// <summary>
		/// Calculate value.
		/// </summary>
		protected override void _Run(int index)
		{
			if (VarTable == "" || VarIndex == "")
			{
				return;
			}
			
			// Get variables.
			SDBVariable varTable = m_variable.study.GetVariable(VarTable);
			SDBVariable varIndex = m_variable.study.GetVariable(VarIndex);
			SDBOccurence currentOcc = (SDBOccurence)m_variable.occurences[index];
			
			// Set current value to empty.
			currentOcc.currentValue.Clear();
			// Positions are 1-based, so a value of 2 picks the table's second occurrence; an
			// out-of-range value marks only this occurrence NA.
			int occIndex = (int)((SDBOccurence)varIndex.occurences[index]).currentValue[0];
			if (occIndex <= varTable.dimension && occIndex > 0)
			{
				SDBOccurence figure = (SDBOccurence)varTable.occurences[occIndex-1];
				// Do the transcoding.
				switch (m_variable.type)
				{
					case EVariableType.SIMPLE:
						currentOcc.currentValue.Add(figure.currentValue[0]);
						break;
					case EVariableType.MULTIPLE:
						foreach (int i in figure.currentValue)
						{
							if (i == int.MinValue)
							{
								currentOcc.currentValue.Clear();
							}
							else
							{
								currentOcc.currentValue.Add(i);
							}
						}
						break;
				}
				// Variable types other than SIMPLE and MULTIPLE add nothing, so they also end up
				// NA.
				currentOcc.NA = (currentOcc.currentValue.Count == 0);
			}
			else
			{
				currentOcc.NA = true;
			}
		}
	}
}
