/*
 * Per-occurrence multiple constant. Run with an index, it takes the line at that index, splits it
 * on commas and adds each parsed integer to that occurrence's values before ArrayToSet.
 */
namespace Sytaria.Functions
{
	using System;
 
	using System.Windows.Forms;
 
	using Sytaria.Misc;
    using Sytaria.Study;
	using Sytaria.Utils;

	public class SDBFunctionConstMultipleDim :SDBFunctionConst
	{ 

		public SDBFunctionConstMultipleDim(SDBVariable variable, String line):base(variable, line)
		{ 
			m_code = EFunctionCode.MULTIPLEDIM;
		}

		
		protected override void _Run(int index)
		{

			// The occurrence is fetched outside the try, so an index beyond the occurrences throws
			// to the caller. A missing line at that index is caught and marks NA.
			SDBOccurence occurence = (SDBOccurence) m_variable.occurences[index];
			try
			{
				string[] values = ((SDBConstLine)ConstLines[index]).Const.Split(new char[]{','});
				
				foreach (string value in values)
				{
                    occurence.currentValue.Add(Int32.Parse(value));
				}
				
				ArrayToSet(occurence.currentValue);
                occurence.NA = (occurence.currentValue.Count == 0);
			}
			catch (Exception)
			{
                occurence.NA = true;
			}
			
		}


	}
} 
